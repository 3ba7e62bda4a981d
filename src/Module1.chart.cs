using System;

// wltray's signal chart: the chart control SignalChart, its panel ChartPanel, its axis style AxisStyle, the series ChartSeries/RecordedSeries with their
// points ChartSeries.a and archive snapshots SeriesSnapshot. Offsets as Module1.chartDrawing.cs reads them:
// SignalChart (396): +32 hwnd, +84 series RecordedSeries*, +88 its index, +92/+96 pixels a column/row, +100/+104 range x/y, +108/+112 columns/rows in view,
//   +116/+120 origin x/y, +124 client rect, +140 plot area, +172 title height, +176 title (CString), +180 title at the top,
//   +188 caption (CString), +208 caption height, +212 colour, +216 mode (SignalChart.a: 2 x follows the series, 4 y follows it), +220 grid on,
//   +224 axis style AxisStyle, +372/+376 minimum x/y, +380/+388 maximum x/y follows the series, +384/+392 maximum x/y.
// AxisStyle (84): +0/+4 grid step x/y, +16/+20 x axis on/flags, +24/+28 y axis on/flags (AxisStyle.a: 1 ticks, 2 labels), +32/+36 origin x/y,
//   +56 colour, +64 label height, +68 pen (CPen), +76 gap, +80 colour.
// ChartPanel (436, a SignalChart): +412..+424 margins, +428 gradient on, +432 gradient kind (ChartPanel.a: 1 rows, 0 columns).
// ChartSeries (40): +8 CObArray of ChartSeries.a* (+12 data, +16 count), +32 maximum. RecordedSeries (104, a ChartSeries): +72 archiving, +76 snapshot pending,
//   +84 CObArray of SeriesSnapshot*. ChartSeries.a (32): +0 CString, +8 value. SeriesSnapshot (80): +8 the ChartSeries copy, +48 its time (Timestamp).
internal partial class Module1
{
	// the colour at percent of its strength (towards black)
	internal static uint ColorDarken(uint color, uint percent)
	{
		// Percent is the share of the colour kept against black: 100 leaves it as it is, 0 gives
		// black. Example: 0xE0A060 at 50 gives 0x705030, with each byte halved.
		return ColorBlend(color, 0u, percent);
	}

	// the axis pen: solid, one pixel
	internal unsafe static void AxisStyleSetPenColor(AxisStyle* style, uint color)
	{
		AxisStyleSetPen(style, 0, 1, color);
	}

	/// <summary>
	/// Reads slot index of the pointer array at +12. There is no bounds check, so index must lie in
	/// 0..count-1.
	/// </summary>
	internal unsafe static ChartSeries.a* SeriesPoint(ChartSeries* series, int index)
	{
		return (ChartSeries.a*)*(int*)(*(int*)((nint)series + 12L) + index * 4);
	}

	// ChartSeries's constructor: an empty array, no maximum
	internal unsafe static ChartSeries* SeriesConstruct(ChartSeries* series)
	{
		*(int*)((nint)series + 12L) = 0;
		*(int*)((nint)series + 16L) = 0;
		*(int*)((nint)series + 20L) = 0;
		*(int*)((nint)series + 24L) = 0;
		*(double*)((nint)series + 32L) = 0.0;
		return series;
	}

	// RecordedSeries's constructor: a series that keeps snapshots when archiving is on
	internal unsafe static RecordedSeries* SeriesConstruct(RecordedSeries* chart, int archiving)
	{
		// The base part is built first, so the point array is empty before the snapshot fields are
		// set. The pending flag starts clear. The words zeroed at +88..+100 lie in the snapshot
		// array at +84, so its count reads 0.
		SeriesConstruct((ChartSeries*)chart);
		*(int*)((nint)chart + 72L) = archiving;
		*(int*)((nint)chart + 76L) = 0;
		*(int*)((nint)chart + 88L) = 0;
		*(int*)((nint)chart + 92L) = 0;
		*(int*)((nint)chart + 96L) = 0;
		*(int*)((nint)chart + 100L) = 0;
		return chart;
	}

