using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Drarotra.FilesAndDirectories.ZipStorer
{
    /// <summary>
    /// <para>Writes a zip archive: files are added one by one, and the archive's comment is written
    /// when it is closed.</para>
    /// <para>Compression is handed on to System.IO.Compression.</para>
    /// </summary>
    public class clsZipStorer
    {
        #region Declarations

        public enum Compression
        {
            Deflate
        }

        // Signature of the zip format's end-of-central-directory record, the last record of a zip.
        private const uint EndOfCentralDirSignature = 0x06054b50;
        private const int EndOfCentralDirLength = 22;

        private string _zipPath;
        private string _comment;
        private ZipArchive _archive;

        #endregion Declarations

        #region Static Methods

        /// <summary>
        /// Creates (or overwrites) the zip file at zipPath; comment becomes the archive's comment.
        /// </summary>
        public static clsZipStorer Create(string zipPath, string comment)
        {
            clsZipStorer zip = new clsZipStorer();
            zip._zipPath = zipPath;
            zip._comment = comment;
            zip._archive = new ZipArchive(new FileStream(zipPath, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
            return zip;
        }

        #endregion Static Methods

        #region Instance Methods

        /// <summary>
        /// Stores the file at pathname, deflated, under the name filenameInZip.  The framework's
        /// zip writer keeps no entry comments, so fileComment is not written.
        /// </summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string fileComment)
        {
            ZipArchiveEntry entry = _archive.CreateEntry(filenameInZip, CompressionLevel.Optimal);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (Stream input = File.OpenRead(pathname))
            using (Stream output = entry.Open())
            {
                input.CopyTo(output);
            }
        }

        /// <summary>
        /// Finishes the archive, then writes its comment into the end-of-central-directory record.
        /// </summary>
        public void Close()
        {
            _archive.Dispose();

            byte[] comment = Encoding.Default.GetBytes(_comment ?? string.Empty);
            if (comment.Length == 0) return;

            using (FileStream fs = new FileStream(_zipPath, FileMode.Open, FileAccess.ReadWrite))
            {
                // The record was written with an empty comment, so it is the file's last 22 bytes.
                byte[] record = new byte[EndOfCentralDirLength];
                fs.Seek(-EndOfCentralDirLength, SeekOrigin.End);
                fs.Read(record, 0, record.Length);
                if (BitConverter.ToUInt32(record, 0) != EndOfCentralDirSignature)
                {
                    throw new InvalidDataException("No end-of-central-directory record in " + _zipPath);
                }

                // The comment's length (2 bytes) is the record's last field; the comment follows it.
                fs.Seek(-2, SeekOrigin.End);
                fs.Write(BitConverter.GetBytes((ushort)comment.Length), 0, 2);
                fs.Write(comment, 0, comment.Length);
            }
        }

        #endregion Instance Methods
    }
}
