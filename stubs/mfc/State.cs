// Stand-in for MFC's per-module and per-thread state and the profile flags record `rn`.
// AFX_MODULE_STATE: an() (Object.cs) = e4(): +4 app, +8 instance handle, +12 user-control flag, +16 live OLE object count.
// AFX_MODULE_THREAD_STATE: ai(), 68 bytes: +4 current CWinThread (the app, as CWinApp's constructor sets it), +64 the
//   thread's eo6 state object (none until set). dm()/dk() are their static destructors that dn()/dl() give to atexit.
// rn (inferred from its own members, no caller): +4 its flag byte (rn.a), +8 its profile entry name (CString); the
//   flags are kept per entry name in the profile below (the registry of the stand-in).
using System.Collections.Generic;

internal unsafe partial class Module1
{
	private static void* moduleThreadState;
	private static readonly Dictionary<string, byte> profileFlags = new Dictionary<string, byte>();

	// AfxGetModuleThreadState
	internal static void* ai()
	{
		if (moduleThreadState == null)
		{
			void* state = ArenaAllocate(68);
			*(int*)((byte*)state + 4) = *(int*)((byte*)an() + 4);
			moduleThreadState = state;
		}
		return moduleThreadState;
	}

	// AfxGetThread: the current thread object, 0 when there is none
	internal static int ak() => *(int*)((byte*)ai() + 4);

	// AfxGetAppModuleState: one module here
	internal static void* e4() => an();

	// AfxOleCanExitApp: no OLE object alive
	internal static int di() => *(int*)((byte*)an() + 16) == 0 ? 1 : 0;

	// ~AFX_MODULE_STATE, ~AFX_MODULE_THREAD_STATE
	internal static void dm()
	{
		ArenaFree(moduleState);
		moduleState = null;
	}

	internal static void dk()
	{
		ArenaFree(moduleThreadState);
		moduleThreadState = null;
	}

	// tests the record's own flags
	internal static int a(rn* self, int mask) => a(self, (rn.a*)((byte*)self + 4), (uint)mask);

	// loads the record's own flags from its entry
	internal static int f(rn* self) => a(self, (rn.a*)((byte*)self + 4));

	// reads the flags stored under the entry name: 1 when there are some
	internal static int a(rn* self, rn.a* flags, fou* name)
	{
		lock (profileFlags)
		{
			if (!profileFlags.TryGetValue(new string(d((bur*)name)), out byte stored)) return 0;
			*(byte*)flags = stored;
			return 1;
		}
	}

	// stores the flags under the entry name
	internal static int hya(rn* self, rn.a* flags, fou* name)
	{
		lock (profileFlags) profileFlags[new string(d((bur*)name))] = *(byte*)flags;
		return 1;
	}
}
