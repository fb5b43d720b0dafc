using System;
using System.Text.RegularExpressions;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class BirthdayTests
    {
        [Fact]
        public void ListsTheBirthdaysInTheWindowSortedWithAStarForToday()
        {
            Host.Host site = Start(Part("B", "ViewOption='Birthdays' DaysPast='2' DaysToShow='5' Template='PreferredName;SPS-Birthday'"), "",
                Person("later", "SPS-Birthday='" + Day(3) + "'"), Person("today", "SPS-Birthday='" + Day(0) + "'"),
                Person("past", "SPS-Birthday='" + Day(-1) + "'"), Person("toolate", "SPS-Birthday='" + Day(6) + "'"),
                Person("tooearly", "SPS-Birthday='" + Day(-3) + "'"), Person("none", ""));
            string part = site.Process("Default.aspx", "").Of("B");

            Assert.Matches("Past.*" + DateTime.Today.AddDays(-1).ToString("MMMM dd") + ".*Today.*<img src='(/WebResource.axd[^']*)'>.*Later", part.Replace("\n", ""));
            Assert.Single(Regex.Matches(part, "<img"));
            Assert.DoesNotContain("Toolate", part);
            Assert.DoesNotContain("Tooearly", part);
            string star = Regex.Match(part, "/WebResource.axd\\?([^']*)").Groups[1].Value.Replace("&amp;", "&");
            Assert.StartsWith("GIF", site.Process("WebResource.axd", star));
        }
    }
}
