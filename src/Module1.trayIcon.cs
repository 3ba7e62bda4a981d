/*
 * Interop helpers for a system-tray frame window. Most methods read a native handle stored at a
 * fixed byte offset inside a native object and pass it to a native call. Others keep GC handles so
 * native structures can hold managed objects. The tray-icon group fills a notification-icon block
 * embedded at offset 32 of the TrayIcon object and hands it to ShellNotifyIconNative, while
 * window-hook entries are chained per window handle in a hook map. The tray frame keeps its status
 * popup at offset 2228 and child windows at 2200–2220. The rest is a vector of 4-byte native
 * strings, with begin, end and capacity-end pointers at offsets 12, 16 and 20, plus checked
 * iterators and raw construct and destroy loops.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using bcmwlrmt;

internal partial class Module1
{
	[DebuggerStepThrough]
	internal unsafe static void GcRootDestruct(fq5* self)
	{
		// The struct's first four bytes hold a GCHandle as a 32-bit value, and converting back
		// through IntPtr recovers it. Free releases the target for collection, and the slot is
		// then zeroed to mark it released.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static fq5* GcRootAssign(fq5* self, b8i value)
	{
		// Only the target changes; the handle value stored in the struct stays the same, so native
		// code holding the struct sees the new object.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = value;
		return self;
	}

	internal unsafe static b8i hpj(fq5* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (b8i)handle.Target;
	}

	internal static void aw0()
	{
	}

	internal unsafe static int b(GdiObject* self, int message, void* param)
	{
		// Reads the object's native handle from offset 4 and passes the caller's message and
		// buffer unchanged; the native result is returned as is.
		return GetObjectNative(*(int*)((byte*)self + 4), message, param);
	}

	/// <summary>
	/// Same forwarding as b above: handle at offset 4 plus the caller's arguments.
	/// </summary>
	internal unsafe static int GdiObjectGetObject(GdiObject* self, int message, void* param)
	{
		return GetObjectNative(*(int*)((byte*)self + 4), message, param);
	}

	internal unsafe static FontHandle* FontGetHandle(FontObject* self)
	{
		// A null font object maps to a null handle instead of being dereferenced; otherwise the
		// handle sits at offset 4, as for the other GDI wrappers here.
		return (FontHandle*)((self == null) ? 0 : (*(int*)((byte*)self + 4)));
	}

	internal unsafe static FontObject* FontFromHandle(FontHandle* self)
	{
		// Goes through the shared GDI-object lookup, so the result is whatever wrapper that lookup
		// gives for the handle.
		return (FontObject*)GdiObjectFromHandle((void*)self);
	}

	internal unsafe static int FontCreateIndirect(FontObject* self, LogFont* other)
	{
		// Creates a native font from the logical-font description and attaches it to this wrapper;
		// the attach result is returned.
		return GdiObjectAttach((GdiObject*)self, (void*)CreateFontIndirectNative(other));
	}

	internal unsafe static FontObject* WindowGetFont(Window* self)
	{
		// Window objects keep their native handle at offset 32. The window is sent a parameterless
		// message, and the handle it returns is wrapped as a font object.
		return (FontObject*)GdiObjectFromHandle(SendMessageNative(*(int*)((byte*)self + 32), 49u, 0u, 0));
	}

	internal unsafe static void WindowInvalidate(Window* self, int value)
	{
		// Passing 0 as the rectangle invalidates the whole client area; value goes through as the
		// erase flag.
		InvalidateRectNative(*(int*)((byte*)self + 32), 0, value);
	}

	internal unsafe static IconHandle* AppLoadCursor(WinApp* self, uint id)
	{
		// The id is cut to 16 bits, the size resource ids take, and the module holding the
		// resource is found before the cursor is loaded from it.
		ushort resourceId = (ushort)id;
		return LoadCursorNative(AfxFindResourceHandle(resourceId, 12), resourceId);
	}

	internal unsafe static epk* b(epk* self, char* text)
	{
		// Appends in place and returns self so calls can be chained.
		StringAppend((NativeString*)self, text);
		return self;
	}

	internal unsafe static epk* a(epk* self, char* text)
	{
		// Assignment also returns self for chaining.
		StringAssign((NativeString*)self, text);
		return self;
	}

	internal unsafe static char* b(epk* self)
	{
		return StringText((SimpleString*)self);
	}

	internal unsafe static RuntimeClass* av3()
	{
		return WndClass();
	}

	internal unsafe static MessageMap* a(dd2* self)
	{
		return av1();
	}

	internal unsafe static int a(dd2* self, c8o value)
	{
		return 1;
	}

	/// <summary>
	/// Stores value as a 32-bit integer in the slot that PtrMapGetSlot gives for key, overwriting
	/// what that slot held.
	/// </summary>
	internal unsafe static void PtrMapSetAt(PtrMap* self, void* key, void* value)
	{
		*(int*)PtrMapGetSlot(self, key) = (int)value;
	}

	internal unsafe static RuntimeClass* au4()
	{
		return FrameWndClass();
	}

	/// <summary>
	/// A non-null handle registers this hook in the map under that handle. A null handle detaches,
	/// but only if a handle is currently stored at offset 4: the hook is then removed from the map
	/// and the field at offset 8 is cleared. In every case the new handle or null ends up at offset
	/// 4, and the result is always 1.
	/// </summary>
	internal unsafe static int WindowHookAttach(WindowHook* self, WindowHandle* handle)
	{
		if (handle != null)
		{
			WindowHookMapAdd(WindowHookMapGetInstance(), handle, self);
		}
		else if (*(int*)((byte*)self + 4) != 0)
		{
			WindowHookMapRemove(WindowHookMapGetInstance(), self);
			*(int*)((byte*)self + 8) = 0;
		}
		*(int*)((byte*)self + 4) = (int)handle;
		return 1;
	}

	internal unsafe static int WindowHookDefault(WindowHook* self)
	{
		// The thread state holds the message being dispatched at offset 88. Its words at offsets
		// 4, 8 and 12 are replayed through this hook's window procedure.
		WindowMessage* state = (WindowMessage*)((byte*)AfxGetThreadState() + 88);
		return WindowHookWindowProc(self, (uint)(*(int*)((byte*)state + 4)), (uint)(*(int*)((byte*)state + 8)), *(int*)((byte*)state + 12));
	}

	/// <summary>
	/// Hooks for one window form a singly linked list through offset 12, and the map stores the
	/// head. Removing the head either makes the next entry the map's value or, for the last one,
	/// drops the key and writes the value saved at offset 8 back into the window with index -4.
	/// Removing any other entry walks the list to the link that points at entry and splices it out.
	/// </summary>
	internal unsafe static void WindowHookMapRemove(WindowHookMap* self, WindowHook* entry)
	{
		WindowHandle* handle = (WindowHandle*)(*(int*)((byte*)entry + 4));
		WindowHook* current = WindowHookMapLookup(self, handle);
		if (current == entry)
		{
			uint next = (uint)(*(int*)((byte*)current + 12));
			if (next != 0)
			{
				void* nextEntry = (void*)next;
				*(int*)PtrMapGetSlot((PtrMap*)self, (void*)handle) = (int)nextEntry;
			}
			else
			{
				PtrMapRemoveKey((PtrMap*)self, (void*)handle);
				// Only when no hook remains for the window is the saved value at offset 8 written
				// back into it.
				SetWindowLongNative(handle, -4, *(int*)((byte*)current + 8));
			}
		}
		else
		{
			// Example: for chain A→B→C, removing C starts with link at A's offset 12, steps to B,
			// and stops because B's link equals C. B's link then takes C's next value, which is
			// zero.
			WindowHook* link = (WindowHook*)((byte*)current + 12);
			if (*(int*)link != (int)entry)
			{
				do
				{
					current = (WindowHook*)(*(int*)link);
					link = (WindowHook*)((byte*)current + 12);
				}
				while (*(int*)link != (int)entry);
			}
			*(int*)((byte*)current + 12) = *(int*)((byte*)entry + 12);
		}
	}

	/// <summary>
	/// Each pass detaches the current head through WindowHookAttach with null, which removes it
	/// from the map. Looking up again gets the next head, so the loop ends once the map has no
	/// entry for the handle.
	/// </summary>
	internal unsafe static void WindowHookMapRemoveAll(WindowHookMap* self, WindowHandle* handle)
	{
		WindowHook* entry = WindowHookMapLookup(self, handle);
		if (entry != null)
		{
			do
			{
				WindowHookAttach(entry, (WindowHandle*)null);
				entry = WindowHookMapLookup(self, handle);
			}
			while (entry != null);
		}
	}

	internal unsafe static c8o* a(c8o* self)
	{
		return self;
	}

	internal unsafe static int StringArrayGetSize(StringArray* self)
	{
		// The element count lives at offset 8 and the buffer pointer at offset 4.
		return *(int*)((byte*)self + 8);
	}

	internal unsafe static void StringArrayRemoveAll(StringArray* self)
	{
		// Empties the array by resizing it to zero elements; releasing the strings is left to
		// StringArraySetSize.
		StringArraySetSize(self, 0, -1);
	}

	internal unsafe static NativeString* StringArrayGetAt(StringArray* self, int index)
	{
		int address;
		// Index must be in [0, count). Otherwise the invalid-argument routine runs and, if it
		// returns, a null pointer is returned. Elements are 4 bytes, so index 3 with buffer 0x1000
		// gives 0x100C.
		if (index < 0 || index >= *(int*)((byte*)self + 8))
		{
			ThrowInvalidArgument();
			address = 0;
		}
		else
		{
			address = index * 4 + *(int*)((byte*)self + 4);
		}
		return (NativeString*)address;
	}

	internal unsafe static int StringArrayAdd(StringArray* self, NativeString* item)
	{
		// The new element goes at the current count, so the returned index is the old size;
		// StringArraySetAtGrow extends the array to fit it.
		int index = *(int*)((byte*)self + 8);
		StringArraySetAtGrow(self, index, item);
		return index;
	}

	internal unsafe static NativeString* StringArrayElementAt(StringArray* self, int index)
	{
		int address;
		// Same bounds check and 4-byte element arithmetic as StringArrayGetAt.
		if (index < 0 || index >= *(int*)((byte*)self + 8))
		{
			ThrowInvalidArgument();
			address = 0;
		}
		else
		{
			address = index * 4 + *(int*)((byte*)self + 4);
		}
		return (NativeString*)address;
	}

	internal unsafe static Position* PtrListGetHeadPosition(PtrList* self)
	{
		// The head node pointer at offset 4 is also the first position; null means the list is
		// empty.
		return (Position*)(*(int*)((byte*)self + 4));
	}

	internal unsafe static void** PtrListGetNextRef(PtrList* self, Position** position)
	{
		// A position is a node pointer, and a null one sends control to the invalid-argument
		// routine. The position moves to the node's first field, the next node, and the caller
		// gets the data slot at offset 8 of the node just left.
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (void**)((byte*)node + 8);
	}

	internal unsafe static int MenuRemoveItem(Menu* self, uint first, uint second)
	{
		// Menu wrappers keep their native handle at offset 4. This and the following menu helpers
		// pass flags and ids through unchanged and return the native result.
		return RemoveMenuNative(*(int*)((byte*)self + 4), first, second);
	}

	internal unsafe static int MenuAppendItem(Menu* self, uint first, uint second, char* text)
	{
		return AppendMenuNative(*(int*)((byte*)self + 4), first, second, text);
	}

	internal unsafe static uint MenuEnableItem(Menu* self, uint first, uint second)
	{
		return (uint)EnableMenuItemNative(*(int*)((byte*)self + 4), first, second);
	}

	internal unsafe static uint MenuGetItemCount(Menu* self)
	{
		return (uint)GetMenuItemCountNative(*(int*)((byte*)self + 4));
	}

	internal unsafe static Menu* MenuGetSubMenu(Menu* self, int id)
	{
		// The native submenu handle is wrapped through MenuFromHandle, so callers get a menu
		// object rather than a raw handle.
		return MenuFromHandle(GetSubMenuNative(*(int*)((byte*)self + 4), id));
	}

	internal unsafe static int MenuInsertItem(Menu* self, uint first, uint second, uint third, char* text)
	{
		return InsertMenuNative(*(int*)((byte*)self + 4), first, second, third, text);
	}

	internal unsafe static int WindowGetDlgCtrlId(Window* self)
	{
		return GetDlgCtrlIdNative(*(int*)((byte*)self + 32));
	}

	internal unsafe static int a(Window* self, s9* other)
	{
		return WindowDefault(self);
	}

	internal unsafe static void AutoPtrDestruct(ctu* self)
	{
		AutoPtrFree(self);
	}

	internal unsafe static int a(a8v* self)
	{
		return *(int*)((byte*)self + 208);
	}

	internal unsafe static StatusPopup* TrayFrameGetStatusPopup(TrayFrame* self)
	{
		// The status popup pointer is at offset 2228. The popup helpers below read the same field
		// and do nothing when it is zero.
		return (StatusPopup*)(*(int*)((byte*)self + 2228));
	}

	internal unsafe static int b(cz1* self)
	{
		return *(int*)self;
	}

	/// <summary>
	/// Zeroes offsets 0, 4 and 12, sets offset 8 to -1, and returns self so it can be used inside a
	/// construction expression.
	/// </summary>
	internal unsafe static c4d* ProfileSnapshotConstruct(c4d* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = -1;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	internal unsafe static aih* StatusPopupGetData(StatusPopup* self)
	{
		return (aih*)(*(int*)((byte*)self + 16));
	}

	internal unsafe static int d(cuz* self)
	{
		return *(int*)((byte*)self + 124);
	}

	internal unsafe static int d(de6* self)
	{
		return *(int*)((byte*)self + 124);
	}

	internal unsafe static RuntimeClass* GetTrayFrameBaseClass()
	{
		return FrameWndClass();
	}

	internal unsafe static MessageMap* TrayFrameGetMessageMap(TrayFrame* self)
	{
		return TrayFrameGetThisMessageMap();
	}

	internal unsafe static void NameArrayDestruct(d9* self)
	{
		StringArrayDestruct((StringArray*)self);
	}

	internal unsafe static void a(cz1* self)
	{
		DestroyString((NativeString*)((byte*)self + 4));
	}

	internal unsafe static void TrayFrameStartTimer(TrayFrame* self)
	{
		*(int*)((byte*)self + 2184) = SetTimerNative(*(int*)((byte*)self + 32), 3u, 100u, 0);
	}

	/// <summary>
	/// A window counts only if the pointer is set and its native handle still names a live window.
	/// It is hidden first and then sent a message synchronously. The return tells the caller
	/// whether anything was open.
	/// </summary>
	internal unsafe static int TrayFrameCloseWindow(TrayFrame* self, Window* window)
	{
		int result = 0;
		if (window != null && IsWindowNative(*(int*)((byte*)window + 32)) != 0)
		{
			result = 1;
			WindowShow(window, 0);
			SendMessageNative(*(int*)((byte*)window + 32), 16u, 0u, 0);
		}
		return result;
	}

	internal unsafe static int TrayFrameCloseUtilityWindows(TrayFrame* self)
	{
		// All six slots (2200, 2208, 2204, 2212, 2216, 2220) are closed before the results are
		// combined, so one open window does not stop the others from closing.
		int first = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2200)));
		int second = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2208)));
		int third = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2204)));
		int fourth = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2212)));
		int fifth = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2216)));
		int sixth = TrayFrameCloseWindow(self, (Window*)(*(int*)((byte*)self + 2220)));
		int result;
		// Returns 1 if at least one of the six windows was open.
		if (first == 0 && second == 0 && third == 0 && fourth == 0 && fifth == 0 && sixth == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static void TrayFrameShowFirstIcon(TrayFrame* self)
	{
		TrayFrameShowIcon(self, 0);
	}

	internal unsafe static int TrayFrameOnTaskbarCreated(TrayFrame* self, uint message, int value)
	{
		// Delegates to TrayFrameRestoreIcon and always reports the message as handled.
		TrayFrameRestoreIcon(self);
		return 1;
	}

	internal unsafe static void TrayFrameShowPopup(TrayFrame* self)
	{
		// The field is read as unsigned and checked, so a missing popup is ignored; Hide and
		// Refresh below follow the same pattern.
		uint handle = (uint)(*(int*)((byte*)self + 2228));
		if (handle != 0)
		{
			StatusPopupShow(handle);
		}
	}

	internal unsafe static void TrayFrameHidePopup(TrayFrame* self)
	{
		uint handle = (uint)(*(int*)((byte*)self + 2228));
		if (handle != 0)
		{
			StatusPopupHide(handle, 1);
		}
	}

	internal unsafe static void TrayFrameRefreshPopup(TrayFrame* self)
	{
		uint handle = (uint)(*(int*)((byte*)self + 2228));
		if (handle != 0)
		{
			StatusPopupRefresh(handle);
		}
	}

	internal unsafe static int TrayFrameIsPopupVisible(TrayFrame* self)
	{
		// Returns 1 only when the popup exists and its window is visible, so a missing popup
		// counts as hidden.
		int result = 0;
		uint handle = (uint)(*(int*)((byte*)self + 2228));
		if (handle != 0 && StatusPopupIsWindowVisible(handle) != 0)
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static void TrayFrameTogglePopup(TrayFrame* self)
	{
		TrayFrameToggleStatusPopup(self);
	}

	internal unsafe static void TrayFrameToggleStatusPopup(TrayFrame* self)
	{
		// Shows the popup when StatusPopupIsShown reports 0 and hides it otherwise; each branch
		// reads the field again instead of reusing handle.
		uint handle = (uint)(*(int*)((byte*)self + 2228));
		if (handle != 0)
		{
			if (StatusPopupIsShown(handle) == 0)
			{
				StatusPopupShow((uint)*(int*)((byte*)self + 2228));
			}
			else
			{
				StatusPopupHide((uint)*(int*)((byte*)self + 2228), 1);
			}
		}
	}

	internal unsafe static void TrayFrameUpdateIcon(TrayFrame* self)
	{
		TrayFrameRefreshIcon(self);
	}

	internal unsafe static void TrayFrameOpenWindow1(TrayFrame* self)
	{
		TrayFrameOpenWindow(self, 1);
	}

	internal unsafe static void TrayFrameOpenWindow2(TrayFrame* self)
	{
		TrayFrameOpenWindow(self, 2);
	}

	internal static int atx()
	{
		return fql == 0 ? 1 : 0;
	}

	[DebuggerStepThrough]
	internal unsafe static CallbackHandle* CallbackHandleConstruct(CallbackHandle* self)
	{
		// Allocates a normal GCHandle with no target and stores it in the first four bytes. The
		// handle keeps any later target alive until CallbackHandleDestruct frees it.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void CallbackHandleDestruct(CallbackHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static CallbackHandle* CallbackHandleAssign(CallbackHandle* self, cuy value)
	{
		// Reuses the handle allocated at construction, so the struct must be constructed before it
		// is assigned or read.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = value;
		return self;
	}

	internal unsafe static cuy CallbackHandleGet(CallbackHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (cuy)handle.Target;
	}

	internal unsafe static any** RecordListGetNextRef(fsl* self, Position** position)
	{
		// Same walk as PtrListGetNextRef: the position moves to the next node, and the current
		// node's data slot at offset 8 is returned.
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (any**)((byte*)node + 8);
	}

	internal unsafe static Position* b(ds6* self)
	{
		return (Position*)(*(int*)((byte*)self + 4));
	}

	internal unsafe static fqo* a(ds6* self, Position** position)
	{
		// Advances the position to the node's link and returns the address of the node's payload
		// at offset 8.
		ds6.a* node = (ds6.a*)(*(int*)position);
		*(int*)position = *(int*)node;
		return (fqo*)((byte*)node + 8);
	}

	internal unsafe static int WindowHookAttachWindow(WindowHook* self, Window* window)
	{
		// Turns a window object into its native handle at offset 32; a null window means detach.
		WindowHandle* handle;
		if (window == null)
		{
			handle = null;
		}
		else
		{
			handle = (WindowHandle*)(*(int*)((byte*)window + 32));
		}
		return WindowHookAttach(self, handle);
	}

	internal unsafe static RuntimeClass* asx()
	{
		return ObjectClass();
	}

	internal unsafe static void TrayIconHookDestruct(TrayIcon.a* self)
	{
		WindowHookDestruct((WindowHook*)self);
	}

	/// <summary>
	/// Stores the window handle at offset 36 and the id at offset 48, both inside the notify-icon
	/// block at offset 32. The hook at offset 988 is attached to the window and, when the parent is
	/// a different object, the hook at 1008 to the parent. With a null window, parent and window
	/// are both null, so only the first hook is detached and the parent hook is left alone.
	/// </summary>
	internal unsafe static void TrayIconSetNotificationWindow(TrayIcon* self, Window* window, uint id)
	{
		WindowHandle* windowHandle;
		if (window == null)
		{
			windowHandle = null;
		}
		else
		{
			windowHandle = (WindowHandle*)(*(int*)((byte*)window + 32));
		}
		*(int*)((byte*)self + 36) = (int)windowHandle;
		*(int*)((byte*)self + 48) = (int)id;
		Window* parent;
		WindowHandle* handle;
		if (window != null)
		{
			parent = WindowGetParent(window);
			handle = (WindowHandle*)(*(int*)((byte*)window + 32));
		}
		else
		{
			parent = null;
			handle = null;
		}
		WindowHookAttach((WindowHook*)((byte*)self + 988), handle);
		if (parent != window)
		{
			WindowHandle* parentHandle;
			if (parent == null)
			{
				parentHandle = null;
			}
			else
			{
				parentHandle = (WindowHandle*)(*(int*)((byte*)parent + 32));
			}
			WindowHookAttach((WindowHook*)((byte*)self + 1008), parentHandle);
		}
	}

	internal unsafe static int TrayIconSetIconFromResource(TrayIcon* self, uint id)
	{
		// A nonzero id loads the string resource into the tip field at offset 56 and the icon from
		// the module holding that resource. Id 0 leaves icon null, which TrayIconSetIcon treats as
		// removing the current icon.
		IconHandle* icon = null;
		if (id != 0)
		{
			AfxLoadString(id, (char*)((byte*)self + 56), 256u);
			AfxGetModuleState();
			ushort resourceId = (ushort)id;
			icon = LoadIconNative(AfxFindResourceHandle(resourceId, 14), resourceId);
		}
		return TrayIconSetIcon(self, icon, null);
	}

	/// <summary>
	/// The flags at offset 44 are rebuilt on every call, and the shell command is chosen from the
	/// stored icon at offset 52. Given an icon, the command is 0 if none was stored and 1 if one
	/// was, and flag 2 is set. Without an icon, nothing happens when none is stored; otherwise
	/// command 2 is sent.
	/// </summary>
	internal unsafe static int TrayIconSetIcon(TrayIcon* self, IconHandle* icon, char* tip)
	{
		*(int*)((byte*)self + 44) = 0;
		TrayIcon* iconSlot;
		uint message;
		// Example: a first call with icon h sends command 0 with flags 2, plus 4 if tip text
		// exists and plus 1 once a window and id are set.
		if (icon != null)
		{
			iconSlot = (TrayIcon*)((byte*)self + 52);
			int hadIcon = ((*(int*)iconSlot != 0) ? 1 : 0);
			message = (uint)hadIcon;
			*(int*)iconSlot = (int)icon;
			*(int*)((byte*)self + 44) = 2;
		}
		else
		{
			iconSlot = (TrayIcon*)((byte*)self + 52);
			if (*(int*)iconSlot == 0)
			{
				return 1;
			}
			message = 2u;
		}
		// A supplied tip is copied with a limit of 128 characters. The last character at offset
		// 310 is then forced to zero, so the text stays terminated even when it was cut short.
		if (tip != null)
		{
			CopyWideString((char*)((byte*)self + 56), tip, 128u);
			*(short*)((byte*)self + 310) = 0;
		}
		// Flag 4 is set whenever the tip buffer is non-empty, including text left from an earlier
		// call or loaded from a resource.
		if (*(ushort*)((byte*)self + 56) != 0)
		{
			*(int*)((byte*)self + 44) = *(int*)((byte*)self + 44) | 4;
		}
		// Flag 1 is added only when both the id at offset 48 and the window handle at offset 36
		// are nonzero.
		if (*(int*)((byte*)self + 48) != 0 && *(int*)((byte*)self + 36) != 0)
		{
			*(int*)((byte*)self + 44) = *(int*)((byte*)self + 44) | 1;
		}
		int result = ShellNotifyIconNative(message, (NotifyIconData*)((byte*)self + 32));
		// After a successful removal the stored icon is cleared, so a later call with an icon
		// sends command 0 again.
		if (result != 0 && message == 2)
		{
			*(int*)iconSlot = 0;
		}
		return result;
	}

	/// <summary>
	/// Sends command 1 with at most flag 4 set, so only the tip text is updated.
	/// </summary>
	internal unsafe static int TrayIconSetTip(TrayIcon* self, char* tip)
	{
		*(int*)((byte*)self + 44) = 0;
		if (tip != null)
		{
			CopyWideString((char*)((byte*)self + 56), tip, 128u);
			*(short*)((byte*)self + 310) = 0;
		}
		if (*(ushort*)((byte*)self + 56) != 0)
		{
			*(int*)((byte*)self + 44) = *(int*)((byte*)self + 44) | 4;
		}
		return ShellNotifyIconNative(1u, (NotifyIconData*)((byte*)self + 32));
	}

	internal unsafe static int TrayIconShowBalloon(TrayIcon* self, char* text, uint timeout)
	{
		*(int*)((byte*)self + 44) = 16;
		CopyWideString((char*)((byte*)self + 320), text, 256u);
		*(short*)((byte*)self + 830) = 0;
		*(int*)((byte*)self + 832) = (int)timeout;
		return ShellNotifyIconNative(1u, (NotifyIconData*)((byte*)self + 32));
	}

	internal unsafe static int TrayIconShowBalloonWithTitle(TrayIcon* self, char* title, char* text, uint timeout)
	{
		*(int*)((byte*)self + 44) = 16;
		CopyWideString((char*)((byte*)self + 320), text, 256u);
		*(short*)((byte*)self + 830) = 0;
		// The title goes to offset 836 with at most 64 characters, the last at 962 forced to zero;
		// only this variant sets offset 964 to 4.
		CopyWideString((char*)((byte*)self + 836), title, 64u);
		*(short*)((byte*)self + 962) = 0;
		*(int*)((byte*)self + 832) = (int)timeout;
		*(int*)((byte*)self + 964) = 4;
		return ShellNotifyIconNative(1u, (NotifyIconData*)((byte*)self + 32));
	}

	internal unsafe static int TrayIconOnTaskbarCreated(TrayIcon* self, uint message, int value)
	{
		// Clears the stored icon before calling TrayIconSetIcon, so that call sees no icon and
		// sends command 0 to add it again; the result is always 0.
		IconHandle* icon = (IconHandle*)(*(int*)((byte*)self + 52));
		*(int*)((byte*)self + 52) = 0;
		if (icon != null)
		{
			TrayIconSetIcon(self, icon, null);
		}
		return 0;
	}

	internal unsafe static int TrayIconSwapIcon(TrayIcon* self, IconHandle* icon)
	{
		// Remembers the current icon, then TrayIconSetIconFromResource(0) sends a null icon
		// through TrayIconSetIcon, removing any registered icon. The slot is cleared and an icon
		// is added again: the previous one if there was one, else the argument. Example: with p
		// stored and q passed, p is removed and re-added; with nothing stored, q is added.
		IconHandle* previous = (IconHandle*)(*(int*)((byte*)self + 52));
		TrayIconSetIconFromResource(self, 0u);
		*(int*)((byte*)self + 52) = 0;
		int result;
		if (previous != null)
		{
			result = TrayIconSetIcon(self, previous, null);
		}
		else
		{
			result = TrayIconSetIcon(self, icon, null);
		}
		return result;
	}

	internal unsafe static uint MenuCheckItem(Menu* self, uint first, uint second)
	{
		return CheckMenuItemNative(*(int*)((byte*)self + 4), first, second);
	}

	internal unsafe static int WindowIsVisible(Window* self)
	{
		return IsWindowVisibleNative(*(int*)((byte*)self + 32));
	}

	internal unsafe static RuntimeClass* GetAdapterTrayFrameBaseClass()
	{
		return TrayFrameClass();
	}

	internal unsafe static MessageMap* AdapterTrayFrameGetMessageMap(AdapterTrayFrame* self)
	{
		return AdapterTrayFrameGetThisMessageMap();
	}

	internal unsafe static void AdapterTrayFrameLoadMenu(AdapterTrayFrame* self)
	{
		// Loads menu resource 3 from the module that holds it and attaches it to the menu wrapper
		// at offset 88.
		MenuAttach((Menu*)((byte*)self + 88), LoadMenuNative(AfxFindResourceHandle(3, 4), 3));
	}

	internal unsafe static int AdapterTrayFrameCloseWindows(AdapterTrayFrame* self)
	{
		// Closes the base frame's six windows and then the extra window at offset 2340; both calls
		// run before their results are combined.
		int windowsActive = TrayFrameCloseUtilityWindows((TrayFrame*)self);
		int trayActive = TrayFrameCloseWindow((TrayFrame*)self, (Window*)(*(int*)((byte*)self + 2340)));
		int result;
		if (windowsActive == 0 && trayActive == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static uint AdapterTrayFramePoll(AdapterTrayFrame* self)
	{
		// The managed state object is reached through the GCHandle at offset 2280, and its u()
		// value is compared with the last value kept at 2288.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 2280));
		uint state = (uint)((bar)handle.Target).u();
		uint previous = (uint)(*(int*)((byte*)self + 2288));
		// On a change the new value is stored, and the popup is refreshed if bit 0 or bit 1 of it
		// is set. Both paths return the value held before the call: going from 1 to 3 stores 3,
		// refreshes, and returns 1.
		if (state != previous)
		{
			uint result = previous;
			*(int*)((byte*)self + 2288) = (int)state;
			if ((state & 3) != 0)
			{
				TrayFrameRefreshPopup((TrayFrame*)self);
			}
			return result;
		}
		return previous;
	}

	internal unsafe static void AdapterTrayFrameOnTrayNotify(AdapterTrayFrame* self, int value)
	{
		// The value argument is ignored; every notification toggles the popup.
		TrayFrameTogglePopup((TrayFrame*)self);
	}

	internal unsafe static void AdapterTrayFrameOnRightButtonUp(AdapterTrayFrame* self, uint message, c8o value)
	{
		// Posts message 33770 to its own window instead of acting here, so the work runs later
		// from the message queue, after this handler returns.
		PostMessageNative(*(int*)((byte*)self + 32), 33770u, 0u, 0);
	}

	internal unsafe static void AdapterTrayFrameUpdateIcon(AdapterTrayFrame* self)
	{
		TrayFrameUpdateIcon((TrayFrame*)self);
	}

	internal unsafe static void a(AdapterTrayFrame* self, int value)
	{
	}

	[DebuggerStepThrough]
	internal unsafe static AdapterHandle* AdapterHandleConstruct(AdapterHandle* self)
	{
		// Same GCHandle pattern as CallbackHandleConstruct, holding a bar object instead.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void AdapterHandleDestruct(AdapterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static AdapterHandle* AdapterHandleAssign(AdapterHandle* self, bar value)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		handle.Target = value;
		return self;
	}

	internal unsafe static bar AdapterHandleGet(AdapterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
		return (bar)handle.Target;
	}

	internal unsafe static StringVectorIterator* StringVectorBegin(StringVector* self, StringVectorIterator* result)
	{
		// The checked iterator holds the container identity copied from self's first field, then
		// the element pointer. A begin pointer at offset 12 past the end at offset 16 sends
		// control to the invalid-parameter routine.
		NativeString* first = (NativeString*)(*(int*)((byte*)self + 12));
		*(int*)result = 0;
		if ((uint)first > (uint)(*(int*)((byte*)self + 16)))
		{
			ThrowInvalidParameter();
		}
		*(int*)result = *(int*)self;
		*(int*)((byte*)result + 4) = (int)first;
		return result;
	}

	internal unsafe static StringVectorIterator* StringVectorEnd(StringVector* self, StringVectorIterator* result)
	{
		// Same as StringVectorBegin, but positioned at the end pointer, one past the last element.
		NativeString* last = (NativeString*)(*(int*)((byte*)self + 16));
		*(int*)result = 0;
		if ((uint)(*(int*)((byte*)self + 12)) > (uint)last)
		{
			ThrowInvalidParameter();
		}
		*(int*)result = *(int*)self;
		*(int*)((byte*)result + 4) = (int)last;
		return result;
	}

	internal unsafe static uint StringVectorSize(StringVector* self)
	{
		// Size is (end − begin) / 4 because each element is 4 bytes; for example, begin 0x2000 and
		// end 0x200C give 3.
		return (uint)((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) >> 2);
	}

	internal unsafe static NativeString* StringVectorGetAt(StringVector* self, uint index)
	{
		// The comparison is unsigned, so the valid range is 0 to size − 1, and an empty vector
		// rejects every index.
		if (index >= (uint)((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) >> 2))
		{
			ThrowInvalidParameter();
		}
		return (NativeString*)((int)(index * 4) + *(int*)((byte*)self + 12));
	}

	internal unsafe static StringVectorConstIterator* StringVectorConstIteratorConstructEmpty(StringVectorConstIterator* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringVectorConstIteratorNotEqual(StringVectorConstIterator* self, StringVectorConstIterator* other)
	{
		// Both iterators must belong to the same non-null container; otherwise the
		// invalid-parameter routine runs before the positions are compared.
		uint container = (uint)(*(int*)self);
		if (container == 0 || (int)container != *(int*)other)
		{
			ThrowInvalidParameter();
		}
		return *(int*)((byte*)self + 4) != *(int*)((byte*)other + 4);
	}

	internal unsafe static void StringContainerFreeProxy(e43* self)
	{
		OperatorDelete((void*)(*(int*)self));
	}

	internal unsafe static apa* a(apa* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static dg1* a(dg1* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal unsafe static uint StringVectorCapacity(StringVector* self)
	{
		// Capacity is (storage end at offset 20 − begin) / 4, or 0 when no storage has been
		// allocated.
		uint first = (uint)(*(int*)((byte*)self + 12));
		int capacity;
		if (first == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((byte*)self + 20) - (int)first >> 2;
		}
		return (uint)capacity;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringVectorAllocate(StringVector* self, uint count)
	{
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		if (count == 0)
		{
			return false;
		}
		// 1073741823 is the largest count whose byte size, count × 4, fits in 32 bits.
		if (1073741823u < count)
		{
			ThrowVectorTooLong();
		}
		// On success begin and end both point to the new block, so size is 0, and the capacity end
		// is begin + 4 × count.
		NativeString* storage = AllocatorAllocate((StringAllocator*)((byte*)self + 8), count);
		*(int*)((byte*)self + 12) = (int)storage;
		*(int*)((byte*)self + 16) = (int)storage;
		*(int*)((byte*)self + 20) = (int)count * 4 + (int)storage;
		return true;
	}

	internal unsafe static void StringVectorFree(StringVector* self)
	{
		// Destroys each constructed element from begin up to end, frees the block, and zeroes the
		// three pointers; a vector with no storage is only zeroed.
		uint first = (uint)(*(int*)((byte*)self + 12));
		if (first != 0)
		{
			NativeString* last = (NativeString*)(*(int*)((byte*)self + 16));
			NativeString* current = (NativeString*)first;
			if (current != last)
			{
				do
				{
					DestroyString(current);
					current = (NativeString*)((byte*)current + 4);
				}
				while (current != last);
			}
			OperatorDelete((void*)(*(int*)((byte*)self + 12)));
		}
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	internal unsafe static e43* StringContainerAllocateProxy(e43* self, StringAllocator* allocator)
	{
		// Allocates a 4-byte proxy that points back at self and stores it in self's first word.
		// The flag is set only after the block is filled, so an exception in between makes the
		// finally block release the memory through placement delete.
		void* memory = OperatorNew(4u);
		ContainerProxy* proxy;
		ContainerProxy* allocated = (ContainerProxy*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)self;
				proxy = (ContainerProxy*)memory;
			}
			else
			{
				proxy = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)allocated, memory);
			}
		}
		*(int*)self = (int)proxy;
		return self;
	}

	internal unsafe static void StringContainerFreeProxy(c1r* self)
	{
		OperatorDelete((void*)(*(int*)self));
	}

	internal unsafe static StringAllocator* StringAllocatorConstruct(StringAllocator* self)
	{
		// The allocator holds no state, so construction and copying just return self.
		return self;
	}

	internal unsafe static StringAllocator* StringAllocatorCopy(StringAllocator* self, StringAllocator* other)
	{
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringVectorConstIteratorEquals(StringVectorConstIterator* self, StringVectorConstIterator* other)
	{
		uint container = (uint)(*(int*)self);
		if (container == 0 || (int)container != *(int*)other)
		{
			ThrowInvalidParameter();
		}
		return *(int*)((byte*)self + 4) == *(int*)((byte*)other + 4);
	}

	internal unsafe static StringVectorIterator* StringVectorIteratorConstruct(StringVectorIterator* self, NativeString* position, ContainerBase* container)
	{
		*(int*)self = 0;
		// The position must lie within [begin, end] of the container, with end allowed, so an end
		// iterator is valid. A null container or an out-of-range position sends control to the
		// invalid-parameter routine.
		if (container == null || (uint)(*(int*)((byte*)container + 12)) > (uint)position || (uint)position > (uint)(*(int*)((byte*)container + 16)))
		{
			ThrowInvalidParameter();
		}
		*(int*)self = *(int*)container;
		*(int*)((byte*)self + 4) = (int)position;
		return self;
	}

	internal unsafe static uint StringVectorMaxSize(StringVector* self)
	{
		// Same limit as StringVectorAllocate uses and StringAllocatorMaxSize returns.
		return 1073741823u;
	}

	internal unsafe static void StringVectorDestroyRange(StringVector* self, NativeString* first, NativeString* last)
	{
		// Destroys each 4-byte element from first up to but not including last; equal pointers do
		// nothing.
		NativeString* current = first;
		if (first != last)
		{
			do
			{
				DestroyString(current);
				current = (NativeString*)((byte*)current + 4);
			}
			while (current != last);
		}
	}

	internal unsafe static c1r* StringContainerAllocateProxy(c1r* self, StringAllocator* allocator)
	{
		void* memory = OperatorNew(4u);
		ContainerProxy* proxy;
		ContainerProxy* allocated = (ContainerProxy*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)self;
				proxy = (ContainerProxy*)memory;
			}
			else
			{
				proxy = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)allocated, memory);
			}
		}
		*(int*)self = (int)proxy;
		return self;
	}

	internal unsafe static void StringAllocatorDeallocate(StringAllocator* self, NativeString* storage, uint count)
	{
		// Count is not read; the whole block goes back through OperatorDelete.
		OperatorDelete((void*)storage);
	}

	internal unsafe static StringVectorConstIterator* StringVectorConstIteratorConstruct(StringVectorConstIterator* self, NativeString* position, ContainerBase* container)
	{
		*(int*)self = 0;
		if (container == null || (uint)(*(int*)((byte*)container + 12)) > (uint)position || (uint)position > (uint)(*(int*)((byte*)container + 16)))
		{
			ThrowInvalidParameter();
		}
		*(int*)self = *(int*)container;
		*(int*)((byte*)self + 4) = (int)position;
		return self;
	}

	internal unsafe static int StringVectorConstIteratorDifference(StringVectorConstIterator* self, StringVectorConstIterator* other)
	{
		uint container = (uint)(*(int*)self);
		if (container == 0 || (int)container != *(int*)other)
		{
			ThrowInvalidParameter();
		}
		// The difference is in elements: the byte distance shifted right by 2, so positions 0x2010
		// and 0x2004 give 3.
		return *(int*)((byte*)self + 4) - *(int*)((byte*)other + 4) >> 2;
	}

	internal unsafe static uint StringAllocatorMaxSize(StringAllocator* self)
	{
		return 1073741823u;
	}

	internal unsafe static StringVectorIterator* StringVectorIteratorAdvance(StringVectorIterator* self, int offset)
	{
		// Works through the const-iterator routine because both iterator kinds have the same
		// container-then-position layout, as their constructors show.
		IteratorAdvance((StringVectorConstIterator*)self, offset);
		return self;
	}

	internal unsafe static NativeString* UninitializedCopyStrings(NativeString* first, NativeString* last, NativeString* destination)
	{
		// Copy-constructs each string of [first, last) at the same byte distance into destination
		// and returns the destination end; 3 elements copied to 0x3000 return 0x300C.
		NativeString* result = (NativeString*)((((int)last - (int)first) >> 2) * 4 + (int)destination);
		NativeString* current = first;
		if (first != last)
		{
			int distance = (int)destination - (int)first;
			do
			{
				ConstructCopy((NativeString*)((byte*)current + distance), current);
				current = (NativeString*)((byte*)current + 4);
			}
			while (current != last);
		}
		return result;
	}

	internal unsafe static void DestroyStrings(NativeString* first, NativeString* last, StringAllocator* allocator)
	{
		NativeString* current = first;
		if (first != last)
		{
			do
			{
				DestroyString(current);
				current = (NativeString*)((byte*)current + 4);
			}
			while (current != last);
		}
	}

	internal unsafe static void UninitializedFillStrings(NativeString* first, NativeString* last, NativeString* value)
	{
		// Copy-constructs value into every slot of [first, last); an empty range does nothing.
		NativeString* current = first;
		if (first != last)
		{
			do
			{
				ConstructCopy(current, value);
				current = (NativeString*)((byte*)current + 4);
			}
			while (current != last);
		}
	}

	internal unsafe static NativeString* UninitializedCopyStringsBackward(NativeString* first, NativeString* last, NativeString* destinationEnd)
	{
		// Walks from last down to first, constructing each copy at a fixed distance below
		// destinationEnd. The result is destinationEnd − 4 × count, so 2 elements ending at 0x4008
		// start at 0x4000.
		NativeString* result = (NativeString*)((int)destinationEnd - ((((int)last - (int)first) >> 2) << 2));
		NativeString* current = last;
		if (first != last)
		{
			int distance = (int)destinationEnd - (int)last;
			do
			{
				current = (NativeString*)((byte*)current - 4);
				ConstructCopy((NativeString*)((byte*)current + distance), current);
			}
			while (current != first);
		}
		return result;
	}

	internal unsafe static ContainerProxyAllocator* ContainerProxyAllocatorConstruct(ContainerProxyAllocator* self, StringAllocator* allocator)
	{
		return self;
	}

	internal unsafe static NativeString* UnwrapStringPointer(NativeString** self)
	{
		return (NativeString*)(*(int*)self);
	}

	internal unsafe static edj* ConstructStringTag(edj* self, NativeString** first, NativeString** second)
	{
		return self;
	}

	internal unsafe static c4q GetStringPointerCategory(NativeString** first, NativeString** second)
	{
		// Returns a default value; neither argument is read.
		return default(c4q);
	}
}
