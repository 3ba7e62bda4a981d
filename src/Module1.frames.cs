using System;
using System.Runtime.InteropServices;
using bcmwlrmt;

// wltray's tray frames (TrayFrame, AdapterTrayFrame, StateTrayFrame, ClickTrayFrame), their status popup (StatusPopup), the window hook map (WindowHook, WindowHookMap), the timer windows
// (TimerWindow, LogWindow) and the members their code calls; the start's tray icon and frame commands.
// TrayFrame: +32 HWND, +88 tray menu, +108 tray icon (TrayIcon, 1028 bytes: NOTIFYICONDATA at 32, hooks at 988/1008 with their TrayIcon
// at +16), +1136 icon table (IconHandle*), +2164 icon index, +2168 state icon shown, +2184 timer 3, +2200..2220 utility
// windows, +2228 status popup, +2260 default icon shown; AdapterTrayFrame: +2280 bar GCHandle, +2288 adapter state, +2340 tray window.
// StatusPopup: +0 HWND, +4 its frame (TrayFrame*), +8 shown, +12 refreshes, +16 data.
internal unsafe partial class Module1
{
	private static WindowHookMap* hookMap;

	// the map HWND -> first hook (WindowHook: +0 window procedure override (GCHandle), +4 HWND, +8 old procedure, +12 next hook)
	internal unsafe static WindowHookMap* WindowHookMapGetInstance()
	{
		if (hookMap == null)
		{
			hookMap = (WindowHookMap*)OperatorNew(28u);
		}
		return hookMap;
	}

	// the hook of a window, or null
	internal unsafe static WindowHook* WindowHookMapLookup(WindowHookMap* self, WindowHandle* handle)
	{
		void** slot = PtrMapGetSlot((PtrMap*)self, (void*)handle);
		// Slots hold 32-bit pointers, read as int.
		WindowHook* found = (WindowHook*)*(int*)slot;
		// An empty entry is removed, so a lookup of an unhooked window leaves no key in the map.
		if (found == null)
		{
			PtrMapRemoveKey((PtrMap*)self, (void*)handle);
		}
		return found;
	}

	// adds a hook: chained before the window's hook, or the first one, which subclasses the window
	internal unsafe static void WindowHookMapAdd(WindowHookMap* self, WindowHandle* handle, WindowHook* hook)
	{
		*(int*)((byte*)hook + 4) = (int)handle;
		// The HWND goes into the hook before the lookup, so every hook in a chain carries its
		// window.
		WindowHook* previous = WindowHookMapLookup(self, handle);
		// A later hook goes in front of the earlier one and copies its saved procedure, so the
		// whole chain ends in the window's original procedure.
		if (previous != null)
		{
			*(int*)((byte*)hook + 12) = (int)previous;
			*(int*)((byte*)hook + 8) = *(int*)((byte*)previous + 8);
		}
		else
		{
			int window = (int)handle;
			// The HWND is captured rather than the hook, so every message looks up whichever hook
			// is the window's head at that moment, and hooks added later take over without
			// subclassing the window again.
			Func<uint, uint, int, int> procedure = (message, wParam, lParam) => HookWindowProcedure(WindowHookMapLookup(WindowHookMapGetInstance(), (WindowHandle*)window), message, wParam, lParam);
			*(int*)((byte*)hook + 8) = SetWindowLongNative(handle, -4, (int)GCHandle.ToIntPtr(GCHandle.Alloc(procedure)));
		}
		*(int*)PtrMapGetSlot((PtrMap*)self, (void*)handle) = (int)hook;
	}

	// a hook's window procedure: its override when it has one, else the base one
	private unsafe static int HookWindowProcedure(WindowHook* hook, uint message, uint wParam, int lParam)
	{
		int procedure = *(int*)hook;
		if (procedure != 0)
		{
			// The override gets the hook itself as its first argument, so it can reach fields such
			// as +16 and pass the message on through WindowHookWindowProc.
			return ((Func<int, uint, uint, int, int>)GCHandle.FromIntPtr(new IntPtr(procedure)).Target)((int)hook, message, wParam, lParam);
		}
		return WindowHookWindowProc(hook, message, wParam, lParam);
	}

