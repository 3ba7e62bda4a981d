using System;
using System.Linq;

// wltray's window, menu and drawing helpers at the start: a dialog's boxes, the tray menu, drawing into a DC.
internal unsafe partial class Module1
{
	static partial void RegisterWindowCommands()
	{
		AddCommand("check-all", "check-all STATE  - SetCheckOnAllBoxes on a dialog of two check boxes, a radio and a push button; shows each button", 1, words =>
		{
			// The dialog is made on first use and reused, so checks from earlier commands remain.
			Window* dialog = windowsDialog != null ? windowsDialog : windowsDialog = WindowsDialog();
			SetCheckOnAllBoxes(dialog, uint.Parse(words[1]));
			foreach (int child in Win32Host.Window(*(int*)((byte*)dialog + 32)).Children)
			{
				HostWindow button = Win32Host.Window(child);
				// Style & 15 is the button type: 3 is an auto check box, 2 a check box, 9 an auto
				// radio and 0 a push button.
				Console.WriteLine(button.Id + " " + button.Text + " (style " + (button.Style & 15u) + "): check " + button.Checked);
			}
		});
		AddCommand("menu-change", "menu-change ID TEXT  - checks and renames an item of the tray menu (32771..32773), then lists its items", 2, words =>
		{
			Menu* menu = windowsTrayMenu != null ? windowsTrayMenu : windowsTrayMenu = WindowsTrayMenu();
			if (WindowsMenuChange(menu, uint.Parse(words[1]), string.Join(" ", words.Skip(2))) == 0)
			{
				Console.WriteLine("the tray menu has no item " + words[1]);
			}
			Console.WriteLine("tray menu, " + MenuGetItemCount(menu) + " items:");
			foreach (HostMenuItem item in Win32Host.Menu(*(int*)((byte*)menu + 4)).Items)
			{
				Console.WriteLine("  " + item.Id + " " + item.Text + ((item.State & 8u) != 0u ? " (checked)" : ""));
			}
		});
		AddCommand("draw", "draw FILE  - draws a rectangle (10,10)-(50,40) and a polygon (60,10) (90,40) (60,40) on a 100x50 DC, writes it as PPM", 1, words =>
		{
			DeviceContext* dc = WindowsDrawing();
			Win32Host.SaveImage(*(int*)((byte*)dc + 4), words[1]);
			Win32Host.DeleteDC(*(int*)((byte*)dc + 4));
			OperatorDelete(dc);
			Console.WriteLine("red pen, blue brush: rectangle (10,10)-(50,40), polygon (60,10) (90,40) (60,40); 100x50 image written to " + words[1]);
		});
	}

	// The start's dialog and tray menu, made at their first command.
	private static Window* windowsDialog;
	private static Menu* windowsTrayMenu;

	// A dialog (a CWnd over a host window) with two check boxes, a radio button and a push button, ids 1001..1004.
	internal static Window* WindowsDialog()
	{
		// 0x90000000 is WS_POPUP with WS_VISIBLE.
		int dialog = Win32Host.CreateWindow("#32770", "Options", 0x90000000u, 0, 0);
		string[] texts = { "Check box", "Check box", "Radio", "Push" };
		uint[] styles = { 3u, 2u, 9u, 0u };
		for (int i = 0; i < 4; i++)
		{
			Win32Host.CreateWindow("Button", texts[i], 0x50000000u | styles[i], dialog, 1001 + i);
		}
		Window* window = (Window*)OperatorNew(84u);
		WindowAttach(window, dialog);
		return window;
	}

	// The tray menu: a CMenu over a new menu with wltray's three tray items.
	internal static Menu* WindowsTrayMenu()
	{
		Menu* menu = (Menu*)OperatorNew(8u);
		MenuAttach(menu, (void*)Win32Host.CreateMenu());
		string[] texts = { "Open Wireless Utility", "Turn Radio Off", "Exit" };
		for (int i = 0; i < 3; i++)
		{
			fixed (char* text = texts[i]) MenuAppendItem(menu, 0u, (uint)(32771 + i), text);
		}
		return menu;
	}

	// Renames an item (DeleteMenu, InsertMenu at its place) and checks it; 0 when the menu has no such item.
	internal static int WindowsMenuChange(Menu* menu, uint id, string text)
	{
		// The index is taken before removal so the new item goes back at the same place.
		int at = Win32Host.MenuIndex(Win32Host.Menu(*(int*)((byte*)menu + 4)), id);
		if (at < 0) return 0;
		MenuRemoveItem(menu, id, 0u);
		// 0x400 is MF_BYPOSITION. The check that follows is by command, with 8 being MF_CHECKED.
		fixed (char* chars = text) MenuInsertItem(menu, (uint)at, 0x400u, id, chars);
		MenuCheckItem(menu, id, 8u);
		return 1;
	}

	// A 100x50 DC with a red pen and a blue brush selected, a rectangle and a triangle drawn on it; pen and brush deleted after.
	internal static DeviceContext* WindowsDrawing()
	{
		DeviceContext* dc = (DeviceContext*)OperatorNew(12u);
		// The output slot (+4) and the attribute slot (+8) both get this one handle.
		int hdc = Win32Host.CreateDC(100, 50);
		*(int*)((byte*)dc + 4) = *(int*)((byte*)dc + 8) = hdc;
		Pen* pen = (Pen*)OperatorNew(8u);
		Brush* brush = (Brush*)OperatorNew(8u);
		// A COLORREF is 0x00BBGGRR, so 0x0000FF is red and 0xFF0000 is blue.
		PenCreate(pen, 0, 1, 0x0000FFu);
		BrushCreateSolid(brush, 0xFF0000u);
		Win32Host.SelectObject(hdc, *(int*)((byte*)pen + 4));
		Win32Host.SelectObject(hdc, *(int*)((byte*)brush + 4));
		DeviceContextRectangle(dc, 10, 10, 50, 40);
		int* points = stackalloc int[] { 60, 10, 90, 40, 60, 40 };
		DeviceContextPolygon(dc, (PointStruct*)points, 3);
		// The GDI handles are deleted while the objects can still be read; their memory is freed
		// afterwards.
		GdiObjectDelete((GdiObject*)pen);
		GdiObjectDelete((GdiObject*)brush);
		OperatorDelete(pen);
		OperatorDelete(brush);
		return dc;
	}
}
