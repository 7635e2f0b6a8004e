namespace QuickTimer
{
    partial class frmConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBaud;
        private System.Windows.Forms.ComboBox comboPortName;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.Label lbPortName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label lbIP;
        private System.Windows.Forms.TextBox txtNetworkPort;
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.GroupBox groupNetwork;
        private System.Windows.Forms.RadioButton rdComPort;
        private System.Windows.Forms.RadioButton rdNetwork;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxDevice;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkPauseOff;
        private System.Windows.Forms.CheckBox chkStopOff;
        private System.Windows.Forms.GroupBox groupBox3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBaud = new System.Windows.Forms.ComboBox();
            this.comboPortName = new System.Windows.Forms.ComboBox();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbPortName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.lbIP = new System.Windows.Forms.Label();
            this.txtNetworkPort = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.groupNetwork = new System.Windows.Forms.GroupBox();
            this.rdComPort = new System.Windows.Forms.RadioButton();
            this.rdNetwork = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDevice = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkPauseOff = new System.Windows.Forms.CheckBox();
            this.chkStopOff = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupNetwork.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBaud);
            this.groupBox1.Controls.Add(this.comboPortName);
            this.groupBox1.Controls.Add(this.lbBaudrate);
            this.groupBox1.Controls.Add(this.lbPortName);
            this.groupBox1.Location = new System.Drawing.Point(12, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(195, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // comboBaud
            // 
            this.comboBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBaud.FormattingEnabled = true;
            this.comboBaud.Location = new System.Drawing.Point(74, 49);
            this.comboBaud.Name = "comboBaud";
            this.comboBaud.Size = new System.Drawing.Size(110, 21);
            this.comboBaud.TabIndex = 4;
            // 
            // comboPortName
            // 
            this.comboPortName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPortName.DropDownWidth = 350;
            this.comboPortName.FormattingEnabled = true;
            this.comboPortName.Location = new System.Drawing.Point(74, 20);
            this.comboPortName.Name = "comboPortName";
            this.comboPortName.Size = new System.Drawing.Size(110, 21);
            this.comboPortName.TabIndex = 3;
            this.comboPortName.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboPortName_DrawItem);
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.AutoSize = true;
            this.lbBaudrate.Location = new System.Drawing.Point(10, 53);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(58, 13);
            this.lbBaudrate.TabIndex = 0;
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbPortName
            // 
            this.lbPortName.AutoSize = true;
            this.lbPortName.Location = new System.Drawing.Point(11, 24);
            this.lbPortName.Name = "lbPortName";
            this.lbPortName.Size = new System.Drawing.Size(57, 13);
            this.lbPortName.TabIndex = 0;
            this.lbPortName.Text = "Port Name";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(236, 293);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(138, 293);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // lbIP
            // 
            this.lbIP.Location = new System.Drawing.Point(13, 22);
            this.lbIP.Name = "lbIP";
            this.lbIP.Size = new System.Drawing.Size(52, 17);
            this.lbIP.TabIndex = 10;
            this.lbIP.Text = "IP Adress";
            // 
            // txtNetworkPort
            // 
            this.txtNetworkPort.Location = new System.Drawing.Point(74, 49);
            this.txtNetworkPort.Name = "txtNetworkPort";
            this.txtNetworkPort.Size = new System.Drawing.Size(104, 20);
            this.txtNetworkPort.TabIndex = 11;
            this.txtNetworkPort.Text = "2101";
            // 
            // lbPort
            // 
            this.lbPort.Location = new System.Drawing.Point(13, 51);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(61, 17);
            this.lbPort.TabIndex = 9;
            this.lbPort.Text = "Listen Port";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(74, 20);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(104, 20);
            this.txtIP.TabIndex = 12;
            this.txtIP.Text = "192.168.0.104";
            // 
            // groupNetwork
            // 
            this.groupNetwork.Controls.Add(this.txtIP);
            this.groupNetwork.Controls.Add(this.lbPort);
            this.groupNetwork.Controls.Add(this.txtNetworkPort);
            this.groupNetwork.Controls.Add(this.lbIP);
            this.groupNetwork.Location = new System.Drawing.Point(224, 48);
            this.groupNetwork.Name = "groupNetwork";
            this.groupNetwork.Size = new System.Drawing.Size(190, 82);
            this.groupNetwork.TabIndex = 13;
            this.groupNetwork.TabStop = false;
            // 
            // rdComPort
            // 
            this.rdComPort.AutoSize = true;
            this.rdComPort.Location = new System.Drawing.Point(12, 28);
            this.rdComPort.Name = "rdComPort";
            this.rdComPort.Size = new System.Drawing.Size(68, 17);
            this.rdComPort.TabIndex = 14;
            this.rdComPort.TabStop = true;
            this.rdComPort.Text = "Com Port";
            this.rdComPort.UseVisualStyleBackColor = true;
            this.rdComPort.Click += new System.EventHandler(this.rdComPort_Click);
            // 
            // rdNetwork
            // 
            this.rdNetwork.AutoSize = true;
            this.rdNetwork.Location = new System.Drawing.Point(224, 28);
            this.rdNetwork.Name = "rdNetwork";
            this.rdNetwork.Size = new System.Drawing.Size(65, 17);
            this.rdNetwork.TabIndex = 14;
            this.rdNetwork.TabStop = true;
            this.rdNetwork.Text = "Network";
            this.rdNetwork.UseVisualStyleBackColor = true;
            this.rdNetwork.Click += new System.EventHandler(this.rdNetwork_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Relay Board";
            // 
            // comboBoxDevice
            // 
            this.comboBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDevice.DropDownWidth = 106;
            this.comboBoxDevice.FormattingEnabled = true;
            this.comboBoxDevice.Items.AddRange(new object[] {
            "ProXR",
            "R4XPro/R8XPro",
            "R1X/R2X"});
            this.comboBoxDevice.Location = new System.Drawing.Point(95, 21);
            this.comboBoxDevice.Name = "comboBoxDevice";
            this.comboBoxDevice.Size = new System.Drawing.Size(110, 21);
            this.comboBoxDevice.TabIndex = 3;
            this.comboBoxDevice.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboPortName_DrawItem);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.groupNetwork);
            this.groupBox2.Controls.Add(this.rdComPort);
            this.groupBox2.Controls.Add(this.rdNetwork);
            this.groupBox2.Location = new System.Drawing.Point(12, 63);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(426, 142);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Connection";
            // 
            // chkPauseOff
            // 
            this.chkPauseOff.AutoSize = true;
            this.chkPauseOff.Location = new System.Drawing.Point(13, 19);
            this.chkPauseOff.Name = "chkPauseOff";
            this.chkPauseOff.Size = new System.Drawing.Size(160, 17);
            this.chkPauseOff.TabIndex = 17;
            this.chkPauseOff.Text = "Turn Off Relay When Pause";
            this.chkPauseOff.UseVisualStyleBackColor = true;
            // 
            // chkStopOff
            // 
            this.chkStopOff.AutoSize = true;
            this.chkStopOff.Location = new System.Drawing.Point(225, 19);
            this.chkStopOff.Name = "chkStopOff";
            this.chkStopOff.Size = new System.Drawing.Size(152, 17);
            this.chkStopOff.TabIndex = 17;
            this.chkStopOff.Text = "Turn Off Relay When Stop";
            this.chkStopOff.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkStopOff);
            this.groupBox3.Controls.Add(this.chkPauseOff);
            this.groupBox3.Location = new System.Drawing.Point(11, 214);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(426, 54);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            // 
            // frmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 330);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxDevice);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, "reference\\config.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuration";
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupNetwork.ResumeLayout(false);
            this.groupNetwork.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
