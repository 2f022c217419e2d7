/*
 * Checks that a new main window, given an empty results folder, starts disconnected with a
 * versioned title, Frame 1, Frame 2 and Test Results tabs, and shows no message.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BRAMEDEX.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramStartsDisconnected()
        {
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                // The path is set before Show so that the window lists an empty folder.
                form.TestResultsPath = Ui.NewFolder() + "/";
                form.Show();

                Assert.StartsWith("BRAMEDEX Logger - V", form.Text);
                Assert.False(form.IsConnected());
                Assert.Equal("Connect", Ui.Field<Button>(form, "btnConnect").Text);
                Assert.Equal("Disconnected", Ui.Field<Label>(form, "lblFrameStatus1").Text);
                TabControl tabs = Ui.Field<TabControl>(form, "tabFrames");
                Assert.Equal(new[] { "Frame 1", "Frame 2", "Test Results" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Empty(Ui.Shown);
            });
        }
    }
}
