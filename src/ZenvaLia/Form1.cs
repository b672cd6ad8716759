/*
 * Encrypts or decrypts files with a Rijndael key and IV derived from a password, and picks the
 * direction from whether the output path carries the ".kpt" extension. Files come from
 * drag-and-drop, the Open dialog, or a scheduled job. Each route writes the paths to toProcess.txt
 * in the AppData folder, obtains a password, sets busy and starts batchWorker, whose DoWork reads
 * the list back and calls processFile for each file on a worker thread. Progress comes back
 * through ReportProgress and the shared sFileProg and sBatchProg strings. RunWorkerCompleted then
 * securely deletes the originals queued in securelyDeleteMsgs.txt, shows a summary that includes
 * opMsgs.txt, and for a job logs its completion and restores the preferences. Options live in menu
 * check marks saved line by line to prefs.txt, and a one-second timer polls a cache of serialized
 * pending jobs, with the marker files busyWithScheduler and jobCacheNeedsUpdating coordinating it
 * with the scheduler dialog.
 */
namespace ZenvaLia
{
    using Drarotra.Conversions.GetDurationDescription;
    using Drarotra.Conversions.GetFilesizeDescription;
    using Drarotra.FilesAndDirectories.ZipStorer;
    using Drarotra.FilesDirectories.GetFilesRecursively;
    using Microsoft.Win32;
    using Shell32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class Form1 : Form
    {
        // CONSTANTS
        public const string AppTitle = "ZenvaLia 0.16";
        /// <summary>
        /// This extension decides the whole direction of a run:
        /// buildFileOutFilepathFromOriginalFilepath adds or strips it,
        /// encryptOrDecryptAsAppropriate encrypts when the output path contains it, and archiving
        /// zips files matching the literal "*.kpt", so a change here must be matched in those
        /// places.
        /// </summary>
        public const string ExtensionOfEncryptedFile = ".kpt";

        // INSTANCE VARIABLES
        private CheckBox    chkRevealPw;
        /// <summary>
        /// Points at the textbox of the most recent password dialog; btnSavePw_Click reads and
        /// trims its text, and it is left referring to a disposed control once getPassword returns.
        /// </summary>
        private TextBox     txtPassword;
        /// <summary>
        /// Both scheduler-setting dialogs build a new form into this one field, and their Save
        /// handlers close it, so only the dialog currently shown is ever referenced.
        /// </summary>
        private Form        frmIdle;
        /// <summary>
        /// Built by getPassword, closed by the Save or Cancel button handler, and disposed by
        /// getPassword once ShowDialog returns.
        /// </summary>
        private Form        frmGetPassword;
        /// <summary>
        /// Shared by both scheduler-setting dialogs; each Save handler casts its Value to int and
        /// stores it in idleMinutes or minsBeforeJob.
        /// </summary>
        private NumericUpDown upDwnIdle;
        private DelegateOpenFile _openFileDelegate;

        /// <summary>
        /// Set on the worker thread just before the first file; ProgressChanged measures the
        /// elapsed label from it and RunWorkerCompleted measures the total run time from it.
        /// </summary>
        public DateTime start;
        /// <summary>
        /// Set when the worker finishes; the total time used for the speed and duration text is end
        /// minus start.
        /// </summary>
        public DateTime end;

        public Point lastFrmLoc;

        public int idleMinutes;
        public int minsBeforeJob;

        /// <summary>
        /// Root of every working file: toProcess.txt, prefs.txt, opMsgs.txt,
        /// securelyDeleteMsgs.txt, momentaryData.txt, deleteUponExit.txt, the output tree and the
        /// marker files. It is built once in the constructor by plain string concatenation.
        /// </summary>
        public string specFldrAppData;
        public string jobsFldr;
        /// <summary>
        /// A plain-text log; one line describing each finished job is appended when a job run
        /// completes.
        /// </summary>
        public string jobsFinished;
        /// <summary>
        /// Holds the pending job*.dat files; updateJobsCache, getNumOfJobsSavedToDisk and the
        /// delete menu all enumerate this folder.
        /// </summary>
        public string jobsPendingFldr;
        /// <summary>
        /// Path of the job file currently running; the completion handler deletes that file and
        /// clears this back to empty.
        /// </summary>
        public string jobToDeleteUponCompletion;
        /// <summary>
        /// Built in stages: runScheduledJob adds the job name, file count and start time, and
        /// RunWorkerCompleted appends the end time before writing it to finished.txt.
        /// </summary>
        public string jobCompleteMsg;

        /// <summary>
        /// Lower bound of the idle-minutes up/down control.
        /// </summary>
        public const int minIdleMinutes     = 1;
        /// <summary>
        /// Upper bound of the idle-minutes up/down control.
        /// </summary>
        public const int maxIdleMinutes     = 60;
        /// <summary>
        /// Sizes jobsCache and the missed-jobs array in updateJobsCache, and caps how many job
        /// files the scheduler menu lets exist; with 12 job files present, 12 &gt; 11 refuses a new
        /// one.
        /// </summary>
        public const int maxPendingJobs     = 12;
        /// <summary>
        /// Advanced on every timer tick and cycled through 1 to 60; a job lookup happens only when
        /// it is divisible by 15, so roughly every 15 seconds.
        /// </summary>
        public static int repeating60sec    = 0;

        /// <summary>
        /// Fixed-size cache filled from index 0 with future jobs only, then sorted by JobDateTime;
        /// the unused slots stay null and always sit after the filled ones, which
        /// getLatestDTjobInJobsCache relies on.
        /// </summary>
        private clsJobCache[] jobsCache;

        /// <summary>
        /// Set by the password dialog, by the virtual keyboard, or from a job file; every start
        /// path tests its length, and an empty value after the prompt means nothing is started.
        /// </summary>
        public string passWord;
        /// <summary>
        /// 8000 ms; runs shorter than this leave the average-speed line out of the summary.
        /// </summary>
        public double minMsToComputeAvrSpd;
        /// <summary>
        /// Used only to word the password prompt ("this file" or "these N files"); it counts paths
        /// before any existence check.
        /// </summary>
        public int filesDropped;
        /// <summary>
        /// Written by the worker thread during a run and zeroed again by the completion handler.
        /// </summary>
        public int totalFiles, alreadyProcessed;
        /// <summary>
        /// Composed on the worker thread inside Encrypt and Decrypt just before each file-progress
        /// report, and read on the UI thread by ProgressChanged for the title bar.
        /// </summary>
        public string sFileProg;
        /// <summary>
        /// Composed on the worker thread after each file and shown in the title next to sFileProg,
        /// as in "(2 of 3)".
        /// </summary>
        public string sBatchProg;
        /// <summary>
        /// Set by the Cancel button on the UI thread or by processFile when a file throws. DoWork
        /// polls it between files, Encrypt and Decrypt poll it between 4 KB blocks, and the
        /// completion handler resets it.
        /// </summary>
        public bool userCanceled;
        /// <summary>
        /// True from the moment a run starts until RunWorkerCompleted. While it is set, closing the
        /// form, dropping files, the Open menu and the scheduler are refused, and the timer does
        /// not look for jobs.
        /// </summary>
        public bool busy;
        /// <summary>
        /// Empty unless the user-selected output mode is in use; cleaning and the backup, archive
        /// and output paths build on it, and cleanAppropriateOutputDirectory tests its length.
        /// </summary>
        public string usrOutputDir;
        /// <summary>
        /// True only while a scheduled job runs. It forces backups and clears read-only attributes
        /// in processFile, selects the job_ archive name, suppresses the message boxes, and
        /// triggers job bookkeeping on completion.
        /// </summary>
        public bool executingJob;
        public bool loadingFilesList;

        // Constructor
        public Form1()
        {
            // Must run first, because setFormProperties and the batchWorker wiring below use
            // controls that it creates.
            InitializeComponent();
            setFormProperties();
            _openFileDelegate = new DelegateOpenFile(OpenFile);

            // The roaming per-user application data folder is the base for all of the program's
            // files.
            specFldrAppData    = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Later paths are built by appending strings that start with a backslash, so this root
            // must not end in one.
            specFldrAppData   += @"\Drarotra\ZenvaLia";
            jobsFldr           = specFldrAppData + @"\jobs";
            jobsFinished       = jobsFldr + @"\finished.txt";
            jobsPendingFldr    = jobsFldr + @"\pending";
            // Every slot starts null; updateJobsCache fills the slots when the form loads.
            jobsCache          = new clsJobCache[maxPendingJobs];
            jobToDeleteUponCompletion   = string.Empty;
            jobCompleteMsg              = string.Empty;

            // 8 seconds, expressed in milliseconds to match TimeSpan.TotalMilliseconds in the
            // completion handler.
            minMsToComputeAvrSpd = 8 * 1000;
            filesDropped = 0;
            repeating60sec = 0;
            userCanceled = false;
            loadingFilesList = false;
            passWord = string.Empty;
            usrOutputDir = string.Empty;

            // DoWork runs on a thread-pool thread and must not touch controls; ProgressChanged and
            // RunWorkerCompleted are raised on the UI thread, which is why all control updates
            // happen there.
            batchWorker.DoWork              += new DoWorkEventHandler(batchWorker_DoWork);
            batchWorker.ProgressChanged     += new ProgressChangedEventHandler(batchWorker_ProgressChanged);
            batchWorker.RunWorkerCompleted  += new RunWorkerCompletedEventHandler(batchWorker_RunWorkerCompleted);
            // ReportProgress throws InvalidOperationException unless this is true, and Encrypt,
            // Decrypt and DoWork all call ReportProgress.
            batchWorker.WorkerReportsProgress       = true;
            // Cancellation in this form actually flows through the userCanceled field that the
            // worker polls, not through CancelAsync.
            batchWorker.WorkerSupportsCancellation  = true;

            // Replaces the designer's placeholder tray-icon tooltip with the application title.
            notifyIcon1.Text    = Form1.AppTitle;
        }

        /// <summary>
        /// Matches the signature of OpenFile, a method that takes a single path.
        /// </summary>
        private delegate void DelegateOpenFile(string s);

        /// <summary>
        /// Appends without a line break; callers end each message with two spaces, and the
        /// completion handler joins the lines of the file into one paragraph of the summary. DoWork
        /// deletes the file at the start of each run.
        /// </summary>
        public void appendToOpMsgsFile(string toAppend)
        {
            using (StreamWriter sw = File.AppendText(specFldrAppData + @"\opMsgs.txt"))
            {
                sw.Write(toAppend);
            }
        }

        /// <summary>
        /// Writes one path per line; RunWorkerCompleted reads the file back line by line and
        /// securely deletes each path, and only when the run was not canceled.
        /// </summary>
        public void appendToSecurelyDeleteMsgs(string toAppend)
        {
            using (StreamWriter sw = File.AppendText(specFldrAppData + @"\securelyDeleteMsgs.txt"))
            {
                sw.WriteLine(toAppend);
            }
        }

        /// <summary>
        /// Zips every ".kpt" file in the folder that holds the given output file into a new archive
        /// named after the current time, under an "archived" folder chosen by the output mode.
        /// fileNum is not used.
        /// </summary>
        private void archiveEncryptedFiles(string pathOfLastFileEncrypted, int fileNum)
        {
            // Get the directory in which the encrypted file is located.
            string encFileDir = Path.GetDirectoryName(pathOfLastFileEncrypted);

            string fld;
            // In user-selected mode the archive goes under usrOutputDir\output\archived, in
            // AppData mode under the program folder's output\archived, and otherwise beside the
            // source tree.
            if (this.userSelectedDirectoryToolStripMenuItem.Checked)    fld = this.usrOutputDir + @"\output\archived";
            else if (this.collectOutputInSingleDirectoryToolStripMenuItem.Checked)  fld = specFldrAppData + @"\output\archived";
            else
            {
                // Output subdirectory is in same directory as file on which we've performed our operation.
                int ixChoppoff = pathOfLastFileEncrypted.IndexOf(@"\output");
                // In same-directory mode the output path looks like
                // C:\Docs\output\encrypted\a.txt.kpt, so cutting at "\output" gives C:\Docs and
                // the archive folder becomes C:\Docs\output\archived. IndexOf finds the first
                // "\output" anywhere in the path.
                fld = pathOfLastFileEncrypted.Substring(0, ixChoppoff) + @"\output\archived";
            }

            // If the archive folder doesn't exist, create it.
            if (!System.IO.Directory.Exists(fld)) System.IO.Directory.CreateDirectory(fld);

            // Create a reference to the directory that contains the recently encrypted file.
            DirectoryInfo fldr = new DirectoryInfo(encFileDir);

            // Get all encrypted files in that directory.
            FileInfo[] filesAsArray = fldr.GetFiles("*.kpt");

            // Get current date and rep each symobl with an underscore.
            string curDate = DateTime.Now.ToString();
            // DateTime.Now.ToString() follows the current culture; spaces, colons and slashes are
            // replaced because colons and slashes cannot appear in a file name, and any other
            // separator the culture uses is kept.
            curDate = curDate.Replace(' ', '_');
            curDate = curDate.Replace(':', '_');
            curDate = curDate.Replace('/', '_');

            // If we're running a job, create a 'zip' file specific to that job (i.e., with different filename that indicates that this zip ...
            // ...file contains results of a scheduled batch-job).
            clsZipStorer zip;
            // Job runs get a "job_" prefix and an archive comment, so their archives can be told
            // apart from interactive ones in the same folder.
            if (executingJob)   zip = clsZipStorer.Create(fld + @"\job_" + curDate + ".zip", "file from ZenvaLia batchjob");

            // Otherwise, it's an ordinary file or batch operation.
            else    zip = clsZipStorer.Create(fld + @"\" + curDate + ".zip", "");

            // Traverse through the directory containing the recently encrypted file,
            // adding all encrypted files in that directory to the zip.
            foreach (FileInfo file in filesAsArray)
            {
                // Each entry is stored under its bare file name with Deflate compression, so the
                // archive is flat.
                zip.AddFile(clsZipStorer.Compression.Deflate, file.FullName, Path.GetFileName(file.FullName), "");
            }

            // Close the zip file.
            zip.Close();
        }

        /// <summary>
        /// Called by processFile after every file but acts only once, on the last file of the run,
        /// and only when the zip option is checked.
        /// </summary>
        private void archiveEncryptedFilesIfAppropriate(string fileOut, int fileNum, int totalNumFiles)
        {
            // Conditionally zip-archive encrypted file(s).
            // This method, if it is to call archiveEncryptedFiles(), is designed to call that method once, and only once, for each directory that needs a zip file with all its encrypted files.
            // A directory will have only ONE zip file created, and that zip file will contain all encrypted ".kpt" files in that directory.
            // Thus, the condition that the current fileNum equals total num files needs to apply to the call to archiveEncryptedFiles().
            // In other words, as the final file is being processed, a call to archiveEncryptedFiles() needs to be made in order to zip up all encrypted '.kpt' files that are in the same directory as that final kpt file.
            // If, per the following if statement, we detect that our current file is getting processed and it is the final file to be processed,
            // ...we can detect which directory is holding this final kpt file, and we can gather all kpt files in that same directory and zip-archive them.

            if (zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked)
            {
                // fileNum is 1-based (DoWork passes alreadyProcessed + 1), so this matches only
                // the final file; only the folder holding that file's output is archived.
                if (fileNum == totalNumFiles)   // This detects that our current file is the last file being processed. So where's this file?  Go to that folder and archive the encrypted files only.
                {
                    this.archiveEncryptedFiles(fileOut, fileNum);
                }
            }
        }

        private void autorescheduleMissedJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!autorescheduleMissedJobsToolStripMenuItem.Checked)     autorescheduleMissedJobsToolStripMenuItem.Checked = true;
            else                                                        autorescheduleMissedJobsToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Keeps backups and deletion of originals mutually exclusive: turning backups on clears
        /// the delete option, while turning them off leaves the delete option as it is.
        /// </summary>
        private void backupUnencryptedFilesBeforeEncryptingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked)
            {
                backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = true;
                deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked     = false;
            }
            else backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Runs on the worker thread. It clears the per-run scratch files (the virtual-keyboard
        /// password file, which getPwFromVirtualKB has already read into passWord, plus opMsgs.txt
        /// and securelyDeleteMsgs.txt), then processes the listed files one at a time and reports
        /// batch progress after each.
        /// </summary>
        private void batchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Delete the momentaryData.txt file, if it exists.
            if (System.IO.File.Exists(this.specFldrAppData + @"\momentaryData.txt"))    File.Delete(this.specFldrAppData + @"\momentaryData.txt");

            // Delete the opMsgs.txt file, if it exists.
            // This file contains messages informing user of files that were processed differently rather than full-file-encrypted or full-file-decrypted.
            if (System.IO.File.Exists(this.specFldrAppData + @"\opMsgs.txt"))    File.Delete(this.specFldrAppData + @"\opMsgs.txt");

            // Delete the securelyDeleteMsgs.txt file.
            // This file lists the original files that need to be securely deleted after the batch completes.
            if (System.IO.File.Exists(this.specFldrAppData + @"\securelyDeleteMsgs.txt"))    File.Delete(this.specFldrAppData + @"\securelyDeleteMsgs.txt");


            // Get the list of files-to-be-processed from the toProcess.txt file.
            loadingFilesList = true;
            // getFilesToBeProcessed drops lines that are not existing files, so totalFiles can be
            // smaller than the number of paths that were dropped.
            List<string> filesList = this.getFilesToBeProcessed();
            loadingFilesList = false;

            // Initialize this<-->form variable to zero; it will be incremented, with each iteration of the loop, below, that processes a file.
            alreadyProcessed = 0;
            // With an empty list the loop never runs and e.Result stays null; the completion
            // handler then throws NullReferenceException on e.Result.ToString() and reports it
            // with its "empty directory" message.
            totalFiles = filesList.Count;
            // long, because a batch of several large files can exceed int's range of about 2 GB.
            long totalBytesProcessed = 0;

            // Process each file.
            start = System.DateTime.Now;

            foreach (string file in filesList)
            {
                // Checked only between files; a cancel during a file is noticed inside Encrypt or
                // Decrypt first, and setting e.Cancel here makes RunWorkerCompleted see
                // e.Cancelled.
                if (userCanceled)
                {
                    e.Cancel = true;
                    break;
                }
                // The size is read before processing, because Decrypt may delete its input once it
                // finishes.
                totalBytesProcessed += new FileInfo(file).Length;
                // File numbers are 1-based so that archiveEncryptedFilesIfAppropriate can compare
                // them with totalFiles.
                processFile(file, alreadyProcessed + 1, totalFiles);
                debugWriteLineMulti(2);
                alreadyProcessed++;
                // The result is packed as "count|bytes", e.g. "3|1048576", and overwritten after
                // every file, so it always describes the files completed so far; the completion
                // handler splits it on '|'.
                e.Result = alreadyProcessed.ToString() + @"|";
                e.Result = e.Result + totalBytesProcessed.ToString();
                // After 2 of 3 files this gives 2 × 33.33 = 66.67, which Convert.ToInt32 rounds to
                // 67; after the last file it gives 100.
                int percentDone = Convert.ToInt32(alreadyProcessed * (100d / totalFiles));
                if (alreadyProcessed + 1 > totalFiles) alreadyProcessed = 0;

                // Shows the number of the next file, so after the first of three files the title
                // reads "(2 of 3)".
                this.sBatchProg = "(" + (alreadyProcessed + 1).ToString() + @" of " + totalFiles.ToString() + @")";
                // The "batch" state routes the percentage to progBatch in ProgressChanged.
                batchWorker.ReportProgress(percentDone, "batch");
            }
        }

