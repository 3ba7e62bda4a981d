// Stand-in for MFC's per-module and per-thread state: AfxGetModuleThreadState, AfxGetThreadState, AfxGetThread, AfxGetApp.
// AFX_MODULE_STATE: AfxGetModuleState() (Object.cs) = AfxGetAppModuleState(): +4 app, +8 instance handle,
//   +12 user-control flag, +16 live OLE object count.
// AFX_MODULE_THREAD_STATE: AfxGetModuleThreadState(), 68 bytes: +4 current CWinThread (the app, as CWinApp's constructor
//   sets it), +64 the thread's eo6 state object (none until set). ModuleStateDestruct/ModuleThreadStateDestruct are their
//   static destructors that ModuleStateRegisterDestruct/ModuleThreadStateRegisterDestruct give to atexit.
// AFX_THREAD_STATE: AfxGetThreadState(), 104 bytes per thread: +88 m_lastSentMsg, the message being delivered.
using System;

internal unsafe partial class Module1
{
	/// <summary>
	/// One block serves every thread in this stub, unlike MFC, which keeps a separate module thread
	/// state for each thread.
	/// </summary>
	private static void* moduleThreadState;

	// AfxGetModuleThreadState
	internal static void* AfxGetModuleThreadState()
	{
		if (moduleThreadState == null)
		{
			void* state = ArenaAllocate(68);
			*(int*)((byte*)state + 4) = *(int*)((byte*)AfxGetModuleState() + 4);
			moduleThreadState = state;
		}
		return moduleThreadState;
	}

	[ThreadStatic] private static int* threadState;

	// AfxGetThreadState: +88 m_lastSentMsg (MSG: +0 window, +4 message, +8 wParam, +12 lParam), the message being delivered
	internal static void* AfxGetThreadState()
	{
		if (threadState == null)
		{
			threadState = (int*)OperatorNew(104u);
		}
		HostMessage current = Win32Host.Current;
		threadState[22] = Win32Host.CurrentWindow;
		threadState[23] = current == null ? 0 : (int)current.Message;
		threadState[24] = current == null ? 0 : (int)current.WParam;
		threadState[25] = current == null ? 0 : current.LParam;
		return threadState;
	}

	// AfxGetThread: the current thread object, 0 when there is none
	internal static int AfxGetThread() => *(int*)((byte*)AfxGetModuleThreadState() + 4);

	// AfxGetApp
	internal static WinApp* AfxGetApp() => (WinApp*)*(int*)((byte*)AfxGetModuleState() + 4);

	// AfxGetAppModuleState: one module here
	internal static void* AfxGetAppModuleState() => AfxGetModuleState();

	// AfxOleCanExitApp: no OLE object alive
	internal static int AfxOleCanExitApp() => *(int*)((byte*)AfxGetModuleState() + 16) == 0 ? 1 : 0;

	// ~AFX_MODULE_STATE, ~AFX_MODULE_THREAD_STATE
	internal static void ModuleStateDestruct()
	{
		ArenaFree(moduleState);
		moduleState = null;
	}

	internal static void ModuleThreadStateDestruct()
	{
		ArenaFree(moduleThreadState);
		moduleThreadState = null;
	}
}