	// the base window procedure of a hook: the next hook, or the window's own procedure
	internal unsafe static int WindowHookWindowProc(WindowHook* self, uint message, uint wParam, int lParam)
	{
		// Chained hooks run newest first; only the last one in the chain reaches the saved
		// procedure.
		int next = *(int*)((byte*)self + 12);
		if (next != 0)
		{
			return HookWindowProcedure((WindowHook*)next, message, wParam, lParam);
		}
		int procedure = *(int*)((byte*)self + 8);
		if (procedure != 0)
		{
			return ((Func<uint, uint, int, int>)GCHandle.FromIntPtr(new IntPtr(procedure)).Target)(message, wParam, lParam);
		}
		// With no saved procedure the message goes to DefWindowProc for the hook's own HWND.
		return Win32Host.DefWindowProc(*(int*)((byte*)self + 4), message, wParam, lParam);
	}

	// the hook's end: unhooks its window
	internal unsafe static void WindowHookDestruct(WindowHook* self)
	{
		// Only a hook that still has a window is detached; attaching null unhooks it.
		if (*(int*)((byte*)self + 4) != 0)
		{
			WindowHookAttach(self, (WindowHandle*)null);
		}
	}

	// the message the taskbar broadcasts when it restarts
	internal static readonly uint TaskbarCreatedMessage = Win32Host.RegisterWindowMessage("TaskbarCreated");

	// the tray icon's hook: after the taskbar restarts, the icon is put back
	private static readonly Func<int, uint, uint, int, int> trayHookProcedure = (hook, message, wParam, lParam) =>
	{
		unsafe
		{
			if (message == TaskbarCreatedMessage)
			{
				TrayIconOnTaskbarCreated((TrayIcon*)*(int*)((byte*)hook + 16), message, lParam);
			}
			// TaskbarCreated is still passed on after the icon is put back, so the frame's own
			// map, TrayFrameGetThisMessageMap, sees it too.
			return WindowHookWindowProc((WindowHook*)hook, message, wParam, lParam);
		}
	};

	// a tray icon object (TrayIcon) in the arena: NOTIFYICONDATA's id, its hooks
	internal unsafe static TrayIcon* NewTrayIcon(TrayIcon* icon, uint id)
	{
		*(int*)((byte*)icon + 40) = (int)id;
		// One GCHandle serves both hooks; the loop runs for 988 and 1008 only, giving each hook at
		// +16 a pointer back to this icon.
		int procedure = (int)GCHandle.ToIntPtr(GCHandle.Alloc(trayHookProcedure));
		for (int hook = 988; hook <= 1008; hook += 20)
		{
			*(int*)((byte*)icon + hook) = procedure;
			*(int*)((byte*)icon + hook + 16) = (int)icon;
		}
		return icon;
	}

	// status popup: show
	internal unsafe static void StatusPopupShow(uint popup)
	{
		Win32Host.Window(*(int*)popup).Visible = true;
		*(int*)((byte*)popup + 8) = 1;
		Console.WriteLine("status popup shown");
	}

	// status popup: hide (the int says it was asked by the frame)
	internal unsafe static void StatusPopupHide(uint popup, int value)
	{
		Win32Host.Window(*(int*)popup).Visible = false;
		*(int*)((byte*)popup + 8) = 0;
		Console.WriteLine("status popup hidden");
	}

	// status popup: refresh from its frame's adapter state
	internal unsafe static void StatusPopupRefresh(uint popup)
	{
		*(int*)((byte*)popup + 12) = *(int*)((byte*)popup + 12) + 1;
		// The popup's frame must be an AdapterTrayFrame, since +2288 is its adapter state; a state
		// of 26 shows as "0x1A".
		string text = "adapter state 0x" + (*(int*)(*(int*)((byte*)popup + 4) + 2288)).ToString("X");
		Win32Host.Window(*(int*)popup).Text = text;
		Console.WriteLine("status popup refreshed: " + text);
	}

	// status popup: shown?
	internal unsafe static int StatusPopupIsShown(uint popup)
	{
		return StatusPopupGetShown((StatusPopup*)popup);
	}

