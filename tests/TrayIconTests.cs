/*
 * Checks tray icon notifications recorded by the host. Each icon gets its own id and is attached
 * to a new host window with callback message 33770. The tests read back only the notify calls for
 * that id, copied from the host's list while it is locked.
 */
using System.Linq;
using Xunit;

[Collection("Console")]
public unsafe class TrayIconTests
{
	// a tray icon of its own id attached to a new window, as the start attaches the frame's
	private static TrayIcon* Attached(uint id, out int window)
	{
		window = Win32Host.CreateWindow("test", "", 0u, 0, 0);
		Window* owner = (Window*)Module1.OperatorNew(36u);
		Module1.WindowAttach(owner, window);
		TrayIcon* icon = Module1.NewTrayIcon((TrayIcon*)Module1.OperatorNew(1028u), id);
		Module1.TrayIconSetNotificationWindow(icon, owner, 33770u);
		return icon;
	}

	private static NotifyCall[] Calls(uint id)
	{
		lock (Win32Host.NotifyCalls) return Win32Host.NotifyCalls.Where(call => call.Id == id).ToArray();
	}

	[Fact]
	public void AnIconWithItsTipThenABalloonWithATitleReachTheShell()
	{
		TrayIcon* icon = Attached(71u, out int window);
		Assert.Equal(1, Module1.TrayIconSetIconFromResource(icon, 201u));
		Assert.Equal(1, Module1.TrayIconSetIconFromResource(icon, 203u));
		fixed (char* title = "Wireless", text = "Connected to home")
		{
			Assert.Equal(1, Module1.TrayIconShowBalloonWithTitle(icon, title, text, 5000u));
		}
		NotifyCall[] calls = Calls(71u);
		// Resource 201 produces the first call, with action 0 and flags 7. Resource 203 follows
		// with action 1, and the balloon goes out as another action 1 call with flag 16.
		Assert.Equal(new uint[] { 0, 1, 1 }, calls.Select(call => call.Action));
		Assert.Equal(7u, calls[0].Flags);
		Assert.Equal(window, calls[0].Window);
		Assert.Equal(33770u, calls[0].CallbackMessage);
		Assert.Equal("Wireless radio off", calls[0].Tip);
		Assert.Equal("Wireless connected", calls[1].Tip);
		Assert.Equal(16u, calls[2].Flags);
		Assert.Equal("Connected to home", calls[2].Info);
		Assert.Equal("Wireless", calls[2].Title);
		Assert.Equal(5000u, calls[2].Timeout);
	}

	[Fact]
	public void AnIdWithoutIconSendsNothingOrRemovesTheShownIcon()
	{
		TrayIcon* icon = Attached(72u, out _);
		Assert.Equal(1, Module1.TrayIconSetIconFromResource(icon, 207u));
		// Resource 207 has no icon, so nothing is sent while no icon is shown. Once one is shown,
		// 207 sends action 2.
		Assert.Empty(Calls(72u));
		Module1.TrayIconSetIconFromResource(icon, 201u);
		Module1.TrayIconSetIconFromResource(icon, 207u);
		Assert.Equal(2u, Calls(72u).Last().Action);
	}

	[Fact]
	public void ALongTipIsCutTo127AndAnEmptyTipSendsNoTipFlag()
	{
		TrayIcon* icon = Attached(73u, out _);
		Module1.TrayIconSetIconFromResource(icon, 201u);
		fixed (char* tip = new string('x', 200), empty = "")
		{
			Module1.TrayIconSetTip(icon, tip);
			// A 200-character tip is cut to 127 characters.
			Assert.Equal(127, Calls(73u).Last().Tip.Length);
			Module1.TrayIconSetTip(icon, empty);
		}
		// An empty tip clears flag 4 in the call that follows.
		Assert.Equal(0u, Calls(73u).Last().Flags & 4u);
	}

	[Fact]
	public void TheTaskbarRestartAddsTheIconAgainThroughTheWindowHook()
	{
		TrayIcon* icon = Attached(74u, out int window);
		Module1.TrayIconSetIconFromResource(icon, 202u);
		Win32Host.RestartTaskbar(Module1.TaskbarCreatedMessage);
		NotifyCall last = Calls(74u).Last();
		// The restart sends action 0 again with the tip of resource 202, and the call succeeds.
		Assert.Equal(0u, last.Action);
		Assert.Equal(1, last.Result);
		Assert.Equal("Wireless not connected", last.Tip);
	}
}
