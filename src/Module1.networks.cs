using System;
using System.Collections.Generic;
using System.Threading;

// wltray's network entries, profile and settings records, their containers and the worker thread.
internal unsafe partial class Module1
{
	// the network entries made so far (CNetwork registers itself), searched by NetworkFindByName
	private static readonly List<int> networkEntries = new List<int>();

	// CNetwork constructor (112 bytes): name at 12, channel spec 20, flags 40, security 72/73, BSSID 76, channel list (ChannelList) at 84,
	// its block size (108) 10
	internal static NetworkEntry* NetworkConstruct(NetworkEntry* self)
	{
		// The name at 12 and the BSSID at 76 are made before the entry is registered, so a lookup
		// never sees an unmade name.
		StringConstruct((NativeString*)((byte*)self + 12));
		StringConstruct((NativeString*)((byte*)self + 76));
		*(int*)((byte*)self + 108) = 10;
		// Registered under the list's lock because NetworkFindByName and the listing walk it from
		// other threads. The address is kept as an int and cast back on every lookup.
		lock (networkEntries) networkEntries.Add((int)self);
		return self;
	}

	// the network entry of that name, or null
	internal static NetworkEntry* NetworkFindByName(char* name)
	{
		// The lock is held for the whole walk. Entries are searched in the order they registered,
		// so with two entries of one name the older one is returned.
		lock (networkEntries)
			foreach (int entry in networkEntries)
				if (StringCompare((NativeString*)(entry + 12), name) == 0)
					return (NetworkEntry*)entry;
		// Reached when nothing matches, and also when no entry exists yet.
		return null;
	}

	/// <summary>
	/// The name's 16-bit units are read as they are, without conversion.
	/// </summary>
	internal static NetworkEntry* NetworkFindByWideName(ushort* name) => NetworkFindByName((char*)name);

	// CList<WORD>::AddTail of each number in the string list (the channels a scan result names); ChannelList's nodes are CPtrList's
	internal static void ChannelListAddFromStrings(ChannelList* self, StringList* list)
	{
		// The list's head is at +4 and each node's first word is the next node; the walk ends at a
		// null next.
		for (Position* position = (Position*)*(int*)((byte*)list + 4); position != null; position = (Position*)*(int*)position)
		{
			char* text = StringText((SimpleString*)StringListGetAt(list, position));
			uint value = 0;
			while (*text >= '0' && *text <= '9') value = value * 10 + (uint)(*text++ - '0');
			// The channel number itself goes into the pointer slot, not a pointer to it.
			PtrListAddTail((PtrList*)self, (void*)(ushort)value);
		}
	}

	// one bubble-sort step of the name array: swaps names index and index + 1 when out of order, answers whether it did
	internal static int NameArraySwapIfOutOfOrder(d9* self, int index)
	{
		// Slot index of the array whose data pointer is at +4, 4 bytes a slot; index + 1 must also
		// be inside the array.
		int* item = (int*)(*(int*)((byte*)self + 4) + index * 4);
		// Equal names are left in place, so a pass over an already sorted array answers 0
		// everywhere and the sort can stop.
		if (StringCompare((NativeString*)item, StringText((SimpleString*)(item + 1))) <= 0) return 0;
		// Only the two 4-byte string pointers change places; the text is not copied.
		int first = *item;
		*item = item[1];
		item[1] = first;
		return 1;
	}

	// the key's slot of ck's map (CMap<UINT, UINT>: CMapPtrToPtr's layout at +32), made (0) when missing
	internal static uint* KeyMapGetSlot(ck* self, uint key) => (uint*)PtrMapGetSlot((PtrMap*)((byte*)self + 32), (void*)key);

	// EnterCriticalSection / LeaveCriticalSection are stubs/win32/Kernel32.cs

	// ProfileHeader (the profile's header, 36 bytes): name 4, SSID 8, mode 12, authentication 16, encryption 20, key 24, user 28, key index 32
	internal static ProfileHeader* ProfileHeaderAssign(ProfileHeader* self, ProfileHeader* other)
	{
		// Assigning a record to itself changes nothing.
		if (self == other) return self;
		ConstructCopy((NativeString*)((byte*)self + 4), (NativeString*)((byte*)other + 4));
		// The 8-byte copy after the SSID moves mode (12) and authentication (16) together, then
		// encryption at 20.
		ConstructCopy((NativeString*)((byte*)self + 8), (NativeString*)((byte*)other + 8));
		*(long*)((byte*)self + 12) = *(long*)((byte*)other + 12);
		*(int*)((byte*)self + 20) = *(int*)((byte*)other + 20);
		ConstructCopy((NativeString*)((byte*)self + 24), (NativeString*)((byte*)other + 24));
		ConstructCopy((NativeString*)((byte*)self + 28), (NativeString*)((byte*)other + 28));
		*(int*)((byte*)self + 32) = *(int*)((byte*)other + 32);
		return self;
	}

