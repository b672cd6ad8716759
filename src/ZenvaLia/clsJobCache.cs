/*
 * Pairs a job's file path with a timestamp as two plain read-write properties, with no checks on
 * either value.
 */
using System;
using System.Windows.Forms;

namespace ZenvaLia
{
    class clsJobCache
    {
        private string jobFilepath;
        /// <summary>
        /// Holds DateTime.MinValue until JobDateTime is assigned.
        /// </summary>
        private DateTime jobDateTime;

        public string JobFilepath
        {
            get { return jobFilepath; }
            set { jobFilepath = value; }
        }

        public DateTime JobDateTime
        {
            get { return jobDateTime; }
            set { jobDateTime = value; }
        }

    }
}
