/*
 * Checks the option menus and window behaviour: each test ticks menu items by clicking them, runs
 * an operation or restarts the form, then looks at files, check marks, the registry or the
 * recorded Explorer calls. Preferences are written to prefs.txt when a form closes and read when a
 * new Form1 starts, which is why several tests close one form and start another. The first test
 * instead starts the program as its own Mono process with its own config folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZenvaLia.Tests
{
	public class OptionsTests
	{
		[Fact]
		public void StartCreatesAppDataFoldersAndStaysUp()
		{
			string config = Path.Combine(Path.GetTempPath(), "zv-" + Guid.NewGuid().ToString("N"));
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"") { UseShellExecute = false };
			// XDG_CONFIG_HOME moves the application data folder into a fresh temp folder, so this
			// run starts with nothing there.
			psi.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
			string jobs = Path.Combine(config, "Drarotra", "ZenvaLia", "jobs");
			using (Process program = Process.Start(psi))
			{
				try
				{
					// finished.txt is polled for up to 30 s as the sign that start-up has made its
					// folders and files.
					Stopwatch sw = Stopwatch.StartNew();
					while (!File.Exists(Path.Combine(jobs, "finished.txt")) && sw.Elapsed.TotalSeconds < 30) System.Threading.Thread.Sleep(100);
					Assert.True(Directory.Exists(Path.Combine(config, "Drarotra", "ZenvaLia", "output")));
					Assert.True(Directory.Exists(Path.Combine(jobs, "pending")));
					Assert.True(File.Exists(Path.Combine(jobs, "finished.txt")));
					// WaitForExit returning false after 3 s means the program is still running on
					// its own.
					Assert.False(program.WaitForExit(3000));
				}
				finally { program.Kill(); }
			}
		}

		[Fact]
		public void MainWindowHasItsMenusProgressBarsAndCancel()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				MenuStrip menu = Gui.All<MenuStrip>(form).Single();
				// Ampersands mark menu mnemonics and are removed before comparing.
				Assert.Equal(new[] { "File", "Options", "Scheduler", "Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
				Assert.Equal(2, Gui.All<ProgressBar>(form).Count());
				// Cancel starts disabled while no operation runs.
				Assert.False(Gui.All<Button>(form).Single(b => b.Text == "Cancel").Enabled);
				Assert.Equal("ZenvaLia 0.16", form.Text);
			});
		}

		[Fact]
		public void SameDirectoriesOptionWritesOutputAndBackupBesideTheInput()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "sameDirectoryAsInputFile");
				string file = App.NewFile("a.txt", "aaaa");
				App.Open(form, "pw", file);
				// The output folder is made beside the input, as output/encrypted, and the backup
				// sits next to the input as a.txt.bak.
				Assert.True(File.Exists(Path.Combine(Gui.Work, "output/encrypted/a.txt.kpt")));
				Assert.Equal("aaaa", File.ReadAllText(file + ".bak"));
				Assert.False(Directory.Exists(App.Output("encrypted")));
			});
		}

		[Fact]
		public void UserSelectedDirectoryIsShownUsedAndOpenedAfterwards()
		{
			Gui.Run(() =>
			{
				string record = App.RecordExplorer();
				string chosen = Directory.CreateDirectory(Path.Combine(Gui.Work, "chosen")).FullName;
				Form1 form = App.Start();
				// The folder dialog that the first click opens is answered with chosen.
				Gui.Handle(Gui.ChooseFolder(chosen));
				Priv.Click(form, "userSelectedDirectory");
				Priv.Click(form, "openOutputDirectoryAfterEncryptionDecryption");
				Priv.Click(form, "showUserSelectedDirectories");
				// The shown path joins chosen and output with a backslash.
				Assert.Equal("User-Selected Directories: Output Directory: " + Environment.NewLine + Environment.NewLine + "\"" + chosen + "\\output\"", Gui.Messages.Single());

				App.Open(form, "pw", App.NewFile("a.txt", "aaaa"));
				Assert.True(File.Exists(Path.Combine(chosen, "output/encrypted/a.txt.kpt")));
				Assert.True(File.Exists(Path.Combine(chosen, "output/backups/a.txt.bak")));
				// Explorer runs in its own process after the operation, so the record is waited
				// for.
				Gui.PumpUntil(() => File.Exists(record));
				Assert.Equal(chosen + "\\output", File.ReadAllText(record).Trim());
			});
		}

		[Fact]
		public void DeleteOriginalsOverwritesAndDeletesButReportsReadOnlyFiles()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "deleteOriginalFilesAfterEncrypting");
				// Ticking deletion of originals unticks the backup option, so no backups folder
				// appears below.
				Assert.False(Priv.Menu(form, "backupUnencryptedFilesBeforeEncrypting").Checked);
				string file = App.NewFile("a.txt", "aaaa");
				string readOnly = App.NewFile("ro.txt", "rrrr");
				// A read-only original is still encrypted, but it is left in place and listed in
				// the summary.
				File.SetAttributes(readOnly, FileAttributes.ReadOnly);

				string summary = App.Open(form, "pw", file, readOnly);
				Assert.False(File.Exists(file));
				Assert.True(File.Exists(readOnly));
				Assert.Contains("File \"ro.txt\" could not be deleted after it was encrypted, because it is read-only.", summary);
				Assert.True(File.Exists(App.Output("encrypted/a.txt.kpt")));
				Assert.False(Directory.Exists(App.Output("backups")));
			});
		}

		[Fact]
		public void ZipArchiveHoldsTheEncryptedFilesWhichDecryptBack()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "zipArchiveEncryptedFilesAfterEncryption");
				App.Open(form, "pw", App.NewFile("a.txt", "aaaa"), App.NewFile("b.txt", "bbbbbb"));

				// Exactly one archive is written for the batch of two files.
				string zipPath = Directory.GetFiles(App.Output("archived"), "*.zip").Single();
				string extracted = Directory.CreateDirectory(Path.Combine(Gui.Work, "extracted")).FullName;
				using (ZipArchive zip = ZipFile.OpenRead(zipPath))
				{
					Assert.Equal(new[] { "a.txt.kpt", "b.txt.kpt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
					zip.ExtractToDirectory(extracted);
				}
				// Decrypting the extracted copy shows that the archived .kpt is whole.
				App.Open(form, "pw", Path.Combine(extracted, "b.txt.kpt"));
				Assert.Equal("bbbbbb", File.ReadAllText(App.Output("decrypted/b.txt")));
			});
		}

		[Fact]
		public void OutputIsCleanedWhenTheOptionIsCheckedAndAtStartWhileSavedCheckedKeepingBackupsAndZips()
		{
			Gui.Run(() =>
			{
				Directory.CreateDirectory(App.Output("encrypted"));
				Directory.CreateDirectory(App.Output("backups"));
				Directory.CreateDirectory(App.Output("archived"));
				File.WriteAllText(App.Output("encrypted/old.txt.kpt"), "x");
				File.WriteAllText(App.Output("backups/old.txt.bak"), "x");
				File.WriteAllText(App.Output("archived/old.zip"), "x");

				Form1 form = App.Start();
				// With the option unticked, starting leaves old output alone.
				Assert.True(File.Exists(App.Output("encrypted/old.txt.kpt")));
				// Ticking the option cleans the encrypted output at once, while backups and
				// archived zips stay.
				Priv.Click(form, "cleanOutputDirectoryOnStartUp");
				Assert.False(File.Exists(App.Output("encrypted/old.txt.kpt")));
				Assert.True(File.Exists(App.Output("backups/old.txt.bak")));
				Assert.True(File.Exists(App.Output("archived/old.zip")));

				File.WriteAllText(App.Output("encrypted/new.txt.kpt"), "x");
				// Closing saves the option as ticked, so the next start cleans again.
				form.Close();
				App.Start();
				Assert.False(File.Exists(App.Output("encrypted/new.txt.kpt")));
				Assert.True(File.Exists(App.Output("backups/old.txt.bak")));
			});
		}

		[Fact]
		public void PreferencesAreSavedOnCloseReadBackAndResetToDefaults()
		{
			Gui.Run(() =>
			{
				string[] toggled = { "sameDirectoryAsInputFile", "cleanOutputDirectoryOnStartUp", "deleteOriginalFilesAfterEncrypting",
					"zipArchiveEncryptedFilesAfterEncryption", "preserveFormLocationAcrossRuns", "deleteEncryptedFilesAfterDecryption",
					"autorescheduleMissedJobs", "useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPassword" };
				Form1 form = App.Start();
				// Each click flips one option; the states after flipping are recorded rather than
				// assumed, since defaults differ between options.
				foreach (string option in toggled) Priv.Click(form, option);
				bool[] states = toggled.Select(o => Priv.Menu(form, o).Checked).ToArray();
				form.idleMinutes = 7;
				form.minsBeforeJob = 90;
				form.Location = new System.Drawing.Point(120, 90);
				// The window manager may shift the window, so the place it actually took after
				// pumping is what must come back.
				Gui.Pump(300);
				System.Drawing.Point saved = form.Location;
				form.Close();
				// prefs.txt is written on close, with 16 lines.
				Assert.Equal(16, File.ReadAllLines(Path.Combine(Gui.AppData, "prefs.txt")).Length);

				Form1 again = App.Start();
				Assert.Equal(states, toggled.Select(o => Priv.Menu(again, o).Checked));
				Assert.Equal(saved, again.Location);
				// collectOutputInSingleDirectory stays unticked because sameDirectoryAsInputFile
				// was ticked.
				Assert.False(Priv.Menu(again, "collectOutputInSingleDirectory").Checked);
				Assert.Equal(7, again.idleMinutes);
				Assert.Equal(90, again.minsBeforeJob);

				Priv.Click(again, "setOptionsToDefaultValues");
				Assert.NotNull(Gui.Message("Return all options to defaults?"));
				// After the reset, collect, backup and delete-encrypted are ticked, zip is
				// unticked, and jobs start 30 minutes ahead.
				Assert.True(Priv.Menu(again, "collectOutputInSingleDirectory").Checked);
				Assert.True(Priv.Menu(again, "backupUnencryptedFilesBeforeEncrypting").Checked);
				Assert.True(Priv.Menu(again, "deleteEncryptedFilesAfterDecryption").Checked);
				Assert.False(Priv.Menu(again, "zipArchiveEncryptedFilesAfterEncryption").Checked);
				Assert.Equal(30, again.minsBeforeJob);
			});
		}

		[Fact]
		public void StartMinimizedAndStartWithWindowsOptions()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "programShouldStartMinimizedToSystemTray");
				// The start-with-Windows handler is called directly; it writes the executable path
				// under the Run key.
				Priv.Call(form, "startProgramWhenWindowsLaunchesToolStripMenuItem1_Click", form, EventArgs.Empty);
				using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
					Assert.Equal(Application.ExecutablePath, run.GetValue("ZenvaLia"));
				form.Close();

				// A second form reads the saved start-minimized option and starts minimized and
				// hidden.
				Form1 again = App.Start();
				Assert.Equal(FormWindowState.Minimized, again.WindowState);
				Assert.False(again.Visible);
				Assert.True(Priv.Get<ToolStripMenuItem>(again, "startProgramWhenWindowsLaunchesToolStripMenuItem1").Checked);
				using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
					Assert.Equal(Application.ExecutablePath, run.GetValue("ZenvaLia"));
				// A second call removes the Run value again.
				Priv.Call(again, "startProgramWhenWindowsLaunchesToolStripMenuItem1_Click", again, EventArgs.Empty);
				using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
					Assert.Null(run.GetValue("ZenvaLia"));
			});
		}

		[Fact]
		public void WindowHidesWhenMinimizedAndTheTrayIconRestoresIt()
		{
			Gui.Run(() =>
			{
				string record = App.RecordExplorer();
				Form1 form = App.Start();
				form.WindowState = FormWindowState.Minimized;
				// Minimizing hides the window; 5 s bounds each wait here.
				Gui.PumpUntil(() => !form.Visible, 5);
				// Mono maps the window minimized before it is restored, which hides it again; the
				// tray icon's click still leaves it in the normal state.
				Priv.Call(form, "notifyIcon1_Click", form, EventArgs.Empty);
				Gui.PumpUntil(() => form.WindowState == FormWindowState.Normal, 5);
				// The restore menu item likewise leaves the window visible and in its normal
				// state.
				Priv.Click(form, "restore");
				Gui.PumpUntil(() => form.Visible && form.WindowState == FormWindowState.Normal, 5);

				// Each Explorer runs as its own process: wait for the first before starting the second.
				Priv.Call(form, "Form1_DoubleClick", form, EventArgs.Empty);
				Gui.PumpUntil(() => File.Exists(record) && File.ReadAllLines(record).Length == 1);
				Priv.Call(form, "Form1_MouseClick", form, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				Gui.PumpUntil(() => File.Exists(record) && File.ReadAllLines(record).Length == 2);
				// Double click opens the application data folder, and right click opens the
				// program's own folder.
				Assert.Equal(new[] { form.specFldrAppData, Path.GetDirectoryName(Application.ExecutablePath) }, File.ReadAllLines(record));

				// Escape hides the window and saves preferences.
				Priv.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Escape));
				Gui.PumpUntil(() => !form.Visible);
				Assert.True(File.Exists(Path.Combine(Gui.AppData, "prefs.txt")));
			});
		}

		[Fact]
		public void DonateAsksFirstThenOpensTheDonationPage()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				// Queued replies answer the confirmations in order: Cancel stops before any page
				// is opened.
				Gui.Replies.Enqueue("Cancel");
				Priv.Click(form, "donate");
				Assert.StartsWith("Donate: If you click the \"OK\" button below", Gui.Messages.Single());

				// Mono has no handler for web pages here, so opening the page fails where it is opened.
				Gui.Replies.Enqueue("OK");
				Assert.Throws<Win32Exception>(() => Priv.Click(form, "donate"));
				Assert.Throws<Win32Exception>(() => Priv.Click(form, "onlineDocumentation"));
			});
		}

		[Fact]
		public void ClosingSavesPreferencesAndRemovesFilesListedForDeletion()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string listed = App.NewFile("report.txt", "rejected files");
				// deleteUponExit.txt lists one path per line; closing deletes each listed file and
				// then the list itself.
				File.WriteAllText(Path.Combine(Gui.AppData, "deleteUponExit.txt"), listed + Environment.NewLine);
				form.Close();
				Assert.False(File.Exists(listed));
				Assert.False(File.Exists(Path.Combine(Gui.AppData, "deleteUponExit.txt")));
				// The first line of prefs.txt holds the output-location choice, here the App Data
				// output directory.
				Assert.Equal("output in App Data output directory", File.ReadAllLines(Path.Combine(Gui.AppData, "prefs.txt"))[0]);
			});
		}
	}
}
