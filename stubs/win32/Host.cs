// Stand-in for the Windows host (user32, gdi32, shell32, kernel32): the Windows these machines lack.
// Windows, menus, GDI objects, device contexts (32-bit pixel buffers), tray icon calls and threads live in tables
// keyed by int handles; what Windows would show is printed to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class HostMessage
{
	internal uint Message, WParam;
	internal int LParam;
}

internal sealed class HostWindow
{
	internal int Handle, Parent, Id, Menu, Checked, Selection = -1, Left, Top, Right, Bottom, SelectionStart, SelectionEnd;
	internal string ClassName, Text = "";
	internal uint Style;
	internal bool Visible, Enabled = true, Destroyed, Invalidated;
	internal int Font, Result;
	internal readonly Dictionary<uint, uint> ScrollArrows = new Dictionary<uint, uint>();
	internal readonly List<int> Children = new List<int>();
	internal readonly List<string> Items = new List<string>();
	internal readonly Dictionary<uint, uint> Timers = new Dictionary<uint, uint>();
	internal readonly List<HostMessage> Posted = new List<HostMessage>();
	// wltray's own window procedure for this window (message, wParam, lParam) -> result; null: the host's default.
	internal Func<uint, uint, int, int> Handler;
}

internal sealed class HostMenuItem
{
	internal uint Id, State;
	internal string Text;
	internal int SubMenu;
}

internal sealed class HostMenu
{
	internal int Handle;
	internal readonly List<HostMenuItem> Items = new List<HostMenuItem>();
}

// A GDI object: pen, brush, bitmap (with its pixels), font or region.
internal sealed class HostGdi
{
	internal string Kind;
	internal int Style, Width, Height, Hatch = -1;
	internal uint Color;
	internal uint[] Pixels;
}

internal sealed class HostDC
{
	internal int Bitmap, Pen, Brush, Font, BkMode = 2;
	internal uint BackColor = 0xFFFFFF;
}

// One Shell_NotifyIcon call as NOTIFYICONDATA held it.
internal sealed class NotifyCall
{
	internal uint Action, Flags, Id, CallbackMessage, Timeout, InfoFlags;
	internal int Window, Icon;
	internal string Tip, Info, Title;
	internal int Result;
	public override string ToString()
	{
		string text = "Shell_NotifyIcon " + (Action == 0 ? "NIM_ADD" : Action == 1 ? "NIM_MODIFY" : Action == 2 ? "NIM_DELETE" : Action.ToString()) + " id " + Id + " flags";
		string[] names = { "MESSAGE", "ICON", "TIP", "STATE", "INFO" };
		for (int bit = 0; bit < names.Length; bit++) if ((Flags & (1u << bit)) != 0) text += " " + names[bit];
		if ((Flags & 2u) != 0) text += " icon " + Icon;
		if ((Flags & 4u) != 0) text += " tip \"" + Tip + "\"";
		if ((Flags & 16u) != 0) text += " balloon \"" + Info + "\" title \"" + Title + "\" timeout " + Timeout + " infoflags " + InfoFlags;
		return text + (Result == 0 ? " -> failed" : "");
	}
}

internal static partial class Win32Host
{
	private static int next = 0x1000;
	internal static readonly Dictionary<int, HostWindow> Windows = new Dictionary<int, HostWindow>();
	internal static readonly Dictionary<int, HostMenu> Menus = new Dictionary<int, HostMenu>();
	internal static readonly Dictionary<int, HostGdi> Objects = new Dictionary<int, HostGdi>();
	internal static readonly Dictionary<int, HostDC> DCs = new Dictionary<int, HostDC>();
	internal static readonly Dictionary<int, Thread> Threads = new Dictionary<int, Thread>();
	internal static readonly List<NotifyCall> NotifyCalls = new List<NotifyCall>();
	internal static readonly List<string> MessageBoxes = new List<string>();
	internal static readonly Dictionary<uint, NotifyCall> NotifyIcons = new Dictionary<uint, NotifyCall>();
	internal static readonly Dictionary<int, EventWaitHandle> Events = new Dictionary<int, EventWaitHandle>();
	private static readonly Dictionary<uint, Queue<HostMessage>> threadQueues = new Dictionary<uint, Queue<HostMessage>>();
	internal static int Foreground, ScreenWidth = 1024, ScreenHeight = 768;
	// The message being delivered on this thread (for CWnd::Default / DefWindowProc).
	[ThreadStatic] internal static HostMessage Current;
	[ThreadStatic] private static int currentWindow;
	internal static int CurrentWindow { get { return currentWindow; } }

	internal static unsafe string Text(char* text, int max)
	{
		int length = 0;
		while (length < max && text[length] != '\0') length++;
		return new string(text, 0, length);
	}

