// Stand-in for the Windows Shell's COM library (Shell32), which is not on these machines. It holds
// only the members that ZenvaLia calls to find a shortcut's target: Shell.NameSpace, Folder.ParseName,
// FolderItem.GetLink and ShellLinkObject.Path. The target is read from the .lnk file itself, in the
// Shell Link binary format: the header, the optional ID list, then LinkInfo with the local base path.
namespace Shell32
{
	using System;
	using System.IO;
	using System.Text;

	public class Shell
	{
		public Folder NameSpace(object vDir)
		{
			return new Folder(Convert.ToString(vDir));
		}
	}

	public class Folder
	{
		private string folderPath;

		public Folder(string folderPath)
		{
			this.folderPath = folderPath;
		}

		/// <summary>
		/// Gives null when the folder holds no such file.
		/// </summary>
		public FolderItem ParseName(string bName)
		{
			string itemPath = Path.Combine(folderPath, bName);
			if (!File.Exists(itemPath)) return null;
			return new FolderItem(itemPath);
		}
	}

	public class FolderItem
	{
		private string itemPath;

		public FolderItem(string itemPath)
		{
			this.itemPath = itemPath;
		}

		public object GetLink
		{
			get { return new ShellLinkObject(itemPath); }
		}
	}

	public class ShellLinkObject
	{
		private const int HeaderSize = 0x4C;
		private const uint HasLinkTargetIDList = 0x1;
		private const uint HasLinkInfo = 0x2;
		private const uint VolumeIDAndLocalBasePath = 0x1;

		private string linkPath;

		public ShellLinkObject(string linkPath)
		{
			this.linkPath = linkPath;
		}

		/// <summary>
		/// The target's path: LinkInfo's local base path followed by its common path suffix, or an
		/// empty string when the link holds no local path.
		/// </summary>
		public string Path
		{
			get
			{
				byte[] data = File.ReadAllBytes(linkPath);
				if (data.Length < HeaderSize || BitConverter.ToUInt32(data, 0) != HeaderSize)
				{
					throw new InvalidDataException("Not a shell link: " + linkPath);
				}

				uint linkFlags = BitConverter.ToUInt32(data, 20);
				int pos = HeaderSize;
				if ((linkFlags & HasLinkTargetIDList) != 0) pos += 2 + BitConverter.ToUInt16(data, pos);
				if ((linkFlags & HasLinkInfo) == 0) return string.Empty;

				uint linkInfoHeaderSize = BitConverter.ToUInt32(data, pos + 4);
				uint linkInfoFlags = BitConverter.ToUInt32(data, pos + 8);
				if ((linkInfoFlags & VolumeIDAndLocalBasePath) == 0) return string.Empty;

				// LinkInfo headers of 0x24 bytes or more also hold Unicode offsets, used where set.
				if (linkInfoHeaderSize >= 0x24 && BitConverter.ToUInt32(data, pos + 28) != 0)
				{
					return ReadString(data, pos + (int)BitConverter.ToUInt32(data, pos + 28), Encoding.Unicode)
						+ ReadString(data, pos + (int)BitConverter.ToUInt32(data, pos + 32), Encoding.Unicode);
				}
				return ReadString(data, pos + (int)BitConverter.ToUInt32(data, pos + 16), Encoding.Default)
					+ ReadString(data, pos + (int)BitConverter.ToUInt32(data, pos + 24), Encoding.Default);
			}
		}

		// Reads a null-terminated string.
		private static string ReadString(byte[] data, int start, Encoding encoding)
		{
			int width = encoding == Encoding.Unicode ? 2 : 1;
			int end = start;
			while (end + width <= data.Length && (data[end] != 0 || (width == 2 && data[end + 1] != 0))) end += width;
			return encoding.GetString(data, start, end - start);
		}
	}
}
