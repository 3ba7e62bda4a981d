// Small working replacement of MFC's CWnd (Window) with its handle map and FromHandle, the CButton and CEdit
// wrappers, CFrameWnd's and CView's members, the runtime classes of the MFC bases, CCmdTarget's message maps (AFX_MSGMAP:
// MessageMap) with CWnd::WindowProc's walk of them, and CWnd's accessibility members, over the
// Windows stand-in (Win32Host).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	// CWnd's permanent handle map: HWND -> CWnd*.
	internal static readonly Dictionary<int, int> WindowMap = new Dictionary<int, int>();

	// CWnd::Attach / SubclassWindow: the object takes the window (m_hWnd at +32) and the map knows it.
	internal static void WindowAttach(Window* window, int handle)
	{
		*(int*)((byte*)window + 32) = handle;
		lock (WindowMap) WindowMap[handle] = (int)window;
	}

	// CWnd::FromHandle: the CWnd attached to a window, else a temporary one (36 bytes, window at 32).
	internal unsafe static Window* WindowFromHandle(WindowHandle* handle)
	{
		if (handle == null)
		{
			return null;
		}
		lock (WindowMap)
		{
			if (WindowMap.TryGetValue((int)handle, out int window))
			{
				return (Window*)window;
			}
		}
		Window* temporary = (Window*)OperatorNew(36u);
		// The temporary CWnd goes into the permanent map and stays there, unlike MFC, which keeps
		// it in a temporary map and deletes it at idle time.
		WindowAttach(temporary, (int)handle);
		return temporary;
	}

	// FromHandle of the handle that GetWindow / GetDlgItemNative answer as an int
	internal unsafe static Window* WindowFromHandle(int handle)
	{
		return WindowFromHandle((WindowHandle*)handle);
	}

	private static HostWindow WindowHost(Window* window) => Win32Host.Window(*(int*)((byte*)window + 32));

	private static Window* WindowFrom(HostWindow window) => window == null ? null : WindowFromHandle((WindowHandle*)window.Handle);

	// CWnd::ShowWindow: answers whether the window was visible.
	internal static int WindowShow(Window* self, int command)
	{
		HostWindow window = WindowHost(self);
		int was = window.Visible ? 1 : 0;
		window.Visible = command != 0;
		return was;
	}

	// CWnd::EnableWindow: answers whether the window was disabled.
	internal static int WindowEnable(Window* self, int enable)
	{
		HostWindow window = WindowHost(self);
		int was = window.Enabled ? 0 : 1;
		window.Enabled = enable != 0;
		return was;
	}

	// CWnd::Default: the default window procedure for the message being handled.
	internal static int WindowDefault(Window* self)
	{
		int handle = *(int*)((byte*)self + 32);
		HostMessage current = Win32Host.Current;
		return current == null || Win32Host.CurrentWindow != handle ? 0 : Win32Host.DefWindowProc(handle, current.Message, current.WParam, current.LParam);
	}

	// CWnd::GetParent
	internal static Window* WindowGetParent(Window* self)
	{
		HostWindow window = WindowHost(self);
		return window == null ? null : WindowFrom(Win32Host.Window(window.Parent));
	}

	// CWnd::GetDlgItem
	internal static Window* WindowGetDlgItem(Window* self, int id) => WindowFrom(Win32Host.Child(*(int*)((byte*)self + 32), id));

	// CWnd::SetWindowPos (insert-after ignored: z-order is the parent's child order); the rect is in the parent's client coordinates.
	internal static int WindowSetPos(Window* self, int insertAfter, int x, int y, int width, int height, uint flags)
	{
		HostWindow window = WindowHost(self);
		if ((flags & 2u) == 0u)
		{
			window.Right += x - window.Left;
			window.Bottom += y - window.Top;
			window.Left = x;
			window.Top = y;
		}
		if ((flags & 1u) == 0u)
		{
			window.Right = window.Left + width;
			window.Bottom = window.Top + height;
		}
		if ((flags & 0x40u) != 0u) window.Visible = true;
		if ((flags & 0x80u) != 0u) window.Visible = false;
		return 1;
	}

	// CButton::SetCheck
	internal unsafe static void ButtonSetCheck(ButtonControl* button, uint state)
	{
		SendMessageNative(*(int*)((byte*)button + 32), 241u, state, 0);
	}

	// CEdit::SetSel (EM_SETSEL)
	internal static void EditSetSel(EditControl* self, int start, int end)
	{
		SendMessageNative(*(int*)((byte*)self + 32), 177u, (uint)start, end);
	}

	// CWnd's accessibility (IAccessible): child id n (a VARIANT of VT_I4) is the window's n-th child window, 0 the window itself.
	private const int AccessInvalid = unchecked((int)0x80070057);

	private static List<HostWindow> WindowChildren(HostWindow window)
	{
		List<HostWindow> children = new List<HostWindow>();
		foreach (int handle in window.Children)
		{
			HostWindow child = Win32Host.Window(handle);
			if (child != null) children.Add(child);
		}
		return children;
	}

	private static HostWindow WindowAccessible(Window* self, Variant* child)
	{
		HostWindow window = WindowHost(self);
		int id = *(ushort*)child == 3 ? *(int*)((byte*)child + 8) : -1;
		List<HostWindow> children = WindowChildren(window);
		return id == 0 ? window : id > 0 && id <= children.Count ? children[id - 1] : null;
	}

	// get_accChildCount
	internal static int AccessibleChildCount(Window* self) => WindowChildren(WindowHost(self)).Count;

	// get_accChild: the child window's CWnd stands as its accessible object.
	internal static int AccessibleChild(Window* self, Variant child, AccessibleObject** result)
	{
		HostWindow found = WindowAccessible(self, &child);
		*result = found == null || found == WindowHost(self) ? null : (AccessibleObject*)WindowFrom(found);
		return *result == null ? AccessInvalid : 0;
	}

	// get_accName: the window text as a BSTR (length in bytes before the characters).
	internal static int AccessibleName(Window* self, Variant child, char** name)
	{
		HostWindow found = WindowAccessible(self, &child);
		if (found == null) return AccessInvalid;
		byte* block = (byte*)Malloc((uint)(found.Text.Length * 2 + 6));
		*(int*)block = found.Text.Length * 2;
		char* text = (char*)(block + 4);
		for (int i = 0; i < found.Text.Length; i++) text[i] = found.Text[i];
		*name = text;
		return 0;
	}

	// accLocation: screen position and size.
	internal static int AccessibleLocation(Window* self, Variant child, int* left, int* top, int* width, int* height)
	{
		HostWindow found = WindowAccessible(self, &child);
		if (found == null) return AccessInvalid;
		int x = 0, y = 0;
		for (HostWindow window = found; window != null; window = Win32Host.Window(window.Parent))
		{
			x += window.Left;
			y += window.Top;
		}
		*left = x;
		*top = y;
		*width = found.Right - found.Left;
		*height = found.Bottom - found.Top;
		return 0;
	}

	// accHitTest: the child (or the window) at a screen point; VT_EMPTY and S_FALSE outside it.
	internal static int AccessibleHitTest(Window* self, int x, int y, Variant* child)
	{
		int* variant = stackalloc int[4];
		variant[0] = 3;
		for (int id = AccessibleChildCount(self); id >= 0; id--)
		{
			variant[2] = id;
			int left, top, width, height;
			AccessibleLocation(self, *(Variant*)variant, &left, &top, &width, &height);
			if (x >= left && y >= top && x < left + width && y < top + height)
			{
				*(int*)child = 3;
				*(int*)((byte*)child + 8) = id;
				return 0;
			}
		}
		*(int*)child = 0;
		return 1;
	}

	// CFrameWnd::PreCreateWindow
	internal unsafe static int FramePreCreateWindow(FrameWindow* frame, s9* create)
	{
		if (*(int*)((byte*)create + 40) == 0)
		{
			*(int*)((byte*)create + 40) = (int)NativeText("AfxFrameOrView");
		}
		*(int*)((byte*)create + 44) |= 512;
		return 1;
	}

	// CFrameWnd::OnCreate: the client view made from the create context's view class.
	internal unsafe static int FrameOnCreate(ccy* frame, s9* create)
	{
		CreateContext* context = (CreateContext*)*(int*)create;
		if (context != null && *(int*)context != 0 && FrameCreateView(frame, context, 59648u) == null)
		{
			return -1;
		}
		return 0;
	}

	// CFrameWnd::CreateView: an object of the context's view class (+0) as a child window with the given id.
	internal unsafe static Window* FrameCreateView(ccy* frame, CreateContext* context, uint id)
	{
		Window* view = (Window*)CreateObject((RuntimeClass*)*(int*)context);
		if (view != null)
		{
			// The window is made directly, so the view's own PreCreateWindow and OnCreate never
			// run, unlike MFC, whose CreateView calls the view's Create.
			int handle = Win32Host.CreateWindow("AfxFrameOrView", "", 0x50000000u, *(int*)((byte*)frame + 32), (int)id);
			WindowAttach(view, handle);
		}
		return view;
	}

	// CFrameWnd::OnClose and the CWnd destructor: the window is destroyed and detached.
	internal unsafe static void FrameOnClose(FrameWindow* frame)
	{
		// Only destroys the window; MFC's OnClose first asks the document whether the frame may
		// close and may end the application.
		WindowDestroy((ccy*)frame);
	}

	internal unsafe static void WindowDestroy(ccy* window)
	{
		int handle = *(int*)((byte*)window + 32);
		if (handle != 0)
		{
			Win32Host.DestroyWindow(handle);
			lock (WindowMap) WindowMap.Remove(handle);
			*(int*)((byte*)window + 32) = 0;
		}
	}

	// The form view's start: its controls filled from its data.
	internal unsafe static int FormViewFillControls(FormView* view)
	{
		return UpdateData((Window*)view, 0);
	}

	// CWnd::OnSize: the default handling of WM_SIZE.
	internal unsafe static void WindowOnSize(b2b* view, uint type, int width, int height)
	{
		WindowDefault((Window*)view);
	}

	// The runtime classes (CRuntimeClass) of the MFC bases: CView, CFormView, CFrameWnd; no caller asks for a base above CView.
	private static RuntimeClass* mfcViewClass, mfcFormViewClass, mfcFrameClass;

	internal static RuntimeClass* ViewClass()
	{
		lock (WindowMap) return mfcViewClass != null ? mfcViewClass : mfcViewClass = RuntimeClassMake("CView", 84, 0xFFFFu, null, null);
	}

	internal static RuntimeClass* FormViewClass()
	{
		lock (WindowMap) return mfcFormViewClass != null ? mfcFormViewClass : mfcFormViewClass = RuntimeClassMake("CFormView", 84, 0xFFFFu, null, &ViewClass);
	}

	internal static RuntimeClass* FrameWndClass()
	{
		// No base class is given here, unlike MFC's CFrameWnd, whose base is CWnd.
		lock (WindowMap) return mfcFrameClass != null ? mfcFrameClass : mfcFrameClass = RuntimeClassMake("CFrameWnd", 84, 0xFFFFu, null, null);
	}

	private static RuntimeClass* windowClass;

	// dd2's base, CWnd
	internal static RuntimeClass* WndClass() => windowClass != null ? windowClass : windowClass = RuntimeClassMake("CWnd", 36, 0xFFFFu, null, null);

	// AFX_MSGMAP in the arena: +0 the base class's map, +4 the entries. An entry (AFX_MSGMAP_ENTRY, 24 bytes): message, notify code,
	// first id, last id, signature (1), handler (a GCHandle of its delegate); an all-zero entry ends them.
	internal static void* MessageMapBuild(void* baseMap, params (uint Message, uint Code, uint Id, Delegate Handler)[] entries)
	{
		int* map = (int*)OperatorNew(8u);
		int* entry = (int*)OperatorNew((uint)(24 * (entries.Length + 1)));
		map[0] = (int)baseMap;
		map[1] = (int)entry;
		foreach ((uint Message, uint Code, uint Id, Delegate Handler) item in entries)
		{
			entry[0] = (int)item.Message;
			entry[1] = (int)item.Code;
			entry[2] = entry[3] = (int)item.Id;
			entry[4] = 1;
			entry[5] = (int)GCHandle.ToIntPtr(GCHandle.Alloc(item.Handler));
			entry += 6;
		}
		return map;
	}

	private static void* windowMap, dialogMap;

	// CWnd::GetThisMessageMap (CCmdTarget's, the root, has nothing to add here)
	internal static MessageMap* WindowGetThisMessageMap()
	{
		lock (WindowMap) return (MessageMap*)(windowMap != null ? windowMap : windowMap = MessageMapBuild(null));
	}

	// CDialog::GetThisMessageMap: IDOK runs CDialog::OnOK.
	internal static MessageMap* DialogGetThisMessageMap()
	{
		void* baseMap = WindowGetThisMessageMap();
		// Only IDOK is mapped, unlike MFC's CDialog map, which also sends IDCANCEL to OnCancel.
		lock (WindowMap) return (MessageMap*)(dialogMap != null ? dialogMap : dialogMap = MessageMapBuild(baseMap, (0x111u, 0u, 1u, (Action<int>)(page => DialogOnOK((DialogBase*)page)))));
	}

	// CWnd::WindowProc: the message goes to the first entry for it in the object's map chain (its class's map, then its bases'),
	// else to the default window procedure; a handler that answers nothing answers 0.
	internal unsafe static int WindowProc(int self, int* map, uint message, uint wParam, int lParam)
	{
		for (; map != null; map = (int*)map[0])
		{
			for (int* entry = (int*)map[1]; entry[5] != 0; entry += 6)
			{
				if (entry[0] == message && (message != 0x111u || (entry[1] == (int)(wParam >> 16) && entry[2] <= (int)(wParam & 0xFFFF) && (int)(wParam & 0xFFFF) <= entry[3])))
				{
					switch (GCHandle.FromIntPtr((IntPtr)entry[5]).Target)
					{
						case Func<int, uint, int, int> call: return call(self, wParam, lParam);
						case Func<int, int, int> call: return call(self, (int)wParam);
						case Action<int, uint, int> call: call(self, wParam, lParam); break;
						case Action<int, uint> call: call(self, wParam); break;
						case Action<int> call: call(self); break;
					}
					return 0;
				}
			}
		}
		return Win32Host.DefWindowProc(*(int*)(self + 32), message, wParam, lParam);
	}

	// The object's window takes its messages through WindowProc and the object's message map (its GetMessageMap answer).
	internal unsafe static void WindowSubclass(void* self, void* map)
	{
		int window = (int)self;
		Win32Host.Window(*(int*)(window + 32)).Handler = (message, wParam, lParam) => WindowProc(window, (int*)map, message, wParam, lParam);
	}
}
