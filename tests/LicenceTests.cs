using System;
using System.IO;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void AfterThirtyDaysOfEvaluationTheListIsGone()
        {
            string dir = Make(Part("B", "DaysToShow='5' Template='PreferredName;SPS-Birthday'"), "", Person("anna", "SPS-Birthday='" + Day(1) + "'"));
            File.WriteAllText(Path.Combine(dir, "App_Data", "Personalization.txt"), "B\tInstallDate\t" + Day(-31));
            string part = Host.Host.Start(dir).Process("Default.aspx", "").Of("B");

            Assert.Contains("30 day Evaluation period has expired!", part);
            Assert.DoesNotContain("Anna", part);
        }
    }
}
