/*
 * Checks the messages that the part writes into its own HTML: trace lines, the unconfigured state,
 * and errors for an unknown profile property, an unknown site and an unknown group.
 */
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void TheTraceAndErrorsAreShownInThePart()
        {
            // Unset has no settings, and Shoesize is not a property of the farm. The nowhere.test
            // site and Group Z do not exist, so those two messages carry the texts of the SPSite
            // and SPGroupCollection exceptions.
            string page = Start(Part("Trace", "ThumbnailHeight='9999' Template='PreferredName;SPS-Birthday'")
                + Part("Unset", "")
                + Part("Property", "Template='PreferredName;Shoesize'")
                + Part("Site", "SiteName='http://nowhere.test' Template='PreferredName;SPS-Birthday'")
                + Part("Group", "GroupFilter='Group Z' Template='PreferredName;SPS-Birthday'"), "",
                Person("anna", "SPS-Birthday='" + Day(1) + "'"))
                .Process("Default.aspx", "");

            Assert.Contains("<br>fromDate=", page.Of("Trace"));
            Assert.Contains("<br>Nbr. of records=1", page.Of("Trace"));
            Assert.Contains("Web Part not configured yet!", page.Of("Unset"));
            Assert.Contains("User Profile Property Error for <b>Shoesize</b>", page.Of("Property"));
            Assert.Contains("Unable to connect to SSP: The Web application at http://nowhere.test could not be found.", page.Of("Site"));
            Assert.Contains("Group Filter Error: Group cannot be found.", page.Of("Group"));
        }
    }
}
