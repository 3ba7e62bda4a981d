// Stand-in for kernel32's critical sections and profile sections. A CriticalSection is a CRITICAL_SECTION (24 bytes) in the arena, +8 the
// recursion count, +12 the owning thread (a managed thread id); zeroed memory is an initialised, free section.
using System;
using System.Collections.Generic;
using System.Threading;

internal unsafe partial class Module1
{
	// EnterCriticalSection
	internal static void EnterCriticalSectionNative(CriticalSection* section)
	{
		int thread = Environment.CurrentManagedThreadId;
		if (*(int*)((byte*)section + 12) != thread)
			while (Interlocked.CompareExchange(ref *(int*)((byte*)section + 12), thread, 0) != 0) Thread.Yield();
		*(int*)((byte*)section + 8) += 1;
	}

	// LeaveCriticalSection
	internal static void LeaveCriticalSectionNative(CriticalSection* section)
	{
		if ((*(int*)((byte*)section + 8) -= 1) == 0) Volatile.Write(ref *(int*)((byte*)section + 12), 0);
	}

	// GetPrivateProfileSectionW(section, buffer, size, file): the section's "key=value" lines, each ended by a zero, then
	// a second zero; cut to fit size; returns the characters copied without the last zero
	internal static uint GetPrivateProfileSectionNative(char* section, char* buffer, uint size, char* file)
	{
		string path = new string(file), name = "[" + new string(section) + "]";
		var lines = new List<string>();
		bool inside = false;
		if (System.IO.File.Exists(path))
		{
			foreach (string line in System.IO.File.ReadAllLines(path))
			{
				string text = line.Trim();
				if (text.StartsWith("[")) inside = string.Equals(text, name, StringComparison.OrdinalIgnoreCase);
				else if (inside && text.Length > 0 && text[0] != ';') lines.Add(text);
			}
		}
		uint used = 0;
		foreach (string line in lines)
		{
			// When the section does not fit, this stub returns the characters copied, whereas
			// Windows returns size minus two.
			if (used + line.Length + 2 > size) break;
			for (int i = 0; i < line.Length; i++) buffer[used++] = line[i];
			buffer[used++] = '\0';
		}
		if (size > 0) buffer[used] = '\0';
		if (used == 0 && size > 1) buffer[1] = '\0';
		return used;
	}
}