	// status popup: its window visible?
	internal unsafe static int StatusPopupIsWindowVisible(uint popup)
	{
		return Win32Host.Window(*(int*)popup).Visible ? 1 : 0;
	}

	// the frame's current tray icon index
	internal unsafe static int TrayFrameGetIconIndex(TrayFrame* self)
	{
		return *(int*)((byte*)self + 2164);
	}

	// puts the icon of an index in the tray (the state icon when shown, else the default one, else none)
	internal unsafe static void TrayFrameShowIcon(TrayFrame* self, int index)
	{
		*(int*)((byte*)self + 2164) = index;
		// The index is stored before the icon is fetched; the icon itself is chosen by
		// StateTrayFrameGetIcon from the state-icon field at +2168.
		TrayIconSetIcon((TrayIcon*)((byte*)self + 108), StateTrayFrameGetIcon((StateTrayFrame*)self, *(int*)((byte*)self + 2168)), null);
	}

	internal unsafe static void TrayFrameRefreshIcon(TrayFrame* self)
	{
		TrayFrameShowIcon(self, TrayFrameGetIconIndex(self));
	}

	// the taskbar restarted (the icon's hook has put its icon back): the frame shows the icon of its current state again
	internal unsafe static void TrayFrameRestoreIcon(TrayFrame* self)
	{
		TrayFrameRefreshIcon(self);
	}

	// opens utility window 1..6: made when it is not a window (yet or any more), then shown
	internal unsafe static void TrayFrameOpenWindow(TrayFrame* self, int window)
	{
		// Only 1..6 index the table: 2196 + 4 * N gives 2200 for 1 and 2220 for 6.
		Window* found = (Window*)*(int*)((byte*)self + 2196 + window * 4);
		// IsWindow is zero both before the first open and after the window was destroyed, so
		// either way the window is made again, as a child of the frame's HWND.
		if (IsWindowNative(*(int*)((byte*)found + 32)) == 0)
		{
			WindowAttach(found, Win32Host.CreateWindow("wltray", "utility " + window, 0u, *(int*)((byte*)self + 32), 0));
		}
		WindowShow(found, 5);
	}

	// hides the status popup and closes the utility windows; answers whether any was open
	internal unsafe static int TrayFrameCloseAll(TrayFrame* self)
	{
		// The popup is hidden first; the answer comes only from the utility windows.
		TrayFrameHidePopup(self);
		return TrayFrameCloseUtilityWindows(self);
	}

	internal unsafe static void w(TrayFrame* self)
	{
		TrayFrameCloseAll(self);
	}

	// a click on ClickTrayFrame's icon: the first kind toggles the status popup, the second shows it
	internal unsafe static void ClickTrayFrameHandleClick(ClickTrayFrame* self, int value, IconClickKind kind)
	{
		if (kind == IconClickKind.bgf)
		{
			TrayFrameTogglePopup((TrayFrame*)self);
		}
		else
		{
			TrayFrameShowPopup((TrayFrame*)self);
		}
	}
}

internal unsafe partial class Module1
{
	private static AdapterTrayFrame* trayFrame;

	// the tray frame as the missing start-up makes it: its window, tray icon, icon table, windows, status popup and adapter
	// (it is the application's main window, m_pMainWnd at +28)
	internal unsafe static AdapterTrayFrame* StartTrayFrame()
	{
		// Made once, then registered as the application's main window at +28.
		if (trayFrame == null)
		{
			trayFrame = NewTrayFrame(1u);
			*(int*)((byte*)AfxGetApp() + 28) = (int)trayFrame;
		}
		return trayFrame;
	}