	// the same copies from a record whose address the snapshot keeps
	internal static ProfileHeader* ProfileHeaderAssign(ProfileHeader* self, uint other) => ProfileHeaderAssign(self, (ProfileHeader*)other);

	/// <summary>
	/// The record's address held as a uint, as the snapshot keeps it.
	/// </summary>
	internal static any* ProfileRecordAssign(any* self, uint other) => ProfileRecordAssign(self, (any*)other);

	// the settings records: `strings` CStrings from +4, then six ints. ProfileSettings (52 bytes): name 4, SSID 8,
	// key 12, user 16, password 20, domain 24; mode, authentication, encryption, key index, channel, options.
	// ConnectionSettings (44 bytes): SSID 4, BSSID 8, profile 12, key 16; mode, authentication, encryption, channel, band, options
	private static void SettingsStrings(byte* self, int strings, bool construct)
	{
		// Starts at 1 because +0 is not a string: 6 strings cover +4 to +24, 4 strings cover +4 to
		// +16.
		for (int i = 1; i <= strings; i++)
			if (construct) StringConstruct((NativeString*)(self + i * 4)); else DestroyString((NativeString*)(self + i * 4));
	}

	private static void SettingsCopy(byte* self, byte* other, int strings)
	{
		for (int i = 1; i <= strings; i++) ConstructCopy((NativeString*)(self + i * 4), (NativeString*)(other + i * 4));
		// The 24 bytes are the six ints after the strings. With 6 strings they run 28 to 51 (52
		// bytes in all); with 4 strings they run 20 to 43 (44 bytes). +0 is never copied.
		Buffer.MemoryCopy(other + 4 + strings * 4, self + 4 + strings * 4, 24, 24);
	}

	private static int SettingsEqual(byte* self, byte* other, int strings)
	{
		// Strings first, then the same six ints SettingsCopy moves; +0 is not compared. The answer
		// is 0 at the first difference.
		for (int i = 1; i <= strings; i++)
			if (StringCompare((NativeString*)(self + i * 4), StringText((SimpleString*)(other + i * 4))) != 0) return 0;
		for (int i = strings + 1; i <= strings + 6; i++)
			if (*(int*)(self + i * 4) != *(int*)(other + i * 4)) return 0;
		return 1;
	}

	internal static ProfileSettings* ProfileSettingsConstruct(ProfileSettings* self)
	{
		// Only the strings are made; the six ints keep whatever the memory held.
		SettingsStrings((byte*)self, 6, true);
		return self;
	}

	internal static void ProfileSettingsCopy(ProfileSettings* self, ProfileSettings* other) => SettingsCopy((byte*)self, (byte*)other, 6);

	internal static int ProfileSettingsEquals(ProfileSettings* self, ProfileSettings* other) => SettingsEqual((byte*)self, (byte*)other, 6);

	// the map entry's destructor: its settings' strings
	internal static void ProfileControllerEntryDestruct(ProfileController.a* entry) => SettingsStrings((byte*)entry, 6, false);

	internal static ConnectionSettings* ConnectionSettingsConstruct(ConnectionSettings* self)
	{
		// Four strings here: SSID, BSSID, profile and key.
		SettingsStrings((byte*)self, 4, true);
		return self;
	}

	internal static void ConnectionSettingsCopy(ConnectionSettings* self, ConnectionSettings* other) => SettingsCopy((byte*)self, (byte*)other, 4);

	internal static int ConnectionSettingsEquals(ConnectionSettings* self, ConnectionSettings* other) => SettingsEqual((byte*)self, (byte*)other, 4);