        /// <summary>
        /// Runs on the UI thread. The user state is "file", "fileOnlyOne" or "batch", and
        /// Contains("file") matches both file states.
        /// </summary>
        private void batchWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // When only one file is processed, the batch bar follows the file bar.
            if (e.UserState.ToString().Contains(@"file"))
            {
                progFile.Value = e.ProgressPercentage;
                // With a single file the batch bar has nothing of its own to show, so it mirrors
                // the file bar.
                if (e.UserState.ToString().Contains(@"fileOnlyOne")) progBatch.Value = progFile.Value;
            }
            else progBatch.Value = e.ProgressPercentage;
            // The title bar carries the per-file text set in Encrypt or Decrypt and the batch
            // position set in DoWork.
            this.Text = this.sFileProg + @"  " + sBatchProg;

            // The wait cursor set when the run started is cleared by the first progress report.
            if (this.Cursor == Cursors.WaitCursor) this.Cursor = Cursors.Default;

            TimeSpan elapsedTime = System.DateTime.Now.Subtract(start);
            // Round-trips through seconds to obtain a TimeSpan string in the form
            // hh:mm:ss.fffffff.
            string elapsedTimeString = TimeSpan.FromSeconds(elapsedTime.TotalSeconds).ToString();
            // Cutting the last four characters leaves three fractional digits, so
            // "00:01:05.1230000" becomes "00:01:05.123".
            elapsedTimeString = elapsedTimeString.Substring(0, elapsedTimeString.Length - 4);
            lblElapsed.Text = @"Elapsed: " + elapsedTimeString;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. Either the cancel branch or the success
        /// branch runs (secure deletes and the summary belong to the success branch), then the form
        /// is reset, the output folder may be opened, job bookkeeping is done, and the timer is
        /// re-enabled.
        /// </summary>
        private void batchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // At start of method...

            busy = false;
            // The Cancel button and the elapsed label exist only for the duration of a run.
            btnCancel.Enabled = false;
            lblElapsed.Visible = false;

            // Note the end time of the operation.
            end = System.DateTime.Now;
            // Covers everything from the moment DoWork began, including the reading of the file
            // list.
            TimeSpan total = end.Subtract(start);

            // Reset progress bars and label.
            this.totalFiles = 0;
            this.alreadyProcessed = 0;
            // Cleared so that the next prompt counts its own files.
            this.filesDropped = 0;

            this.Text = Form1.AppTitle;

            // Dropped so the message boxes below are not hidden behind the topmost form; it is set
            // back further down.
            this.TopMost = false;
            string opcompleted = string.Empty;

            // Handle "cancel" scenario.
            if (e.Cancelled || userCanceled)
            {
                // This branch runs when DoWork set e.Cancel or userCanceled was set during the
                // last file. Secure deletes are skipped, so the originals listed in
                // securelyDeleteMsgs.txt stay, and only interactive runs are told about the
                // cancel.
                if (!executingJob)
                {
                    opcompleted = @"The file or batch operation was canceled.";
                    MessageBox.Show(opcompleted, @"Operation was Canceled");
                }
            } else
            {
                // Process files that needed to be deleted in a secure manner.
                if (File.Exists(specFldrAppData + @"\securelyDeleteMsgs.txt"))
                {
                    // Deletion is deferred to here, after every file was encrypted, so an original
                    // is wiped only once its encrypted copy exists; each line of the file is one
                    // path.
                    using (StreamReader sr = new StreamReader(specFldrAppData + @"\securelyDeleteMsgs.txt"))
                    {
                        while (!sr.EndOfStream)
                        {
                            string origFile = sr.ReadLine();
                            deleteOriginalFileAfterSuccessfulEncryption(origFile);
                        }
                    }
                }


                // Handle success scenario if user did not cancel the processing.
                try
                {
                    // Result is returned as a single string, both the numFilesProcessed|bytesProcessed.
                    string[] resultParts = e.Result.ToString().Split('|');
                    // The part before the '|' is the number of completed files.
                    Int32 filesProcessed = Convert.ToInt32(resultParts[0]);
                    // Parsed as long, then widened to double for the speed arithmetic.
                    double bytesProcessed = Convert.ToInt64(resultParts[1]);

                    // Calculate elapsed time, speed, etc.
                    double msRequired = total.TotalMilliseconds;
                    // Megabytes per second: 104857600 bytes in 10000 ms gives 10485.76 bytes/ms, ×
                    // 1000 = 10485760 bytes/s, ÷ 1048576 = 10.000.
                    double iSpd = (bytesProcessed / msRequired) * 1000 / 1048576;

                    opcompleted = @"Files processed: " + filesProcessed.ToString() + @", totaling ";
                    opcompleted += clsGetFilesizeDescription.getFilesizeDesc(bytesProcessed);
                    opcompleted += Environment.NewLine + Environment.NewLine;
                    opcompleted += @"Processing time for " + resultParts[0] + @" file(s): ";
                    opcompleted += clsGetDurationDesc.getDurationDesc(msRequired);

                    opcompleted += Environment.NewLine + Environment.NewLine;
                    // Runs shorter than minMsToComputeAvrSpd leave out the speed line.
                    if (msRequired >= this.minMsToComputeAvrSpd)
                    {
                        opcompleted += @"Average processing speed: " + iSpd.ToString(@"N3") + @" Mb/second";
                    }

                    // Append any messages about files that could not be processed normally.
                    if (File.Exists(specFldrAppData + @"\opMsgs.txt"))
                    {
                        opcompleted += Environment.NewLine + Environment.NewLine;
                        using (StreamReader sr = new StreamReader(specFldrAppData + @"\opMsgs.txt"))
                        {
                            while (!sr.EndOfStream)
                            {
                                // ReadLine strips the line breaks, so the messages, each ending in
                                // two spaces, run together as one paragraph.
                                opcompleted += sr.ReadLine();
                            }
                        }
                    }

                    // Scheduled jobs finish silently; their result goes to finished.txt instead.
                    if (!executingJob)  MessageBox.Show(opcompleted, @"Batch Processing Completed");
                    // Resumes the job timer that was stopped when the run began.
                    tmrSched.Enabled = true;
                }
                catch (Exception ex)
                {
                    // A null reference here usually comes from e.Result being null after an empty
                    // list. The running job's file is deleted so that it is not launched again,
                    // and executingJob is cleared first, so the job bookkeeping further down is
                    // skipped.
                    if (ex.Message.Contains(@"Object reference not set to an instance"))
                    {
                        string msg = @"Oops!  Did you by chance try to process an empty directory, or ";
                        msg += @"might the directory's name have been changed?";
                        executingJob = false;
                        if (File.Exists(this.jobToDeleteUponCompletion))     File.Delete(this.jobToDeleteUponCompletion);
                        // Rebuilds the cache so that the deleted job file no longer appears in it.
                        updateJobsCache();

                        this.Cursor = Cursors.Default;
                        MessageBox.Show(msg, @"Exception in batchWorker_RunWorkerCompleted()");
                    } else MessageBox.Show(ex.Message, @"Exception in batchWorker_RunWorkerCompleted()");
                    busy = false;
                    tmrSched.Enabled = true;
                    if (executingJob)   this.executingJob = false;
                }
            }
            // At end of method...

            this.TopMost = true;
            // The bars are reset for the next run whatever the outcome was.
            progFile.Value = 0;
            progBatch.Value = 0;
            // Cleared so that the next run does not stop at its first block.
            this.userCanceled = false;
            this.Focus();

            // Conditionally, launch explorer.exe and go to user-selected output directory (or to the output directory in App Data, in which this program stores the files).
            if (this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked)
            {
                // Opens the output root, not its encrypted or decrypted subfolder; in
                // same-directory mode the menu handlers uncheck and disable this option.
                string fld;
                if (this.userSelectedDirectoryToolStripMenuItem.Checked) fld = this.usrOutputDir + @"\output";
                else                                                     fld = this.specFldrAppData + @"\output";
                // The path is quoted so that a folder name with spaces reaches Explorer as one
                // argument.
                Process.Start(@"explorer.exe", "\"" + fld + "\"");
            }

            // If a scheduled job just ran, record its completion, remove its job file and restore the user's preferences.
            if (this.executingJob)
            {
                // Completes the message that runScheduledJob began with the job name, file count
                // and start time.
                jobCompleteMsg += @" and completed on " + DateTime.Now.ToShortDateString() + @" at ";
                jobCompleteMsg += DateTime.Now.ToLongTimeString();
                using (StreamWriter sw = File.AppendText(jobsFinished))
                {
                    sw.WriteLine(jobCompleteMsg);
                }
                // The job file is removed once it has run, and updateJobsCache rebuilds the cache
                // from what is left in the pending folder.
                File.Delete(jobToDeleteUponCompletion);
                jobToDeleteUponCompletion = string.Empty;
                updateJobsCache();
                // Reloads prefs.txt, which runScheduledJob saved before it forced the job options,
                // so the user's own settings come back.
                this.checkUserPreferences();
            }