	internal unsafe static AdapterTrayFrame* NewTrayFrame(uint iconId)
	{
		// 2344 bytes reach the tray window pointer at +2340.
		AdapterTrayFrame* frame = (AdapterTrayFrame*)OperatorNew(2344u);
		WindowAttach((Window*)frame, Win32Host.CreateWindow("wltray", "Broadcom Wireless Tray", 0u, 0, 0));
		// Subclassing needs the HWND, so it follows the attach.
		WindowSubclass(frame, AdapterTrayFrameGetMessageMap(frame));
		int window = *(int*)((byte*)frame + 32);
		// Resource ids 201..206 fill the slots at +1136..+1156; type 14 is RT_GROUP_ICON.
		for (int slot = 0; slot < 6; slot++)
		{
			ushort id = (ushort)(201 + slot);
			*(int*)((byte*)frame + 1136 + slot * 4) = (int)LoadIconNative(AfxFindResourceHandle(id, 14), id);
		}
		*(int*)((byte*)frame + 2168) = 1;
		*(int*)((byte*)frame + 2260) = 1;
		// Six window objects at 2200..2220 with no windows yet; TrayFrameOpenWindow creates each
		// one on its first open.
		for (int offset = 2200; offset <= 2220; offset += 4)
		{
			*(int*)((byte*)frame + offset) = (int)OperatorNew(36u);
		}
		*(int*)((byte*)frame + 2340) = (int)OperatorNew(36u);
		// Popup layout: +0 HWND, +4 frame, +8 shown, +12 refreshes, +16 data; only the HWND and
		// frame are set here.
		int* popup = (int*)OperatorNew(20u);
		popup[0] = Win32Host.CreateWindow("wltray status", "", 0u, window, 0);
		popup[1] = (int)frame;
		*(int*)((byte*)frame + 2228) = (int)popup;
		AdapterHandleAssign(AdapterHandleConstruct((AdapterHandle*)((byte*)frame + 2280)), new bar());
		// The icon is built after the frame's window exists, so the notification window set next
		// is a real one.
		TrayIcon* icon = NewTrayIcon((TrayIcon*)((byte*)frame + 108), iconId);
		// 33770 is the tray message handled in AdapterTrayFrame's and ClickTrayFrame's maps.
		TrayIconSetNotificationWindow(icon, (Window*)frame, 33770u);
		return frame;
	}

	private static TimerWindow* timerWindow;
	private static LogWindow* logWindow;

	// the timer window from its runtime class (CreateTimerWindow), its window, timers 1 and 2 set as its start-up does
	private static TimerWindow* StartTimerWindow()
	{
		if (timerWindow == null)
		{
			TimerWindow* window = (TimerWindow*)CreateTimerWindow();
			WindowAttach((Window*)window, Win32Host.CreateWindow("wltray timer", "", 0u, 0, 0));
			WindowSubclass(window, TimerWindowGetMessageMap(window));
			*(int*)((byte*)window + 284) = SetTimerNative(*(int*)((byte*)window + 32), 1u, 1000u, 0);
			*(int*)((byte*)window + 288) = SetTimerNative(*(int*)((byte*)window + 32), 2u, 500u, 0);
			*(int*)((byte*)window + 292) = 1;
			timerWindow = window;
		}
		return timerWindow;
	}

	// the log window (LogWindow): its dialog and its edit box 1026 (CEdit at +120)
	private static LogWindow* StartLogWindow()
	{
		if (logWindow == null)
		{
			LogWindow* log = (LogWindow*)OperatorNew(208u);
			WindowAttach((Window*)log, Win32Host.CreateWindow("#32770", "log", 0u, 0, 148));
			WindowSubclass(log, LogWindowGetMessageMap(log));
			// 0x10000000 is WS_VISIBLE; the edit box is a child of the log dialog with control id
			// 1026.
			WindowAttach((Window*)((byte*)log + 120), Win32Host.CreateWindow("Edit", "", 0x10000000u, *(int*)((byte*)log + 32), 1026));
			logWindow = log;
		}
		return logWindow;
	}

	// whether the log window is shown
	private unsafe static string LogShown()
	{
		return "log window " + (Win32Host.Window(*(int*)((byte*)StartLogWindow() + 32)).Visible ? "shown" : "hidden");
	}

	// where the caret stands in the log window's edit box
	private unsafe static string LogCaret()
	{
		// +152 is the HWND of the edit box object at +120, which is +120 + 32.
		HostWindow edit = Win32Host.Window(*(int*)((byte*)StartLogWindow() + 152));
		return "caret at " + edit.SelectionStart + ".." + edit.SelectionEnd + " of " + edit.Text.Length;
	}

