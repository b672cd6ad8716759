namespace ZenvaLia
{
    partial class frmSched
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSched));
            this.gbAddFiles = new System.Windows.Forms.GroupBox();
            this.picKB = new System.Windows.Forms.PictureBox();
            this.lblJobPassword = new System.Windows.Forms.Label();
            this.txtJobPassword = new System.Windows.Forms.TextBox();
            this.gbPickDate = new System.Windows.Forms.GroupBox();
            this.numUpDnMinutes = new System.Windows.Forms.NumericUpDown();
            this.chkIdleRequired = new System.Windows.Forms.CheckBox();
            this.dtPickerTime = new System.Windows.Forms.DateTimePicker();
            this.dtPickerDDMMYY = new System.Windows.Forms.DateTimePicker();
            this.gbRemoveSelectively = new System.Windows.Forms.GroupBox();
            this.btnRemoveExtMatches = new System.Windows.Forms.Button();
            this.cboExtensions = new System.Windows.Forms.ComboBox();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbDirOpt = new System.Windows.Forms.GroupBox();
            this.gpFileManip = new System.Windows.Forms.GroupBox();
            this.chkIgnoreDecrypted = new System.Windows.Forms.CheckBox();
            this.chkIgnoreEncrypted = new System.Windows.Forms.CheckBox();
            this.chkRejectZeroLen = new System.Windows.Forms.CheckBox();
            this.radGetSubdirFiles = new System.Windows.Forms.RadioButton();
            this.radRootOnly = new System.Windows.Forms.RadioButton();
            this.lblFileTotal = new System.Windows.Forms.Label();
            this.chkLstFiles = new System.Windows.Forms.CheckedListBox();
            this.btnAddDirFiles = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.tmrLstItmRemover = new System.Windows.Forms.Timer(this.components);
            this.gbAddFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKB)).BeginInit();
            this.gbPickDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnMinutes)).BeginInit();
            this.gbRemoveSelectively.SuspendLayout();
            this.gbDirOpt.SuspendLayout();
            this.gpFileManip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAddFiles
            // 
            this.gbAddFiles.BackColor = System.Drawing.Color.Transparent;
            this.gbAddFiles.Controls.Add(this.picKB);
            this.gbAddFiles.Controls.Add(this.lblJobPassword);
            this.gbAddFiles.Controls.Add(this.txtJobPassword);
            this.gbAddFiles.Controls.Add(this.gbPickDate);
            this.gbAddFiles.Controls.Add(this.gbRemoveSelectively);
            this.gbAddFiles.Controls.Add(this.btnRemoveAll);
            this.gbAddFiles.Controls.Add(this.btnSave);
            this.gbAddFiles.Controls.Add(this.btnCancel);
            this.gbAddFiles.Controls.Add(this.gbDirOpt);
            this.gbAddFiles.Controls.Add(this.lblFileTotal);
            this.gbAddFiles.Controls.Add(this.chkLstFiles);
            this.gbAddFiles.Controls.Add(this.btnAddDirFiles);
            this.gbAddFiles.Controls.Add(this.btnAddFile);
            this.gbAddFiles.Location = new System.Drawing.Point(6, 4);
            this.gbAddFiles.Name = "gbAddFiles";
            this.gbAddFiles.Size = new System.Drawing.Size(535, 370);
            this.gbAddFiles.TabIndex = 4;
            this.gbAddFiles.TabStop = false;
            this.gbAddFiles.Text = "Add Files to Job...";
            // 
            // picKB
            // 
            this.picKB.Image = ((System.Drawing.Image)(resources.GetObject("picKB.Image")));
            this.picKB.Location = new System.Drawing.Point(335, 246);
            this.picKB.Name = "picKB";
            this.picKB.Size = new System.Drawing.Size(60, 34);
            this.picKB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picKB.TabIndex = 17;
            this.picKB.TabStop = false;
            this.picKB.Click += new System.EventHandler(this.picKB_Click);
            // 
            // lblJobPassword
            // 
            this.lblJobPassword.AutoSize = true;
            this.lblJobPassword.Location = new System.Drawing.Point(165, 260);
            this.lblJobPassword.Name = "lblJobPassword";
            this.lblJobPassword.Size = new System.Drawing.Size(76, 13);
            this.lblJobPassword.TabIndex = 15;
            this.lblJobPassword.Text = "Job Password:";
            // 
            // txtJobPassword
            // 
            this.txtJobPassword.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.txtJobPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtJobPassword.Location = new System.Drawing.Point(245, 258);
            this.txtJobPassword.MaxLength = 12;
            this.txtJobPassword.Name = "txtJobPassword";
            this.txtJobPassword.PasswordChar = '*';
            this.txtJobPassword.Size = new System.Drawing.Size(84, 22);
            this.txtJobPassword.TabIndex = 10;
            // 
            // gbPickDate
            // 
            this.gbPickDate.Controls.Add(this.numUpDnMinutes);
            this.gbPickDate.Controls.Add(this.chkIdleRequired);
            this.gbPickDate.Controls.Add(this.dtPickerTime);
            this.gbPickDate.Controls.Add(this.dtPickerDDMMYY);
            this.gbPickDate.Location = new System.Drawing.Point(12, 280);
            this.gbPickDate.Name = "gbPickDate";
            this.gbPickDate.Size = new System.Drawing.Size(508, 59);
            this.gbPickDate.TabIndex = 13;
            this.gbPickDate.TabStop = false;
            this.gbPickDate.Text = "When should this job run?";
            // 
            // numUpDnMinutes
            // 
            this.numUpDnMinutes.Enabled = false;
            this.numUpDnMinutes.Location = new System.Drawing.Point(455, 33);
            this.numUpDnMinutes.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numUpDnMinutes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDnMinutes.Name = "numUpDnMinutes";
            this.numUpDnMinutes.Size = new System.Drawing.Size(40, 20);
            this.numUpDnMinutes.TabIndex = 14;
            this.numUpDnMinutes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkIdleRequired
            // 
            this.chkIdleRequired.AutoSize = true;
            this.chkIdleRequired.Location = new System.Drawing.Point(5, 36);
            this.chkIdleRequired.Name = "chkIdleRequired";
            this.chkIdleRequired.Size = new System.Drawing.Size(454, 17);
            this.chkIdleRequired.TabIndex = 13;
            this.chkIdleRequired.Text = "Run job at scheduled date/time ONLY if computer has been idle at least this many " +
                "minutes:";
            this.chkIdleRequired.UseVisualStyleBackColor = true;
            this.chkIdleRequired.CheckedChanged += new System.EventHandler(this.chkIdleRequired_CheckedChanged);
            // 
            // dtPickerTime
            // 
            this.dtPickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtPickerTime.Location = new System.Drawing.Point(282, 11);
            this.dtPickerTime.Name = "dtPickerTime";
            this.dtPickerTime.ShowUpDown = true;
            this.dtPickerTime.Size = new System.Drawing.Size(99, 20);
            this.dtPickerTime.TabIndex = 12;
            // 
            // dtPickerDDMMYY
            // 
            this.dtPickerDDMMYY.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickerDDMMYY.Location = new System.Drawing.Point(145, 11);
            this.dtPickerDDMMYY.Name = "dtPickerDDMMYY";
            this.dtPickerDDMMYY.ShowUpDown = true;
            this.dtPickerDDMMYY.Size = new System.Drawing.Size(131, 20);
            this.dtPickerDDMMYY.TabIndex = 11;
            // 
            // gbRemoveSelectively
            // 
            this.gbRemoveSelectively.Controls.Add(this.btnRemoveExtMatches);
            this.gbRemoveSelectively.Controls.Add(this.cboExtensions);
            this.gbRemoveSelectively.Location = new System.Drawing.Point(320, 6);
            this.gbRemoveSelectively.Name = "gbRemoveSelectively";
            this.gbRemoveSelectively.Size = new System.Drawing.Size(200, 45);
            this.gbRemoveSelectively.TabIndex = 12;
            this.gbRemoveSelectively.TabStop = false;
            this.gbRemoveSelectively.Text = "Remove files with this extension:";
            // 
            // btnRemoveExtMatches
            // 
            this.btnRemoveExtMatches.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRemoveExtMatches.Location = new System.Drawing.Point(89, 15);
            this.btnRemoveExtMatches.Name = "btnRemoveExtMatches";
            this.btnRemoveExtMatches.Size = new System.Drawing.Size(105, 23);
            this.btnRemoveExtMatches.TabIndex = 4;
            this.btnRemoveExtMatches.Text = "Remove &Matches";
            this.btnRemoveExtMatches.UseVisualStyleBackColor = false;
            this.btnRemoveExtMatches.Click += new System.EventHandler(this.btnRemoveExtMatches_Click);
            // 
            // cboExtensions
            // 
            this.cboExtensions.FormattingEnabled = true;
            this.cboExtensions.Items.AddRange(new object[] {
            ".3dm",
            ".3g2",
            ".3gp",
            ".7z",
            ".aac",
            ".aif",
            ".asf",
            ".asx",
            ".avi",
            ".bat",
            ".bmp",
            ".c",
            ".com",
            ".cpp",
            ".cs",
            ".csv",
            ".dat",
            ".dll",
            ".doc",
            ".docx",
            ".efx",
            ".exe",
            ".flv",
            ".gif",
            ".gz",
            ".gzip",
            ".h",
            ".htm",
            ".html",
            ".ico",
            ".iff",
            ".jpg",
            ".key",
            ".log",
            ".m3u",
            ".max",
            ".mid",
            ".mobi",
            ".mov",
            ".mp3",
            ".mp4",
            ".mpa",
            ".mpg",
            ".msg",
            ".ocx",
            ".pct",
            ".pdb",
            ".pdf",
            ".png",
            ".pps",
            ".ppt",
            ".pptx",
            ".prc",
            ".psd",
            ".qxd",
            ".qxp",
            ".ra",
            ".rels",
            ".res",
            ".resx",
            ".rm",
            ".rtf",
            ".sdf",
            ".sln",
            ".suo",
            ".swf",
            ".tar",
            ".tdb",
            ".thm",
            ".tif",
            ".tlog",
            ".txt",
            ".vb",
            ".vcf",
            ".vob",
            ".wav",
            ".wma",
            ".wmv",
            ".wpd",
            ".wps",
            ".xml",
            ".yuv",
            ".zip"});
            this.cboExtensions.Location = new System.Drawing.Point(10, 17);
            this.cboExtensions.Name = "cboExtensions";
            this.cboExtensions.Size = new System.Drawing.Size(75, 21);
            this.cboExtensions.Sorted = true;
            this.cboExtensions.TabIndex = 3;
            this.cboExtensions.SelectedIndexChanged += new System.EventHandler(this.cboExtensions_SelectedIndexChanged);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnRemoveAll.Location = new System.Drawing.Point(205, 19);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(105, 23);
            this.btnRemoveAll.TabIndex = 2;
            this.btnRemoveAll.Text = "&Remove All Files";
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSave.Location = new System.Drawing.Point(270, 343);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "&Save Job";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCancel.Location = new System.Drawing.Point(189, 343);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // gbDirOpt
            // 
            this.gbDirOpt.BackColor = System.Drawing.Color.Transparent;
            this.gbDirOpt.Controls.Add(this.gpFileManip);
            this.gbDirOpt.Controls.Add(this.radGetSubdirFiles);
            this.gbDirOpt.Controls.Add(this.radRootOnly);
            this.gbDirOpt.Location = new System.Drawing.Point(12, 46);
            this.gbDirOpt.Name = "gbDirOpt";
            this.gbDirOpt.Size = new System.Drawing.Size(508, 108);
            this.gbDirOpt.TabIndex = 8;
            this.gbDirOpt.TabStop = false;
            this.gbDirOpt.Text = "Options for adding directories of files";
            // 
            // gpFileManip
            // 
            this.gpFileManip.Controls.Add(this.chkIgnoreDecrypted);
            this.gpFileManip.Controls.Add(this.chkIgnoreEncrypted);
            this.gpFileManip.Controls.Add(this.chkRejectZeroLen);
            this.gpFileManip.Location = new System.Drawing.Point(5, 50);
            this.gpFileManip.Name = "gpFileManip";
            this.gpFileManip.Size = new System.Drawing.Size(496, 54);
            this.gpFileManip.TabIndex = 2;
            this.gpFileManip.TabStop = false;
            this.gpFileManip.Text = "Set these checkboxes BEFORE adding files...";
            // 
            // chkIgnoreDecrypted
            // 
            this.chkIgnoreDecrypted.AutoSize = true;
            this.chkIgnoreDecrypted.Location = new System.Drawing.Point(325, 22);
            this.chkIgnoreDecrypted.Name = "chkIgnoreDecrypted";
            this.chkIgnoreDecrypted.Size = new System.Drawing.Size(128, 17);
            this.chkIgnoreDecrypted.TabIndex = 9;
            this.chkIgnoreDecrypted.Text = "ignore Decrypted files";
            this.chkIgnoreDecrypted.UseVisualStyleBackColor = true;
            this.chkIgnoreDecrypted.CheckedChanged += new System.EventHandler(this.chkIgnoreDecrypted_CheckedChanged);
            // 
            // chkIgnoreEncrypted
            // 
            this.chkIgnoreEncrypted.AutoSize = true;
            this.chkIgnoreEncrypted.Location = new System.Drawing.Point(182, 22);
            this.chkIgnoreEncrypted.Name = "chkIgnoreEncrypted";
            this.chkIgnoreEncrypted.Size = new System.Drawing.Size(127, 17);
            this.chkIgnoreEncrypted.TabIndex = 8;
            this.chkIgnoreEncrypted.Text = "ignore Encrypted files";
            this.chkIgnoreEncrypted.UseVisualStyleBackColor = true;
            this.chkIgnoreEncrypted.CheckedChanged += new System.EventHandler(this.chkIgnoreEncrypted_CheckedChanged);
            // 
            // chkRejectZeroLen
            // 
            this.chkRejectZeroLen.AutoSize = true;
            this.chkRejectZeroLen.Location = new System.Drawing.Point(33, 22);
            this.chkRejectZeroLen.Name = "chkRejectZeroLen";
            this.chkRejectZeroLen.Size = new System.Drawing.Size(133, 17);
            this.chkRejectZeroLen.TabIndex = 7;
            this.chkRejectZeroLen.Text = "ignore Zero-length files";
            this.chkRejectZeroLen.UseVisualStyleBackColor = true;
            // 
            // radGetSubdirFiles
            // 
            this.radGetSubdirFiles.AutoSize = true;
            this.radGetSubdirFiles.Location = new System.Drawing.Point(241, 21);
            this.radGetSubdirFiles.Name = "radGetSubdirFiles";
            this.radGetSubdirFiles.Size = new System.Drawing.Size(261, 17);
            this.radGetSubdirFiles.TabIndex = 6;
            this.radGetSubdirFiles.TabStop = true;
            this.radGetSubdirFiles.Text = "Recurse into subdirectories and add their files also";
            this.radGetSubdirFiles.UseVisualStyleBackColor = true;
            // 
            // radRootOnly
            // 
            this.radRootOnly.AutoSize = true;
            this.radRootOnly.Location = new System.Drawing.Point(8, 21);
            this.radRootOnly.Name = "radRootOnly";
            this.radRootOnly.Size = new System.Drawing.Size(209, 17);
            this.radRootOnly.TabIndex = 5;
            this.radRootOnly.TabStop = true;
            this.radRootOnly.Text = "Only add files that are in directory\'s root";
            this.radRootOnly.UseVisualStyleBackColor = true;
            // 
            // lblFileTotal
            // 
            this.lblFileTotal.AutoSize = true;
            this.lblFileTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblFileTotal.Location = new System.Drawing.Point(215, 237);
            this.lblFileTotal.Name = "lblFileTotal";
            this.lblFileTotal.Size = new System.Drawing.Size(73, 13);
            this.lblFileTotal.TabIndex = 7;
            this.lblFileTotal.Text = "Selected files:";
            // 
            // chkLstFiles
            // 
            this.chkLstFiles.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.chkLstFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.chkLstFiles.FormattingEnabled = true;
            this.chkLstFiles.Location = new System.Drawing.Point(12, 157);
            this.chkLstFiles.Name = "chkLstFiles";
            this.chkLstFiles.Size = new System.Drawing.Size(508, 77);
            this.chkLstFiles.TabIndex = 6;
            this.chkLstFiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLstFiles_ItemCheck);
            // 
            // btnAddDirFiles
            // 
            this.btnAddDirFiles.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnAddDirFiles.Location = new System.Drawing.Point(81, 19);
            this.btnAddDirFiles.Name = "btnAddDirFiles";
            this.btnAddDirFiles.Size = new System.Drawing.Size(120, 23);
            this.btnAddDirFiles.TabIndex = 1;
            this.btnAddDirFiles.Text = "Add &Directory of Files";
            this.btnAddDirFiles.UseVisualStyleBackColor = false;
            this.btnAddDirFiles.Click += new System.EventHandler(this.btnAddDirFiles_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnAddFile.Location = new System.Drawing.Point(6, 19);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(70, 23);
            this.btnAddFile.TabIndex = 0;
            this.btnAddFile.Text = "Add &File";
            this.btnAddFile.UseVisualStyleBackColor = false;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // tmrLstItmRemover
            // 
            this.tmrLstItmRemover.Interval = 333;
            this.tmrLstItmRemover.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmSched
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(548, 411);
            this.ControlBox = false;
            this.Controls.Add(this.gbAddFiles);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmSched";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSched_FormClosing);
            this.Load += new System.EventHandler(this.frmSched_Load);
            this.gbAddFiles.ResumeLayout(false);
            this.gbAddFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKB)).EndInit();
            this.gbPickDate.ResumeLayout(false);
            this.gbPickDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnMinutes)).EndInit();
            this.gbRemoveSelectively.ResumeLayout(false);
            this.gbDirOpt.ResumeLayout(false);
            this.gbDirOpt.PerformLayout();
            this.gpFileManip.ResumeLayout(false);
            this.gpFileManip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox gbAddFiles;
        private System.Windows.Forms.Button btnAddDirFiles;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Label lblFileTotal;
        private System.Windows.Forms.CheckedListBox chkLstFiles;
        private System.Windows.Forms.GroupBox gbDirOpt;
        private System.Windows.Forms.RadioButton radGetSubdirFiles;
        private System.Windows.Forms.RadioButton radRootOnly;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer tmrLstItmRemover;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.GroupBox gpFileManip;
        private System.Windows.Forms.CheckBox chkRejectZeroLen;
        private System.Windows.Forms.CheckBox chkIgnoreDecrypted;
        private System.Windows.Forms.CheckBox chkIgnoreEncrypted;
        private System.Windows.Forms.GroupBox gbRemoveSelectively;
        private System.Windows.Forms.Button btnRemoveExtMatches;
        private System.Windows.Forms.ComboBox cboExtensions;
        private System.Windows.Forms.GroupBox gbPickDate;
        private System.Windows.Forms.DateTimePicker dtPickerDDMMYY;
        private System.Windows.Forms.DateTimePicker dtPickerTime;
        private System.Windows.Forms.NumericUpDown numUpDnMinutes;
        private System.Windows.Forms.CheckBox chkIdleRequired;
        private System.Windows.Forms.Label lblJobPassword;
        private System.Windows.Forms.TextBox txtJobPassword;
        private System.Windows.Forms.PictureBox picKB;
    }
}
