using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuickTimer;
using QuickTimer.Data;
using Xunit;

namespace QuickTimer.Tests
{
    public class FormTests
    {
        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches nested controls too; throws if the name is absent or the control has
            // another type.
            return (T)root.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ConfigDialogReturnsAcceptedEditsAndLeavesItsInputUnchanged()
        {
            DeviceConfig original = new DeviceConfig();
            using (frmConfig dlg = new frmConfig(original))
            {
                dlg.Show();
                Find<RadioButton>(dlg, "rdNetwork").PerformClick();
                Find<TextBox>(dlg, "txtIP").Text = "127.0.0.2";
                Find<TextBox>(dlg, "txtNetworkPort").Text = "2102";
                // Index 1 must map to R8XPro.
                Find<ComboBox>(dlg, "comboBoxDevice").SelectedIndex = 1;
                Find<CheckBox>(dlg, "chkStopOff").Checked = true;
                Find<Button>(dlg, "btnOK").PerformClick();

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.False(dlg.Config.UsingComPort);
                Assert.Equal("127.0.0.2", dlg.Config.Network.IPAddress);
                Assert.Equal(2102, dlg.Config.Network.NetworkPort);
                Assert.Equal(DeviceConfig.DeviceType.R8XPro, dlg.Config.AldavoDeviceType);
                Assert.True(dlg.Config.StopOff);
            }
            // The second dialog starts from the same original, so the first dialog's edits must
            // not have reached it.
            using (frmConfig dlg = new frmConfig(original))
            {
                dlg.Show();
                // An empty port field is still accepted and yields 2101.
                Find<TextBox>(dlg, "txtNetworkPort").Text = "";
                Find<Button>(dlg, "btnOK").PerformClick();

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(2101, dlg.Config.Network.NetworkPort);
            }
            Assert.True(original.UsingComPort);
            Assert.Equal("127.0.0.1", original.Network.IPAddress);
            Assert.Equal(2101, original.Network.NetworkPort);
            Assert.Equal(DeviceConfig.DeviceType.ProXR, original.AldavoDeviceType);
            Assert.False(original.StopOff);
        }

        [Fact]
        public void MainWindowListsRelaysAndBulkCommandReachesRows()
        {
            // A fresh temp directory as XDG_CONFIG_HOME keeps the form from reading or writing a
            // real user's config; the variable is process-wide, so later tests see it too.
            string configHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            frmMain form = new frmMain();
            form.Show();
            // Let StartCtrl's thread start the controller before the window closes again.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            ListView list = Find<ListView>(form, "lvRelays");
            Assert.Equal(32, list.Items.Count);

            ((ToolStripMenuItem)form.MainMenuStrip.Items["menuRelays"]).DropDownItems["menuAllOn"].PerformClick();
            foreach (ListViewItem row in list.Items)
            {
                Assert.Equal("On", row.SubItems[1].Text);
            }
            // Closing the form is what must create the QuickTimer.xml checked next.
            form.Close();
            Assert.True(File.Exists(Path.Combine(configHome, "QuickTimer", "QuickTimer.xml")));
        }
    }
}