	private unsafe static string Visible(TrayFrame* frame)
	{
		string open = "";
		for (int offset = 2200; offset <= 2220; offset += 4)
		{
			// (offset - 2196) / 4 turns 2200..2220 back into window numbers 1..6.
			open += IsWindowNative(*(int*)(*(int*)((byte*)frame + offset) + 32)) != 0 ? " " + (offset - 2196) / 4 : "";
		}
		return open == "" ? " none" : open;
	}

	private unsafe static void Timers(int window)
	{
		Console.WriteLine("timers of window " + window + ":" + (Win32Host.Window(window).Timers.Count == 0 ? " none" : " " + string.Join(", ", Win32Host.Window(window).Timers)));
	}

	private unsafe static void Text(string text, Action<IntPtr> use)
	{
		// The unmanaged copy lives only while use runs and is freed even if use throws.
		IntPtr buffer = Marshal.StringToHGlobalUni(text);
		try
		{
			use(buffer);
		}
		finally
		{
			Marshal.FreeHGlobal(buffer);
		}
	}

	static partial void RegisterTrayCommands()
	{
		AddCommand("icon", "icon ID  - tray icon and tip of a resource id (0: none)", 1, words => TrayIconSetIconFromResource((TrayIcon*)((byte*)StartTrayFrame() + 108), uint.Parse(words[1])));
		AddCommand("tip", "tip [TEXT]  - changes the tray tip (none: empty)", 0, words => Text(string.Join(" ", words, 1, words.Length - 1), text => TrayIconSetTip((TrayIcon*)((byte*)StartTrayFrame() + 108), (char*)text)));
		AddCommand("balloon", "balloon TEXT  - balloon without a title", 1, words => Text(string.Join(" ", words, 1, words.Length - 1), text => TrayIconShowBalloon((TrayIcon*)((byte*)StartTrayFrame() + 108), (char*)text, 10000u)));
		// Title and text are nested, so both buffers are still alive during the balloon call;
		// 10000 is the timeout in ms.
		AddCommand("balloon-title", "balloon-title TITLE TEXT  - balloon with a title", 2, words => Text(words[1], title => Text(string.Join(" ", words, 2, words.Length - 2), text => TrayIconShowBalloonWithTitle((TrayIcon*)((byte*)StartTrayFrame() + 108), (char*)title, (char*)text, 10000u))));
		// The frame is made first so that a window exists to receive TaskbarCreated.
		AddCommand("taskbar-restart", "taskbar-restart  - the taskbar restarts: its icons are gone, TaskbarCreated goes to the top-level windows", 0, words => { StartTrayFrame(); Win32Host.RestartTaskbar(TaskbarCreatedMessage); });
		AddCommand("swap", "swap ID  - swaps the tray icon for the icon of an id", 1, words => { ushort id = ushort.Parse(words[1]); TrayIconSwapIcon((TrayIcon*)((byte*)StartTrayFrame() + 108), LoadIconNative(AfxFindResourceHandle(id, 14), id)); });
	}

