/*
 * Checks a password against an archive, and extracts every entry into a folder, overwriting
 * existing files and reporting progress. A null or empty password leaves the archive's password
 * unset.
 */
using System;
using Ionic.Zip;

public static class ZipUtil
{
	public static bool CheckPass(string zipPath, string password)
	{
		return ZipFile.CheckZipPassword(zipPath, password);
	}

	public static void UnzipWithPass(string zipPath, string folder, string password, EventHandler<ExtractProgressEventArgs> progress)
	{
		using (ZipFile zip = ZipFile.Read(zipPath))
		{
			if (!string.IsNullOrEmpty(password))
			{
				zip.Password = password;
			}
			zip.ExtractProgress += progress;
			zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
		}
	}
}