            // At end of method...
            this.executingJob = false;
            this.busy = false;
            // Every path through this method ends with the job timer running again.
            this.tmrSched.Enabled = true;
        }

        private void btnBeforeJobSave_Click(object sender, EventArgs e)
        {
            minsBeforeJob = (int)this.upDwnIdle.Value;
            frmIdle.Close();
            // Rewrites the whole preferences file with the current state of every option.
            this.saveUserPrefsToFile();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            string msg = @"There is a file or batch operation in progress.  Cancel anyway?";
            // Answering No leaves the run untouched.
            DialogResult result = MessageBox.Show(msg, @"Cancel?", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // busy stays set until the worker has stopped (batchWorker_RunWorkerCompleted).
                userCanceled = true;
            }
        }

        private void btnIdleMinSave_Click(object sender, EventArgs e)
        {
            idleMinutes = (int)this.upDwnIdle.Value;
            frmIdle.Close();
            this.saveUserPrefsToFile();
        }

        private void btnSavePw_Click(object sender, EventArgs e)
        {
            // Only the raw length is checked; saveUserSuppliedPassword trims the text, so a
            // password made only of spaces becomes empty and the caller then starts nothing.
            if (txtPassword.Text.Length < 1)
            {
                string msg;
                msg = @"Your password must be at least 1 character in length (although that isn't a very ";
                msg += @"good password.  It is recommended that you create a password as close as possible to ";
                msg += @"twelve characters in length).";
                // The dialog stays open so the user can type again.
                clsStaticMethods.showMsg(this.frmGetPassword, msg, @"Zero-length password is invalid");
                return;
            }

            // Save user-supplied password within '*.passWord' variable of *this* instance.
            this.saveUserSuppliedPassword();
        }

        /// <summary>
        /// Maps an input path to its output name: C:\d\a.txt becomes C:\d\a.txt.kpt (encrypt) and
        /// C:\d\a.txt.kpt becomes C:\d\a.txt (decrypt).
        /// setFileOutPathPerUserSelectedOutputDirectory later moves the name into an output folder.
        /// </summary>
        private string buildFileOutFilepathFromOriginalFilepath(string origFilepath)
        {
            string fileout = origFilepath;

            // Re-build the path with its whole extension, however long (e.g. '.docx').
            if (Path.GetExtension(origFilepath).Length > 4)
            {
                // For extensions longer than four characters, such as ".docx", the path is rebuilt
                // from its directory, base name and extension.
                string doubleExt = Path.GetExtension(origFilepath);
                fileout = Path.GetDirectoryName(origFilepath) + @"\" + Path.GetFileNameWithoutExtension(origFilepath);
                fileout += doubleExt;
            }


            // A plain string comparison, so it is case-sensitive: "a.KPT" is not recognized as
            // encrypted and gets ".kpt" added to it.
            if (Path.GetExtension(fileout) == Form1.ExtensionOfEncryptedFile)
            {
                // If filout is encrypted, we strip off '.kpt', creating a decryption output file.
                fileout = fileout.Substring(0, fileout.Length - Form1.ExtensionOfEncryptedFile.Length);
            }
            else
            {
                // ... otherwise, add '.kpt' as an extension, designating an encrypted output.
                fileout = fileout + Form1.ExtensionOfEncryptedFile;
            }

            // We now know where the program will output the file (encrypted or decrypted).
            return fileout;
        }

        /// <summary>
        /// Reads prefs.txt by position: sixteen lines in exactly the order saveUserPrefsToFile
        /// writes them. Each line is read only if the file has not ended, so a shorter file leaves
        /// the remaining options as Form1_Load's defaults set them; any reordering must be done in
        /// both methods.
        /// </summary>
        private void checkUserPreferences()
        {
            // If the preferences file exists, analyze it and set the form's properties accordingly.
            string fileUserPreferences = specFldrAppData + @"\prefs.txt";
            if (System.IO.File.Exists(fileUserPreferences))
            {
                using (StreamReader sr = new StreamReader(fileUserPreferences))
                {
                    string line;

                    // Where to save output: line 1.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Only these three exact strings change the output mode; any other text
                        // leaves it as it was.
                        if (line == @"output in original directories")
                        {
                            this.sameDirectoryAsInputFileToolStripMenuItem.Checked              = true;
                            this.collectOutputInSingleDirectoryToolStripMenuItem.Checked        = false;
                            this.userSelectedDirectoryToolStripMenuItem.Checked                 = false;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = false;
                        }
                        if (line == @"output in user-selected directory")
                        {
                            this.userSelectedDirectoryToolStripMenuItem.Checked                 = true;
                            this.sameDirectoryAsInputFileToolStripMenuItem.Checked              = false;
                            this.collectOutputInSingleDirectoryToolStripMenuItem.Checked        = false;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                        }
                        if (line == @"output in App Data output directory")
                        {
                            this.collectOutputInSingleDirectoryToolStripMenuItem.Checked        = true;
                            this.sameDirectoryAsInputFileToolStripMenuItem.Checked              = false;
                            this.userSelectedDirectoryToolStripMenuItem.Checked                 = false;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
                            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                        }
                    }

                    // Whether to clean output directory umon startup: line 2.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Only the exact "clean" line checks the option; any other text clears it.
                        if (line == @"clean output from App Data (or user-selected) directory upon Startup") this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked = true;
                        else                                                this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked = false;
                    }

                    // User-selected output directory: line 3.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (!line.Contains(specFldrAppData))
                        {
                            if (this.userSelectedDirectoryToolStripMenuItem.Checked)
                            {
                                this.usrOutputDir = line;
                                // If the saved folder no longer exists, the output falls back to
                                // same-directory mode, which has no single folder to open, so that
                                // option is cleared and disabled.
                                if (!Directory.Exists(usrOutputDir))
                                {
                                    sameDirectoryAsInputFileToolStripMenuItem.Checked       = true;
                                    userSelectedDirectoryToolStripMenuItem.Checked          = false;
                                    collectOutputInSingleDirectoryToolStripMenuItem.Checked = false;
                                    usrOutputDir                                            = string.Empty;
                                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = false;
                                }
                            }
                            else this.usrOutputDir = string.Empty;
                        }
                    }

                    // Whether to go to output directory after file operation: line 4.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Enables and checks the option; any other text only unchecks it.
                        if (line == @"open output directory after file operation")
                        {
                            openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled   = true;
                            openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked   = true; 
                        }
                        else                                                openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked = false;
                    }

                    // Whether to backup original files before encrypting them: line 5.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == @"backup unencrypted files prior to encryption") backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = true;
                        else                                            backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = false;
                    }

                    // Whether to delete original files after encrypting them (secure deletion): line 6.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == @"delete original files after encryption") deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked = true;
                        else                                            deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked = false;
                    }

                    // Whether to zip-archive encrypted files after encrypting them: line 7.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == @"zip-archive encrypted files after encryption") this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked = true;
                        else                                                    this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked = false;
                    }

                    // Whether to preserve the form's location across runs: line 8.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Sets the option only when present; otherwise it keeps its default value.
                        if (line == "preserve form position") this.preserveFormLocationAcrossRunsToolStripMenuItem.Checked = true;
                    }

                    // Form's location: line 9.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Expects "X,Y"; non-numeric text makes Convert.ToInt32 throw, and the
                        // exception leaves this method. The point is parsed even when it is not
                        // going to be used.
                        string[] formLoc = line.Split(',');
                        int lastFormLocX = Convert.ToInt32(formLoc[0]);
                        int lastFormLocY = Convert.ToInt32(formLoc[1]);
                        if (this.preserveFormLocationAcrossRunsToolStripMenuItem.Checked)
                        {
                            this.lastFrmLoc = new Point(lastFormLocX, lastFormLocY);
                        }
                    }

                    // Whether to start the program whenever Windows starts: line 10.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == @"start program when Windows starts") this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked = true;
                        else this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked = false;
                        // Rewrites the current-user Run value at every start, so it follows the
                        // executable if that has moved.
                        if (this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked)
                            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true)) run.SetValue(@"ZenvaLia", Application.ExecutablePath);
                    }

                    // Whether to start the program minimized to the taskbar tray: line 11.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == "start program minimized to taskbar tray")
                        {
                            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked = true;
                            // Minimizing and hiding leaves only the tray icon; notifyIcon1_Click
                            // or the Restore menu brings the form back.
                            this.WindowState = FormWindowState.Minimized;
                            this.Hide();
                        }
                        else
                        {
                            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked = false;
                            if (this.preserveFormLocationAcrossRunsToolStripMenuItem.Checked)
                            {
                                // Manual placement is needed for the Location assigned next to
                                // take effect.
                                this.StartPosition = FormStartPosition.Manual;
                                this.Location = this.lastFrmLoc;
                                this.Visible = true;
                            } else
                            {
                                // Without a preserved location the form is centered on screen.
                                this.StartPosition = FormStartPosition.CenterScreen;
                                this.WindowState = FormWindowState.Normal;
                            }
                        }
                    }

                    // Whether to delete the encrypted files after decrypting: line 12.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == @"delete encrypted files after decryption") this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked = true;
                        else                                                    this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked = false;
                    }

                    // Idle minutes for scheduler: line 13.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // The line is "key=value", e.g. "Default idle minutes=5" gives 5; the
                        // value must fit a short for Convert.ToInt16.
                        string[] keyAndValue = line.Split('=');
                        this.idleMinutes = Convert.ToInt16(keyAndValue[1]);
                    }

                    // Minutes before job: line 14.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        string[] keyAndValue = line.Split('=');
                        // Same "key=value" layout, e.g. "Default mins before job launch=30".
                        this.minsBeforeJob = Convert.ToInt32(keyAndValue[1]);
                    }

                    // Whether to auto-reschedule saved jobs that missed their relaunch window: line 15.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Matched exactly, including the wording "rescheduled" that
                        // saveUserPrefsToFile writes.
                        if (line == @"Automatically rescheduled jobs that missed their launch window") this.autorescheduleMissedJobsToolStripMenuItem.Checked = true;
                        else this.autorescheduleMissedJobsToolStripMenuItem.Checked = false;
                    }

                    // Whether to use virtual keyboard: line 16.
                    if (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // Any text other than this exact phrase selects the normal textbox.
                        if (line == @"Use virtual keyboard for password entry") this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked = true;
                        else this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked = false;
                    }
                }
            }
            else
            {
                // Preferences file didn't exist, so ensure the reasonable fields are enabled initially.
                this.setOptionsToDefaults();
            }
        }

        private void chkRevealPw_CheckedChanged(object sender, EventArgs e)
        {
            // '\0' means no masking character, so the typed text shows.
            if (chkRevealPw.Checked) txtPassword.PasswordChar = '\0';
            else txtPassword.PasswordChar = '*';
        }

        /// <summary>
        /// Deletes every file under the given folder except ".bak" backups and ".zip" archives, and
        /// leaves the folders themselves. The catch sits outside the loop, so the first file that
        /// cannot be deleted ends the sweep.
        /// </summary>
        private void cleanAppDataOutputSubdirs(string path)
        {
            List<string> filesRecursively;
            filesRecursively = clsGetFilesRecursively.GetFilesRecursively(path);
            try
            {
                // Don't delete backups or zip archives.
                foreach (string file in filesRecursively)
                {
                    if (!file.EndsWith(@".bak") && !file.EndsWith(@".zip")) File.Delete(file);
                }
                
            } catch(Exception)
            {
                // Not gonna sweat it.
            }
        }

        private void cleanAppropriateOutputDirectory()
        {
            // Clean up userSelectedDirectory\output or App Data\output to remove old files that aren't relevant to current operations.
            if (this.usrOutputDir.Length > 0)
            {
                // In user-selected mode only usrOutputDir\output is cleaned.
                if (Directory.Exists(this.usrOutputDir + @"\output")) this.cleanAppDataOutputSubdirs(this.usrOutputDir + @"\output");
            }
            else
            {
                // Otherwise the AppData output folder is cleaned; output scattered next to the
                // source files in same-directory mode is never touched.
                if (Directory.Exists(this.specFldrAppData + @"\output\"))   this.cleanAppDataOutputSubdirs(this.specFldrAppData + @"\output\");
            }
        }

        private void cleanOutputDirectoryOnStartUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked)
            {
                cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked = true;
                // Checking the option cleans immediately as well as at every startup.
                cleanAppropriateOutputDirectory();
            }
            else cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked = false;
        }

        private void closeZenvaLiaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which may still cancel the close when a run is busy.
            this.TopMost = false;
            Close();
        }

        private void collectOutputInSingleDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Build the output directories.
            string encDir   = @"\output\encrypted";
            string decrDir  = @"\output\decrypted";

            // Turning AppData output on unchecks the other two modes, forgets usrOutputDir and
            // creates the encrypted and decrypted subfolders up front.
            if (!collectOutputInSingleDirectoryToolStripMenuItem.Checked)
            {
                collectOutputInSingleDirectoryToolStripMenuItem.Checked = true;
                if (cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked)
                {
                    cleanAppropriateOutputDirectory();
                }

                this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
                userSelectedDirectoryToolStripMenuItem.Checked      = false;
                usrOutputDir                                        = string.Empty;
                sameDirectoryAsInputFileToolStripMenuItem.Checked   = false;

                if (!Directory.Exists(specFldrAppData + encDir))    Directory.CreateDirectory(specFldrAppData + encDir);
                if (!Directory.Exists(specFldrAppData + decrDir))   Directory.CreateDirectory(specFldrAppData + decrDir);
            }
            else
            {
                // Turning it off falls back to the user-selected folder when one is set and still
                // exists, or else to same-directory mode.
                collectOutputInSingleDirectoryToolStripMenuItem.Checked = false;

                if (usrOutputDir != string.Empty)
                {
                    if (Directory.Exists(usrOutputDir))
                    {
                        userSelectedDirectoryToolStripMenuItem.Checked      = true;
                        sameDirectoryAsInputFileToolStripMenuItem.Checked   = false;
                        this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
                        return;
                    }
                }
                else
                {
                    userSelectedDirectoryToolStripMenuItem.Checked      = false;
                    sameDirectoryAsInputFileToolStripMenuItem.Checked   = true;
                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = false;
                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                }
            }
        }

        private void createBackupIfNeeded(string origFile)
        {
            // IF file in process is a decrypted (normal) file AND if the user has chosen the backup option, create a backup of the file.
            if (!origFile.Contains(Form1.ExtensionOfEncryptedFile) && backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked)
            {
                createBackupOfOrigFileInAppropriateBackupSubdirectory(origFile);
            }
        }

        /// <summary>
        /// Writes "&lt;name&gt;.bak" for the file beside it or in output\backups under the active
        /// root, replacing an older backup; e.g. C:\d\a.txt gives C:\d\a.txt.bak in same-directory
        /// mode. Each mode is tested separately, and any error is swallowed so that a failed backup
        /// never stops the encryption.
        /// </summary>
        private void createBackupOfOrigFileInAppropriateBackupSubdirectory(string origFile)
        {
            string pathBackup;
            try
            {
                if (sameDirectoryAsInputFileToolStripMenuItem.Checked)
                {
                    pathBackup = origFile + @".bak";
                    if (File.Exists(pathBackup)) File.Delete(pathBackup);
                    File.Copy(origFile, pathBackup);
                }

                if (collectOutputInSingleDirectoryToolStripMenuItem.Checked)
                {
                    // In AppData mode every backup shares one folder, so same-named files from
                    // different folders overwrite each other's ".bak".
                    pathBackup = specFldrAppData + @"\output\backups\" + Path.GetFileName(origFile) + @".bak";
                    if (!Directory.Exists(specFldrAppData + @"\output\backups\")) Directory.CreateDirectory(specFldrAppData + @"\output\backups\");
                    if (File.Exists(pathBackup)) File.Delete(pathBackup);
                    File.Copy(origFile, pathBackup);
                }

                if (userSelectedDirectoryToolStripMenuItem.Checked)
                {
                    pathBackup = usrOutputDir + @"\output\backups\" + Path.GetFileName(origFile) + @".bak";
                    if (!Directory.Exists(usrOutputDir + @"\output\backups\"))  Directory.CreateDirectory(usrOutputDir + @"\output\backups\");
                    if (File.Exists(pathBackup)) File.Delete(pathBackup);
                    File.Copy(origFile, pathBackup);
                }
            }
            catch (Exception)
            {
                // Don't sweat anything here.
            }
        }

        /// <summary>
        /// Runs at load after preferences are read: it removes any crashed.txt marker, ensures the
        /// output and job folders and the finished log exist, and cleans the output when the user
        /// asked for that.
        /// </summary>
        private void createDelFilesFoldersAtStartup()
        {
            // Delete any crashed.txt file that exists.
            if (File.Exists(specFldrAppData + @"\crashed.txt")) File.Delete(specFldrAppData + @"\crashed.txt");

            // Create an output subdirectory for this program.
            if (!Directory.Exists(specFldrAppData + @"\output")) Directory.CreateDirectory(specFldrAppData + @"\output");

            // Job-related folders/files.
            if(!Directory.Exists(jobsFldr))         Directory.CreateDirectory(jobsFldr);
            if(!Directory.Exists(jobsPendingFldr))  Directory.CreateDirectory(jobsPendingFldr);
            // File.Create returns an open stream, which must be closed or the log would stay
            // locked for the later appends.
            if (!File.Exists(jobsFinished))         File.Create(jobsFinished).Close();

            // Clean up output directory depending on user's preference.
            if (cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked) this.cleanAppropriateOutputDirectory();
        }

        private void createSpecialAppDataFolderIfNeeded()
        {
            // Creating a directory that already exists is harmless; the check only avoids the
            // call.
            if (!Directory.Exists(specFldrAppData))  Directory.CreateDirectory(specFldrAppData);
        }

        private void debugWriteLineMulti(int numWriteLines)
        {
            for (int i = 0; i < numWriteLines; i++)
            {
            }
        }

        /// <summary>
        /// Reverses Encrypt: it derives the same key and IV from the password, then writes the
        /// ciphertext through a decrypting CryptoStream into the output. A wrong password usually
        /// fails at cs.Close when the padding is checked, which lands in the catch below.
        /// </summary>
        public void Decrypt(string fileIn, string fileOut, string Password, int fileNum, int totalNumFiles)
        {
            FileStream fsIn = null, fsOut = null;
            try
            {
                // The input size is the denominator of the progress percentage.
                long operableFilesize = new FileInfo(fileIn).Length;

                // Create the file streams to handle the input and output files.
                fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
                // FileMode.Create truncates any existing file of the same name.
                fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

                // Create an instance of Rijndael and get the key and IV from the old password.
                // Password, as entered by the user, is not the key, but is used to derive a key.... and IV as well.
                byte[] deriveSaltBytes = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

                // Key and IV must come from the same password and salt bytes as in Encrypt, or
                // existing files cannot be read back.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, deriveSaltBytes);
                Rijndael RijndaelKey = Rijndael.Create();
                // GetBytes continues from where the previous call stopped: the first 32 bytes
                // become the key and the next 16 the IV, so swapping these two lines would change
                // both.
                RijndaelKey.Key = pdb.GetBytes(32);
                RijndaelKey.IV = pdb.GetBytes(16);

                // In write mode, ciphertext written to cs comes out as plaintext into fsOut.
                CryptoStream cs = new CryptoStream(fsOut, RijndaelKey.CreateDecryptor(), CryptoStreamMode.Write);

                // Now decrypt the source file and write the output being written to the destination file.
                int bufferSize = 4096;
                // 4 KB blocks; a cancel is noticed once per block.
                byte[] inBuffer = new byte[bufferSize];
                int bytesInBuffer;
                int bytesRead = 0;
                int lastPercentDone = -1;
                do
                {
                    // A cancel removes the partial output; userCanceled stays set, so DoWork stops
                    // before the next file.
                    if (userCanceled) { fsOut.Close(); File.Delete(fileOut); return; }

                    // Read returns 0 at the end of the file; that pass writes nothing and the loop
                    // ends at its condition.
                    bytesInBuffer = fsIn.Read(inBuffer, 0, bufferSize);
                    bytesRead += bytesInBuffer;
                    cs.Write(inBuffer, 0, bytesInBuffer);
                    try
                    {
                        // Just in case somehow we went beyond 100 when counting bytes for progbar.
                        int percentDone = Convert.ToInt32(bytesRead * (100d / operableFilesize));
                        // For example, 8192 bytes read of 10000 gives 81.92, reported as 82.
                        if (percentDone > 100) percentDone = 100;
                        // In a do-while, continue jumps to the loop condition, so reading goes on
                        // and only the report is skipped; this limits reports to about 101 per
                        // file.
                        if (percentDone == lastPercentDone) continue;
                        lastPercentDone = percentDone;
                        sFileProg = Path.GetFileName(fileIn);
                        // Names longer than 30 characters are shortened to the first 13, "..." and
                        // the last 14 characters, exactly 30 characters in all.
                        if (sFileProg.Length > 30) sFileProg = sFileProg.Substring(0, 13) + "..." + sFileProg.Substring(sFileProg.Length - 14, 14);
                        this.sFileProg = @"""" + sFileProg + @""": " + percentDone.ToString() + "%";
                        // "fileOnlyOne" makes the batch bar follow the file bar when the run holds
                        // only one file.
                        if (totalNumFiles == 1) batchWorker.ReportProgress(percentDone, "fileOnlyOne");
                        else batchWorker.ReportProgress(percentDone, "file");
                    }
                    catch (Exception)
                    {
                        // Not gonna sweat this.
                    }
                } while (bytesInBuffer != 0);

                // Close up
                cs.Close();
                // cs.Close has already flushed the last block and closed fsOut; the input is
                // closed separately.
                fsIn.Close();

                // Reached only after cs.Close succeeded, so a failed decryption leaves its ".kpt"
                // file in place.
                if (deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked) File.Delete(fileIn);
            }
            catch (Exception ex)
            {
                // An output still open is incomplete (a wrong password, or a read or write error): remove it and report the file.
                if (fsOut != null && fsOut.CanWrite)
                {
                    fsOut.Close();
                    // Only an output that is still open gets deleted and reported here.
                    File.Delete(fileOut);
                    appendToOpMsgsFile(@"File """ + Path.GetFileName(fileIn) + @""" could not be decrypted: " + ex.Message + @"  ");
                }
            }
            finally
            {
                if (fsIn != null) fsIn.Close();
                // Closing an already closed stream has no effect, so this is harmless after the
                // normal path.
                if (fsOut != null) fsOut.Close();
            }
        }

        /// <summary>
        /// Builds the idle-minutes dialog in code and shows it modally; btnIdleMinSave_Click reads
        /// the value, closes the dialog and saves preferences.
        /// </summary>
        private void defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Form, in which all applicable controls will be on.
            frmIdle = new Form();
            frmIdle.Size = new Size(this.Width - 20, 160);
            frmIdle.Text = @"Set Minutes of System Idle Required Before Scheduled Jobs Launch";
            frmIdle.ControlBox = false;
            frmIdle.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmIdle.StartPosition = FormStartPosition.CenterParent;
            frmIdle.ShowInTaskbar = false;
            frmIdle.TopMost = true;

            // Up/Down control for minutes idle until next check.
            upDwnIdle = new NumericUpDown();
            // Value must lie between these bounds or assigning it throws
            // ArgumentOutOfRangeException; with idleMinutes at 0 the control stays at its minimum
            // of 1.
            upDwnIdle.Minimum = Form1.minIdleMinutes;
            upDwnIdle.Maximum = Form1.maxIdleMinutes;
            upDwnIdle.Size = new Size(70, 50);
            // Centers the control horizontally in the dialog.
            upDwnIdle.Left = (frmIdle.Width - upDwnIdle.Width) / 2;
            upDwnIdle.Top = 35;
            upDwnIdle.Font = new Font(FontFamily.GenericSansSerif, 12);

            // If user has set the number of idle minutes prior to this launch, set the up/down index to that number of minutes.
            if (idleMinutes > 0) upDwnIdle.Value = idleMinutes;
            frmIdle.Controls.Add(upDwnIdle);

            Button btnSaveSelection = new Button();
            btnSaveSelection.Height = 28;
            btnSaveSelection.Width = 65;
            btnSaveSelection.Font = new Font(FontFamily.GenericSansSerif, 12);
            btnSaveSelection.Text = @"Save";
            btnSaveSelection.Left = (frmIdle.Width - btnSaveSelection.Width) / 2;
            // The button is placed 15 pixels below the up/down control.
            btnSaveSelection.Top = upDwnIdle.Top + upDwnIdle.Height + 15;
            btnSaveSelection.Click += new EventHandler(btnIdleMinSave_Click);
            frmIdle.Controls.Add(btnSaveSelection);

            frmIdle.ShowDialog();
        }

        /// <summary>
        /// Same layout as the idle dialog, but for how many minutes after creation a new job is
        /// scheduled; btnBeforeJobSave_Click stores the result.
        /// </summary>
        private void defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Form, in which all applicable controls will be on.
            frmIdle = new Form();
            frmIdle.Size = new Size(this.Width - 20, 160);
            frmIdle.Text = @"Set Delay, In Minutes, Before Scheduled Jobs Launch";
            frmIdle.ControlBox = false;
            frmIdle.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmIdle.StartPosition = FormStartPosition.CenterParent;
            frmIdle.ShowInTaskbar = false;
            frmIdle.TopMost = true;

            // Up/Down control for minutes before a job begins.
            upDwnIdle = new NumericUpDown();
            // Range 30 to 40320 minutes in steps of 30; a stored minsBeforeJob outside this range
            // makes the assignment below throw.
            upDwnIdle.Minimum = 30;  // 30 minutes more than 'now'
            upDwnIdle.Maximum = 40320;  // 28 days
            upDwnIdle.Increment = 30;
            upDwnIdle.Size = new Size(70, 50);
            upDwnIdle.Left = (frmIdle.Width - upDwnIdle.Width) / 2;
            upDwnIdle.Top = 35;
            upDwnIdle.Font = new Font(FontFamily.GenericSansSerif, 12);

            // If user has set the number of minutes prior to this launch, set the up/down index to that number of minutes.
            if (minsBeforeJob > 0) upDwnIdle.Value = minsBeforeJob;
            frmIdle.Controls.Add(upDwnIdle);

            Button btnSaveSelection = new Button();
            btnSaveSelection.Height = 28;
            btnSaveSelection.Width = 65;
            btnSaveSelection.Font = new Font(FontFamily.GenericSansSerif, 12);
            btnSaveSelection.Text = @"Save";
            btnSaveSelection.Left = (frmIdle.Width - btnSaveSelection.Width) / 2;
            btnSaveSelection.Top = upDwnIdle.Top + upDwnIdle.Height + 15;
            btnSaveSelection.Click += new EventHandler(btnBeforeJobSave_Click);
            frmIdle.Controls.Add(btnSaveSelection);

            frmIdle.ShowDialog();
        }

        private void deleteEncryptedFilesAfterDecryptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked)  deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked = true;
            else deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked = false;
        }

        private void deleteOriginalFilesAfterEncryptingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The mirror of the backup handler: turning deletion on unchecks backups, since the
            // menu text promises that no backups are made.
            if (!deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked)
            {
                deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked = true;
                backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = false;
            }
            else deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Called from RunWorkerCompleted for each queued original. It overwrites the content with
        /// random 512-byte blocks, truncates the file to zero, resets its timestamps and deletes
        /// it; any error is shown and the next file is tried.
        /// </summary>
        private void deleteOriginalFileAfterSuccessfulEncryption(string origFile)
        {
            if (File.Exists(origFile))
            {
                // If file is read-only, SetAttributes Normal.
                try
                {
                    // Set file attribute to normal (in case source file is marked read-only).
                    System.IO.File.SetAttributes(origFile, FileAttributes.Normal);

                    // Start overwriting.
                    double iter = Math.Ceiling(new FileInfo(origFile).Length / 512d);
                    // Blocks are counted rounding up: a 1300-byte file gives ceil(2.54) = 3
                    // blocks, so 1536 bytes are written, covering the whole original length.
                    byte[] dummyData = new byte[512];

                    // A cryptographic generator supplies the fill, so the overwriting bytes follow
                    // no predictable pattern.
                    RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();
                    FileStream inputStream = new FileStream(origFile, FileMode.Open);
                    inputStream.Position = 0;

                    for (int sectorsWritten = 0; sectorsWritten < iter; sectorsWritten++)
                    {
                        rngCsp.GetBytes(dummyData);
                        inputStream.Write(dummyData, 0, dummyData.Length);
                    }
                    // After overwriting, the length is cut to zero so that the deleted entry
                    // records no size.
                    inputStream.SetLength(0);
                    inputStream.Close();

                    // All six local and UTC timestamps are set to one fixed value so that the
                    // original times do not remain on the file.
                    DateTime dt = new DateTime(2037, 1, 1, 0, 0, 0);
                    System.IO.File.SetCreationTime(origFile, dt);
                    System.IO.File.SetLastAccessTime(origFile, dt);
                    System.IO.File.SetLastWriteTime(origFile, dt);
                    System.IO.File.SetCreationTimeUtc(origFile, dt);
                    System.IO.File.SetLastAccessTimeUtc(origFile, dt);
                    System.IO.File.SetLastWriteTimeUtc(origFile, dt);

                    // The file is deleted only after the overwrite, the truncation and the
                    // timestamp changes have all succeeded.
                    System.IO.File.Delete(origFile);
                }
                catch (Exception ex)
                {
                    clsStaticMethods.showMsg(this, @"Error deleting original file after encryption", ex.Message);
                }
            }
        }

        private void deleteScheduledJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo jobDir    = new DirectoryInfo(jobsPendingFldr);
            // Only names matching job*.dat count as jobs, the same pattern the cache and the
            // counter use.
            FileInfo[] jobFiles     = jobDir.GetFiles(@"job*.dat");

            if (jobFiles.GetLength(0) < 1)
            {
                clsStaticMethods.showMsg(this, @"No job files were found", @"No scheduled jobs");
                return;
            } else
            {
                string msgFilesFound = @"Job files found: " + jobFiles.GetLength(0).ToString() + @"  Delete?";
                DialogResult result = MessageBox.Show(msgFilesFound, @"Job Files To Delete", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    foreach (FileInfo file in jobFiles)
                    {
                        File.Delete(file.FullName);
                    }
                    // The cache holds job paths, so it is rebuilt right away; otherwise the timer
                    // could try to launch a deleted file.
                    this.updateJobsCache();
                }
            }
        }

        private void donateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msgDonate = @"If you click the ""OK"" button below, you'll be taken to the developer's PayPal ";
            msgDonate += @"donate button, on the web.  Click the donate button on the webpage to be taken to a secure ";
            msgDonate += @"PayPal donation page that will allow you to safely donate an amount of money of your choosing. ";
            msgDonate += @"Your donation will help promote future software development, as well as refinements and ";
            msgDonate += @"additional features of existing Drarotra software.  Thank you!";
            msgDonate += Environment.NewLine + Environment.NewLine;
            msgDonate += @"(Note: the website is occasionally, though rarely, down for a brief period; if you encounter this, ";
            msgDonate += @"please try back a few hours later.)";
            DialogResult result = MessageBox.Show(msgDonate, @"Donate", MessageBoxButtons.OKCancel);
            // Process.Start with a web address hands it to the default browser, and only after OK.
            if (result == DialogResult.OK) Process.Start(@"http://software-author.example/donate.htm");
        }

        /// <summary>
        /// Encrypts fileIn into fileOut with the key and IV derived from the password. A
        /// zero-length input is refused with a message and no output. After success it may queue
        /// the original for secure deletion; the deletion itself waits for the end of the run.
        /// </summary>
        public void Encrypt(string fileIn, string fileOut, string Password, int fileNum, int totalNumFiles)
        {
            FileStream fsIn = null, fsOut = null;
            try
            {
                // Get file size.
                long operableFilesize = new FileInfo(fileIn).Length;
                // An empty file produces no output at all, only a line in opMsgs.txt for the
                // summary.
                if (operableFilesize == 0)
                {
                    string sz = @"File """ + Path.GetFileName(fileIn) + @""" could not be encrypted because it is a ";
                    sz += @"zero-length file.  ";
                    appendToOpMsgsFile(sz);
                    return;
                }

                // Create the file streams to handle the input and output files.
                fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
                // FileMode.Create replaces any existing ".kpt" of the same name.
                fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

                // Create an instance of Rijndael and get the key and IV from the password.
                byte[] deriveSaltBytes = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, deriveSaltBytes);
                Rijndael RijndaelKey = Rijndael.Create();
                // The order key-then-IV and the salt must stay identical to Decrypt.
                RijndaelKey.Key = pdb.GetBytes(32);
                RijndaelKey.IV = pdb.GetBytes(16);

                // Write bytes to output (encrypted) filepath.
                CryptoStream cs = new CryptoStream(fsOut, RijndaelKey.CreateEncryptor(), CryptoStreamMode.Write);

                // Read the source file and write it through the crypto stream, reporting progress.
                int bufferSize = 4096;
                byte[] inBuffer = new byte[bufferSize];
                int bytesInBuffer;
                int bytesRead = 0;
                int lastPercentDone = -1;
                do
                {
                    // A cancel removes the partial ".kpt", so no half-encrypted file remains.
                    if (userCanceled) { fsOut.Close(); File.Delete(fileOut); return; }

                    bytesInBuffer = fsIn.Read(inBuffer, 0, bufferSize);
                    bytesRead += bytesInBuffer;
                    cs.Write(inBuffer, 0, bytesInBuffer);
                    try
                    {
                        // Just in case somehow we went beyond 100 when counting bytes for progbar.
                        int percentDone = Convert.ToInt32(bytesRead * (100d / operableFilesize));
                        // Same progress arithmetic and throttling as in Decrypt.
                        if (percentDone > 100) percentDone = 100;
                        if (percentDone == lastPercentDone) continue;
                        lastPercentDone = percentDone;
                        sFileProg = Path.GetFileName(fileIn);
                        if (sFileProg.Length > 30) sFileProg = sFileProg.Substring(0, 13) + "..." + sFileProg.Substring(sFileProg.Length - 14, 14);
                        this.sFileProg = @"""" + sFileProg + @""": " + percentDone.ToString() + "%";
                        if (totalNumFiles == 1) batchWorker.ReportProgress(percentDone, "fileOnlyOne");
                        else batchWorker.ReportProgress(percentDone, "file");
                    }
                    catch (Exception)
                    {
                        // Not gonna sweat this.
                    }
                } while (bytesInBuffer != 0);

                // Close up
                cs.Close();
                // cs.Close has already written the final padded block and closed fsOut.
                fsIn.Close();

                // Added to ensure that the source file could be properly encrypted before accepting a post-encryption choice that the original file should be deleted.
                if (deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked)
                {
                    // Only files that are neither read-only nor system files are queued for secure
                    // deletion; the others remain and are reported in the summary.
                    bool isReadOnlyFile = this.isReadOnly(fileIn);
                    bool isSystemFile = this.isSystemFile(fileIn);
                    if (!isReadOnlyFile && !isSystemFile) this.appendToSecurelyDeleteMsgs(fileIn);
                    else
                    {
                        string op = @"File """ + Path.GetFileName(fileIn) + @""" could not be deleted after ";
                        op += @"it was encrypted, because it is ";
                        // The second test simply means isSystemFile is true, so this branch covers
                        // files that are both.
                        if (isReadOnlyFile && isSystemFile != false)
                        {
                            op += @" both read-only and a system-file.";
                        } else
                        {
                            // A file that is only read-only yields "...because it is read-only.
                            // ".
                            if (isReadOnlyFile) op += @"read-only.  ";
                            if (isSystemFile) op += @"a system file.  ";
                        }

                        // Ends up in the completion summary.
                        appendToOpMsgsFile(op);
                    }
                }
            }
            catch (Exception ex)
            {
                // An output still open is incomplete (a read or write error): remove it and report the file.
                if (fsOut != null && fsOut.CanWrite)
                {
                    fsOut.Close();
                    File.Delete(fileOut);
                    // The message ends in two spaces to join the summary paragraph.
                    appendToOpMsgsFile(@"File """ + Path.GetFileName(fileIn) + @""" could not be encrypted: " + ex.Message + @"  ");
                }
            }
            finally
            {
                if (fsIn != null) fsIn.Close();
                // The finally block closes both streams whatever path was taken.
                if (fsOut != null) fsOut.Close();
            }
        }

        /// <summary>
        /// Picks encryption or decryption from the output path that processFile built, and passes
        /// the shared password along.
        /// </summary>
        private void encryptOrDecryptAsAppropriate(string origFilepath, string fileOut, int fileNum, int totalNumFiles)
        {
            // Do the actual file-processing -- encryption or decryption.
            // An output path containing '.kpt' means the file is to be encrypted; otherwise it is decrypted.

            // Encryption.
            if (fileOut.Contains(Form1.ExtensionOfEncryptedFile))
            {
                // The test is Contains, so ".kpt" anywhere in the output path, not only at its
                // end, selects encryption.
                Encrypt(origFilepath, fileOut, this.passWord, fileNum, totalNumFiles);
            }

            // Decryption.
            else
            {
                Decrypt(origFilepath, fileOut, this.passWord, fileNum, totalNumFiles);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing, which refuses to close while a run is busy.
            Application.Exit();
        }

        /// <summary>
        /// These instances are replaced by the ones InitializeComponent creates, since the field
        /// initializers run before the constructor body.
        /// </summary>
        private ProgressBar progFile    = new ProgressBar();
        private ProgressBar progBatch   = new ProgressBar();

        /// <summary>
        /// Refuses to close during a run. Otherwise it saves preferences before anything else can
        /// fail, deletes the files listed in deleteUponExit.txt, and hides the tray icon so it does
        /// not remain after exit.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (busy == true)
            {
                string msg = @"One or more files are currently being processed!";
                MessageBox.Show(msg, @"Busy!");
                // Cancelling the close keeps the worker and its open files alive.
                e.Cancel = true;
                return;
            }

            // Save current user preferences to file. 
            this.saveUserPrefsToFile();

            // Delete any files that were marked for deletion upon program exit.
            if (File.Exists(specFldrAppData + @"\deleteUponExit.txt"))
            {
                try
                {
                    // Read the file's content
                    using (StreamReader sr = new StreamReader(specFldrAppData + @"\deleteUponExit.txt"))
                    {
                        while (!sr.EndOfStream)
                        {
                            string fn2del = sr.ReadLine();
                            if (File.Exists(fn2del)) File.Delete(fn2del);
                        }
                    }
                    // The list is removed only when every entry was handled; after a failure it is
                    // kept for the next exit.
                    File.Delete(specFldrAppData + @"\deleteUponExit.txt");
                }
                catch (AccessViolationException)
                {
                    clsStaticMethods.showMsg(this, @"There was an access violation in cleanup-attempt upon program close", @"Error in Form1_FormClosing()");
                }
                catch(IOException)
                {
                    clsStaticMethods.showMsg(this, @"I/O error for one or more files marked for deletion upon program close", @"Error in Form1_FormClosing()");
                }
                catch (Exception ex)
                {
                    clsStaticMethods.showMsg(this, ex.Message, @"Error in Form1_FormClosing()");
                }
            }
            // Hiding the tray icon removes it at once rather than leaving it in the tray after the
            // process ends.
            notifyIcon1.Visible = false;
        }

        private void Form1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking to open my special appdata folder.
            Process.Start(@"explorer.exe", "\"" + specFldrAppData + "\"");
        }

        /// <summary>
        /// Expands dropped folders recursively, resolves shortcuts, writes the list to
        /// toProcess.txt, prompts for a password and starts the worker; the drop is refused while a
        /// run is busy.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            // More files while a batch runs would change its password and start the worker again.
            if (busy) { MessageBox.Show(@"One or more files are currently being processed!", @"Busy!"); return; }
            try
            {
                // The title shows this while the list is built; it is reset once the list has been
                // written.
                this.Text = @"Please wait... enqueing files...";
                // File-drop data is an array of path strings; a drop of any other kind gives null.
                Array a = (Array)e.Data.GetData(DataFormats.FileDrop);

                if (a == null) return;
                else
                {
                    // Lists for the dropped files and for the files found in dropped directories.
                    List<string> droppedFiles              = new List<string>();
                    List<string> filesInDroppedDirectories = new List<string>();

                    // For each file and each directory, add its path to the pertinent list.
                    foreach (string path in a)
                    {
                        // A path that is not an existing file is treated as a folder and expanded
                        // with all its subfolders.
                        if (File.Exists(path))  droppedFiles.Add(path);
                        else
                        {
                            List<string> filesInSubDirectory;
                            filesInSubDirectory = clsGetFilesRecursively.GetFilesRecursively(path);
                            foreach (string subpath in filesInSubDirectory) filesInDroppedDirectories.Add(subpath);
                        }
                    }

                    // Count the collective # of files.
                    filesDropped = droppedFiles.Count + filesInDroppedDirectories.Count;

                    // Write the list of files to process, resolving any shortcut files to their targets.
                    if (!Directory.Exists(specFldrAppData)) Directory.CreateDirectory(specFldrAppData);
                    // A new StreamWriter overwrites the previous run's list.
                    using (StreamWriter sw = new StreamWriter(specFldrAppData + @"\toProcess.txt"))
                    {
                        // Add every dropped file.
                        foreach (string file in droppedFiles)
                        {
                            if (System.IO.File.Exists(file))
                            {
                                if (file.EndsWith(@".lnk"))
                                {
                                    // A shortcut that cannot be resolved yields an empty line,
                                    // which getFilesToBeProcessed drops because File.Exists("") is
                                    // false.
                                    string shortcutTarget = this.GetShortcutTargetFile(file);
                                    sw.WriteLine(shortcutTarget);
                                }
                                else
                                {
                                    sw.WriteLine(file);
                                }
                            }
                        }

                        // Add every file found in the dropped directories.
                        foreach (string file in filesInDroppedDirectories)
                        {
                            if (System.IO.File.Exists(file))
                            {
                                if (file.EndsWith(@".lnk"))
                                {
                                    string shortcutTarget = this.GetShortcutTargetFile(file);
                                    sw.WriteLine(shortcutTarget);
                                }
                                else
                                {
                                    sw.WriteLine(file);
                                }
                            }
                        }
                    }

                    // Reset title
                    this.Text = Form1.AppTitle;

                    // Initialize values for progress bars and their labels.
                    totalFiles = 0;
                    // The batch counters are reset before the worker starts.
                    alreadyProcessed = 0;
                    this.Focus();

                    // -----------------------------------------
                    // -----------------------------------------
                    // Get password on the virtual keyboard, if the user opted for it.
                    if (useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked) getPwFromVirtualKB();
                    // Get password the conventional way.
                    else getPassword();
                    // -----------------------------------------
                    // -----------------------------------------

                    // If the user entered a well-formed password, begin the file processing operation.
                    if (this.passWord.Length > 0)
                    {
                        // Stop the task scheduler's timer from checking for jobs.
                        this.tmrSched.Enabled = false;

                        // busy is set before RunWorkerAsync, and the timer is stopped just above,
                        // so neither the timer nor a second drop can start another run;
                        // RunWorkerAsync would throw if the worker were already running.
                        busy = true;
                        btnCancel.Enabled = true;
                        lblElapsed.Visible = true;
                        lblElapsed.Text = @"Loading file(s)...Please wait...";
                        // Replaced by the default cursor at the first progress report.
                        Cursor = Cursors.WaitCursor;
                        batchWorker.RunWorkerAsync();
                    }
                }
            }
            catch(UnauthorizedAccessException ex)
            {
                // The title is restored because the exception skipped the reset after the list was
                // written.
                this.Text = AppTitle;
                string msg = @"""ZenvaLia"" experienced an unauthorized file access exception ";
                msg += @"that occurred when you dropped one or more files and/or folders onto ";
                msg += @"the form.  Typical culprits are executables or shortcuts to executables. ";
                msg += @"Try opening the same file or group of files using the menu's File->Open ";
                msg += @"dialog, which permits the selection of multiple files.  The culprit ";
                msg += @"file(s) should be identified in the MessageBox when you do this.";
                msg += Environment.NewLine + Environment.NewLine;
                msg += @"Specific error message: """ + ex.Message + @"""";
                clsStaticMethods.showMsg(this, msg, @"Unauthorized Access Exception in DragDrop operation");
            }
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Copy is offered only for file drops, so DragDrop fires only with file data.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape exits through Application.Exit, which still passes FormClosing and its busy
            // check.
            if(e.KeyCode == Keys.Escape) Application.Exit();
        }

        /// <summary>
        /// Order matters: defaults first, preferences on top of them, then the folders (whose
        /// cleaning depends on the preferences), then the job cache.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            busy = false;
            this.setOptionsToDefaults();

            // Kept out of the taskbar; the tray icon is the way back to the form.
            this.ShowInTaskbar  = false;
            this.TopMost        = true;
            checkUserPreferences();
            // Must follow checkUserPreferences, because the startup clean depends on the loaded
            // option.
            this.createDelFilesFoldersAtStartup();
            // Loads the pending jobs and reschedules missed ones before the first timer tick can
            // look for a job.
            this.updateJobsCache();
            this.executingJob = false;
        }

        private void Form1_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                // Right-click, open the app's folder in explorer.
                case MouseButtons.Right:
                    // A right-click opens the folder that contains the executable.
                    string pth = Path.GetDirectoryName(Application.ExecutablePath);
                    Process.Start(@"explorer.exe", "\"" + pth + "\"");
                    break;
                case MouseButtons.Left: break;
            }
        }

        private void Form1_Move(object sender, EventArgs e)
        {
            // Keeps the last position so that saveUserPrefsToFile and the tray restore can use it.
            lastFrmLoc = new Point(this.Location.X, this.Location.Y);
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the form, leaving only the tray icon.
            if(WindowState == FormWindowState.Minimized) this.Hide();
        }

        /// <summary>
        /// Runs on the worker thread; keeps only lines naming existing files, and File.Exists is
        /// false for folders and empty lines.
        /// </summary>
        private List<string> getFilesToBeProcessed()
        {
            List<string> strings2return = new List<string>();

            using (StreamReader sr = new StreamReader(specFldrAppData + @"\toProcess.txt"))
            {
                while (!sr.EndOfStream)
                {
                    string file = sr.ReadLine();

                    // Only existing files are processed; directories are excluded.
                    if(File.Exists(file))
                    {
                        strings2return.Add(file);
                    }
                }
            }
            return strings2return;
        }

        /// <summary>
        /// Mirrors the Win32 LASTINPUTINFO layout: two 32-bit fields, 8 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct LASTINPUTINFO
        {
            /// <summary>
            /// Must be set to the structure's size before the call, or GetLastInputInfo fails.
            /// </summary>
            public uint cbSize;

            /// <summary>
            /// Tick count, in milliseconds, of the last keyboard or mouse input.
            /// </summary>
            public uint dwTime;
        }

        [DllImport("User32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("Kernel32.dll")]
        private static extern uint GetLastError();

        /// <summary>
        /// Milliseconds since the last user input, e.g. TickCount 10000 and dwTime 4000 give 6000.
        /// The unsigned subtraction stays right across the 32-bit tick wraparound; the success of
        /// the call is not checked here.
        /// </summary>
        public static uint GetIdleTime()
        {
            LASTINPUTINFO lastInPut = new LASTINPUTINFO();
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            GetLastInputInfo(ref lastInPut);

            return ((uint)Environment.TickCount - lastInPut.dwTime);
        }

        /// <summary>
        /// Scans from the top slot down; since filled slots are contiguous from 0 and sorted, the
        /// first non-null one is the latest job. An empty cache gives the current time.
        /// </summary>
        private DateTime getLatestDTjobInJobsCache()
        {
            DateTime returnDT = DateTime.Now;
            for(int i = jobsCache.GetUpperBound(0); i >= 0; i--)
            {
                if(jobsCache[i] != null)
                {
                    returnDT = jobsCache[i].JobDateTime;
                    break;
                }
            }
            return returnDT;
        }

        /// <summary>
        /// Unlike GetIdleTime, this throws with the Win32 error code when the call fails.
        /// </summary>
        public static long GetLastInputTime()
        {
            LASTINPUTINFO lastInPut = new LASTINPUTINFO();
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            if (!GetLastInputInfo(ref lastInPut)) throw new Exception(GetLastError().ToString());

            return lastInPut.dwTime;
        }

        private int getNumOfJobsSavedToDisk()
        {
            int returnInt = 0;
            DirectoryInfo jobDir = new DirectoryInfo(jobsPendingFldr);
            FileInfo[] jobFiles = jobDir.GetFiles(@"job*.dat");
            // Counts the pending job files on disk, including ones whose time has passed.
            returnInt = jobFiles.GetLength(0);
            return returnInt;
        }

        /// <summary>
        /// Builds and shows the modal password dialog, which sets passWord through
        /// saveUserSuppliedPassword; passWord is emptied first so that a cancelled dialog leaves
        /// nothing to start with.
        /// </summary>
        private void getPassword()
        {
            // A password from an earlier operation or job is not this one's: a canceled dialog leaves it empty.
            passWord = string.Empty;
            frmGetPassword = new Form();
            frmGetPassword.Size = new Size(this.Width - 20, 200);
            frmGetPassword.Text = @"Supply password for file operation(s)";
            frmGetPassword.ControlBox = false;
            frmGetPassword.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmGetPassword.StartPosition = FormStartPosition.CenterParent;
            frmGetPassword.ShowInTaskbar = false;
            frmGetPassword.TopMost = true;

            // Label:  "Enter password for ""doc1.txt"""
            Label lblEnterPw = new Label();
            lblEnterPw.AutoSize = true;
            lblEnterPw.Font = new Font(FontFamily.GenericSansSerif, 9);
            lblEnterPw.Text = @"Please supply password for encrypting/decrypting ";
            // e.g. "...encrypting/decrypting these 5 files:" versus "...this file:".
            if (this.filesDropped > 1) lblEnterPw.Text = lblEnterPw.Text + @"these " + this.filesDropped.ToString() + @" files:";
            else lblEnterPw.Text += @"this file:";
            lblEnterPw.Top = 10;
            lblEnterPw.Left = 5;

            // Password entry textbox.
            txtPassword = new TextBox();
            // At most 12 characters can be typed or pasted, which caps the password length.
            txtPassword.MaxLength = 12;
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(frmGetPassword.Width - 250, 50);
            txtPassword.Top = lblEnterPw.Top + lblEnterPw.Height + 5;
            txtPassword.Left = (frmGetPassword.Width - txtPassword.Width) / 2;
            txtPassword.Font = new Font(FontFamily.GenericSansSerif, 12);

            // CheckBox to Reveal password characters.
            chkRevealPw = new CheckBox();
            chkRevealPw.AutoSize = true;
            chkRevealPw.Font = new Font(FontFamily.GenericSansSerif, 9);
            chkRevealPw.Top = txtPassword.Top + txtPassword.Height + 5;
            chkRevealPw.Left = 90;
            chkRevealPw.Text = @"Reveal password characters";
            chkRevealPw.CheckedChanged += new EventHandler(chkRevealPw_CheckedChanged);

            // Button to record user's password entry.
            Button btnSavePw = new Button();
            btnSavePw.Text = @"Use this password";
            btnSavePw.Font = new Font(FontFamily.GenericSansSerif, 9);
            btnSavePw.Width = 190;
            btnSavePw.Height = 25;
            btnSavePw.Top = chkRevealPw.Top + chkRevealPw.Height + 5;
            btnSavePw.Left = (frmGetPassword.Width - btnSavePw.Width) / 2;
            btnSavePw.Click += new EventHandler(btnSavePw_Click);

            // Button to Cancel the PW entry.
            Button btnCancelSavePw  = new Button();
            btnCancelSavePw.Text    = @"Cancel";
            btnCancelSavePw.Font    = new Font(FontFamily.GenericSansSerif, 9);
            btnCancelSavePw.Width   = 90;
            btnCancelSavePw.Height  = 25;
            btnCancelSavePw.Top     = btnSavePw.Top + btnSavePw.Height + 10;
            btnCancelSavePw.Left    = (frmGetPassword.Width - btnCancelSavePw.Width) / 2;
            btnCancelSavePw.Click   += new EventHandler(btnCancelSavePw_Click);

            frmGetPassword.Controls.Add(this.txtPassword);
            frmGetPassword.Controls.Add(lblEnterPw);
            frmGetPassword.Controls.Add(this.chkRevealPw);
            frmGetPassword.Controls.Add(btnSavePw);
            frmGetPassword.Controls.Add(btnCancelSavePw);

            // Blocks until Save or Cancel closes the form, after which the form is disposed.
            this.frmGetPassword.ShowDialog();
            this.frmGetPassword.Activate();
            this.frmGetPassword.Dispose();
        }

        private void btnCancelSavePw_Click(object sender, EventArgs e)
        {
            // Closing without setting passWord leaves it empty, so the caller starts nothing.
            this.frmGetPassword.Close();
        }

        /// <summary>
        /// Shows frmVirtualKB, then takes the password from the first line of momentaryData.txt:
        /// Base64, unprotected with DPAPI for the current user with no extra entropy, then UTF-8.
        /// If the file is missing the password stays empty; DoWork deletes the file at the start of
        /// the run.
        /// </summary>
        private void getPwFromVirtualKB()
        {
            passWord = string.Empty;
            frmVirtualKB fkb = new frmVirtualKB();
            fkb.ShowDialog();
            fkb.Activate();
            fkb.Dispose();
            // The file is read only after the keyboard form has closed.
            if (File.Exists(specFldrAppData + @"\momentaryData.txt"))
                using (StreamReader sr = new StreamReader(specFldrAppData + @"\momentaryData.txt"))
                    passWord = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(sr.ReadLine()), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Resolves a ".lnk" file through the Shell32 COM objects; when the shell cannot find the
        /// item it returns an empty string, and the target it returns may also be a folder.
        /// </summary>
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            string pathOnly = Path.GetDirectoryName(shortcutFilename);
            string filenameOnly = Path.GetFileName(shortcutFilename);

            Shell32.Shell    shell         = new Shell32.Shell();
            Shell32.Folder   folder       = shell.NameSpace(pathOnly);
            Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
            if (folderItem != null)
            {
                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                return link.Path;
            }

            return string.Empty;
        }

        public static long GetTickCount()
        {
            // The int tick count is widened to long.
            return Environment.TickCount;
        }

        private void initializeJobsCache()
        {
            for(int i = 0; i < maxPendingJobs; i++)
            {
                // Every slot is cleared so that a rebuild never keeps jobs that are no longer on
                // disk.
                jobsCache[i] = null;
            }
        }

        public bool isNormalFile(string filepath)
        {
            bool returnBool = false;
            // FileAttributes.Normal is reported only when a file has no other attribute, so an
            // archive-flagged file gives false.
            if((File.GetAttributes(filepath) & FileAttributes.Normal) == FileAttributes.Normal)
            {
                returnBool = true;
            }
            return returnBool;
        }

        public bool isReadOnly(string filepath)
        {
            bool returnBool = false;
            // A bit test, true when the read-only flag is among the attributes.
            if((File.GetAttributes(filepath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                returnBool = true;
            }
            return returnBool;
        }

        public bool isSystemFile(string filepath)
        {
            bool returnBool = false;
            // A bit test, true when the system flag is among the attributes.
            if((File.GetAttributes(filepath) & FileAttributes.System) == FileAttributes.System)
            {
                returnBool = true;
            }
            return returnBool;
        }

        // Restricts job-file deserialization to this program's own types and core framework types.
        private sealed class JobInfoBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves each type named in a job file and accepts it only from the assembly that
            /// defines clsJobInfo or from the core library that defines object; anything else, or a
            /// name that does not resolve, throws SerializationException, which
            /// jobInstanceDeserialized catches and shows.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || (type.Assembly != typeof(clsJobInfo).Assembly && type.Assembly != typeof(object).Assembly))
                {
                    throw new SerializationException(@"Unexpected type in job file: " + typeName);
                }
                return type;
            }
        }

        /// <summary>
        /// Reads one job file with the restricting binder. The file is opened with FileShare.None
        /// so it cannot be opened elsewhere during the read. On any error it shows a message and
        /// returns null, which callers have to allow for.
        /// </summary>
        private clsJobInfo jobInstanceDeserialized(string pathToJobOnDisk)
        {
            clsJobInfo returnInstance = null;
            using (FileStream fs = new FileStream(pathToJobOnDisk, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                try
                {
                    // Binary format.
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new JobInfoBinder();
                    // The cast throws InvalidCastException when the file holds an allowed type
                    // other than clsJobInfo; that is also caught and shown.
                    returnInstance = (clsJobInfo)bf.Deserialize(fs);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message, @"Error in jobInstanceDeserialized()");
                }
                finally
                {
                    if (fs != null) fs.Close();
                }
            }
            return returnInstance;
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            // A click toggles between restored and minimized; minimizing then hides the form
            // through Form1_Resize.
            if (WindowState == FormWindowState.Minimized)
            {
                this.Visible = true;
                // The saved location is reapplied because the form could have been moved while it
                // was hidden.
                if(preserveFormLocationAcrossRunsToolStripMenuItem.Checked) Location = this.lastFrmLoc; // in case it changed after loading
                Show();

                WindowState = FormWindowState.Normal;
                Activate();
            }
            else WindowState = FormWindowState.Minimized;
        }

        private void onlineDocumentationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the documentation page in the default browser.
            Process.Start(@"http://software-author.example/my_programs/ZenvaLia/index.htm");
        }

        /// <summary>
        /// Single-file entry point used by the Open dialog: writes one path (a shortcut's target
        /// for ".lnk") to toProcess.txt, prompts for a password and starts the worker. Any
        /// exception is swallowed.
        /// </summary>
        private void OpenFile(string sFile)
        {
            try
            {
                if (!System.IO.Directory.Exists(specFldrAppData))  System.IO.Directory.CreateDirectory(specFldrAppData);

                string toProcess = specFldrAppData + @"\toProcess.txt";

                using (StreamWriter sw = new StreamWriter(toProcess))
                {
                    // If it's a shortcut, get the shortcut's Target file and add it.
                    if(sFile.EndsWith(@".lnk"))
                    {
                        // The list gets the shortcut's target, so the target is what will be
                        // encrypted or decrypted.
                        sFile = this.GetShortcutTargetFile(sFile);
                        sw.WriteLine(sFile);
                    }
                    else
                    {
                        sw.WriteLine(sFile);
                    }
                }
                // One file, for the wording of the password prompt.
                this.filesDropped = 1;

                // -----------------------------------------
                // -----------------------------------------
                // Get password.
                // Prompt the user for a password (on the virtual keyboard, if the user opted for it).
                if (this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked) this.getPwFromVirtualKB();
                else this.getPassword();
                // -----------------------------------------
                // -----------------------------------------

                // If the user entered a well-formed password, begin the file processing operation.
                if (passWord.Length > 0)
                {
                    // Stop the task scheduler's timer from checking for jobs.
                    this.tmrSched.Enabled = false;

                    // Same start sequence as the drag-and-drop path, with busy set before
                    // RunWorkerAsync.
                    busy = true;
                    btnCancel.Enabled = true;
                    lblElapsed.Visible = true;
                    lblElapsed.Text = @"Loading file(s)...Please wait...";
                    Cursor = Cursors.WaitCursor;
                    batchWorker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }

        private void openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked) openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked = true;
            else openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked = false;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refused during a run so that the password and the list of the current batch are not
            // replaced.
            if (busy) { MessageBox.Show(@"One or more files are currently being processed!", @"Busy!"); return; }
            OpenFileDialog ofd          = new OpenFileDialog();
            ofd.Filter                  = "Any File (*.*)|*.*";
            ofd.AutoUpgradeEnabled      = true;
            // With DereferenceLinks the dialog returns the targets of selected shortcuts, not the
            // ".lnk" files themselves.
            ofd.DereferenceLinks        = true;
            ofd.Multiselect             = true;
            ofd.FileName                = "";
            ofd.CheckFileExists         = true;
            ofd.CheckPathExists         = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // If single-selection, we really just need to use the functionality that's already in place when one file is dropped onto ZenvaLia.
                if(ofd.FileNames.GetUpperBound(0) == 0)
                {
                    // A case-sensitive substring test that also matches "Program Files (x86)".
                    if(ofd.FileName.Contains(@"Program Files"))
                    {
                        this.showSingleFileDisallowedMsg(ofd.FileName);
                        return;
                    }

                    OpenFile(ofd.FileName);
                }

                // If multiselect occurred, write the allowed files to the list of files to process.
                else
                {
                    this.createSpecialAppDataFolderIfNeeded();
                    int filesOk = 0;
                    string disallowedFilesList = string.Empty;
                    string toProcess = specFldrAppData + @"\toProcess.txt";
                    using (StreamWriter sw = new StreamWriter(toProcess))
                    {
                        foreach (string file in ofd.FileNames)
                        {
                            // don't allow processing of Program-Files-based files.
                            if (file.Contains(@"Program Files"))
                            {
                                // Rejected paths are joined with ';' for showDisallowedFilesIfAny.
                                disallowedFilesList += file + @";";
                            }
                            else
                            {
                                filesOk++;
                                // If it's a shortcut, write its target file instead.
                                if (file.EndsWith(".lnk"))
                                {
                                    string shortcutsTarget = this.GetShortcutTargetFile(file);
                                    sw.WriteLine(shortcutsTarget);
                                }
                                else
                                {
                                    sw.WriteLine(file);
                                }
                            }
                        }
                        // Only the accepted files count toward the prompt wording.
                        this.filesDropped = filesOk;
                    }

                    // Show the list of files that are disallowed, with reason why.
                    this.showDisallowedFilesIfAny(disallowedFilesList, filesOk);
                    
                    // -----------------------------------------
                    // -----------------------------------------
                    // Get password.
                    // Prompt the user for a password (on the virtual keyboard, if the user opted for it).
                    if (useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked) getPwFromVirtualKB();
                    else getPassword();
                    // -----------------------------------------
                    // -----------------------------------------

                    // If the user entered a well-formed password, begin the file processing operation.
                    if (passWord.Length > 0)
                    {
                        // Stop the task scheduler's timer from checking for jobs.
                        this.tmrSched.Enabled = false;

                        // The multi-select branch uses the same start sequence as OpenFile.
                        busy = true;
                        btnCancel.Enabled = true;
                        lblElapsed.Visible = true;
                        lblElapsed.Text = @"Loading file(s)...Please wait...";
                        Cursor = Cursors.WaitCursor;
                        batchWorker.RunWorkerAsync();
                    }
                }
            }
        }

        private void preserveFormLocationAcrossRunsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!preserveFormLocationAcrossRunsToolStripMenuItem.Checked) preserveFormLocationAcrossRunsToolStripMenuItem.Checked = true;
            else preserveFormLocationAcrossRunsToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Steps for one file: back up (always for jobs, otherwise when the option asks), build the
        /// output name, move it into the output folder, clear a job input's read-only flag so
        /// Encrypt can queue it for deletion, encrypt or decrypt, then archive when it was the last
        /// file.
        /// </summary>
        private void processFile(string origFilepath, int fileNum, int totalNumFiles)
        {
            // Any exception sets userCanceled, so DoWork stops before the next file and the
            // completion handler treats the run as canceled, skipping the secure deletes.
            try
            {
                // Get length of file.
                long operableFilesize = new FileInfo(origFilepath).Length;

                // When executing a job, always create a backup in the appropriate backup directory.
                if (this.executingJob) this.createBackupOfOrigFileInAppropriateBackupSubdirectory(origFilepath);

                // Otherwise, create a backup of the file if the user opted for that.
                else this.createBackupIfNeeded(origFilepath);

                // fileOut is the file that the program will create.
                // If source filepath has ".kpt" in its filepath/name, encrypted file will be sans .kpt...otherwise, save encrypted file with '.kpt' in its pathname.
                string fileOut = this.buildFileOutFilepathFromOriginalFilepath(origFilepath);

                // Build the filepath, per user's preferences.
                fileOut = this.setFileOutPathPerUserSelectedOutputDirectory(fileOut);

                // If the program is executing a job and the file is read-only, we want to change it to read/write.
                if (this.executingJob && this.isReadOnly(origFilepath)) File.SetAttributes(origFilepath, FileAttributes.Normal);

                // Encrypt or decrypt the file as appropriate, based on the output path.
                this.encryptOrDecryptAsAppropriate(origFilepath, fileOut, fileNum, totalNumFiles);

                // Zip-archive the encrypted files found at the end of the batch work (whether it be one file, or multiple files).
                this.archiveEncryptedFilesIfAppropriate(fileOut, fileNum, totalNumFiles);
            }
            catch (Exception)
            {
                // Treating a failure as a cancel means no further files are touched once one has
                // failed.
                userCanceled = true;
            }
        }

        private void programShouldStartMinimizedToSystemTrayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked)  programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked = true;
            else                                                                    programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked = false;
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = true;

            // base.Show makes the hidden form visible again before it is restored and activated.
            base.Show();

            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// Called from the timer on the UI thread. It loads the job, writes its files to
        /// toProcess.txt, saves the user's preferences so the completion handler can restore them,
        /// forces the job options, marks the run as a job and starts the worker without a prompt.
        /// </summary>
        private void runScheduledJob(string jobFile_filePath)
        {
            // Ensure the form is in natural state (e..g, not minimized, hidden, etc.).
            this.TopMost = true;
            this.Activate();

            // Remembered so that the completion handler can delete this job file when the run
            // ends.
            jobToDeleteUponCompletion = jobFile_filePath;

            clsJobInfo ji = jobInstanceDeserialized(jobFile_filePath);

            // The job carries its own password, so no dialog is shown.
            this.passWord = ji.JobPassword;
            // Begins the finished-log line with the job file's name, followed by its file count.
            jobCompleteMsg = @"'" + Path.GetFileName(this.jobToDeleteUponCompletion) + @"' (";
            this.jobCompleteMsg = jobCompleteMsg + ji.FileList.Count.ToString() + @" files) ";

            // If we don't have the special AppData folder, create it.
            this.createSpecialAppDataFolderIfNeeded();

            // Write all files to process into the toProcess.txt file.
            string toProcess = specFldrAppData + @"\toProcess.txt";
            // The old list is removed before the job's paths are written.
            if (File.Exists(toProcess)) File.Delete(toProcess);
            using (StreamWriter sw = new StreamWriter(toProcess))
            {
                foreach (string file in ji.FileList)
                {
                    sw.WriteLine(file);
                }
            }

            // Save the user's preferences so they can be restored once the job completes.
            this.Text = @"Backing up user preferences...";
            // Must happen before the options are changed below, because the completion handler
            // restores from this file.
            this.saveUserPrefsToFile();
            // Keeps the status text visible for half a second; the UI thread is blocked meanwhile.
            Thread.Sleep(500);

            // Ensure the output location is a directory specific to this program.
            collectOutputInSingleDirectoryToolStripMenuItem.Checked     = true;
            // Job output always goes to the AppData output folder, whatever mode the user picked.
            sameDirectoryAsInputFileToolStripMenuItem.Checked           = false;
            userSelectedDirectoryToolStripMenuItem.Checked              = false;
            openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked   = true;

            // A few options are always set for a scheduled job.
            backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked = true;
            // Jobs always back up their inputs and archive the encrypted results.
            zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked = true;

            this.Text = @"Options set for '" + Path.GetFileName(this.jobToDeleteUponCompletion) + @"'...";
            Thread.Sleep(500);

            // Stop the task scheduler's timer from checking for jobs.
            this.tmrSched.Enabled = false;

            busy                = true;
            btnCancel.Enabled   = true;
            lblElapsed.Visible  = true;
            // processFile, archiveEncryptedFiles and RunWorkerCompleted all branch on this flag.
            executingJob        = true;

            // Record the job's start time in the job's completion message.
            this.jobCompleteMsg += @"began at " + DateTime.Now.ToShortDateString() + @" at ";
            // Appends the start time; RunWorkerCompleted adds the end time.
            this.jobCompleteMsg += DateTime.Now.ToLongTimeString();

            lblElapsed.Text = @"Loading file(s)...Please wait...";
            Cursor      = Cursors.WaitCursor;
            // The timer stays disabled until RunWorkerCompleted re-enables it.
            batchWorker.RunWorkerAsync();
        }

        private void sameDirectoryAsInputFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Turning same-directory mode on unchecks the other modes, forgets usrOutputDir and
            // disables opening the output folder, since there is no single folder to open.
            if (!sameDirectoryAsInputFileToolStripMenuItem.Checked)
            {
                sameDirectoryAsInputFileToolStripMenuItem.Checked = true;
                collectOutputInSingleDirectoryToolStripMenuItem.Checked = false;
                userSelectedDirectoryToolStripMenuItem.Checked  = false;
                usrOutputDir = string.Empty;
                openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked   = false;
                openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled   = false;
            }
            else
            {
                // Turning it off falls back to a still-existing user folder, or else to the
                // AppData output.
                sameDirectoryAsInputFileToolStripMenuItem.Checked = false;
                openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled   = true;
                openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked   = false;

                if (this.usrOutputDir != string.Empty)
                {
                    if (Directory.Exists(usrOutputDir))
                    {
                        userSelectedDirectoryToolStripMenuItem.Checked = true;
                        collectOutputInSingleDirectoryToolStripMenuItem.Checked = false;
                    }
                }
                else
                {
                    userSelectedDirectoryToolStripMenuItem.Checked = false;
                    collectOutputInSingleDirectoryToolStripMenuItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Overwrites prefs.txt with sixteen lines in the order checkUserPreferences reads them. It
        /// is called on close, by the scheduler-setting dialogs and the virtual-keyboard toggle,
        /// and before a job changes the options.
        /// </summary>
        private void saveUserPrefsToFile()
        {
            string fileUserSettings = this.specFldrAppData + @"\prefs.txt";
            using (StreamWriter sw = new StreamWriter(fileUserSettings))
            {
                // Output location, and whether we need to clean/delete files from output subdirectories upon program startup: lines 1-4.
                if (this.sameDirectoryAsInputFileToolStripMenuItem.Checked)                     sw.WriteLine(@"output in original directories");
                else if (this.userSelectedDirectoryToolStripMenuItem.Checked)                    sw.WriteLine(@"output in user-selected directory");
                else if (this.collectOutputInSingleDirectoryToolStripMenuItem.Checked)          sw.WriteLine(@"output in App Data output directory");
                else sw.WriteLine(@"output in original directories");

                if (this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked)                sw.WriteLine(@"clean output from App Data (or user-selected) directory upon Startup");
                else sw.WriteLine(@"don't clean output from App Data (or user-selected directory) upon Startup");

                if (this.userSelectedDirectoryToolStripMenuItem.Checked) sw.WriteLine(this.usrOutputDir);
                else sw.WriteLine(this.specFldrAppData + @"\output");

                if (this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked) sw.WriteLine(@"open output directory after file operation");
                else sw.WriteLine(@"don't open output directory after file operation");

                // Whether to backup original files before encrypting them: line 5.  Whether to delete original files after encrypting them (secure deletion): line 6.  Whether to archive encrypted files after encryption: line 7.
                if (this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked) sw.WriteLine(@"backup unencrypted files prior to encryption");
                else sw.WriteLine(@"do not backup unencrypted files prior to encryption");

                if (this.deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked) sw.WriteLine(@"delete original files after encryption");
                else sw.WriteLine(@"do not delete original files after encryption");

                if (this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked) sw.WriteLine(@"zip-archive encrypted files after encryption");
                else sw.WriteLine(@"don't archive encrypted files after encryption");

                // Whether to preserve the form location across runs: line 8.
                if (this.preserveFormLocationAcrossRunsToolStripMenuItem.Checked) sw.WriteLine(@"preserve form position");
                else sw.WriteLine(@"do not preserve form position");

                // Last form location: line 9.
                sw.WriteLine(this.Location.X.ToString() + @"," + this.Location.Y.ToString());

                // Whether to start 'this' program whenever Windows starts: line 10.
                if (this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked) sw.WriteLine(@"start program when Windows starts");
                else sw.WriteLine(@"don't start program when Windows starts");

                // Whether to start this program minimized to taskbar tray: line 11.
                if (this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked) sw.WriteLine(@"start program minimized to taskbar tray");
                else sw.WriteLine(@"don't start program minimized to taskbar tray");

                // Whether to delete encrypted files after decrypting: line 12.
                if (this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked)
                {
                    sw.WriteLine(@"delete encrypted files after decryption"); 
                } 
                else sw.WriteLine(@"don't delete encrypted files after decryption");

                // Default idle minutes before scheduled job begins: line 13.
                if (this.idleMinutes > 0) sw.WriteLine(@"Default idle minutes=" + this.idleMinutes.ToString());
                else sw.WriteLine(@"Default idle minutes=1");

                // Default minutes beyond 'now' before scheduled job begins: line 14.
                if (this.minsBeforeJob > 0) sw.WriteLine(@"Default mins before job launch=" + this.minsBeforeJob.ToString());
                else sw.WriteLine(@"Default mins before job launch=1");

                // Whether to auto-reschedule jobs that missed their launch window: line 15.
                if (this.autorescheduleMissedJobsToolStripMenuItem.Checked) sw.WriteLine(@"Automatically rescheduled jobs that missed their launch window");
                else sw.WriteLine(@"Do NOT auto-reschedule jobs");

                // Whether to use virtual keyboard for password entry: line 16.
                if (this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked) sw.WriteLine(@"Use virtual keyboard for password entry");
                else sw.WriteLine(@"Use textbox for password entry");
            }
        }

        /// <summary>
        /// Trims before storing, so " abc " and "abc" derive the same key; the caller checks the
        /// trimmed length before starting anything.
        /// </summary>
        private void saveUserSuppliedPassword()
        {
            // User has supplied a valid password by entering at least one character as such?
            passWord = txtPassword.Text.Trim();

            // Inform user of accepted password...user doesn't know that file operation is about to begin.
            string msg = @"Your supplied password was accepted. ";
            // Warns about the pause while the list is read on the worker thread.
            msg += @"Note: If you are processings lots of files, the program may seem to ";
            msg += @"hang for anywhere from a few seconds to up to a full minute or more. ";
            msg += @"This is because the program has written the files-to-be-processed to a ";
            msg += @"temporary file, and is now loading them from that file into memory. ";
            msg += @"You'll see a Wait cursor, ";
            msg += @"and a label will explain what's happening.  Be patient.  For modestly ";
            msg += @"sized file operations, you shouldn't notice any perceptible lag.";
            clsStaticMethods.showMsg(this, msg, @"Password accepted");

            // Close the popup form with the textbox on it.
            frmGetPassword.Close();

            // After this method concludes, the calling method will run batchWorker.RunWorkerAsync();
        }

        private void scheduleJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refuses a new job once maxPendingJobs files exist, e.g. 12 pending files give 12 >
            // 11.
            if(this.getNumOfJobsSavedToDisk() > Form1.maxPendingJobs - 1)
            {
                string msg = @"Sorry.  You already have the maximum allowed number of jobs saved ";
                msg += @"to disk -- " + maxPendingJobs.ToString() + " jobs.  If you will allow one of ";
                msg += @"those jobs to run, you'll be able to add another job.  Would you like to view ";
                msg += @"the pending jobs folder in Windows Explorer?";
                // Dropped so the question is not hidden behind the form, and set back afterwards.
                this.TopMost = false;
                DialogResult result = MessageBox.Show(msg, @"Maximum jobs already saved to disk", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    Process.Start(@"explorer.exe", "\"" + jobsPendingFldr + "\"");
                }
                this.TopMost = true;
                return;
            }

            // We don't want to launch the task scheduler while a user-requested encryption/decryption job is underway.
            if (this.busy)
            {
                // The local string shadows the busy field inside this block only.
                string busy = @"The program is currently busy operating on one or more files.";
                clsStaticMethods.showMsg(this, busy, @"Try ""Scheduler"" when program is not busy processing");
                return;
            }

            // Write a marker file so the scheduler timer doesn't run jobs while the user is scheduling one.
            using (StreamWriter sw = new StreamWriter(this.specFldrAppData + @"\busyWithScheduler"))
            {
                // tmrSched_Tick skips job launching while this marker file exists.
                sw.WriteLine(@"Busy scheduling job(s), so don't run any scheduled jobs");
            }

            // Show the form.
            frmSched frmJobScheduler = new frmSched();
            frmJobScheduler.ShowInTaskbar = false;
            frmJobScheduler.Size = new Size(550, 380);
            frmJobScheduler.Text = AppTitle + @" - Single File (or Batch Job) Encryption/Decryption Scheduler";
            frmJobScheduler.StartPosition = FormStartPosition.CenterParent;
            frmJobScheduler.TopMost = true;
            // Modal; the scheduler dialog works while this form waits.
            frmJobScheduler.ShowDialog();
            frmJobScheduler.Dispose();
        }

        private void schedulerToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the job back to its own SavePath with BinaryFormatter; updateJobsCache uses it to
        /// store new times for missed jobs. Errors are shown, not thrown.
        /// </summary>
        private void serializeJobInfoToDisk(clsJobInfo ji)
        {
            using (FileStream fs = new FileStream(ji.SavePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
            {
                try
                {
                    // Binary format.
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, ji);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message, @"Exception in serializeJobInfoToDisk()");
                }
                finally
                {
                    if (fs != null) fs.Close();
                }
            }
        }

        /// <summary>
        /// Runs after InitializeComponent and overrides the designer's size and title; it enables
        /// dropping and hides the controls that belong to a run.
        /// </summary>
        private void setFormProperties()
        {
            this.Height             = 400;
            this.Width              = 395;
            this.Text               = AppTitle;
            this.AllowDrop          = true;
            this.Icon               = ZenvaLia.Properties.Resources.encryption64;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.Enabled  = false;
            this.lblElapsed.Visible = false;
        }

        /// <summary>
        /// Moves an output name into output\encrypted (".kpt" names) or output\decrypted under the
        /// active root, creating both folders. In same-directory mode C:\d\a.txt.kpt becomes
        /// C:\d\output\encrypted\a.txt.kpt. With no mode checked the result stays empty, and when
        /// several are checked the later block wins.
        /// </summary>
        private string setFileOutPathPerUserSelectedOutputDirectory(string fileOut)
        {
            string floFileOut = string.Empty;
            string dirEnc = string.Empty;
            string dirDec = string.Empty;

            // The user-selected root comes from usrOutputDir.
            if (this.userSelectedDirectoryToolStripMenuItem.Checked)
            {
                dirEnc = usrOutputDir + @"\output\encrypted\";
                dirDec = usrOutputDir + @"\output\decrypted\";

                // Ensure that output subdirectories (encrypted and decrypted) exist.
                if (!System.IO.Directory.Exists(dirEnc)) System.IO.Directory.CreateDirectory(dirEnc);
                if (!System.IO.Directory.Exists(dirDec)) System.IO.Directory.CreateDirectory(dirDec);

                // Save the file to the output\encrypted or output\decrypted directory in the user-selected directory.
                if (fileOut.EndsWith(Form1.ExtensionOfEncryptedFile)) floFileOut = dirEnc + Path.GetFileName(fileOut);
                else floFileOut = dirDec + Path.GetFileName(fileOut);
            }

            // The AppData root sends every run's output to one place.
            if (this.collectOutputInSingleDirectoryToolStripMenuItem.Checked)
            {
                // Build the output directories.
                dirEnc = specFldrAppData + @"\output\encrypted\";
                dirDec = specFldrAppData + @"\output\decrypted\";

                // Ensure that output subdirectories (encrypted and decrypted) exist.
                if (!System.IO.Directory.Exists(dirEnc)) System.IO.Directory.CreateDirectory(dirEnc);
                if (!System.IO.Directory.Exists(dirDec)) System.IO.Directory.CreateDirectory(dirDec);

                // Save the file to the output\encrypted or output\decrypted directory in the user's App Data folder, per user's preferences (or defaults).
                if (fileOut.EndsWith(Form1.ExtensionOfEncryptedFile)) floFileOut = dirEnc + Path.GetFileName(fileOut);
                else floFileOut = dirDec + Path.GetFileName(fileOut);
            }

            // The root is the folder of the output name, which is the folder of the source file.
            if (this.sameDirectoryAsInputFileToolStripMenuItem.Checked)
            {
                // Need encrytion file's directory (parent directory) so we can build the correct paths to save the encrypted or decrypted file.
                try
                {
                    // File currently being evaluated.
                    string pathOfFileOut = Path.GetDirectoryName(fileOut);

                    // Create output subdirectory (if it doesn't exist) in the current file's directory.
                    dirEnc = pathOfFileOut + @"\output\encrypted\";
                    dirDec = pathOfFileOut + @"\output\decrypted\";

                    // Ensure that output subdirectories (encrypted and decrypted) exist.
                    if (!System.IO.Directory.Exists(dirEnc)) System.IO.Directory.CreateDirectory(dirEnc);
                    if (!System.IO.Directory.Exists(dirDec)) System.IO.Directory.CreateDirectory(dirDec);

                    // Set the latest-encrypted-file's pathname to be output in the parent directory's output subdirectory.
                    if (fileOut.EndsWith(Form1.ExtensionOfEncryptedFile)) floFileOut = dirEnc + Path.GetFileName(fileOut);
                    else floFileOut = dirDec + Path.GetFileName(fileOut);
                }
                catch(Exception)
                {
                    // Leave the output path empty.
                }
            }
            // Empty when no mode is checked or the same-directory branch failed.
            return floFileOut;
        }

        /// <summary>
        /// The defaults: AppData output opened after each run, backups on, deletion of originals
        /// off, deletion of encrypted inputs after decryption on, 1 idle minute, 30 minutes before
        /// a job, automatic rescheduling on. It also removes the startup Run value.
        /// </summary>
        private void setOptionsToDefaults()
        {
            // Default options.
            collectOutputInSingleDirectoryToolStripMenuItem.Checked             = true;
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
            sameDirectoryAsInputFileToolStripMenuItem.Checked                   = false;
            userSelectedDirectoryToolStripMenuItem.Checked                      = false;
            this.usrOutputDir                                                   = string.Empty;
            cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked              = false;
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked      = true;
            backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Checked     = true;
            deleteOriginalFilesAfterEncryptingToolStripMenuItem.Checked         = false;
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Checked   = true;
            zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked    = false;
            preserveFormLocationAcrossRunsToolStripMenuItem.Checked             = false;
            string subDirStartup    = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked           = false;
            RegistryKey RegKeyApp       = Registry.CurrentUser.OpenSubKey(subDirStartup, true);
            // With false as the second argument, a missing value is not an error.
            RegKeyApp.DeleteValue(@"ZenvaLia", false);
            RegKeyApp.Close();
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Checked   = false;
            this.idleMinutes        = 1;
            this.minsBeforeJob      = 30;
            this.autorescheduleMissedJobsToolStripMenuItem.Checked              = true;
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked = false;
        }

        private void setOptionsToDefaultValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msgToDefaults = @"This will return all options to their default values.  Proceed?";
            DialogResult result = MessageBox.Show(msgToDefaults, @"Return all options to defaults?", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Only the menu state changes here; the file keeps the old values until the next
                // save.
                setOptionsToDefaults();
            }
        }

        /// <summary>
        /// Lists the rejected Program Files paths. "a;b;" splits into "a", "b" and "", and the
        /// empty piece is skipped, so with 3 accepted files the title reads "2 of 5 files
        /// disallowed".
        /// </summary>
        private void showDisallowedFilesIfAny(string disallowed, int nonDisallowedCnt)
        {
            if(disallowed.Length > 0)
            {
                int disallowedCount = 0;

                string[] splits = disallowed.Split(';');
                string msg = @"The following were disallowed, due to involving 'reading from' or ";
                msg += @"'writing to' a 'Program Files' directory or subdirectory.  ""ZenvaLia"" ";
                msg += @"disallows such file operations in order to protect the integrity of your ";
                msg += @"installed program files. (Note: you may opt to copy or move a 'Program Files' ";
                msg += @"file to some other directory and then open it in ""ZenvaLia"" either using ";
                msg += @"the menu or by dropping it on the form):";
                msg += Environment.NewLine + Environment.NewLine;
                for (int i = 0; i < splits.GetUpperBound(0) + 1; i++)
                {
                    if(splits[i].Length > 0)
                    {
                        disallowedCount++;
                        msg += @"""" + splits[i] + @"""" + Environment.NewLine;
                    }
                }

                // The total is the accepted count plus the rejected count.
                clsStaticMethods.showMsg(this, msg, disallowedCount.ToString() + @" of " + (nonDisallowedCnt + disallowedCount).ToString() + @" files disallowed");
                }
        }

        private void showSingleFileDisallowedMsg(string filename)
        {
            string msg = @"""ZenvaLia"" will not read-from or write-to a Program Files directory or ";
            msg += @"subdirectory, in order to protect the integrity of your installed applications. ";
            msg += @"Therefore, the following file cannot be processed (you may opt to copy it to an ";
            msg += @"allowed directory, and then act on the file from that directory):";
            msg += Environment.NewLine + Environment.NewLine;
            msg += @"""" + filename + @"""";

            // Shows the full path in the body and only the file name in the title.
            clsStaticMethods.showMsg(this, msg, @"Disallowed file: " + Path.GetFileName(filename));
        }

        private void showUserSelectedDirectoriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string userSelDirs = @"Output Directory: " + Environment.NewLine + Environment.NewLine;

            // Same-subdirectory scenario.
            if (this.sameDirectoryAsInputFileToolStripMenuItem.Checked)
            {
                userSelDirs += @"For each file, an ""output"" subdirectory will be created in the same ";
                userSelDirs += @"directory as the original file.";
            }

            // App Data directory scenario.
            if (this.collectOutputInSingleDirectoryToolStripMenuItem.Checked) userSelDirs += @"""" + specFldrAppData + @"\output""";

            // User-selected scenario.
            if (this.userSelectedDirectoryToolStripMenuItem.Checked) userSelDirs += @"""" + usrOutputDir + @"\output""";

            // Describes whichever output modes are currently checked.
            MessageBox.Show(userSelDirs, @"User-Selected Directories");
        }

        private void startProgramWhenWindowsLaunchesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string subDirStartup= @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

            if (!startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked)
            {
                this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked = true;
                // Writes the current executable's path under the current user's Run key, named
                // ZenvaLia.
                RegistryKey RegKeyApp = Registry.CurrentUser.OpenSubKey(subDirStartup, true);
                RegKeyApp.SetValue(@"ZenvaLia", Application.ExecutablePath);
            }
            else
            {
                this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Checked = false;
                RegistryKey RegKeyApp = Registry.CurrentUser.OpenSubKey(subDirStartup, true);
                // Removes that value; a missing value is ignored.
                RegKeyApp.DeleteValue(@"ZenvaLia", false);

            }
        }

        /// <summary>
        /// Ticks every second on the UI thread. It rebuilds the cache when jobCacheNeedsUpdating
        /// exists, returns while busyWithScheduler exists, and when no run is busy it removes a
        /// leftover tmp folder and every 15 ticks looks for a job that is due.
        /// </summary>
        private void tmrSched_Tick(object sender, EventArgs e)
        {
            // Cycles 1 to 60: after 60 it returns to 1, so the values 15, 30, 45 and 60 trigger a
            // lookup.
            if(repeating60sec < 60) repeating60sec++;
            else repeating60sec = 1;

            // At present, I'm not sure this idle-detection stuff does anything; I don't use the value it returns.
            uint osIdleMs = GetIdleTime();

            // If a job was saved-to-disk, we need to update the job cache.
            if (System.IO.File.Exists(specFldrAppData + @"\jobCacheNeedsUpdating"))
            {
                // Paused during the rebuild, because jobInstanceDeserialized may show message
                // boxes, and those pump messages that would let further ticks run.
                tmrSched.Enabled = false;
                File.Delete(specFldrAppData + @"\jobCacheNeedsUpdating");
                this.updateJobsCache();
                tmrSched.Enabled = true;
            }

            // Don't run the job while the user is busy building a new job (UI thread).
            if (File.Exists(specFldrAppData + @"\busyWithScheduler")) return;

            // Don't check while program is busy with user's other operations.
            if (!this.busy)
            {
                // Erase any tmp directory left over from an interrupted run.
                if (System.IO.Directory.Exists(specFldrAppData + @"\tmp")) System.IO.Directory.Delete(specFldrAppData + @"\tmp", true);

                string job = string.Empty;
                // Every 15 ticks, i.e. about every 15 seconds.
                if (repeating60sec % 15 == 0)
                {
                    // Stopped during the search; it is re-enabled when no job is found, or left
                    // off while a job runs.
                    tmrSched.Enabled = false;

                    // Find the job.
                    for (int i = 0; i < Form1.maxPendingJobs; i++)
                    {
                        if (jobsCache[i] != null)
                        {
                            // Only jobs whose time has arrived qualify.
                            if (DateTime.Now >= jobsCache[i].JobDateTime)
                            {
                                TimeSpan diff = DateTime.Now.Subtract(jobsCache[i].JobDateTime);
                                // A job is taken within 60 seconds of its time, so a job at
                                // 10:00:00 is picked by any check up to 10:01:00; after that it
                                // counts as missed at the next rebuild.
                                if (diff.TotalSeconds <= 60)
                                {
                                    job = jobsCache[i].JobFilepath;
                                    break;
                                }
                            }
                        }
                    }
                    // runScheduledJob starts the worker, and RunWorkerCompleted turns the timer
                    // back on.
                    if (job.Length > 0) runScheduledJob(job);
                    else tmrSched.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds jobsCache from the pending folder: future jobs go into the cache (at most
        /// maxPendingJobs), past ones into a missed list. The cache is then sorted by time, and
        /// with rescheduling on, missed jobs get new times and the marker file triggers another
        /// rebuild on the next tick.
        /// </summary>
        private void updateJobsCache()
        {
            initializeJobsCache();
            int itemsInJobCache = 0;
            int pendingJobs = 0;
            string[] missedJobFiles = new string[Form1.maxPendingJobs];
            // Empty strings mark free slots in the missed list.
            for (int i = 0; i < missedJobFiles.GetUpperBound(0) + 1; i++) missedJobFiles[i] = string.Empty;

            // Find the number of pending (.dat) jobs.
            DirectoryInfo jobDir    = new DirectoryInfo(jobsPendingFldr);
            FileInfo[] jobFiles     = jobDir.GetFiles(@"job*.dat");
            // With no job files the cache is left with every slot null.
            pendingJobs = jobFiles.GetLength(0);

            // If no jobs are pending, simply return empty.
            if (pendingJobs == 0) return;

            // Build a cache holding only each job's path and launch time.
            foreach (FileInfo jobFile in jobFiles)
            {
                // Create local variables.
                clsJobCache tmpCache = new clsJobCache();

                clsJobInfo tmpInfo = jobInstanceDeserialized(jobFile.FullName);

                // A job file that can't be read (its error was shown) is left out of the cache.
                if (tmpInfo == null) continue;

                // If it's after the current time...
                if (tmpInfo.DT_Job > DateTime.Now)
                {
                    // ... and we have room in the cache, add it to the cache.
                    if(itemsInJobCache < Form1.maxPendingJobs)
                    {
                        // Only future jobs are cached, in the order the files are listed; the sort
                        // below fixes the order.
                        tmpCache.JobFilepath = tmpInfo.SavePath;
                        tmpCache.JobDateTime = tmpInfo.DT_Job;
                        jobsCache[itemsInJobCache] = tmpCache;
                        itemsInJobCache++;
                    }
                }

                // Otherwise, add the pathname to the strings array that captures "missed jobs," if the string location is empty.
                else
                {
                    for(int i = 0; i < missedJobFiles.GetUpperBound(0) + 1; i++)
                    {
                        if(missedJobFiles[i] == string.Empty)
                        {
                            // A missed job takes the first free slot of the missed list.
                            missedJobFiles[i] = tmpInfo.SavePath;
                            break;
                        }
                    }
                }
            }

            // Sort jobs by execution date-time.
            if (pendingJobs > 1)
            {
                // An exchange sort by time. Because slots are filled from 0, a null at i + 1 means
                // nothing follows. For example, [10:30, 10:10, 10:20] becomes [10:10, 10:30,
                // 10:20] after i = 0 and [10:10, 10:20, 10:30] after i = 1.
                for (int i = 0; i < Form1.maxPendingJobs - 1; i++)
                {
                    if (jobsCache[i] != null)
                    {
                        if (jobsCache[i + 1] != null)
                        {
                            for (int j = i + 1; j < Form1.maxPendingJobs; j++)
                            {
                                if (jobsCache[j] != null)
                                {
                                    if (jobsCache[j].JobDateTime < jobsCache[i].JobDateTime)
                                    {
                                        clsJobCache tmpJob = jobsCache[i];
                                        jobsCache[i] = jobsCache[j];
                                        jobsCache[j] = tmpJob;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reschedule jobs that were missed due to things like being off, etc.
            if (this.autorescheduleMissedJobsToolStripMenuItem.Checked)
            {
                int howMany = 0;
                for (int i = 0; i < missedJobFiles.GetUpperBound(0) + 1; i++)
                {
                    if (missedJobFiles[i].Length > 0)
                    {
                        // Each missed job gets the latest cached time (or now) plus its slot index
                        // + 1 minutes; with the latest job at 14:00, two missed jobs become 14:01
                        // and 14:02 and run after the scheduled ones.
                        howMany++;

                        // Get the latest DT value in the pending jobs (cached) list, and add i minutes to that value.
                        // i + 1 gives some breathing room.
                        DateTime tmpDt = getLatestDTjobInJobsCache().AddMinutes(i + 1);

                        // Load the missed job from disk.
                        clsJobInfo missedJob = jobInstanceDeserialized(missedJobFiles[i]);

                        // Set a new date-time for this missed job and save it back to the .../pending folder.
                        missedJob.DT_Job = tmpDt;
                        // Saved back under its own path; the next rebuild reads the new time and
                        // caches it as a future job.
                        serializeJobInfoToDisk(missedJob);
                    }
                }
                if (howMany > 0)
                {
                    // The marker makes the next tick rebuild the cache so that the rescheduled
                    // jobs are included.
                    using (StreamWriter sw = new StreamWriter(specFldrAppData + @"\jobCacheNeedsUpdating"))
                    {
                        sw.WriteLine(@"update that jobsCache, baby!");
                    }
                }
            }
        }

        private void userSelectedDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!userSelectedDirectoryToolStripMenuItem.Checked)
            {
                // A cancelled folder dialog changes nothing, so the option stays unchecked.
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = @"Select directory in which to save processed files";
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    usrOutputDir = fbd.SelectedPath;
                    userSelectedDirectoryToolStripMenuItem.Checked      = true;

                    // Need to clean output location here.
                    if (cleanOutputDirectoryOnStartUpToolStripMenuItem.Checked) this.cleanAppropriateOutputDirectory();

                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = true;
                    this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                    sameDirectoryAsInputFileToolStripMenuItem.Checked   = false;
                    collectOutputInSingleDirectoryToolStripMenuItem.Checked = false;
                }
            }
            else
            {
                userSelectedDirectoryToolStripMenuItem.Checked          = false;
                this.usrOutputDir                                       = string.Empty;
                // Leaving the user-selected folder falls back to same-directory mode and forgets
                // the folder.
                sameDirectoryAsInputFileToolStripMenuItem.Checked       = true;
                this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Checked  = false;
                this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Enabled  = false;
            }
        }

        private void useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked) this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked = true;
            else this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Checked = false;
            this.saveUserPrefsToFile();
        }

        private void zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Read by archiveEncryptedFilesIfAppropriate; scheduled jobs force it on.
            if (!zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked)  zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked = true;
            else                                                                    zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the tray icon, context menu and timer that were created with this
                // container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileOutputLocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sameDirectoryAsInputFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collectOutputInSingleDirectoryToolStripMenuItem;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblElapsed;
        private System.Windows.Forms.ToolStripMenuItem cleanOutputDirectoryOnStartUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userSelectedDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem;
        /// <summary>
        /// The tray icon that remains while the form is hidden; its tooltip is set to AppTitle in
        /// the constructor, and a click toggles the form.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeZenvaLiaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem preAndPostFileOperationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupUnencryptedFilesBeforeEncryptingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteOriginalFilesAfterEncryptingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showUserSelectedDirectoriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setOptionsToDefaultValuesToolStripMenuItem;
        private System.Windows.Forms.Label lblFileProg;
        private System.Windows.Forms.Label lblBatchProg;
        private System.Windows.Forms.ToolStripMenuItem programStartupOptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preserveFormLocationAcrossRunsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startProgramWhenWindowsLaunchesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem programShouldStartMinimizedToSystemTrayToolStripMenuItem;
        /// <summary>
        /// Enabled from the start with a 1000 ms interval; Form1_DragDrop, OpenFile, the Open menu
        /// and runScheduledJob turn it off for a run, and RunWorkerCompleted turns it back on.
        /// </summary>
        private System.Windows.Forms.Timer tmrSched;
        private System.Windows.Forms.ToolStripMenuItem schedulerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scheduleJobToolStripMenuItem;
        /// <summary>
        /// Its events are wired in the constructor, not in the designer code.
        /// </summary>
        private System.ComponentModel.BackgroundWorker batchWorker;
        private System.Windows.Forms.ToolStripMenuItem deleteEncryptedFilesAfterDecryptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autorescheduleMissedJobsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem donateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlineDocumentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteScheduledJobsToolStripMenuItem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileOutputLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sameDirectoryAsInputFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectOutputInSingleDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userSelectedDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.showUserSelectedDirectoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preAndPostFileOperationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programStartupOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preserveFormLocationAcrossRunsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setOptionsToDefaultValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schedulerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autorescheduleMissedJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.donateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progFile = new System.Windows.Forms.ProgressBar();
            this.progBatch = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblElapsed = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeZenvaLiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblFileProg = new System.Windows.Forms.Label();
            this.lblBatchProg = new System.Windows.Forms.Label();
            this.tmrSched = new System.Windows.Forms.Timer(this.components);
            this.batchWorker = new System.ComponentModel.BackgroundWorker();
            this.deleteScheduledJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.schedulerToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip.Size = new System.Drawing.Size(389, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileOutputLocationToolStripMenuItem,
            this.preAndPostFileOperationsToolStripMenuItem,
            this.programStartupOptionsMenuItem,
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem,
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem,
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem,
            this.setOptionsToDefaultValuesToolStripMenuItem});
            this.optionsToolStripMenuItem.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.optionsToolStripMenuItem.Text = "O&ptions";
            // 
            // fileOutputLocationToolStripMenuItem
            // 
            this.fileOutputLocationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sameDirectoryAsInputFileToolStripMenuItem,
            this.collectOutputInSingleDirectoryToolStripMenuItem,
            this.userSelectedDirectoryToolStripMenuItem,
            this.toolStripSeparator3,
            this.showUserSelectedDirectoriesToolStripMenuItem});
            this.fileOutputLocationToolStripMenuItem.Name = "fileOutputLocationToolStripMenuItem";
            this.fileOutputLocationToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.fileOutputLocationToolStripMenuItem.Text = "Select File Output Location";
            // 
            // sameDirectoryAsInputFileToolStripMenuItem
            // 
            this.sameDirectoryAsInputFileToolStripMenuItem.Name = "sameDirectoryAsInputFileToolStripMenuItem";
            this.sameDirectoryAsInputFileToolStripMenuItem.Size = new System.Drawing.Size(347, 22);
            this.sameDirectoryAsInputFileToolStripMenuItem.Text = "Same Directories As Input Files";
            this.sameDirectoryAsInputFileToolStripMenuItem.Click += new System.EventHandler(this.sameDirectoryAsInputFileToolStripMenuItem_Click);
            // 
            // collectOutputInSingleDirectoryToolStripMenuItem
            // 
            this.collectOutputInSingleDirectoryToolStripMenuItem.Name = "collectOutputInSingleDirectoryToolStripMenuItem";
            this.collectOutputInSingleDirectoryToolStripMenuItem.Size = new System.Drawing.Size(347, 22);
            this.collectOutputInSingleDirectoryToolStripMenuItem.Text = "Collect Output In App Data Subdirectory";
            this.collectOutputInSingleDirectoryToolStripMenuItem.Click += new System.EventHandler(this.collectOutputInSingleDirectoryToolStripMenuItem_Click);
            // 
            // userSelectedDirectoryToolStripMenuItem
            // 
            this.userSelectedDirectoryToolStripMenuItem.Name = "userSelectedDirectoryToolStripMenuItem";
            this.userSelectedDirectoryToolStripMenuItem.Size = new System.Drawing.Size(347, 22);
            this.userSelectedDirectoryToolStripMenuItem.Text = "User-Selected Directory";
            this.userSelectedDirectoryToolStripMenuItem.Click += new System.EventHandler(this.userSelectedDirectoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(344, 6);
            // 
            // showUserSelectedDirectoriesToolStripMenuItem
            // 
            this.showUserSelectedDirectoriesToolStripMenuItem.Name = "showUserSelectedDirectoriesToolStripMenuItem";
            this.showUserSelectedDirectoriesToolStripMenuItem.Size = new System.Drawing.Size(347, 22);
            this.showUserSelectedDirectoriesToolStripMenuItem.Text = "Show User-Selected Output Directory";
            this.showUserSelectedDirectoriesToolStripMenuItem.Click += new System.EventHandler(this.showUserSelectedDirectoriesToolStripMenuItem_Click);
            // 
            // preAndPostFileOperationsToolStripMenuItem
            // 
            this.preAndPostFileOperationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem,
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem,
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem,
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem});
            this.preAndPostFileOperationsToolStripMenuItem.Name = "preAndPostFileOperationsToolStripMenuItem";
            this.preAndPostFileOperationsToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.preAndPostFileOperationsToolStripMenuItem.Text = "Pre- and Post File Operations";
            // 
            // backupUnencryptedFilesBeforeEncryptingToolStripMenuItem
            // 
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Name = "backupUnencryptedFilesBeforeEncryptingToolStripMenuItem";
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Text = "Backup files before encrypting";
            this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem.Click += new System.EventHandler(this.backupUnencryptedFilesBeforeEncryptingToolStripMenuItem_Click);
            // 
            // deleteOriginalFilesAfterEncryptingToolStripMenuItem
            // 
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem.Name = "deleteOriginalFilesAfterEncryptingToolStripMenuItem";
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem.Text = "Delete files after encrypting (no backups created)";
            this.deleteOriginalFilesAfterEncryptingToolStripMenuItem.Click += new System.EventHandler(this.deleteOriginalFilesAfterEncryptingToolStripMenuItem_Click);
            // 
            // deleteEncryptedFilesAfterDecryptionToolStripMenuItem
            // 
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Name = "deleteEncryptedFilesAfterDecryptionToolStripMenuItem";
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Text = "Delete encrypted files after decrypting";
            this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem.Click += new System.EventHandler(this.deleteEncryptedFilesAfterDecryptionToolStripMenuItem_Click);
            // 
            // zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem
            // 
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Name = "zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem";
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Text = "Zip-archive encrypted files after encryption";
            this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem.Click += new System.EventHandler(this.zipArchiveEncryptedFilesAfterEncryptionToolStripMenuItem_Click);
            // 
            // programStartupOptionsMenuItem
            // 
            this.programStartupOptionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preserveFormLocationAcrossRunsToolStripMenuItem,
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1,
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem});
            this.programStartupOptionsMenuItem.Name = "programStartupOptionsMenuItem";
            this.programStartupOptionsMenuItem.Size = new System.Drawing.Size(459, 22);
            this.programStartupOptionsMenuItem.Text = "Program Start Options";
            // 
            // preserveFormLocationAcrossRunsToolStripMenuItem
            // 
            this.preserveFormLocationAcrossRunsToolStripMenuItem.Name = "preserveFormLocationAcrossRunsToolStripMenuItem";
            this.preserveFormLocationAcrossRunsToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.preserveFormLocationAcrossRunsToolStripMenuItem.Text = "Preserve Form Location Across Runs";
            this.preserveFormLocationAcrossRunsToolStripMenuItem.Click += new System.EventHandler(this.preserveFormLocationAcrossRunsToolStripMenuItem_Click);
            // 
            // startProgramWhenWindowsLaunchesToolStripMenuItem1
            // 
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Name = "startProgramWhenWindowsLaunchesToolStripMenuItem1";
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Size = new System.Drawing.Size(340, 22);
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Text = "Start Program When Windows Launches";
            this.startProgramWhenWindowsLaunchesToolStripMenuItem1.Click += new System.EventHandler(this.startProgramWhenWindowsLaunchesToolStripMenuItem1_Click);
            // 
            // programShouldStartMinimizedToSystemTrayToolStripMenuItem
            // 
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Name = "programShouldStartMinimizedToSystemTrayToolStripMenuItem";
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Text = "Start Program Minimized To System Tray";
            this.programShouldStartMinimizedToSystemTrayToolStripMenuItem.Click += new System.EventHandler(this.programShouldStartMinimizedToSystemTrayToolStripMenuItem_Click);
            // 
            // cleanOutputDirectoryOnStartUpToolStripMenuItem
            // 
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Name = "cleanOutputDirectoryOnStartUpToolStripMenuItem";
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Text = "Clean Output Directory When Checked, And On App StartUp";
            this.cleanOutputDirectoryOnStartUpToolStripMenuItem.Click += new System.EventHandler(this.cleanOutputDirectoryOnStartUpToolStripMenuItem_Click);
            // 
            // openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem
            // 
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Name = "openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem";
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Text = "Open Output Directory After Encryption/Decryption";
            this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem.Click += new System.EventHandler(this.openOutputDirectoryAfterEncryptionDecryptionToolStripMenuItem_Click);
            // 
            // useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem
            // 
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Name = "useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem";
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Text = "Use Virtual Keyboard For Password Entry";
            this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem.Click += new System.EventHandler(this.useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPasswordToolStripMenuItem_Click);
            // 
            // setOptionsToDefaultValuesToolStripMenuItem
            // 
            this.setOptionsToDefaultValuesToolStripMenuItem.Name = "setOptionsToDefaultValuesToolStripMenuItem";
            this.setOptionsToDefaultValuesToolStripMenuItem.Size = new System.Drawing.Size(459, 22);
            this.setOptionsToDefaultValuesToolStripMenuItem.Text = "Set All Options To Their Default Values";
            this.setOptionsToDefaultValuesToolStripMenuItem.Click += new System.EventHandler(this.setOptionsToDefaultValuesToolStripMenuItem_Click);
            // 
            // schedulerToolStripMenuItem
            // 
            this.schedulerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scheduleJobToolStripMenuItem,
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem,
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem,
            this.autorescheduleMissedJobsToolStripMenuItem,
            this.deleteScheduledJobsToolStripMenuItem});
            this.schedulerToolStripMenuItem.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.schedulerToolStripMenuItem.Name = "schedulerToolStripMenuItem";
            this.schedulerToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.schedulerToolStripMenuItem.Text = "&Scheduler";
            this.schedulerToolStripMenuItem.Click += new System.EventHandler(this.schedulerToolStripMenuItem_Click);
            // 
            // scheduleJobToolStripMenuItem
            // 
            this.scheduleJobToolStripMenuItem.Name = "scheduleJobToolStripMenuItem";
            this.scheduleJobToolStripMenuItem.Size = new System.Drawing.Size(396, 22);
            this.scheduleJobToolStripMenuItem.Text = "Schedule An Encryption/Decryption &Job";
            this.scheduleJobToolStripMenuItem.Click += new System.EventHandler(this.scheduleJobToolStripMenuItem_Click);
            // 
            // defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem
            // 
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem.Name = "defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem";
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem.Size = new System.Drawing.Size(396, 22);
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem.Text = "System Idle Time Preceding Jobs";
            this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem.Click += new System.EventHandler(this.defaultIdleMinutesBeforeScheduledJobBeginsToolStripMenuItem_Click);
            // 
            // defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem
            // 
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem.Name = "defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem";
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem.Size = new System.Drawing.Size(396, 22);
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem.Text = "Jobs Begin This Many Minutes From Job-Creation";
            this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem.Click += new System.EventHandler(this.defaultMinutesBeyondNowScheduledJobsBeginToolStripMenuItem_Click);
            // 
            // autorescheduleMissedJobsToolStripMenuItem
            // 
            this.autorescheduleMissedJobsToolStripMenuItem.Name = "autorescheduleMissedJobsToolStripMenuItem";
            this.autorescheduleMissedJobsToolStripMenuItem.Size = new System.Drawing.Size(396, 22);
            this.autorescheduleMissedJobsToolStripMenuItem.Text = "Auto-reschedule Missed Jobs";
            this.autorescheduleMissedJobsToolStripMenuItem.Click += new System.EventHandler(this.autorescheduleMissedJobsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.donateToolStripMenuItem,
            this.onlineDocumentationToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // donateToolStripMenuItem
            // 
            this.donateToolStripMenuItem.Name = "donateToolStripMenuItem";
            this.donateToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.donateToolStripMenuItem.Text = "&Donate";
            this.donateToolStripMenuItem.Click += new System.EventHandler(this.donateToolStripMenuItem_Click);
            // 
            // onlineDocumentationToolStripMenuItem
            // 
            this.onlineDocumentationToolStripMenuItem.Name = "onlineDocumentationToolStripMenuItem";
            this.onlineDocumentationToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.onlineDocumentationToolStripMenuItem.Text = "O&nline documentation";
            this.onlineDocumentationToolStripMenuItem.Click += new System.EventHandler(this.onlineDocumentationToolStripMenuItem_Click);
            // 
            // progFile
            // 
            this.progFile.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.progFile.ForeColor = System.Drawing.Color.LightSteelBlue;
            this.progFile.Location = new System.Drawing.Point(134, 293);
            this.progFile.Name = "progFile";
            this.progFile.Size = new System.Drawing.Size(243, 15);
            this.progFile.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progFile.TabIndex = 1;
            // 
            // progBatch
            // 
            this.progBatch.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.progBatch.ForeColor = System.Drawing.Color.LightSteelBlue;
            this.progBatch.Location = new System.Drawing.Point(134, 314);
            this.progBatch.Name = "progBatch";
            this.progBatch.Size = new System.Drawing.Size(243, 15);
            this.progBatch.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progBatch.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.btnCancel.Location = new System.Drawing.Point(155, 335);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblElapsed
            // 
            this.lblElapsed.AutoSize = true;
            this.lblElapsed.BackColor = System.Drawing.Color.Transparent;
            this.lblElapsed.Location = new System.Drawing.Point(120, 37);
            this.lblElapsed.Name = "lblElapsed";
            this.lblElapsed.Size = new System.Drawing.Size(91, 14);
            this.lblElapsed.TabIndex = 4;
            this.lblElapsed.Text = "Elapsed time";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.closeZenvaLiaToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // closeZenvaLiaToolStripMenuItem
            // 
            this.closeZenvaLiaToolStripMenuItem.Name = "closeZenvaLiaToolStripMenuItem";
            this.closeZenvaLiaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeZenvaLiaToolStripMenuItem.Text = "Close ZenvaLia";
            this.closeZenvaLiaToolStripMenuItem.Click += new System.EventHandler(this.closeZenvaLiaToolStripMenuItem_Click);
            // 
            // lblFileProg
            // 
            this.lblFileProg.AutoSize = true;
            this.lblFileProg.BackColor = System.Drawing.Color.Transparent;
            this.lblFileProg.Location = new System.Drawing.Point(26, 294);
            this.lblFileProg.Name = "lblFileProg";
            this.lblFileProg.Size = new System.Drawing.Size(98, 14);
            this.lblFileProg.TabIndex = 5;
            this.lblFileProg.Text = "File progress";
            this.lblFileProg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBatchProg
            // 
            this.lblBatchProg.AutoSize = true;
            this.lblBatchProg.BackColor = System.Drawing.Color.Transparent;
            this.lblBatchProg.Location = new System.Drawing.Point(19, 315);
            this.lblBatchProg.Name = "lblBatchProg";
            this.lblBatchProg.Size = new System.Drawing.Size(105, 14);
            this.lblBatchProg.TabIndex = 6;
            this.lblBatchProg.Text = "Batch progress";
            this.lblBatchProg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tmrSched
            // 
            this.tmrSched.Enabled = true;
            this.tmrSched.Interval = 1000;
            this.tmrSched.Tick += new System.EventHandler(this.tmrSched_Tick);
            // 
            // deleteScheduledJobsToolStripMenuItem
            // 
            this.deleteScheduledJobsToolStripMenuItem.Name = "deleteScheduledJobsToolStripMenuItem";
            this.deleteScheduledJobsToolStripMenuItem.Size = new System.Drawing.Size(396, 22);
            this.deleteScheduledJobsToolStripMenuItem.Text = "Delete Scheduled Job(s)";
            this.deleteScheduledJobsToolStripMenuItem.Click += new System.EventHandler(this.deleteScheduledJobsToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(389, 372);
            this.Controls.Add(this.lblBatchProg);
            this.Controls.Add(this.lblFileProg);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.lblElapsed);
            this.Controls.Add(this.progBatch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progFile);
            this.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZenvaLia";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.DoubleClick += new System.EventHandler(this.Form1_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseClick);
            this.Move += new System.EventHandler(this.Form1_Move);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code
    }
}