	// the connection's settings update under the settings lock (32): flag 1 takes the settings, flag 2 the running value (100)
	internal static void ConnectionControllerUpdate(ConnectionController* self, ConnectionSettings* value, int running, uint flags)
	{
		// The settings (56) and the running value (100) change under one lock, so a reader holding
		// it sees both of one update. Flags 0 takes the lock and changes nothing; flags 3 changes
		// both.
		EnterCriticalSectionNative((CriticalSection*)((byte*)self + 32));
		if ((flags & 1u) != 0u) ConnectionSettingsCopy((ConnectionSettings*)((byte*)self + 56), value);
		if ((flags & 2u) != 0u) *(int*)((byte*)self + 100) = running;
		LeaveCriticalSectionNative((CriticalSection*)((byte*)self + 32));
	}

	// the profile list follows its source list (+32, the records the adapter reports): the list at +4 is made anew from it
	internal static void ProfileListRebuild(bhk* self)
	{
		// Emptied first, so a second rebuild does not list records twice.
		PtrListRemoveAll((PtrList*)ProfileListGetRecords(self));
		// The source list is at +32 with its head at +4; each node's data pointer is at +8 and the
		// same record pointers are added, not copies.
		for (Position* position = (Position*)*(int*)(*(int*)((byte*)self + 32) + 4); position != null; position = (Position*)*(int*)position)
			ProfileRecordListAddTail(ProfileListGetRecords(self), (any*)*(int*)((byte*)position + 8));
	}

	// ProfileFlags, a profile flags record: +4 its flag byte (ProfileFlags.a), +8 its profile entry name (CString); the flags are kept per entry
	// name in the profile below (the registry of the stand-in)
	private static readonly Dictionary<string, byte> profileFlags = new Dictionary<string, byte>();

	// tests the record's own flags
	internal static int ProfileFlagsIsSet(ProfileFlags* self, int mask) => ProfileFlagsTestMask(self, (ProfileFlags.a*)((byte*)self + 4), (uint)mask);

	// loads the record's own flags from its entry
	internal static int ProfileFlagsLoad(ProfileFlags* self) => ProfileFlagsLoadInto(self, (ProfileFlags.a*)((byte*)self + 4));

	// reads the flags stored under the entry name: 1 when there are some
	internal static int ProfileFlagsRead(ProfileFlags* self, ProfileFlags.a* flags, NativeString* name)
	{
		lock (profileFlags)
		{
			// The key is a managed copy of the name, compared ordinally and case-sensitively. A
			// missing name answers 0 and leaves *flags as it was.
			if (!profileFlags.TryGetValue(new string(StringText((SimpleString*)name)), out byte stored)) return 0;
			*(byte*)flags = stored;
			return 1;
		}
	}

	// stores the flags under the entry name
	internal static int ProfileFlagsWrite(ProfileFlags* self, ProfileFlags.a* flags, NativeString* name)
	{
		// A name already stored is overwritten; the answer is always 1.
		lock (profileFlags) profileFlags[new string(StringText((SimpleString*)name))] = *(byte*)flags;
		return 1;
	}
}

// the frame's profile checks and timer handlers, the worker threads
internal unsafe partial class Module1
{
	// the profile names itself (name at 4)
	internal static int NetworkFrameProfileHasName(fs9* window, ProfileHeader* profile) => StringIsEmpty((SimpleString*)((byte*)profile + 4)) ? 0 : 1;

	// the profile's SSID is 1 to 32 characters (SSID at 8)
	internal static int NetworkFrameIsSsidValid(fs9* window, ProfileHeader* profile) => StringLength((SimpleString*)((byte*)profile + 8)) is > 0 and <= 32 ? 1 : 0;

	// the frame's name filter: a list entry names the text when they are equal, case aside
	internal static euh NetworkFrameNameMatches(fs9* window, NativeString* entry, NativeString* text) => (euh)(StringCompareNoCase(entry, StringText((SimpleString*)text)) == 0 ? 1 : 0);

	// the refresh timer's interval (1668)
	internal static uint NetworkFrameGetRefreshInterval(fs9* window) => (uint)NetworkFrameGetStoredRefreshInterval(window);

	// restarts the refresh timer (1) with the current interval
	internal static void NetworkFrameRestartRefreshTimer(fs9* window)
	{
		// Stop comes before start, so the restart takes up the interval as it is now.
		NetworkFrameStopRefreshTimer(window);
		NetworkFrameStartRefreshTimer(window);
	}

