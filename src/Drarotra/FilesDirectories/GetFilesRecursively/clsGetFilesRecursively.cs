using System.Collections.Generic;
using System.IO;

namespace Drarotra.FilesDirectories.GetFilesRecursively
{
    public static class clsGetFilesRecursively
    {
        #region Static Methods

        public static List<string> GetFilesRecursively(string dir)
        {
            List<string> listOfFiles = new List<string>();

            Stack<string> stack = new Stack<string>();

            // Add the root directory to the stack
            stack.Push(dir);

            // While we have directories to process..
            while (stack.Count > 0)
            {
                // Grab a directory off the stack
                string currentDir = stack.Pop();

                // Any failure reading a folder skips that folder's files and subfolders; traversal
                // continues with the rest of the stack.
                try
                {
                    // Files are added before subfolders are pushed, so order is depth-first with
                    // the latest pushed folder processed next.
                    listOfFiles.AddRange(Directory.GetFiles(currentDir, "*.*"));
                    foreach (string str in Directory.GetDirectories(currentDir))
                    {
                        stack.Push(str);
                    }
                }
                // Something failed.
                catch
                {
                   
                }
            } //end of while
            return listOfFiles;
        } //end of GetFilesRecursively

        /// <summary>
        /// Counts only folders directly inside topLvDir: nothing is pushed, so the loop runs once.
        /// </summary>
        public static int getNumOfSubdirs(string topLvDir)
        {
            int numSubdirs = 0;

            Stack<string> stack = new Stack<string>();

            // Add the root directory to the stack
            stack.Push(topLvDir);

            // While we have directories to process..
            while (stack.Count > 0)
            {
                // Grab a directory off the stack
                string currentDir = stack.Pop();

                // An unreadable or missing folder yields zero rather than throwing.
                try
                {
                    foreach (string str in Directory.GetDirectories(currentDir))
                    {
                        ++numSubdirs;
                    }
                }
                // Something failed.
                catch
                {

                }
            } //end of while

            return numSubdirs;
        } //end of getNumOfSubdirs

        #endregion Static Methods

    }

        
}
