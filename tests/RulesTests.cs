/*
 * Pins the launcher's rules: parsing and ordering of four-number versions, CSV parsing with
 * defaults, zip password checks, and how launcher and game states follow the served version data.
 * The later tests write a launcher or games JSON file directly, launch, and read the resulting
 * state. The patch tests also place patch files under the served folder and install 4.1.0 first.
 */
using System;
using System.IO;
using Xunit;

public class RulesTests : LauncherTest
{
	[Fact]
	public void VersionParsesUpToFourNumbersAndFailsToZero()
	{
		Version v = Version.CreateFromFullNumber(" 4.1.2. ");
		Assert.Equal(new[] { 4, 1, 2, 0 }, new[] { v.num1, v.num2, v.num3, v.num4 });
		Assert.Equal("4.1.2.0", v.fullNumber);
		Assert.Equal("4.1.2", v.Number);
		Assert.Equal("1.2.3.4", Version.CreateFromFullNumber("1.2.3.4").Number);
		Assert.Equal(-1, Version.CreateFromFullNumber("-1.0.0").num1);
		Assert.Equal("0.0.0.0", Version.CreateFromFullNumber("1.2.3.4.5").fullNumber);
		Assert.Equal("0.0.0.0", Version.CreateFromFullNumber("4.x.2").fullNumber);
		Assert.Equal("0.0.0.0", Version.CreateFromFullNumber("").fullNumber);
	}

	[Fact]
	public void VersionOrdersByEachNumberInTurnAndEqualsByValue()
	{
		Version[] ascending = { new Version(1, 9, 9, 9), new Version(2, 0, 0, 9), new Version(2, 0, 1), new Version(2, 1), new Version(2, 1, 0, 1) };
		for (int i = 1; i < ascending.Length; i++)
		{
			Assert.True(ascending[i - 1] < ascending[i]);
			Assert.True(ascending[i] > ascending[i - 1]);
			Assert.False(ascending[i] <= ascending[i - 1]);
			Assert.False(ascending[i - 1] >= ascending[i]);
			Assert.True(ascending[i] != ascending[i - 1]);
		}
		Version a = Version.CreateFromFullNumber("2.1");
		Version b = new Version(2, 1, 0, 0);
		Assert.True(a == b && a <= b && a >= b && !(a != b));
		Assert.True(a.Equals(b));
		Assert.Equal(a.GetHashCode(), b.GetHashCode());
		Assert.False(a.Equals(null));
		Assert.False(a == null);
		Assert.True((Version)null == null);
	}

	[Fact]
	public void VersionIsUnavailableWhenNegativeOrZero()
	{
		Assert.True(Version.IsUnavailable(new Version(0)));
		Assert.True(Version.IsUnavailable(Version.CreateFromFullNumber("oops")));
		Assert.True(Version.IsUnavailable(new Version(-1, 5)));
		Assert.False(Version.IsUnavailable(new Version(0, 0, 0, 1)));
		Assert.False(Version.IsUnavailable(new Version(1)));
	}

	[Fact]
	public void CsvReaderKeepsQuotedCommasQuotesAndLineBreaks()
	{
		// The first column is the row key and is not listed among the columns. Without the header,
		// three rows remain, split on CRLF or LF. Quoted commas, doubled quotes and line breaks
		// are kept, and a bare quote inside an unquoted cell is kept as written.
		CSVReader reader = CSVReader.New("ID,A,B\r\nq,\"x, y\",\"say \"\"hi\"\"\"\nm,\"two\nlines\",a\"b\nlast,1,2");
		Assert.Equal(new[] { "A", "B" }, reader.GetColumns());
		Assert.Equal(3, reader.lines.Count);
		Assert.Equal("x, y", reader.SafeParse("q", "A"));
		Assert.Equal("say \"hi\"", reader.SafeParse("q", "B"));
		Assert.Equal("two\nlines", reader.SafeParse("m", "A"));
		Assert.Equal("a\"b", reader.SafeParse("m", "B"));
		Assert.Equal("2", reader.SafeParse("last", "B"));
	}

	[Fact]
	public void CsvSafeParseFallsBackToTheDefault()
	{
		// The default applies to a missing row, a missing column or the key column, and an empty
		// string comes back when no default is given. A short or empty cell gives an empty string
		// unless the last argument is true.
		CSVReader reader = CSVReader.New("ID,A,B\nfull,1,2\nshort,\nempty,,\n");
		Assert.Equal("d", reader.SafeParse("missing", "A", "d"));
		Assert.Equal("d", reader.SafeParse("full", "C", "d"));
		Assert.Equal("d", reader.SafeParse("full", "ID", "d"));
		Assert.Equal("", reader.SafeParse("missing", "A"));
		Assert.Equal("", reader.SafeParse("short", "B", "d"));
		Assert.Equal("d", reader.SafeParse("short", "B", "d", true));
		Assert.Equal("", reader.SafeParse("empty", "A", "d"));
		Assert.Equal("d", reader.SafeParse("empty", "A", "d", true));
		Assert.Equal("1", reader.SafeParse("full", "A", "d", true));
	}

	[Fact]
	public void ZipCheckPassAcceptsOnlyTheRightPassword()
	{
		string plain = Path.Combine(www, "plain.zip");
		string locked = Path.Combine(www, "locked.zip");
		// A plain archive passes with no password; a locked one passes only with its own password.
		WriteZip("plain.zip", null, ("a.txt", "a"));
		WriteZip("locked.zip", "secret", ("a.txt", "a"));
		Assert.True(ZipUtil.CheckPass(plain, null));
		Assert.False(ZipUtil.CheckPass(locked, null));
		Assert.False(ZipUtil.CheckPass(locked, "wrong"));
		Assert.True(ZipUtil.CheckPass(locked, "secret"));
	}