	// deletes every point
	internal unsafe static void ChartSeriesClear(ChartSeries* series)
	{
		// Points are deleted from the last slot down while the array still holds them. Emptying
		// the array afterwards only drops the pointers and does not free them.
		for (var index = ChartSeriesGetCount(series) - 1; index >= 0; index--)
		{
			ChartPointDeletingDestruct(SeriesPoint(series, index), 1u);
		}
		ObArrayRemoveAll((a*)((nint)series + 8L));
		*(double*)((nint)series + 32L) = 0.0;
	}

	// keeps the newest points, deleting the older ones; the maximum is that of the points kept
	internal unsafe static void ChartSeriesKeepNewest(ChartSeries* series, int keep)
	{
		// Example: with 5 points and keep 2, drop is 3. Slots 0..2 are deleted, slots 3 and 4 move
		// to 0 and 1, and the size becomes 2.
		var drop = ChartSeriesGetCount(series) - keep;
		if (drop <= 0)
		{
			return;
		}
		for (var index = 0; index < drop; index++)
		{
			ChartPointDeletingDestruct(SeriesPoint(series, index), 1u);
		}
		var data = *(int*)((nint)series + 12L);
		// Copying upward is safe because each source slot lies drop places above its target.
		for (var index = 0; index < keep; index++)
		{
			*(int*)(data + index * 4) = *(int*)(data + (index + drop) * 4);
		}
		ArraySetSize((a*)((nint)series + 8L), keep, -1);
		// The first kept value seeds the maximum, so a maximum taken from a deleted point never
		// survives.
		for (var index = 0; index < keep; index++)
		{
			var value = *(double*)((nint)SeriesPoint(series, index) + 8L);
			if (index == 0 || *(double*)((nint)series + 32L) < value)
			{
				*(double*)((nint)series + 32L) = value;
			}
		}
	}

	// drops the oldest points past the limit (0: no limit)
	internal unsafe static void ChartSeriesApplyLimit(ChartSeries* series, int limit)
	{
		// A limit of zero or below keeps every point.
		if (limit > 0)
		{
			ChartSeriesKeepNewest(series, limit);
		}
	}

	// SeriesSnapshot's constructor: an empty series stamped with the time
	internal unsafe static SeriesSnapshot* SeriesSnapshotConstruct(SeriesSnapshot* entry)
	{
		SeriesConstruct((ChartSeries*)((nint)entry + 8L));
		TimestampConstructNow((Timestamp*)((nint)entry + 48L));
		return entry;
	}

	// the snapshot takes a copy of every point of the series
	internal unsafe static void SeriesSnapshotCopyPoints(SeriesSnapshot* entry, ChartSeries* series)
	{
		// Limit 0 keeps every copy. Each point is copied into a new allocation, so the snapshot
		// owns its points and keeps its own maximum.
		for (var index = 0; index < ChartSeriesGetCount(series); index++)
		{
			ChartSeriesAddPoint((ChartSeries*)((nint)entry + 8L), SeriesPoint(series, index), 0, 0);
		}
	}

	// columns and rows of the area
	internal unsafe static void SignalChartCountColumnsAndRows(SignalChart* control, aka* area)
	{
		*(int*)((nint)control + 108L) = (*(int*)((nint)area + 8L) - *(int*)area) / *(int*)((nint)control + 92L);
		*(int*)((nint)control + 112L) = (*(int*)((nint)area + 12L) - *(int*)((nint)area + 4L)) / *(int*)((nint)control + 96L);
	}

	// the scroll bar (0 horizontal, 1 vertical): enabled when the extent passes the plot area
	internal unsafe static void SignalChartUpdateScrollBar(SignalChart* control, int bar, int redraw)
	{
		// The extent is never below the plot area's size, so extent here is the overflow past it
		// and is positive only when the content needs scrolling. Bar 0 is SB_HORZ and 1 is
		// SB_VERT. 0 enables both arrows, and 3 (ESB_DISABLE_BOTH) disables them.
		int width, height;
		SignalChartGetExtent(control, &width, &height);
		var area = (aka*)((nint)control + 140L);
		var extent = bar == 0 ? width - (*(int*)((nint)area + 8L) - *(int*)area) : height - (*(int*)((nint)area + 12L) - *(int*)((nint)area + 4L));
		var window = *(int*)((nint)control + 32L);
		EnableScrollBarNative(window, (uint)bar, extent > 0 ? 0u : 3u);
		if (redraw != 0)
		{
			// A null rect repaints the whole client area, with erasing.
			InvalidateRectNative(window, 0, 1);
		}
	}

