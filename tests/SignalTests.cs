using Xunit;

public unsafe class SignalTests
{
	[Fact]
	public void ChannelSpecsOfA20And40MHzChannel()
	{
		daz* view = (daz*)Module1.CreateSignalView();
		Assert.Equal(0x1B24, Module1.BuildChannelSpec(view, 36, 0, 0));
		Assert.Equal(0x2E04, Module1.BuildChannelSpec(view, 6, 1, 0));
		Assert.Equal(0x1D26, Module1.BuildChannelSpec(view, 36, 1, 1));
	}

	[Fact]
	public void ChannelsOutOfRangeAreRefused()
	{
		daz* view = (daz*)Module1.CreateSignalView();
		Assert.Equal(0, Module1.BuildChannelSpec(view, 300, 0, 0));
		Assert.Equal(0, Module1.BuildChannelSpec(view, 3, 1, 0));
		Assert.Equal(0, Module1.BuildChannelSpec(view, 222, 1, 1));
	}

	[Fact]
	public void StoredSettingsReplaceTheDefaultsAndTheLevelWraps()
	{
		daz* view = (daz*)Module1.CreateSignalView();
		Assert.Equal(-100, Module1.NextSignalLevel(view));
		cfj* settings = (cfj*)Module1.e(20u);
		int[] stored = { 2, -90, -50, 15, 0 };
		for (int i = 0; i < 5; i++) ((int*)settings)[i] = stored[i];
		Module1.LoadSignalSettings(view, settings);
		Assert.Equal(2, *(int*)((byte*)view + 104));
		Assert.Equal(0, *(int*)((byte*)view + 120));
		Assert.Equal(-90, Module1.NextSignalLevel(view));
		Assert.Equal(-75, Module1.NextSignalLevel(view));
	}

	[Fact]
	public void SignalInfoWithoutAnAdapterReportsFullQuality()
	{
		daz* view = (daz*)Module1.CreateSignalView();
		*(int*)((byte*)view + 148) = 40;
		int noise, quality, first, second;
		Assert.Equal(0, Module1.GetSignalInfo(view, &noise, &quality, &first, &second));
		Assert.Equal(15, quality);
		a24* adapter = (a24*)Module1.e(16u);
		*(int*)((byte*)view + 128) = (int)adapter;
		Assert.Equal(1, Module1.GetSignalInfo(view, &noise, &quality, &first, &second));
		Assert.Equal(10, quality);
	}
}
