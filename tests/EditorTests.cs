/*
 * Checks that the tool pane, asked for with ToolPaneView=2, renders the part's editor with its
 * version and evaluation days left, and that a plain request of the page shows no editor.
 */
using Xunit;
using static LanmeVio.Tests.Site;

namespace LanmeVio.Tests
{
    public class EditorTests
    {
        [Fact]
        public void TheToolPaneShowsTheVersionAndTheEvaluationDaysLeft()
        {
            Host.Host site = Start(Part("B", "Template='PreferredName;SPS-Birthday'"), "", Person("anna", "SPS-Birthday='" + Day(1) + "'"));
            string edit = site.Process("Default.aspx", "ToolPaneView=2");

            Assert.Matches("<div id=\"B_editorPart\">.*Version 1.0.41.*30 day Evaluation period: 30 days left", edit.Of("B").Replace("\n", ""));
            Assert.DoesNotContain("B_editorPart", site.Process("Default.aspx", ""));
        }
    }
}
