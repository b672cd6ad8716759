/*
 * Drives the main window through the steps a user takes: Start shows it, Open and Drop give it
 * files, and the other helpers prepare files under Gui.Work and Gui.AppData. Open registers the
 * dialog answers before it clicks, because the file chooser and the password prompt open inside
 * that click. SaveJob and JobTime write and read job files with BinaryFormatter through
 * reflection, so the scheduler finds files in the form it saves itself. RecordExplorer and
 * Shortcut build files on disk that let tests see which folders the program opens and follow a
 * .lnk to its target.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace ZenvaLia.Tests
{
	/// <summary>Steps of the program that several tests take, done as a user does them.</summary>
	static class App
	{
		public static Form1 Start()
		{
			Form1 form = new Form1();
			form.Show();
			// Pumping for 100 ms lets the window finish showing before a test clicks anything.
			Gui.Pump(100);
			return form;
		}

		public static string Output(string relative)
		{
			return Path.Combine(Gui.AppData, "output", relative);
		}

		public static string NewFile(string name, string text)
		{
			// Subfolders in the name, such as Program Files/app.cfg, are created first.
			string path = Path.Combine(Gui.Work, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>File > Open with these files and this password; waits for the summary.</summary>
		public static string Open(Form1 form, string password, params string[] files)
		{
			// Clearing first means the Gui.Message lookups below see only messages from this run.
			Gui.Messages.Clear();
			Gui.Handle(Gui.ChooseFiles(files), Gui.TypePassword(password));
			Priv.Click(form, "open");
			// Either message ends the wait; the second wait lets busy clear too, so the next call
			// starts on an idle form.
			Gui.PumpUntil(() => Gui.Message("Batch Processing Completed") != null || Gui.Message("Operation was Canceled") != null);
			Gui.PumpUntil(() => !form.busy);
			// A canceled run has no completion message, so Open then returns null.
			return Gui.Message("Batch Processing Completed");
		}

		/// <summary>Drops files and folders on the window, as Explorer would.</summary>
		public static void Drop(Form1 form, params string[] paths)
		{
			DataObject data = new DataObject(DataFormats.FileDrop, paths);
			// Calls the private DragDrop handler directly with FileDrop data, the format Explorer
			// gives for dropped files.
			Priv.Call(form, "Form1_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
		}

		/// <summary>Puts a recording explorer.exe first on PATH; returns the file its arguments go to.</summary>
		public static string RecordExplorer()
		{
			string dir = Directory.CreateDirectory(Path.Combine(Gui.Work, "..", "bin")).FullName;
			string record = Path.Combine(dir, "explorer.txt");
			// The script appends all its arguments as one line to the record, so each launch adds
			// exactly one line.
			File.WriteAllText(Path.Combine(dir, "explorer.exe"), "#!/bin/sh\necho \"$@\" >> '" + record + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "explorer.exe")).WaitForExit();
			// Prepended with ':' so this directory is searched first when the program starts
			// explorer.
			Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
			return record;
		}

		/// <summary>Writes a job file as frmSched saves it.</summary>
		public static void SaveJob(int number, DateTime when, string password, params string[] files)
		{
			// The job class is found by its full name and built with Activator allowing a
			// non-public constructor (true).
			Type type = typeof(Form1).Assembly.GetType("ZenvaLia.clsJobInfo");
			object job = Activator.CreateInstance(type, true);
			// The same path is stored in SavePath, and jobN.dat is the name the scheduler lists
			// and deletes.
			string path = Path.Combine(Gui.AppData, "jobs", "pending", "job" + number + ".dat");
			type.GetProperty("FileList").SetValue(job, files.ToList());
			type.GetProperty("SavePath").SetValue(job, path);
			type.GetProperty("DT_Job").SetValue(job, when);
			type.GetProperty("DT_Save").SetValue(job, DateTime.Now);
			type.GetProperty("JobPassword").SetValue(job, password);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (FileStream fs = File.Create(path)) new BinaryFormatter().Serialize(fs, job);
		}

		public static DateTime JobTime(int number)
		{
			using (FileStream fs = File.OpenRead(Path.Combine(Gui.AppData, "jobs", "pending", "job" + number + ".dat")))
			{
				object job = new BinaryFormatter().Deserialize(fs);
				return (DateTime)job.GetType().GetProperty("DT_Job").GetValue(job);
			}
		}

		/// <summary>Writes a Windows shortcut (.lnk) whose LinkInfo holds the target's local path.</summary>
		public static string Shortcut(string name, string target)
		{
			// The path is written with a trailing NUL, since LocalBasePath is a NUL-terminated
			// string.
			byte[] basePath = Encoding.Default.GetBytes(target + "\0");
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(0x4C);
			w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
			w.Write(0x2);                       // LinkFlags: HasLinkInfo
			// Pads the header to 76 bytes: 24 have been written so far (size 4, GUID 16, flags 4).
			w.Write(new byte[76 - 24]);
			// For a target of 7 bytes with its NUL, LinkInfoSize is 28 + 17 + 7 + 1 = 53, the
			// final 1 being the empty common path suffix written last.
			int volumeId = 0x11, header = 0x1C;
			w.Write(header + volumeId + basePath.Length + 1);   // LinkInfoSize
			w.Write(header);
			w.Write(0x1);                       // VolumeIDAndLocalBasePath
			w.Write(header);                    // VolumeIDOffset
			w.Write(header + volumeId);         // LocalBasePathOffset
			w.Write(0);
			w.Write(header + volumeId + basePath.Length);       // CommonPathSuffixOffset
			// VolumeID fields: its size 17, drive type, serial number and label offset, then a
			// one-byte empty label, so 4 + 4 + 4 + 4 + 1 = 17 bytes.
			w.Write(volumeId); w.Write(3); w.Write(0); w.Write(0x10); w.Write((byte)0);
			w.Write(basePath);
			// Empty CommonPathSuffix, at the offset written above.
			w.Write((byte)0);
			string path = Path.Combine(Gui.Work, name);
			File.WriteAllBytes(path, ms.ToArray());
			return path;
		}
	}
}
