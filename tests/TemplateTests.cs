/*
 * Checks how Template columns render: pictures and thumbnails, My Site links, presence and mail
 * icons, web links, raw HTML with styles, hidden columns and sort order. Each test builds sites
 * through the Site helpers, requests Default.aspx and asserts on one part's slice of the HTML.
 */
using System;
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class TemplateTests
    {
        /// <summary>
        /// A birthday one day ahead, shared by the test profiles.
        /// </summary>
        static readonly string Soon = "SPS-Birthday='" + Day(1) + "'";

        [Fact]
        public void PicturesAreThumbnailsTheDefaultOrFromTheSitesImagePath()
        {
            string[] people = { Person("anna", Soon + " PictureURL='http://my/User Photos/anna.jpg' PersonalSpace='/personal/anna/'"), Person("ben", Soon) };
            string page = Start(Part("T", "ThumbnailHeight='4836' DefaultThumbnail='/none.png' Template='PictureURL;*PreferredName;SPS-Birthday;PersonalSpace'")
                + Part("O", "UseThumbnails='false' Template='PictureURL;PreferredName;SPS-Birthday'"), "", people).Process("Default.aspx", "");
            string path = Start(Part("P", "Template='PictureURL;PreferredName;SPS-Birthday'"),
                "<add key='AEBD_ImagePath' value='/pictures' /><add key='AEBD_ImageBorder' value='1' />", people).Process("Default.aspx", "");

            // The thumbnail sits under _t, with the file name's dot turned into an underscore and
            // .jpg appended, so anna.jpg gives _t/anna_jpg.jpg; ThumbnailHeight 4836 is expected
            // as width 48, height 36, linked to PersonalSpace.
            Assert.Contains("<a href='/personal/anna/' title='My Site..'><img src='http://my/User Photos/_t/anna_jpg.jpg' border=0 width=48 height=36></a>", page.Of("T"));
            // Ben has no PictureURL, so DefaultThumbnail appears at the same size.
            Assert.Contains("<img src='/none.png' border=0 width=48 height=36>", page.Of("T"));
            Assert.Contains("<img src='http://my/User Photos/anna.jpg' border=0>", page.Of("O"));
            // AEBD_ImagePath replaces the picture's folder but keeps its file name;
            // AEBD_ImageBorder 1 adds a one-pixel silver border.
            Assert.Contains("<img src='/pictures/anna.jpg' border=0 style='border:1px solid silver;padding:2px'>", path.Of("P"));
        }

        [Fact]
        public void MySiteLinksAsTextImageOrNameToThePersonalSiteOrProfilePage()
        {
            string[] people = { Person("anna", Soon + " PersonalSpace='/personal/anna/'"), Person("ben", Soon) };
            string page = Start(Part("Text", "MySiteLink='Visit me/new' Template='PreferredName;SPS-Birthday;PersonalSpace'")
                + Part("Gif", "MySiteLink='mysite.gif' Template='PreferredName;SPS-Birthday;PersonalSpace'")
                + Part("Img", "MySiteLink='/me.png' Template='PreferredName;SPS-Birthday;PersonalSpace'")
                + Part("Last", "MySiteLink='LastName/all' Template='PreferredName;LastName;SPS-Birthday;PersonalSpace'")
                + Part("Pref", "MySiteLink='PreferredName' Template='PreferredName;SPS-Birthday;PersonalSpace'")
                + Part("ToProfile", "SiteName='http://intranet.test' MySiteLink='Profile/myprofile' Template='PreferredName;SPS-Birthday;PersonalSpace;!AccountName'"),
                "", people).Process("Default.aspx", "");
            Func<string, string> siteWide = mySite => Start(Part("M", "Template='PreferredName;SPS-Birthday;PersonalSpace;AccountName'"),
                "<add key='AEBD_MySite' value='" + mySite + "' />", people).Process("Default.aspx", "").Of("M");

            // Text before the slash becomes the link text and 'new' adds target=_blank; Ben has no
            // PersonalSpace, and no link pointing at &nbsp; may appear.
            Assert.Contains("<a href='/personal/anna/' title='My Site..' target=_blank>Visit me</a>", page.Of("Text"));
            Assert.DoesNotContain("href='&nbsp;'", page.Of("Text"));
            Assert.Contains("<a href='/personal/anna/' title='My Site..'><img hspace=4 src='/WebResource.axd", page.Of("Gif"));
            Assert.Contains("<a href='/personal/anna/' title='My Site..'><img src='/me.png' border=0 title='My Site..'></a>", page.Of("Img"));
            // A property name as MySiteLink uses that property as link text; Ben still shows his
            // last name, and no plain My Site text appears.
            Assert.Contains("<a href='/personal/anna/' title='My Site..'>Annason</a>", page.Of("Last"));
            Assert.Contains(">Benson</a>", page.Of("Last"));
            Assert.DoesNotContain(">My Site<", page.Of("Last"));
            Assert.Contains("<a href='/personal/anna/' title='My Site..'>Anna</a>", page.Of("Pref"));
            // With SiteName, 'Profile/myprofile' links to the site's person.aspx, with the domain
            // dropped from the account.
            Assert.Contains("<a href='http://intranet.test/person.aspx?user=anna' title='My Site..'>Profile</a>", page.Of("ToProfile"));
            // Site-wide AEBD_MySite: {user} becomes the account without its domain, {accountname}
            // the full account, and a URL ending in accountname= gets the user appended.
            Assert.Contains("<a href='http://my/Person.aspx?u=anna' title='My Site..'>My Site</a>", siteWide("http://my/Person.aspx?u={user}"));
            Assert.Contains("<a href='http://my/Person.aspx?a=TEST\\anna' title='My Site..'>My Site</a>", siteWide("http://my/Person.aspx?a={accountname}"));
            Assert.Contains("<a href='http://my/person.aspx?accountname=anna' title='My Site..'>My Site</a>", siteWide("http://my/person.aspx?accountname="));
        }

        [Fact]
        public void ColumnsShowPresenceMailWebLinksHtmlAndStylesHideAndSort()
        {
            string page = Start(Part("C", "Template='PreferredName;**LastName;Presence;WorkEmail;WebSite;Notes:color:red,font-weight:bold;!AccountName;^SPS-Birthday'")
                + Part("S", "Template='*Department;***PreferredName;SPS-Birthday'"), "",
                Person("anna", Soon + " Department='Sales' WorkEmail='anna@test.example' WebSite='http://anna.example' Notes='&lt;b&gt;bold&lt;/b&gt;'"),
                Person("ben", Soon + " Department='IT'"), Person("clara", Soon + " Department='Sales'"))
                .Process("Default.aspx", "");

            // Presence and mail both use WorkEmail; the escaped Notes arrive as real tags, with
            // the commas in its style turned into semicolons.
            Assert.Contains("onload=\"IMNRC('anna@test.example')\"", page.Of("C"));
            Assert.Contains("<a href='mailto:anna@test.example'><img src='/WebResource.axd", page.Of("C"));
            Assert.Contains("<a href='http://anna.example'>Visit&hellip;</a>", page.Of("C"));
            Assert.Contains("style=\"color:red;font-weight:bold\"><b>bold</b></td>", page.Of("C"));
            // The ! prefix keeps AccountName out of the output.
            Assert.DoesNotContain("TEST\\", page.Of("C"));
            Assert.Contains("<td style=\"white-space:nowrap;vertical-align:middle;padding-left:4px;\">", page.Of("C"));
            // C must list Clarason, Benson, Annason, last names descending; S puts IT before
            // Sales, then Anna before Clara.
            Assert.Matches("Clara.*Ben.*Anna", page.Of("C").Replace("\n", ""));
            Assert.Matches("Ben.*Anna.*Clara", page.Of("S").Replace("\n", ""));
        }
    }
}
