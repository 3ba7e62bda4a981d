// Stand-in for kernel32's critical sections: a co8 is a CRITICAL_SECTION (24 bytes) in the arena, +8 the recursion count,
// +12 the owning thread (a managed thread id); zeroed memory is an initialised, free section.
using System;
using System.Threading;

internal unsafe partial class Module1
{
	// EnterCriticalSection
	internal static void b(co8* section)
	{
		int thread = Environment.CurrentManagedThreadId;
		if (*(int*)((byte*)section + 12) != thread)
			while (Interlocked.CompareExchange(ref *(int*)((byte*)section + 12), thread, 0) != 0) Thread.Yield();
		*(int*)((byte*)section + 8) += 1;
	}

	// LeaveCriticalSection
	internal static void a(co8* section)
	{
		if ((*(int*)((byte*)section + 8) -= 1) == 0) Volatile.Write(ref *(int*)((byte*)section + 12), 0);
	}
}