	static partial void RegisterFrameCommands()
	{
		// Parsing as uint and then casting lets the full 32-bit range through: 4294967295 becomes
		// -1.
		AddCommand("adapter", "adapter STATE  - the adapter's state word becomes STATE", 1, words => AdapterTrayFrameGetAdapter(StartTrayFrame()).State = (int)uint.Parse(words[1]));
		AddCommand("poll", "poll  - the frame polls the adapter", 0, words =>
		{
			AdapterTrayFrame* frame = StartTrayFrame();
			uint previous = AdapterTrayFramePoll(frame);
			Console.WriteLine("adapter state: previous " + previous + ", now " + *(int*)((byte*)frame + 2288));
		});
		AddCommand("popup", "popup show|hide|toggle|refresh  - the status popup", 1, words =>
		{
			TrayFrame* frame = (TrayFrame*)StartTrayFrame();
			switch (words[1])
			{
				case "show": TrayFrameShowPopup(frame); break;
				case "hide": TrayFrameHidePopup(frame); break;
				case "toggle": TrayFrameTogglePopup(frame); break;
				case "refresh": TrayFrameRefreshPopup(frame); break;
				default: Console.WriteLine("popup: show, hide, toggle or refresh"); return;
			}
			Console.WriteLine("status popup visible: " + (TrayFrameIsPopupVisible(frame) != 0 ? "yes" : "no"));
		});
		AddCommand("tray-click", "tray-click  - a click on the tray icon: its callback message goes to the window the icon reports to", 0, words =>
		{
			byte* data = (byte*)StartTrayFrame() + 108 + 32;
			// NOTIFYICONDATA's hWnd is at +4, uID at +8 and uCallbackMessage at +16; 0x202 is
			// WM_LBUTTONUP.
			Win32Host.Send(*(int*)(data + 4), *(uint*)(data + 16), *(uint*)(data + 8), 0x202);
		});
		AddCommand("right-click", "right-click  - a right click on the tray frame's window; its posted messages are then taken", 0, words =>
		{
			int window = *(int*)((byte*)StartTrayFrame() + 32);
			// 0x205 is WM_RBUTTONUP; the handler posts its messages, which only the pump delivers.
			Win32Host.Send(window, 0x205u, 0u, 0);
			Win32Host.Pump(window);
		});
		AddCommand("open", "open N  - opens utility window N (1..6)", 1, words => { TrayFrameOpenWindow((TrayFrame*)StartTrayFrame(), int.Parse(words[1])); Console.WriteLine("open windows:" + Visible((TrayFrame*)StartTrayFrame())); });
		AddCommand("close-windows", "close-windows  - closes every open utility window", 0, words =>
		{
			// Read before closing, so the report shows what was open.
			string open = Visible((TrayFrame*)StartTrayFrame());
			int some = AdapterTrayFrameCloseWindows(StartTrayFrame());
			Console.WriteLine("closed:" + open + "; open now:" + Visible((TrayFrame*)StartTrayFrame()) + "; some were open: " + (some != 0 ? "yes" : "no"));
		});
		AddCommand("state-icon", "state-icon N  - the frame shows tray icon N of its table", 1, words => TrayFrameShowIcon((TrayFrame*)StartTrayFrame(), int.Parse(words[1])));
		AddCommand("timer", "timer frame|fs9|start|tick N [log]|end  - frame timer 3; fs9 timers 1, 2 set and killed; the timer window's timers 1, 2: set, a tick (to the log window: log), its end", 1, words =>
		{
			if (words[1] == "frame")
			{
				TrayFrameStartTimer((TrayFrame*)StartTrayFrame());
				Timers(*(int*)((byte*)StartTrayFrame() + 32));
				return;
			}
			if (words[1] == "fs9")
			{
				fs9* page = (fs9*)OperatorNew(1672u);
				WindowAttach((Window*)page, Win32Host.CreateWindow("wltray page", "", 0u, 0, 0));
				WindowSubclass(page, NetworkFrameGetMessageMap(page));
				*(int*)((byte*)page + 1668) = 2000;
				NetworkFrameStartRefreshTimer(page);
				NetworkFrameStartScanTimer(page, 300u);
				Timers(*(int*)((byte*)page + 32));
				NetworkFrameStopRefreshTimer(page);
				NetworkFrameStopScanTimer(page);
				Timers(*(int*)((byte*)page + 32));
				return;
			}
			// "log" counts only as the fourth word, as in "timer tick 1 log".
			bool log = words.Length > 3 && words[3] == "log";
			int window = log ? *(int*)((byte*)StartLogWindow() + 32) : *(int*)((byte*)StartTimerWindow() + 32);
			if (words[1] == "tick" && words.Length > 2)
			{
				// 0x113 is WM_TIMER, with the timer id as wParam.
				Win32Host.Send(window, 0x113u, uint.Parse(words[2]), 0);
			}
			else if (words[1] == "end")
			{
				// 2 is WM_DESTROY.
				Win32Host.Send(window, 2u, 0u, 0);
			}
			Timers(window);
			if (log)
			{
				Console.WriteLine(LogShown() + ", " + LogCaret());
			}
		});
		AddCommand("log-close", "log-close [cancel]  - close the log window (IDOK, or IDCANCEL)", 0, words =>
		{
			int window = *(int*)((byte*)StartLogWindow() + 32);
			// 0x111 is WM_COMMAND; 1 is IDOK and 2 is IDCANCEL.
			Win32Host.Send(window, 0x111u, words.Length > 1 && words[1] == "cancel" ? 2u : 1u, 0);
			Console.WriteLine(LogShown());
			Timers(window);
		});
		AddCommand("caret", "caret TEXT  - the log window's edit box holds TEXT; the caret goes to its end", 1, words =>
		{
			LogWindow* log = StartLogWindow();
			Win32Host.Window(*(int*)((byte*)log + 152)).Text = string.Join(" ", words, 1, words.Length - 1);
			LogWindowMoveCaretToEnd(log);
			Console.WriteLine(LogCaret());
		});
	}
}

