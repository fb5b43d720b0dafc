/*
 * Renders fixed HTML text and links, plus a green line of license text when one is set, inside a
 * web part editor; it holds no settings of its own, so syncing and applying do nothing.
 */
using System;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;

namespace LanmeVio
{
    public class MyEditor : EditorPart
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("&nbsp;&copy; 2013 <a href='http://www.northwind-labs.example/sharepoint' title='Northwind Labs Sharepoint Homepage'>NORTHWIND LABS AG</a>");
            writer.Write("<br><span style='color:gray'>&nbsp;&nbsp;Version 1.0.41</span>");
            writer.Write("&nbsp;&nbsp;<a href='http://www.northwind-labs.example/apps/page.asp?Q=5787' target=_blank>(Details..)</a>");
            // The green line is added only when DalmeLin.licenseInfo differs from the empty
            // string.
            if (DalmeLin.licenseInfo != "") writer.Write("<br/>&nbsp;<font color=green>" + DalmeLin.licenseInfo + "</font>");
        }

        public override void SyncChanges()
        {

        }

        public override bool ApplyChanges()
        {
            // Reports success even though no change is applied.
            return true;
        }
    }
}
