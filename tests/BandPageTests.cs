/*
 * Drives the band settings dialog through Win32Host. Each test opens a page and sets its two radio
 * buttons, its combo selection and its limit text. It then sends message 0x111 with wParam 1 to
 * the page's window and reads the band, sideband and byte limit back from the page. The page's
 * window handle is read from offset 32 of the page, and its controls are found as children of that
 * window by id.
 */
using System.Linq;
using Xunit;

[Collection("Console")]
public unsafe class BandPageTests
{
	private static HostWindow Control(BandPage* page, int id) => Win32Host.Child(*(int*)((byte*)page + 32), id);

	private static BandPage* Filled(BandPage* page, int radio, int item, string limit)
	{
		// Exactly one of the two radios ends up checked, and any other radio value leaves both
		// clear.
		Control(page, 4323).Checked = radio == 4323 ? 1 : 0;
		Control(page, 4324).Checked = radio == 4324 ? 1 : 0;
		Control(page, 4325).Selection = item;
		Control(page, 4326).Text = limit;
		return page;
	}

	private static void Ok(BandPage* page) => Win32Host.Send(*(int*)((byte*)page + 32), 0x111u, 1u, 0);

	[Fact]
	public void OkOnAFilledPageAppliesTheBandSettingsAndEndsTheDialog()
	{
		// The limit text is applied in 1048576-byte units: "8" gives 8 × 1048576 = 8388608. A
		// dialog result of 1 shows that the dialog ended.
		BandPage* page = Filled(Module1.OpenBandPage(3), 4323, 1, "8");
		Ok(page);
		Assert.Equal(1, (int)Module1.GetBand(page));
		Assert.Equal(2, (int)Module1.GetSideband(page));
		Assert.Equal(8388608u, Module1.GetByteLimit(page));
		Assert.Equal(1, Win32Host.Window(*(int*)((byte*)page + 32)).Result);
	}

	[Fact]
	public void TheSecondRadioAndTheComboEndsMapToBandAndSideband()
	{
		BandPage* page = Filled(Module1.OpenBandPage(3), 4324, 2, "1");
		Ok(page);
		Assert.Equal(2, (int)Module1.GetBand(page));
		Assert.Equal(3, (int)Module1.GetSideband(page));
		// Combo item 2 gives sideband 3, index 0 maps to sideband 1, and the asserted offsets run
		// one below each sideband, from 0 → -1 up to 3 → 2.
		Assert.Equal((SidebandKind)1, Module1.IndexToSideband(page, 0));
		Assert.Equal(new[] { -1, 0, 1, 2 }, new[] { 0, 1, 2, 3 }.Select(s => Module1.SidebandToOffset(page, (SidebandKind)s)));
	}

	[Theory]
	[InlineData("0")]
	[InlineData("70000")]
	public void ALimitOutOfRangeIsRefusedAndNothingApplied(string limit)
	{
		// 0 and 70000 both fall outside 1..65535, so the band stays 1, the limit stays 1048576 and
		// the dialog result stays 0.
		BandPage* page = Filled(Module1.OpenBandPage(3), 4324, 2, limit);
		Ok(page);
		Assert.Equal(1, (int)Module1.GetBand(page));
		Assert.Equal(1048576u, Module1.GetByteLimit(page));
		Assert.Equal(0, Win32Host.Window(*(int*)((byte*)page + 32)).Result);
		lock (Win32Host.MessageBoxes) Assert.Contains("Please enter an integer between 1 and 65535.", Win32Host.MessageBoxes);
	}
}
