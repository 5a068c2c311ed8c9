namespace lorvalia.Ralsanor.CloneVDIGUI {
    partial class MainWin {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWin));
            this.lblVBoxVersionNotFound = new System.Windows.Forms.Label();
            this.cboVDIPath = new System.Windows.Forms.ComboBox();
            this.sfdTargetFileChooser = new System.Windows.Forms.SaveFileDialog();
            this.txtTargetFile = new System.Windows.Forms.TextBox();
            this.lblTargetFile = new System.Windows.Forms.Label();
            this.btnSelectTarget = new System.Windows.Forms.Button();
            this.btnCloneVDI = new System.Windows.Forms.Button();
            this.pbCloneProgress = new System.Windows.Forms.ProgressBar();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.lblCloneSource = new System.Windows.Forms.Label();
            this.groupVariantFlags = new System.Windows.Forms.GroupBox();
            this.chkVariantESX = new System.Windows.Forms.CheckBox();
            this.chkVariantStream = new System.Windows.Forms.CheckBox();
            this.chkVariantSplit2G = new System.Windows.Forms.CheckBox();
            this.chkVariantFixed = new System.Windows.Forms.CheckBox();
            this.chkVariantStandard = new System.Windows.Forms.CheckBox();
            this.chkHDFormat = new System.Windows.Forms.CheckBox();
            this.cboHDFormat = new System.Windows.Forms.ComboBox();
            this.chkRegisterCloneInVBox = new System.Windows.Forms.CheckBox();
            this.btnSelectSource = new System.Windows.Forms.Button();
            this.groupRegisterInVBox = new System.Windows.Forms.GroupBox();
            this.lblRegisterType = new System.Windows.Forms.Label();
            this.optTypeWriteThrough = new System.Windows.Forms.RadioButton();
            this.optTypeImmutable = new System.Windows.Forms.RadioButton();
            this.optTypeNormal = new System.Windows.Forms.RadioButton();
            this.lblVersionInfo = new System.Windows.Forms.Label();
            this.ofdSourceFileChooser = new System.Windows.Forms.OpenFileDialog();
            this.chkExisting = new System.Windows.Forms.CheckBox();
            this.pnlSettings.SuspendLayout();
            this.groupVariantFlags.SuspendLayout();
            this.groupRegisterInVBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVBoxVersionNotFound
            // 
            this.lblVBoxVersionNotFound.AutoEllipsis = true;
            this.lblVBoxVersionNotFound.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblVBoxVersionNotFound.ForeColor = System.Drawing.Color.White;
            this.lblVBoxVersionNotFound.Location = new System.Drawing.Point(370, 12);
            this.lblVBoxVersionNotFound.Name = "lblVBoxVersionNotFound";
            this.lblVBoxVersionNotFound.Size = new System.Drawing.Size(366, 53);
            this.lblVBoxVersionNotFound.TabIndex = 0;
            this.lblVBoxVersionNotFound.Text = "VirtualBox version not detected. All options enabled,\r\ntrying VirtualBox 3.0.0 Sy" +
                "ntax.";
            this.lblVBoxVersionNotFound.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblVBoxVersionNotFound.Visible = false;
            // 
            // cboVDIPath
            // 
            this.cboVDIPath.FormattingEnabled = true;
            this.cboVDIPath.Location = new System.Drawing.Point(5, 21);
            this.cboVDIPath.Name = "cboVDIPath";
            this.cboVDIPath.Size = new System.Drawing.Size(309, 21);
            this.cboVDIPath.Sorted = true;
            this.cboVDIPath.TabIndex = 1;
            this.cboVDIPath.TextChanged += new System.EventHandler(this.cboVDIPath_TextChanged);
            // 
            // sfdTargetFileChooser
            // 
            this.sfdTargetFileChooser.DefaultExt = "vdi";
            this.sfdTargetFileChooser.Filter = "VirtualBox Disk Images|*.vdi|All files|*.*";
            this.sfdTargetFileChooser.OverwritePrompt = false;
            this.sfdTargetFileChooser.Title = "Choose clone target file";
            // 
            // txtTargetFile
            // 
            this.txtTargetFile.Location = new System.Drawing.Point(5, 66);
            this.txtTargetFile.Name = "txtTargetFile";
            this.txtTargetFile.Size = new System.Drawing.Size(309, 20);
            this.txtTargetFile.TabIndex = 3;
            this.txtTargetFile.TextChanged += new System.EventHandler(this.txtTargetFile_TextChanged);
            // 
            // lblTargetFile
            // 
            this.lblTargetFile.AutoEllipsis = true;
            this.lblTargetFile.Location = new System.Drawing.Point(5, 45);
            this.lblTargetFile.Name = "lblTargetFile";
            this.lblTargetFile.Size = new System.Drawing.Size(346, 18);
            this.lblTargetFile.TabIndex = 2;
            this.lblTargetFile.Text = "Clone target filename:";
            // 
            // btnSelectTarget
            // 
            this.btnSelectTarget.Location = new System.Drawing.Point(320, 66);
            this.btnSelectTarget.Name = "btnSelectTarget";
            this.btnSelectTarget.Size = new System.Drawing.Size(27, 22);
            this.btnSelectTarget.TabIndex = 4;
            this.btnSelectTarget.Text = "...";
            this.btnSelectTarget.UseVisualStyleBackColor = true;
            this.btnSelectTarget.Click += new System.EventHandler(this.btnSelectTarget_Click);
            // 
            // btnCloneVDI
            // 
            this.btnCloneVDI.Enabled = false;
            this.btnCloneVDI.Location = new System.Drawing.Point(5, 256);
            this.btnCloneVDI.Name = "btnCloneVDI";
            this.btnCloneVDI.Size = new System.Drawing.Size(343, 39);
            this.btnCloneVDI.TabIndex = 5;
            this.btnCloneVDI.Text = "Clone VDI";
            this.btnCloneVDI.UseVisualStyleBackColor = true;
            this.btnCloneVDI.Click += new System.EventHandler(this.btnCloneVDI_Click);
            // 
            // pbCloneProgress
            // 
            this.pbCloneProgress.Location = new System.Drawing.Point(370, 12);
            this.pbCloneProgress.Name = "pbCloneProgress";
            this.pbCloneProgress.Size = new System.Drawing.Size(366, 53);
            this.pbCloneProgress.TabIndex = 1;
            this.pbCloneProgress.Visible = false;
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(370, 71);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(366, 243);
            this.txtOutput.TabIndex = 2;
            this.txtOutput.Visible = false;
            this.txtOutput.WordWrap = false;
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.chkExisting);
            this.pnlSettings.Controls.Add(this.lblCloneSource);
            this.pnlSettings.Controls.Add(this.groupVariantFlags);
            this.pnlSettings.Controls.Add(this.chkHDFormat);
            this.pnlSettings.Controls.Add(this.cboHDFormat);
            this.pnlSettings.Controls.Add(this.chkRegisterCloneInVBox);
            this.pnlSettings.Controls.Add(this.btnSelectSource);
            this.pnlSettings.Controls.Add(this.cboVDIPath);
            this.pnlSettings.Controls.Add(this.txtTargetFile);
            this.pnlSettings.Controls.Add(this.btnCloneVDI);
            this.pnlSettings.Controls.Add(this.lblTargetFile);
            this.pnlSettings.Controls.Add(this.btnSelectTarget);
            this.pnlSettings.Controls.Add(this.groupRegisterInVBox);
            this.pnlSettings.Location = new System.Drawing.Point(12, 12);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(352, 302);
            this.pnlSettings.TabIndex = 0;
            // 
            // lblCloneSource
            // 
            this.lblCloneSource.AutoEllipsis = true;
            this.lblCloneSource.Location = new System.Drawing.Point(5, 0);
            this.lblCloneSource.Name = "lblCloneSource";
            this.lblCloneSource.Size = new System.Drawing.Size(343, 18);
            this.lblCloneSource.TabIndex = 17;
            this.lblCloneSource.Text = "Source image filename:";
            // 
            // groupVariantFlags
            // 
            this.groupVariantFlags.Controls.Add(this.chkVariantESX);
            this.groupVariantFlags.Controls.Add(this.chkVariantStream);
            this.groupVariantFlags.Controls.Add(this.chkVariantSplit2G);
            this.groupVariantFlags.Controls.Add(this.chkVariantFixed);
            this.groupVariantFlags.Controls.Add(this.chkVariantStandard);
            this.groupVariantFlags.Enabled = false;
            this.groupVariantFlags.Location = new System.Drawing.Point(5, 115);
            this.groupVariantFlags.Name = "groupVariantFlags";
            this.groupVariantFlags.Size = new System.Drawing.Size(342, 47);
            this.groupVariantFlags.TabIndex = 11;
            this.groupVariantFlags.TabStop = false;
            this.groupVariantFlags.Text = "Variant flags";
            // 
            // chkVariantESX
            // 
            this.chkVariantESX.AutoSize = true;
            this.chkVariantESX.Location = new System.Drawing.Point(283, 19);
            this.chkVariantESX.Name = "chkVariantESX";
            this.chkVariantESX.Size = new System.Drawing.Size(47, 17);
            this.chkVariantESX.TabIndex = 15;
            this.chkVariantESX.Text = "ESX";
            this.chkVariantESX.UseVisualStyleBackColor = true;
            // 
            // chkVariantStream
            // 
            this.chkVariantStream.AutoSize = true;
            this.chkVariantStream.Location = new System.Drawing.Point(218, 19);
            this.chkVariantStream.Name = "chkVariantStream";
            this.chkVariantStream.Size = new System.Drawing.Size(59, 17);
            this.chkVariantStream.TabIndex = 14;
            this.chkVariantStream.Text = "Stream";
            this.chkVariantStream.UseVisualStyleBackColor = true;
            // 
            // chkVariantSplit2G
            // 
            this.chkVariantSplit2G.AutoSize = true;
            this.chkVariantSplit2G.Location = new System.Drawing.Point(152, 19);
            this.chkVariantSplit2G.Name = "chkVariantSplit2G";
            this.chkVariantSplit2G.Size = new System.Drawing.Size(60, 17);
            this.chkVariantSplit2G.TabIndex = 13;
            this.chkVariantSplit2G.Text = "Split2G";
            this.chkVariantSplit2G.UseVisualStyleBackColor = true;
            // 
            // chkVariantFixed
            // 
            this.chkVariantFixed.AutoSize = true;
            this.chkVariantFixed.Location = new System.Drawing.Point(95, 19);
            this.chkVariantFixed.Name = "chkVariantFixed";
            this.chkVariantFixed.Size = new System.Drawing.Size(51, 17);
            this.chkVariantFixed.TabIndex = 12;
            this.chkVariantFixed.Text = "Fixed";
            this.chkVariantFixed.UseVisualStyleBackColor = true;
            // 
            // chkVariantStandard
            // 
            this.chkVariantStandard.AutoSize = true;
            this.chkVariantStandard.Location = new System.Drawing.Point(20, 19);
            this.chkVariantStandard.Name = "chkVariantStandard";
            this.chkVariantStandard.Size = new System.Drawing.Size(69, 17);
            this.chkVariantStandard.TabIndex = 11;
            this.chkVariantStandard.Text = "Standard";
            this.chkVariantStandard.UseVisualStyleBackColor = true;
            // 
            // chkHDFormat
            // 
            this.chkHDFormat.AutoSize = true;
            this.chkHDFormat.Enabled = false;
            this.chkHDFormat.Location = new System.Drawing.Point(5, 92);
            this.chkHDFormat.Name = "chkHDFormat";
            this.chkHDFormat.Size = new System.Drawing.Size(141, 17);
            this.chkHDFormat.TabIndex = 10;
            this.chkHDFormat.Text = "Change image format to:";
            this.chkHDFormat.UseVisualStyleBackColor = true;
            this.chkHDFormat.CheckedChanged += new System.EventHandler(this.chkHDFormat_CheckedChanged);
            // 
            // cboHDFormat
            // 
            this.cboHDFormat.BackColor = System.Drawing.SystemColors.Window;
            this.cboHDFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHDFormat.Enabled = false;
            this.cboHDFormat.FormattingEnabled = true;
            this.cboHDFormat.Location = new System.Drawing.Point(152, 90);
            this.cboHDFormat.Name = "cboHDFormat";
            this.cboHDFormat.Size = new System.Drawing.Size(162, 21);
            this.cboHDFormat.TabIndex = 8;
            this.cboHDFormat.SelectedIndexChanged += new System.EventHandler(this.cboHDFormat_SelectedIndexChanged);
            // 
            // chkRegisterCloneInVBox
            // 
            this.chkRegisterCloneInVBox.AutoSize = true;
            this.chkRegisterCloneInVBox.Location = new System.Drawing.Point(5, 191);
            this.chkRegisterCloneInVBox.Name = "chkRegisterCloneInVBox";
            this.chkRegisterCloneInVBox.Size = new System.Drawing.Size(15, 14);
            this.chkRegisterCloneInVBox.TabIndex = 6;
            this.chkRegisterCloneInVBox.UseVisualStyleBackColor = true;
            this.chkRegisterCloneInVBox.CheckedChanged += new System.EventHandler(this.chkRegisterCloneInVBox_CheckedChanged);
            // 
            // btnSelectSource
            // 
            this.btnSelectSource.Location = new System.Drawing.Point(320, 19);
            this.btnSelectSource.Name = "btnSelectSource";
            this.btnSelectSource.Size = new System.Drawing.Size(27, 22);
            this.btnSelectSource.TabIndex = 7;
            this.btnSelectSource.Text = "...";
            this.btnSelectSource.UseVisualStyleBackColor = true;
            this.btnSelectSource.Click += new System.EventHandler(this.btnSelectSource_Click);
            // 
            // groupRegisterInVBox
            // 
            this.groupRegisterInVBox.Controls.Add(this.lblRegisterType);
            this.groupRegisterInVBox.Controls.Add(this.optTypeWriteThrough);
            this.groupRegisterInVBox.Controls.Add(this.optTypeImmutable);
            this.groupRegisterInVBox.Controls.Add(this.optTypeNormal);
            this.groupRegisterInVBox.Location = new System.Drawing.Point(5, 191);
            this.groupRegisterInVBox.Name = "groupRegisterInVBox";
            this.groupRegisterInVBox.Size = new System.Drawing.Size(337, 59);
            this.groupRegisterInVBox.TabIndex = 16;
            this.groupRegisterInVBox.TabStop = false;
            this.groupRegisterInVBox.Text = "  Register cloned image in VirtualBox Media Manager";
            // 
            // lblRegisterType
            // 
            this.lblRegisterType.AutoSize = true;
            this.lblRegisterType.Enabled = false;
            this.lblRegisterType.Location = new System.Drawing.Point(12, 16);
            this.lblRegisterType.Name = "lblRegisterType";
            this.lblRegisterType.Size = new System.Drawing.Size(138, 13);
            this.lblRegisterType.TabIndex = 23;
            this.lblRegisterType.Text = "Image type to be registered:";
            // 
            // optTypeWriteThrough
            // 
            this.optTypeWriteThrough.AutoSize = true;
            this.optTypeWriteThrough.Enabled = false;
            this.optTypeWriteThrough.Location = new System.Drawing.Point(158, 32);
            this.optTypeWriteThrough.Name = "optTypeWriteThrough";
            this.optTypeWriteThrough.Size = new System.Drawing.Size(93, 17);
            this.optTypeWriteThrough.TabIndex = 21;
            this.optTypeWriteThrough.Text = "Write-Through";
            this.optTypeWriteThrough.UseVisualStyleBackColor = true;
            // 
            // optTypeImmutable
            // 
            this.optTypeImmutable.AutoSize = true;
            this.optTypeImmutable.Enabled = false;
            this.optTypeImmutable.Location = new System.Drawing.Point(79, 32);
            this.optTypeImmutable.Name = "optTypeImmutable";
            this.optTypeImmutable.Size = new System.Drawing.Size(73, 17);
            this.optTypeImmutable.TabIndex = 20;
            this.optTypeImmutable.Text = "Immutable";
            this.optTypeImmutable.UseVisualStyleBackColor = true;
            // 
            // optTypeNormal
            // 
            this.optTypeNormal.AutoSize = true;
            this.optTypeNormal.Enabled = false;
            this.optTypeNormal.Location = new System.Drawing.Point(15, 32);
            this.optTypeNormal.Name = "optTypeNormal";
            this.optTypeNormal.Size = new System.Drawing.Size(58, 17);
            this.optTypeNormal.TabIndex = 19;
            this.optTypeNormal.Text = "Normal";
            this.optTypeNormal.UseVisualStyleBackColor = true;
            // 
            // lblVersionInfo
            // 
            this.lblVersionInfo.AutoEllipsis = true;
            this.lblVersionInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblVersionInfo.Location = new System.Drawing.Point(0, 317);
            this.lblVersionInfo.Name = "lblVersionInfo";
            this.lblVersionInfo.Padding = new System.Windows.Forms.Padding(17, 0, 0, 2);
            this.lblVersionInfo.Size = new System.Drawing.Size(736, 29);
            this.lblVersionInfo.TabIndex = 3;
            this.lblVersionInfo.Tag = "";
            this.lblVersionInfo.Text = "Two lines of\r\nVersion information";
            this.lblVersionInfo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblVersionInfo.Visible = false;
            // 
            // ofdSourceFileChooser
            // 
            this.ofdSourceFileChooser.DefaultExt = "vdi";
            this.ofdSourceFileChooser.Filter = "VirtualBox Disk Images|*.vdi|All files|*.*";
            this.ofdSourceFileChooser.Title = "Choose clone source file";
            // 
            // chkExisting
            // 
            this.chkExisting.AutoSize = true;
            this.chkExisting.Enabled = false;
            this.chkExisting.Location = new System.Drawing.Point(5, 168);
            this.chkExisting.Name = "chkExisting";
            this.chkExisting.Size = new System.Drawing.Size(155, 17);
            this.chkExisting.TabIndex = 18;
            this.chkExisting.Text = "Write into existing target file";
            this.chkExisting.UseVisualStyleBackColor = true;
            // 
            // MainWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 346);
            this.Controls.Add(this.lblVersionInfo);
            this.Controls.Add(this.pnlSettings);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.lblVBoxVersionNotFound);
            this.Controls.Add(this.pbCloneProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWin";
            this.Text = "CloneVDI GUI";
            this.Load += new System.EventHandler(this.MainWin_Load);
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.groupVariantFlags.ResumeLayout(false);
            this.groupVariantFlags.PerformLayout();
            this.groupRegisterInVBox.ResumeLayout(false);
            this.groupRegisterInVBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblVBoxVersionNotFound;
        private System.Windows.Forms.ComboBox cboVDIPath;
        private System.Windows.Forms.SaveFileDialog sfdTargetFileChooser;
        private System.Windows.Forms.TextBox txtTargetFile;
        private System.Windows.Forms.Label lblTargetFile;
        private System.Windows.Forms.Button btnSelectTarget;
        private System.Windows.Forms.Button btnCloneVDI;
        private System.Windows.Forms.ProgressBar pbCloneProgress;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.CheckBox chkRegisterCloneInVBox;
        private System.Windows.Forms.Label lblVersionInfo;
        private System.Windows.Forms.Button btnSelectSource;
        private System.Windows.Forms.OpenFileDialog ofdSourceFileChooser;
        private System.Windows.Forms.ComboBox cboHDFormat;
        private System.Windows.Forms.GroupBox groupVariantFlags;
        private System.Windows.Forms.CheckBox chkHDFormat;
        private System.Windows.Forms.CheckBox chkVariantSplit2G;
        private System.Windows.Forms.CheckBox chkVariantFixed;
        private System.Windows.Forms.CheckBox chkVariantStandard;
        private System.Windows.Forms.CheckBox chkVariantESX;
        private System.Windows.Forms.CheckBox chkVariantStream;
        private System.Windows.Forms.GroupBox groupRegisterInVBox;
        private System.Windows.Forms.Label lblRegisterType;
        private System.Windows.Forms.RadioButton optTypeWriteThrough;
        private System.Windows.Forms.RadioButton optTypeImmutable;
        private System.Windows.Forms.RadioButton optTypeNormal;
        private System.Windows.Forms.Label lblCloneSource;
        private System.Windows.Forms.CheckBox chkExisting;
    }
}
