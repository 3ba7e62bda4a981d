/*
 * Checks the signal view's channel specs, its signal colour bands and its level cycling. A channel
 * spec comes out as 0 for a refused channel, such as 300, or channel 3 in the 40 MHz form. Loading
 * stored settings sets the current level that the next-level calls step on from.
 */
using Xunit;

public unsafe class SignalTests
{
	[Fact]
	public void ChannelSpecsOfA20And40MHzChannelAndTheRefusals()
	{
		SignalView* view = (SignalView*)Module1.CreateSignalView();
		Assert.Equal(0x1B24, Module1.BuildChannelSpec(view, 36, 0, 0));
		Assert.Equal(0x2E04, Module1.BuildChannelSpec(view, 6, 1, 0));
		Assert.Equal(0, Module1.BuildChannelSpec(view, 300, 0, 0));
		Assert.Equal(0, Module1.BuildChannelSpec(view, 3, 1, 0));
	}

	[Fact]
	public void EachSignalBandHasItsColour()
	{
		Assert.Equal(0x62FFFFu, Module1.SignalToColor(-50));
		Assert.Equal(0x7070FFu, Module1.SignalToColor(100));
		Assert.Equal(0x20FF20u, Module1.SignalToColor(-120));
	}

	[Fact]
	public void WithStoredSettingsTheLevelCyclesBackToTheLowEnd()
	{
		SignalView* view = (SignalView*)Module1.CreateSignalView();
		SignalSettings* settings = (SignalSettings*)Module1.OperatorNew(20u);
		int[] stored = { 1, -90, -60, 10, 0 };
		for (int i = 0; i < 5; i++) ((int*)settings)[i] = stored[i];
		Module1.LoadSignalSettings(view, settings);
		// Of the five stored ints, the view takes -60 as its current level.
		Assert.Equal(-60, *(int*)((byte*)view + 124));
		// From -60, the top of the -90..-60 range, the next level wraps to -90 and then climbs by
		// 10.
		Assert.Equal(new[] { -90, -80, -70, -60 }, new[] { Module1.NextSignalLevel(view), Module1.NextSignalLevel(view), Module1.NextSignalLevel(view), Module1.NextSignalLevel(view) });
	}
}