	// the scan timer (2) gives way to the refresh timer
	internal static void NetworkFrameSwitchToRefreshTimer(fs9* window)
	{
		// The scan timer is stopped before the refresh timer is restarted.
		NetworkFrameStopScanTimer(window);
		NetworkFrameRestartRefreshTimer(window);
	}

	// CWinThread's end: a started thread (handle 44) gets message 37768 on its thread (48) and is waited for
	internal static void WinThreadStopAndWait(cas* thread)
	{
		// A thread never started (handle 0) is neither posted to nor waited for.
		if (*(int*)((byte*)thread + 44) == 0) return;
		PostThreadMessageNative((uint)*(int*)((byte*)thread + 48), 37768u, 0u, 0);
		// uint.MaxValue waits without a time-out; from the worker's own thread this would never
		// return.
		WaitForSingleObjectNative(*(int*)((byte*)thread + 44), uint.MaxValue);
	}

	// CNetwork's runtime class (serializable), registered once
	internal static RuntimeClass* NetworkClass()
	{
		// The entries' lock also guards the one-time class creation; every call takes it, so two
		// threads cannot register the class twice. The size 112 is CNetwork's block.
		lock (networkEntries)
			if (networkClass == null) ClassInit(networkClass = RuntimeClassMake("CNetwork", 112, 1u, &NetworkCreateObject, null));
		return networkClass;
	}

	// the worker's runtime class
	internal static RuntimeClass* WorkerThreadClass()
	{
		// Schema 0xFFFF, where CNetwork has 1.
		lock (networkEntries)
			if (workerClass == null) ClassInit(workerClass = RuntimeClassMake("CWorkerThread", 120, 0xFFFFu, &WorkerThreadCreateObject, null));
		return workerClass;
	}

	// fs9's message map: the scan update (37769) and the refresh request (37770)
	internal static MessageMap* NetworkFrameGetThisMessageMap()
	{
		// Built once under the same lock, on top of the window's map.
		lock (networkEntries)
			if (fs9Map == null)
				fs9Map = MessageMapBuild(WindowGetThisMessageMap(), (37769u, 0u, 0u, (Action<int, uint, int>)((window, w, l) => NetworkFrameOnScanUpdate((fs9*)window, w, l))),
					(37770u, 0u, 0u, (Action<int, uint, int>)((window, w, l) => NetworkFrameOnRefreshRequest((fs9*)window, w, l))));
		return (MessageMap*)fs9Map;
	}

	// the worker's thread: tells its callback (104) it runs, then takes its thread's messages until WM_QUIT: 37768 to its
	// handler, the others to the callback
	private static void WorkerRun(int self)
	{
		// The callback is fetched once, when the thread starts.
		cuy callback = CallbackHandleGet((CallbackHandle*)(self + 104));
		// Message 0 tells the callback the thread runs; worker-start waits for it.
		callback(0u, 0);
		// The loop ends only when GetMessage answers false.
		while (Win32Host.GetMessage(out HostMessage message))
		{
			Console.WriteLine("worker: message " + message.Message);
			if (message.Message == 37768u) WorkerThreadOnStopMessage((WorkerThread*)self, message.Message, message.LParam);
			else callback(message.Message, message.LParam);
		}
	}

	// CWinThread::CreateThread as the start-up calls it: running (68), the thread's handle (44) and id (48)
	private static void WorkerStart(WorkerThread* self)
	{
		// running (68) is set before the thread exists, so the new thread never reads 0 there.
		int address = (int)self;
		*(int*)((byte*)self + 68) = 1;
		*(int*)((byte*)self + 44) = Win32Host.CreateThread(() => WorkerRun(address), out uint id);
		*(int*)((byte*)self + 48) = (int)id;
	}

	// the worker's constructor (120 bytes): no thread (44, 48), not running (68), no frame (72), its lock (80), the callback's GCHandle (104)
	internal static WorkerThread* WorkerThreadConstruct(WorkerThread* worker)
	{
		*(int*)((byte*)worker + 44) = 0;
		*(int*)((byte*)worker + 68) = 0;
		*(int*)((byte*)worker + 72) = 0;
		CallbackHandleConstruct((CallbackHandle*)((byte*)worker + 104));
		return worker;
	}
}

// The start's commands for records, networks and profiles, and the worker.
internal unsafe partial class Module1
{
	private static RuntimeClass* networkClass, workerClass;
	private static void* fs9Map;
	private static WorkerThread* worker;
	private static bhk* profileList;
	private static dia* profile, savedProfile;
	private static c4d* profileSnapshot;

