/*
 * Tests versionControl for Hashtable and Dictionary<string, Hashtable> bodies, and
 * DCFileBodyHashtable's own merges. Append adds missing keys, update keeps exactly the incoming
 * keys, overwrite takes the incoming body, and noControl or a mismatched body type leaves the body
 * and version as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class VersionControlTests : GameTest
{
	/// <summary>
	/// Incoming data is always at version 1.0.0, so a changed version shows the merge ran.
	/// </summary>
	static DCFileData Version(DCFileVersionControlType type, object body)
	{
		return new DCFileData(new Version(1, 0, 0), "file", type, body);
	}

	[Fact]
	public void HashtableBodyIsAppendedUpdatedAndOverwritten()
	{
		DCFileData file = new DCFileData("file", Table("old", "kept"));
		// Worked case: {old, kept} appended with {kept, new} gives {kept, new, old}, and the
		// version becomes 1.0.0.
		file.versionControl(Version(DCFileVersionControlType.append, Table("kept", "new")));
		Assert.Equal(new[] { "kept", "new", "old" }, Keys(file.FileBody));
		Assert.Equal(new Version(1, 0, 0), file.version);

		// Update drops every key missing from the incoming table: result {kept, newer}.
		file.versionControl(Version(DCFileVersionControlType.update, Table("kept", "newer")));
		Assert.Equal(new[] { "kept", "newer" }, Keys(file.FileBody));

		Hashtable other = Table("other");
		file.versionControl(Version(DCFileVersionControlType.overwrite, other));
		// Overwrite keeps the incoming Hashtable itself, not a copy.
		Assert.Same(other, file.FileBody);
	}

	[Fact]
	public void DictionaryBodyIsAppended()
	{
		Dictionary<string, Hashtable> body = new Dictionary<string, Hashtable> { { "a", Table("x") } };
		DCFileData file = new DCFileData("file", body);
		file.versionControl(Version(DCFileVersionControlType.append, new Dictionary<string, Hashtable> { { "a", Table("y") }, { "b", Table("z") } }));
		// Asserts on the original dictionary, so the merge is expected in place; key a merges its
		// tables to {x, y}.
		Assert.Equal(new[] { "a", "b" }, Keys(body));
		Assert.Equal(new[] { "x", "y" }, Keys(body["a"]));
	}

	[Fact]
	public void DictionaryBodyIsUpdated()
	{
		Dictionary<string, Hashtable> body = new Dictionary<string, Hashtable> { { "a", Table("x", "gone") }, { "dropped", Table("x") } };
		DCFileData file = new DCFileData("file", body);
		file.versionControl(Version(DCFileVersionControlType.update, new Dictionary<string, Hashtable> { { "a", Table("x", "y") }, { "b", Table("z") } }));
		// Update drops "dropped" and, inside a, drops "gone".
		Assert.Equal(new[] { "a", "b" }, Keys(body));
		Assert.Equal(new[] { "x", "y" }, Keys(body["a"]));
	}

	[Fact]
	public void NoControlOrAnotherBodyTypeChangesNothing()
	{
		DCFileData file = new DCFileData("file", Table("a"));
		file.versionControl(Version(DCFileVersionControlType.noControl, Table("b")));
		file.versionControl(Version(DCFileVersionControlType.overwrite, new Dictionary<string, Hashtable>()));
		Assert.Equal(new[] { "a" }, Keys(file.FileBody));
		// The two-argument constructor leaves the version at 0.0.0, and neither call changes it.
		Assert.Equal(new Version(0, 0, 0), file.version);
	}

	[Fact]
	public void BodyHashtableIsAppendedUpdatedAndOverwritten()
	{
		DCFileBodyHashtable body = new DCFileBodyHashtable(Table("old", "kept"));
		body.versionAppend(Table("kept", "new"));
		Assert.Equal(new[] { "kept", "new", "old" }, Keys(body.fileBody));
		body.versionUpdate(Table("kept", "newer"));
		Assert.Equal(new[] { "kept", "newer" }, Keys(body.fileBody));
		Hashtable other = Table("other");
		body.versionOverwrite(other);
		Assert.Equal(new[] { "other" }, Keys(body.fileBody));
		// Unlike DCFileData, this overwrite copies the entries instead of keeping the incoming
		// table.
		Assert.NotSame(other, body.fileBody);
	}
}
