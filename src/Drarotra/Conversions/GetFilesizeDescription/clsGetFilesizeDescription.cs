/*
 * Turns a byte count into a readable size string. It picks the largest binary unit, in steps of
 * 1024, that the value reaches and divides by it.
 */
using Drarotra.Conversions.GetFilesizeDescription;

namespace Drarotra.Conversions.GetFilesizeDescription
{
	public static class clsGetFilesizeDescription
	{
		/// <summary>
		/// <para>Used to get filesize descriptions from the filesize bytes.</para>
		/// <para>Procedure will calculate bytes to corresponding measurement.</para>
		/// </summary>
		public static string getFilesizeDesc(double sizeInBytes)
		{
			string size = string.Empty;
			double sFinal = 0.0;
			string sType = string.Empty;

			// The thresholds are 1024^4, 1024^3, 1024^2 and 1024. Negative values and values below
			// 1024 fall through to the bytes branch.
			if (sizeInBytes >= 1099511627776.0)
			{
				sFinal = sizeInBytes / 1099511627776.0;
				sType = " Tb";
			}
			else if (sizeInBytes >= 1073741824.0)
			{
				sFinal = sizeInBytes / 1073741824.0;
				sType = " Gb";
			}
			else if (sizeInBytes >= 1048576.0)
			{
				sFinal = sizeInBytes / 1048576.0;
				sType = " Mb";
			}
			else if (sizeInBytes >= 1024.0)
			{
				sFinal = sizeInBytes / 1024.0;
				sType = " Kb";
			}
			else
			{
				sFinal = sizeInBytes;
				sType = " bytes";
			}

			if (sType != " bytes")
			{
				// For example, 1536 bytes gives 1.5 and "1.500  Kb". N3 shows three decimals with
				// culture-dependent separators. The unit already starts with a space, so the text
				// gets two spaces.
				size = sFinal.ToString("N3") + " " + sType;
			}
			else
			{
				// Plain bytes use default formatting without fixed decimals, so 512 gives "512
				// bytes".
				size = sFinal.ToString() + " " + sType;
			}

			return size;
		}

	}
}