// the frames' timer windows
internal unsafe partial class Module1
{
	// TimerWindow's constructor: a window object with its list of frames (+232), timers 1 and 2 (+284, +288, set: +292), timer 2 done (+304)
	internal static TimerWindow* TimerWindowConstruct(TimerWindow* self)
	{
		int* fields = (int*)self;
		// Ints 8..76 clear bytes 32..307, covering +232 through the flag at +304; the first 32
		// bytes are left as they are.
		for (int index = 8; index < 77; index++)
		{
			fields[index] = 0;
		}
		return self;
	}

	// LogWindow's timers: 1 keeps the caret at the end of its edit box while the first of its radio group 1234 (+204) is chosen,
	// 2 shows it once
	internal static void LogWindowKeepCaretAtEnd(LogWindow* self)
	{
		// Zero means the first radio button of the group is chosen.
		if (*(int*)((byte*)self + 204) == 0)
		{
			LogWindowMoveCaretToEnd(self);
		}
	}

	internal static void LogWindowShow(LogWindow* self)
	{
		WindowShow((Window*)self, 5);
	}

	// LogWindow's end: its timers killed
	internal static void LogWindowKillTimers(LogWindow* self)
	{
		KillTimerNative(*(int*)((byte*)self + 32), 1u);
		KillTimerNative(*(int*)((byte*)self + 32), 2u);
	}

	// LogWindow closed: timers killed, hidden
	internal static void LogWindowClose(LogWindow* self)
	{
		LogWindowKillTimers(self);
		// 0 is SW_HIDE.
		WindowShow((Window*)self, 0);
	}
}

// the frames' runtime classes and message maps
internal unsafe partial class Module1
{
	private static RuntimeClass* frameClass;
	/// <summary>
	/// Each map is built once on first use; derived maps are built on top of TrayFrame's, so every
	/// tray frame handles TaskbarCreated.
	/// </summary>
	private static void* frameMap, trayFrameMap, stateFrameMap, clickFrameMap, timerWindowMap, logWindowMap, windowMapOfDd2;

	// TrayFrame, the tray frame (base: GetTrayFrameBaseClass)
	internal static RuntimeClass* TrayFrameClass() => frameClass != null ? frameClass : frameClass = RuntimeClassMake("feo", 2264, 0xFFFFu, null, &GetTrayFrameBaseClass);

	// dd2's map: CWnd's
	internal static MessageMap* av1() => (MessageMap*)(windowMapOfDd2 != null ? windowMapOfDd2 : windowMapOfDd2 = MessageMapBuild(WindowGetThisMessageMap()));