	// Delivers a message to the window's handler (wltray's window procedure) or the host's default.
	internal static int Send(int window, uint message, uint wParam, int lParam)
	{
		HostWindow target = Window(window);
		if (target == null) return 0;
		HostMessage outer = Current;
		int outerWindow = currentWindow;
		Current = new HostMessage { Message = message, WParam = wParam, LParam = lParam };
		currentWindow = window;
		try
		{
			return target.Handler != null ? target.Handler(message, wParam, lParam) : DefWindowProc(window, message, wParam, lParam);
		}
		finally
		{
			Current = outer;
			currentWindow = outerWindow;
		}
	}

	internal static int Post(int window, uint message, uint wParam, int lParam)
	{
		HostWindow target = Window(window);
		if (target == null) return 0;
		lock (target.Posted) target.Posted.Add(new HostMessage { Message = message, WParam = wParam, LParam = lParam });
		return 1;
	}

	// Delivers the window's posted messages, as its message loop would; returns how many.
	internal static int Pump(int window)
	{
		HostWindow target = Window(window);
		int count = 0;
		while (target != null && target.Posted.Count > 0)
		{
			HostMessage next;
			lock (target.Posted) { next = target.Posted[0]; target.Posted.RemoveAt(0); }
			Send(window, next.Message, next.WParam, next.LParam);
			count++;
		}
		return count;
	}

	// The host's own handling of the messages wltray sends to controls (edit, button, combo box) and windows.
	internal static unsafe int DefWindowProc(int window, uint message, uint wParam, int lParam)
	{
		HostWindow w = Window(window);
		if (w == null) return 0;
		switch (message)
		{
			case 14u: return w.Text.Length; // WM_GETTEXTLENGTH
			case 16u: DestroyWindow(window); return 0; // WM_CLOSE
			case 48u: w.Font = (int)wParam; return 0; // WM_SETFONT
			case 49u: return w.Font; // WM_GETFONT
			case 177u: w.SelectionStart = (int)wParam; w.SelectionEnd = lParam; return 1; // EM_SETSEL
			case 240u: return w.Checked; // BM_GETCHECK
			case 241u: w.Checked = (int)wParam; return 0; // BM_SETCHECK
			case 323u: w.Items.Add(new string((char*)lParam)); return w.Items.Count - 1; // CB_ADDSTRING
			case 324u: // CB_DELETESTRING
				if (wParam >= w.Items.Count) return -1;
				w.Items.RemoveAt((int)wParam);
				return w.Items.Count;
			case 326u: return w.Items.Count; // CB_GETCOUNT
			case 327u: return w.Selection; // CB_GETCURSEL
			case 330u: // CB_INSERTSTRING
			{
				int at = (int)wParam < 0 || (int)wParam > w.Items.Count ? w.Items.Count : (int)wParam;
				w.Items.Insert(at, new string((char*)lParam));
				return at;
			}
			case 331u: w.Items.Clear(); w.Selection = -1; return 1; // CB_RESETCONTENT
			case 334u: // CB_SETCURSEL
				w.Selection = (int)wParam < w.Items.Count ? (int)wParam : -1;
				return w.Selection;
			case 5637u: // BCM_GETTEXTMARGIN: this host's buttons keep their text one pixel in from each side
				for (int side = 0; side < 4; side++) ((int*)lParam)[side] = 1;
				return 1;
			default: return 0;
		}
	}

	// The taskbar restarts: the shell forgets its icons and broadcasts its TaskbarCreated message to the top-level windows.
	internal static void RestartTaskbar(uint taskbarCreated)
	{
		lock (NotifyCalls) NotifyIcons.Clear();
		List<int> tops = new List<int>();
		lock (Windows) foreach (HostWindow w in Windows.Values) if (w.Parent == 0 && !w.Destroyed) tops.Add(w.Handle);
		foreach (int top in tops) Send(top, taskbarCreated, 0u, 0);
	}

	// RegisterWindowMessage: a number from 0xC000 up for each name, the same each time the name is asked.
	private static readonly Dictionary<string, uint> registered = new Dictionary<string, uint>();

	internal static uint RegisterWindowMessage(string name)
	{
		lock (registered) return registered.TryGetValue(name, out uint message) ? message : registered[name] = 0xC000u + (uint)registered.Count;
	}

	// Ends a dialog: records the result and hides the window.
	internal static void EndDialog(int window, int result)
	{
		HostWindow w = Window(window);
		if (w == null) return;
		w.Result = result;
		w.Visible = false;
		Console.WriteLine("dialog " + window + " ended with " + result);
	}

	internal static int MessageBox(int owner, string text)
	{
		lock (MessageBoxes) MessageBoxes.Add(text);
		Console.WriteLine("message box: " + text);
		return 1;
	}

