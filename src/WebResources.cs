using System.Web.UI;

// The images that DalmeLin asks for with GetWebResourceUrl, served by WebResource.axd.
[assembly: WebResource("LanmeVio.star.gif", "image/gif")]
[assembly: WebResource("LanmeVio.mysite.gif", "image/gif")]
[assembly: WebResource("LanmeVio.email.png", "image/png")]
