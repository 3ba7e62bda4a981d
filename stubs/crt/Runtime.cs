// C runtime / ATL stand-in: memcpy_s, memmove_s, wcsncpy, placement delete, atexit, _time64, the C++ library's vector
// pieces (allocator<T>::allocate, destroying a range, the checked iterator's +=) and the throws (_invalid_parameter_noinfo,
// AtlThrow, the length error) as real C# exceptions that carry what the originals carry; ATL's CAutoPtr::Free.
using System;
using System.Collections.Generic;

// _invalid_parameter_noinfo: a checked iterator or CRT parameter check failed
internal class InvalidParameterException : Exception { internal InvalidParameterException() : base("invalid parameter") { } }

// CAtlException (AtlThrow): carries the HRESULT
internal class AtlException : Exception
{
	internal readonly int Result;
	internal AtlException(int result) : base("HRESULT 0x" + result.ToString("X8")) { HResult = Result = result; }
}

// std::length_error
internal class LengthErrorException : Exception { internal LengthErrorException(string what) : base(what) { } }

internal unsafe partial class Module1
{
	private static readonly List<IntPtr> exitFunctions = new List<IntPtr>();

	// memcpy_s: returns the errno (0, EINVAL 22, ERANGE 34); the destination is cleared on failure
	internal static int CopyMemoryChecked(void* destination, uint destinationSize, void* source, uint count)
	{
		if (count == 0) return 0;
		// This stub only returns the errno, while the CRT's memcpy_s also calls the invalid
		// parameter handler on these errors.
		if (destination == null) return 22;
		if (source == null || destinationSize < count)
		{
			for (uint i = 0; i < destinationSize; i++) ((byte*)destination)[i] = 0;
			return source == null ? 22 : 34;
		}
		Buffer.MemoryCopy(source, destination, destinationSize, count);
		return 0;
	}

	// memmove_s, checked: overlapping ranges allowed, errors thrown through the errno map
	internal static void MoveMemoryChecked(void* destination, uint destinationSize, void* source, uint count)
	{
		int error = 0;
		if (count != 0)
		{
			if (destination == null || source == null) error = 22;
			else if (destinationSize < count) error = 34;
			else Buffer.MemoryCopy(source, destination, destinationSize, count);
		}
		CrtErrorCheck(error);
	}

	// wcsncpy: copies at most count characters, pads the rest with zeros (the callers terminate)
	internal static char* CopyWideString(char* destination, char* source, uint count)
	{
		uint i = 0;
		for (; i < count && source[i] != '\0'; i++) destination[i] = source[i];
		for (; i < count; i++) destination[i] = '\0';
		return destination;
	}

	// placement delete: the pair of a placement new, which frees nothing (its memory stays its allocator's or its vector's)
	internal static void PlacementDelete(void* memory, void* place) { }

	// the cleanup of a failed construction: hands the memory to its delete function
	internal static void CleanupFailedConstruction(delegate*<void*, void> release, void* memory) => release(memory);

	// atexit: the functions run in reverse order when the process ends
	internal static int AtExit(delegate*<void> function)
	{
		lock (exitFunctions)
		{
			if (exitFunctions.Count == 0)
			{
				AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
				{
					for (int i = exitFunctions.Count - 1; i >= 0; i--) ((delegate*<void>)exitFunctions[i])();
				};
			}
			exitFunctions.Add((IntPtr)function);
		}
		return 0;
	}

	// _time64(null): seconds since 1970
	internal static long Time64(int timer) => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	// _invalid_parameter_noinfo
	internal static void ThrowInvalidParameter() => throw new InvalidParameterException();

	// allocator<T>::allocate: count elements of size bytes, refusing a size past 4 GiB
	private static void* Allocate(uint count, uint size)
	{
		if (count != 0 && uint.MaxValue / count < size)
		{
			ThrowMemoryException();
		}
		return OperatorNew(count * size);
	}

	internal static pn* AllocatorAllocate(a2u* self, uint count) => (pn*)Allocate(count, 16u);

	internal static TrayFrame** AllocatorAllocate(TrayFrameAllocator* self, uint count) => (TrayFrame**)Allocate(count, 4u);

	internal static NativeString* AllocatorAllocate(StringAllocator* self, uint count) => (NativeString*)Allocate(count, 4u);

	// allocator<SignalChart*>::allocate
	internal unsafe static SignalChart** AllocatorAllocate(SignalChartAllocator* allocator, uint count)
	{
		return (SignalChart**)Allocate(count, 4u);
	}

	// destroys the 16-byte elements first..last: they hold plain values, cleared
	internal static void DestroyRange(uint first, int last, a2u* allocator, c4q tag)
	{
		for (int* element = (int*)first; element != (int*)last; element++)
		{
			*element = 0;
		}
	}

	// checked iterator += offset over a vector of 4-byte elements: the same checks as CheckedIterator's
	internal static void IteratorAdvance(TrayFrameConstIterator* self, int offset) => IteratorAdvance((CheckedIterator*)self, offset);

	internal static void IteratorAdvance(StringVectorConstIterator* self, int offset) => IteratorAdvance((CheckedIterator*)self, offset);

	// The checked vector iterator's +=: it must stay within its vector (first at 12, last at 16).
	internal unsafe static CheckedIterator* IteratorAdvance(CheckedIterator* iterator, int offset)
	{
		int proxy = *(int*)iterator;
		int vector = proxy == 0 ? 0 : *(int*)proxy;
		uint position = (uint)(*(int*)((byte*)iterator + 4) + offset * 4);
		if (vector == 0 || position > (uint)*(int*)(vector + 16) || position < (uint)*(int*)(vector + 12))
		{
			ThrowInvalidParameter();
		}
		*(int*)((byte*)iterator + 4) = (int)position;
		return iterator;
	}

	// AtlThrow(hr)
	internal static void AtlThrow(int result) => throw new AtlException(result);

	// ATL's CAutoPtr::Free, as ~CAutoPtr b(ctu*) calls it (the holder's end): what it holds is freed
	internal static void AutoPtrFree(ctu* self)
	{
		OperatorDelete((void*)*(int*)self);
		*(int*)self = 0;
	}

	// std::_Xlength_error
	internal static void ThrowLengthError(string what) => throw new LengthErrorException(what);

	// vector<T>::_Xlen of the CString, pn and TrayFrame* vectors, and std::_Xlength_error of the vector
	internal static void ThrowVectorTooLong() => ThrowLengthError("vector<T> too long");
}
