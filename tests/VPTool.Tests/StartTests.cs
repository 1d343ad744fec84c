using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The start: pgCCTMain as Program.Main opens it, connected to stubs/tracker.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class StartTests : ProgramCtrlTest
    {
        [Fact]
        public void TheWindowOpensOnTheConnectPageAndAConnectToTheTrackerShowsTheModePage()
        {
            m_procStandIn = startTracker("", out int nPort);

            using (var form = new pgCCTMain())
            {
                form.Show();
                var pgEnterIP = field<pnlEnterIP>(form, "m_pgEnterIP");
                var pgSelectMode = field<pnlSelectFLMode>(form, "m_pgSelectMode");
                Assert.True(pgEnterIP.Visible);
                Assert.False(pgSelectMode.Visible);

                using (connect(form, nPort))
                {
                    // the page posts 19/2 to the window, which shows the mode page
                    Assert.True(waitFor(() => pgSelectMode.Visible, 5000));
                    Assert.False(pgEnterIP.Visible);
                    Assert.Equal(nPort, Program.m_ctrl.m_nPort);
                }
            }
        }
    }
}
