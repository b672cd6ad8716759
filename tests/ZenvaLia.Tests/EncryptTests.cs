using System.IO;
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
				string file = Path.Combine(Gui.Work, "notes.txt");
				File.WriteAllText(file, "secret text");
				Form1 form = new Form1();
				form.Show();
				Gui.Handle(Gui.ChooseFiles(file), Gui.TypePassword("pw1"));
				Priv.Click(form, "open");
				Gui.PumpUntil(() => Gui.Message("Batch Processing Completed") != null);
				Assert.Contains("Files processed: 1, totaling 11  bytes", Gui.Message("Batch Processing Completed"));
				Assert.True(File.Exists(Path.Combine(Gui.AppData, "output/encrypted/notes.txt.kpt")));
			});
		}
	}
}
