/*
 * Drives dialog pages opened by Module1.PageOpen by setting child control text and sending
 * messages to the host window, then checks stored strings, dialog results, message boxes,
 * visibility and timers. The Window helper reads the page's window handle from the int at page
 * offset 32.
 */
using Xunit;

[Collection("Console")]
public unsafe class WizardTests
{
	private static HostWindow Window(int page) => Win32Host.Window(*(int*)(page + 32));

	[Fact]
	public void OkStoresTheTypedCredentialsInThePage()
	{
		int page = Module1.PageOpen("credentials", 0);
		Win32Host.Child(Window(page).Handle, 4208).Text = "user";
		Win32Host.Child(Window(page).Handle, 4209).Text = "secret";
		Win32Host.Send(Window(page).Handle, 0x111u, 1u, 0);
		// The page keeps the two typed values as SimpleString pointers at offsets 124 and 128,
		// matching controls 4208 and 4209.
		Assert.Equal("user", new string(Module1.StringText((SimpleString*)(page + 124))));
		Assert.Equal("secret", new string(Module1.StringText((SimpleString*)(page + 128))));
		Assert.Equal(1, Window(page).Result);
	}

	[Fact]
	public void LimitedTextPastTwoHundredFiftyFiveCharactersIsRefused()
	{
		int page = Module1.PageOpen("limited", 0);
		Win32Host.Child(Window(page).Handle, 4200).Text = new string('x', 256);
		Win32Host.Send(Window(page).Handle, 0x111u, 1u, 0);
		Assert.Equal(0, Window(page).Result);
		lock (Win32Host.MessageBoxes) Assert.Contains(Win32Host.MessageBoxes, text => text.Contains("no more than 255 characters"));
		// The same page then accepts exactly 255 characters, so the limit is inclusive.
		Win32Host.Child(Window(page).Handle, 4200).Text = new string('x', 255);
		Win32Host.Send(Window(page).Handle, 0x111u, 1u, 0);
		Assert.Equal(255, Module1.StringLength((SimpleString*)(page + 124)));
		Assert.Equal(1, Window(page).Result);
	}

	[Fact]
	public void ModeOneHidesAndClosesThePage()
	{
		int page = Module1.PageOpen("mode", 1);
		int window = Window(page).Handle;
		Win32Host.Send(window, Module1.ModeChangedMessage, 0u, 1);
		Assert.False(Win32Host.Window(window).Visible);
		Win32Host.Pump(window);
		Assert.True(Win32Host.Window(window) == null || Win32Host.Window(window).Destroyed);
	}

	[Fact]
	public void ModeZeroWaitsAndTheTickRefreshes()
	{
		int page = Module1.PageOpen("mode", 0);
		HostWindow window = Window(page);
		Win32Host.Send(window.Handle, Module1.ModeChangedMessage, 0u, 0);
		Assert.Equal(100u, window.Timers[1u]);
		window.Invalidated = false;
		// Tick for timer 1 removes that timer and invalidates the window.
		Win32Host.Send(window.Handle, 0x113u, 1u, 0);
		Assert.Empty(window.Timers);
		Assert.True(window.Invalidated);
	}
}