	// layout: the plot area inside the client rect, less the title, the caption, the axes and the gap
	internal unsafe static void SignalChartRecalcLayout(SignalChart* control)
	{
		var client = (int*)((nint)control + 124L);
		var area = (int*)((nint)control + 140L);
		var style = (AxisStyle*)((nint)control + 224L);
		// +300 is the axis style's gap (+76), the same value AxisStyleGetYAxisRect subtracts.
		var gap = *(int*)((nint)control + 300L);
		GetClientRectNative(*(int*)((nint)control + 32L), (Rect*)client);
		var top = client[1];
		var bottom = client[3];
		// With a title, the plot area starts under it when it sits at the top, and ends above it
		// otherwise.
		if (!StringIsEmpty((SimpleString*)((nint)control + 176L)))
		{
			var title = stackalloc int[4];
			SignalChartGetTitleRect(control, (aka*)title);
			if (*(int*)((nint)control + 180L) != 0)
			{
				top = title[3];
			}
			else
			{
				bottom = title[1];
			}
		}
		// Example with the constructor's values, a 240 x 140 client and no title or caption: the y
		// axis is 6 wide (ticks only) and the gap is 4. The x axis takes 20 at the bottom, so the
		// area is 10,3 - 236,120.
		area[0] = client[0] + AxisStyleGetYAxisWidth(style) + gap;
		// The area top leaves half the gap plus one, plus the caption's height and 4 more when a
		// caption is set. SignalChartGetCaptionRect places the caption in this band.
		area[1] = top + (gap >> 1) + 1 + (StringIsEmpty((SimpleString*)((nint)control + 188L)) ? 0 : *(int*)((nint)control + 208L) + 4);
		area[2] = client[2] - gap;
		area[3] = bottom - AxisStyleGetXAxisHeight(style);
	}

	// the x axis strip under the plot area
	internal unsafe static void SignalChartGetXAxisRect(SignalChart* control, aka* result)
	{
		AxisStyleGetXAxisRect((AxisStyle*)((nint)control + 224L), (aka*)((nint)control + 140L), result);
	}

	// reset: no points, ranges and origins from the minimums, the scroll bars again
	internal unsafe static void SignalChartReset(SignalChart* control)
	{
		// The series is emptied before the ranges are recomputed, so ranges that follow the series
		// are taken from the empty series.
		var chart = SignalChartGetSeries(control);
		if (chart != null)
		{
			ChartSeriesClear((ChartSeries*)chart);
		}
		SignalChartUpdateRanges(control);
		SignalChartSetOriginX(control, *(int*)((nint)control + 372L));
		SignalChartSetOriginY(control, *(int*)((nint)control + 376L));
		SignalChartUpdateScrollBars(control);
	}

	/// <summary>
	/// The map is built once, on the first call, and then reused.
	/// </summary>
	private static int chartMessageMap;

	// SignalChart's message map: WM_ERASEBKGND answered by SignalChartOnEraseBkgnd, the rest as CWnd
	internal unsafe static MessageMap* SignalChartGetThisMessageMap()
	{
		if (chartMessageMap == 0)
		{
			// Message 20 is WM_ERASEBKGND. Its handler returns 1, so the background is not erased
			// before painting; painting fills the client area itself.
			chartMessageMap = (int)MessageMapBuild(WindowGetThisMessageMap(), (20u, 0u, 0u, (Func<int, int, int>)((control, graphics) => SignalChartOnEraseBkgnd((SignalChart*)control, (DeviceContext*)graphics))));
		}
		return (MessageMap*)chartMessageMap;
	}

