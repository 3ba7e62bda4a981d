// C runtime stand-in: one memory arena mapped below 2 GiB, so that every native address the program
// keeps in an `int` holds. operator new/delete/delete[] and malloc/free are served from it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[DllImport("libc", EntryPoint = "mmap")]
	private static extern IntPtr ArenaMap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

	private const int ArenaSize = 64 << 20;
	private static int arenaBase;
	private static int arenaTop;
	private static readonly Dictionary<uint, Stack<int>> arenaFree = new Dictionary<uint, Stack<int>>();

	// Allocates size bytes (zeroed) from the low arena; the block's size is kept in the 8 bytes before it.
	internal unsafe static void* ArenaAllocate(uint size)
	{
		lock (arenaFree)
		{
			if (arenaBase == 0)
			{
				// PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_FIXED_NOREPLACE
				IntPtr mapped = ArenaMap(new IntPtr(0x10000000), new UIntPtr(ArenaSize), 3, 0x02 | 0x20 | 0x100000, -1, IntPtr.Zero);
				if (mapped.ToInt64() != 0x10000000)
				{
					throw new OutOfMemoryException("the low memory arena could not be mapped");
				}
				arenaBase = arenaTop = 0x10000000;
			}
			uint rounded = (size + 7u) & ~7u;
			byte* block;
			if (arenaFree.TryGetValue(rounded, out Stack<int> free) && free.Count > 0)
			{
				block = (byte*)free.Pop();
			}
			else
			{
				if ((long)arenaTop + rounded + 8 > (long)arenaBase + ArenaSize)
				{
					// A full arena throws here, where malloc would return null.
					throw new OutOfMemoryException("the low memory arena is full");
				}
				block = (byte*)arenaTop + 8;
				arenaTop += (int)rounded + 8;
			}
			*(uint*)(block - 8) = rounded;
			// Blocks are zeroed here, unlike malloc and operator new, which leave new memory
			// uninitialized.
			for (uint i = 0; i < rounded; i++)
			{
				block[i] = 0;
			}
			return block;
		}
	}

	internal unsafe static void ArenaFree(void* memory)
	{
		if (memory == null)
		{
			return;
		}
		lock (arenaFree)
		{
			uint rounded = *(uint*)((byte*)memory - 8);
			if (!arenaFree.TryGetValue(rounded, out Stack<int> free))
			{
				arenaFree[rounded] = free = new Stack<int>();
			}
			free.Push((int)memory);
		}
	}

	// operator new
	internal unsafe static void* OperatorNew(uint size) => ArenaAllocate(size);

	// malloc
	internal unsafe static void* Malloc(uint size) => ArenaAllocate(size);

	// operator delete, as the files pass it: a pointer, or an address kept in an int
	internal unsafe static void OperatorDelete(void* memory) => ArenaFree(memory);

	internal unsafe static void OperatorDelete(int memory) => ArenaFree((void*)memory);

	internal unsafe static void OperatorDelete(uint memory) => ArenaFree((void*)memory);

	// operator delete[]
	internal static void OperatorDeleteArray(uint memory) => OperatorDelete(memory);

	// free
	internal unsafe static void Free(void* memory) => ArenaFree(memory);

	internal unsafe static void Free(int memory) => ArenaFree((void*)memory);
}