	internal static int MenuIndex(HostMenu menu, uint id)
	{
		for (int i = 0; i < menu.Items.Count; i++) if (menu.Items[i].SubMenu == 0 && menu.Items[i].Id == id) return i;
		return -1;
	}

	// Changes the bits (mask: MF_GRAYED|MF_DISABLED 3 or MF_CHECKED 8) of an item by id or by position (flags 0x400); returns the old bits, 0xFFFFFFFF if none.
	internal static uint SetMenuState(int handle, uint item, uint flags, uint mask)
	{
		HostMenu menu = Menu(handle);
		int at = menu == null ? -1 : (flags & 0x400u) != 0 ? (item < menu.Items.Count ? (int)item : -1) : MenuIndex(menu, item);
		if (at < 0) return 0xFFFFFFFF;
		uint old = menu.Items[at].State & mask;
		menu.Items[at].State = (menu.Items[at].State & ~mask) | (flags & mask);
		return old;
	}

	// The string table and the images of the resource data file (wltray.rc.txt in the program's directory).
	private static Dictionary<uint, string> strings;
	private static readonly Dictionary<uint, string> images = new Dictionary<uint, string>();
	private static readonly Dictionary<string, int> loaded = new Dictionary<string, int>();

	internal static Dictionary<uint, string> Strings
	{
		get
		{
			lock (images)
			{
				if (strings != null) return strings;
				strings = new Dictionary<uint, string>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wltray.rc.txt")))
				{
					string[] fields = line.Split('\t');
					if (fields.Length < 2 || line.StartsWith("#") || !uint.TryParse(fields[0], out uint id)) continue;
					if (fields[1] == "icon" || fields[1] == "cursor" || fields[1] == "menu") images[id] = fields[1];
					else strings[id] = fields.Length > 2 ? fields[2] : fields[1];
				}
				return strings;
			}
		}
	}

	// Loads a blank placeholder icon, cursor or menu of a resource id: the same handle each time, 0 if the file lists none.
	internal static int LoadImage(uint id, string kind)
	{
		Dictionary<uint, string> table = Strings;
		lock (images)
		{
			if (!images.TryGetValue(id, out string listed) || listed != kind) return 0;
			if (!loaded.TryGetValue(kind + id, out int handle))
			{
				handle = kind == "menu" ? CreateMenu() : AddObject(new HostGdi { Kind = kind, Style = (int)id, Width = 16, Height = 16 });
				loaded[kind + id] = handle;
			}
			return handle;
		}
	}

	// A thread of the program: runs body on a managed thread; returns its handle, threadId gets its id for PostThreadMessage.
	internal static int CreateThread(Action body, out uint threadId)
	{
		Thread thread = new Thread(() => body()) { IsBackground = true };
		int handle = NewHandle();
		lock (Threads) Threads[handle] = thread;
		threadId = (uint)thread.ManagedThreadId;
		lock (threadQueues) if (!threadQueues.ContainsKey(threadId)) threadQueues[threadId] = new Queue<HostMessage>();
		thread.Start();
		return handle;
	}

	internal static int PostThread(uint threadId, uint message, uint wParam, int lParam)
	{
		Queue<HostMessage> queue;
		lock (threadQueues)
		{
			if (!threadQueues.TryGetValue(threadId, out queue)) threadQueues[threadId] = queue = new Queue<HostMessage>();
		}
		lock (queue)
		{
			queue.Enqueue(new HostMessage { Message = message, WParam = wParam, LParam = lParam });
			Monitor.PulseAll(queue);
		}
		return 1;
	}

	// GetMessage for the calling thread: waits for the next thread message; false on WM_QUIT (18).
	internal static bool GetMessage(out HostMessage message)
	{
		uint id = (uint)Thread.CurrentThread.ManagedThreadId;
		Queue<HostMessage> queue;
		lock (threadQueues)
		{
			if (!threadQueues.TryGetValue(id, out queue)) threadQueues[id] = queue = new Queue<HostMessage>();
		}
		lock (queue)
		{
			while (queue.Count == 0) Monitor.Wait(queue);
			message = queue.Dequeue();
		}
		return message.Message != 18u;
	}

	// WaitForSingleObject on a thread or event; 0 WAIT_OBJECT_0, 258 WAIT_TIMEOUT, 0xFFFFFFFF WAIT_FAILED.
	internal static uint Wait(int handle, uint milliseconds)
	{
		Thread thread;
		EventWaitHandle signal;
		int timeout = milliseconds == uint.MaxValue ? Timeout.Infinite : (int)milliseconds;
		lock (Threads) Threads.TryGetValue(handle, out thread);
		if (thread != null) return thread.Join(timeout) ? 0u : 258u;
		lock (Events) Events.TryGetValue(handle, out signal);
		if (signal != null) return signal.WaitOne(timeout) ? 0u : 258u;
		return 0xFFFFFFFF;
	}

