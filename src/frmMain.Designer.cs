namespace QuickTimer
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuConfiguration;
        private System.Windows.Forms.ToolStripMenuItem menuOpenTimer;
        private System.Windows.Forms.ToolStripMenuItem menuSaveTimer;
        private System.Windows.Forms.ToolStripMenuItem menuLoadPattern;
        private System.Windows.Forms.ToolStripMenuItem menuSavePattern;
        private System.Windows.Forms.ToolStripMenuItem menuRelays;
        private System.Windows.Forms.ToolStripMenuItem menuStartAll;
        private System.Windows.Forms.ToolStripMenuItem menuPauseAll;
        private System.Windows.Forms.ToolStripMenuItem menuStopAll;
        private System.Windows.Forms.ToolStripMenuItem menuAllOn;
        private System.Windows.Forms.ToolStripMenuItem menuAllOff;
        private System.Windows.Forms.ListView lvRelays;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colTimer;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblConnection;
        private System.Windows.Forms.ToolStripStatusLabel lblError;
        private System.Windows.Forms.ToolStripStatusLabel lblSending;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenTimer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveTimer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLoadPattern = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSavePattern = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRelays = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStartAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPauseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStopAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAllOn = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAllOff = new System.Windows.Forms.ToolStripMenuItem();
            this.lvRelays = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colTimer = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblError = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSending = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuRelays});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuConfiguration,
            this.menuOpenTimer,
            this.menuSaveTimer,
            this.menuLoadPattern,
            this.menuSavePattern});
            this.menuFile.Name = "menuFile";
            this.menuFile.Text = "&File";
            this.menuConfiguration.Name = "menuConfiguration";
            this.menuConfiguration.Text = "&Configuration...";
            this.menuConfiguration.Click += new System.EventHandler(this.menuConfiguration_Click);
            this.menuOpenTimer.Name = "menuOpenTimer";
            this.menuOpenTimer.Text = "&Open Timer...";
            this.menuOpenTimer.Click += new System.EventHandler(this.menuOpenTimer_Click);
            this.menuSaveTimer.Name = "menuSaveTimer";
            this.menuSaveTimer.Text = "&Save Timer...";
            this.menuSaveTimer.Click += new System.EventHandler(this.menuSaveTimer_Click);
            this.menuLoadPattern.Name = "menuLoadPattern";
            this.menuLoadPattern.Text = "&Load Pattern...";
            this.menuLoadPattern.Click += new System.EventHandler(this.menuLoadPattern_Click);
            this.menuSavePattern.Name = "menuSavePattern";
            this.menuSavePattern.Text = "Save &Pattern...";
            this.menuSavePattern.Click += new System.EventHandler(this.menuSavePattern_Click);
            // 
            // menuRelays
            // 
            this.menuRelays.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStartAll,
            this.menuPauseAll,
            this.menuStopAll,
            this.menuAllOn,
            this.menuAllOff});
            this.menuRelays.Name = "menuRelays";
            this.menuRelays.Text = "&Relays";
            this.menuStartAll.Name = "menuStartAll";
            this.menuStartAll.Text = "&Start All";
            this.menuStartAll.Click += new System.EventHandler(this.menuStartAll_Click);
            this.menuPauseAll.Name = "menuPauseAll";
            this.menuPauseAll.Text = "&Pause All";
            this.menuPauseAll.Click += new System.EventHandler(this.menuPauseAll_Click);
            this.menuStopAll.Name = "menuStopAll";
            this.menuStopAll.Text = "S&top All";
            this.menuStopAll.Click += new System.EventHandler(this.menuStopAll_Click);
            this.menuAllOn.Name = "menuAllOn";
            this.menuAllOn.Text = "All &On";
            this.menuAllOn.Click += new System.EventHandler(this.menuAllOn_Click);
            this.menuAllOff.Name = "menuAllOff";
            this.menuAllOff.Text = "All O&ff";
            this.menuAllOff.Click += new System.EventHandler(this.menuAllOff_Click);
            // 
            // lvRelays
            // 
            this.lvRelays.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colStatus,
            this.colTimer,
            this.colTime});
            this.lvRelays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRelays.FullRowSelect = true;
            this.lvRelays.Name = "lvRelays";
            this.lvRelays.View = System.Windows.Forms.View.Details;
            this.colName.Text = "Relay";
            this.colName.Width = 160;
            this.colStatus.Text = "On/Off";
            this.colTimer.Text = "Timer";
            this.colTime.Text = "Time";
            this.colTime.Width = 80;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblConnection,
            this.lblError,
            this.lblSending});
            this.statusStrip1.Name = "statusStrip1";
            this.lblConnection.Name = "lblConnection";
            this.lblError.Name = "lblError";
            this.lblSending.Name = "lblSending";
            // 
            // openFileDialog, saveFileDialog
            // 
            this.openFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            this.saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.Controls.Add(this.lvRelays);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "Quick Timer";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
