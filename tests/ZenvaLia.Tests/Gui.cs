using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenvaLia.Tests
{
	/// <summary>
	/// Runs the program's forms on one UI thread, as a user would use them: a timer
	/// answers each modal dialog that opens (message boxes are recorded and answered "OK"/"Yes"
	/// unless a reply is queued; other dialogs go to the test's own handler).
	/// </summary>
	static class Gui
	{
		public static readonly List<string> Messages = new List<string>();
		public static readonly Queue<string> Replies = new Queue<string>();
		public static Func<Form, bool> Handler;
		public static string AppData, Work;

		private static readonly List<Exception> errors = new List<Exception>();
		private static readonly HashSet<Form> answered = new HashSet<Form>();
		private static readonly FieldInfo msgText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
			.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>
		/// Gives the test a new app data folder (XDG_CONFIG_HOME) and work folder, then runs body on
		/// a UI thread and rethrows what it threw.
		/// </summary>
		public static void Run(Action body)
		{
			string root = Path.Combine(Path.GetTempPath(), "zv-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			AppData = Path.Combine(root, "config", "Drarotra", "ZenvaLia");
			Work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
			Messages.Clear(); Replies.Clear(); answered.Clear(); Handler = null;

			ExceptionDispatchInfo error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			work.Add(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) => AnswerDialogs();
				timer.Start();
				try
				{
					body();
					if (errors.Count > 0) throw errors[0];
				}
				catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
				finally
				{
					timer.Dispose();
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
					Pump(100);
					errors.Clear();
					done.Set();
				}
			});
			if (!done.WaitOne(TimeSpan.FromMinutes(3))) throw new TimeoutException("UI thread did not finish; messages: " + string.Join(" | ", Messages));
			if (error != null) error.Throw();
		}

		// Mono's Windows Forms posts every synchronization-context callback to the thread that
		// first made one, so all the tests' forms live on this one thread.
		private static readonly BlockingCollection<Action> work = StartUiThread();

		private static BlockingCollection<Action> StartUiThread()
		{
			BlockingCollection<Action> queue = new BlockingCollection<Action>();
			Thread thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				Application.ThreadException += (s, e) =>
				{
					// Mono still delivers X events to windows of forms already disposed; those
					// failures inside Windows Forms are not the program's.
					bool stale = (e.Exception is ObjectDisposedException || e.Exception is NullReferenceException)
						&& e.Exception.TargetSite != null && e.Exception.TargetSite.DeclaringType.Assembly == typeof(Form).Assembly;
					if (!stale) errors.Add(e.Exception);
				};
				foreach (Action action in queue.GetConsumingEnumerable()) action();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return queue;
		}

		/// <summary>Pumps messages until cond holds; fails after the timeout.</summary>
		public static void PumpUntil(Func<bool> cond, int seconds = 30)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!cond())
			{
				if (errors.Count > 0) throw errors[0];
				if (sw.Elapsed.TotalSeconds > seconds) throw new TimeoutException("Condition not met; messages: " + string.Join(" | ", Messages));
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public static void Pump(int milliseconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (sw.ElapsedMilliseconds < milliseconds) { Application.DoEvents(); Thread.Sleep(20); }
		}

		/// <summary>Clicks the button with this text on the form, once its turn in the message loop comes.</summary>
		public static void Click(Form form, string buttonText)
		{
			Button button = All<Button>(form).First(b => b.Text.Replace("&", "") == buttonText);
			form.BeginInvoke((Action)(() => button.PerformClick()));
		}

		public static IEnumerable<T> All<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T) yield return (T)c;
				foreach (T child in All<T>(c)) yield return child;
			}
		}

		/// <summary>A handler for Form1's password dialog: types the password and uses it.</summary>
		public static Func<Form, bool> TypePassword(string password)
		{
			return f =>
			{
				if (!f.Text.StartsWith("Supply password")) return false;
				All<TextBox>(f).First().Text = password;
				Click(f, "Use this password");
				return true;
			};
		}

		/// <summary>A handler for file dialogs: types the paths (quoted when several) and opens them.</summary>
		public static Func<Form, bool> ChooseFiles(params string[] paths)
		{
			return f =>
			{
				FileDialog dialog = Owner(f) as FileDialog;
				if (dialog == null) return false;
				ComboBox name = Priv.Get<ComboBox>(dialog, "fileNameComboBox");
				name.Text = paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + p + "\""));
				Button open = Priv.Get<Button>(dialog, "openSaveButton");
				f.BeginInvoke((Action)(() => open.PerformClick()));
				return true;
			};
		}

		/// <summary>A handler for the folder dialog: selects the folder.</summary>
		public static Func<Form, bool> ChooseFolder(string path)
		{
			return f =>
			{
				FolderBrowserDialog dialog = Owner(f) as FolderBrowserDialog;
				if (dialog == null) return false;
				typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
				f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.OK));
				return true;
			};
		}

		private static object Owner(Form f)
		{
			FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
			return owner == null ? null : owner.GetValue(f);
		}

		/// <summary>Handles each dialog with the first of these handlers that takes it.</summary>
		public static void Handle(params Func<Form, bool>[] handlers)
		{
			Handler = f => handlers.Any(h => h(f));
		}

		public static string Message(string start)
		{
			return Messages.FirstOrDefault(m => m.StartsWith(start));
		}

		private static void AnswerDialogs()
		{
			// After a failure in the program, close its dialogs so that the test can end.
			if (errors.Count > 0)
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.Cancel;
				return;
			}
			Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
			if (form == null) return;
			if (msgText.DeclaringType.IsInstanceOfType(form))
			{
				answered.Add(form);
				Messages.Add(form.Text + ": " + msgText.GetValue(form));
				string reply = Replies.Count > 0 ? Replies.Dequeue() : All<Button>(form).Any(b => b.Text == "Yes") ? "Yes" : "OK";
				Click(form, reply);
			}
			else if (Handler != null && Handler(form)) answered.Add(form);
		}
	}

	/// <summary>Reaches the forms' private members, as the forms themselves use them.</summary>
	static class Priv
	{
		private const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		public static object Call(object target, string method, params object[] args)
		{
			try { return target.GetType().GetMethod(method, All).Invoke(target, args); }
			catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
		}

		public static T Get<T>(object target, string field)
		{
			Type type = target.GetType();
			while (type.GetField(field, All) == null) type = type.BaseType;
			return (T)type.GetField(field, All).GetValue(target);
		}

		public static ToolStripMenuItem Menu(Form1 form, string name)
		{
			return Get<ToolStripMenuItem>(form, name + "ToolStripMenuItem");
		}

		public static void Click(Form1 form, string menuName)
		{
			Call(form, menuName + "ToolStripMenuItem_Click", form, EventArgs.Empty);
		}
	}
}
