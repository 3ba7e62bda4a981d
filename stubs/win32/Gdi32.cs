// Stand-in for the Windows host (gdi32): pens, brushes, bitmaps, fonts and regions in a table; device contexts draw
// into the 32-bit pixel buffer (COLORREF 0x00BBGGRR values) of the bitmap selected into them.
using System;
using System.Collections.Generic;

internal static partial class Win32Host
{
	// SelectObject: returns the object of the same kind selected before.
	internal static int SelectObject(int dc, int handle)
	{
		HostDC context = DC(dc);
		HostGdi gdi = Object(handle);
		if (context == null || gdi == null) return 0;
		int old;
		switch (gdi.Kind)
		{
			case "pen": old = context.Pen; context.Pen = handle; break;
			case "brush": old = context.Brush; context.Brush = handle; break;
			case "bitmap": old = context.Bitmap; context.Bitmap = handle; break;
			case "font": old = context.Font; context.Font = handle; break;
			// Selecting a region or any other kind changes nothing here and answers 1, unlike
			// Windows, which makes a selected region the clip region and answers its complexity.
			default: return 1;
		}
		return old;
	}

	internal static int DeleteObject(int handle) { lock (Objects) return Objects.Remove(handle) ? 1 : 0; }

	// DeleteDC: the context and the bitmap it drew into.
	internal static int DeleteDC(int dc)
	{
		HostDC context = DC(dc);
		if (context == null) return 0;
		lock (DCs) DCs.Remove(dc);
		// The bitmap selected into the context is deleted along with it here, unlike Windows,
		// whose DeleteDC leaves the selected bitmap for its owner to delete.
		return DeleteObject(context.Bitmap);
	}

	internal static void Fill(int dc, int left, int top, int right, int bottom, uint color)
	{
		for (int y = top; y < bottom; y++) for (int x = left; x < right; x++) SetPixel(dc, x, y, color);
	}

	// Fills with a brush: solid colour, or its hatch lines (HS_HORIZONTAL 0 .. HS_DIAGCROSS 5) over the background.
	internal static void FillBrush(int dc, int left, int top, int right, int bottom, int brush)
	{
		HostGdi b = Object(brush);
		if (b == null || b.Style == 1) return; // BS_NULL
		HostDC c = DC(dc);
		for (int y = top; y < bottom; y++)
			for (int x = left; x < right; x++)
			{
				if (b.Hatch < 0) { SetPixel(dc, x, y, b.Color); continue; }
				int h = b.Hatch;
				bool on = ((h == 0 || h == 4) && (y & 7) == 0) || ((h == 1 || h == 4) && (x & 7) == 0) || ((h == 2 || h == 5) && ((x - y) & 7) == 0) || ((h == 3 || h == 5) && ((x + y) & 7) == 0);
				if (on) SetPixel(dc, x, y, b.Color);
				else if (c.BkMode == 2) SetPixel(dc, x, y, c.BackColor);
			}
	}

	// A line of the given width (Bresenham); xor inverts the pixels instead (focus rectangles).
	internal static void Line(int dc, int x0, int y0, int x1, int y1, uint color, int width, bool xor)
	{
		int dx = Math.Abs(x1 - x0), dy = -Math.Abs(y1 - y0), sx = x0 < x1 ? 1 : -1, sy = y0 < y1 ? 1 : -1, error = dx + dy, step = 0;
		while (x0 != x1 || y0 != y1)
		{
			if (xor) { if ((step++ & 1) == 0) SetPixel(dc, x0, y0, Pixel(dc, x0, y0) ^ 0xFFFFFF); }
			else Fill(dc, x0 - (width - 1) / 2, y0 - (width - 1) / 2, x0 + width / 2 + 1, y0 + width / 2 + 1, color);
			int e2 = 2 * error;
			if (e2 >= dy) { error += dy; x0 += sx; }
			if (e2 <= dx) { error += dx; y0 += sy; }
		}
	}