	/// <summary>
	/// The string is pinned only for this call, so StringAssign has to take the text during it.
	/// </summary>
	private static void SetText(void* text, string value)
	{
		fixed (char* chars = value) StringAssign((NativeString*)text, chars);
	}

	private static string Text(void* text) => new string(StringText((SimpleString*)text));

	private static void ShowNetwork(NetworkEntry* entry)
	{
		if (entry == null)
		{
			Console.WriteLine("no network entry");
			return;
		}
		string channels = "";
		for (Position* position = ChannelListGetHeadPosition((ChannelList*)((byte*)entry + 84)); position != null; )
			channels += " " + *ChannelListGetNext((ChannelList*)((byte*)entry + 84), &position);
		// The channel spec at 20 is read as a ushort: its high byte is shown as the channel and
		// the byte at 20 as the band. Bytes 00 24 show channel 36, band 0.
		Console.WriteLine("network " + Text((byte*)entry + 12) + ": channel " + (*(ushort*)((byte*)entry + 20) >> 8) + " band " + (*((byte*)entry + 20))
			+ ", security " + *((byte*)entry + 72) + "/" + *((byte*)entry + 73) + ", bssid " + Text((byte*)entry + 76) + ", mode " + *(sbyte*)((byte*)entry + 40)
			+ ", channels" + (channels == "" ? " none" : channels) + " (entry 0x" + ((int)entry).ToString("X") + ")");
	}

	private static any* ProfileRecord(string[] words)
	{
		// The 64-byte record takes the SSID at 28, the authentication at 4 (int.Parse throws on a
		// non-number) and the note at 20.
		any* record = (any*)OperatorNew(64u);
		SetText((byte*)record + 28, words[1]);
		*(int*)((byte*)record + 4) = int.Parse(words[2]);
		SetText((byte*)record + 20, words[3]);
		return record;
	}

	// the start's profile and the copy a snapshot is taken from, both without an index yet, and an empty snapshot
	internal static void ProfileStart()
	{
		// A second call keeps the existing profile, saved copy and snapshot.
		if (profile != null) return;
		ProfileResetIndex(profile = (dia*)OperatorNew(124u));
		ProfileResetIndex(savedProfile = (dia*)OperatorNew(124u));
		profileSnapshot = ProfileSnapshotConstruct((c4d*)OperatorNew(16u));
	}

	private static void ShowProfile()
	{
		Console.WriteLine("profile " + Text((byte*)profile + 4) + ": index " + *(int*)((byte*)profile + 100) + ", option " + *(int*)((byte*)profile + 104)
			+ (ProfileIsValid(profile) != 0 ? ", valid" : ", not valid"));
	}

	private static string Ints(void* data, int count)
	{
		string text = "";
		for (int i = 0; i < count; i++) text += (i == 0 ? "" : " ") + ((int*)data)[i];
		return text;
	}

