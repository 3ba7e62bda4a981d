/*
 * Lays out and paints a scrolling signal chart and keeps the point data behind it, with every
 * structure reached through raw pointers and fixed byte offsets. The chart's mode flags at +216
 * steer each axis separately. With bit 2 (X) or bit 4 (Y) clear, the plot area at +140 is snapped
 * to whole cells or grid steps. With the bit set, the data range is spread across the plot width
 * or height instead. Layout is meant to run before painting: recalc the layout, snap the area,
 * then count columns and rows. Painting then reads that area, the embedded axis style at +224 and
 * the ranges kept by SignalChartUpdateRanges. Series points are heap copies held in pointer
 * arrays, with optional snapshots taken at archive points, and a small pointer vector with checked
 * iterators stores SignalChart pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Mixes two packed 24-bit colors one channel at a time as (fg*percent + bg*(100-percent))/100.
	/// The channels are bits 16-23, 8-15 and 0-7, and the top byte of the result is always zero.
	/// For example, a channel of 200 over 100 at 50 percent gives (100*50 + 10000)/100 = 150.
	/// Percent 100 returns the foreground and 0 returns the background. The sum stays non-negative
	/// only while percent is between 0 and 100.
	/// </summary>
	internal static uint ColorBlend(uint foreground, uint background, uint percent)
	{
		byte backLow;
		byte backHigh;
		byte backMiddle = (byte)((uint)(ushort)background >> 8);
		backHigh = (byte)(background >> 16);
		backLow = (byte)background;
		return ((uint)(byte)((uint)(((byte)(foreground >> 16) - backHigh) * (int)percent + backHigh * 100) / 100u) << 8 | (byte)((uint)(((byte)((ushort)foreground >> 8) - backMiddle) * (int)percent + backMiddle * 100) / 100u)) << 8 | (byte)((uint)(((byte)foreground - backLow) * (int)percent + backLow * 100) / 100u);
	}

	internal unsafe static void AxisStyleSetPen(AxisStyle* style, int penStyle, int penWidth, uint color)
	{
		// The pen is a GDI object wrapper stored inside the style at offset 68. If it already
		// holds a handle (the int at +4 is nonzero), that handle is deleted before the new pen is
		// attached, so repeated calls do not pile up handles.
		AxisStyle* pen = (AxisStyle*)((nint)style + 68L);
		var handle = (GdiObject*)pen;
		if ((handle != null) && (*(int*)((nint)handle + 4L) != 0))
		{
			GdiObjectDelete((GdiObject*)pen);
		}
		GdiObjectAttach((GdiObject*)pen, (void*)CreatePenNative(penStyle, penWidth, color));
	}

	internal unsafe static void AxisStyleSetColor(AxisStyle* style, uint color)
	{
		// The pen gets the color darkened by 50 and the field at +80 gets it darkened by 100.
		// Callers pass only the base color.
		AxisStyleSetPenColor(style, ColorDarken(color, 50u));
		*(int*)((nint)style + 80L) = (int)ColorDarken(color, 100u);
	}

	/// <summary>
	/// Offsets 0 and 4 are the values SignalChartSnapAreaToGrid reads as its X and Y step, because
	/// the chart embeds this style at +224. A zero step there would divide by zero during snapping.
	/// </summary>
	internal unsafe static void AxisStyleSetGridStep(AxisStyle* style, uint first, uint second)
	{
		*(int*)style = (int)first;
		*(int*)((nint)style + 4L) = (int)second;
	}

	/// <summary>
	/// Stores the two values at offsets 8 and 12 of the style. Nothing else shown here reads them.
	/// </summary>
	internal unsafe static void a(AxisStyle* style, uint first, uint second)
	{
		*(int*)((nint)style + 8L) = (int)first;
		*(int*)((nint)style + 12L) = (int)second;
	}

	/// <summary>
	/// The leading pair (+16, +20) is read by the X-axis height and rect helpers, and the trailing
	/// pair (+24, +28) by the Y-axis width helper. Flag bits 1 and 2 each add space to their axis
	/// strip.
	/// </summary>
	internal unsafe static void AxisStyleSetAxes(AxisStyle* style, uint leadingEnabled, AxisStyle.a leadingFlags, uint trailingEnabled, AxisStyle.a trailingFlags)
	{
		*(int*)((nint)style + 16L) = (int)leadingEnabled;
		*(int*)((nint)style + 20L) = (int)leadingFlags;
		*(int*)((nint)style + 24L) = (int)trailingEnabled;
		*(int*)((nint)style + 28L) = (int)trailingFlags;
	}

	/// <summary>
	/// Returns 0 when the trailing axis is disabled. Otherwise bit 2 adds 22 and bit 1 adds 6, so
	/// both bits give 28.
	/// </summary>
	internal unsafe static int AxisStyleGetYAxisWidth(AxisStyle* style)
	{
		if (*(int*)((nint)style + 24L) == 0)
		{
			return 0;
		}
		var margin = 0;
		var flags = *(int*)((nint)style + 28L);
		if ((flags & 2) != 0)
		{
			margin = 22;
		}
		if ((flags & 1) != 0)
		{
			margin += 6;
		}
		return margin;
	}

	/// <summary>
	/// Builds the Y-axis strip just left of the bounds. Its right edge is bounds.left minus the gap
	/// stored at +76, and it is as wide as AxisStyleGetYAxisWidth. For example, left 50, gap 2 and
	/// width 28 give the span 20..48. Top and bottom are copied from the bounds.
	/// </summary>
	internal unsafe static void AxisStyleGetYAxisRect(AxisStyle* style, aka* bounds, aka* result)
	{
		int right;
		var margin = AxisStyleGetYAxisWidth(style);
		right = *(int*)bounds - *(int*)((nint)style + 76L);
		*(int*)((nint)result + 8L) = right;
		*(int*)result = right - margin;
		*(int*)((nint)result + 4L) = *(int*)((nint)bounds + 4L);
		*(int*)((nint)result + 12L) = *(int*)((nint)bounds + 12L);
	}

	/// <summary>
	/// Bit 1 gives 6, and bit 2 adds the value at +64 plus 2. With both bits and +64 = 14 the
	/// height is 6+14+2 = 22.
	/// </summary>
	internal unsafe static int AxisStyleGetXAxisHeight(AxisStyle* style)
	{
		var margin = 0;
		if (*(int*)((nint)style + 16L) == 0)
		{
			return 0;
		}
		var flags = *(int*)((nint)style + 20L);
		if ((flags & 1) != 0)
		{
			margin = 6;
		}
		if ((flags & 2) != 0)
		{
			margin = *(int*)((nint)style + 64L) + margin + 2;
		}
		return margin;
	}

	/// <summary>
	/// The strip hangs below the bounds and keeps their left and right edges. This must stay in
	/// step with AxisStyleGetXAxisHeight, whose margin rule it repeats inline.
	/// </summary>
	internal unsafe static void AxisStyleGetXAxisRect(AxisStyle* style, aka* bounds, aka* result)
	{
		*(int*)result = *(int*)bounds;
		*(int*)((nint)result + 8L) = *(int*)((nint)bounds + 8L);
		if (*(int*)((nint)style + 16L) == 0)
		{
			// A disabled X axis yields a zero-height rect sitting on the bounds' bottom edge, so
			// callers still get a usable position.
			var bottom = *(int*)((nint)bounds + 12L);
			*(int*)((nint)result + 4L) = bottom;
			*(int*)((nint)result + 12L) = bottom;
		}
		else
		{
			int margin;
			int flags;
			margin = 0;
			flags = *(int*)((nint)style + 20L);
			if ((flags & 1) != 0)
			{
				margin = 6;
			}
			if ((flags & 2) != 0)
			{
				margin = *(int*)((nint)style + 64L) + margin + 2;
			}
			*(int*)((nint)result + 4L) = *(int*)((nint)bounds + 12L);
			*(int*)((nint)result + 12L) = *(int*)((nint)bounds + 12L) + margin;
		}
	}

	internal unsafe static MessageMap* SignalChartGetMessageMap(SignalChart* control)
	{
		// The control argument is ignored. Every chart shares the one class-level message map.
		return SignalChartGetThisMessageMap();
	}

	internal unsafe static void SignalChartSnapAreaToGrid(SignalChart* control)
	{
		// Runs only while the grid is enabled (+220, set by SignalChartSetGrid). Axes that scale
		// to their range (mode bit 2 or 4) are left unsnapped.
		if (*(int*)((nint)control + 220L) != 0)
		{
			aka* area;
			int stepX;
			int stepY;
			int usedWidth;
			int spareWidth;
			int usedHeight;
			int spareHeight;
			var flags = *(int*)((nint)control + 216L);
			if ((flags & 2) == 0)
			{
				stepX = *(int*)((nint)control + 224L);
				area = (aka*)((nint)control + 140L);
				// Trims the plot width to a whole number of grid steps and splits the leftover
				// between both sides. For example, width 205 with step 20 uses 200 and has 5
				// spare: left moves by 2 and right becomes left+200, so the odd pixel goes to the
				// right.
				usedWidth = (*(int*)((nint)area + 8L) - *(int*)area) / stepX * stepX;
				spareWidth = *(int*)((nint)area + 8L) - *(int*)area - usedWidth;
				if (spareWidth > 0)
				{
					*(int*)area += spareWidth >> 1;
					var left = *(int*)area;
					*(int*)((nint)control + 148L) = left + usedWidth;
				}
			}
			if ((flags & 4) == 0)
			{
				stepY = *(int*)((nint)control + 228L);
				area = (aka*)((nint)control + 140L);
				usedHeight = (*(int*)((nint)area + 12L) - *(int*)((nint)area + 4L)) / stepY * stepY;
				spareHeight = *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L) - usedHeight;
				if (spareHeight > 0)
				{
					*(int*)((nint)control + 144L) += spareHeight >> 1;
					var top = *(int*)((nint)control + 144L);
					*(int*)((nint)control + 152L) = top + usedHeight;
				}
			}
		}
	}

	/// <summary>
	/// Same centring as SignalChartSnapAreaToGrid, but it uses the cell size at +92/+96 and runs
	/// whether or not the grid is on. SignalChartSetCellSize replaces zero sizes with 1, which
	/// keeps these divisions defined.
	/// </summary>
	internal unsafe static void SignalChartSnapAreaToCells(SignalChart* control)
	{
		aka* area;
		int usedWidth;
		int spareWidth;
		int usedHeight;
		int spareHeight;
		var stepX = *(int*)((nint)control + 92L);
		var stepY = *(int*)((nint)control + 96L);
		var flags = *(int*)((nint)control + 216L);
		if ((flags & 2) == 0)
		{
			area = (aka*)((nint)control + 140L);
			usedWidth = (*(int*)((nint)area + 8L) - *(int*)area) / stepX * stepX;
			spareWidth = *(int*)((nint)area + 8L) - *(int*)area - usedWidth;
			if (spareWidth > 0)
			{
				*(int*)area += spareWidth >> 1;
				var left = *(int*)area;
				*(int*)((nint)control + 148L) = left + usedWidth;
			}
		}
		if ((flags & 4) == 0)
		{
			area = (aka*)((nint)control + 140L);
			usedHeight = (*(int*)((nint)area + 12L) - *(int*)((nint)area + 4L)) / stepY * stepY;
			spareHeight = *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L) - usedHeight;
			if (spareHeight > 0)
			{
				*(int*)((nint)control + 144L) += spareHeight >> 1;
				var top = *(int*)((nint)control + 144L);
				*(int*)((nint)control + 152L) = top + usedHeight;
			}
		}
	}

	internal unsafe static int SignalChartOnEraseBkgnd(SignalChart* control, DeviceContext* graphics)
	{
		// Returning nonzero reports the background as already erased, so the default erase is
		// skipped. SignalChartPaint fills the whole rectangle at +124 itself, which avoids
		// flicker.
		return 1;
	}

	internal unsafe static void SignalChartPaint(SignalChart* control, DeviceContext* graphics)
	{
		// Nothing is drawn until the control has a window handle at +32.
		if ((control != null) && (*(int*)((nint)control + 32L) != 0))
		{
			float scale;
			int totalY;
			AxisStyle* style;
			int totalX;
			int flags;
			// Mode 2 (OPAQUE) is set only around the background fill, and the previous mode is put
			// back straight afterwards.
			var previousMode = SetBkMode(graphics, 2);
			FillSolidRect(graphics, (Rect*)((nint)control + 124L), (uint)(*(int*)((nint)control + 212L)));
			SetBkMode(graphics, previousMode);
			SignalChartPaintBackground(control, graphics);
			flags = *(int*)((nint)control + 216L);
			scale = 1f;
			// In range mode the X scale is range (+100) over column count (+108). For example, 500
			// over 100 gives 5.0. A zero count gives scale 0 rather than dividing by zero. Outside
			// range mode the scale stays 1.
			if ((flags & 2) != 0)
			{
				totalX = *(int*)((nint)control + 108L);
				if (totalX != 0)
				{
					scale = (float)((double)(float)(*(int*)((nint)control + 100L)) / (float)totalX);
				}
				else
				{
					scale = 0f;
				}
			}
			style = (AxisStyle*)((nint)control + 224L);
			AxisStylePaintXAxis(style, graphics, (aka*)((nint)control + 140L), scale);
			scale = 1f;
			if ((flags & 4) != 0)
			{
				totalY = *(int*)((nint)control + 112L);
				if (totalY != 0)
				{
					scale = (float)((double)(float)(*(int*)((nint)control + 104L)) / (float)totalY);
				}
				else
				{
					scale = 0f;
				}
			}
			AxisStylePaintYAxis(style, graphics, (aka*)((nint)control + 140L), scale);
			// The series line and points are painted last so they sit on top of the grid and axes.
			SignalChartPaintSeriesLine(control, graphics);
			SignalChartPaintPoints(control, graphics);
		}
	}

	internal unsafe static void SignalChartSetColor(SignalChart* control, uint color)
	{
		*(int*)((nint)control + 212L) = (int)color;
		AxisStyleSetColor((AxisStyle*)((nint)control + 224L), color);
		*(int*)((nint)control + 280L) = *(int*)((nint)control + 212L);
		var window = *(int*)((nint)control + 32L);
		if (window != 0)
		{
			// Passing 0 invalidates the whole window with erase, because the color change affects
			// every part of it.
			InvalidateRectNative(window, 0, 1);
		}
	}

	internal unsafe static void SignalChartSetGrid(SignalChart* control, int enabled, int redraw)
	{
		*(int*)((nint)control + 220L) = enabled;
		if (redraw != 0)
		{
			var window = *(int*)((nint)control + 32L);
			if (window != 0)
			{
				// Only the plot area is invalidated, since the grid is drawn only there.
				InvalidateRectNative(window, (Rect*)((nint)control + 140L), 1);
			}
		}
	}

	/// <summary>
	/// The title spans the full width of the outer rect at +124..+136. An empty title string at
	/// +176 collapses it to zero height at the top edge.
	/// </summary>
	internal unsafe static void SignalChartGetTitleRect(SignalChart* control, aka* result)
	{
		*(int*)result = *(int*)((nint)control + 124L);
		*(int*)((nint)result + 8L) = *(int*)((nint)control + 132L);
		int bottom, top;
		if (StringIsEmpty((SimpleString*)((nint)control + 176L)))
		{
			var edge = *(int*)((nint)control + 128L);
			*(int*)((nint)result + 12L) = edge;
			*(int*)((nint)result + 4L) = edge;
		}
		else
		{
			// A nonzero +180 puts the title 12 pixels below the top edge. Otherwise it sits 12
			// pixels above the bottom edge. Either way its height is the value at +172.
			if (*(int*)((nint)control + 180L) != 0)
			{
				top = *(int*)((nint)control + 128L) + 12;
				*(int*)((nint)result + 4L) = top;
				*(int*)((nint)result + 12L) = *(int*)((nint)control + 172L) + top;
			}
			else
			{
				bottom = *(int*)((nint)control + 136L) - 12;
				*(int*)((nint)result + 12L) = bottom;
				*(int*)((nint)result + 4L) = bottom - *(int*)((nint)control + 172L);
			}
		}
	}

	/// <summary>
	/// The caption sits just above the plot area. Its bottom is plot top minus half the value at
	/// +300 minus 1. For example, plot top 100 and +300 = 6 give 96. A non-empty caption string
	/// (+188) moves the bottom up another 4, to 92, and takes its height from +208. An empty one
	/// collapses to zero height.
	/// </summary>
	internal unsafe static void SignalChartGetCaptionRect(SignalChart* control, aka* result)
	{
		*(int*)result = *(int*)((nint)control + 124L) + 12;
		*(int*)((nint)result + 8L) = *(int*)((nint)control + 132L);
		*(int*)((nint)result + 12L) = *(int*)((nint)control + 144L) - (*(int*)((nint)control + 300L) >> 1) - 1;
		if (StringIsEmpty((SimpleString*)((nint)control + 188L)))
		{
			*(int*)((nint)result + 4L) = *(int*)((nint)result + 12L);
		}
		else
		{
			*(int*)((nint)result + 12L) += -4;
			var bottom = *(int*)((nint)result + 12L);
			*(int*)((nint)result + 4L) = bottom - *(int*)((nint)control + 208L);
		}
	}

	internal unsafe static void SignalChartSetMode(SignalChart* control, SignalChart.a mode)
	{
		bool changed;
		int oldHeight;
		// The old column and row counts are saved first so that, after recounting, only axes whose
		// counts really changed get their scroll bar and origin reset.
		var oldWidth = *(int*)((nint)control + 108L);
		oldHeight = *(int*)((nint)control + 112L);
		*(int*)((nint)control + 216L) = (int)mode;
		SignalChartCountColumnsAndRows(control, (aka*)((nint)control + 140L));
		changed = false;
		if (*(int*)((nint)control + 108L) != oldWidth)
		{
			SignalChartUpdateScrollBar(control, 0, 1);
			// The origin is reset to the range start at +372, so scrolling restarts at the
			// beginning of the data.
			SignalChartSetOriginX(control, *(int*)((nint)control + 372L));
			changed = true;
		}
		if (*(int*)((nint)control + 112L) != oldHeight)
		{
			SignalChartUpdateScrollBar(control, 1, 1);
			SignalChartSetOriginY(control, *(int*)((nint)control + 376L));
			changed = true;
		}
		if (changed)
		{
			// UpdateWindowNative forces the repaint right away instead of waiting for the next
			// paint message.
			InvalidateRectNative(*(int*)((nint)control + 32L), 0, 1);
			UpdateWindowNative(*(int*)((nint)control + 32L));
		}
	}

	internal unsafe static void SignalChartGetScale(SignalChart* control, double* scaleX, double* scaleY)
	{
		int stepY;
		var stepX = *(int*)((nint)control + 92L);
		stepY = *(int*)((nint)control + 96L);
		aka* area;
		double ratio;
		*scaleX = 1.0;
		int height;
		int width;
		area = (aka*)((nint)control + 140L);
		width = *(int*)((nint)area + 8L) - *(int*)area;
		// In range mode the X scale is data range per pixel. For example, range 1000 over width
		// 400 gives 2.5. Outside range mode, with a zero width or a zero ratio, it falls back to
		// 1/cell width, which is one unit per cell.
		if (((*(int*)((nint)control + 216L)) & 2) != 0 && width != 0)
		{
			ratio = (double)(*(int*)((nint)control + 100L)) / (double)width;
			*scaleX = ratio;
			if (ratio == 0.0)
			{
				*scaleX = 1.0 / stepX;
			}
		}
		else
		{
			*scaleX = 1.0 / stepX;
		}
		*scaleY = 1.0;
		area = (aka*)((nint)control + 140L);
		height = *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L);
		if (((*(int*)((nint)control + 216L)) & 4) != 0 && height != 0)
		{
			ratio = (double)(*(int*)((nint)control + 104L)) / (double)height;
			*scaleY = ratio;
			if (ratio == 0.0)
			{
				*scaleY = 1.0 / stepY;
			}
		}
		else
		{
			*scaleY = 1.0 / stepY;
		}
	}

	/// <summary>
	/// Repaints only the given rect: a background fill plus, when enabled, the grid clipped to it.
	/// The last parameter is ignored.
	/// </summary>
	internal unsafe static void SignalChartPaintBackgroundRect(SignalChart* control, DeviceContext* graphics, aka* bounds, int unused)
	{
		if ((control != null) && (*(int*)((nint)control + 32L) != 0))
		{
			var previousMode = SetBkMode(graphics, 2);
			FillSolidRect(graphics, (Rect*)bounds, (uint)(*(int*)((nint)control + 212L)));
			SetBkMode(graphics, previousMode);
			if (*(int*)((nint)control + 220L) != 0)
			{
				AxisStylePaintGrid((AxisStyle*)((nint)control + 224L), graphics, bounds);
			}
		}
	}

	internal unsafe static RecordedSeries* SignalChartGetSeries(SignalChart* control)
	{
		// Pointers are stored as 32-bit ints in this structure, so the series pointer is read back
		// from one int at +84.
		return (RecordedSeries*)*(int*)((nint)control + 84L);
	}

	internal unsafe static RecordedSeries* SignalChartGetSeriesWithIndex(SignalChart* control, int* index)
	{
		*index = *(int*)((nint)control + 88L);
		return (RecordedSeries*)*(int*)((nint)control + 84L);
	}

	/// <summary>
	/// Ignores the control and writes 1 to both outputs.
	/// </summary>
	internal unsafe static void b(SignalChart* control, int* stepX, int* stepY)
	{
		*stepX = 1;
		*stepY = 1;
	}

	internal unsafe static void SignalChartSetCellSize(SignalChart* control, int stepX, int stepY)
	{
		// Zero sizes become 1 because the snapping and scale code divide by them. Negative values
		// are stored as given.
		if (stepX == 0)
		{
			stepX = 1;
		}
		if (stepY == 0)
		{
			stepY = 1;
		}
		*(int*)((nint)control + 92L) = stepX;
		*(int*)((nint)control + 96L) = stepY;
		SignalChartCountColumnsAndRows(control, (aka*)((nint)control + 140L));
	}

	internal unsafe static void SignalChartSetOriginX(SignalChart* control, int value)
	{
		*(int*)((nint)control + 116L) = value;
		*(int*)((nint)control + 256L) = value;
	}

	internal unsafe static void SignalChartSetOriginY(SignalChart* control, int value)
	{
		*(int*)((nint)control + 120L) = value;
		*(int*)((nint)control + 260L) = value;
	}

	internal unsafe static void SignalChartUpdateRanges(SignalChart* control)
	{
		var chart = SignalChartGetSeries(control);
		// When auto-X is on (+380) the X end value at +384 follows the series point count.
		// Otherwise +384 keeps whatever was set before.
		if ((*(int*)((nint)control + 380L) != 0) && (chart != null))
		{
			*(int*)((nint)control + 384L) = ChartSeriesGetCount((ChartSeries*)chart);
		}
		int rangeY;
		int rangeX;
		// The range is end minus start, clamped at zero. For example, 250 points with start 50
		// give 200, and start 300 gives 0.
		rangeX = *(int*)((nint)control + 384L) - *(int*)((nint)control + 372L);
		*(int*)((nint)control + 100L) = rangeX;
		if (rangeX < 0)
		{
			*(int*)((nint)control + 100L) = 0;
		}
		// Auto-Y takes the series maximum truncated to int as the Y end value at +392.
		if ((*(int*)((nint)control + 388L) != 0) && (chart != null))
		{
			*(int*)((nint)control + 392L) = (int)ChartSeriesGetMaximum((ChartSeries*)chart);
		}
		rangeY = *(int*)((nint)control + 392L) - *(int*)((nint)control + 376L);
		*(int*)((nint)control + 104L) = rangeY;
		if (rangeY < 0)
		{
			*(int*)((nint)control + 104L) = 0;
		}
	}

	/// <summary>
	/// Gives the scrollable size in pixels: columns (or the range, in range mode) times cell width,
	/// and the same for height. It is never smaller than the plot area. For example, 30 columns of
	/// 10 against a 400-wide plot gives 400.
	/// </summary>
	internal unsafe static void SignalChartGetExtent(SignalChart* control, int* width, int* height)
	{
		int extentY, extentX;
		aka* area;
		extentX = *(int*)((nint)control + 108L);
		extentY = *(int*)((nint)control + 112L);
		var flags = *(int*)((nint)control + 216L);
		if ((flags & 2) != 0)
		{
			extentX = *(int*)((nint)control + 100L);
		}
		extentX = *(int*)((nint)control + 92L) * extentX;
		area = (aka*)((nint)control + 140L);
		if (extentX < *(int*)((nint)area + 8L) - *(int*)area)
		{
			area = (aka*)((nint)control + 140L);
			extentX = *(int*)((nint)area + 8L) - *(int*)area;
		}
		if ((flags & 4) != 0)
		{
			extentY = *(int*)((nint)control + 104L);
		}
		extentY = *(int*)((nint)control + 96L) * extentY;
		area = (aka*)((nint)control + 140L);
		if (extentY < *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L))
		{
			area = (aka*)((nint)control + 140L);
			extentY = *(int*)((nint)area + 12L) - *(int*)((nint)area + 4L);
		}
		*width = extentX;
		*height = extentY;
	}

	internal unsafe static void SignalChartUpdateScrollBars(SignalChart* control)
	{
		SignalChartUpdateScrollBar(control, 0, 1);
		SignalChartUpdateScrollBar(control, 1, 1);
	}

	internal unsafe static void a(SignalChart* control, c8o* first, c8o* second, ChartSeries.a* point)
	{
	}

	internal unsafe static int RegionCreateRect(cqq* region, int left, int top, int right, int bottom)
	{
		// Returns the result of attaching the new region handle to the wrapper.
		return GdiObjectAttach((GdiObject*)region, (void*)CreateRectRgnNative(left, top, right, bottom));
	}

	internal unsafe static uint DeviceContextSetPixel(DeviceContext* graphics, int x, int y, uint color)
	{
		// The wrapper's native handle is the int at +4.
		return SetPixelNative(*(int*)((nint)graphics + 4L), x, y, color);
	}

	internal unsafe static double ChartSeriesGetMaximum(ChartSeries* series)
	{
		// Reads the running maximum that ChartSeriesAddPoint keeps at +32.
		return *(double*)((nint)series + 32L);
	}

	/// <summary>
	/// The arguments arrive as left, right, top, bottom and are stored in that order at +412..+424.
	/// ChartPanelGetMarginTotals adds them up in pairs.
	/// </summary>
	internal unsafe static void ChartPanelSetMargins(ChartPanel* panel, uint left, uint right, uint top, uint bottom)
	{
		*(int*)((nint)panel + 412L) = (int)left;
		*(int*)((nint)panel + 416L) = (int)right;
		*(int*)((nint)panel + 420L) = (int)top;
		*(int*)((nint)panel + 424L) = (int)bottom;
	}

	internal unsafe static void ChartPanelSetGradient(ChartPanel* panel, ChartPanel.a kind, int enabled)
	{
		*(int*)((nint)panel + 432L) = (int)kind;
		*(int*)((nint)panel + 428L) = enabled;
	}

	internal unsafe static void ChartPanelReset(ChartPanel* panel)
	{
		// Resets the base chart first, then sets the panel's own field at +348 back to 1.
		SignalChartReset((SignalChart*)panel);
		*(int*)((nint)panel + 348L) = 1;
	}

	internal unsafe static void ChartPanelGetMarginTotals(ChartPanel* panel, int* horizontal, int* vertical)
	{
		*horizontal = *(int*)((nint)panel + 416L) + *(int*)((nint)panel + 412L);
		*vertical = *(int*)((nint)panel + 424L) + *(int*)((nint)panel + 420L);
	}

	internal unsafe static void ChartPanelRecalcLayout(ChartPanel* panel)
	{
		SignalChartRecalcLayout((SignalChart*)panel);
		*(int*)((nint)panel + 152L) += -16;
		SignalChartSnapAreaToGrid((SignalChart*)panel);
		SignalChartSnapAreaToCells((SignalChart*)panel);
		SignalChartCountColumnsAndRows((SignalChart*)panel, (aka*)((nint)panel + 140L));
	}

	internal unsafe static void ChartPanelGetGradientStrip(ChartPanel* panel, aka* result)
	{
		// Takes the X-axis strip and moves it 14 pixels down, keeping its height.
		SignalChartGetXAxisRect((SignalChart*)panel, result);
		*(int*)((nint)result + 4L) += 14;
		*(int*)((nint)result + 12L) += 14;
	}

	internal unsafe static void ChartPanelSetMode(ChartPanel* panel, SignalChart.a mode)
	{
		SignalChartSetMode((SignalChart*)panel, mode);
		// Mode value 6 selects gradient kind 0 and every other mode selects kind 1. Both turn the
		// gradient on, so any earlier ChartPanelSetGradient call is overwritten.
		if ((int)mode == 6)
		{
			*(int*)((nint)panel + 432L) = 0;
			*(int*)((nint)panel + 428L) = 1;
		}
		else
		{
			*(int*)((nint)panel + 432L) = 1;
			*(int*)((nint)panel + 428L) = 1;
		}
	}

	internal unsafe static void ChartPanelPaintGradient(ChartPanel* panel, DeviceContext* graphics, int x, int y, int width, int height, uint color, int vertical)
	{
		// Mode 1 (TRANSPARENT) is set and left in place for the caller.
		SetBkMode(graphics, 1);
		int row, column, endHigh, endMiddle, endLow, percent, half, last;
		int accumLow, accumMiddle, accumHigh, stepLow, stepMiddle, stepHigh;
		int startHigh, startMiddle, startLow;
		int low, middle, high, limited;
		uint endColor;
		uint lineColor;
		// The full rect is filled first, which leaves a one-pixel border along the inset edges
		// that the line-by-line loop never covers.
		uint fillColor = ColorDarken(color, 100u);
		FillSolidRect(graphics, x, y, width, height, fillColor);
		endColor = ColorDarken(color, 86u);
		endLow = (byte)endColor;
		endMiddle = (byte)((ushort)endColor >> 8);
		endHigh = (byte)(endColor >> 16);
		startLow = (byte)color;
		startMiddle = (byte)((ushort)color >> 8);
		startHigh = (byte)(color >> 16);
		// Vertical gradients are drawn in rows from height-2 up to 0, inset one pixel at left and
		// right. Each channel is end + (start-end)*row/height, so rows near the bottom approach
		// the base color and row 0 is the darker end color.
		if (vertical != 0)
		{
			x += 1;
			width += -2;
			row = height - 2;
			if (row >= 0)
			{
				half = height / 2;
				accumHigh = (startHigh - endHigh) * row;
				accumMiddle = (startMiddle - endMiddle) * row;
				accumLow = (startLow - endLow) * row;
				stepHigh = endHigh - startHigh;
				stepMiddle = endMiddle - startMiddle;
				stepLow = endLow - startLow;
				// percent equals 5*row+32 for each row, clipped to 100. Only rows below the
				// midpoint are blended with white (16777215 has all channels at 255). For example,
				// at height 20, rows 11, 12 and 13 get 87, 92 and 97 percent color, and rows 14
				// and up get pure color.
				percent = row * 5 + 32;
				do
				{
					low = accumLow / height + endLow;
					middle = accumMiddle / height + endMiddle;
					high = accumHigh / height + endHigh;
					if (row > half)
					{
						if (percent > 100)
						{
							limited = 100;
						}
						else
						{
							limited = percent;
						}
						lineColor = ColorBlend(((uint)(byte)high << 8 | (byte)middle) << 8 | (byte)low, 16777215u, (uint)limited);
					}
					else
					{
						lineColor = ((uint)(byte)high << 8 | (byte)middle) << 8 | (byte)low;
					}
					FillSolidRect(graphics, x, row + y, width, 1, lineColor);
					row += -1;
					accumLow = stepLow + accumLow;
					accumMiddle = stepMiddle + accumMiddle;
					accumHigh = stepHigh + accumHigh;
					percent += -5;
				} while (row >= 0);
			}
		}
		else
		{
			// Horizontal gradients draw columns 1..width-2, inset one pixel top and bottom. Each
			// channel is end + (start-end)*column/width, so the color moves from the end color
			// toward the base color as x increases.
			y += 1;
			height += -2;
			column = 1;
			last = width - 2;
			if (1 <= last)
			{
				half = width / 2;
				stepHigh = startHigh - endHigh;
				accumHigh = stepHigh;
				stepMiddle = startMiddle - endMiddle;
				accumMiddle = stepMiddle;
				stepLow = startLow - endLow;
				accumLow = stepLow;
				// percent also follows 5*column+32 here, starting at 37 for column 1. Columns left
				// of the midpoint are blended toward white, so the left edge is palest.
				percent = 37;
				do
				{
					low = accumLow / width + endLow;
					middle = accumMiddle / width + endMiddle;
					high = accumHigh / width + endHigh;
					if (column < half)
					{
						if (percent > 100)
						{
							limited = 100;
						}
						else
						{
							limited = percent;
						}
						lineColor = ColorBlend(((uint)(byte)high << 8 | (byte)middle) << 8 | (byte)low, 16777215u, (uint)limited);
					}
					else
					{
						lineColor = ((uint)(byte)high << 8 | (byte)middle) << 8 | (byte)low;
					}
					FillSolidRect(graphics, column + x, y, 1, height, lineColor);
					column += 1;
					accumLow = stepLow + accumLow;
					accumMiddle = stepMiddle + accumMiddle;
					accumHigh = stepHigh + accumHigh;
					percent += 5;
				} while (column <= last);
			}
		}
	}

	/// <summary>
	/// The timestamp's whole state is a single 64-bit value, filled here from Time64(0).
	/// </summary>
	internal unsafe static Timestamp* TimestampConstructNow(Timestamp* time)
	{
		*(long*)time = Time64(0);
		return time;
	}

	internal unsafe static Timestamp* TimestampConstruct(Timestamp* time)
	{
		*(long*)time = 0L;
		return time;
	}

	internal unsafe static Timestamp* TimestampConstructFromValue(Timestamp* time, long value)
	{
		*(long*)time = value;
		return time;
	}

	internal unsafe static int ObArrayGetSize(a* list)
	{
		return *(int*)((nint)list + 8L);
	}

	internal unsafe static void ObArrayRemoveAll(a* list)
	{
		ArraySetSize(list, 0, -1);
	}

	internal unsafe static int ObArrayAdd(a* list, e4q* item)
	{
		// The new item goes at index = current size, which SetAtGrow extends by one. That index is
		// returned to the caller.
		var index = *(int*)((nint)list + 8L);
		ObArraySetAtGrow(list, index, item);
		return index;
	}

	internal unsafe static int RecordedSeriesGetArchiving(RecordedSeries* chart)
	{
		return *(int*)((nint)chart + 72L);
	}

	internal unsafe static ChartSeries.a* ChartPointConstruct(ChartSeries.a* point)
	{
		// Only the string at offset 0 is constructed. The double at +8 and the ints at +16..+24
		// are left as they were.
		StringConstruct((NativeString*)point);
		return point;
	}

	internal unsafe static void ChartPointDestruct(ChartSeries.a* point)
	{
		DestroyString((NativeString*)point);
	}

	internal unsafe static void ChartSeriesAddPoint(ChartSeries* series, ChartSeries.a* point, int archive, int limit)
	{
		int wasEmpty;
		ChartSeries.a* copy, memory;
		// Emptiness is tested before the append, because afterwards the count can no longer be
		// zero.
		wasEmpty = *(int*)((nint)series + 16L) == 0 ? 1 : 0;
		// Each point is stored as its own 32-byte heap copy: the string is copied and then the
		// value and three ints. The caller keeps ownership of the point it passed in.
		memory = (ChartSeries.a*)OperatorNew(32u);
		if (memory != null)
		{
			StringConstruct((NativeString*)memory);
			copy = memory;
		}
		else
		{
			copy = null;
		}
		ConstructCopy((NativeString*)copy, (NativeString*)point);
		*(double*)((nint)copy + 8L) = *(double*)((nint)point + 8L);
		*(int*)((nint)copy + 16L) = *(int*)((nint)point + 16L);
		*(int*)((nint)copy + 20L) = *(int*)((nint)point + 20L);
		*(int*)((nint)copy + 24L) = *(int*)((nint)point + 24L);
		// Appends at the end. The array is at +8 and its size at +16, the same count
		// ChartSeriesGetCount reads.
		ObArraySetAtGrow((a*)((nint)series + 8L), *(int*)((nint)series + 8L + 8L), (e4q*)copy);
		// The maximum starts at the first point's value and only ever rises. For example, values
		// 3, 7, 5 leave 7.
		if (wasEmpty != 0)
		{
			*(double*)((nint)series + 32L) = *(double*)((nint)point + 8L);
		}
		else
		{
			if (*(double*)((nint)series + 32L) < *(double*)((nint)point + 8L))
			{
				*(double*)((nint)series + 32L) = *(double*)((nint)point + 8L);
			}
		}
		// The limit is applied after the append, so the new point is counted against it. The
		// archive argument is not used here.
		ChartSeriesApplyLimit(series, limit);
	}

	internal unsafe static void* ChartPointDeletingDestruct(ChartSeries.a* point, uint flags)
	{
		DestroyString((NativeString*)point);
		// Bit 1 of flags decides whether the memory is freed as well as destroyed.
		if ((flags & 1u) != 0u)
		{
			OperatorDelete((void*)point);
		}
		return (void*)point;
	}

	internal unsafe static int ChartSeriesGetCount(ChartSeries* series)
	{
		return *(int*)((nint)series + 16L);
	}

	internal unsafe static void SeriesSnapshotDestruct(SeriesSnapshot* entry)
	{
		// A snapshot holds its own series at +8, and that series is cleared on destruction.
		ChartSeriesClear((ChartSeries*)((nint)entry + 8L));
	}

	internal unsafe static void RecordedSeriesAddPoint(RecordedSeries* chart, ChartSeries.a* point, int archive, int limit)
	{
		// The flag at +76 marks that the previous point was an archive point. The next add first
		// calls ChartSeriesKeepNewest with 1 and clears the flag.
		if (*(int*)((nint)chart + 76L) != 0)
		{
			ChartSeriesKeepNewest((ChartSeries*)chart, 1);
			*(int*)((nint)chart + 76L) = 0;
		}
		// On an archive point, the current points are saved as a snapshot first, if archiving
		// (+72) is on, and only then is the new point added. The snapshot therefore excludes it.
		if (archive != 0)
		{
			*(int*)((nint)chart + 76L) = 1;
			if (*(int*)((nint)chart + 72L) != 0)
			{
				RecordedSeriesAddSnapshot(chart);
			}
		}
		ChartSeriesAddPoint((ChartSeries*)chart, point, archive, limit);
	}

	internal unsafe static void RecordedSeriesAddSnapshot(RecordedSeries* chart)
	{
		// An empty series produces no snapshot.
		if (ChartSeriesGetCount((ChartSeries*)chart) > 0)
		{
			SeriesSnapshot* entry;
			var memory = (SeriesSnapshot*)OperatorNew(80u);
			var constructed = false;
			try
			{
				if (memory != null)
				{
					entry = SeriesSnapshotConstruct(memory);
				}
				else
				{
					entry = null;
				}
				// If SeriesSnapshotConstruct throws, constructed stays false and the finally block
				// frees the 80-byte block so it is not lost.
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					OperatorDelete((void*)memory);
				}
			}
			SeriesSnapshotCopyPoints(entry, (ChartSeries*)chart);
			// Snapshots are appended to the array at +84 of the recorded series, whose size is at
			// +92.
			ObArraySetAtGrow((a*)((nint)chart + 84L), *(int*)((nint)chart + 84L + 8L), (e4q*)entry);
		}
	}

	internal unsafe static void* SeriesSnapshotDeletingDestruct(SeriesSnapshot* entry, uint flags)
	{
		SeriesSnapshotDestruct(entry);
		if ((flags & 1u) != 0u)
		{
			OperatorDelete((void*)entry);
		}
		return (void*)entry;
	}

	internal unsafe static bap* SignalChartVectorBegin(SignalChartVector* vector, bap* result)
	{
		// The vector keeps its owner at +0, its first element at +12, its end of used elements at
		// +16 and its end of storage at +20. An iterator is an (owner, position) pair. First must
		// not lie past last, or ThrowInvalidParameter is called.
		var position = (SignalChart**)*(int*)((nint)vector + 12L);
		*(int*)result = 0;
		if (!((nuint)(nint)position <= (uint)(*(int*)((nint)vector + 16L))))
		{
			ThrowInvalidParameter();
		}
		*(int*)result = *(int*)vector;
		*(int*)((nint)result + 4L) = (int)position;
		return result;
	}

	internal unsafe static bap* SignalChartVectorEnd(SignalChartVector* vector, bap* result)
	{
		var position = (SignalChart**)*(int*)((nint)vector + 16L);
		*(int*)result = 0;
		if (!((uint)(*(int*)((nint)vector + 12L)) <= (nuint)(nint)position))
		{
			ThrowInvalidParameter();
		}
		*(int*)result = *(int*)vector;
		*(int*)((nint)result + 4L) = (int)position;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(CheckedIterator* left, CheckedIterator* right)
	{
		// Both iterators must belong to the same nonzero owner, or ThrowInvalidParameter is
		// called. Only then are the positions compared.
		var container = (uint)(*(int*)left);
		if (container == 0 || (int)container != *(int*)right)
		{
			ThrowInvalidParameter();
		}
		return *(int*)((nint)left + 4L) != *(int*)((nint)right + 4L);
	}

	internal unsafe static void ContainerFreeProxy(amx* holder)
	{
		OperatorDelete(*(int*)holder);
	}

	internal unsafe static uint SignalChartVectorGetCapacity(SignalChartVector* vector)
	{
		var first = (uint)(*(int*)((nint)vector + 12L));
		int capacity;
		if (first == 0)
		{
			capacity = 0;
		}
		else
		{
			// Capacity is storage end minus first, in 4-byte slots. For example, 40 bytes give 10.
			// A vector with no storage reports 0.
			capacity = *(int*)((nint)vector + 20L) - (int)first >> 2;
		}
		return (uint)capacity;
	}

	internal unsafe static uint SignalChartVectorGetSize(SignalChartVector* vector)
	{
		// Size is (last - first) / 4, because each element is a 32-bit pointer.
		return (uint)(*(int*)((nint)vector + 16L) - *(int*)((nint)vector + 12L) >> 2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SignalChartVectorAllocate(SignalChartVector* vector, uint count)
	{
		*(int*)((nint)vector + 12L) = 0;
		*(int*)((nint)vector + 16L) = 0;
		*(int*)((nint)vector + 20L) = 0;
		// The pointers are cleared first, so a zero count leaves an empty vector and returns false
		// without allocating.
		if (count == 0)
		{
			return false;
		}
		// 1073741823 is the largest count whose byte size, count*4, still fits in 32 bits.
		// Anything larger throws.
		if (1073741823u < count)
		{
			ThrowVectorTooLong();
		}
		var storage = AllocatorAllocate((SignalChartAllocator*)((nint)vector + 8L), count);
		*(int*)((nint)vector + 12L) = (int)storage;
		*(int*)((nint)vector + 16L) = (int)storage;
		*(int*)((nint)vector + 20L) = (int)((int)count * 4 + (nint)storage);
		return true;
	}

	internal unsafe static void SignalChartVectorDestroyRange(SignalChartVector* vector, SignalChart** first, SignalChart** last)
	{
	}

	internal unsafe static void SignalChartVectorFreeStorage(SignalChartVector* vector)
	{
		// Frees the storage if there is any and then zeroes all three pointers, so the vector
		// reads as empty with no capacity.
		var storage = (uint)(*(int*)((nint)vector + 12L));
		if (storage != 0)
		{
			OperatorDelete(storage);
		}
		*(int*)((nint)vector + 12L) = 0;
		*(int*)((nint)vector + 16L) = 0;
		*(int*)((nint)vector + 20L) = 0;
	}

	internal unsafe static SignalChart** SignalChartVectorFillUninitialized(SignalChartVector* vector, SignalChart** destination, uint count, SignalChart** value)
	{
		SignalChart** current;
		var remaining = count;
		current = destination;
		if (0u < count)
		{
			do
			{
				*(int*)current = *(int*)value;
				remaining -= 1;
				current = (SignalChart**)((nint)current + 4L);
			} while (remaining > 0);
		}
		// Returns the slot just past the filled ones. For example, count 3 gives destination + 12
		// bytes, and count 0 gives destination itself.
		return (SignalChart**)((int)(count * 4u) + (nint)destination);
	}

	internal unsafe static amx* ContainerAllocateProxy(amx* holder, SignalChartAllocator* allocator)
	{
		var memory = OperatorNew(4u);
		ContainerProxy* node;
		var pending = (ContainerProxy*)memory;
		var constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)holder;
				node = (ContainerProxy*)memory;
			}
			else
			{
				node = null;
			}
			constructed = true;
		}
		finally
		{
			// If the store above throws, the block is released with placement delete before the
			// exception leaves.
			if (!constructed)
			{
				PlacementDelete((void*)pending, memory);
			}
		}
		*(int*)holder = (int)node;
		return holder;
	}

	internal unsafe static void ContainerFreeProxy(ew4* holder)
	{
		OperatorDelete(*(int*)holder);
	}

	internal unsafe static SignalChartAllocator* SignalChartAllocatorConstruct(SignalChartAllocator* allocator)
	{
		// The allocator has no state, so construction only returns the same pointer, and so does
		// the copy constructor below.
		return allocator;
	}

	internal unsafe static SignalChartAllocator* SignalChartAllocatorConstructCopy(SignalChartAllocator* allocator, SignalChartAllocator* other)
	{
		return allocator;
	}

	internal unsafe static bap* IteratorConstruct(bap* result, SignalChart** position, ContainerBase* vector)
	{
		*(int*)result = 0;
		// The position must lie between first (+12) and last (+16) of a non-null vector. The
		// iterator records the vector's owner field and the position.
		if ((vector == null) || ((uint)(*(int*)((nint)vector + 12L)) > (nuint)(nint)position || !((nuint)(nint)position <= (uint)(*(int*)((nint)vector + 16L)))))
		{
			ThrowInvalidParameter();
		}
		*(int*)result = *(int*)vector;
		*(int*)((nint)result + 4L) = (int)position;
		return result;
	}
}
