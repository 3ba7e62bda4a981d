/*
 * Checks network data conversions on raw memory filled through the module's string helpers. A scan
 * result becomes a network entry that can be found again by name. A profile list matches records
 * on SSID and authentication only, and a string array sorts its names. A console script checks
 * profile snapshot and restore. Set assigns a managed string into a native string slot, and Get
 * reads one back.
 */
using System.Linq;
using Xunit;

[Collection("Console")]
public unsafe class NetworkTests
{
	private static void Set(void* text, string value)
	{
		fixed (char* chars = value) Module1.StringAssign((NativeString*)text, chars);
	}

	private static string Get(void* text) => new string(Module1.StringText((SimpleString*)text));

	private static any* Record(string ssid, int auth, string note)
	{
		// A record keeps its SSID at +28, its authentication at +4 and a note at +20.
		any* record = (any*)Module1.OperatorNew(64u);
		Set((byte*)record + 28, ssid);
		*(int*)((byte*)record + 4) = auth;
		Set((byte*)record + 20, note);
		return record;
	}

	[Fact]
	public void AScanResultBecomesANetworkEntryFoundAgainByName()
	{
		bf1* scan = (bf1*)Module1.OperatorNew(24u);
		Set((byte*)scan + 4, "TestNet1");
		Set((byte*)scan + 8, "TestNet1");
		Set((byte*)scan + 20, "00:11:22:33:44:55");
		*(int*)((byte*)scan + 16) = 6;
		*((byte*)scan + 12) = 2;
		*((byte*)scan + 13) = 4;
		NetworkEntry* entry = Module1.ScanResultToNetwork(scan, 1);
		Assert.Equal("TestNet1", Get((byte*)entry + 12));
		// The scan's value 6 at +16 lands in the high byte of the entry's 16-bit field: 6 << 8 =
		// 1536.
		Assert.Equal(6 << 8, *(short*)((byte*)entry + 20));
		Assert.Equal("00:11:22:33:44:55", Get((byte*)entry + 76));
		Assert.Equal(2, *((byte*)entry + 72));
		Assert.Equal(4, *((byte*)entry + 73));
		// Called with 0, the function returns the entry made before, found by the name "TestNet1".
		Assert.True(entry == Module1.ScanResultToNetwork(scan, 0));
	}

	[Fact]
	public void APartialMatchComparesOnlyItsFields()
	{
		bhk* list = (bhk*)Module1.OperatorNew(36u);
		PtrList* source = (PtrList*)Module1.OperatorNew(28u);
		*(int*)((byte*)list + 32) = (int)source;
		Module1.PtrListAddTail(source, Record("Home", 2, "first"));
		// The note differs but the SSID and authentication agree, so the record matches. A change
		// in either of those two fields does not match.
		Assert.Equal(1, Module1.ProfileListContains(list, Record("Home", 2, "other note")));
		Assert.Equal(0, Module1.ProfileListContains(list, Record("Home", 3, "first")));
		Assert.Equal(0, Module1.ProfileListContains(list, Record("Work", 2, "first")));
	}

	[Fact]
	public void NamesSortInOrder()
	{
		d9* names = (d9*)Module1.OperatorNew(20u);
		string[] given = { "Zeta", "Alpha", "Mid" };
		NativeString* text = (NativeString*)Module1.OperatorNew(4u);
		for (int i = 0; i < 3; i++)
		{
			// One native string is reused for every name, so the test relies on the array keeping
			// its own copy of each text.
			Set(text, given[i]);
			Module1.StringArraySetAtGrow((StringArray*)names, i, text);
		}
		Module1.NameArraySort(names);
		Assert.Equal("Alpha", Get(Module1.hpr((StringArray*)names, 0)));
		Assert.Equal("Mid", Get(Module1.hpr((StringArray*)names, 1)));
		Assert.Equal("Zeta", Get(Module1.hpr((StringArray*)names, 2)));
	}

	[Fact]
	public void TheStartsProfileRestoresNoIndexBeforeASnapshotThenTheSnapshotsValues()
	{
		// A restore before any snapshot reports index -1, option 0, not valid. After the snapshot
		// of Home 3 7, the later Work 1 1 is undone by the restore.
		string output = StartTests.RunScript("profile-restore", "profile-set Home 3 7", "profile-snapshot", "profile-set Work 1 1", "profile-restore");
		Assert.Equal(new[] { "profile : index -1, option 0, not valid", "profile Home: index 3, option 7, valid", "profile Work: index 1, option 1, valid",
			"profile Home: index 3, option 7, valid" }, output.Split('\n').Where(line => line.StartsWith("profile ")).Select(line => line.Trim()));
	}
}