	// the colour of the axis pen
	internal unsafe static uint ChartPenColor(AxisStyle* style)
	{
		// A LOGPEN is a style, a width held as a POINT, then a colour, so the colour is the fourth
		// int.
		var logPen = stackalloc int[4];
		PenGetLogPen((Pen*)((nint)style + 68L), (LogPen*)logPen);
		return (uint)logPen[3];
	}

	// the point's place in the plot area
	internal unsafe static void ChartPlace(SignalChart* control, int index, double scaleX, double scaleY, int* x, int* y)
	{
		// Scales are units per pixel. x is the area left plus (index - origin x) / scale x, and y
		// is the area bottom (+152) less (value - origin y) / scale y, each truncated toward zero.
		// Example: a scale x of 0.125 with origin 0 puts index 3 at 24 pixels from the left.
		var value = *(double*)((nint)SeriesPoint((ChartSeries*)SignalChartGetSeries(control), index) + 8L);
		*x = *(int*)((nint)control + 140L) + (int)((index - *(int*)((nint)control + 116L)) / scaleX);
		*y = *(int*)((nint)control + 152L) - (int)((value - *(int*)((nint)control + 120L)) / scaleY);
	}

	/// <summary>
	/// The test is half-open: right and bottom are outside. A value equal to the y origin therefore
	/// lands on the bottom edge and is not drawn.
	/// </summary>
	internal unsafe static bool ChartInside(aka* area, int x, int y)
	{
		return x >= *(int*)area && x < *(int*)((nint)area + 8L) && y >= *(int*)((nint)area + 4L) && y < *(int*)((nint)area + 12L);
	}

	// the plot area's background and grid
	internal unsafe static void SignalChartPaintBackground(SignalChart* control, DeviceContext* graphics)
	{
		SignalChartPaintBackgroundRect(control, graphics, (aka*)((nint)control + 140L), 0);
	}

	// the series: a line from point to point, inside the plot area
	internal unsafe static void SignalChartPaintSeriesLine(SignalChart* control, DeviceContext* graphics)
	{
		var chart = SignalChartGetSeries(control);
		if (chart == null)
		{
			return;
		}
		// lastX and lastY carry over from point to point, so each segment starts where the
		// previous one ended. The first point draws a single pixel.
		double scaleX, scaleY;
		int x, y, lastX = 0, lastY = 0;
		SignalChartGetScale(control, &scaleX, &scaleY);
		var area = (aka*)((nint)control + 140L);
		var color = ChartPenColor((AxisStyle*)((nint)control + 224L));
		for (var index = 0; index < ChartSeriesGetCount((ChartSeries*)chart); index++)
		{
			ChartPlace(control, index, scaleX, scaleY, &x, &y);
			if (index == 0)
			{
				lastX = x;
				lastY = y;
			}
			// Integer line stepping: stepX is |dx|, stepY is -|dy|, and error decides whether x, y
			// or both advance. Every pixel is clipped to the plot area on its own.
			int stepX = Math.Abs(x - lastX), stepY = -Math.Abs(y - lastY), error = stepX + stepY;
			while (true)
			{
				if (ChartInside(area, lastX, lastY))
				{
					DeviceContextSetPixel(graphics, lastX, lastY, color);
				}
				if (lastX == x && lastY == y)
				{
					break;
				}
				if (2 * error >= stepY)
				{
					error += stepY;
					lastX += lastX < x ? 1 : -1;
				}
				if (2 * error <= stepX)
				{
					error += stepX;
					lastY += lastY < y ? 1 : -1;
				}
			}
		}
	}

	// the points: a 3 x 3 mark on each one inside the plot area
	internal unsafe static void SignalChartPaintPoints(SignalChart* control, DeviceContext* graphics)
	{
		var chart = SignalChartGetSeries(control);
		if (chart == null)
		{
			return;
		}
		double scaleX, scaleY;
		int x, y;
		SignalChartGetScale(control, &scaleX, &scaleY);
		var color = ChartPenColor((AxisStyle*)((nint)control + 224L));
		for (var index = 0; index < ChartSeriesGetCount((ChartSeries*)chart); index++)
		{
			// Only the centre is tested, so a mark at the area's edge can reach one pixel outside
			// it.
			ChartPlace(control, index, scaleX, scaleY, &x, &y);
			if (ChartInside((aka*)((nint)control + 140L), x, y))
			{
				FillSolidRect(graphics, x - 1, y - 1, 3, 3, color);
			}
		}
	}

