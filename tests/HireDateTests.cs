/*
 * Checks the hire-date views: exact anniversaries, yearly ones with localized year words,
 * every-N-years ones, new hires in a past window, and a custom ddmmyy hire-date property shown in
 * the site's date format. Hire dates are built relative to today, so each anniversary falls a
 * known number of days away.
 */
using System;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class HireDateTests
    {
        [Fact]
        public void WorkAnniversariesExactlyYearlyAndEveryNYears()
        {
            // Five turns 5 in three days, One turns 1 in two, Ten turns 10 tomorrow and Seven
            // turned 7 yesterday, while Recent was hired two days ago. Anniversaries with 5 keeps
            // only the fifth year, so Ten is out.
            string page = Start(Part("Exact", "ViewOption='Anniversaries' AnniversaryYears='5' Template='PreferredName;SPS-HireDate'")
                    + Part("Yearly", "ViewOption='Yearly_Anniversaries' Localization='Jahr;Jahre' Template='PreferredName;SPS-HireDate'")
                    + Part("EveryN", "ViewOption='Every_N_Years_Anniversaries' AnniversaryYears='5' Localization='none' Template='PreferredName;SPS-HireDate'"), "",
                Person("five", "SPS-HireDate='" + Day(DateTime.Today.AddDays(3).AddYears(-5)) + "'"),
                Person("one", "SPS-HireDate='" + Day(DateTime.Today.AddDays(2).AddYears(-1)) + "'"),
                Person("ten", "SPS-HireDate='" + Day(DateTime.Today.AddDays(1).AddYears(-10)) + "'"),
                Person("seven", "SPS-HireDate='" + Day(DateTime.Today.AddDays(-1).AddYears(-7)) + "'"),
                Person("recent", "SPS-HireDate='" + Day(-2) + "'"))
                .Process("Default.aspx", "");

            Assert.Contains("Five</td><td style=\"vertical-align:middle;padding-left:4px;\">" + DateTime.Today.AddDays(3).ToString("MMMM dd") + "</td>", page.Of("Exact"));
            Assert.DoesNotContain("Ten", page.Of("Exact"));
            // Localization gives the singular and the plural: 1 takes Jahr and the others take
            // Jahre. Recent, with no full year, is not listed.
            foreach (string listed in new[] { "Seven.*\\(7 Jahre\\)", "Ten.*\\(10 Jahre\\)", "One.*\\(1 Jahr\\)", "Five.*\\(5 Jahre\\)" })
                Assert.Matches(listed, page.Of("Yearly"));
            Assert.DoesNotContain("Recent", page.Of("Yearly"));
            // Every 5 years keeps 10 and 5 but not 7, with tomorrow's Ten before Five three days
            // ahead. Localization 'none' drops the bracketed year count.
            Assert.Matches("Ten.*Five", page.Of("EveryN").Replace("\n", ""));
            Assert.DoesNotContain("Seven", page.Of("EveryN"));
            Assert.DoesNotContain("(", page.Of("EveryN"));
        }

        [Fact]
        public void NewHiresInTheWindow()
        {
            // The window is 30 days back and none ahead: 10 days ago is in, while 31 days ago and
            // tomorrow are out.
            string part = Start(Part("N", "ViewOption='New_Hires' DaysPast='30' DaysToShow='0' Template='PreferredName;SPS-HireDate'"), "",
                Person("new", "SPS-HireDate='" + Day(-10) + "'"), Person("old", "SPS-HireDate='" + Day(-31) + "'"), Person("coming", "SPS-HireDate='" + Day(1) + "'"))
                .Process("Default.aspx", "").Of("N");

            Assert.Contains("New</td><td style=\"vertical-align:middle;padding-left:4px;\">" + DateTime.Today.AddDays(-10).ToString("MMMM dd"), part);
            Assert.DoesNotContain("Old", part);
            Assert.DoesNotContain("Coming", part);
        }

        [Fact]
        public void ACustomDdmmyyHireDateWithTheSitesDateFormat()
        {
            DateTime hired = DateTime.Today.AddDays(-5), four = DateTime.Today.AddDays(3).AddYears(-4);
            // AEBD_Hiredate makes Hired the hire date, read as ddMMyy. New is listed by Hired
            // despite SPS-HireDate 2001-01-01, and Four, hired yesterday by SPS-HireDate, is not.
            // The Hired column shows in AEBD_DateFormat, and Four's fourth anniversary, three days
            // ahead, appears in the yearly view.
            string page = Start(Part("N", "ViewOption='New_Hires' DaysPast='30' Template='PreferredName;Hired;SPS-HireDate'")
                    + Part("Y", "ViewOption='Yearly_Anniversaries' Template='PreferredName;Hired'"),
                "<add key='AEBD_Hiredate' value='Hired' /><add key='AEBD_HiredateFormat' value='ddmmyy' /><add key='AEBD_DateFormat' value='dd.MM.yyyy' />",
                Person("new", "Hired='" + hired.ToString("ddMMyy") + "' SPS-HireDate='2001-01-01'"), Person("four", "Hired='" + four.ToString("ddMMyy") + "' SPS-HireDate='" + Day(-1) + "'"))
                .Process("Default.aspx", "");

            Assert.Contains(hired.ToString("MMMM dd") + "</td><td style=\"vertical-align:middle;padding-left:4px;\">" + hired.ToString("dd.MM.yyyy"), page.Of("N"));
            Assert.DoesNotContain("Four", page.Of("N"));
            Assert.Contains("Four</td><td style=\"vertical-align:middle;padding-left:4px;\">" + four.ToString("MMMM dd") + " <nobr>(4 years)</nobr>", page.Of("Y"));
        }
    }
}
