// Stand-in for SharePoint's farm: reads the site, the signed-in user, the groups, the profile properties and the
// user profiles from the XML data file that the site's web.config names (appSettings "StandInFarm").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Xml;

namespace Microsoft.SharePoint
{
    internal class StandInFarm
    {
        internal readonly XmlDocument Doc = new XmlDocument();

        internal static StandInFarm Load()
        {
            string file = System.Configuration.ConfigurationManager.AppSettings["StandInFarm"];
            StandInFarm farm = new StandInFarm();
            farm.Doc.Load(Path.Combine(HttpRuntime.AppDomainAppPath, file));
            return farm;
        }

        // the element of this kind (site, group, directoryGroup, property) whose key attribute is this name
        internal XmlElement Find(string element, string key, string name)
        {
            foreach (XmlElement e in Doc.GetElementsByTagName(element))
                if (String.Equals(e.GetAttribute(key).TrimEnd('/'), name.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                    return e;
            return null;
        }

        // the user whose profile has this account name; the account name alone when there is none
        internal SPUser User(string login)
        {
            foreach (XmlElement p in Doc.GetElementsByTagName("profile"))
                if (String.Equals(p.GetAttribute("AccountName"), login, StringComparison.OrdinalIgnoreCase))
                    return new SPUser(p.GetAttribute("PreferredName"), login);
            return new SPUser(login, login);
        }

        internal List<SPUser> Members(XmlElement group)
        {
            List<SPUser> users = new List<SPUser>();
            foreach (string login in group.GetAttribute("members").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                users.Add(User(login.Trim()));
            return users;
        }

        // a profile value as SharePoint holds it: a DateTime for a property of type "date", else the text
        internal object Value(string property, string text)
        {
            XmlElement p = Find("property", "name", property);
            if (p != null && p.GetAttribute("type") == "date") return DateTime.Parse(text, CultureInfo.InvariantCulture);
            return text;
        }
    }
}
