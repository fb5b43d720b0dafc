// Stand-in for SharePoint Server 2010's user profile service (Microsoft.Office.Server): the members that LanmeVio
// calls, reading the profile properties and the user profiles from the stand-in farm's data file.
using System;
using System.Collections;
using System.Xml;
using Microsoft.SharePoint;

namespace Microsoft.Office.Server
{
    public class ServerContext
    {
        internal readonly StandInFarm Farm;

        private ServerContext(StandInFarm farm) { Farm = farm; }

        public static ServerContext GetContext(SPSite site) { return new ServerContext(site.Farm); }

        // the context of the current request's site
        public static ServerContext Default { get { return GetContext(SPContext.Current.Site); } }
    }
}

namespace Microsoft.Office.Server.UserProfiles
{
    public class UserProfileManager : IEnumerable
    {
        private readonly StandInFarm farm;

        public UserProfileManager(ServerContext context)
        {
            farm = context.Farm;
            Properties = new PropertyCollection(farm);
        }

        public PropertyCollection Properties { get; private set; }

        public IEnumerator GetEnumerator()
        {
            ArrayList profiles = new ArrayList();
            foreach (XmlElement profile in farm.Doc.GetElementsByTagName("profile"))
                profiles.Add(new UserProfile(farm, profile));
            return profiles.GetEnumerator();
        }
    }

    public class PropertyCollection
    {
        private readonly StandInFarm farm;

        internal PropertyCollection(StandInFarm farm) { this.farm = farm; }

        // null for a property that the farm does not define, as SharePoint answers
        public Property GetPropertyByName(string name)
        {
            XmlElement property = farm.Find("property", "name", name);
            return property == null ? null : new Property(property.GetAttribute("displayName"));
        }
    }

    public class Property
    {
        internal Property(string displayName) { DisplayName = displayName; }

        public string DisplayName { get; private set; }
    }

    public class UserProfile
    {
        private readonly StandInFarm farm;
        private readonly XmlElement data;

        internal UserProfile(StandInFarm farm, XmlElement data)
        {
            this.farm = farm;
            this.data = data;
        }

        public UserProfileValueCollection this[string name]
        {
            get
            {
                if (farm.Find("property", "name", name) == null)
                    throw new ArgumentException("Property Not Defined: " + name);
                XmlAttribute value = data.GetAttributeNode(name);
                return new UserProfileValueCollection(value == null || value.Value == "" ? null : farm.Value(name, value.Value));
            }
        }
    }

    public class UserProfileValueCollection
    {
        /// <summary>
        /// Holds a single value, while SharePoint's UserProfileValueCollection can hold several
        /// values of a multi-valued property.
        /// </summary>
        internal UserProfileValueCollection(object value) { Value = value; }

        public object Value { get; private set; }

        public override string ToString() { return Value == null ? "" : Value.ToString(); }
    }
}