	// Outline with the selected pen (PS_NULL 5 draws none).
	internal static void Outline(int dc, int[] xs, int[] ys)
	{
		HostGdi pen = Object(DC(dc).Pen);
		if (pen != null && pen.Style == 5) return;
		for (int i = 0; i < xs.Length; i++)
		{
			int j = (i + 1) % xs.Length;
			Line(dc, xs[i], ys[i], xs[j], ys[j], pen == null ? 0u : pen.Color, pen == null ? 1 : Math.Max(pen.Width, 1), false);
		}
	}

	// Polygon: the interior filled with the selected brush (even-odd scan lines), then the outline.
	internal static void Polygon(int dc, int[] xs, int[] ys)
	{
		HostDC c = DC(dc);
		int top = int.MaxValue, bottom = int.MinValue;
		foreach (int y in ys) { top = Math.Min(top, y); bottom = Math.Max(bottom, y); }
		for (int y = top; y < bottom; y++)
		{
			List<int> crossings = new List<int>();
			for (int i = 0; i < xs.Length; i++)
			{
				int j = (i + 1) % xs.Length;
				if ((ys[i] <= y) != (ys[j] <= y)) crossings.Add(xs[i] + (y - ys[i]) * (xs[j] - xs[i]) / (ys[j] - ys[i]));
			}
			crossings.Sort();
			for (int k = 0; k + 1 < crossings.Count; k += 2) FillBrush(dc, crossings[k], y, crossings[k + 1], y + 1, c.Brush);
		}
		Outline(dc, xs, ys);
	}

	// StretchBlt (SRCCOPY and the others as a copy), nearest pixel.
	internal static void StretchBlt(int dc, int x, int y, int width, int height, int source, int sx, int sy, int sw, int sh)
	{
		if (width == 0 || height == 0) return;
		uint[] copy = new uint[Math.Abs(width * height)];
		for (int j = 0; j < Math.Abs(height); j++)
			for (int i = 0; i < Math.Abs(width); i++)
				copy[j * Math.Abs(width) + i] = Pixel(source, sx + i * sw / width, sy + j * sh / height);
		for (int j = 0; j < Math.Abs(height); j++)
			for (int i = 0; i < Math.Abs(width); i++)
				if (copy[j * Math.Abs(width) + i] != 0xFFFFFFFF) SetPixel(dc, x + i, y + j, copy[j * Math.Abs(width) + i]);
	}
}

internal partial class Module1
{
	internal static int CreatePenNative(int style, int width, uint color)
	{
		return Win32Host.AddObject(new HostGdi { Kind = "pen", Style = style, Width = width, Color = color & 0xFFFFFF });
	}

	internal static int CreateSolidBrushNative(uint color)
	{
		return Win32Host.AddObject(new HostGdi { Kind = "brush", Color = color & 0xFFFFFF });
	}

	internal static int CreateHatchBrushNative(int hatch, uint color)
	{
		return Win32Host.AddObject(new HostGdi { Kind = "brush", Style = 2, Hatch = hatch, Color = color & 0xFFFFFF });
	}

	internal static int CreateCompatibleBitmapNative(int dc, int width, int height)
	{
		// The dc argument is ignored, and each bitmap is a 32-bit buffer; Windows instead makes
		// the bitmap in the colour format of the device the dc belongs to.
		return Win32Host.CreateBitmap(width, height);
	}

	// CreateFontIndirect: a font of the LOGFONT's height (+0) and width (+4)
	internal unsafe static int CreateFontIndirectNative(LogFont* logFont)
	{
		return Win32Host.AddObject(new HostGdi { Kind = "font", Height = *(int*)logFont, Width = *(int*)((byte*)logFont + 4) });
	}

	// CreateRectRgn
	internal static int CreateRectRgnNative(int left, int top, int right, int bottom)
	{
		return Win32Host.AddObject(new HostGdi { Kind = "region", Style = left, Hatch = top, Width = right - left, Height = bottom - top });
	}

