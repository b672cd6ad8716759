/*
 * Holds the settings of one job: the files to handle, a save path, whether read-only files become
 * normal, the required idle minutes, two timestamps and a password. Each setting is exposed
 * through a plain get/set property.
 */
namespace ZenvaLia
{
	#region Using Statements

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ZenvaLia;
	using Drarotra.Conversions.GetFilesizeDescription;

	using Shell32;

	#endregion

	#region Class-Level Declarations

	/// <summary>
	/// Marks the object for serialization. Every field, including the password string, is written,
	/// so any new field must also be serializable.
	/// </summary>
	[Serializable]
	class clsJobInfo
	{
		/// <summary>
		/// Starts as an empty list, so FileList is not null until a caller assigns null.
		/// </summary>
		private List<String> fileList = new List<string>();
		private string savePath;
		private bool readOnlyToNormal;
		private int idleMinsRequired;
		private DateTime dtSave;
		private DateTime dtJob;
		private string jobPassword;

		#region Accessors/Modifiers

		public List<String> FileList
		{
			get { return fileList; }
			// Stores the caller's list reference as is. Later changes to that list show up in this
			// job.
			set { fileList = value; }
		}

		public string SavePath
		{
			get { return savePath; }
			set { savePath = value; }
		}

		public bool ReadOnlyToNormal
		{
			get { return readOnlyToNormal; }
			set { readOnlyToNormal = value; }
		}

		public int IdleMinsRequired
		{
			get { return idleMinsRequired; }
			set { idleMinsRequired = value; }
		}

		public DateTime DT_Save
		{
			get { return dtSave; }
			set { dtSave = value; }
		}

		public DateTime DT_Job
		{
			get { return dtJob; }
			set { dtJob = value; }
		}

		public string JobPassword
		{
			get { return jobPassword; }
			set { jobPassword = value; }
		}

		#endregion
	}
	#endregion
}
