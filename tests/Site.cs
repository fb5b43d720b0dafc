using System;
using System.IO;
using System.Linq;
using Xunit;

// one ASP.NET application starts at a time: Mono's hosting is not safe to start from several threads at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanmeVio.Tests
{
    // A site folder made for one test: the example's page with the test's parts, the example's web.config with the
    // test's settings, and a stand-in farm with the test's profiles; requests go through the example's host.
    static class Site
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "lanmevio-tests");

        static Site()
        {
            // each application watches its files with inotify instances that are never freed, and the tests start more
            // applications than a user may have instances: once they run out, a request never ends
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            // Clearing the folder once per run keeps earlier runs' sites from piling up. Folders
            // made during the run are not deleted here.
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        public static Host.Host Start(string parts, string settings = "", params string[] profiles)
        {
            return Host.Host.Start(Make(parts, settings, profiles));
        }

        public static string Make(string parts, string settings = "", params string[] profiles)
        {
            // A fresh folder per call gives each started application its own site, even when one
            // test starts several.
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            string example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example");
            string page = File.ReadAllText(Path.Combine(example, "Default.aspx"));
            // This is the index just past the '>' that closes the opening PlaceHolder tag.
            // Whatever the example holds between the tags is replaced by the parts.
            int zone = page.IndexOf('>', page.IndexOf("<asp:PlaceHolder")) + 1;
            Directory.CreateDirectory(Path.Combine(dir, "App_Data"));
            File.WriteAllText(Path.Combine(dir, "Default.aspx"), page.Substring(0, zone) + parts + page.Substring(page.IndexOf("</asp:PlaceHolder>")));
            // The test's settings are added at the end of the example's appSettings.
            File.WriteAllText(Path.Combine(dir, "web.config"), File.ReadAllText(Path.Combine(example, "web.config")).Replace("</appSettings>", settings + "</appSettings>"));
            File.WriteAllText(Path.Combine(dir, "App_Data", "Farm.xml"), Farm(profiles));
            return dir;
        }

        public static string Farm(params string[] profiles)
        {
            // Every plain property is labelled "<name> label", which the header assertions match.
            // The two date properties carry their own labels.
            return "<farm><site url='http://intranet.test' user='TEST\\anna' />"
                + "<group name='Group A' members='TEST\\anna' /><group name='Group B' members='TEST\\ben' />"
                + "<directoryGroup name='TEST\\sales' members='TEST\\clara' />"
                + String.Concat(new[] { "AccountName", "PreferredName", "LastName", "Department", "WorkEmail", "PictureURL", "PersonalSpace", "WebSite", "Notes", "Birthdate", "Hired" }
                    .Select(p => "<property name='" + p + "' displayName='" + p + " label' />"))
                + "<property name='SPS-Birthday' displayName='Birthday' type='date' /><property name='SPS-HireDate' displayName='Hire date' type='date' />"
                + String.Concat(profiles) + "</farm>";
        }

        // a profile of TEST\account named Account, with these further attributes
        public static string Person(string account, string attributes)
        {
            // For example, anna gives PreferredName Anna and LastName Annason.
            string name = Char.ToUpper(account[0]) + account.Substring(1);
            return "<profile AccountName='TEST\\" + account + "' PreferredName='" + name + "' LastName='" + name + "son' " + attributes + " />";
        }

        // today moved by days, as the farm's data holds dates
        public static string Day(int days) { return Day(DateTime.Today.AddDays(days)); }

        public static string Day(DateTime date) { return date.ToString("yyyy-MM-dd"); }

        // a DalmeLin part with these attributes, and a mark after it to tell the parts apart
        public static string Part(string id, string attributes)
        {
            return "<LanmeVio:DalmeLin ID='" + id + "' runat='server' " + attributes + " /><!--end of part-->";
        }

        // what the page shows of the part with this ID
        public static string Of(this string html, string id)
        {
            // A missing ID makes IndexOf return -1 and Substring throw, so the test fails by
            // exception, not by assertion. The mark written by Part ends the slice.
            string part = html.Substring(html.IndexOf("<div id=\"" + id + "\">"));
            return part.Substring(0, part.IndexOf("<!--end of part-->"));
        }
    }
}
