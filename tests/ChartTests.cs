/*
 * Exercises the chart code on memory taken from the module's allocator. A series is built and
 * given points with a count limit, and each point is read back through its double at +8. A chart
 * control is laid out as an int array whose fields the tests fill by index before asking for its
 * ranges and scales. The gradient and panel tests paint into a host device context or lay out a
 * panel, then check pixels or coordinates.
 */
using Xunit;

public unsafe class ChartTests
{
	private static RecordedSeries* Series()
	{
		return Module1.SeriesConstruct((RecordedSeries*)Module1.OperatorNew(104u), 0);
	}

	private static void Add(RecordedSeries* series, double value, int limit)
	{
		// The point is freed right after it is added, so the later reads rely on the series
		// keeping its own copy.
		ChartSeries.a* point = Module1.ChartPointConstruct((ChartSeries.a*)Module1.OperatorNew(32u));
		*(double*)((byte*)point + 8) = value;
		Module1.RecordedSeriesAddPoint(series, point, 0, limit);
		Module1.ChartPointDeletingDestruct(point, 1u);
	}

	private static double Value(RecordedSeries* series, int index)
	{
		return *(double*)((byte*)Module1.SeriesPoint((ChartSeries*)series, index) + 8);
	}

	[Fact]
	public void PointsAddedSetTheRangesAndScales()
	{
		RecordedSeries* series = Series();
		Add(series, 5, 2);
		Add(series, 12, 2);
		// With limit 2, adding 7 drops the oldest point, 5, which leaves 12 and 7.
		Add(series, 7, 2);
		Assert.Equal(2, Module1.ChartSeriesGetCount((ChartSeries*)series));
		Assert.Equal(12.0, Value(series, 0));
		Assert.Equal(7.0, Value(series, 1));
		Assert.Equal(12.0, Module1.ChartSeriesGetMaximum((ChartSeries*)series));
		int* control = (int*)Module1.OperatorNew(396u);
		control[21] = (int)series;
		control[23] = 4; // pixels a column, a row
		control[24] = 2;
		control[54] = 6; // x and y follow the series
		control[37] = 100; // plot area 0,0-100,40
		control[38] = 40;
		control[95] = 1;
		control[97] = 1;
		// The range update copies the point count 2 into [25] and the maximum 12 into [26].
		Module1.SignalChartUpdateRanges((SignalChart*)control);
		Assert.Equal(2, control[25]);
		Assert.Equal(12, control[26]);
		double scaleX, scaleY;
		Module1.SignalChartGetScale((SignalChart*)control, &scaleX, &scaleY);
		// The expected scales are range over area: 2 points / 100 pixels = 0.02 across, and 12 /
		// 40 = 0.3 up.
		Assert.Equal(0.02, scaleX, 9);
		Assert.Equal(0.3, scaleY, 9);
	}

	[Fact]
	public void TheLimitDropsTheOldestPointsAndTheMaximumFollowsTheKeptOnes()
	{
		RecordedSeries* series = Series();
		for (int value = 4; value >= 1; value--)
		{
			// Limit 0 keeps every point, so all four stay.
			Add(series, value, 0);
		}
		Assert.Equal(4, Module1.ChartSeriesGetCount((ChartSeries*)series));
		// Adding with limit 2 trims the series to the newest two points, 1 and 0, and the maximum
		// falls from 4 to 1.
		Add(series, 0, 2);
		Assert.Equal(2, Module1.ChartSeriesGetCount((ChartSeries*)series));
		Assert.Equal(1.0, Value(series, 0));
		Assert.Equal(1.0, Module1.ChartSeriesGetMaximum((ChartSeries*)series));
	}

	[Fact]
	public void TheGradientRowsRunFromTheColourTowards86PercentWithTheLighterHalf()
	{
		// Each byte moves halfway towards the second colour: 0 + (255 − 0) × 50 / 100 = 127 =
		// 0x7F, while 0xFF stays 0xFF.
		Assert.Equal(0x7F7FFFu, Module1.ColorBlend(0x0000FFu, 0xFFFFFFu, 50u));
		int hdc = Win32Host.CreateDC(12, 10);
		DeviceContext* graphics = (DeviceContext*)Module1.OperatorNew(8u);
		*(int*)((byte*)graphics + 4) = hdc;
		Module1.ChartPanelPaintGradient((ChartPanel*)Module1.OperatorNew(436u), graphics, 0, 0, 12, 10, 0xC08040u, 1);
		// Row 0 is 86 percent of each channel: 192 × 86 / 100 → 165 = 0xA5, 128 → 110 = 0x6E, and
		// 64 → 55 = 0x37.
		Assert.Equal(0xA56E37u, Win32Host.Pixel(hdc, 1, 0));
		Assert.Equal(0xB2773Bu, Win32Host.Pixel(hdc, 1, 5));
		Assert.Equal(0xCDA074u, Win32Host.Pixel(hdc, 10, 8));
		// The sampled pixels in column 0 and row 9 keep the colour itself.
		Assert.Equal(0xC08040u, Win32Host.Pixel(hdc, 0, 4));
		Assert.Equal(0xC08040u, Win32Host.Pixel(hdc, 5, 9));
	}

	[Fact]
	public void ThePanelsGradientStripLiesUnderThePlotArea()
	{
		ChartPanel* panel = Module1.StartChartPanel();
		Module1.ChartPanelRecalcLayout(panel);
		int* strip = stackalloc int[4];
		Module1.ChartPanelGetGradientStrip(panel, (aka*)strip);
		int plotBottom = ((int*)panel)[38];
		// The strip starts 14 pixels under the plot bottom and is 20 pixels tall.
		Assert.Equal(plotBottom + 14, strip[1]);
		Assert.Equal(plotBottom + 34, strip[3]); // x axis ticks and labels: 6 + 12 + 2
	}

	[Fact]
	public void AZeroWidthAreaScalesByTheStep()
	{
		int* control = (int*)Module1.OperatorNew(396u);
		control[23] = 4; // pixels a column
		control[54] = 2; // x scaled to the area
		control[25] = 10;
		control[35] = control[37] = 20; // plot area 20-20
		double scaleX, scaleY;
		Module1.SignalChartGetScale((SignalChart*)control, &scaleX, &scaleY);
		// The width is 20 − 20 = 0, so there is nothing to divide by and the scale is one over the
		// 4 pixels a column, 0.25.
		Assert.Equal(0.25, scaleX);
	}
}
