/*
 * Shows one list row per relay and forwards every menu command to a single RelayCollectionCtrl.
 * The constructor routes the controller's events to RefreshRow and the three status labels. Load
 * reads the settings file, builds the rows and only then starts the controller. FormClosing stops
 * the controller and saves to the same settings path. Rows are found by index, so FillList must
 * run again whenever the relays may have changed, as after a timer file is opened.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QuickTimer.Data;

namespace QuickTimer
{
    /// <summary>
    /// The main window: one row per relay, the file and bulk commands of the controller, and its
    /// connection, error and sending messages in the status strip.
    /// </summary>
    public partial class frmMain : Form
    {
        private RelayCollectionCtrl mCtrl = new RelayCollectionCtrl();

        public frmMain()
        {
            InitializeComponent();
            mCtrl.RefreshHandler += new RelayCollectionCtrl.RefreshPanelHandler(RefreshRow);
            // Only the connection and error messages are shown as sent. The sending label shows
            // fixed text on start and is cleared on end, and their message is ignored.
            mCtrl.OnConnected += delegate(string msg) { ShowText(lblConnection, msg); };
            mCtrl.UpdateErrorHandler += delegate(string msg) { ShowText(lblError, msg); };
            mCtrl.OnStartSending += delegate(string msg) { ShowText(lblSending, "Sending..."); };
            mCtrl.OnEndSending += delegate(string msg) { ShowText(lblSending, ""); };
        }

        /// <summary>
        /// The device settings and relays, kept between runs.
        /// </summary>
        private static string SettingsFile
        {
            get
            {
                // The file sits in a QuickTimer folder under the user's roaming application data.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuickTimer", "QuickTimer.xml");
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            mCtrl.LoadConfig(SettingsFile);
            FillList();
            // StartCtrl comes last because RefreshRow indexes lvRelays.Items by id, so the rows
            // must exist before any refresh can arrive.
            mCtrl.StartCtrl();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            mCtrl.StopCtrl();
            // On a first run the folder may not exist yet. CreateDirectory does nothing when it
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            mCtrl.SaveConfig(SettingsFile);
        }

        // The controller raises its events on its worker threads as well.
        private void ShowText(ToolStripStatusLabel label, string text)
        {
            if (InvokeRequired)
            {
                // BeginInvoke posts the update without blocking the calling worker thread while it
                // waits for the UI thread.
                BeginInvoke(new MethodInvoker(delegate { label.Text = text; }));
                return;
            }
            label.Text = text;
        }

        private void RefreshRow(RelaySetting para, int id, DateTime t)
        {
            if (InvokeRequired)
            {
                // This re-posts the same call with the same arguments to the UI thread. The row is
                // then drawn from the relay's state at that later moment, but measured against the
                // time t that was passed in.
                BeginInvoke(new RelayCollectionCtrl.RefreshPanelHandler(RefreshRow), para, id, t);
                return;
            }
            // When counting down, a Duration of 00:10:00 with a lapse of 00:02:30 shows 00:07:30.
            // When counting up, the lapse itself is shown.
            TimeSpan time = para.CountStyle == emCountStyle.down ? para.Duration - para.GetLapse(t) : para.GetLapse(t);
            ListViewItem row = lvRelays.Items[id];
            // SubItems 1 to 3 follow the designer's column order: On/Off, Timer, Time. Index 0 is
            // the relay name.
            row.SubItems[1].Text = para.GetStatus(t).ToString();
            row.SubItems[2].Text = para.PlayStatus.ToString();
            row.SubItems[3].Text = time.ToString(@"hh\:mm\:ss");
        }

        private void FillList()
        {
            RelaySetting[] relays = mCtrl.RelayInfoCollection;
            // A single instant is used for every row, so all times are computed against the same
            // moment.
            DateTime n = DateTime.Now;
            lvRelays.Items.Clear();
            for (int i = 0; i < relays.Length; i++)
            {
                // Rows are added in collection order, so row i belongs to relay i, the id
                // RefreshRow gets. The four cells must exist before RefreshRow writes SubItems 1
                // to 3.
                lvRelays.Items.Add(new ListViewItem(new string[] { relays[i].RelayName, "", "", "" }));
                RefreshRow(relays[i], i, n);
            }
        }

        private void ShowLoadResult(bool loaded)
        {
            if (!loaded)
            {
                // Only a failure is reported. A successful load stays silent.
                MessageBox.Show("The file could not be loaded.", "Quick Timer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menuConfiguration_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current device settings, and a cancel leaves them
            // untouched.
            frmConfig dlg = new frmConfig(mCtrl.DeviceConfig);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                mCtrl.SetPortByPara(dlg.Config);
                // RelaySetting.Pause and Stop read these static flags, so copying them here makes
                // the new choice apply to every later Pause and Stop.
                Program.PauseOff = dlg.Config.PauseOff;
                Program.StopOff = dlg.Config.StopOff;
            }
        }

        private void menuOpenTimer_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ShowLoadResult(mCtrl.LoadTimer(openFileDialog.FileName));
                // The rows are rebuilt even after a failed load, from whatever relays the
                // controller now holds.
                FillList();
            }
        }

        private void menuSaveTimer_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                mCtrl.SaveTimer(saveFileDialog.FileName);
            }
        }

        private void menuLoadPattern_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Unlike opening a timer, this does not rebuild the rows.
                ShowLoadResult(mCtrl.LoadStatus(openFileDialog.FileName));
            }
        }

        private void menuSavePattern_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                mCtrl.SaveStatus(saveFileDialog.FileName);
            }
        }

        private void menuStartAll_Click(object sender, EventArgs e)
        {
            mCtrl.StartAll();
        }

        private void menuPauseAll_Click(object sender, EventArgs e)
        {
            mCtrl.PauseAll();
        }

        private void menuStopAll_Click(object sender, EventArgs e)
        {
            mCtrl.StopAll();
        }

        private void menuAllOn_Click(object sender, EventArgs e)
        {
            mCtrl.TurnAllOn();
        }

        private void menuAllOff_Click(object sender, EventArgs e)
        {
            mCtrl.TurnAllOff();
        }
    }
}
