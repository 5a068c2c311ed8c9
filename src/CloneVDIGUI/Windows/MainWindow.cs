using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers;

namespace lorvalia.Ralsanor.CloneVDIGUI {
    public partial class MainWin : Form {
        #region properties and constructors
        /// <summary>
        /// Default background of the path inputs, restored by validateForm when a path becomes
        /// valid; it is applied to cboVDIPath as well as txtTargetFile.
        /// </summary>
        private Color normalBackColor;

        public MainWin() {
            InitializeComponent();
            // Must be captured before validateForm runs, because validateForm assigns this color
            // to both inputs.
            this.normalBackColor = this.txtTargetFile.BackColor;
            this.validateForm(); // Make sure clone button is disabled by default.
        }
        #endregion properties and constructors


        #region initial VirtualBox and VBoxManage check
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)", Justification = "Spielt hier keine Rolle, da nur Stringparameter verwendet sind.")]
        private void MainWin_Load(object sender, EventArgs e) {
            // Must run first: IsVBoxManageCommandOK, VBoxVersion and every CheckMinVersion call
            // used later read the state this call loads.
            VirtualBoxInformation.LoadVBoxManageCommandPath(this);

            if (VirtualBoxInformation.IsVBoxManageCommandOK) {
                this.initGUI();
            } else {
                MessageBox.Show(this, "VBoxManage.exe not found!" + Environment.NewLine + String.Format("Expected location (ver. {0}) is \"{1}\".", VirtualBoxInformation.VBoxInstallInfo.VersionInfo, VirtualBoxInformation.VBoxInstallInfo.VBoxManageCommand) + Environment.NewLine + "Application cannot be started.", this.Text + " - VBoxManage.exe not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closing from Load ends the application window without ever calling initGUI, so
                // no VBoxManage command is run.
                this.Close();
            }
        }
        #endregion initial VirtualBox and VBoxManage check


        #region capabilites initialisations and preparations
        /// <summary>
        /// Shows version details, loads the format list and the known disks, then enables features;
        /// the red "not detected" banner is shown only when no version was found.
        /// </summary>
        private void initGUI() {
            string version;
            if (VirtualBoxInformation.VBoxVersion != null) {
                version = VirtualBoxInformation.VBoxVersion.ToString();
            } else {
                version = "unknown";
                this.lblVBoxVersionNotFound.Visible = true;
            }
            lblVersionInfo.Text = String.Format(CultureInfo.CurrentCulture, "{0} - Questions? questions@mail.example - Ver. {1}" + Environment.NewLine + "VirtualBox Ver. {2}; Using {3}", Application.ProductName, Application.ProductVersion, version, VirtualBoxInformation.VBoxInstallInfo.VBoxManageCommand);
            lblVersionInfo.Visible = true;

            cboHDFormat.DataSource = VBoxImageFormatType.GetAvailableTypes();
            // Clears the selection that binding the data source makes, so by default no format is
            // selected: target names keep the source extension and no format option is added to
            // the command. Any SelectedIndexChanged raised here finds an empty target box and
            // changes nothing.
            this.cboHDFormat.SelectedItem = null;
            this.reloadVBoxHDList();

            this.enableFeaturesOnVersion();
        }


        /// <summary>
        /// Thresholds: clonehd from 2.1.4, variants from 3.0, and from 4.0 no registration group.
        /// For example, 3.1 gives Tag true, a visible registration group and a disabled "existing"
        /// box; 2.2 enables the format checkbox but not the variants and sets Tag false; 4.x hides
        /// registration, sets Tag false and enables "existing".
        /// </summary>
        private void enableFeaturesOnVersion() {
            bool isVersionWithCloneHD = VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_2_1_4);
            bool isVersionWithVariants = VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_3_0);
            bool isVersionWithMediumManager = VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_4_0);

            chkHDFormat.Enabled = isVersionWithCloneHD;

            groupVariantFlags.Enabled = isVersionWithVariants;
            groupRegisterInVBox.Tag = isVersionWithMediumManager ? false : isVersionWithVariants;

            groupRegisterInVBox.Visible = !isVersionWithMediumManager;
            chkRegisterCloneInVBox.Visible = !isVersionWithMediumManager;
            chkExisting.Enabled = isVersionWithMediumManager;
        }


        /// <summary>
        /// The disk list is cleared only after "list hdds" succeeds, so a failed run keeps the
        /// previous entries. Since the combo box is sorted, entries appear alphabetically, not in
        /// output order.
        /// </summary>
        private void reloadVBoxHDList() {
            VBoxManageProcess vboxProcess = new VBoxManageProcess("list hdds");
            if (vboxProcess.Execute()) {
                // Both "Path:" and "Location:" lines are collected so either output layout yields
                // paths. With Multiline, $ matches before a \n, so a captured value can end in \r;
                // the Trim when adding removes it.
                MatchCollection diskMatches = Regex.Matches(vboxProcess.Output, @"^Path:\s+(.*)$", RegexOptions.Multiline);
                MatchCollection imageMatches = Regex.Matches(vboxProcess.Output, @"^Location:\s+(.*)$", RegexOptions.Multiline);
                this.cboVDIPath.Items.Clear();
                this.addParsedHDDLocations(diskMatches);
                this.addParsedHDDLocations(imageMatches);
            } else {
                MessageBox.Show(this, vboxProcess.CommandLine + " could not be started:" + Environment.NewLine + vboxProcess.ErrorOutput, this.Text + " - VBoxManage.exe error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void addParsedHDDLocations(MatchCollection pathMatches) {
            foreach (Match m in pathMatches) {
                // Two groups means the whole match plus the single capture of the path.
                if (m.Success && m.Groups.Count == 2) {
                    this.cboVDIPath.Items.Add(m.Groups[1].Value.Trim());
                }
            }
        }


        private void cboVDIPath_TextChanged(object sender, EventArgs e) {
            this.calculateTargetFilename();
        }


        /// <summary>
        /// Regenerates the target only when none was generated yet (Tag null), the box is empty, or
        /// the box still holds the last generated name, so a name the user typed or picked is never
        /// overwritten. It always ends by revalidating.
        /// </summary>
        private void calculateTargetFilename() {
            string sourcePath = this.cboVDIPath.Text;
            string targetName = this.txtTargetFile.Text;
            if (!String.IsNullOrEmpty(sourcePath)) {
                if ((this.txtTargetFile.Tag == null) || (String.IsNullOrEmpty(this.txtTargetFile.Text)) || (targetName.Equals(this.txtTargetFile.Tag as string))) {
                    string extension = Path.GetExtension(sourcePath);
                    string path = Path.GetDirectoryName(sourcePath);
                    string filenameWithoutExtension = Path.GetFileNameWithoutExtension(sourcePath);
                    // All three parts are required. A bare "disk" with no directory or extension
                    // leaves the target untouched.
                    if ((!String.IsNullOrEmpty(path)) && (!String.IsNullOrEmpty(filenameWithoutExtension)) && (!String.IsNullOrEmpty(extension))) {
                        string basename = Path.Combine(path, filenameWithoutExtension);
                        bool fileAlreadyExists;
                        int targetCount = 0;
                        VBoxImageFormatType selectedFormat = this.cboHDFormat.SelectedItem as VBoxImageFormatType;
                        if (selectedFormat != null) {
                            // A chosen format overrides the source extension, so the generated
                            // name matches the output format.
                            extension = "." + selectedFormat.Extension;
                        }
                        // Counts up from 1 to the first name that doesn't exist. For example,
                        // source C:\vm\disk.vdi with C:\vm\disk_1.vdi present gives
                        // C:\vm\disk_2.vdi.
                        do {
                            targetCount++;
                            targetName = basename + "_" + targetCount.ToString(CultureInfo.InvariantCulture) + extension;
                            try {
                                fileAlreadyExists = File.Exists(targetName);
                            } catch (Exception ex) {
                                MessageBox.Show(this, "Error checking if auto-generated target file " + targetName + " already exists: " + ex.Message, this.Text + " - error checking target file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Treating a failed check as "not existing" ends the loop, so a
                                // persistent error can't make it spin forever.
                                fileAlreadyExists = false;
                            }
                        }
                        while (fileAlreadyExists);
                        this.txtTargetFile.Text = targetName;
                        this.txtTargetFile.Tag = targetName;
                    }
                }
            }
            this.validateForm();
        }


        /// <summary>
        /// The clone button is enabled only when both paths have a directory, a name and an
        /// extension, and, if a format change is requested, a format is selected. Invalid inputs
        /// are tinted Wheat.
        /// </summary>
        private void validateForm() {
            bool sourcePathOK = MainWin.isPathValid(this.cboVDIPath.Text);
            bool targetPathOK = MainWin.isPathValid(this.txtTargetFile.Text);
            bool isTargetFormatOK = (!this.chkHDFormat.Checked) || (this.cboHDFormat.SelectedItem != null);
            this.btnCloneVDI.Enabled = sourcePathOK && targetPathOK && isTargetFormatOK;
            this.cboVDIPath.BackColor = sourcePathOK ? this.normalBackColor : Color.Wheat;
            this.txtTargetFile.BackColor = targetPathOK ? this.normalBackColor : Color.Wheat;
        }


        /// <summary>
        /// Relative names like "disk.vdi" fail because their directory part is empty. Any exception
        /// from the Path calls, such as one caused by invalid characters, also counts as invalid.
        /// </summary>
        private static bool isPathValid(string path) {
            try {
                if (!String.IsNullOrEmpty(path)) {
                    return (!String.IsNullOrEmpty(Path.GetExtension(path))) && (!String.IsNullOrEmpty(Path.GetFileNameWithoutExtension(path))) && (!String.IsNullOrEmpty(Path.GetDirectoryName(path)));
                } else {
                    return false;
                }
            } catch (Exception) {
                return false;
            }
        }
        #endregion


        #region VBoxManage process handling
        private void btnCloneVDI_Click(object sender, EventArgs e) {
            this.cloneDiskImage();
        }


        /// <summary>
        /// Validates the paths, builds the command, then locks the settings panel while the process
        /// runs. The panel is unlocked either in cloneProc_ProcessExited or here if the process
        /// can't be started.
        /// </summary>
        private void cloneDiskImage() {
            string sourceFilename = this.cboVDIPath.Text;
            string targetFilename = this.txtTargetFile.Text;

            if (this.assertCloneSourceAndTargetReady(sourceFilename, targetFilename)) {
                string cloneCommand = this.getCloneCommandArguments(sourceFilename, targetFilename);
                VBoxManageProcess cloneProc = new VBoxManageProcess(cloneCommand);
                // Subscribes before ExecuteAsync so the exit notification, which restores the UI,
                // is not missed.
                cloneProc.ProcessExited += this.cloneProc_ProcessExited;

                this.txtOutput.Clear();
                this.txtOutput.AppendText("Started cloning " + sourceFilename + " to " + targetFilename + "...");
                this.txtOutput.AppendText(Environment.NewLine + "Calling " + cloneProc.CommandLine);
                this.txtOutput.Show();
                this.displayVBoxManageProcess(true);

                if (!cloneProc.ExecuteAsync()) {
                    MessageBox.Show(this, cloneProc.CommandLine + " could not be started:" + Environment.NewLine + cloneProc.ErrorOutput, this.Text + " - VBoxManage.exe error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.displayVBoxManageProcess(false);
                }
            }
        }


        /// <summary>
        /// Checks run in order, and the first refusal returns false. The sequence is: empty source,
        /// empty target, identical strings, missing source, then an existing target (refused if
        /// registered, otherwise confirm and delete), then free space. When a check itself throws,
        /// the source case only warns, while target and space errors ask the user whether to go on.
        /// </summary>
        private bool assertCloneSourceAndTargetReady(string source, string target) {
            if (String.IsNullOrEmpty(source)) {
                MessageBox.Show(this, "You must select a source file to be cloned.", this.Text + " - no source file selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (String.IsNullOrEmpty(target)) {
                MessageBox.Show(this, "You must select a target filename for the cloned disk.", this.Text + " - no target file selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Compares the raw strings before GetFullPath, so it catches only an identical
            // spelling of the same path.
            if ((!String.IsNullOrEmpty(source)) && (source == target)) {
                MessageBox.Show(this, "The source and target file must be different.", this.Text + " - invalid source and target file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try {
                source = Path.GetFullPath(source);
                if (!File.Exists(source)) {
                    MessageBox.Show(this, "The source file \"" + source + "\" does not exist.", this.Text + " - invalid source file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            } catch (Exception ex) {
                MessageBox.Show(this, "Error checking if the source file \"" + source + "\" exists:" + Environment.NewLine + ex.Message + Environment.NewLine + "Continuing without check.", this.Text + " - error checking source file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            try {
                target = Path.GetFullPath(target);
                // With "write into existing" checked, an existing target is expected and is
                // neither questioned nor deleted.
                if ((!this.chkExisting.Checked) && (File.Exists(target))) {
                    // Matched as an exact string against the full path, so a registered disk is
                    // found only if VBoxManage listed it with the same spelling.
                    if (this.cboVDIPath.Items.Contains(target)) {
                        MessageBox.Show(this, "The target file \"" + target + "\" already exists and is registered in the VirtualBox Manager." + Environment.NewLine + "Please unregister and delete before overwriting the file.", this.Text + " - invalid target file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (MessageBox.Show(this, "The target file \"" + target + "\" already exists." + Environment.NewLine + "Are you sure to overwrite the file?", this.Text + " - invalid source file", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                        return false;
                    }
                    try {
                        File.Delete(target);
                    } catch (Exception ex) {
                        if (MessageBox.Show(this, "Error deleting existing target file \"" + target + "\"." + Environment.NewLine + ex.Message + Environment.NewLine + "Continue without deleting before?", this.Text + " - error deleting target file", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                            return false;
                        }
                    }
                }
            } catch (Exception ex) {
                if (MessageBox.Show(this, "Error checking if the target file \"" + target + "\" already exists:" + Environment.NewLine + ex.Message + Environment.NewLine + "Continue without check?", this.Text + " - error checking target file", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                    return false;
                }
            }
            if (!this.chkExisting.Checked) {
                // The drive is taken as the first character of the target. For example,
                // "D:\clones\x_1.vdi" gives "D". If GetFullPath failed, target is still the raw
                // text.
                string driveName = target.Substring(0, 1);
                try {
                    DriveInfo targetDrive = new DriveInfo(driveName);
                    long freeSpace = targetDrive.AvailableFreeSpace;
                    // The needed space is estimated as the source file's size. Equal free and
                    // needed space also triggers the prompt, because the test is <=.
                    long neededSpace = new FileInfo(source).Length;
                    if (freeSpace <= neededSpace) {
                        string freeSpaceHumanReadable = MainWin.getFileSizeFormatted(freeSpace);
                        string neededSpaceHumanReadable = MainWin.getFileSizeFormatted(neededSpace);
                        if (MessageBox.Show(this, "There is not enough free space left on the target disk " + Environment.NewLine + "(Drive " + driveName + ":, Free: " + freeSpaceHumanReadable + ", Needed: " + neededSpaceHumanReadable + ")" + Environment.NewLine + "Continue without check?", this.Text + " - not enough space left", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                            return false;
                        }
                    }
                } catch (Exception ex) {
                    if (MessageBox.Show(this, "Error checking if the target drive " + driveName + ": has enough free space to hold the clone:" + Environment.NewLine + ex.Message + Environment.NewLine + "Continue without check?", this.Text + " - error checking free space", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Disabling the panel stops edits and a second clone while one runs. The marquee style
        /// shows activity without a percentage. The bar sits where lblVBoxVersionNotFound is placed
        /// and covers it.
        /// </summary>
        private void displayVBoxManageProcess(bool isBGProcessRunning) {
            if (isBGProcessRunning) {
                this.pnlSettings.Enabled = false;
                this.pbCloneProgress.Show();
                this.pbCloneProgress.Style = ProgressBarStyle.Marquee;
            } else {
                this.pnlSettings.Enabled = true;
                this.pbCloneProgress.Hide();
                this.pbCloneProgress.Style = ProgressBarStyle.Blocks;
            }
        }


        /// <summary>
        /// Builds one of three syntaxes. For example, on 3.x with Fixed and Split2G checked it
        /// yields: clonehd "C:\a.vdi" "C:\a_1.vdi" --variant Fixed,Split2G. The 2.1.4 form uses
        /// single-dash options and has no variants, and older versions get a bare clonevdi.
        /// </summary>
        private string getCloneCommandArguments(string sourceFilename, string targetFilename) {
            List<string> commandParams = new List<string>();

            if (VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_3_0)) {
                commandParams.Add("clonehd \"" + sourceFilename + "\" \"" + targetFilename + "\"");

                VBoxImageFormatType selectedFormat = this.cboHDFormat.SelectedItem as VBoxImageFormatType;
                if (selectedFormat != null) {
                    commandParams.Add("--format " + selectedFormat.VboxManageArgument);
                }

                List<String> variantArgs = new List<string>();
                if (this.chkVariantStandard.Checked) {
                    variantArgs.Add("Standard");
                }
                if (this.chkVariantFixed.Checked) {
                    variantArgs.Add("Fixed");
                }
                if (this.chkVariantSplit2G.Checked) {
                    variantArgs.Add("Split2G");
                }
                if (this.chkVariantStream.Checked) {
                    variantArgs.Add("Stream");
                }
                if (this.chkVariantESX.Checked) {
                    variantArgs.Add("ESX");
                }
                if (variantArgs.Count > 0) {
                    // Flags are joined with commas in the fixed order of the checks, not in the
                    // order they were clicked.
                    commandParams.Add("--variant " + String.Join(",", variantArgs.ToArray()));
                }

                if (this.chkExisting.Checked) {
                    commandParams.Add("--existing");
                }

                if (this.chkRegisterCloneInVBox.Checked) {
                    commandParams.Add("--remember");
                    // If no radio button is checked, --remember is passed without any --type.
                    if (this.optTypeNormal.Checked) {
                        commandParams.Add("--type normal");
                    } else if (this.optTypeImmutable.Checked) {
                        commandParams.Add("--type immutable");
                    } else if (this.optTypeWriteThrough.Checked) {
                        commandParams.Add("--type writethrough");
                    }
                }
            } else if (VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_2_1_4)) {
                commandParams.Add("clonehd \"" + sourceFilename + "\" \"" + targetFilename + "\"");

                VBoxImageFormatType selectedFormat = this.cboHDFormat.SelectedItem as VBoxImageFormatType;
                if (selectedFormat != null) {
                    commandParams.Add("-format " + selectedFormat.VboxManageArgument);
                }

                if (this.chkRegisterCloneInVBox.Checked) {
                    commandParams.Add("-remember");
                }
            } else {
                // No format or registration options exist here; registration is done afterwards by
                // registerClonedImage.
                commandParams.Add("clonevdi \"" + sourceFilename + "\" \"" + targetFilename + "\"");
            }
            return String.Join(" ", commandParams.ToArray());
        }


        /// <summary>
        /// Picks the largest unit strictly smaller than the size. For example, 3221225472 is
        /// greater than G, giving "3.00 GB"; exactly 1024 is not greater than K, so it prints
        /// "1024.00 B". Zero and negative sizes print with no unit.
        /// </summary>
        private static string getFileSizeFormatted(long size) {
            String human = String.Empty;
            double humanVal = size;
            long K = 1024;
            long M = K * 1024;
            long G = M * 1024;
            long T = G * 1024;
            if (size > 0) {
                if (size > T) {
                    human = "T";
                    humanVal /= T;
                } else if (size > G) {
                    human = "G";
                    humanVal /= G;
                } else if (size > M) {
                    human = "M";
                    humanVal /= M;
                } else if (size > K) {
                    human = "K";
                    humanVal /= K;
                }
            }
            return String.Format(CultureInfo.InvariantCulture, "{0:0.00} {1}B", humanVal, human);
        }


        /// <summary>
        /// The exit event can arrive on another thread, so the handler re-enters itself on the UI
        /// thread through Invoke before touching controls. It appends the exit code, output and
        /// errors, then unlocks the panel.
        /// </summary>
        private void cloneProc_ProcessExited(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.cloneProc_ProcessExited), new object[] { sender, e });
            } else {
                VBoxManageProcess cloneProc = sender as VBoxManageProcess;
                if (cloneProc != null) {
                    if (cloneProc.ProcessSuccess) {
                        this.txtOutput.AppendText(Environment.NewLine + "Process exit code " + cloneProc.ExitCode);
                    } else {
                        this.txtOutput.AppendText(Environment.NewLine + "Error retrieving process output.");
                        this.txtOutput.AppendText(Environment.NewLine + "This may be an application error of the GUI, not VBoxManage.exe.");
                    }
                    if (!String.IsNullOrEmpty(cloneProc.Output)) {
                        this.txtOutput.AppendText(Environment.NewLine + Environment.NewLine + cloneProc.Output);
                    }
                    this.txtOutput.AppendText(Environment.NewLine + Environment.NewLine + "Error Messages:");
                    this.txtOutput.AppendText(Environment.NewLine + (String.IsNullOrEmpty(cloneProc.ErrorOutput) ? "(no errors)" : cloneProc.ErrorOutput));
                } else {
                    this.txtOutput.AppendText(Environment.NewLine + "Process exited, but no process result information available.");
                    this.txtOutput.AppendText(Environment.NewLine + "This may be an application error of the GUI, not VBoxManage.exe.");
                }
                // Reloads the disk list whenever registration was requested; registerClonedImage
                // itself acts only on versions below 2.1.4. The target box is still the cloned
                // name because the panel was locked during the run.
                if (this.chkRegisterCloneInVBox.Checked) {
                    this.registerClonedImage(this.txtTargetFile.Text);
                    this.reloadVBoxHDList();
                }
                this.displayVBoxManageProcess(false);
            }
        }


        /// <summary>
        /// Only versions older than 2.1.4 need this separate step; newer ones register through
        /// -remember or --remember in the clone command itself.
        /// </summary>
        private void registerClonedImage(string target) {
            if ((!VirtualBoxInformation.CheckMinVersion(VirtualBoxInformation.VERSION_2_1_4)) && (!String.IsNullOrEmpty(target))) {
                VBoxManageProcess vboxProcess = new VBoxManageProcess("registerimage disk \"" + target + "\" -type normal");
                if (vboxProcess.Execute()) {
                    this.txtOutput.AppendText(Environment.NewLine + Environment.NewLine + "Registered cloned disk image in the VirtualBox manager.");
                } else {
                    MessageBox.Show(this, vboxProcess.CommandLine + " could not be started.", this.Text + " - VBoxManage.exe error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion VBoxManage process handling


        #region file chooser buttons
        private void txtTargetFile_TextChanged(object sender, EventArgs e) {
            this.validateForm();
        }


        /// <summary>
        /// The save dialog doesn't prompt on overwrite, because assertCloneSourceAndTargetReady
        /// handles existing targets. A picked name differs from Tag, which stops later
        /// auto-generation from replacing it.
        /// </summary>
        private void btnSelectTarget_Click(object sender, EventArgs e) {
            this.sfdTargetFileChooser.FileName = this.txtTargetFile.Text;
            if (this.sfdTargetFileChooser.ShowDialog() == DialogResult.OK) {
                this.txtTargetFile.Text = this.sfdTargetFileChooser.FileName;
            }
        }


        private void btnSelectSource_Click(object sender, EventArgs e) {
            // Setting the combo box text raises TextChanged, which derives a new target name and
            // revalidates.
            this.ofdSourceFileChooser.FileName = this.cboVDIPath.Text;
            if (this.ofdSourceFileChooser.ShowDialog() == DialogResult.OK) {
                this.cboVDIPath.Text = this.ofdSourceFileChooser.FileName;
            }
        }
        #endregion file chooser buttons


        #region configuration GUI controls
        private void chkHDFormat_CheckedChanged(object sender, EventArgs e) {
            if (this.chkHDFormat.Checked) {
                this.cboHDFormat.Enabled = true;
            } else {
                this.cboHDFormat.Enabled = false;
                // Clearing the selection raises SelectedIndexChanged, which switches the target
                // back to the source extension.
                this.cboHDFormat.SelectedItem = null;
            }
        }


        /// <summary>
        /// The Tag is set by enableFeaturesOnVersion. Until then, or if it isn't a bool, the type
        /// choice stays disabled.
        /// </summary>
        private void chkRegisterCloneInVBox_CheckedChanged(object sender, EventArgs e) {
            bool isSupportedByVersion = false;
            if (this.groupRegisterInVBox.Tag is bool) {
                isSupportedByVersion = (bool)this.groupRegisterInVBox.Tag;
            }
            this.switchRegistrationTypeRadioButtons(isSupportedByVersion && this.chkRegisterCloneInVBox.Checked);
        }


        /// <summary>
        /// Applies to every control in the group, including the label. Unchecking the radio buttons
        /// when disabling ensures that no stale --type is added to the command.
        /// </summary>
        private void switchRegistrationTypeRadioButtons(bool isEnabled) {
            foreach (Control c in this.groupRegisterInVBox.Controls) {
                c.Enabled = isEnabled;
                RadioButton rb = c as RadioButton;
                if ((rb != null) && (!isEnabled)) {
                    rb.Checked = false;
                }
            }
        }


        private void cboHDFormat_SelectedIndexChanged(object sender, EventArgs e) {
            VBoxImageFormatType selectedFormat = this.cboHDFormat.SelectedItem as VBoxImageFormatType;

            string sourceFilename = this.cboVDIPath.Text;
            string targetFilename = this.txtTargetFile.Text;

            if (!String.IsNullOrEmpty(targetFilename)) {
                string path = Path.GetDirectoryName(targetFilename);
                string filenameWithoutExtension = Path.GetFileNameWithoutExtension(targetFilename);
                string extension = Path.GetExtension(targetFilename);
                if ((!String.IsNullOrEmpty(path)) && (!String.IsNullOrEmpty(filenameWithoutExtension)) && (!String.IsNullOrEmpty(extension))) {
                    if (selectedFormat != null) {
                        extension = "." + selectedFormat.Extension;
                    } else if (!String.IsNullOrEmpty(sourceFilename)) {
                        extension = Path.GetExtension(sourceFilename);
                    }
                    if (!String.IsNullOrEmpty(extension)) {
                        targetFilename = Path.Combine(path, filenameWithoutExtension) + extension;
                        this.txtTargetFile.Text = targetFilename;
                        this.txtTargetFile.Tag = targetFilename;
                    }
                }
            }
        }
        #endregion configuration GUI controls
    }
}
