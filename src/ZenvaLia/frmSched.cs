/*
 * Lets the user build a list of files, a password and a start time, then saves them as a pending
 * job file in the application's data folder. Files come in through a file dialog or a folder walk,
 * and each one passes duplicate, zero-length, encrypted, decrypted and "Program Files" tests.
 * Unchecking an item only queues it, and a timer removes queued items one per tick. The form's
 * flags tell the ItemCheck handler and the adding loop whether a bulk operation is running. Saving
 * checks the pending-job limit, the password, the start time and the idle time before it writes a
 * serialized clsJobInfo, then clears the list and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenvaLia
{
    public partial class frmSched : Form
    {
        /// <summary>
        /// Lower bound for the idle-minutes spinner; frmSched_Load applies it as the control's
        /// Minimum.
        /// </summary>
        public const int minIdleMinutes = 1;
        /// <summary>
        /// Upper bound for the idle-minutes spinner, applied as its Maximum on load.
        /// </summary>
        public const int maxIdleMinutes = 60;
        /// <summary>
        /// Most job*.dat files allowed in the pending folder; btnSave_Click refuses to save when
        /// this many already exist.
        /// </summary>
        public const int maxPendingJobs = 12;

        /// <summary>
        /// schedBusy is true during bulk adds and extension removals, and it skips the per-file
        /// count label update; buildingList stops ItemCheck from queuing removals while items are
        /// being added; useVirtualKB is read from prefs on load and chooses where the password
        /// comes from.
        /// </summary>
        private bool schedBusy, buildingList, useVirtualKB;
        /// <summary>
        /// rejectedFiles and rejectedMsg are per-batch totals: each add action resets them, and
        /// addFileToListboxOrReject adds one count and one paragraph per rejected file.
        /// </summary>
        private int rejectedFiles, minsToAdd;
        private string rejectedMsg, specFldrAppData;
        private string passwordToUse;
        /// <summary>
        /// jobsPendingFldr is the folder that getNumOfJobsSavedToDisk counts job files in.
        /// </summary>
        public string jobsFldr, jobsPendingFldr;
        private string pathContainingTopLvDir, topLvDirPath, topLvDirFldr;
        /// <summary>
        /// Start time worked out on load; it only seeds the two date/time pickers.
        /// </summary>
        private DateTime setDT;
        /// <summary>
        /// Starts as null; buildFilter appends to it once on load, and concatenating onto null
        /// behaves like appending to an empty string.
        /// </summary>
        public string filter;

        /// <summary>
        /// Holds the list item objects the user has unchecked; timer1_Tick removes them one at a
        /// time.
        /// </summary>
        Queue<object> queToBeRemoved = new Queue<object>();

        /// <summary>
        /// The path fields are fixed here, before Load runs, because frmSched_Load reads prefs.txt
        /// from specFldrAppData.
        /// </summary>
        public frmSched()
        {
            InitializeComponent();

            this.useVirtualKB = false;
            // Every file this form reads or writes sits under a fixed subfolder of the user's
            // roaming ApplicationData folder.
            this.specFldrAppData = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            this.specFldrAppData += "\\Drarotra\\ZenvaLia";
            this.jobsFldr = this.specFldrAppData + "\\jobs";
            this.jobsPendingFldr = this.jobsFldr + "\\pending";
            this.passwordToUse = String.Empty;
            this.pathContainingTopLvDir = String.Empty;
            this.topLvDirPath = String.Empty;
            this.topLvDirFldr = String.Empty;
        }

        /// <summary>
        /// Reads the minutes to add to "now" for the default start time. It scans prefs.txt line by
        /// line until a line contains the key, then parses the text after '='. For example,
        /// "Default mins before = 5" gives 5, because Convert.ToInt32 accepts the leading space.
        /// </summary>
        private int getMinutesBeforeJobFromUserPrefsFile()
        {
            int retInt = 1;  // If no pref for default settings, return 1 minute
            string sSpec = specFldrAppData + "//prefs.txt";
            if (File.Exists(sSpec))
            {
                string tmp = String.Empty;
                using (StreamReader sr = new StreamReader(sSpec))
                {
                    // The loop stops on the first matching line or at end of file. If the file is
                    // empty, tmp stays null and the Split below throws, so the catch leaves 1.
                    do
                    {
                        tmp = sr.ReadLine();
                    } while ( !sr.EndOfStream && !(tmp.Contains("Default mins before")) );
                }

                try
                {
                    // Convert the value after '=' into an integer
                    string[] val = tmp.Split('=');
                    // Without this check, a file with no matching line would parse its last line.
                    // A matching line with no '=' makes val[1] throw, and the catch keeps 1.
                    if ( tmp.Contains("Default mins before") )
                        retInt = Convert.ToInt32(val[1]);
                }
                catch  { }
            }
            return retInt;
        }

        /// <summary>
        /// Same scan as getMinutesBeforeJobFromUserPrefsFile, for the idle-minutes key. A missing
        /// file, a missing key or an unparsable value all give 1.
        /// </summary>
        private int getIdleMinsFromUserPrefsFile()
        {
            int retInt = 1;  // If no pref for default settings, return 1 minute
            string sSpec = specFldrAppData + "//prefs.txt";
            if ( File.Exists(sSpec) )
            {
                string tmp = String.Empty;
                using (StreamReader sr = new StreamReader(sSpec))
                {
                    do
                    {
                        tmp = sr.ReadLine();
                    } while ( !sr.EndOfStream && !(tmp.Contains("Default idle minutes")) );
                }

                try
                {
                    // Convert the string, e.g. "Default idle minutes required before job = 23", into an integer
                    string[] val = tmp.Split('=');
                    if ( tmp.Contains("Default idle minutes") )
                        retInt = Convert.ToInt32(val[1]);
                }
                catch  { }
            }
            return retInt;
        }

        /// <summary>
        /// Sets the password entry mode, default values and button states. The initial time comes
        /// from prefs, or falls back to 30 minutes from now.
        /// </summary>
        private void frmSched_Load(object sender, EventArgs e)
        {
            this.chkRejectZeroLen.Checked = true;
            this.minsToAdd = 0;
            // In virtual keyboard mode the textbox is hidden and read-only, and the password is
            // taken later from a file in btnSave_Click, so only the label and the keyboard picture
            // show.
            this.useVirtualKB = methodForPwEntryIsVirtualKB();
            if ( this.useVirtualKB )
            {
                this.picKB.Visible = true;
                this.lblJobPassword.Location = new Point(80, 260);
                this.txtJobPassword.Visible = false;
                this.txtJobPassword.Location = new Point(295, 258);
                this.txtJobPassword.ReadOnly = true;
                this.lblJobPassword.Text = "To supply a password, click the virtual keyboard -->";
            }
            else
            {
                this.picKB.Visible = false;
                this.lblJobPassword.Location = new Point(165, 260);
                this.txtJobPassword.Location = new Point(245, 258);
                this.txtJobPassword.ReadOnly = false;
                this.lblJobPassword.Text = "Job Password:";
            }

            // The spinner's range is 1 to 60, so a prefs value of 0 or 75 throws here. Both reads
            // share this try, so if the first one throws, minsToAdd stays 0 and the start time
            // defaults to 30 minutes.
            try
            {
                this.numUpDnMinutes.Value =  this.getIdleMinsFromUserPrefsFile();
                this.minsToAdd = this.getMinutesBeforeJobFromUserPrefsFile();
            }
            catch
            { this.numUpDnMinutes.Value = 1; }

            // The removal timer starts only now, so no queued item is processed before the form is
            // set up.
            this.tmrLstItmRemover.Enabled = true;
            this.schedBusy = false;
            this.buildingList = false;
            this.BackColor = System.Drawing.Color.White;
            this.btnRemoveExtMatches.Enabled = false;
            // Subdirectory recursion is the default for directory adds; setting this radio button
            // clears radRootOnly.
            this.radGetSubdirFiles.Checked = true;
            updateLabelFileTotal();
            this.btnRemoveAll.Enabled = false;
            this.btnSave.Enabled = false;
            // Built once from the combo's sorted extension list and reused by every later file
            // dialog.
            this.buildFilter(ref this.filter);

            // A prefs value of 0 or less counts as unset. For example, 0 gives now + 30 minutes,
            // and 15 gives now + 15 minutes.
            if ( this.minsToAdd > 0 )
                this.setDT = DateTime.Now.AddMinutes(this.minsToAdd);
            else
                this.setDT = DateTime.Now.AddMinutes(30.0);
            // The date picker gets setDT at midnight and the time picker gets setDT's time, made
            // by round-tripping each part through its string form.
            this.dtPickerDDMMYY.Value = Convert.ToDateTime(setDT.ToShortDateString());
            this.dtPickerTime.Value = Convert.ToDateTime(setDT.ToLongTimeString());

            // The same 1 and 60 the designer sets, so these lines only restate the bounds through
            // the constants.
            numUpDnMinutes.Minimum = minIdleMinutes;
            numUpDnMinutes.Maximum = maxIdleMinutes;
        }

        /// <summary>
        /// Turns each combo entry into a file dialog filter pair. For example, ".zip" becomes "ZIP
        /// files (*.zip)|*.zip". Pairs are joined with '|', and the last one gets no trailing
        /// separator.
        /// </summary>
        private void buildFilter(ref string filter)
        {
            int i;

            for ( i = 0; i < this.cboExtensions.Items.Count; i++ )
            {
                string str = this.cboExtensions.Items[i].ToString();
                // With a single item this first branch wins, so the filter would end with a '|'.
                if ( i == 0 )
                    filter += str.Substring(1,str.Length-1).ToUpper() + " files (*" + str + ")|*" + str + "|";
                else if ( i == (this.cboExtensions.Items.Count-1) )
                    filter += str.Substring(1,str.Length-1).ToUpper() + " files (*" + str + ")|*" + str;
                else
                    filter += str.Substring(1,str.Length-1).ToUpper() + " files (*" + str + ")|*" + str + "|";
            }
        }

        /// <summary>
        /// Lets the user pick several files and runs each one through addFileToListboxOrReject.
        /// Rejections are then reported in one message.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            this.rejectedFiles = 0;
            this.rejectedMsg = String.Empty;
 
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Add File to Job";
            openFileDialog.SupportMultiDottedExtensions = true;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Multiselect = true;
            // "Any file" is put first and FilterIndex 1 selects it, so by default no extension is
            // hidden.
            openFileDialog.Filter = "Any file (*.*)|*.*|" + this.filter;
            openFileDialog.FilterIndex = 1;

            // The controls are disabled before the dialog opens and re-enabled afterwards, whether
            // the user confirms or cancels.
            setEnabledStatusOfAllNonListboxControls(false);

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // buildingList stays set while files are added, so each SetItemChecked call in the
                // add path does not queue its item for removal.
                this.buildingList = true;
                tmrLstItmRemover.Enabled = false;

                foreach (string file in openFileDialog.FileNames)
                    addFileToListboxOrReject(file);
 
                rejectedFilesMsg(this.rejectedFiles, this.rejectedMsg);
                enableOrDisableRemoveAllFilesButton();
                updateLabelFileTotal();
                this.buildingList = false;
                tmrLstItmRemover.Enabled = true;
            }

            setEnabledStatusOfAllNonListboxControls(true);
        }

        /// <summary>
        /// Returns true only if some line of prefs.txt exactly equals the option text, with the
        /// same case and no extra spaces. A missing file gives false.
        /// </summary>
        private bool methodForPwEntryIsVirtualKB()
        {
            bool retVal = false;
            string sSpec = specFldrAppData + "\\prefs.txt";


            if ( File.Exists(sSpec) )
            {
                using (StreamReader sr = new StreamReader(sSpec))
                { 
                    while ( !sr.EndOfStream )
                    {
                        sSpec = sr.ReadLine();
                        if ( sSpec == "Use virtual keyboard for password entry" )
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }
 
            return retVal;
        }

        /// <summary>
        /// Asks the file system for the current size, so a path that no longer exists throws.
        /// </summary>
        private bool isZeroLength(string filename)
        {
            bool retVal = false;
            FileInfo file = new FileInfo(filename);
            long fSize = file.Length;

            if ( fSize == 0 )
                retVal = true;

            return retVal;
        }

        /// <summary>
        /// Matches the path string exactly and with case, so the same file typed with different
        /// capitals counts as new.
        /// </summary>
        private bool alreadyInListbox(string filename)
        {
            bool retVal = false;

            if ( chkLstFiles.Items.Contains(filename) )
                retVal = true;

            return retVal;
        }

        // If not rejecting zero-length files, return true;
        // otherwise return true if file has length at least 1 byte.
        private bool passedZeroFileLengthTest(string filename)
        {
            bool retVal = false;

            if ( !this.chkRejectZeroLen.Checked )
                retVal = true;
            else
            {
                if ( isZeroLength(filename) )
                    retVal = false;
                else 
                    retVal = true;        
            }

            return retVal;
        }

        // If not rejecting encrypted files, return true;
        // otherwise return true if filename doesn't end with '.kpt'
        private bool passedRejectEncryptedTest(string filename)
        {
            bool retVal = false;

            if ( this.chkIgnoreEncrypted.Checked )
            {
                // For example, "report.doc.kpt" is rejected here, while "report.KPT" passes
                // because EndsWith is case-sensitive.
                if ( filename.EndsWith(".kpt") )
                    retVal = false;
                else
                    retVal = true;
            }
            else
                retVal = true;

            return retVal;
        }

        // If not rejecting Decrypted files, return true;
        // otherwise return true if filename ends with '.kpt'
        private bool passedRejectDecryptedTest(string filename)
        {
            bool retVal = false;

            if ( this.chkIgnoreDecrypted.Checked )
            {
                // With this box checked, only ".kpt" files pass, so "notes.txt" is rejected and
                // "notes.txt.kpt" is kept.
                if ( filename.EndsWith(".kpt") )
                    retVal = true;
                else
                    retVal = false;
            }
            else
                retVal = true;

            return retVal;
        }

        // If listbox has items, disable chk boxes and enable [Clear] button;
        // otherwise, enable chk boxes and disable [Clear] button.
        private void enableOrDisableRemoveAllFilesButton()
        {
            // Keeps the filter checkboxes locked whenever the list has items, because they only
            // affect files that are being added. Save and "Remove All" are enabled only when there
            // is something to act on.
            if ( this.chkLstFiles.Items.Count > 0 )
            {
                disableCheckboxes();

                this.btnRemoveAll.Enabled = true;
                this.btnSave.Enabled = true;
                if ( cboExtensions.SelectedIndex > -1 )
                    this.btnRemoveExtMatches.Enabled = true;
            }
            else
            {
                enableCheckboxes();

                this.btnRemoveAll.Enabled = false;
                this.btnRemoveExtMatches.Enabled = false;
                this.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Reports a batch's rejections. Up to five are shown inline. Above five, the user may
        /// choose to write the full text to a randomly named .txt file and open it.
        /// </summary>
        private void rejectedFilesMsg(int rejectedFiles, string msg)
        {
            if ( rejectedFiles > 0 )
            {
                // TopMost is lowered so the message box isn't hidden behind this form, and it is
                // raised again afterwards. After any rejection, the form therefore ends up
                // topmost.
                this.TopMost = false;
                if ( rejectedFiles > 5 )
                {
                    string str = String.Empty;
                    
                    str = "A total of " + rejectedFiles.ToString() + " files were rejected for addition to ";
                    str += "the listbox.  Would you like to see a file specifying which files were rejected, and ";
                    str += "the reason for each file's rejection?";
                    DialogResult result = MessageBox.Show(str, rejectedFiles.ToString() + " files rejected by listbox",
                            MessageBoxButtons.YesNo);

                    if ( result == DialogResult.Yes )
                    {
                        string filename;

                        // The random file name gets ".txt" added so that Process.Start opens it
                        // with the program registered for text files.
                        filename = Path.GetFileName(Path.GetRandomFileName()) + ".txt";
                        using (StreamWriter sw = File.AppendText(this.specFldrAppData + "\\" + filename))
                            sw.WriteLine(msg);
                        // The report's path is logged in deleteUponExit.txt; this method itself
                        // never deletes the report.
                        using (StreamWriter sw = File.AppendText(this.specFldrAppData + "\\" + "deleteUponExit.txt"))
                            sw.WriteLine(this.specFldrAppData + "\\" + filename);
                        System.Diagnostics.Process.Start(this.specFldrAppData + "\\" + filename);
                    }
                }
                else
                    clsStaticMethods.showMsg(this, msg, "Files rejected by listbox: " + rejectedFiles.ToString());

                this.TopMost = true;
            }    
        }

        /// <summary>
        /// Hides the form rather than closing it, so frmSched_FormClosing doesn't run. The busy
        /// marker file is therefore deleted here too.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            this.Hide();
            if ( File.Exists(this.specFldrAppData + "\\busyWithScheduler") )
                File.Delete(this.specFldrAppData + "\\busyWithScheduler");
        }

        /// <summary>
        /// Returns the last segment of topLvDirPath. For example, "C:\Data\Photos" has its last '\'
        /// at index 7, so Substring(8, 6) gives "Photos". A drive root like "C:\" gives an empty
        /// string.
        /// </summary>
        private string getNameOfTopLvFolder()
        {
            string retVal = string.Empty;
            int sliceIdx = -1;

            sliceIdx = topLvDirPath.LastIndexOf("\\");
            retVal = topLvDirPath.Substring(sliceIdx + 1, topLvDirPath.Length - sliceIdx - 1);

            return retVal;
        }

        private void disableCheckboxes()
        {
            this.chkRejectZeroLen.Enabled = false;
            this.chkIgnoreDecrypted.Enabled = false;
            this.chkIgnoreEncrypted.Enabled = false;
        }

        private void enableCheckboxes()
        {
            this.chkRejectZeroLen.Enabled = true;
            this.chkIgnoreDecrypted.Enabled = true;
            this.chkIgnoreEncrypted.Enabled = true;
        }

        /// <summary>
        /// Applies the tests in a fixed order: duplicate, zero length, encrypted, decrypted, then
        /// program file. The first test that fails is the only reason recorded for that file.
        /// </summary>
        private void addFileToListboxOrReject(string the_file)
        {
            if ( !alreadyInListbox(the_file) )
            {
                if ( passedZeroFileLengthTest(the_file) )
                {
                    if ( passedRejectEncryptedTest(the_file) )
                    {
                        if ( passedRejectDecryptedTest(the_file) )
                        {
                            // This is a case-sensitive substring match anywhere in the path, so a
                            // folder named "My Program Files Backup" also rejects its files.
                            if ( !(appearsToBeProgramFile(the_file)) )
                            {
                                chkLstFiles.Items.Add(the_file);
                                disableCheckboxes();

                                // If schedBusy is true, the program is a lot faster if the 
                                // following listbox count label is not updated throughout the
                                // listbox addition of files.  So, we only do it if schedBusy is false.
                                if ( !this.schedBusy )
                                    lblFileTotal.Text = "Selected files: " + chkLstFiles.Items.Count.ToString();

                                // Every accepted file starts checked. Unchecking it later is how
                                // the user removes it.
                                chkLstFiles.SetItemChecked(chkLstFiles.Items.Count-1, true);
                            }
                            else
                            {
                                this.rejectedFiles++;
                                this.rejectedMsg += "'" + the_file + "' appears to be a 'Program Files' file";
                                this.rejectedMsg += Environment.NewLine + Environment.NewLine;
                            }
                        }
                        else
                        {
                            this.rejectedFiles++;
                            this.rejectedMsg += "'" + the_file + "' appears to be a decrypted/unencrypted file";
                            this.rejectedMsg += Environment.NewLine + Environment.NewLine;
                        }
                    }
                    else
                    {
                        this.rejectedFiles++;
                        this.rejectedMsg += "'" + the_file + "' appears to be an encrypted file" ;
                        this.rejectedMsg += Environment.NewLine + Environment.NewLine;
                    }
                }
                else
                {
                    this.rejectedFiles++;
                    this.rejectedMsg += "'" + the_file + "' appears to be a zero-length file";
                    this.rejectedMsg += Environment.NewLine + Environment.NewLine;
                } 
            }
            else
            {
                this.rejectedFiles++;
                this.rejectedMsg += "'" + the_file + "' is already in the listbox";
                this.rejectedMsg += Environment.NewLine + Environment.NewLine;
            }
        }

        /// <summary>
        /// Walks only the form's own Controls collection, not nested ones. A control's enabled
        /// state applies to its children, so the state of each top-level control reaches everything
        /// inside it.
        /// </summary>
        private void setEnabledStatusOfAllNonListboxControls(bool enableCtrls)
        {
            if ( enableCtrls )
            {
                foreach (Control ctrl in this.Controls)
                    ctrl.Enabled = true;
            }
            else
            {
                foreach (Control ctrl in this.Controls)
                {
                    if ( !(ctrl is CheckedListBox) )
                        ctrl.Enabled = false;
                }
            }
        }

        private bool appearsToBeProgramFile(string filepath)
        {
            bool retVal = false;

            if ( filepath.Contains("Program Files") )
                retVal = true;

            return retVal;
        }

        /// <summary>
        /// Adds every file in a chosen folder, or in its whole tree, through the same tests as
        /// single files. Busy flags, cursor, caption and label are saved first and restored in
        /// finally.
        /// </summary>
        private void btnAddDirFiles_Click(object sender, EventArgs e)
        {
            DateTime start = DateTime.Now;
            TimeSpan elapsed;
            string msg = String.Empty, savTxt;
            int priorLeft;

            schedBusy = true;
            tmrLstItmRemover.Enabled = false;

            this.rejectedFiles = 0;
            this.rejectedMsg = String.Empty;
            savTxt = this.Text;
            // The label is moved 25 pixels left while it shows the longer wait text; finally puts
            // it back.
            priorLeft = this.lblFileTotal.Left;
            this.lblFileTotal.Left = this.lblFileTotal.Left - 25;
            this.Cursor = Cursors.WaitCursor;
              this.Text = "Please wait ... adding files to listbox...";
            lblFileTotal.Text = this.Text;
            this.setEnabledStatusOfAllNonListboxControls(false);

            try
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();

                if ( folderDlg.ShowDialog() == DialogResult.OK )
                {
                    topLvDirPath = Path.GetFullPath(folderDlg.SelectedPath);
                    this.pathContainingTopLvDir = Path.GetDirectoryName(folderDlg.SelectedPath);
                    this.topLvDirFldr = getNameOfTopLvFolder();
                    DirectoryInfo dir = new DirectoryInfo(folderDlg.SelectedPath);
                    this.buildingList = true;

                    // With recursion, a single folder that can't be read makes GetFiles throw
                    // before any file is added. The catch shows the message and finally restores
                    // the form.
                    if ( radGetSubdirFiles.Checked )
                    {
                        FileInfo[] files = dir.GetFiles("*.*",SearchOption.AllDirectories);

                        // A GetUpperBound of -1 means an empty array, so the loop is skipped when
                        // the folder has no files.
                        if ( files.GetUpperBound(0) != -1 )
                        { 
                            foreach (var file in files)
                                addFileToListboxOrReject(file.FullName);
                        }
                    }
                    else
                    {
                        FileInfo[] files = dir.GetFiles("*.*",SearchOption.TopDirectoryOnly);

                        if ( files.GetUpperBound(0) != -1 )
                        { 
                            foreach (var file in files)
                                addFileToListboxOrReject(file.FullName);
                        }
                    }
                    // These run only when the dialog was confirmed; finally still updates the
                    // count and restores the controls after a cancel or an exception.
                    rejectedFilesMsg(this.rejectedFiles, this.rejectedMsg);
                    enableOrDisableRemoveAllFilesButton();
                    this.buildingList = false;
                }
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, "An Exception Occurred"); }
                finally
                {
                    elapsed = DateTime.Now.Subtract(start);
                    schedBusy = false;
                    this.buildingList = false;
                    tmrLstItmRemover.Enabled = true;
                    this.Text = savTxt;
                    this.Cursor = Cursors.Default;
                    lblFileTotal.Left = priorLeft;
                    updateLabelFileTotal();
                    this.setEnabledStatusOfAllNonListboxControls(true);
                    // The three folder fields are only meaningful during this add, so they are
                    // cleared every time.
                    this.pathContainingTopLvDir = String.Empty;
                    this.topLvDirPath = String.Empty;
                    this.topLvDirFldr = String.Empty;

                    // The timing message is shown only when the whole list holds 2000 or more
                    // items. For example, 12345.6 ms shows as "12345 milliseconds", and 45678 ms
                    // as "45.678 seconds".
                    if ( chkLstFiles.Items.Count > 1999  )
                    {
                    msg = chkLstFiles.Items.Count.ToString() + " files were added to listbox in ";
                    if ( elapsed.TotalMilliseconds < 30000.0 )
                        msg += System.Math.Floor(elapsed.TotalMilliseconds) + " milliseconds.";
                    else
                        msg += (elapsed.TotalMilliseconds/1000.0).ToString("N3") + " seconds.";

                    clsStaticMethods.showMsg(this, msg, "Listbox updated");
                    }
                }
        }

        /// <summary>
        /// Runs before the check state changes and queues an item only when it is being unchecked
        /// outside a bulk add. The timer does the actual removal later, outside this event, and the
        /// handler always leaves the timer enabled.
        /// </summary>
        private void chkLstFiles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            tmrLstItmRemover.Enabled = false;

            if ( !this.buildingList )
            {
                if ( e.NewValue.ToString().ToLower() == "unchecked" )
                    queToBeRemoved.Enqueue(chkLstFiles.Items[e.Index]);
            }

            tmrLstItmRemover.Enabled = true;
        }

        /// <summary>
        /// Removes at most one queued item per 333 ms tick, so unchecking three items quickly
        /// empties the queue in about one second. Removing an item that is already gone, such as
        /// after "Remove All", does nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ( queToBeRemoved.Count > 0 )
            {
                // The item itself is queued: an index would shift as earlier items go.
                chkLstFiles.Items.Remove(queToBeRemoved.Dequeue());
                // The count and button states are refreshed after each removal, so Save and
                // "Remove All" turn off when the last item goes.
                updateLabelFileTotal();
                enableOrDisableRemoveAllFilesButton();
            }
        }

        private void updateLabelFileTotal()
        {
            lblFileTotal.Text = "Selected files: " + chkLstFiles.Items.Count.ToString();
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            string promptStr;
            DialogResult result;

            promptStr = "This will remove ALL files from the listbox.  Are you sure you want to do that?";
            // The default button is No, so pressing Enter keeps the list.
            result = MessageBox.Show(promptStr, "Confirm Clearing of Listbox",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                     MessageBoxDefaultButton.Button2);
            if ( result == DialogResult.Yes )
            {
                this.chkLstFiles.Items.Clear();
                updateLabelFileTotal();
                enableOrDisableRemoveAllFilesButton();
            }
        }

        /// <summary>
        /// Removes every list item whose path ends with the selected extension, then reports how
        /// many were removed. The removal timer and other controls stay off during the scan.
        /// </summary>
        private void btnRemoveExtMatches_Click(object sender, EventArgs e)
        {
            int i;
            string str = String.Empty, allSplices = String.Empty;
            string[] theSplices;
            int itemsRemovedTot;
            string savTxt;

            savTxt = this.Text;
            this.Text = "Searching for matching files to remove from listbox...";
            this.Cursor = Cursors.WaitCursor;
            this.setEnabledStatusOfAllNonListboxControls(false);
            schedBusy = true;
            tmrLstItmRemover.Enabled = false;

            if ( this.chkLstFiles.Items.Count < 1 )
            {
                str = "There are no items in the listbox against which the target extension, \"";
                str += this.cboExtensions.Items[cboExtensions.SelectedIndex].ToString() + "\" can be matched!";
                MessageBox.Show(str, "Listbox is empty");
            }
            else
            {
                str = String.Empty;
                allSplices = String.Empty;
            
                for ( i = 0; i < chkLstFiles.Items.Count; i++ )
                {
                    string item;
                
                    item = chkLstFiles.Items[i].ToString();
                    str = cboExtensions.Items[cboExtensions.SelectedIndex].ToString();
                    // Matches the extension as listed or fully upper-cased. For example, ".jpg"
                    // matches "a.jpg" and "A.JPG" but not "a.Jpg".
                    if ( item.EndsWith(str) || item.EndsWith(str.ToUpper())  )
                        allSplices = allSplices + item + ";";
                }

                this.TopMost = false;
                if ( allSplices.Length > 0 )
                {
                    // Matches are gathered first and removed afterwards, so the scan's indexes
                    // don't shift. The trailing ';' leaves an empty last element, which the length
                    // check skips: "a.txt;b.txt;" removes 2.
                    theSplices = allSplices.Split(';');
                    itemsRemovedTot = 0;
                    for ( i = 0; i < theSplices.GetUpperBound(0) + 1; i++ )
                    {
                        if ( theSplices[i].Length > 0 )
                        {
                            chkLstFiles.Items.Remove(theSplices[i]);
                            itemsRemovedTot += 1;
                        }
                    }
                    updateLabelFileTotal();
                    enableOrDisableRemoveAllFilesButton();
                    MessageBox.Show("Items from the listbox: " + itemsRemovedTot.ToString(), "Items removed");
                }
                else
                    MessageBox.Show("No listbox items end with \"" + str + "\"", "No items removed");


                this.TopMost = true;
            } 
            tmrLstItmRemover.Enabled = true;
            this.setEnabledStatusOfAllNonListboxControls(true);
            this.schedBusy = false;
            this.Text = savTxt;
            this.Cursor = Cursors.Default;
        }
 
        /// <summary>
        /// Enables "Remove Matches" once an extension is chosen while the list has items.
        /// enableOrDisableRemoveAllFilesButton disables it again when the list empties.
        /// </summary>
        private void cboExtensions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( cboExtensions.SelectedIndex > -1 && chkLstFiles.Items.Count > 0 &&
                 !btnRemoveExtMatches.Enabled )
            {
                btnRemoveExtMatches.Enabled = true;
            }
        }

        /// <summary>
        /// The encrypted and decrypted filters are kept mutually exclusive, since together they
        /// would reject every file.
        /// </summary>
        private void chkIgnoreEncrypted_CheckedChanged(object sender, EventArgs e)
        {
            if ( chkIgnoreEncrypted.Checked )
                 this.chkIgnoreDecrypted.Checked = false;
         }

        private void chkIgnoreDecrypted_CheckedChanged(object sender, EventArgs e)
        {
            if ( chkIgnoreDecrypted.Checked )
                 this.chkIgnoreEncrypted.Checked = false;
        }

        /// <summary>
        /// The spinner is only editable when an idle requirement applies; btnSave_Click reads it
        /// only if this box is checked.
        /// </summary>
        private void chkIdleRequired_CheckedChanged(object sender, EventArgs e)
        {
            if ( this.chkIdleRequired.Checked )
                this.numUpDnMinutes.Enabled = true;
            else
                this.numUpDnMinutes.Enabled = false;
        }

        // Return pending job name that's currently available to use
        private string getAvailablePendingJobFilename()
        {
            // Tries job1.dat, job2.dat and so on in the pending folder and returns the first one
            // that doesn't exist. For example, with job1 and job2 present it returns job3.dat. If
            // job1 to job12 all exist, the loop stops at job13.dat.
            string retVal = String.Empty, spec = String.Empty;

            spec = this.specFldrAppData + "//jobs//pending";
            try
            {
                int jB = 1;

                retVal = "job" + jB.ToString() + ".dat";
                retVal = spec + "//" + retVal;

                // Get the first 'job#.dat' non-existent full filename
                while ( File.Exists(retVal) && jB <= maxPendingJobs )
                {
                    jB += 1;
                    retVal = "job" + jB.ToString() + ".dat";
                    retVal = spec + "//" + retVal;
                }
            }
            catch (Exception ex)
            {clsStaticMethods.showMsg(this, ex.Message, "Error in getAvailablePendingJobFilename()"); }

            return retVal;
        }

        /// <summary>
        /// Counts job*.dat files in the pending folder; a missing folder makes GetFiles throw.
        /// </summary>
        private int getNumOfJobsSavedToDisk()
        {
            int retVal = 0;

            DirectoryInfo jDir = new DirectoryInfo(this.jobsPendingFldr);
            FileInfo[] jFiles = jDir.GetFiles("job*.dat");
            retVal = jFiles.GetLength(0);

            return retVal;
        }

        /// <summary>
        /// Checks, in order, the job limit, the password, that the start time is in the future, and
        /// that the idle time fits before the start. Then it serializes the job, clears the form,
        /// writes the cache-update marker, removes the busy and password files and closes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string msg = String.Empty;

            // Refuses when 12 or more job files exist, which leaves room for exactly one more than
            // 11.
            if (this.getNumOfJobsSavedToDisk() > (maxPendingJobs - 1) )
            {
                msg = "You cannot save this job to disk because the maximum number of pending ";
                msg += "jobs, " + maxPendingJobs.ToString() + ", has already been reached.  Allow jobs ";
                msg += "to be processed, so that the number of pending jobs drops below this maximum. ";
                msg += "Then you'll be able to save new jobs to disk.";
                clsStaticMethods.showMsg(this, msg, "Maximum Pending Jobs Already Reached");
                return;
            }
                
            // Typed mode requires a non-empty textbox. Keyboard mode reads the first line of
            // momentaryData.txt, decodes it from Base64, unprotects it for the current Windows
            // user and reads it as UTF-8.
            if ( this.useVirtualKB == false )
            {
                if (txtJobPassword.Text.Length == 0)
                {
                    string promptStr;
                    promptStr = "You have not yet entered a password for this job to utilize.";
                    MessageBox.Show(promptStr, "No job password");
                    this.txtJobPassword.Focus();
                    return;
                }

                this.passwordToUse = txtJobPassword.Text;
            }
            else
            {
                if ( File.Exists(this.specFldrAppData + "\\momentaryData.txt") )
                {
                    using (StreamReader infile = new StreamReader(this.specFldrAppData + "\\momentaryData.txt"))
                        this.passwordToUse = Encoding.UTF8.GetString(ProtectedData.Unprotect(
                            Convert.FromBase64String(infile.ReadLine()), null, DataProtectionScope.CurrentUser));
                }
                else
                {
                    msg = "You've not yet used the virtual keyboard to enter a password. ";
                    msg += "You bring up the virtual keyboard by clicking the 'txtJobPassword' textbox. ";
                    msg += "If you don't want to use the virtual keyboard, use the Cancel button to ";
                    msg += "cancel this job scheduling instance and return to the main form, then, ";
                    msg += "under Options, uncheck the '";
                    msg += "Use Virtual Keyboard To Avoid Keylogger Risk When Entering Password' option. ";
                    msg += "You can then return to this form and use the 'txtJobPassword' textbox for ";
                    msg += "password entry.";
                    clsStaticMethods.showMsg(this, msg, "Password not yet entered" );
                   return;
               }
            }
            
            DateTime dtRequired;
            DateTime now;
            string ddmmyy, time, dtRqStr; 
            int idleMinPrior = 0;
            
            // The date and time are joined as short strings, so seconds are dropped. For example,
            // a picked time of 14:05:40 becomes 14:05:00.
            ddmmyy = dtPickerDDMMYY.Value.ToShortDateString();
            time = dtPickerTime.Value.ToShortTimeString();  

            dtRqStr = ddmmyy + " " + time;
            dtRequired = Convert.ToDateTime(dtRqStr);
            now = DateTime.Now;
            if ( now > dtRequired )
            {
                // Seconds are used when there are no minutes left between
                // (1)the time the 'save' button was clicked and (2)the time the job is required to start.
                msg = "The date and time you selected is in the past by ";

                // The message names only the largest whole unit. For example, 400 days past gives
                // "years: 1", and 2 days 3 hours past gives "days: 2".
                if ( (now.Subtract(dtRequired).Days) >= 365 )
                    msg +=  "this many years: " + (now.Subtract(dtRequired).Days/365).ToString();
                else
                {
                    if ( now.Subtract(dtRequired).Days >= 1 )
                        msg += "this many days: " + now.Subtract(dtRequired).Days.ToString();
                    else
                    {
                        if ( now.Subtract(dtRequired).Hours >= 1 )
                            msg += "this many hours: " + now.Subtract(dtRequired).Hours.ToString();
                        else
                        {
                            if ( now.Subtract(dtRequired).Minutes >= 1 )
                                msg += "this many minutes: " + now.Subtract(dtRequired).Minutes.ToString();
                            else
                            {
                                if ( now.Subtract(dtRequired).Seconds >= 0 )
                                    msg += "this many seconds: " + now.Subtract(dtRequired).Seconds.ToString();
                            }
                        }
                    }
                }
          
                clsStaticMethods.showMsg(this, msg, "Invalid DateTime");
                return;
            }
            
            // When the box is unchecked, idleMinPrior stays 0, and 0 is what the job stores.
            if ( this.chkIdleRequired.Checked )
            {
                string msg2;

                idleMinPrior = (int) numUpDnMinutes.Value;
                // The start must be at least the idle minutes away. For example, with 10 idle
                // minutes and a start 4.5 minutes away, the save is refused.
                if ( (dtRequired.Subtract(now)).TotalMinutes < idleMinPrior )
                {
                    msg2 = "You've indicated that the system must be idle for at least ";

                    if ( idleMinPrior > 1 )
                        msg2 += idleMinPrior.ToString() + " minutes before this job is initiated. ";
                    else
                        msg2 += " one minute before this job is initiated. ";

                    // Under two minutes, the gap is given in whole seconds (90 seconds shows as
                    // "90 second(s)"). Otherwise it shows minutes and seconds, such as "4
                    // minute(s) 30 second(s)".
                    if ( dtRequired.Subtract(now).Minutes < 1 )
                    {
                        msg2 += "However, there's only ";
                        msg2 += dtRequired.Subtract(now).TotalSeconds.ToString("N0") + " second(s) ";
                    }
                    else
                    {
                        if ( dtRequired.Subtract(now).Minutes == 1 )
                        {
                            msg2 += "However, there's only ";
                            msg2 += dtRequired.Subtract(now).TotalSeconds.ToString("N0") + " second(s) ";
                        }
                        else
                        {
                            string ts;

                            ts = Math.Floor((dtRequired.Subtract(now)).TotalMinutes).ToString("N0") + " minute(s) ";
                            ts += TimeSpan.FromMinutes(dtRequired.Subtract(now).TotalMinutes).Seconds.ToString();
                            ts += " second(s) ";
                            msg2 += "However, there's only " + ts;
                        }
                    }

                    msg2 += " between the time that you clicked the 'Save Job' button, and the time ";
                    msg2 += "that the job is scheduled ";
                    msg2 += "to begin.  Please adjust the required minutes of idle time and/or ";
                    msg2 += "the job start date/time.";
                    clsStaticMethods.showMsg(this, msg2, "Selected Date/Time won't accomodate required System Idle Time");
                    return;
                }
            }
       	
            try
            {
                clsJobInfo ji = new clsJobInfo();
                for ( int i = 0; i < chkLstFiles.Items.Count; i++ )
                    ji.FileList.Add(chkLstFiles.Items[i].ToString());

                // DT_Save is taken after validation, so it is a little later than the "now" used
                // for the checks.
                ji.IdleMinsRequired = idleMinPrior;            
                ji.ReadOnlyToNormal = true;
                // The file name is chosen only now, just before writing, so it reflects the folder
                // at the moment of saving.
                ji.SavePath = getAvailablePendingJobFilename();
                ji.DT_Job = dtRequired;
                ji.DT_Save = DateTime.Now;
                ji.JobPassword = this.passwordToUse;

                serializeJobInfoToDisk(ji);
                
                chkLstFiles.Items.Clear();
                enableOrDisableRemoveAllFilesButton();
            }
            catch (Exception ex)
            { 
                // The job was not saved: keep its files and the form for another try.
                clsStaticMethods.showMsg(this, ex.Message, "Error in btnSave_Click() of frmSched.cs instance 'sched'"); 
                return;
            } 

            this.chkLstFiles.Items.Clear();
            enableCheckboxes();
            enableOrDisableRemoveAllFilesButton();
            this.btnSave.Enabled = false;

            clsStaticMethods.showMsg(this, "Your job was saved successfully to the Application Data Directory", "Job Saved Successfully");
      
            // Signal that the job cache needs to be updated from the 'jobs' folder.
            using ( StreamWriter sw = new StreamWriter(specFldrAppData + "\\" + "jobCacheNeedsUpdating") )
            {}

            // Indicate that we're exiting the scheduler
            if ( File.Exists(this.specFldrAppData + "\\busyWithScheduler") )
                File.Delete(this.specFldrAppData + "\\busyWithScheduler");
       	    // The password file is deleted only after a successful save, and passwordToUse is
       	    // cleared, so neither survives the form.
       	    if ( File.Exists(this.specFldrAppData + "\\momentaryData.txt") ) // no longer needed
                File.Delete(this.specFldrAppData + "\\momentaryData.txt");
            this.passwordToUse = String.Empty;

            Close();
         }

        /// <summary>
        /// Shows the keyboard form modally and disposes it when it returns. This method reads no
        /// value back, and btnSave_Click later looks for momentaryData.txt itself.
        /// </summary>
        private void getPwFromVirtualKB()
        {
            frmVirtualKB f = new frmVirtualKB();

            f.ShowDialog();
            f.Activate();
            f.Dispose();
        }

        /// <summary>
        /// Writes the job with BinaryFormatter to ji.SavePath, locking the file against other
        /// access while writing. Any error is shown and then rethrown, so btnSave_Click stops
        /// before clearing the list.
        /// </summary>
        private void serializeJobInfoToDisk(clsJobInfo ji)
        {
            FileStream ofStream = new FileStream(ji.SavePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
            try
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Serialize(ofStream, ji);
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, "Exception in serializeJobInfoToDisk()"); throw; }
            finally
            {
                if ( ofStream != null )
                    ofStream.Close();
            }
        }

        /// <summary>
        /// Runs only on Close, not on Cancel's Hide. It deletes the tmp folder with everything in
        /// it, and the busy marker.
        /// </summary>
        private void frmSched_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ( Directory.Exists(this.specFldrAppData + "\\tmp") )
                Directory.Delete(this.specFldrAppData + "\\tmp", true);

            // Indicate that we're exiting the scheduler
            if ( File.Exists(this.specFldrAppData + "\\busyWithScheduler") )
                File.Delete(this.specFldrAppData + "\\busyWithScheduler");
        }

        /// <summary>
        /// In typed mode the picture is hidden, and this check also keeps a click from opening the
        /// keyboard.
        /// </summary>
        private void picKB_Click(object sender, EventArgs e)
        {
            if ( this.useVirtualKB )
                getPwFromVirtualKB();
        }
    }
}
