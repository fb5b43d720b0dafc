/*
 * Checks that the part keeps the profiles it read for its cache duration, and that with
 * CacheDuration 0 it reads them on each request. The test changes the farm's data file between two
 * requests to one running application.
 */
using System.IO;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class CacheTests
    {
        [Fact]
        public void ProfilesAreKeptForTheCacheDurationAndReadEveryTimeWithZero()
        {
            string anna = Person("anna", "SPS-Birthday='" + Day(1) + "'"), ben = Person("ben", "SPS-Birthday='" + Day(1) + "'");
            string dir = Make(Part("Kept", "Template='PreferredName;SPS-Birthday'") + Part("Read", "CacheDuration='0' Template='PreferredName;SPS-Birthday'"), "", anna);
            Host.Host site = Host.Host.Start(dir);
            site.Process("Default.aspx", "");
            // Ben is added while the application runs. Kept must still show the list from the
            // first request, while Read shows the new one.
            File.WriteAllText(Path.Combine(dir, "App_Data", "Farm.xml"), Farm(anna, ben));
            string page = site.Process("Default.aspx", "");

            Assert.Contains("Anna", page.Of("Kept"));
            Assert.DoesNotContain("Ben", page.Of("Kept"));
            Assert.Contains("Ben", page.Of("Read"));
        }
    }
}
