/*
 * Drives the tray frames through Win32Host. Frames are made by id, and their window handle sits at
 * +32. Child objects such as the popup, the open windows and the icon table are reached at fixed
 * offsets. The tests poll adapter state, send callback message 33770 with the frame id, close
 * windows and follow icon changes across a taskbar restart. Console scripts exercise the timer and
 * log windows.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

[Collection("Console")]
public unsafe class FrameTests
{
	/// <summary>
	/// Reads the object pointer at owner + offset, then that object's window handle at its own +32,
	/// and looks the window up in the host.
	/// </summary>
	private static HostWindow Window(void* owner, int offset) => Win32Host.Windows[*(int*)(*(int*)((byte*)owner + offset) + 32)];

	[Fact]
	public void PollingRemembersTheNewStateAndRefreshesThePopupForRadioOrConnection()
	{
		AdapterTrayFrame* frame = Module1.NewTrayFrame(81u);
		// The adapter is a managed object reached through the GCHandle stored at +2280, so the
		// test can set its State directly.
		bcmwlrmt.bar adapter = (bcmwlrmt.bar)GCHandle.FromIntPtr(new System.IntPtr(*(int*)((byte*)frame + 2280))).Target;
		int* popup = (int*)*(int*)((byte*)frame + 2228);
		adapter.State = 4;
		// The polls return 0, then 4, then 3, each being the state that the poll before it saw.
		// State 4 leaves the popup flag at popup[3] clear.
		Assert.Equal(0u, Module1.AdapterTrayFramePoll(frame));
		Assert.Equal(0, popup[3]);
		adapter.State = 3;
		Assert.Equal(4u, Module1.AdapterTrayFramePoll(frame));
		// State 3 is remembered at +2288, and the popup is shown with a text that names it.
		Assert.Equal(3, *(int*)((byte*)frame + 2288));
		Assert.Equal(1, popup[3]);
		Assert.Equal("adapter state 0x3", Win32Host.Window(popup[0]).Text);
		// Polling an unchanged state keeps the popup shown.
		Assert.Equal(3u, Module1.AdapterTrayFramePoll(frame));
		Assert.Equal(1, popup[3]);
	}

	[Fact]
	public void TwoClicksOnTheTrayIconReachTheFrameThroughItsMapAndShowThenHideThePopup()
	{
		TrayFrame* frame = (TrayFrame*)Module1.NewTrayFrame(82u);
		// lParam 0x202 with frame id 82 toggles the popup: the first message shows it and the
		// second hides it.
		Win32Host.Send(*(int*)((byte*)frame + 32), 33770u, 82u, 0x202);
		Assert.Equal(1, Module1.TrayFrameIsPopupVisible(frame));
		Win32Host.Send(*(int*)((byte*)frame + 32), 33770u, 82u, 0x202);
		Assert.Equal(0, Module1.TrayFrameIsPopupVisible(frame));
	}

	[Fact]
	public void ClosingWindowsClosesTheOpenOnesAndAnswersWhetherAnyWas()
	{
		AdapterTrayFrame* frame = Module1.NewTrayFrame(83u);
		Module1.TrayFrameOpenWindow1((TrayFrame*)frame);
		Module1.TrayFrameOpenWindow2((TrayFrame*)frame);
		HostWindow first = Window(frame, 2200), second = Window(frame, 2204);
		Assert.True(first.Visible && second.Visible);
		// The call returns 1 when it closed something and destroys both windows. A second call
		// finds none open and returns 0.
		Assert.Equal(1, Module1.AdapterTrayFrameCloseWindows(frame));
		Assert.True(first.Destroyed && second.Destroyed);
		Assert.Equal(0, Module1.AdapterTrayFrameCloseWindows(frame));
	}

	[Fact]
	public void EachFrameShowsTheIconOfItsStateAndForwardsTheTrayMessage()
	{
		AdapterTrayFrame* frame = Module1.NewTrayFrame(85u);
		// The icon handles sit in a table at +1136, indexed by icon number.
		int* table = (int*)((byte*)frame + 1136);
		Module1.TrayFrameShowIcon((TrayFrame*)frame, 2);
		Assert.Equal(2, Module1.TrayFrameGetIconIndex((TrayFrame*)frame));
		Assert.Equal(table[2], (int)Module1.StateTrayFrameGetCurrentIcon((StateTrayFrame*)frame));
		lock (Win32Host.NotifyCalls) Assert.Equal(table[2], Win32Host.NotifyCalls.Last(call => call.Id == 85u).Icon);
		int before;
		lock (Win32Host.NotifyCalls) before = Win32Host.NotifyCalls.Count;
		// For id 85 the restart sends a call with action 0 and then one with action 1, and none of
		// them fails.
		Win32Host.RestartTaskbar(Module1.TaskbarCreatedMessage);
		NotifyCall[] restart;
		lock (Win32Host.NotifyCalls) restart = Win32Host.NotifyCalls.Skip(before).Where(call => call.Id == 85u).ToArray();
		Assert.DoesNotContain(restart, call => call.Result == 0);
		Assert.Equal(new uint[] { 0u, 1u }, restart.Select(call => call.Action).ToArray());
		*(int*)((byte*)frame + 2168) = 0;
		Assert.Equal(table[0], (int)Module1.ClickTrayFrameGetCurrentIcon((ClickTrayFrame*)frame));
		*(int*)((byte*)frame + 2260) = 0;
		Assert.True(Module1.StateTrayFrameGetCurrentIcon((StateTrayFrame*)frame) == null);
		int window = *(int*)((byte*)frame + 32);
		// Message 0x205 only posts callback 33770 to the window. The popup appears only after the
		// posted message is pumped.
		Win32Host.Send(window, 0x205u, 0u, 0);
		Assert.Contains(Win32Host.Windows[window].Posted, message => message.Message == 33770u);
		Assert.Equal(1, Win32Host.Pump(window));
		Assert.Equal(1, Module1.TrayFrameIsPopupVisible((TrayFrame*)frame));
	}

	[Fact]
	public void TheFrameTimerIsSetAt100MsAndTheTimerWindowKillsItsTimers()
	{
		TrayFrame* frame = (TrayFrame*)Module1.NewTrayFrame(84u);
		Module1.TrayFrameStartTimer(frame);
		// Timer id 3 is set at 100 ms.
		Assert.Equal(100u, Win32Host.Window(*(int*)((byte*)frame + 32)).Timers[3u]);
		string output = StartTests.RunScript("timer start", "timer tick 2", "timer end");
		string[] lines = output.Split('\n').Where(line => line.StartsWith("timers of window")).Select(line => line.Trim()).ToArray();
		// The start sets timer 1 at 1000 ms and timer 2 at 500 ms. After the tick only timer 1
		// remains, and after the end none remain.
		Assert.EndsWith(": [1, 1000], [2, 500]", lines[0]);
		Assert.EndsWith(": [1, 1000]", lines[1]);
		Assert.EndsWith(": none", lines[2]);
	}

	[Fact]
	public void OkClosesTheLogWindowThroughItsMap()
	{
		string output = StartTests.RunScript("caret hi", "timer tick 2 log", "log-close");
		Assert.Contains("log window shown", output);
		// Only the last log-window line counts, because the log is shown first and the close then
		// hides it.
		Assert.Equal("log window hidden", output.Split('\n').Select(line => line.Trim()).Last(line => line.StartsWith("log window")));
	}
}
