/*
 * Dialog that edits a copy of a DeviceConfig. The copy comes from cfg.Clone(), fills the controls
 * on Load, and is read back by the caller through Config. The serial port list is enumerated once
 * when the form is created and supplies both the port combo's items and its owner-drawn captions.
 * Clicking a radio button flips UsingComPort on the copy at once, and RefreshControls enables only
 * the matching group. OK validates through CheckData and, if that passes, writes the controls back
 * into the copy and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace QuickTimer
{
    public partial class frmConfig : Form
    {
        public QuickTimer.Data.DeviceConfig Config
        {
            get
            {
                return mConfig;
            }
        }
        
        /// <summary>
        /// Field initializers run before the constructor body, so InitControls can already use this
        /// list; its order matches the items in comboPortName, which comboPortName_DrawItem relies
        /// on.
        /// </summary>
        private QuickTimer.Data.SerialDeviceInfo[] mSerialPortInfos = QuickTimer.Data.ListPorts.EnumPorts();
        private QuickTimer.Data.DeviceConfig mConfig = new QuickTimer.Data.DeviceConfig();
        public frmConfig(QuickTimer.Data.DeviceConfig cfg)
        {
            InitializeComponent();
            InitControls();
            // Assigned after InitControls, which does not read mConfig, and replaces the empty
            // config created above.
            mConfig = cfg.Clone();
        }

        private void frmConfig_Load(object sender, EventArgs e)
        {
            helpProvider1.HelpNamespace = "QuickTimer.chm";
            comboPortName.Text = mConfig.PortData.portName;
            comboBaud.Text = mConfig.PortData.baudRate.ToString();
            txtIP.Text = mConfig.Network.IPAddress;
            txtNetworkPort.Text = mConfig.Network.NetworkPort.ToString();
            rdComPort.Checked = mConfig.UsingComPort;
            rdNetwork.Checked = !mConfig.UsingComPort;

            // The enum value is used as the list index, so its order must match the three items
            // added in InitializeComponent; a value outside 0 to 2 makes SelectedIndex throw
            // ArgumentOutOfRangeException.
            comboBoxDevice.SelectedIndex = (int)mConfig.AldavoDeviceType;
            chkPauseOff.Checked = mConfig.PauseOff;
            chkStopOff.Checked = mConfig.StopOff;
            // Enables the group for the chosen link and sets both radio buttons again from
            // UsingComPort.
            RefreshControls();
        }

        private void InitControls()
        {
            comboPortName.Items.Clear();
            

            for (int i = 0; i < mSerialPortInfos.Length; i++)
            {
                comboPortName.Items.Add(mSerialPortInfos[i].PortName);
            }

            ArrayList baudrateList = new ArrayList();
            GetComBaudRate(baudrateList);
            for (int i = 0; i < baudrateList.Count; i++)
            {
                comboBaud.Items.Add(baudrateList[i]);
            }
        }

        /// <summary>
        /// Refills the given list with four rates as strings and returns 4.
        /// </summary>
        private int GetComBaudRate(ArrayList BaudRateList)
        {
            BaudRateList.Clear();
            BaudRateList.Add("9600");
            BaudRateList.Add("19200");
            BaudRateList.Add("38400");
            BaudRateList.Add("115200");
            return BaudRateList.Count;
        }


        /// <summary>
        /// When CheckData fails nothing is written and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (CheckData())
            {
                mConfig.PortData.portName = comboPortName.Text;
                mConfig.PortData.baudRate = int.Parse(comboBaud.Text);
                mConfig.Network.IPAddress = txtIP.Text;
                // CheckData leaves the port unchecked when the serial link is chosen, so text that
                // is no number keeps the saved port.
                int networkPort;
                if (int.TryParse(txtNetworkPort.Text, out networkPort))
                {
                    mConfig.Network.NetworkPort = networkPort;
                }
                mConfig.UsingComPort = rdComPort.Checked;
                mConfig.AldavoDeviceType = (QuickTimer.Data.DeviceConfig.DeviceType)comboBoxDevice.SelectedIndex;
                mConfig.PauseOff = chkPauseOff.Checked;
                mConfig.StopOff = chkStopOff.Checked;
                
                // Setting DialogResult closes the modal dialog.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Serial mode needs no check. For a network link the port must parse and lie in 1 to
        /// 65535, so "0", "70000" and "abc" are refused, and the address must pass IPAddress.Parse;
        /// each failure shows a warning and returns false. The mode is read from mConfig, which the
        /// radio handlers keep current.
        /// </summary>
        private bool CheckData()
        {
            if( mConfig.UsingComPort ) return true;
            
            string port = txtNetworkPort.Text;
            bool  result = false;

            try
            {
                int iPort = int.Parse(port);
                if (iPort > 0 && iPort <= 65535) result = true;
            }
            catch
            {
                result = false;
            }

            if (!result && !mConfig.UsingComPort)
            {
                MessageBox.Show("Invalid Port Number. The correct value should be from 1 to 65535", "Quick Timer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;                
            }

            string ip = txtIP.Text;

            try
            {
                IPAddress.Parse(ip);
            }
            catch
            {
                if (!mConfig.UsingComPort)
                {
                    MessageBox.Show("Invalid IP Address.", "Quick Timer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        private void comboPortName_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Draws the friendly name of the port at the same index in place of the item text;
            // indexes outside the list, such as -1 for no item, get only background and focus.
            if (e.Index >= 0 && e.Index < mSerialPortInfos.Length)
            {
                e.Graphics.DrawString(mSerialPortInfos[e.Index].FriendName, e.Font, Brushes.Black, e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Called on load and on each radio click.
        /// </summary>
        private void RefreshControls()
        {
            lbIP.Enabled = !mConfig.UsingComPort;
            lbPort.Enabled = !mConfig.UsingComPort;
            txtNetworkPort.Enabled = !mConfig.UsingComPort;
            txtIP.Enabled = !mConfig.UsingComPort;
            lbPortName.Enabled = mConfig.UsingComPort;
            lbBaudrate.Enabled = mConfig.UsingComPort;
            comboPortName.Enabled = mConfig.UsingComPort;
            comboBaud.Enabled = mConfig.UsingComPort;
            rdComPort.Checked = mConfig.UsingComPort;
            rdNetwork.Checked = !mConfig.UsingComPort;
        }

        private void rdNetwork_Click(object sender, EventArgs e)
        {
            mConfig.UsingComPort = false;
            RefreshControls();
        }

        private void rdComPort_Click(object sender, EventArgs e)
        {
            mConfig.UsingComPort = true;
            RefreshControls();
        }
    }

}
