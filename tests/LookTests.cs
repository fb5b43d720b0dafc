/*
 * Renders four parts on one page for two people with birthdays one and two days ahead, then checks
 * each part's HTML for header styling, column headers, row limit and empty text.
 */
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class LookTests
    {
        [Fact]
        public void HeaderBackgroundColumnHeadersRowLimitAndTheEmptyText()
        {
            // With DaysToShow and DaysPast both 0, neither birthday is in range for Own, Site and
            // Hide, so all three show their empty result; Look, allowing three days, gets both
            // people.
            string page = Start(Part("Look", "HeaderText='Hi' ImageURL='/h.png' HeaderHeight='40' BGColor='yellow' ShowHeaderRow='true' AlignRowsTop='true' RowLimit='1' DaysToShow='3' Template='PreferredName;SPS-Birthday'")
                + Part("Own", "DaysToShow='0' DaysPast='0' Localization='year;years;Nobody today' Template='PreferredName;SPS-Birthday'")
                + Part("Site", "DaysToShow='0' DaysPast='0' Template='PreferredName;SPS-Birthday'")
                + Part("Hide", "HeaderText='Hidden' DaysToShow='0' DaysPast='0' Localization='year;years;hide' Template='PreferredName;SPS-Birthday'"),
                "<add key='AEGV_EmptyDataText' value='No one' />",
                Person("anna", "SPS-Birthday='" + Day(1) + "'"), Person("ben", "SPS-Birthday='" + Day(2) + "'"))
                .Process("Default.aspx", "");

            Assert.Contains("<div style='background-color:yellow'><div style='padding:5px; height:40px; background-image: url(/h.png)'>Hi</div>", page.Of("Look"));
            Assert.Matches("<th[^>]*>PreferredName label</th><th[^>]*>Birthday</th>", page.Of("Look"));
            Assert.DoesNotContain("vertical-align:middle", page.Of("Look"));
            Assert.Contains("Anna", page.Of("Look"));
            // RowLimit 1 pushes Ben to a second page, hence the Page$2 link.
            Assert.DoesNotContain("Ben", page.Of("Look"));
            Assert.Contains("Page$2", page.Of("Look"));
            Assert.Contains("Nobody today", page.Of("Own"));
            // Site has no Localization, so its empty text comes from AEGV_EmptyDataText; Own's
            // third Localization item takes precedence.
            Assert.Contains("No one", page.Of("Site"));
            // An empty text of 'hide' drops the whole part, header and table included.
            Assert.DoesNotContain("Hidden", page.Of("Hide"));
            Assert.DoesNotContain("<table", page.Of("Hide"));
        }
    }
}
