namespace ZenvaLia {

    partial class frmVirtualKB {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVirtualKB));
            this.gbVirtualKB = new System.Windows.Forms.GroupBox();
            this.btnVkCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClearPw = new System.Windows.Forms.Button();
            this.chkUnmask = new System.Windows.Forms.CheckBox();
            this.txtVirtualKB = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.gbVirtualKB.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbVirtualKB
            // 
            this.gbVirtualKB.Controls.Add(this.btnVkCancel);
            this.gbVirtualKB.Controls.Add(this.btnSave);
            this.gbVirtualKB.Controls.Add(this.btnClearPw);
            this.gbVirtualKB.Controls.Add(this.chkUnmask);
            this.gbVirtualKB.Controls.Add(this.txtVirtualKB);
            this.gbVirtualKB.Location = new System.Drawing.Point(12, 180);
            this.gbVirtualKB.Name = "gbVirtualKB";
            this.gbVirtualKB.Size = new System.Drawing.Size(485, 55);
            this.gbVirtualKB.TabIndex = 0;
            this.gbVirtualKB.TabStop = false;
            this.gbVirtualKB.Text = "Left-click on a key to add it to textbox (Backspace key removes last character from textbox)";
            // 
            // btnVkCancel
            // 
            this.btnVkCancel.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnVkCancel.Location = new System.Drawing.Point(427, 23);
            this.btnVkCancel.Name = "btnVkCancel";
            this.btnVkCancel.Size = new System.Drawing.Size(49, 23);
            this.btnVkCancel.TabIndex = 4;
            this.btnVkCancel.Text = "Cancel";
            this.btnVkCancel.UseVisualStyleBackColor = false;
            this.btnVkCancel.Click += new System.EventHandler(this.btnVkCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnSave.Location = new System.Drawing.Point(369, 23);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(49, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClearPw
            // 
            this.btnClearPw.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnClearPw.Location = new System.Drawing.Point(311, 23);
            this.btnClearPw.Name = "btnClearPw";
            this.btnClearPw.Size = new System.Drawing.Size(49, 23);
            this.btnClearPw.TabIndex = 2;
            this.btnClearPw.Text = "Clear";
            this.btnClearPw.UseVisualStyleBackColor = false;
            this.btnClearPw.Click += new System.EventHandler(this.btnClearPw_Click);
            // 
            // chkUnmask
            // 
            this.chkUnmask.AutoSize = true;
            this.chkUnmask.Location = new System.Drawing.Point(8, 27);
            this.chkUnmask.Name = "chkUnmask";
            this.chkUnmask.Size = new System.Drawing.Size(166, 17);
            this.chkUnmask.TabIndex = 1;
            this.chkUnmask.Text = "Unmask password characters";
            this.chkUnmask.UseVisualStyleBackColor = true;
            this.chkUnmask.CheckedChanged += new System.EventHandler(this.chkUnmask_CheckedChanged);
            // 
            // txtVirtualKB
            // 
            this.txtVirtualKB.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVirtualKB.Location = new System.Drawing.Point(180, 21);
            this.txtVirtualKB.MaxLength = 12;
            this.txtVirtualKB.Name = "txtVirtualKB";
            this.txtVirtualKB.PasswordChar = '*';
            this.txtVirtualKB.ReadOnly = true;
            this.txtVirtualKB.Size = new System.Drawing.Size(123, 24);
            this.txtVirtualKB.TabIndex = 0;
            this.txtVirtualKB.TabStop = false;
            this.txtVirtualKB.Click += new System.EventHandler(this.txtVirtualKB_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 242);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(37, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Status";
            // 
            // frmVirtualKB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(499, 264);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.gbVirtualKB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVirtualKB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Virtual Keyboard for Password Entry";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVirtualKB_FormClosing);
            this.Load += new System.EventHandler(this.frmVirtualKB_Load);
            this.Click += new System.EventHandler(this.frmVirtualKB_Click);
            this.gbVirtualKB.ResumeLayout(false);
            this.gbVirtualKB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbVirtualKB;
        private System.Windows.Forms.CheckBox chkUnmask;
        private System.Windows.Forms.TextBox txtVirtualKB;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClearPw;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnVkCancel;
    }
}
