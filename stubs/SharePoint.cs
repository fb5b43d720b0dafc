// Stand-in for SharePoint 2010's server object model (Microsoft.SharePoint): the members that LanmeVio calls,
// working from the stand-in farm's data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        // the site and web of the current request: the first site of the farm's data
        public static SPContext Current
        {
            get
            {
                SPContext context = HttpContext.Current.Items[typeof(SPContext)] as SPContext;
                if (context == null)
                {
                    StandInFarm farm = StandInFarm.Load();
                    context = new SPContext();
                    context.Site = new SPSite(farm, (XmlElement)farm.Doc.GetElementsByTagName("site")[0]);
                    context.Web = context.Site.OpenWeb();
                    HttpContext.Current.Items[typeof(SPContext)] = context;
                }
                return context;
            }
        }
        public SPSite Site { get; private set; }
        public SPWeb Web { get; private set; }
    }

    public class SPSite : IDisposable
    {
        internal readonly StandInFarm Farm;
        internal readonly XmlElement Data;

        internal SPSite(StandInFarm farm, XmlElement data)
        {
            Farm = farm;
            Data = data;
        }

        public SPSite(string requestUrl)
        {
            Farm = StandInFarm.Load();
            Data = Farm.Find("site", "url", requestUrl);
            if (Data == null)
                throw new FileNotFoundException("The Web application at " + requestUrl + " could not be found.");
        }

        public string Url { get { return Data.GetAttribute("url"); } }

        public SPWeb OpenWeb() { return new SPWeb(this); }

        /// <summary>
        /// Releases nothing in this stub, unlike SharePoint, where disposing an SPSite frees the
        /// resources it holds.
        /// </summary>
        public void Dispose() { }
    }

    public class SPWeb : IDisposable
    {
        internal SPWeb(SPSite site)
        {
            Site = site;
            Groups = new SPGroupCollection(site.Farm);
        }

        public SPSite Site { get; private set; }

        public SPGroupCollection Groups { get; private set; }

        // the signed-in user, or null when nobody is signed in
        public SPUser CurrentUser
        {
            get
            {
                string login = Site.Data.GetAttribute("user");
                return login == "" ? null : Site.Farm.User(login);
            }
        }

        /// <summary>
        /// Empty here, while SharePoint's SPWeb.Dispose releases the web's resources.
        /// </summary>
        public void Dispose() { }
    }

    public class SPGroupCollection
    {
        private readonly StandInFarm farm;

        internal SPGroupCollection(StandInFarm farm) { this.farm = farm; }

        public SPGroup this[string name]
        {
            get
            {
                XmlElement group = farm.Find("group", "name", name);
                if (group == null) throw new InvalidOperationException("Group cannot be found.");
                return new SPGroup(farm.Members(group));
            }
        }
    }

    public class SPGroup
    {
        internal SPGroup(List<SPUser> users) { Users = users; }

        /// <summary>
        /// A plain List here, while SharePoint's SPGroup.Users is an SPUserCollection.
        /// </summary>
        public List<SPUser> Users { get; private set; }
    }

    public class SPUser
    {
        internal SPUser(string name, string loginName)
        {
            Name = name;
            LoginName = loginName;
        }

        public string Name { get; private set; }
        public string LoginName { get; private set; }
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        // there is no other account here to run as: the code runs as it is
        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            secureCode();
        }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    public class SPPrincipalInfo
    {
        internal SPPrincipalInfo(SPUser user)
        {
            DisplayName = user.Name;
            LoginName = user.LoginName;
        }

        public string DisplayName { get; private set; }
        public string LoginName { get; private set; }
    }

    public static class SPUtility
    {
        // the members of a directory group, as the directory (the farm's data) lists them
        public static SPPrincipalInfo[] GetPrincipalsInGroup(SPWeb web, string input, int maxCount, out bool reachedMaxCount)
        {
            XmlElement group = web.Site.Farm.Find("directoryGroup", "name", input);
            if (group == null) throw new InvalidOperationException("The directory group " + input + " could not be found.");
            List<SPPrincipalInfo> members = web.Site.Farm.Members(group).ConvertAll(u => new SPPrincipalInfo(u));
            reachedMaxCount = members.Count > maxCount;
            if (reachedMaxCount) members.RemoveRange(maxCount, members.Count - maxCount);
            return members.ToArray();
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    public class SPGridView : System.Web.UI.WebControls.GridView
    {
    }
}