	internal static int CloseHandle(int handle)
	{
		lock (Threads) if (Threads.Remove(handle)) return 1;
		lock (Events) return Events.Remove(handle) ? 1 : 0;
	}

	internal static int NewHandle() { return Interlocked.Add(ref next, 4); }

	internal static int CreateWindow(string className, string text, uint style, int parent, int id)
	{
		HostWindow window = new HostWindow { Handle = NewHandle(), ClassName = className, Text = text ?? "", Style = style, Parent = parent, Id = id, Visible = (style & 0x10000000u) != 0, Right = 100, Bottom = 100 };
		lock (Windows)
		{
			Windows[window.Handle] = window;
			if (Windows.TryGetValue(parent, out HostWindow owner)) owner.Children.Add(window.Handle);
		}
		return window.Handle;
	}

	internal static HostWindow Window(int handle)
	{
		lock (Windows) return Windows.TryGetValue(handle, out HostWindow window) && !window.Destroyed ? window : null;
	}

	internal static HostWindow Child(int parent, int id)
	{
		HostWindow owner = Window(parent);
		if (owner == null) return null;
		foreach (int child in owner.Children)
		{
			HostWindow window = Window(child);
			if (window != null && window.Id == id) return window;
		}
		return null;
	}

	internal static void DestroyWindow(int handle)
	{
		HostWindow window = Window(handle);
		if (window == null) return;
		Send(handle, 2u, 0u, 0); // WM_DESTROY, then the children
		foreach (int child in window.Children.ToArray()) DestroyWindow(child);
		window.Destroyed = true;
		window.Visible = false;
		window.Timers.Clear();
	}

	internal static int CreateMenu()
	{
		HostMenu menu = new HostMenu { Handle = NewHandle() };
		lock (Menus) Menus[menu.Handle] = menu;
		return menu.Handle;
	}

	internal static HostMenu Menu(int handle) { lock (Menus) return Menus.TryGetValue(handle, out HostMenu menu) ? menu : null; }

	internal static int AddObject(HostGdi gdi)
	{
		int handle = NewHandle();
		lock (Objects) Objects[handle] = gdi;
		return handle;
	}

	internal static HostGdi Object(int handle) { lock (Objects) return Objects.TryGetValue(handle, out HostGdi gdi) ? gdi : null; }

	internal static int CreateBitmap(int width, int height)
	{
		return AddObject(new HostGdi { Kind = "bitmap", Width = width, Height = height, Pixels = new uint[Math.Max(width, 0) * Math.Max(height, 0)] });
	}

	// A device context drawing into a fresh width x height bitmap (white).
	internal static int CreateDC(int width, int height)
	{
		int bitmap = CreateBitmap(width, height);
		for (int i = 0; i < Object(bitmap).Pixels.Length; i++) Object(bitmap).Pixels[i] = 0xFFFFFF;
		HostDC dc = new HostDC { Bitmap = bitmap };
		int handle = NewHandle();
		lock (DCs) DCs[handle] = dc;
		return handle;
	}

	internal static HostDC DC(int handle) { lock (DCs) return DCs.TryGetValue(handle, out HostDC dc) ? dc : null; }

	internal static HostGdi Surface(int dc)
	{
		HostDC context = DC(dc);
		return context == null ? null : Object(context.Bitmap);
	}

	// The COLORREF (0x00BBGGRR) at x, y of the DC's bitmap; 0xFFFFFFFF (CLR_INVALID) outside it.
	internal static uint Pixel(int dc, int x, int y)
	{
		HostGdi surface = Surface(dc);
		if (surface == null || x < 0 || y < 0 || x >= surface.Width || y >= surface.Height) return 0xFFFFFFFF;
		return surface.Pixels[y * surface.Width + x];
	}

	internal static void SetPixel(int dc, int x, int y, uint color)
	{
		HostGdi surface = Surface(dc);
		if (surface == null || x < 0 || y < 0 || x >= surface.Width || y >= surface.Height) return;
		surface.Pixels[y * surface.Width + x] = color & 0xFFFFFF;
	}

	// Writes the DC's bitmap as a binary PPM (P6) image.
	internal static void SaveImage(int dc, string path)
	{
		HostGdi surface = Surface(dc);
		using (FileStream file = File.Create(path))
		{
			byte[] header = Encoding.ASCII.GetBytes("P6\n" + surface.Width + " " + surface.Height + "\n255\n");
			file.Write(header, 0, header.Length);
			foreach (uint color in surface.Pixels)
			{
				file.WriteByte((byte)color);
				file.WriteByte((byte)(color >> 8));
				file.WriteByte((byte)(color >> 16));
			}
		}
	}
}