	[Theory]
	[InlineData("1.0.0", "1.0.0", "0.9.0;1.0.0", KolossusVersionManager.State.Unsupported, true, false)]
	[InlineData("0.9.0", "0.9.0", "", KolossusVersionManager.State.Updated, false, false)]
	[InlineData("1.1.0", "1.0.0", "0.9.0", KolossusVersionManager.State.Obsolete, false, true)]
	[InlineData("1.1.0", "1.0.1", "", KolossusVersionManager.State.Unsupported, true, true)]
	public void LauncherStateFollowsTheOnlineVersions(string online, string earliestSupported, string unsupported, KolossusVersionManager.State expected, bool disabled, bool popup)
	{
		// Each row serves one launcher entry. A disabled launcher must keep the game check at
		// Connecting, so the wait ends on disabled instead of on the game state. The last two rows
		// differ only in the earliest supported version, 1.0.0 against 1.0.1, which turns the
		// Obsolete popup into Unsupported.
		Write(LauncherFile, "[{\"game\":\"Kolossus\",\"access\":\"PUBLIC\",\"Versions\":[{\"platform\":\"LINUX\",\"curVerNum\":\"" + online
			+ "\",\"earSupVerNum\":\"" + earliestSupported + "\",\"unsupVer\":\"" + unsupported + "\",\"URL\":\"https://www.launcher.example/kolossus/download.html\"}]}]");
		Launch();
		RunUntil(() => kolossus.checkDone && (disabled || game.state != UpdaterManager.State.Connecting));
		Frames(2);
		Assert.Equal(expected, kolossus.state);
		Assert.Equal(disabled, KolossusVersionManager.launcherDisabled);
		Assert.Equal(popup, Shown("SelfUpdaterUI"));
		Assert.Equal(disabled, game.state == UpdaterManager.State.Connecting);
	}

	[Theory]
	[InlineData("!4.0.0;4.0.0", "p0;p1", 1)]
	[InlineData("3.0.0;!4.1.0;4.0.0", "p0;p1;p2", 1)]
	[InlineData("4.1.0;4.0.0", ";p1", 1)]
	[InlineData("!4.0.0;4.1.1", "p0;p1", -1)]
	public void PatchIsChosenFromTheInstalledVersion(string patchFrom, string patchURLs, int expected)
	{
		// Only non-empty names get a patch file. The URL list keeps empty entries, so positions
		// still line up with patchFrom.
		foreach (string url in patchURLs.Split(';'))
		{
			if (url != "")
			{
				Write(Files + url, "patch");
			}
		}
		WriteGame(patchFrom, string.Join(";", Array.ConvertAll(patchURLs.Split(';'), u => u == "" ? "" : "https://" + Files + u)));
		Install("IFSCL", "4.1.0");
		// With 4.1.0 installed, the rows expect the following: the plain 4.0.0 is chosen over
		// !4.0.0; !4.1.0 is chosen over 3.0.0 and 4.0.0; an entry with an empty URL is passed over
		// even though it names 4.1.0; and if neither !4.0.0 nor the newer 4.1.1 matches, the
		// result is -1 with no patch mode.
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Obsolete, game.state);
		Assert.Equal(expected, game.patchId);
		Assert.Equal(expected >= 0, game.patchMode);
	}

	[Fact]
	public void PatchInstallKeepsOldFilesAndRemovesTheListedOnes()
	{
		string dir = GameDir();
		string outside = Path.Combine(temp, "outside.txt");
		Install("IFSCL", "4.1.0");
		Directory.CreateDirectory(dir + "/sub");
		File.WriteAllText(dir + "/old.dat", "old");
		File.WriteAllText(dir + "/gone.dat", "gone");
		File.WriteAllText(dir + "/sub/gone.dat", "gone");
		File.WriteAllText(outside, "outside");
		// The patch adds a file, replaces the one under SaLoc and lists removals. A blank line and
		// a missing path are skipped, a path outside the game folder is left alone, and a folder
		// emptied by a removal is deleted.
		WriteZip(Files + "patch.zip", null,
			("IFSCL" + SaLoc + "jjntJ o{a", "4\n2\n0"),
			("new.dat", "new"),
			("FilesToRemoveOnPatch.txt", "gone.dat\n\nsub/gone.dat\nmissing/gone.dat\n" + outside + "\n"));
		WriteGame("4.0.0", "https://" + Files + "patch.zip");
		LaunchChecked();
		Assert.True(game.patchMode);
		Click("update");
		// Files that are not in the patch stay, and the removal list itself is not left in the
		// folder.
		RunUntil(() => game.state == UpdaterManager.State.Downloaded && game.currentVersion == new Version(4, 2), 15);
		Assert.Equal("old", File.ReadAllText(dir + "/old.dat"));
		Assert.Equal("new", File.ReadAllText(dir + "/new.dat"));
		Assert.False(File.Exists(dir + "/gone.dat"));
		Assert.False(Directory.Exists(dir + "/sub"));
		Assert.False(File.Exists(dir + "/FilesToRemoveOnPatch.txt"));
		Assert.True(File.Exists(outside));
	}

	/// <summary>
	/// Serves a games file whose only entry offers 4.2.0 from the full archive, along with the
	/// given patch sources and URLs.
	/// </summary>
	private void WriteGame(string patchFrom, string patchURL)
	{
		Write(GamesFile, "[{\"game\":\"IFSCL\",\"access\":\"PUBLIC\",\"Versions\":[{\"platform\":\"LINUX\",\"curVerNum\":\"4.2.0\",\"URL\":\"https://"
			+ Files + "IFSCL_4.1.2.zip\",\"patchFrom\":\"" + patchFrom + "\",\"patchURL\":\"" + patchURL + "\"}]}]");
	}
}
