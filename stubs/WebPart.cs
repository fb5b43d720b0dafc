// Stand-in for SharePoint's Microsoft.SharePoint.WebPartPages.WebPart. It derives from Panel, not from Mono's
// WebParts.WebPart (which cannot render child controls and throws from Direction and SetPersonalizationDirty).
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPart : Panel
    {
        // the editor parts that the tool pane shows for this part
        public virtual EditorPartCollection CreateEditorParts()
        {
            return EditorPartCollection.Empty;
        }

        // asks the page's web part manager to save the [Personalizable] values that this part changed
        protected void SetPersonalizationDirty()
        {
            WebPartManager.GetCurrentWebPartManager(Page).SetDirty(this);
        }
    }
}
