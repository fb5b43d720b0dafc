/*
 * Checks the group filter with SharePoint and directory groups, and the profile property filter
 * with the signed-in user's placeholders. All four profiles have a birthday tomorrow, so only the
 * filter decides who is listed.
 */
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class FilterTests
    {
        static readonly string[] Everyone = { Person("anna", "SPS-Birthday='" + Day(1) + "'"), Person("ben", "SPS-Birthday='" + Day(1) + "'"),
            Person("clara", "SPS-Birthday='" + Day(1) + "'"), Person("dan", "SPS-Birthday='" + Day(1) + "'") };

        /// <summary>
        /// Gives the names shown in one part as whole cell texts, in the fixed order Anna Ben Clara
        /// Dan whatever order the part uses. For example, a part showing Dan then Anna gives "Anna
        /// Dan".
        /// </summary>
        static string Listed(string page, string id)
        {
            string part = page.Of(id), names = "";
            foreach (string name in new[] { "Anna", "Ben", "Clara", "Dan" })
                if (part.Contains(">" + name + "<")) names += name + " ";
            return names.Trim();
        }

        [Fact]
        public void OnlyMembersOfTheSharePointOrDirectoryGroupsAreListed()
        {
            // The expected names fix what each GroupFilter form yields: two SharePoint groups
            // joined by ';', one group with /elevated, a directory group after @, and @@ with two
            // names joined by |.
            string page = Start(Part("G", "GroupFilter='Group A;Group B' Template='PreferredName;SPS-Birthday'")
                    + Part("GE", "GroupFilter='Group B/elevated' Template='PreferredName;SPS-Birthday'")
                    + Part("D", "GroupFilter='@TEST\\sales' Template='PreferredName;SPS-Birthday'")
                    + Part("DE", "GroupFilter='@@TEST\\sales|TEST\\Dan' Template='PreferredName;SPS-Birthday'"), "", Everyone)
                .Process("Default.aspx", "");

            Assert.Equal("Anna Ben", Listed(page, "G"));
            Assert.Equal("Ben", Listed(page, "GE"));
            Assert.Equal("Clara", Listed(page, "D"));
            Assert.Equal("Clara Dan", Listed(page, "DE"));
        }

        [Fact]
        public void ThePropertyFilterKnowsTheSignedInUser()
        {
            // {username} must match Anna, the signed-in user, and {uid} her account name. Others
            // therefore drops Anna, and its LastName clause drops Ben, leaving Clara and Dan.
            // &lt;&gt; is <> escaped inside the XML attribute.
            string page = Start(Part("Me", "PropertyFilter=\"PreferredName = '{username}'\" Template='PreferredName;SPS-Birthday'")
                    + Part("Others", "PropertyFilter=\"AccountName &lt;&gt; '{uid}' AND LastName &lt;&gt; 'Benson'\" Template='PreferredName;SPS-Birthday;!AccountName;LastName'"), "", Everyone)
                .Process("Default.aspx", "");

            Assert.Equal("Anna", Listed(page, "Me"));
            Assert.Equal("Clara Dan", Listed(page, "Others"));
        }
    }
}
