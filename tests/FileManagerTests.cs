/*
 * Tests DCFileManager against real files in the temporary folders GameTest sets up: writing and
 * reading back, the backup left by writeCacheFile, falling back from a damaged file, the user ID
 * prefix, version updates from shipped files and the byte and string converters.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class FileManagerTests : GameTest
{
	/// <summary>
	/// Builds file data at version (version, 0, 0) with the update rule, so versionUpdate replaces
	/// the body's keys.
	/// </summary>
	static DCFileData Data(string name, int version, Hashtable body)
	{
		return new DCFileData(new Version(version, 0, 0), name, DCFileVersionControlType.update, body);
	}

	static string Saved(string name)
	{
		return Application.persistentDataPath + "/" + name + ".bytes";
	}

	/// <summary>
	/// Writes under dataPath/Resources/data, where Resources.Load finds the path data/name with
	/// .bytes appended, as data shipped with the game.
	/// </summary>
	static void Ship(string name, DCFileData data)
	{
		Directory.CreateDirectory(Application.dataPath + "/Resources/data");
		DCFileManager.writeDCFileData(Application.dataPath + "/Resources/data/" + name + ".bytes", data);
	}

	[Fact]
	public void WrittenFilesAreEncryptedAndReadBack()
	{
		DCFileManager.writeFileData("written", Data("written", 1, Table("gold")));
		// The saved text must not contain the key, yet reading it back must.
		Assert.DoesNotContain("gold", File.ReadAllText(Saved("written")));
		Assert.True(((Hashtable)DCFileManager.readDCFileBody(Saved("written"))).ContainsKey("gold"));

		DCFileManager.writeDCFileData(Saved("fresh"), Data("fresh", 1, Table("gem")));
		Assert.Equal("fresh", DCFileManager.readFile("fresh").fileName);
		Assert.True(DCFileManager.readFileBodyT<Hashtable>("fresh").ContainsKey("gem"));
	}

	[Fact]
	public void CacheFileKeepsTheLastFileAsBackup()
	{
		DCFileManager.writeFileData("cache", Data("cache", 1, Table("first")));
		((Hashtable)DCFileManager.readFileBody("cache"))["second"] = "second";
		DCFileManager.writeCacheFile("cache");
		Assert.False(File.Exists(Saved("cache_copy")));
		Assert.True(((Hashtable)DCFileManager.readDCFileBody(Saved("cache"))).ContainsKey("second"));
		// The backup still holds the body from before writeCacheFile, without "second".
		Assert.False(((Hashtable)DCFileManager.readFileBodyFromBackup("cache")).ContainsKey("second"));
	}

	[Fact]
	public void DamagedFileFallsBackToBackupThenToShippedData()
	{
		DCFileManager.writeDCFileData(Saved("damaged_backup"), Data("damaged", 1, Table("backup")));
		// A file that cannot be read as file data makes readFileBody fall back to name_backup.
		File.WriteAllText(Saved("damaged"), "damaged");
		Assert.True(((Hashtable)DCFileManager.readFileBody("damaged")).ContainsKey("backup"));

		Ship("shipped", Data("shipped", 1, Table("shipped")));
		File.WriteAllText(Saved("shipped"), "damaged");
		// With no backup, the shipped copy is used; readOriginalFileBody reads that copy directly.
		Assert.True(((Hashtable)DCFileManager.readFileBody("shipped")).ContainsKey("shipped"));
		Assert.True(((Hashtable)DCFileManager.readOriginalFileBody("shipped")).ContainsKey("shipped"));

		// A name with no file anywhere gives null from all three readers.
		Assert.Null(DCFileManager.readFileBody("nowhere"));
		Assert.Null(DCFileManager.readFileBodyFromBackup("nowhere"));
		Assert.Null(DCFileManager.readOriginalFileBody("nowhere"));
	}

	[Fact]
	public void UserIdPrefixesTheFileName()
	{
		DCFileManager.userID = "user7";
		DCFileManager.InsertFileDataToCache("profile", Data("profile", 1, Table("level")));
		DCFileManager.saveDataFile("profile");
		// The saved name is userID then the file name, with no separator: user7profile.
		Assert.True(File.Exists(Saved("user7profile")));
		Assert.False(File.Exists(Saved("profile")));
	}

	[Fact]
	public void VersionUpdateTakesOnlyANewerShippedVersion()
	{
		DCFileManager.writeFileData("version", Data("version", 2, Table("old", "kept")));
		Ship("version", Data("version", 3, Table("kept", "new")));
		// Shipped version 3 is newer than the saved 2, so the update rule turns {old, kept} into
		// {kept, new}.
		DCFileManager.versionUpdate("version");
		DCFileData file = DCFileManager.readFile("version");
		Assert.Equal(new Version(3, 0, 0), file.version);
		Assert.Equal(new[] { "kept", "new" }, Keys(file.FileBody));

		// Shipped version 1 is older than 3, so the file keeps its version and keys.
		Ship("version", Data("version", 1, Table("older")));
		DCFileManager.versionUpdate("version");
		Assert.Equal(new Version(3, 0, 0), file.version);
		Assert.Equal(new[] { "kept", "new" }, Keys(file.FileBody));
	}

	[Fact]
	public void BinaryConvertersRoundTrip()
	{
		DCFileManager.writeFileData("convert", Data("convert", 1, Table("a")));
		// Bytes of the cached file must be accepted by FromString; an uncached name gives null.
		DCFileManager.FromString(DCFileManager.ObjectToByteArray("convert"));
		Assert.Null(DCFileManager.ObjectToByteArray("uncached"));

		byte[] bytes = DCFileManager.ToByteArray(Table("b"));
		Assert.True(DCFileManager.ByteArrayToObject<Hashtable>(bytes).ContainsKey("b"));
		Assert.True(DCFileManager.StringToObject<Hashtable>(Convert.ToBase64String(bytes)).ContainsKey("b"));
		Assert.Contains("<y>2</y>", DCFileManager.Serialize(new DCVector3(1, 2, 3)));
	}
}
