// Stand-in for the Windows host (user32, shell32, kernel32): the calls wltray makes, working on the tables of
// Host.cs. Handles are ints; text is UTF-16 (char*).
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	// SendMessage
	internal static int SendMessageNative(int window, uint message, uint wParam, int lParam)
	{
		return Win32Host.Send(window, message, wParam, lParam);
	}

	internal unsafe static int SendMessageNative(int window, uint message, uint wParam, char* lParam)
	{
		return Win32Host.Send(window, message, wParam, (int)lParam);
	}

	// PostMessage
	internal static int PostMessageNative(int window, uint message, uint wParam, int lParam)
	{
		return Win32Host.Post(window, message, wParam, lParam);
	}

	// PostThreadMessage (the worker's thread id at CWinThread +48)
	internal static int PostThreadMessageNative(uint threadId, uint message, uint wParam, int lParam)
	{
		return Win32Host.PostThread(threadId, message, wParam, lParam);
	}

	// PostQuitMessage: ends the calling thread's message loop
	internal static void PostQuitMessageNative(int code)
	{
		Win32Host.PostThread((uint)Thread.CurrentThread.ManagedThreadId, 18u, (uint)code, 0);
	}

	// SetTimer / KillTimer
	internal static int SetTimerNative(int window, uint id, uint elapse, int proc)
	{
		// This stub only records the timer's interval and ignores proc, so no WM_TIMER ever
		// arrives, unlike Windows, which keeps sending WM_TIMER after each interval.
		HostWindow target = Win32Host.Window(window);
		if (target == null) return 0;
		target.Timers[id] = elapse;
		return (int)id;
	}

	internal static int KillTimerNative(int window, uint id)
	{
		HostWindow target = Win32Host.Window(window);
		return target != null && target.Timers.Remove(id) ? 1 : 0;
	}

	internal static void KillTimerNative(int window, int id) { KillTimerNative(window, (uint)id); }

	// IsWindow
	internal static int IsWindowNative(int window) { return Win32Host.Window(window) != null ? 1 : 0; }

	internal static int IsWindowVisibleNative(int window)
	{
		HostWindow target = Win32Host.Window(window);
		return target != null && target.Visible ? 1 : 0;
	}

	internal static int DestroyWindowNative(int window)
	{
		if (Win32Host.Window(window) == null) return 0;
		Win32Host.DestroyWindow(window);
		return 1;
	}

	// GetSystemMetrics: the stand-in's screen (SM_CXSCREEN 0, SM_CYSCREEN 1)
	internal static int GetSystemMetricsNative(int index)
	{
		// Only SM_CXSCREEN and SM_CYSCREEN give values here, a fixed 1024 by 768; every other
		// index gives 0, unlike Windows, which answers many more metrics.
		return index == 0 ? Win32Host.ScreenWidth : index == 1 ? Win32Host.ScreenHeight : 0;
	}

	// GetDlgCtrlID
	internal static int GetDlgCtrlIdNative(int window)
	{
		HostWindow target = Win32Host.Window(window);
		return target == null ? 0 : target.Id;
	}

	// SetForegroundWindow
	internal static void PrepareWindowNative(int window)
	{
		if (Win32Host.Window(window) != null) Win32Host.Foreground = window;
	}

	// GetWindow(window, GW_HWNDNEXT 2 / GW_CHILD 5 ...)
	internal static int GetWindowNative(int window, uint command)
	{
		HostWindow target = Win32Host.Window(window);
		if (target == null) return 0;
		HostWindow parent = Win32Host.Window(target.Parent);
		switch (command)
		{
			case 5u: return target.Children.Count > 0 ? target.Children[0] : 0;
			// GW_OWNER gives the parent in this stub, whereas Windows gives the owner, which is
			// null for a child window.
			case 4u: return target.Parent;
			case 0u:
			case 1u:
			case 2u:
			case 3u:
				// A top-level window has no siblings here, so GW_HWNDFIRST, LAST, NEXT and PREV
				// give 0 for it, unlike Windows, which walks the other top-level windows.
				if (parent == null) return 0;
				int index = parent.Children.IndexOf(window);
				int other = command == 0u ? 0 : command == 1u ? parent.Children.Count - 1 : command == 2u ? index + 1 : index - 1;
				return other >= 0 && other < parent.Children.Count ? parent.Children[other] : 0;
			default: return 0;
		}
	}

	// GetWindow, SetParent and GetWindowLong as the file passes a window handle.
	internal unsafe static WindowHandle* GetWindowNative(WindowHandle* handle, uint relation)
	{
		return (WindowHandle*)GetWindowNative((int)handle, relation);
	}

	internal unsafe static WindowHandle* SetParentNative(int handle, WindowHandle* parent)
	{
		HostWindow window = Win32Host.Window(handle);
		if (window == null)
		{
			return null;
		}
		int previous = window.Parent;
		Win32Host.Window(previous)?.Children.Remove(handle);
		window.Parent = (int)parent;
		Win32Host.Window((int)parent)?.Children.Add(handle);
		return (WindowHandle*)previous;
	}

	internal unsafe static e2t* GetWindowLongNative(WindowHandle* handle, int index)
	{
		return (e2t*)GetWindowLongNative((int)handle, index);
	}

	// SetWindowLong(GWL_WNDPROC): the window procedure as a GCHandle of its delegate (0 = the host's default); answers the old one
	internal unsafe static int SetWindowLongNative(WindowHandle* handle, int index, int value)
	{
		// The index is ignored, so any SetWindowLong call replaces the window procedure, unlike
		// Windows, where GWL_STYLE or GWL_ID would change those values instead.
		HostWindow window = Win32Host.Window((int)handle);
		int previous = window.Handler == null ? 0 : (int)GCHandle.ToIntPtr(GCHandle.Alloc(window.Handler));
		window.Handler = value == 0 ? null : (Func<uint, uint, int, int>)GCHandle.FromIntPtr(new IntPtr(value)).Target;
		return previous;
	}

	internal static int GetDlgItemNative(int window, uint id)
	{
		HostWindow item = Win32Host.Child(window, (int)id);
		return item == null ? 0 : item.Handle;
	}

	// GetWindowLong (GWL_STYLE -16, GWL_ID -12)
	internal static int GetWindowLongNative(int window, int index)
	{
		HostWindow target = Win32Host.Window(window);
		if (target == null) return 0;
		return index == -16 ? (int)target.Style : index == -12 ? target.Id : 0;
	}

	// InvalidateRect(window, NULL, erase) / UpdateWindow
	internal static void InvalidateRectNative(int window, int rect, int erase)
	{
		// The rectangle and the erase flag are ignored; the whole window is just marked for the
		// next UpdateWindow.
		HostWindow target = Win32Host.Window(window);
		if (target != null) target.Invalidated = true;
	}

	internal unsafe static void InvalidateRectNative(int window, Rect* rect, int erase)
	{
		InvalidateRectNative(window, (int)rect, erase);
	}

	// SendMessage with a RECT* lParam (BCM_GETTEXTMARGIN).
	internal unsafe static int SendMessageNative(int window, uint message, uint wParam, Rect* lParam) => SendMessageNative(window, message, wParam, (int)lParam);

	internal static void UpdateWindowNative(int window)
	{
		HostWindow target = Win32Host.Window(window);
		if (target != null && target.Invalidated)
		{
			target.Invalidated = false;
			Win32Host.Send(window, 15u, 0u, 0);
		}
	}

	internal unsafe static void GetClientRectNative(int window, Rect* rect)
	{
		HostWindow target = Win32Host.Window(window);
		int* r = (int*)rect;
		r[0] = r[1] = 0;
		r[2] = target == null ? 0 : target.Right - target.Left;
		r[3] = target == null ? 0 : target.Bottom - target.Top;
	}

	// EqualRect
	internal unsafe static int RectEqual(Rect* first, Rect* second)
	{
		int* one = (int*)first, two = (int*)second;
		return one[0] == two[0] && one[1] == two[1] && one[2] == two[2] && one[3] == two[3] ? 1 : 0;
	}

	internal static int EnableScrollBarNative(int window, uint bar, uint arrows)
	{
		HostWindow target = Win32Host.Window(window);
		if (target == null) return 0;
		target.ScrollArrows[bar] = arrows;
		return 1;
	}

	// Menus: SetMenu, GetMenu, GetSubMenu, AppendMenu, InsertMenu, DeleteMenu, EnableMenuItem, CheckMenuItem, GetMenuItemCount
	internal static int SetMenuNative(int window, int menu)
	{
		HostWindow target = Win32Host.Window(window);
		if (target == null) return 0;
		target.Menu = menu;
		return 1;
	}

	internal unsafe static void* GetMenuNative(int window)
	{
		HostWindow target = Win32Host.Window(window);
		return (void*)(target == null ? 0 : target.Menu);
	}

	internal unsafe static void* GetSubMenuNative(int menu, int position)
	{
		HostMenu found = Win32Host.Menu(menu);
		return (void*)(found != null && position >= 0 && position < found.Items.Count ? found.Items[position].SubMenu : 0);
	}

	internal unsafe static int AppendMenuNative(int menu, uint flags, uint id, char* text)
	{
		return InsertMenuNative(menu, uint.MaxValue, flags | 0x400u, id, text);
	}

	// InsertMenu(menu, position, flags (MF_BYPOSITION 0x400, MF_POPUP 0x10, MF_CHECKED 8, MF_GRAYED 1), id or sub-menu, text)
	internal unsafe static int InsertMenuNative(int menu, uint position, uint flags, uint id, char* text)
	{
		HostMenu found = Win32Host.Menu(menu);
		if (found == null) return 0;
		HostMenuItem item = new HostMenuItem { Id = (flags & 0x10u) != 0 ? 0 : id, SubMenu = (flags & 0x10u) != 0 ? (int)id : 0, State = flags & 0x0Bu, Text = (flags & 0x800u) != 0 || text == null ? "" : new string(text) };
		int at = (flags & 0x400u) != 0 ? (int)Math.Min(position, (uint)found.Items.Count) : Win32Host.MenuIndex(found, position);
		found.Items.Insert(at < 0 ? found.Items.Count : at, item);
		return 1;
	}

	internal static int RemoveMenuNative(int menu, uint position, uint flags)
	{
		HostMenu found = Win32Host.Menu(menu);
		int at = found == null ? -1 : (flags & 0x400u) != 0 ? (position < found.Items.Count ? (int)position : -1) : Win32Host.MenuIndex(found, position);
		if (at < 0) return 0;
		found.Items.RemoveAt(at);
		return 1;
	}

	internal static int EnableMenuItemNative(int menu, uint id, uint flags)
	{
		return (int)Win32Host.SetMenuState(menu, id, flags, 3u);
	}

	internal static uint CheckMenuItemNative(int menu, uint id, uint flags)
	{
		return Win32Host.SetMenuState(menu, id, flags, 8u);
	}

	internal static int GetMenuItemCountNative(int menu)
	{
		HostMenu found = Win32Host.Menu(menu);
		return found == null ? -1 : found.Items.Count;
	}

	// Resources: LoadIcon, LoadCursor, LoadMenu (the module handle is the resource file's)
	internal unsafe static IconHandle* LoadIconNative(void* module, ushort id)
	{
		// The module argument is ignored, and the handle is a blank 16 by 16 placeholder, unlike
		// Windows, which loads the image from that module.
		return (IconHandle*)Win32Host.LoadImage(id, "icon");
	}

	internal unsafe static IconHandle* LoadCursorNative(void* module, ushort id)
	{
		return (IconHandle*)Win32Host.LoadImage(id, "cursor");
	}

	internal unsafe static void* LoadMenuNative(void* module, int id)
	{
		return (void*)Win32Host.LoadImage((uint)id, "menu");
	}

	// Shell_NotifyIcon(action, NOTIFYICONDATA*)
	internal unsafe static int ShellNotifyIconNative(uint action, NotifyIconData* data)
	{
		byte* d = (byte*)data;
		NotifyCall call = new NotifyCall
		{
			Action = action, Window = *(int*)(d + 4), Id = *(uint*)(d + 8), Flags = *(uint*)(d + 12),
			CallbackMessage = *(uint*)(d + 16), Icon = *(int*)(d + 20), Tip = Win32Host.Text((char*)(d + 24), 128),
			Info = Win32Host.Text((char*)(d + 288), 256), Timeout = *(uint*)(d + 800),
			Title = Win32Host.Text((char*)(d + 804), 64), InfoFlags = *(uint*)(d + 932)
		};
		// Icons are keyed by id alone, unlike Windows, which tells icons apart by window and id
		// together, so two windows using the same id collide here.
		if ((action == 0u) == Win32Host.NotifyIcons.ContainsKey(call.Id))
		{
			call.Result = 0;
		}
		else
		{
			if (action == 2u) Win32Host.NotifyIcons.Remove(call.Id);
			else Win32Host.NotifyIcons[call.Id] = call;
			call.Result = 1;
		}
		lock (Win32Host.NotifyCalls) Win32Host.NotifyCalls.Add(call);
		Console.WriteLine(call);
		return call.Result;
	}

	// Threads and events: WaitForSingleObject, CloseHandle, SetEvent
	internal static void WaitForSingleObjectNative(int handle, uint milliseconds)
	{
		Win32Host.Wait(handle, milliseconds);
	}

	internal static void CloseHandleNative(int handle)
	{
		Win32Host.CloseHandle(handle);
	}

	// SetEvent
	internal static int SetEventNative(int handle)
	{
		EventWaitHandle signal;
		lock (Win32Host.Events) if (!Win32Host.Events.TryGetValue(handle, out signal)) return 0;
		signal.Set();
		return 1;
	}
}
