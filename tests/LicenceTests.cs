/*
 * Checks the evaluation licence: the first edit request stores the install date as the part's
 * personalized InstallDate, and the days left count from it. An install date past 30 days, or a
 * malformed key, hides the list.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void TheEvaluationCountsDownFromThePersistedInstallDateAndExpires()
        {
            string dir = Make(Part("B", "DaysToShow='5' Template='PreferredName;SPS-Birthday'"), "", Person("anna", "SPS-Birthday='" + Day(1) + "'"));
            string store = Path.Combine(dir, "App_Data", "Personalization.txt");
            Host.Host site = Host.Host.Start(dir);
            Assert.Contains("30 day Evaluation period: 30 days left", site.Process("Default.aspx", "ToolPaneView=2"));

            // The store holds one tab-separated line of part ID, property and value. Trim drops
            // the trailing line break before the split.
            string[] stored = File.ReadAllText(store).Trim().Split('\t');
            Assert.Equal(new[] { "B", "InstallDate" }, new[] { stored[0], stored[1] });
            DateTime installed = DateTime.Parse(stored[2], CultureInfo.InvariantCulture);
            // Moving the stored date back 10 days, in the same running application, must give 20
            // days left.
            File.WriteAllText(store, "B\tInstallDate\t" + installed.AddDays(-10).ToString("s"));
            Assert.Contains("30 day Evaluation period: 20 days left", site.Process("Default.aspx", "ToolPaneView=2"));

            // 31 days back exceeds the 30-day evaluation, so the part shows the expiry text
            // instead of the list.
            File.WriteAllText(store, "B\tInstallDate\t" + installed.AddDays(-31).ToString("s"));
            string part = site.Process("Default.aspx", "").Of("B");
            Assert.Contains("30 day Evaluation period has expired!", part);
            Assert.DoesNotContain("Anna", part);
        }

        [Fact]
        public void AMalformedKeyIsInvalidAndShowsNoList()
        {
            string part = Start(Part("B", "LicenseKey='not-a-key' DaysToShow='5' Template='PreferredName;SPS-Birthday'"), "", Person("anna", "SPS-Birthday='" + Day(1) + "'"))
                .Process("Default.aspx", "").Of("B");

            Assert.Contains("Invalid License Key", part);
            Assert.DoesNotContain("Anna", part);
        }
    }
}