	static partial void RegisterRecordCommands()
	{
		AddCommand("records-store", "records-store FILE N - stores N channel, network, ushort, b8k.a and ck.a records and a string", 2, w =>
		{
			// Six ints a record plus 4 bytes. The data is filled 100, 101, ... so 2 records hold
			// 100 to 111.
			int count = int.Parse(w[2]);
			int* data = (int*)OperatorNew((uint)(count * 24 + 4));
			fnc* networks = (fnc*)OperatorNew(20u);
			bg0* keys = (bg0*)OperatorNew(20u);
			// The arrays are sized before their data (pointer at +4) is filled.
			ArraySetSize(networks, count, -1);
			ArraySetSize(keys, count, -1);
			e4q* file = ArchiveFileOpen(w[1], 0);
			Archive* archive = (Archive*)OperatorNew(28u);
			ArchiveInit(archive, file);
			ArchiveWriteCount(archive, (uint)count);
			for (int i = 0; i < count * 6; i++) data[i] = 100 + i;
			SerializeRecords(archive, (ChannelRecord*)data, count);
			SerializeRecords(archive, (NetworkRecord*)data, count);
			SerializeWordElements(archive, (ushort*)data, count);
			// Two ints an element for the networks, three for the keys.
			for (int i = 0; i < count * 2; i++) ((int*)*(int*)((byte*)networks + 4))[i] = 200 + i;
			for (int i = 0; i < count * 3; i++) ((int*)*(int*)((byte*)keys + 4))[i] = 300 + i;
			NetworkArraySerialize(networks, archive);
			KeyArraySerialize(keys, archive);
			NativeString* text = (NativeString*)OperatorNew(4u);
			SetText(text, "wltray records");
			ArchiveWriteString(archive, text);
			ArchiveFileClose(file);
			Console.WriteLine("stored " + count + " records of each kind in " + w[1]);
		});
		AddCommand("records-cut", "records-cut FILE BYTES - the file keeps only its first BYTES bytes", 2, w =>
		{
			// SetLength cuts the file to BYTES, or lengthens it with zeros when BYTES is larger.
			using (System.IO.FileStream stream = new System.IO.FileStream(w[1], System.IO.FileMode.Open)) stream.SetLength(long.Parse(w[2]));
		});
		AddCommand("records-load", "records-load FILE - loads the records back and shows them", 1, w =>
		{
			e4q* file = ArchiveFileOpen(w[1], 1);
			Archive* archive = (Archive*)OperatorNew(28u);
			ArchiveInit(archive, file);
			// The file is closed even when reading a cut file throws partway.
			try
			{
				// The count read back sizes the buffer the same way records-store did.
				int count = (int)ArchiveReadCount(archive);
				int* data = (int*)OperatorNew((uint)(count * 24 + 4));
				SerializeRecords(archive, (ChannelRecord*)data, count);
				// Channel records are shown as five ints each, network records as six.
				Console.WriteLine("channel records: " + Ints(data, count * 5));
				SerializeRecords(archive, (NetworkRecord*)data, count);
				Console.WriteLine("network records: " + Ints(data, count * 6));
				SerializeWordElements(archive, (ushort*)data, count);
				string shorts = "";
				for (int i = 0; i < count; i++) shorts += " " + ((ushort*)data)[i];
				Console.WriteLine("ushorts:" + shorts);
				fnc* networks = (fnc*)OperatorNew(20u);
				bg0* keys = (bg0*)OperatorNew(20u);
				NetworkArraySerialize(networks, archive);
				Console.WriteLine("b8k.a: " + Ints((void*)*(int*)((byte*)networks + 4), NetworkArrayGetSize(networks) * 2));
				KeyArraySerialize(keys, archive);
				// The key array's size is at +8.
				Console.WriteLine("ck.a: " + Ints((void*)*(int*)((byte*)keys + 4), *(int*)((byte*)keys + 8) * 3));
			}
			finally
			{
				ArchiveFileClose(file);
			}
		});
	}

	static partial void RegisterWorkerCommands()
	{
		AddCommand("worker-start", "worker-start - makes the worker and starts its thread with a callback", 0, w =>
		{
			// The callback sets this event on every call; the first call (message 0) lets
			// worker-start go on once the thread runs.
			ManualResetEvent running = new ManualResetEvent(false);
			worker = (WorkerThread*)WorkerThreadCreateObject();
			WorkerThreadSetCallback(worker, (message, value) =>
			{
				Console.WriteLine("callback: " + (message == 0u ? "worker running" : "message " + message + " " + value));
				running.Set();
			}, null, null, null);
			WorkerStart(worker);
			running.WaitOne();
			Console.WriteLine("worker running: " + *(int*)((byte*)worker + 68) + ", thread " + *(int*)((byte*)worker + 48));
		});
		AddCommand("worker-stop", "worker-stop - stops the worker (message 37768) and waits for its thread", 0, w =>
		{
			// A worker that exists but is not running still gets WorkerThreadStop.
			if (worker == null || *(int*)((byte*)worker + 68) == 0)
			{
				if (worker != null) WorkerThreadStop(worker);
				Console.WriteLine("worker not running");
				return;
			}
			WorkerThreadStop(worker);
			Thread thread;
			// Thread lookup by the handle at 44; a handle the table lacks throws.
			lock (Win32Host.Threads) thread = Win32Host.Threads[*(int*)((byte*)worker + 44)];
			Console.WriteLine("worker stopped: running " + *(int*)((byte*)worker + 68) + ", thread " + (thread.IsAlive ? "alive" : "ended"));
		});
	}