	// TrayFrame: the taskbar's restart puts the icon back
	internal static MessageMap* TrayFrameGetThisMessageMap() => (MessageMap*)(frameMap != null ? frameMap : frameMap = MessageMapBuild(WindowGetThisMessageMap(),
		(TaskbarCreatedMessage, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => TrayFrameOnTaskbarCreated((TrayFrame*)frame, wParam, lParam)))));

	// AdapterTrayFrame: the tray message (33770) toggles the status popup; a right click is forwarded as the tray message
	internal static MessageMap* AdapterTrayFrameGetThisMessageMap() => (MessageMap*)(trayFrameMap != null ? trayFrameMap : trayFrameMap = MessageMapBuild(TrayFrameGetThisMessageMap(),
		(33770u, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => AdapterTrayFrameOnTrayNotify((AdapterTrayFrame*)frame, lParam))),
		(0x205u, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => AdapterTrayFrameOnRightButtonUp((AdapterTrayFrame*)frame, wParam, default(c8o))))));

	// StateTrayFrame: a right click is forwarded as the tray message
	internal static MessageMap* StateTrayFrameGetThisMessageMap() => (MessageMap*)(stateFrameMap != null ? stateFrameMap : stateFrameMap = MessageMapBuild(TrayFrameGetThisMessageMap(),
		(0x205u, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => StateTrayFrameOnRightButtonUp((StateTrayFrame*)frame, wParam, default(c8o))))));

	// ClickTrayFrame: the tray message goes to its click handler; a right click is forwarded as the tray message
	internal static MessageMap* ClickTrayFrameGetThisMessageMap() => (MessageMap*)(clickFrameMap != null ? clickFrameMap : clickFrameMap = MessageMapBuild(TrayFrameGetThisMessageMap(),
		(33770u, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => ClickTrayFrameOnTrayNotify((ClickTrayFrame*)frame, lParam))),
		(0x205u, 0u, 0u, (Action<int, uint, int>)((frame, wParam, lParam) => ClickTrayFrameOnRightButtonUp((ClickTrayFrame*)frame, wParam, default(c8o))))));

	// TimerWindow: its timers and its end
	internal static MessageMap* TimerWindowGetThisMessageMap() => (MessageMap*)(timerWindowMap != null ? timerWindowMap : timerWindowMap = MessageMapBuild(DialogGetThisMessageMap(),
		(0x113u, 0u, 0u, (Action<int, uint, int>)((window, wParam, lParam) => TimerWindowOnTimer((TimerWindow*)window, wParam))),
		(2u, 0u, 0u, (Action<int, uint, int>)((window, wParam, lParam) => TimerWindowOnDestroy((TimerWindow*)window)))));

	// LogWindow: its timers, OK and Cancel
	internal static MessageMap* LogWindowGetThisMessageMap() => (MessageMap*)(logWindowMap != null ? logWindowMap : logWindowMap = MessageMapBuild(DialogGetThisMessageMap(),
		(0x113u, 0u, 0u, (Action<int, uint, int>)((window, wParam, lParam) => LogWindowOnTimer((LogWindow*)window, wParam))),
		(0x111u, 0u, 1u, (Action<int>)(window => LogWindowOnOK((LogWindow*)window))),
		(0x111u, 0u, 2u, (Action<int>)(window => LogWindowOnCancel((LogWindow*)window)))));
}

internal unsafe partial class Module1
{
	// FrameRefresher refreshes a list of frames (vector of TrayFrame*: +12 first, +16 last): +0 icons refreshed, +4 popups refreshed
	internal static void FrameRefresherResetIconCount(FrameRefresher* self)
	{
		*(int*)self = 0;
	}

	internal static void FrameRefresherResetPopupCount(FrameRefresher* self)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	// each frame's tray icon
	internal static void FrameRefresherRefreshIcons(FrameRefresher* self, TrayFrameVector* list)
	{
		// The range runs from +12 up to, but not including, +16; an empty vector has the two equal
		// and does nothing.
		for (int* frame = (int*)*(int*)((byte*)list + 12); frame != (int*)*(int*)((byte*)list + 16); frame++)
		{
			TrayFrameRefreshIcon((TrayFrame*)*frame);
			*(int*)self = *(int*)self + 1;
		}
	}

	// each frame's status popup that is shown
	internal static void FrameRefresherRefreshPopups(FrameRefresher* self, TrayFrameVector* list)
	{
		for (int* frame = (int*)*(int*)((byte*)list + 12); frame != (int*)*(int*)((byte*)list + 16); frame++)
		{
			// Only shown popups are refreshed and counted.
			if (TrayFrameIsPopupVisible((TrayFrame*)*frame) != 0)
			{
				TrayFrameRefreshPopup((TrayFrame*)*frame);
				*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 1;
			}
		}
	}
}

internal unsafe partial class Module1
{
	// the statics of the frame code: fql (0 = atx() answers yes), hhr/hhz (the module window and its value, b(Window*, int))
	internal static int fql;
	internal static Window* hhr;
	internal static int hhz;
}