	// SetPixel: returns the colour set, 0xFFFFFFFF outside the bitmap
	internal static uint SetPixelNative(int dc, int x, int y, uint color)
	{
		if (Win32Host.Pixel(dc, x, y) == 0xFFFFFFFF) return 0xFFFFFFFF;
		Win32Host.SetPixel(dc, x, y, color);
		return color & 0xFFFFFF;
	}

	// GetObject: LOGPEN (16: style, width, 0, color), LOGBRUSH (12: style, color, hatch), BITMAP (24), into at most size bytes
	internal unsafe static int GetObjectNative(int handle, int size, void* buffer)
	{
		HostGdi gdi = Win32Host.Object(handle);
		if (gdi == null) return 0;
		int[] fields;
		switch (gdi.Kind)
		{
			case "pen": fields = new[] { gdi.Style, gdi.Width, 0, (int)gdi.Color }; break;
			case "brush": fields = new[] { gdi.Style, (int)gdi.Color, Math.Max(gdi.Hatch, 0) }; break;
			case "bitmap": fields = new[] { 0, gdi.Width, gdi.Height, gdi.Width * 4, 0x200001, 0 }; break;
			// Fonts and regions answer 0 here, unlike Windows, whose GetObject fills a LOGFONT for
			// a font handle.
			default: return 0;
		}
		if (buffer == null) return fields.Length * 4;
		int count = Math.Min(fields.Length, size / 4);
		for (int i = 0; i < count; i++) ((int*)buffer)[i] = fields[i];
		return count * 4;
	}

	// GetBkMode of the attribute DC
	internal static int QueryAttributeNative(int dc)
	{
		HostDC context = Win32Host.DC(dc);
		return context == null ? 0 : context.BkMode;
	}

	internal unsafe static void FillRectNative(int dc, Rect* rect, BrushHandle* brush)
	{
		int* r = (int*)rect;
		Win32Host.FillBrush(dc, r[0], r[1], r[2], r[3], (int)brush);
	}

	internal unsafe static void DrawFocusRectNative(int dc, Rect* rect)
	{
		int* r = (int*)rect;
		Win32Host.Line(dc, r[0], r[1], r[2] - 1, r[1], 0, 1, true);
		Win32Host.Line(dc, r[2] - 1, r[1], r[2] - 1, r[3] - 1, 0, 1, true);
		Win32Host.Line(dc, r[2] - 1, r[3] - 1, r[0], r[3] - 1, 0, 1, true);
		Win32Host.Line(dc, r[0], r[3] - 1, r[0], r[1], 0, 1, true);
	}

	internal unsafe static int PolygonNative(int dc, PointStruct* points, int count)
	{
		if (Win32Host.DC(dc) == null || count < 2) return 0;
		int[] xs = new int[count], ys = new int[count];
		for (int i = 0; i < count; i++) { xs[i] = ((int*)points)[2 * i]; ys[i] = ((int*)points)[2 * i + 1]; }
		Win32Host.Polygon(dc, xs, ys);
		return 1;
	}

	internal static int RectangleNative(int dc, int left, int top, int right, int bottom)
	{
		if (Win32Host.DC(dc) == null) return 0;
		Win32Host.FillBrush(dc, left + 1, top + 1, right - 1, bottom - 1, Win32Host.DC(dc).Brush);
		Win32Host.Outline(dc, new[] { left, right - 1, right - 1, left }, new[] { top, top, bottom - 1, bottom - 1 });
		return 1;
	}

	internal unsafe static int StretchBltNative(int dc, int x, int y, int width, int height, DeviceContextHandle* source, int sourceX, int sourceY, int sourceWidth, int sourceHeight, uint rasterOperation)
	{
		if (Win32Host.DC(dc) == null || Win32Host.DC((int)source) == null) return 0;
		// The raster operation is never passed on, so every code copies the source; Windows
		// combines source, destination and brush as the code asks.
		Win32Host.StretchBlt(dc, x, y, width, height, (int)source, sourceX, sourceY, sourceWidth, sourceHeight);
		return 1;
	}
}
