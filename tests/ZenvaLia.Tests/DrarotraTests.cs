/*
 * Checks the Drarotra helper classes alone, without any window: size and duration wording,
 * recursive file listing, and zip writing. The zip test reads its archive back with
 * System.IO.Compression, so the written format is judged by an independent reader as well as by
 * its raw bytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Drarotra.Conversions.GetDurationDescription;
using Drarotra.Conversions.GetFilesizeDescription;
using Drarotra.FilesAndDirectories.ZipStorer;
using Drarotra.FilesDirectories.GetFilesRecursively;
using Xunit;

namespace ZenvaLia.Tests
{
	public class DrarotraTests
	{
		/// <summary>
		/// Each unit is 1024 of the one below: 1536 / 1024 = 1.5 gives "1.500  Kb", while 1023
		/// stays in bytes with no decimals; two spaces part number and unit.
		/// </summary>
		[Theory]
		[InlineData(1023.0, "1023  bytes")]
		[InlineData(1536.0, "1.500  Kb")]
		[InlineData(1048576.0, "1.000  Mb")]
		[InlineData(1073741824.0 * 2.5, "2.500  Gb")]
		[InlineData(1099511627776.0, "1.000  Tb")]
		public void FilesizeDescriptionPicksTheLargestUnit(double bytes, string expected)
		{
			Assert.Equal(expected, clsGetFilesizeDescription.getFilesizeDesc(bytes));
		}

		/// <summary>
		/// 999 ms stays in milliseconds, 1500 ms / 1000 = 1.5 seconds, and 90000 ms / 60000 = 1.5
		/// minutes.
		/// </summary>
		[Theory]
		[InlineData(999.0, "999 milliseconds")]
		[InlineData(1500.0, "1.500 seconds")]
		[InlineData(90000.0, "1.500 minutes")]
		public void DurationDescriptionPicksTheUnit(double ms, string expected)
		{
			Assert.Equal(expected, clsGetDurationDesc.getDurationDesc(ms));
		}

		[Fact]
		public void FilesAreListedRecursivelyAndSubdirectoriesCountedOneLevel()
		{
			string root = Path.Combine(Path.GetTempPath(), "zv-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "a", "deep"));
			Directory.CreateDirectory(Path.Combine(root, "b"));
			File.WriteAllText(Path.Combine(root, "top.txt"), "1");
			File.WriteAllText(Path.Combine(root, "a", "deep", "low.txt"), "2");
			File.WriteAllText(Path.Combine(root, "b", "mid.txt"), "3");

			Assert.Equal(new[] { "low.txt", "mid.txt", "top.txt" },
				clsGetFilesRecursively.GetFilesRecursively(root).Select(Path.GetFileName).OrderBy(n => n));
			// Only a and b count; a/deep lies one level further down.
			Assert.Equal(2, clsGetFilesRecursively.getNumOfSubdirs(root));
			// A missing root gives an empty list rather than an exception.
			Assert.Empty(clsGetFilesRecursively.GetFilesRecursively(Path.Combine(root, "missing")));
		}

		[Fact]
		public void ZipStorerWritesDeflatedEntriesAndTheArchiveComment()
		{
			string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zv-" + Guid.NewGuid().ToString("N"))).FullName;
			string source = Path.Combine(root, "data.kpt");
			File.WriteAllText(source, new string('z', 5000));

			// The empty comment covers the zero-length case; naming each archive out<length>.zip
			// keeps the two apart.
			foreach (string comment in new[] { "file from ZenvaLia batchjob", "" })
			{
				string zipPath = Path.Combine(root, "out" + comment.Length + ".zip");
				clsZipStorer zip = clsZipStorer.Create(zipPath, comment);
				zip.AddFile(clsZipStorer.Compression.Deflate, source, "inside.kpt", "");
				zip.Close();

				byte[] bytes = File.ReadAllBytes(zipPath);
				// The end record's comment length is the two bytes just before the comment at the
				// end of the file: 27 for the first comment, 0 for the empty one.
				Assert.Equal(comment.Length, BitConverter.ToUInt16(bytes, bytes.Length - comment.Length - 2));
				Assert.EndsWith(comment, Encoding.ASCII.GetString(bytes));
				using (ZipArchive archive = ZipFile.OpenRead(zipPath))
				{
					ZipArchiveEntry entry = archive.Entries.Single();
					Assert.Equal("inside.kpt", entry.FullName);
					// 5000 repeated characters must shrink if Deflate was really used.
					Assert.True(entry.CompressedLength < 5000);
					using (StreamReader reader = new StreamReader(entry.Open())) Assert.Equal(new string('z', 5000), reader.ReadToEnd());
				}
			}
		}
	}
}
