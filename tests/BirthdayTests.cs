/*
 * Checks the birthday view of the web part from start to finish. Each test builds a site with
 * parts and profiles, runs Default.aspx through the host and reads one part's HTML with Of. The
 * tests cover the days-past/days-to-show window, the current-month window with the site's
 * days-past setting, a custom ddmmyy birthday with ages and round years, and the served star
 * image. Dates come from Day relative to today, so the tests hold on any day they run.
 */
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
            // With DaysPast 2 and DaysToShow 5, the window runs from two days ago to five days
            // ahead. Day(-1), Day(0) and Day(3) fall in it, Day(-3) and Day(6) fall just outside,
            // and the profile with no birthday is never listed.
            Host.Host site = Start(Part("B", "ViewOption='Birthdays' DaysPast='2' DaysToShow='5' Template='PreferredName;SPS-Birthday'"), "",
                Person("later", "SPS-Birthday='" + Day(3) + "'"), Person("today", "SPS-Birthday='" + Day(0) + "'"),
                Person("past", "SPS-Birthday='" + Day(-1) + "'"), Person("toolate", "SPS-Birthday='" + Day(6) + "'"),
                Person("tooearly", "SPS-Birthday='" + Day(-3) + "'"), Person("none", ""));
            string part = site.Process("Default.aspx", "").Of("B");

            // Newlines are dropped so that .* spans the whole part. The pattern fixes the order
            // past, today, later and puts the only image, a WebResource.axd link, after today's
            // name.
            Assert.Matches("Past.*" + DateTime.Today.AddDays(-1).ToString("MMMM dd") + ".*Today.*<img src='(/WebResource.axd[^']*)'>.*Later", part.Replace("\n", ""));
            Assert.Single(Regex.Matches(part, "<img"));
            Assert.DoesNotContain("Toolate", part);
            Assert.DoesNotContain("Tooearly", part);
            // The star's query, with the HTML &amp; turned back into &, is sent as a further
            // request to the same application. A body starting with GIF shows that the embedded
            // image is served.
            string star = Regex.Match(part, "/WebResource.axd\\?([^']*)").Groups[1].Value.Replace("&amp;", "&");
            Assert.StartsWith("GIF", site.Process("WebResource.axd", star));
        }

        [Fact]
        public void TheWindowIsTheCurrentMonthOrStartsAtTheSitesDaysPast()
        {
            // First day of this month: on the 17th, AddDays(1 - 17) goes back 16 days to the 1st.
            DateTime first = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            // M keeps only this month, so the last day of last month is out. P sets DaysPast 0 yet
            // must list a birthday 40 days ago, matching the site's AEBD_DaysPast of 40.
            string page = Start(Part("M", "OnlyCurrentMonth='true' DaysPast='0' DaysToShow='0' Template='PreferredName;SPS-Birthday'")
                    + Part("P", "DaysPast='0' DaysToShow='0' Template='PreferredName;SPS-Birthday'"), "<add key='AEBD_DaysPast' value='40' />",
                Person("first", "SPS-Birthday='" + Day(first) + "'"), Person("last", "SPS-Birthday='" + Day(first.AddMonths(1).AddDays(-1)) + "'"),
                Person("before", "SPS-Birthday='" + Day(first.AddDays(-1)) + "'"), Person("ago", "SPS-Birthday='" + Day(-40) + "'"))
                .Process("Default.aspx", "");

            Assert.Matches("First.*Last", page.Of("M").Replace("\n", ""));
            Assert.DoesNotContain("Before", page.Of("M"));
            Assert.Contains("Ago", page.Of("P"));
        }

        [Fact]
        public void ACustomDdmmyyBirthdayShowsTheAgeAndRoundBirthdaysOnlyWithAnniversaryYears()
        {
            // Birthdates are written as ddMMyy. Anna turns 30 in two days and Ben 41 tomorrow, so
            // with AnniversaryYears 10 only Anna's round birthday is kept.
            DateTime thirty = DateTime.Today.AddDays(2).AddYears(-30), fortyOne = DateTime.Today.AddDays(1).AddYears(-41);
            string page = Start(Part("All", "Template='PreferredName;Birthdate'") + Part("Round", "AnniversaryYears='10' Template='PreferredName;Birthdate'"),
                "<add key='AEBD_Birthdate' value='Birthdate' /><add key='AEBD_BirthdayFormat' value='ddmmyy' />",
                Person("anna", "Birthdate='" + thirty.ToString("ddMMyy") + "'"), Person("ben", "Birthdate='" + fortyOne.ToString("ddMMyy") + "'"))
                .Process("Default.aspx", "");

            Assert.Contains(thirty.ToString("MMMM dd") + " - " + (DateTime.Today.Year - thirty.Year) + " years", page.Of("All"));
            Assert.Contains(fortyOne.ToString("MMMM dd") + " - " + (DateTime.Today.Year - fortyOne.Year) + " years", page.Of("All"));
            Assert.Contains("Anna", page.Of("Round"));
            Assert.DoesNotContain("Ben", page.Of("Round"));
        }
    }
}
