/*
 * Checks window helpers against dialogs, menus and drawings made by the module on the host. It
 * checks every box in a dialog, renames and checks a tray menu item by command id, and samples the
 * pixels of drawn shapes.
 */
using System.Linq;
using Xunit;

public unsafe class WindowHelpersTests
{
	[Fact]
	public void SetCheckOnAllBoxesChecksTheCheckBoxesAndLeavesTheOthers()
	{
		Window* dialog = Module1.WindowsDialog();
		Module1.SetCheckOnAllBoxes(dialog, 1u);
		int[] checks = Win32Host.Window(*(int*)((byte*)dialog + 32)).Children.Select(child => Win32Host.Window(child).Checked).ToArray();
		// Only the first two children are check boxes, so only those two change.
		Assert.Equal(new[] { 1, 1, 0, 0 }, checks);
	}

	[Fact]
	public void TrayMenuItemCheckedAndRenamedReadsBack()
	{
		Menu* menu = Module1.WindowsTrayMenu();
		Assert.Equal(1, Module1.WindowsMenuChange(menu, 32772u, "Turn Radio On"));
		// Command 32772 is the second menu item, at index 1.
		HostMenuItem item = Win32Host.Menu(*(int*)((byte*)menu + 4)).Items[1];
		Assert.Equal("Turn Radio On", item.Text);
		Assert.Equal(8u, Module1.MenuCheckItem(menu, 32772u, 8u));
		Assert.Equal(3u, Module1.MenuGetItemCount(menu));
	}

	[Fact]
	public void RectangleAndPolygonAreDrawnAtTheirCoordinates()
	{
		int dc = *(int*)((byte*)Module1.WindowsDrawing() + 4);
		// The rectangle's corner pixels (10,10) and (49,39) take the outline value, and (30,25)
		// inside takes the fill value. (9,9) just outside keeps the background, and the polygon
		// shows the same pattern at (60,25), (65,35) and (85,15).
		Assert.Equal(0x0000FFu, Win32Host.Pixel(dc, 10, 10));
		Assert.Equal(0x0000FFu, Win32Host.Pixel(dc, 49, 39));
		Assert.Equal(0xFF0000u, Win32Host.Pixel(dc, 30, 25));
		Assert.Equal(0xFFFFFFu, Win32Host.Pixel(dc, 9, 9));
		Assert.Equal(0x0000FFu, Win32Host.Pixel(dc, 60, 25));
		Assert.Equal(0xFF0000u, Win32Host.Pixel(dc, 65, 35));
		Assert.Equal(0xFFFFFFu, Win32Host.Pixel(dc, 85, 15));
	}
}
