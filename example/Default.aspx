<%@ Page Language="C#" EnableViewState="false" %>
<%@ Register TagPrefix="WebPartPages" Namespace="System.Web.UI.WebControls.WebParts" Assembly="SharePoint.StandIn" %>
<%@ Import Namespace="System.Web.UI.WebControls.WebParts" %>
<%@ Register TagPrefix="LanmeVio" Namespace="LanmeVio" Assembly="LanmeVio" %>
<script runat="server">
    // SharePoint's tool pane (?ToolPaneView=2) shows each part's editor parts after the part
    // (rendered as they are: Mono's EditorPart refuses the page life cycle outside an EditorZone)
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["ToolPaneView"] != "2") return;
        foreach (Control part in new ArrayList(Zone.Controls))
            if (part is Microsoft.SharePoint.WebPartPages.WebPart)
            {
                PlaceHolder toolPane = new PlaceHolder();
                EditorPartCollection editors = ((Microsoft.SharePoint.WebPartPages.WebPart)part).CreateEditorParts();
                toolPane.SetRenderMethodDelegate(delegate(HtmlTextWriter writer, Control c) {
                    foreach (EditorPart editor in editors) editor.RenderControl(writer);
                });
                Zone.Controls.AddAt(Zone.Controls.IndexOf(part) + 1, toolPane);
            }
    }
</script>
<html>
<head><title>LanmeVio</title></head>
<body>
<form id="Form" runat="server">
<WebPartPages:WebPartManager ID="WebPartManager" runat="server" />
<asp:PlaceHolder ID="Zone" runat="server">
<LanmeVio:DalmeLin ID="Birthdays" runat="server" HeaderText="Birthdays" ViewOption="Birthdays" DaysPast="7" DaysToShow="31"
    Template="PictureURL;PreferredName;*SPS-Birthday;WorkEmail;PersonalSpace" MySiteLink="mysite.gif" />
<LanmeVio:DalmeLin ID="Anniversaries" runat="server" HeaderText="Work anniversaries" ViewOption="Yearly_Anniversaries"
    DaysPast="7" DaysToShow="60" Template="PreferredName;SPS-HireDate" />
<LanmeVio:DalmeLin ID="NewHires" runat="server" HeaderText="Welcome" ViewOption="New_Hires" DaysPast="90" DaysToShow="0"
    Template="PreferredName;Department;SPS-HireDate" />
</asp:PlaceHolder>
</form>
</body>
</html>
