// C runtime / ATL / MFC throw stand-in: memcpy_s, memmove_s, wcsncpy, placement delete, atexit, _time64 and the
// throws (AfxThrowMemoryException, AfxThrowInvalidArgException, _invalid_parameter_noinfo, AtlThrow, the length
// error, AfxThrowArchiveException) as real C# exceptions that carry what MFC's carry.
using System;
using System.Collections.Generic;

// CMemoryException (AfxThrowMemoryException)
internal class MemoryException : Exception { internal MemoryException() : base("out of memory") { } }

// CInvalidArgException (AfxThrowInvalidArgException)
internal class InvalidArgException : ArgumentException { internal InvalidArgException() : base("invalid argument") { } }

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

// CArchiveException (AfxThrowArchiveException): m_cause (3 = endOfFile ...) and the file name
internal class ArchiveException : Exception
{
	internal readonly int Cause;
	internal readonly string FileName;
	internal ArchiveException(int cause, string fileName) : base("archive exception, cause " + cause) { Cause = cause; FileName = fileName; }
}

internal unsafe partial class Module1
{
	private static readonly List<IntPtr> exitFunctions = new List<IntPtr>();

	// memcpy_s: returns the errno (0, EINVAL 22, ERANGE 34); the destination is cleared on failure
	internal static int a(void* destination, uint destinationSize, void* source, uint count)
	{
		if (count == 0) return 0;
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
	internal static void b(void* destination, uint destinationSize, void* source, uint count)
	{
		int error = 0;
		if (count != 0)
		{
			if (destination == null || source == null) error = 22;
			else if (destinationSize < count) error = 34;
			else Buffer.MemoryCopy(source, destination, destinationSize, count);
		}
		j(error);
	}

	// wcsncpy: copies at most count characters, pads the rest with zeros (the callers terminate)
	internal static char* a(char* destination, char* source, uint count)
	{
		uint i = 0;
		for (; i < count && source[i] != '\0'; i++) destination[i] = source[i];
		for (; i < count; i++) destination[i] = '\0';
		return destination;
	}

	// operator delete, as the cleanup of a failed new takes it
	internal static void ap(void* memory) => ArenaFree(memory);

	// placement delete: the pair of a placement new, which frees nothing (its memory stays its allocator's or its vector's)
	internal static void b(void* memory, void* place) { }

	internal static void PlacementDelete(void* memory, void* place) => b(memory, place);

	// the cleanup of a failed construction: hands the memory to its delete function
	internal static void a(delegate*<void*, void> release, void* memory) => release(memory);

	// atexit: the functions run in reverse order when the process ends
	internal static int b(delegate*<void> function)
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

	// AfxThrowMemoryException
	internal static void ap() => throw new MemoryException();

	// _invalid_parameter_noinfo
	internal static void af() => throw new InvalidParameterException();

	// AfxThrowInvalidArgException
	internal static void ad() => throw new InvalidArgException();

	internal static void ThrowInvalidArgument() => ad();

	// AtlThrow(hr)
	internal static void c(int result) => throw new AtlException(result);

	// std::_Xlength_error
	internal static void ThrowLengthError(string what) => throw new LengthErrorException(what);

	// vector<T>::_Xlen of the CString, pn and feo* vectors
	internal static void ars() => ThrowLengthError("vector<T> too long");

	internal static void a61() => ThrowLengthError("vector<T> too long");

	internal static void az3() => ThrowLengthError("vector<T> too long");

	// AfxThrowArchiveException(cause, fileName)
	internal static void a(int cause, int fileName) =>
		throw new ArchiveException(cause, fileName == 0 ? null : new string((char*)fileName));

	internal static void ThrowArchiveException(int cause, int fileName) => a(cause, fileName);
}