	static partial void RegisterNetworkCommands()
	{
		AddCommand("net-scan", "net-scan NAME BSSID CHANNEL AUTH CIPHER NEW - a scan result becomes a network entry (NEW 1: a new one, 0: the entry of that name)", 6, w =>
		{
			// The 24-byte scan result takes the name at 4 and 8, the BSSID at 20, the channel at
			// 16 and the auth and cipher bytes at 12 and 13.
			bf1* scan = (bf1*)OperatorNew(24u);
			SetText((byte*)scan + 4, w[1]);
			SetText((byte*)scan + 8, w[1]);
			SetText((byte*)scan + 20, w[2]);
			*(int*)((byte*)scan + 16) = int.Parse(w[3]);
			*((byte*)scan + 12) = byte.Parse(w[4]);
			*((byte*)scan + 13) = byte.Parse(w[5]);
			ShowNetwork(ScanResultToNetwork(scan, int.Parse(w[6])));
		});
		AddCommand("net-scan-a", "net-scan-a NAME CHANNEL AUTH CIPHER MODE NEW CHANNELS - an 802.11a scan result (channels: 36,40,...) becomes a network entry", 7, w =>
		{
			fr3* scan = (fr3*)OperatorNew(80u);
			SetText((byte*)scan + 4, w[1]);
			SetText((byte*)scan + 8, w[1]);
			*(int*)((byte*)scan + 76) = int.Parse(w[2]);
			*((byte*)scan + 12) = byte.Parse(w[3]);
			*((byte*)scan + 13) = byte.Parse(w[4]);
			*(int*)((byte*)scan + 72) = int.Parse(w[5]);
			// Each comma-separated piece becomes a node with its text at +8; an empty piece gives
			// an empty text.
			foreach (string channel in w[7].Split(','))
				SetText((byte*)PtrListAddTail((PtrList*)((byte*)scan + 16), null) + 8, channel);
			ShowNetwork(ScanResult11aToNetwork(scan, int.Parse(w[6])));
		});
		AddCommand("net-find", "net-find NAME - the network entry of that name", 1, w =>
		{
			fixed (char* name = w[1]) ShowNetwork(NetworkFindByName(name));
		});
		AddCommand("net-list", "net-list - the network entries' names, sorted", 0, w =>
		{
			d9* names = (d9*)OperatorNew(20u);
			lock (networkEntries)
				for (int i = 0; i < networkEntries.Count; i++) StringArraySetAtGrow((StringArray*)names, i, (NativeString*)(networkEntries[i] + 12));
			NameArraySort(names);
			for (int i = 0; i < *(int*)((byte*)names + 8); i++) Console.WriteLine(Text(hpr((StringArray*)names, i)));
		});
		AddCommand("rec-add", "rec-add SSID AUTH NOTE - a profile record joins the adapter's list", 3, w =>
		{
			if (profileList == null)
			{
				// A 36-byte profile list whose source list (28 bytes) sits at +32, where
				// ProfileListRebuild reads it.
				profileList = (bhk*)OperatorNew(36u);
				*(int*)((byte*)profileList + 32) = (int)OperatorNew(28u);
			}
			PtrListAddTail((PtrList*)*(int*)((byte*)profileList + 32), ProfileRecord(w));
			Console.WriteLine("record " + w[1] + " added");
		});
		AddCommand("rec-match", "rec-match SSID AUTH NOTE - does the profile list hold this record (the note is not compared)", 3, w =>
		{
			// Without a profile list there is no match.
			Console.WriteLine(profileList != null && ProfileListContains(profileList, ProfileRecord(w)) != 0 ? "match" : "no match");
		});
		AddCommand("profile-set", "profile-set NAME INDEX OPTION - changes the profile", 3, w =>
		{
			SetText((byte*)profile + 4, w[1]);
			*(int*)((byte*)profile + 100) = int.Parse(w[2]);
			*(int*)((byte*)profile + 104) = int.Parse(w[3]);
			ShowProfile();
		});
		AddCommand("profile-snapshot", "profile-snapshot - keeps the profile's values", 0, w =>
		{
			// The profile is copied into savedProfile first and the snapshot is taken from that
			// copy, so later profile-set calls leave it unchanged.
			ProfileSnapshotAssign(profileSnapshot, ProfileGetSnapshot(ProfileAssign(savedProfile, profile)));
			Console.WriteLine("snapshot taken");
		});
		AddCommand("profile-restore", "profile-restore - the profile takes the snapshot's values back", 0, w =>
		{
			ProfileRestoreSnapshot(profile, profileSnapshot);
			ShowProfile();
		});
	}
}
