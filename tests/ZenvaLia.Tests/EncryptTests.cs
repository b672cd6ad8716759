/*
 * Runs whole encrypt and decrypt passes through the main window, answering its dialogs as a user
 * would and checking output under App Data or beside the input. Each test starts a fresh Form1
 * inside Gui.Run, and the messages the program shows are collected in Gui.Messages and found by
 * their opening words. Several tests depend on order: a file is encrypted first so that its .kpt
 * exists for the decrypt step that follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZenvaLia.Tests
{
	public class EncryptTests
	{
		[Fact]
		public void FileOpenEncryptsOneFileIntoAppDataOutput()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string summary = App.Open(form, "pw1", App.NewFile("notes.txt", "secret text"));
				// notes.txt holds 11 bytes, which the summary reports as "11  bytes".
				Assert.StartsWith("Batch Processing Completed: Files processed: 1, totaling 11  bytes", summary);
				byte[] encrypted = File.ReadAllBytes(App.Output("encrypted/notes.txt.kpt"));
				// The 11 plaintext bytes come out as 16 in the .kpt.
				Assert.Equal(16, encrypted.Length);
				Assert.NotEqual("secret text", System.Text.Encoding.ASCII.GetString(encrypted, 0, 11));
			});
		}

		[Fact]
		public void DecryptingAKptGivesTheOriginalBackAndDeletesTheKpt()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				App.Open(form, "pw1", App.NewFile("notes.txt", "secret text"));
				string kpt = App.Output("encrypted/notes.txt.kpt");
				// The same Open step decrypts when given the .kpt, writing decrypted/notes.txt and
				// deleting the .kpt.
				Assert.StartsWith("Batch Processing Completed: Files processed: 1", App.Open(form, "pw1", kpt));
				Assert.Equal("secret text", File.ReadAllText(App.Output("decrypted/notes.txt")));
				Assert.False(File.Exists(kpt));

				// A longer extension comes back whole; a wrong password leaves no output and is reported.
				App.Open(form, "pw1", App.NewFile("report.docx", "report body"));
				string report = App.Output("encrypted/report.docx.kpt");
				// The failed attempt must leave report.docx.kpt in place, because the retry below
				// decrypts that same file.
				Assert.Contains("File \"report.docx.kpt\" could not be decrypted: ", App.Open(form, "wrong", report));
				Assert.False(File.Exists(App.Output("decrypted/report.docx")));
				App.Open(form, "pw1", report);
				Assert.Equal("report body", File.ReadAllText(App.Output("decrypted/report.docx")));
			});
		}

		[Fact]
		public void PasswordDialogRefusesAnEmptyPasswordAndRevealsCharacters()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				// An earlier run comes first, so the password dialog the form keeps has already
				// been used once.
				App.Open(form, "earlier", App.NewFile("earlier.txt", "e"));
				string file = App.NewFile("notes.txt", "secret text");
				bool revealed = false;
				int shown = 0;
				Gui.Handle(Gui.ChooseFiles(file), f =>
				{
					if (!f.Text.StartsWith("Supply password")) return false;
					// First showing: reveal is ticked, so the box must show its characters
					// (PasswordChar '\0'); Use is clicked with the box empty, so the dialog comes
					// back.
					if (shown++ == 0)
					{
						CheckBox reveal = Gui.All<CheckBox>(f).Single(c => c.Text == "Reveal password characters");
						reveal.Checked = true;
						revealed = Gui.All<TextBox>(f).Single().PasswordChar == '\0';
						Gui.Click(f, "Use this password");
						return false;
					}
					// Second showing: the dialog is canceled only once the zero-length message has
					// been shown, which ends the operation.
					if (Gui.Message("Zero-length password is invalid") == null) return false;
					Gui.Click(f, "Cancel");
					return true;
				});
				Priv.Click(form, "open");
				// No summary ends this run, so a fixed pump replaces App.Open's wait.
				Gui.Pump(300);
				Assert.True(revealed);
				Assert.NotNull(Gui.Message("Zero-length password is invalid"));
				Assert.False(form.busy);
				Assert.False(File.Exists(App.Output("encrypted/notes.txt.kpt")));
			});
		}

		[Fact]
		public void ZeroLengthAndProgramFilesFilesAreNotEncrypted()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string empty = App.NewFile("empty.txt", "");
				// A folder named Program Files makes the file disallowed, wherever that folder
				// sits.
				string installed = App.NewFile("Program Files/app.cfg", "x");

				string summary = App.Open(form, "pw", empty);
				Assert.Contains("File \"empty.txt\" could not be encrypted because it is a zero-length file.", summary);
				Assert.False(File.Exists(App.Output("encrypted/empty.txt.kpt")));

				Gui.Messages.Clear();
				Gui.Handle(Gui.ChooseFiles(installed));
				Priv.Click(form, "open");
				// A disallowed single file is refused before any processing, so this refusal is
				// the only message and the form never becomes busy.
				Assert.StartsWith("Disallowed file: app.cfg: \"ZenvaLia\" will not read-from or write-to a Program Files", Gui.Messages.Single());
				Assert.False(form.busy);
			});
		}

		[Fact]
		public void BatchOfDroppedFilesAndFoldersProcessesEveryFile()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string single = App.NewFile("a.txt", "aaaa");
				App.NewFile("dir/b.txt", "bb");
				App.NewFile("dir/sub/c.txt", "cccccc");
				List<string> titles = new List<string>();
				// The window title carries per-file progress, so each change is recorded.
				form.TextChanged += (s, e) => titles.Add(form.Text);
				Gui.Handle(Gui.TypePassword("pw"));

				// The folder is walked recursively, so dir/b.txt and dir/sub/c.txt are processed
				// along with a.txt.
				App.Drop(form, single, Path.Combine(Gui.Work, "dir"));
				Gui.PumpUntil(() => Gui.Message("Batch Processing Completed") != null);

				// 4 + 2 + 6 = 12 bytes over 3 files.
				Assert.StartsWith("Batch Processing Completed: Files processed: 3, totaling 12  bytes", Gui.Message("Batch Processing Completed"));
				foreach (string name in new[] { "a.txt", "b.txt", "c.txt" }) Assert.True(File.Exists(App.Output("encrypted/" + name + ".kpt")), name);
				Assert.Contains(titles, t => t.EndsWith(" of 3)"));
			});
		}

		[Fact]
		public void SeveralFilesFromFileOpenListTheDisallowedOnes()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				// One disallowed file out of two is reported first, and the other is still
				// processed: 4 bytes.
				string summary = App.Open(form, "pw", App.NewFile("a.txt", "aaaa"), App.NewFile("Program Files/b.txt", "bb"));
				Assert.NotNull(Gui.Message("1 of 2 files disallowed: The following were disallowed"));
				Assert.StartsWith("Batch Processing Completed: Files processed: 1, totaling 4  bytes", summary);
				Assert.False(File.Exists(App.Output("encrypted/b.txt.kpt")));
			});
		}

		[Fact]
		public void ProgressIsReportedOncePerPercentWhileEncryptingAndDecrypting()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				List<int> percents = new List<int>();
				// Reports whose UserState is "fileOnlyOne" are the single-file progress reports.
				Priv.Get<BackgroundWorker>(form, "batchWorker").ProgressChanged += (s, e) =>
				{
					if ((string)e.UserState == "fileOnlyOne") percents.Add(e.ProgressPercentage);
				};
				string file = Path.Combine(Gui.Work, "one.bin");
				// 1 MiB of zeros gives enough work for many distinct percentages.
				File.WriteAllBytes(file, new byte[1024 * 1024]);
				// The second pass decrypts the .kpt the first pass made, so their order matters.
				foreach (string input in new[] { file, App.Output("encrypted/one.bin.kpt") })
				{
					percents.Clear();
					App.Open(form, "pw", input);
					// No percentage is reported twice, and the last report is 100.
					Assert.Equal(percents.Distinct(), percents);
					Assert.Equal(100, percents.Last());
				}
				Assert.Equal(new byte[1024 * 1024], File.ReadAllBytes(App.Output("decrypted/one.bin")));
			});
		}

		[Fact]
		public void ShortcutIsProcessedAsItsTarget()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string target = App.NewFile("target.txt", "target text");
				// The shortcut's LinkInfo points at target.txt.
				string link = App.Shortcut("target.lnk", target);
				byte[] linkBytes = File.ReadAllBytes(link);

				App.Open(form, "pw", link);
				Assert.True(File.Exists(App.Output("encrypted/target.txt.kpt")));
				Assert.False(File.Exists(App.Output("encrypted/target.lnk.kpt")));
				// The .lnk itself is left byte for byte unchanged.
				Assert.Equal(linkBytes, File.ReadAllBytes(link));
			});
		}

		[Fact]
		public void CancelStopsTheOperationAndClosingWhileBusyIsRefused()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string big = Path.Combine(Gui.Work, "big.bin");
				// Large enough that the backup and encryption still run when the cancel is confirmed.
				using (FileStream fs = File.Create(big)) fs.SetLength(256L * 1024 * 1024);
				Gui.Handle(Gui.ChooseFiles(big), Gui.TypePassword("pw"));
				// Open is clicked without pumping, so the checks below run while the 256 MiB file
				// is still being processed.
				Priv.Click(form, "open");
				Assert.True(form.busy);

				// Closing while busy is refused with a message, and the form stays alive.
				form.Close();
				Assert.NotNull(Gui.Message("Busy!: One or more files are currently being processed!"));
				Assert.False(form.IsDisposed);
				// A drop while busy is refused the same way, giving two Busy messages.
				App.Drop(form, App.NewFile("late.txt", "late"));
				Assert.Equal(2, Gui.Messages.Count(m => m.StartsWith("Busy!")));

				// Cancel first asks for confirmation; the operation then ends with a canceled
				// message and no completion summary.
				Priv.Call(form, "btnCancel_Click", form, EventArgs.Empty);
				Gui.PumpUntil(() => Gui.Message("Operation was Canceled") != null);
				Assert.Equal("Operation was Canceled: The file or batch operation was canceled.", Gui.Message("Operation was Canceled"));
				Assert.NotNull(Gui.Message("Cancel?: There is a file or batch operation in progress."));
				Assert.Null(Gui.Message("Batch Processing Completed"));
				// Removes the working folder's parent, with the large file in it, once the checks
				// are done.
				Directory.Delete(Path.GetDirectoryName(Gui.Work), true);
			});
		}

		[Fact]
		public void VirtualKeyboardPasswordIsUsedForTheOperation()
		{
			Gui.Run(() =>
			{
				Form1 form = App.Start();
				string file = App.NewFile("notes.txt", "secret text");
				// Turns the keyboard option on, so the next operation asks for its password
				// through frmVirtualKB.
				Priv.Click(form, "useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPassword");
				// Places of the keys in the keyboard's client area: Shift, A, b, c.
				Point[] keys = { new Point(37, 128), new Point(81, 94), new Point(228, 128), new Point(164, 128) };
				Form keyboard = null;
				Gui.Handle(Gui.ChooseFiles(file), f =>
				{
					if (!(f is frmVirtualKB)) return false;
					keyboard = f;
					// BeginInvoke queues the key presses so they happen once the keyboard is up,
					// not inside this handler.
					f.BeginInvoke((Action)(() =>
					{
						// Elsewhere than where the keys' places were measured (client area centred on the screen).
						f.Location = new Point(100, 100);
						Gui.Pump(300);
						foreach (Point key in keys)
						{
							// frmVirtualKB_Click works from the cursor position, so the cursor is
							// set to each key's place in screen coordinates before the call.
							Cursor.Position = f.PointToScreen(key);
							Priv.Call(f, "frmVirtualKB_Click", f, EventArgs.Empty);
						}
						// Shift then a, b, c types "Abc"; Save hands it to the operation.
						Gui.Click(f, "Save");
					}));
					return true;
				});
				Priv.Click(form, "open");
				Gui.PumpUntil(() => Gui.Message("Batch Processing Completed") != null);
				Assert.NotNull(Gui.Message("Password Okay"));
				// The keyboard's momentary file is gone once the password has been used.
				Assert.False(File.Exists(Path.Combine(Gui.AppData, "momentaryData.txt")));
				Assert.True(keyboard.IsDisposed);

				// A second click turns the option off, so App.Open types "Abc" in the ordinary
				// dialog and decrypts what the keyboard password encrypted.
				Priv.Click(form, "useVirtualKeyboardToAvoidKeyloggerRiskWhenEnteringPassword");
				App.Open(form, "Abc", App.Output("encrypted/notes.txt.kpt"));
				Assert.Equal("secret text", File.ReadAllText(App.Output("decrypted/notes.txt")));
				// Mono ends the process when an undisposed dialog and its message boxes are finalized together.
				Assert.True(Priv.Get<Form>(form, "frmGetPassword").IsDisposed);
			});
		}
	}
}
