/*
 * Builds download addresses: a file's from its escaped id, and a sheet tab's CSV export from id
 * and gid joined as given.
 */
using System;

namespace Online
{
	public static class GoogleDrive
	{
		public static string GetDownloadLink(string id)
		{
			return "https://drive.google.com/uc?export=download&id=" + Uri.EscapeDataString(id);
		}

		public static string GetSheetDownloadLink(string id, string gid = "0")
		{
			return "https://docs.google.com/spreadsheets/d/" + id + "/export?format=csv&gid=" + gid;
		}
	}
}
