/*
 * Drives the job scheduler: frmSched is opened from the main window or made directly, filled in by
 * calling its private handlers, and the job files it saves under jobs/pending are checked. Jobs
 * can also be written straight to disk with App.SaveJob, so the tests on ordering, running and
 * deleting need no dialog. The main form reads pending jobs into jobsCache, runs each one at its
 * time and writes a line for it to jobs/finished.txt.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ZenvaLia.Tests
{
	public class SchedulerTests
	{
		private static string Pending(string name)
		{
			return Path.Combine(Gui.AppData, "jobs", "pending", name);
		}

		/// <summary>A handler that does the steps on frmSched once it has opened, then lets it go.</summary>
		private static Func<Form, bool> OnScheduler(Action<frmSched> steps)
		{
			return f =>
			{
				if (!(f is frmSched)) return false;
				// The steps are queued with BeginInvoke so they run after the window is up rather
				// than inside this handler.
				f.BeginInvoke((Action)(() => steps((frmSched)f)));
				return true;
			};
		}

		private static void SetJobTime(frmSched sched, DateTime when)
		{
			// The job's date comes from one picker and its time of day from the other, so both are
			// set.
			Priv.Get<DateTimePicker>(sched, "dtPickerDDMMYY").Value = when.Date;
			Priv.Get<DateTimePicker>(sched, "dtPickerTime").Value = when;
		}

		private static void Press(frmSched sched, string handler)
		{
			Priv.Call(sched, handler, sched, EventArgs.Empty);
		}

		[Fact]
		public void SchedulerSavesAJobWithItsFilesPasswordAndTime()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string a = App.NewFile("a.txt", "aaaa"), b = App.NewFile("b.txt", "bb");
				DateTime when = DateTime.Now.AddMinutes(10);
				Gui.Handle(OnScheduler(sched =>
				{
					Press(sched, "btnAddFile_Click");
					Priv.Get<TextBox>(sched, "txtJobPassword").Text = "jobpw";
					SetJobTime(sched, when);
					// A job file that can't be written is reported, and the job stays on the form.
					Directory.CreateDirectory(Pending("job1.dat"));
					Press(sched, "btnSave_Click");
					Assert.StartsWith("Error in btnSave_Click()", Gui.Messages.Last());
					// Both files are still listed after the failed save, so the retry saves the
					// same job.
					Assert.Equal(2, Priv.Get<CheckedListBox>(sched, "chkLstFiles").Items.Count);
					Directory.Delete(Pending("job1.dat"));
					Press(sched, "btnSave_Click");
				}), Gui.ChooseFiles(a, b));
				Priv.Click(form, "scheduleJob");

				Assert.NotNull(Gui.Message("Job Saved Successfully"));
				Assert.True(File.Exists(Pending("job1.dat")));
				// The saved time keeps hours and minutes but drops the seconds.
				Assert.Equal(new DateTime(when.Year, when.Month, when.Day, when.Hour, when.Minute, 0), App.JobTime(1));
				// busyWithScheduler is gone once the scheduler has closed; jobCacheNeedsUpdating
				// goes later, once the main form has reread the jobs.
				Assert.False(File.Exists(Path.Combine(Gui.AppData, "busyWithScheduler")));
				Gui.PumpUntil(() => !File.Exists(Path.Combine(Gui.AppData, "jobCacheNeedsUpdating")));
			});
		}

		[Fact]
		public void SchedulerTakesTheJobPasswordFromTheVirtualKeyboard()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPassword");
				string a = App.NewFile("a.txt", "aaaa");
				Form scheduler = null, keyboard = null;
				Gui.Handle(OnScheduler(sched =>
				{
					scheduler = sched;
					Assert.True(Priv.Get<PictureBox>(sched, "picKB").Visible);
					Press(sched, "btnAddFile_Click");
					// picKB opens the keyboard, whose handler below types "a".
					Press(sched, "picKB_Click");
					// momentaryData.txt does not hold the typed character as plain text.
					Assert.NotEqual("a", File.ReadAllLines(Path.Combine(Gui.AppData, "momentaryData.txt"))[0]);
					SetJobTime(sched, DateTime.Now.AddMinutes(10));
					Press(sched, "btnSave_Click");
				}), Gui.ChooseFiles(a), f =>
				{
					if (!(f is frmVirtualKB)) return false;
					keyboard = f;
					f.BeginInvoke((Action)(() =>
					{
						f.Location = new System.Drawing.Point(100, 100);
						Gui.Pump(300);
						Cursor.Position = f.PointToScreen(new System.Drawing.Point(81, 94));
						Priv.Call(f, "frmVirtualKB_Click", f, EventArgs.Empty);
						Gui.Click(f, "Save");
					}));
					return true;
				});
				Priv.Click(form, "scheduleJob");
				Assert.NotNull(Gui.Message("Job Saved Successfully"));
				Assert.True(File.Exists(Pending("job1.dat")));
				Assert.Contains("\u0001a", Encoding.UTF8.GetString(File.ReadAllBytes(Pending("job1.dat"))));
				Assert.True(scheduler.IsDisposed && keyboard.IsDisposed);
			});
		}

		[Fact]
		public void ScheduledJobRunsAtItsTimeAndRestoresThePreferences()
		{
			Gui.Run(() =>
			{
				string a = App.NewFile("a.txt", "aaaa"), b = App.NewFile("b.txt", "bb");
				Form1 first = App.Start();
				Priv.Click(first, "sameDirectoryAsInputFile");
				// Closing saves sameDirectoryAsInputFile as ticked before the job is written.
				first.Close();
				// Due 3 s from now, so it runs soon after the next start.
				App.SaveJob(1, DateTime.Now.AddSeconds(3), "jobpw", a, b);

				Form1 form = App.Start();
				// Waits up to 60 s for the job's line in finished.txt and for the form to be idle.
				Gui.PumpUntil(() => new FileInfo(Path.Combine(Gui.AppData, "jobs", "finished.txt")).Length > 0 && !form.busy, 60);
				Assert.StartsWith("'job1.dat' (2 files) began at ", File.ReadAllText(Path.Combine(Gui.AppData, "jobs", "finished.txt")));
				Assert.False(File.Exists(Pending("job1.dat")));
				// The job writes into App Data output with backups, despite the saved
				// same-directory option.
				Assert.True(File.Exists(App.Output("encrypted/a.txt.kpt")));
				Assert.True(File.Exists(App.Output("backups/b.txt.bak")));
				// A scheduled run shows no completion summary.
				Assert.Null(Gui.Message("Batch Processing Completed"));

				// The job also zips its output as job_*.zip, with the batch comment at the end of
				// the file.
				string zip = Directory.GetFiles(App.Output("archived"), "job_*.zip").Single();
				Assert.EndsWith("file from ZenvaLia batchjob", Encoding.ASCII.GetString(File.ReadAllBytes(zip)));
				// After the job, the user's own options are back: same-directory ticked and
				// zipping off.
				Assert.True(Priv.Menu(form, "sameDirectoryAsInputFile").Checked);
				Assert.False(Priv.Menu(form, "zipArchiveEncryptedFilesAfterEncryption").Checked);
			});
		}

		[Fact]
		public void PendingJobsAreOrderedByTimeAndMissedOnesGoAfterTheLatest()
		{
			Gui.Run(() =>
			{
				string a = App.NewFile("a.txt", "aaaa");
				App.SaveJob(1, DateTime.Now.AddMinutes(30), "pw", a);
				App.SaveJob(2, DateTime.Now.AddHours(-2), "pw", a);
				// A file that is not a job is reported when it is read and does not stop the
				// others.
				File.WriteAllText(Pending("job5.dat"), "not a job");
				Form1 form = App.Start();
				Assert.NotNull(Gui.Message("Error in jobInstanceDeserialized()"));
				// Job 2 was missed, so it is moved to one minute after the latest pending job, job
				// 1.
				Assert.Equal(App.JobTime(1).AddMinutes(1), App.JobTime(2));

				App.SaveJob(3, DateTime.Now.AddMinutes(10), "pw", a);
				Priv.Call(form, "updateJobsCache");
				// Unused slots in jobsCache are null and are skipped.
				object[] cache = Priv.Get<object[]>(form, "jobsCache").Where(j => j != null).ToArray();
				// The cache is in time order: job3 at +10 min, job1 at +30, job2 at +31.
				Assert.Equal(new[] { "job3.dat", "job1.dat", "job2.dat" },
					cache.Select(j => Path.GetFileName((string)j.GetType().GetProperty("JobFilepath").GetValue(j))));

				// This click turns rescheduling of missed jobs off, so job 4, an hour late, keeps
				// its time.
				Priv.Click(form, "autorescheduleMissedJobs");
				App.SaveJob(4, DateTime.Now.AddHours(-1), "pw", a);
				DateTime missed = App.JobTime(4);
				Priv.Call(form, "updateJobsCache");
				Assert.Equal(missed, App.JobTime(4));
			});
		}

		[Fact]
		public void DeleteScheduledJobsCountsConfirmsAndRemovesThem()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				Priv.Click(form, "deleteScheduledJobs");
				Assert.Equal("No scheduled jobs: No job files were found", Gui.Messages.Single());

				string a = App.NewFile("a.txt", "aaaa");
				App.SaveJob(1, DateTime.Now.AddMinutes(30), "pw", a);
				App.SaveJob(2, DateTime.Now.AddMinutes(40), "pw", a);
				Priv.Click(form, "deleteScheduledJobs");
				// The count is shown for confirmation; once it is answered the pending folder is
				// empty.
				Assert.Equal("Job Files To Delete: Job files found: 2  Delete?", Gui.Messages.Last());
				Assert.Empty(Directory.GetFiles(Path.Combine(Gui.AppData, "jobs", "pending")));
			});
		}

		[Fact]
		public void JobDefaultsAreSavedAndReadByTheScheduler()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				// The handler reads value each time a dialog opens, so the same handler sets 7 and
				// then 90.
				int value = 7;
				Gui.Handle(f =>
				{
					if (!f.Text.StartsWith("Set ")) return false;
					Gui.All<NumericUpDown>(f).Single().Value = value;
					Gui.Click(f, "Save");
					return true;
				});
				Priv.Click(form, "defaultIdleMinutesBeforeScheduledJobBegins");
				value = 90;
				Priv.Click(form, "defaultMinutesBeyondNowScheduledJobsBegin");
				string[] prefs = File.ReadAllLines(Path.Combine(Gui.AppData, "prefs.txt"));
				Assert.Equal("Default idle minutes=7", prefs[12]);
				Assert.Equal("Default mins before job launch=90", prefs[13]);

				frmSched sched = new frmSched();
				sched.Show();
				Assert.Equal(7, Priv.Get<NumericUpDown>(sched, "numUpDnMinutes").Value);
				DateTime at = Priv.Get<DateTimePicker>(sched, "dtPickerDDMMYY").Value.Date + Priv.Get<DateTimePicker>(sched, "dtPickerTime").Value.TimeOfDay;
				// The proposed start is about 90 minutes ahead; the range allows for rounding and
				// elapsed time.
				Assert.InRange((at - DateTime.Now).TotalMinutes, 88, 91);
			});
		}

		[Fact]
		public void SchedulerRejectsFilesWithTheirReasonsAndOffersAReportPastFive()
		{
			Gui.Run(() =>
			{
				App.Start();
				frmSched sched = new frmSched();
				sched.Show();
				// With this ticked, .kpt files are refused.
				Priv.Get<CheckBox>(sched, "chkIgnoreEncrypted").Checked = true;
				string a = App.NewFile("a.txt", "aaaa");
				Gui.Handle(Gui.ChooseFiles(a, App.NewFile("empty.txt", ""), App.NewFile("x.kpt", "k"), App.NewFile("Program Files/p.txt", "p")));
				Press(sched, "btnAddFile_Click");
				// The empty, encrypted and Program Files files are rejected, each with its own
				// reason, and a.txt is added.
				string msg = Gui.Message("Files rejected by listbox: 3");
				Assert.Contains("empty.txt' appears to be a zero-length file", msg);
				Assert.Contains("x.kpt' appears to be an encrypted file", msg);
				Assert.Contains("p.txt' appears to be a 'Program Files' file", msg);

				CheckedListBox list = Priv.Get<CheckedListBox>(sched, "chkLstFiles");
				Assert.Equal(new[] { a }, list.Items.Cast<string>());
				Priv.Get<CheckBox>(sched, "chkIgnoreEncrypted").Checked = false;
				// Now files that are not .kpt are refused, so the five new files and a.txt, six in
				// all, are rejected.
				Priv.Get<CheckBox>(sched, "chkIgnoreDecrypted").Checked = true;
				string[] many = Enumerable.Range(1, 5).Select(i => App.NewFile("d" + i + ".txt", "d")).ToArray();
				Gui.Handle(Gui.ChooseFiles(many.Concat(new[] { a }).ToArray()));
				// Past five rejections a report is offered; No declines it.
				Gui.Replies.Enqueue("No");
				Press(sched, "btnAddFile_Click");
				Assert.StartsWith("6 files rejected by listbox: A total of 6 files were rejected", Gui.Messages.Last());
				// The list still holds only a.txt.
				Assert.Single(list.Items);
			});
		}

		[Fact]
		public void SchedulerAddsDirectoriesAndRemovesByExtensionUncheckAndAll()
		{
			Gui.Run(() =>
			{
				App.Start();
				App.NewFile("dir/a.txt", "a");
				App.NewFile("dir/b.doc", "b");
				App.NewFile("dir/sub/c.txt", "c");
				frmSched sched = new frmSched();
				sched.Show();
				CheckedListBox list = Priv.Get<CheckedListBox>(sched, "chkLstFiles");
				Gui.Handle(Gui.ChooseFolder(Path.Combine(Gui.Work, "dir")));
				Priv.Get<RadioButton>(sched, "radRootOnly").Checked = true;
				// Root only adds a.txt and b.doc; with subfolders c.txt is added too, and the two
				// already listed are not repeated.
				Press(sched, "btnAddDirFiles_Click");
				Assert.Equal(2, list.Items.Count);
				Priv.Get<RadioButton>(sched, "radGetSubdirFiles").Checked = true;
				Press(sched, "btnAddDirFiles_Click");
				Assert.Equal(3, list.Items.Count);

				ComboBox extensions = Priv.Get<ComboBox>(sched, "cboExtensions");
				extensions.SelectedIndex = extensions.Items.IndexOf(".txt");
				// Removing .txt takes a.txt and c.txt and leaves b.doc.
				Press(sched, "btnRemoveExtMatches_Click");
				Assert.Equal("Items removed: Items from the listbox: 2", Gui.Messages.Last());
				Assert.EndsWith("b.doc", (string)list.Items.Cast<string>().Single());

				// Adding the folder again puts a.txt second of three, so unchecking the first and
				// third below leaves it alone.
				Press(sched, "btnAddDirFiles_Click");
				// A folder that can't be read is reported; files unchecked after it, two at once, both go.
				Gui.Handle(Gui.ChooseFolder(Path.Combine(Gui.Work, "gone")));
				Press(sched, "btnAddDirFiles_Click");
				Assert.StartsWith("An Exception Occurred: ", Gui.Messages.Last());
				list.SetItemChecked(0, false);
				list.SetItemChecked(2, false);
				// Unchecked items go only after the check event, so the list is pumped until one
				// remains.
				Gui.PumpUntil(() => list.Items.Count == 1);
				Assert.EndsWith("a.txt", (string)list.Items[0]);
				Press(sched, "btnRemoveAll_Click");
				Assert.Empty(list.Items);
				// An empty list disables Save.
				Assert.False(Priv.Get<Button>(sched, "btnSave").Enabled);
			});
		}

		[Fact]
		public void SchedulerRefusesAMissingPasswordAPastTimeAndTooLittleIdleTime()
		{
			Gui.Run(() =>
			{
				App.Start();
				frmSched sched = new frmSched();
				sched.Show();
				Gui.Handle(Gui.ChooseFiles(App.NewFile("a.txt", "aaaa")));
				Press(sched, "btnAddFile_Click");
				// Saving with no password is refused first.
				Press(sched, "btnSave_Click");
				Assert.Equal("No job password: You have not yet entered a password for this job to utilize.", Gui.Messages.Last());

				Priv.Get<TextBox>(sched, "txtJobPassword").Text = "pw";
				// A time three hours in the past is refused.
				SetJobTime(sched, DateTime.Now.AddHours(-3));
				Press(sched, "btnSave_Click");
				Assert.StartsWith("Invalid DateTime: The date and time you selected is in the past by this many hours: ", Gui.Messages.Last());

				SetJobTime(sched, DateTime.Now.AddMinutes(5));
				Priv.Get<CheckBox>(sched, "chkIdleRequired").Checked = true;
				Priv.Get<NumericUpDown>(sched, "numUpDnMinutes").Value = 30;
				Press(sched, "btnSave_Click");
				// Five minutes ahead can't hold 30 required idle minutes, and none of the three
				// attempts wrote a job file.
				Assert.StartsWith("Selected Date/Time won't accomodate required System Idle Time: ", Gui.Messages.Last());
				Assert.False(File.Exists(Pending("job1.dat")));
			});
		}

		[Fact]
		public void SchedulerIsRefusedWhenTwelveJobsArePending()
		{
			Gui.Run(() =>
			{
				string record = App.RecordExplorer();
				string a = App.NewFile("a.txt", "aaaa");
				// Twelve pending jobs, one for each hour ahead.
				for (int i = 1; i <= 12; i++) App.SaveJob(i, DateTime.Now.AddHours(i), "pw", a);
				Form1 form = App.Start();
				Priv.Click(form, "scheduleJob");
				// Scheduling is refused at this limit, and the pending folder is opened in
				// Explorer instead of frmSched.
				Assert.StartsWith("Maximum jobs already saved to disk: ", Gui.Messages.Single());
				Gui.PumpUntil(() => File.Exists(record));
				Assert.Equal(form.jobsPendingFldr, File.ReadAllText(record).Trim());
				Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmSched);
			});
		}
	}
}
