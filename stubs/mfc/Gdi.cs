// Small working replacement of MFC's CGdiObject (GdiObject), CDC (DeviceContext: m_hDC +4, m_hAttribDC +8),
// CMenu (`Menu`, m_hMenu +4) and their handle map, and the resource look-ups (AfxFindResourceHandle, AfxLoadString), over the
// Windows stand-in (Win32Host).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
	// The GDI object and menu handle map: handle -> CGdiObject* / CMenu* (permanent or temporary).
	internal static readonly Dictionary<int, int> GdiMap = new Dictionary<int, int>();

	// CGdiObject::Attach, CMenu::Attach: the object (handle at +4) takes the handle and the map knows it.
	private static int HandleAttach(void* self, void* handle)
	{
		if (handle == null) return 0;
		*(int*)((byte*)self + 4) = (int)handle;
		lock (GdiMap) GdiMap[(int)handle] = (int)self;
		return 1;
	}

	// FromHandle: the object of a handle, a temporary one (8 bytes) when it has none.
	private static void* HandleFind(int handle)
	{
		if (handle == 0) return null;
		lock (GdiMap)
		{
			// A temporary object made here stays in the map for good. MFC frees temporary objects
			// in its idle processing.
			if (!GdiMap.TryGetValue(handle, out int found))
			{
				found = (int)OperatorNew(8u);
				*(int*)(found + 4) = handle;
				GdiMap[handle] = found;
			}
			return (void*)found;
		}
	}

	internal static int GdiObjectAttach(GdiObject* self, void* handle) => HandleAttach(self, handle);

	internal static int MenuAttach(Menu* self, void* menu) => HandleAttach(self, menu);

	// CGdiObject::FromHandle, CMenu::FromHandle
	internal static GdiObject* GdiObjectFromHandle(void* handle) => (GdiObject*)HandleFind((int)handle);

	internal static GdiObject* GdiObjectFromHandle(int handle) => GdiObjectFromHandle((void*)handle);

	internal static Menu* MenuFromHandle(void* menu) => (Menu*)HandleFind((int)menu);

	// GetWindowMenu: CMenu::FromHandle(GetMenu), typed there as DeviceContext (a handle at +4 like CDC)
	internal static DeviceContext* GetWindowMenu(void* menu) => (DeviceContext*)MenuFromHandle(menu);

	// AfxFindResourceHandle(id, type): the module that holds wltray's resources (its module state stands for it).
	internal static void* AfxFindResourceHandle(int id, int type) => AfxGetModuleState();

	// AfxLoadString
	internal unsafe static int AfxLoadString(uint id, char* buffer, uint size)
	{
		string text;
		if (!Win32Host.Strings.TryGetValue(id, out text) || size == 0)
		{
			if (size != 0) *buffer = '\0';
			return 0;
		}
		int length = Math.Min(text.Length, (int)size - 1);
		for (int i = 0; i < length; i++) buffer[i] = text[i];
		buffer[length] = '\0';
		return length;
	}

	// CGdiObject::DeleteObject: detaches the handle and deletes it.
	internal static int GdiObjectDelete(GdiObject* self)
	{
		int handle = *(int*)((byte*)self + 4);
		if (handle == 0) return 0;
		*(int*)((byte*)self + 4) = 0;
		lock (GdiMap) GdiMap.Remove(handle);
		return Win32Host.DeleteObject(handle);
	}

	// CDC::SetBkMode: answers the previous mode.
	internal static int SetBkMode(DeviceContext* self, int mode)
	{
		HostDC dc = Win32Host.DC(*(int*)((byte*)self + 4));
		int previous = dc.BkMode;
		dc.BkMode = mode;
		return previous;
	}

	// CDC::FillSolidRect: the background colour set, then the rect (left, top, right, bottom) filled opaque with it.
	internal static void FillSolidRect(DeviceContext* self, Rect* rect, uint color)
	{
		int hdc = *(int*)((byte*)self + 4);
		Win32Host.DC(hdc).BackColor = color & 0xFFFFFFu;
		Win32Host.Fill(hdc, ((int*)rect)[0], ((int*)rect)[1], ((int*)rect)[2], ((int*)rect)[3], color);
	}

	internal static void FillSolidRect(DeviceContext* self, int x, int y, int width, int height, uint color)
	{
		int* rect = stackalloc int[4];
		rect[0] = x;
		rect[1] = y;
		rect[2] = x + width;
		rect[3] = y + height;
		FillSolidRect(self, (Rect*)rect, color);
	}
}