	// the x axis: its line under the area and, when it has a scale, a tick at every grid step
	internal unsafe static void AxisStylePaintXAxis(AxisStyle* style, DeviceContext* graphics, aka* area, float scale)
	{
		if (*(int*)((nint)style + 16L) == 0)
		{
			return;
		}
		var color = ChartPenColor(style);
		// The line sits on the area's bottom row, which ChartInside leaves out, so no point is
		// drawn over it.
		var bottom = *(int*)((nint)area + 12L);
		FillSolidRect(graphics, *(int*)area, bottom, *(int*)((nint)area + 8L) - *(int*)area, 1, color);
		// Ticks need flag 1 and a nonzero scale. SignalChartPaint passes 0 when the axis follows
		// the series and no column fits. The grid step at +0 must be positive for the loop to end.
		if ((*(int*)((nint)style + 20L) & 1) != 0 && scale != 0f)
		{
			for (var x = *(int*)area; x < *(int*)((nint)area + 8L); x += *(int*)style)
			{
				FillSolidRect(graphics, x, bottom, 1, 6, color);
			}
		}
	}

	// the y axis: its line left of the area and, when it has a scale, a tick at every grid step
	internal unsafe static void AxisStylePaintYAxis(AxisStyle* style, DeviceContext* graphics, aka* area, float scale)
	{
		if (*(int*)((nint)style + 24L) == 0)
		{
			return;
		}
		var color = ChartPenColor(style);
		// The line runs one pixel left of the area and down to the bottom row inclusive, so it
		// meets the x axis line.
		var left = *(int*)area - 1;
		FillSolidRect(graphics, left, *(int*)((nint)area + 4L), 1, *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L) + 1, color);
		if ((*(int*)((nint)style + 28L) & 1) != 0 && scale != 0f)
		{
			// Ticks go up from the bottom by the y grid step at +4. Each is 6 wide and ends on the
			// axis line.
			for (var y = *(int*)((nint)area + 12L); y >= *(int*)((nint)area + 4L); y -= *(int*)((nint)style + 4L))
			{
				FillSolidRect(graphics, left - 5, y, 6, 1, color);
			}
		}
	}

	// the grid: dotted lines at every grid step from the left and from the bottom
	internal unsafe static void AxisStylePaintGrid(AxisStyle* style, DeviceContext* graphics, aka* bounds)
	{
		var color = ChartPenColor(style);
		int left = *(int*)bounds, top = *(int*)((nint)bounds + 4L), right = *(int*)((nint)bounds + 8L), bottom = *(int*)((nint)bounds + 12L);
		// Lines start one step in from the left and one step up from the bottom, so none falls on
		// the axis lines; every second pixel is set. Example: step 10 over 10..236 gives columns
		// 20, 30, ... 230.
		for (var x = left + *(int*)style; x < right; x += *(int*)style)
		{
			for (var y = top; y < bottom; y += 2)
			{
				DeviceContextSetPixel(graphics, x, y, color);
			}
		}
		for (var y = bottom - *(int*)((nint)style + 4L); y > top; y -= *(int*)((nint)style + 4L))
		{
			for (var x = left; x < right; x += 2)
			{
				DeviceContextSetPixel(graphics, x, y, color);
			}
		}
	}

	// SignalChart's constructor, on its window: empty title and caption, steps, axes with ticks, grid, colour, origins at 0
	internal unsafe static SignalChart* ChartConstruct(SignalChart* control, int window)
	{
		// The window is attached first, because SignalChartSetColor invalidates it and the layout
		// reads its client rect.
		WindowAttach((Window*)control, window);
		StringConstruct((NativeString*)((nint)control + 176L));
		StringConstruct((NativeString*)((nint)control + 188L));
		*(int*)((nint)control + 172L) = 16;
		*(int*)((nint)control + 180L) = 1;
		*(int*)((nint)control + 208L) = 14;
		*(int*)((nint)control + 92L) = 8;
		*(int*)((nint)control + 96L) = 4;
		var style = (AxisStyle*)((nint)control + 224L);
		AxisStyleSetGridStep(style, 10u, 10u);
		// The x axis gets ticks and labels (3), the y axis ticks only (1).
		AxisStyleSetAxes(style, 1u, (AxisStyle.a)3, 1u, (AxisStyle.a)1);
		*(int*)((nint)style + 64L) = 12;
		*(int*)((nint)style + 76L) = 4;
		// This sets the axis pen to half strength (see AxisStyleSetColor).
		SignalChartSetColor(control, 0xE0A060u);
		SignalChartSetGrid(control, 1, 0);
		*(int*)((nint)control + 380L) = 1;
		*(int*)((nint)control + 392L) = 16;
		// The layout runs last, because it reads the gap, the axis flags and the label height set
		// above.
		SignalChartRecalcLayout(control);
		return control;
	}

	// ChartPanel's constructor: the chart with the x range following the series, its gradient in rows
	internal unsafe static ChartPanel* PanelConstruct(ChartPanel* panel, int window)
	{
		ChartConstruct((SignalChart*)panel, window);
		// Mode 2 lets x follow the series. ChartPanelSetMode also turns the gradient on, in rows.
		ChartPanelSetMode(panel, (SignalChart.a)2);
		return panel;
	}

	private static int chartPanel;

	// the start's chart: a 240 x 140 panel with its series (archiving, no limit)
	internal unsafe static ChartPanel* StartChartPanel()
	{
		if (chartPanel == 0)
		{
			// 0x50000000 is WS_CHILD | WS_VISIBLE. The size is set before construction because the
			// constructor lays out from the client rect.
			var window = Win32Host.CreateWindow("wltray chart", "", 0x50000000u, 0, 0);
			Win32Host.Window(window).Right = 240;
			Win32Host.Window(window).Bottom = 140;
			// 436 and 104 are the sizes of ChartPanel and RecordedSeries. Subclassing routes
			// WM_ERASEBKGND to SignalChartOnEraseBkgnd. The series is created with archiving on
			// and has no limit of its own.
			var panel = PanelConstruct((ChartPanel*)OperatorNew(436u), window);
			WindowSubclass(panel, SignalChartGetMessageMap((SignalChart*)panel));
			*(int*)((nint)panel + 84L) = (int)SeriesConstruct((RecordedSeries*)OperatorNew(104u), 1);
			chartPanel = (int)panel;
		}
		return (ChartPanel*)chartPanel;
	}

	// what WM_PAINT of the panel does: the whole control, then the panel's gradient in the strip under the x axis
	internal unsafe static void PanelPaint(ChartPanel* panel, DeviceContext* graphics, int* strip)
	{
		// The layout runs first, since painting and the gradient strip both read the plot area it
		// sets.
		ChartPanelRecalcLayout(panel);
		SignalChartPaint((SignalChart*)panel, graphics);
		ChartPanelGetGradientStrip(panel, (aka*)strip);
		// The gradient is painted after the control, so it lies over the control's fill there.
		if (*(int*)((nint)panel + 428L) != 0)
		{
			ChartPanelPaintGradient(panel, graphics, strip[0], strip[1], strip[2] - strip[0], strip[3] - strip[1], (uint)*(int*)((nint)panel + 212L), *(int*)((nint)panel + 432L));
		}
	}

	static partial void RegisterChartCommands()
	{
		// LIMIT 0 keeps every point. With ARCHIVE 1 the series is snapshotted before the point is
		// added, and cut to that point on the next add. Bad numbers throw from double.Parse and
		// int.Parse.
		AddCommand("chart-add", "chart-add VALUE [LIMIT] [ARCHIVE] - adds a point to the chart's series (LIMIT 0: none; ARCHIVE 1: snapshot first)", 1, words => ChartAdd(double.Parse(words[1]), words.Length > 2 ? int.Parse(words[2]) : 0, words.Length > 3 ? int.Parse(words[3]) : 0));
		AddCommand("chart-range", "chart-range - the chart's ranges, scales, extents and plot area", 0, words => ChartRange());
		AddCommand("chart-paint", "chart-paint FILE - paints the chart panel and writes its image (PPM)", 1, words => ChartPaint(words[1]));
		AddCommand("chart-blend", "chart-blend COLOR BACKGROUND PERCENT - blends two COLORREFs (hex)", 3, words => Console.WriteLine("blend: 0x" + ColorBlend(Convert.ToUInt32(words[1], 16), Convert.ToUInt32(words[2], 16), uint.Parse(words[3])).ToString("X6")));
		AddCommand("chart-clear", "chart-clear - clears the chart", 0, words => ChartClear());
	}

	internal unsafe static void ChartAdd(double value, int limit, int archive)
	{
		var chart = SignalChartGetSeries((SignalChart*)StartChartPanel());
		// The series stores its own copy (ChartSeriesAddPoint allocates one), so this temporary is
		// deleted right after.
		var point = ChartPointConstruct((ChartSeries.a*)OperatorNew(32u));
		*(double*)((nint)point + 8L) = value;
		RecordedSeriesAddPoint(chart, point, archive, limit);
		ChartPointDeletingDestruct(point, 1u);
		var text = "";
		for (var index = 0; index < ChartSeriesGetCount((ChartSeries*)chart); index++)
		{
			text += " " + *(double*)((nint)SeriesPoint((ChartSeries*)chart, index) + 8L);
		}
		Console.WriteLine("series:" + text + " (" + ChartSeriesGetCount((ChartSeries*)chart) + " points, maximum " + ChartSeriesGetMaximum((ChartSeries*)chart) + ", snapshots " + ObArrayGetSize((a*)((nint)chart + 84L)) + ")");
	}

	internal unsafe static void ChartClear()
	{
		ChartPanelReset(StartChartPanel());
		Console.WriteLine("chart cleared");
	}

	internal unsafe static void ChartRange()
	{
		var control = (SignalChart*)StartChartPanel();
		double scaleX, scaleY;
		int width, height;
		// Layout and ranges come first, since the scale and the extent read both.
		ChartPanelRecalcLayout((ChartPanel*)control);
		SignalChartUpdateRanges(control);
		SignalChartGetScale(control, &scaleX, &scaleY);
		SignalChartGetExtent(control, &width, &height);
		var area = (int*)((nint)control + 140L);
		Console.WriteLine("range x " + *(int*)((nint)control + 100L) + " y " + *(int*)((nint)control + 104L) + ", scale x " + scaleX.ToString("0.####") + " y " + scaleY.ToString("0.####") + ", extent " + width + " x " + height + ", plot area " + area[0] + "," + area[1] + "-" + area[2] + "," + area[3]);
	}

	internal unsafe static void ChartPaint(string file)
	{
		var panel = StartChartPanel();
		var client = (int*)((nint)panel + 124L);
		var strip = stackalloc int[4];
		// This is an 8-byte DeviceContext with its handle at +4, where DeviceContextSetPixel reads
		// it.
		var graphics = (DeviceContext*)OperatorNew(8u);
		*(int*)((nint)graphics + 4L) = Win32Host.CreateDC(client[2] - client[0], client[3] - client[1]);
		PanelPaint(panel, graphics, strip);
		Win32Host.SaveImage(*(int*)((nint)graphics + 4L), file);
		var hdc = *(int*)((nint)graphics + 4L);
		// The samples skip the strip's first column, which the gradient leaves in the plain fill.
		// strip[3] - 2 is the last row the gradient paints.
		Console.WriteLine("wrote " + file + " (" + (client[2] - client[0]) + " x " + (client[3] - client[1]) + "), panel gradient " + strip[0] + "," + strip[1] + "-" + strip[2] + "," + strip[3] + ": rows 0x" + Win32Host.Pixel(hdc, strip[0] + 1, strip[1]).ToString("X6") + " (top), 0x" + Win32Host.Pixel(hdc, strip[0] + 1, (strip[1] + strip[3]) / 2 + 1).ToString("X6") + " (lighter, below the middle), 0x" + Win32Host.Pixel(hdc, strip[0] + 1, strip[3] - 2).ToString("X6") + " (bottom)");
		OperatorDelete((void*)graphics);
	}
}
