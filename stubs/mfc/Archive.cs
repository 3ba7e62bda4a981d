// Stand-in for MFC's CArchive (Archive) over a CFile on a real file, and AfxThrowArchiveException
// (CArchiveException as a real C# exception).
// CFile (e4q as the archive takes it, 16 bytes): +4 GCHandle (int) of its FileStream, +12 file name (CString).
// CArchive (Archive, 28 bytes): +4 the CFile, +24 mode (bit 0 set: loading). The constructor loads from a file opened
// for reading only and stores into any other. Data goes to the stream directly, in MFC's byte format.
using System;
using System.IO;
using System.Runtime.InteropServices;

// CArchiveException (AfxThrowArchiveException): m_cause (3 = endOfFile ...) and the file name
internal class ArchiveException : Exception
{
	internal readonly int Cause;
	internal readonly string FileName;
	internal ArchiveException(int cause, string fileName) : base("archive exception, cause " + cause) { Cause = cause; FileName = fileName; }
}

internal unsafe partial class Module1
{
	// CFile::Open(path, modeRead or modeCreate|modeWrite)
	internal static e4q* ArchiveFileOpen(string path, int loading)
	{
		FileStream stream = loading != 0 ? new FileStream(path, FileMode.Open, FileAccess.Read) : new FileStream(path, FileMode.Create, FileAccess.Write);
		byte* file = (byte*)OperatorNew(16u);
		*(int*)(file + 4) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(stream));
		fixed (char* name = path) StringAssign((NativeString*)(file + 12), name);
		return (e4q*)file;
	}

	// CFile::Close and delete
	internal static void ArchiveFileClose(e4q* file)
	{
		GCHandle handle = GCHandle.FromIntPtr((System.IntPtr)(*(int*)((byte*)file + 4)));
		((FileStream)handle.Target).Dispose();
		handle.Free();
		DestroyString((NativeString*)((byte*)file + 12));
		OperatorDelete(file);
	}

	private static FileStream ArchiveStream(Archive* self) =>
		(FileStream)GCHandle.FromIntPtr((System.IntPtr)(*(int*)(*(int*)((byte*)self + 4) + 4))).Target;

	// CArchive(pFile, mode)
	internal static void ArchiveConstruct(Archive* self, e4q* file)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = (int)file;
		FileStream stream = (FileStream)GCHandle.FromIntPtr((System.IntPtr)(*(int*)((byte*)file + 4))).Target;
		*(int*)((byte*)self + 24) = stream.CanWrite ? 0 : 1;
	}

	// CArchive::Read: the bytes read, fewer at the end of the file
	internal static uint ArchiveRead(Archive* self, void* buffer, uint count)
	{
		FileStream stream = ArchiveStream(self);
		byte[] data = new byte[count];
		int total = 0, read;
		while (total < count && (read = stream.Read(data, total, (int)count - total)) > 0) total += read;
		Marshal.Copy(data, 0, (System.IntPtr)buffer, total);
		return (uint)total;
	}

	// CArchive::Write
	internal static void ArchiveWrite(Archive* self, void* buffer, uint count)
	{
		byte[] data = new byte[count];
		Marshal.Copy((System.IntPtr)buffer, data, 0, (int)count);
		ArchiveStream(self).Write(data, 0, (int)count);
	}

	// AfxThrowArchiveException(cause, fileName)
	internal static void ThrowArchiveException(int cause, int fileName) =>
		throw new ArchiveException(cause, fileName == 0 ? null : new string((char*)fileName));

	// reads size bytes or throws the end-of-file archive exception with the file's name
	private static uint ArchiveReadValue(Archive* self, uint size)
	{
		uint value = 0;
		if (ArchiveRead(self, &value, size) != size) ThrowArchiveException(3, *(int*)(*(int*)((byte*)self + 4) + 12));
		return value;
	}

	private static void ArchiveWriteValue(Archive* self, uint value, uint size) => ArchiveWrite(self, &value, size);

	// CArchive::WriteCount
	internal static void ArchiveWriteCount(Archive* self, uint count)
	{
		if (count < 0xFFFF) ArchiveWriteValue(self, count, 2);
		else
		{
			ArchiveWriteValue(self, 0xFFFF, 2);
			ArchiveWriteValue(self, count, 4);
		}
	}

	// CArchive::ReadCount
	internal static uint ArchiveReadCount(Archive* self)
	{
		uint count = ArchiveReadValue(self, 2);
		return count != 0xFFFF ? count : ArchiveReadValue(self, 4);
	}

	// AfxWriteStringLength(ar, length, unicode)
	internal static void ArchiveWriteStringLength(Archive* self, uint length, int unicode)
	{
		if (unicode != 0)
		{
			ArchiveWriteValue(self, 0xFF, 1);
			ArchiveWriteValue(self, 0xFFFE, 2);
		}
		if (length < 0xFF) ArchiveWriteValue(self, length, 1);
		else
		{
			ArchiveWriteValue(self, 0xFF, 1);
			if (length < 0xFFFE) ArchiveWriteValue(self, length, 2);
			else
			{
				ArchiveWriteValue(self, 0xFFFF, 2);
				ArchiveWriteValue(self, length, 4);
			}
		}
	}

	// CArchive::WriteObject: null tag 0, else new-class tag 0xFFFF, schema, name length, name (the class's
	// data follows from its own Serialize)
	internal static void ArchiveWriteObject(Archive* self, e4q* item, RuntimeClass* itemClass)
	{
		if (item == null)
		{
			ArchiveWriteValue(self, 0, 2);
			return;
		}
		sbyte* name = (sbyte*)*(int*)itemClass;
		uint length = 0;
		while (name[length] != 0) length++;
		// Every object gets the full new-class tag, schema and name, even when its class or the
		// object itself was already stored. MFC writes a class index for a repeated class and a
		// back-reference for a repeated object.
		ArchiveWriteValue(self, 0xFFFF, 2);
		ArchiveWriteValue(self, *(uint*)((byte*)itemClass + 8), 2);
		ArchiveWriteValue(self, length, 2);
		// MFC's WriteObject then calls the object's Serialize; this stub writes only the class, so
		// the caller stores the data itself.
		ArchiveWrite(self, name, length);
	}

	// CArchive::ReadObject(pClassRefRequested): a class not registered, of another schema or not built on the
	// asked one gives the bad-class (6) / bad-schema (7) archive exception
	internal static e4q* ArchiveReadObject(Archive* self, RuntimeClass* requested)
	{
		if (ArchiveReadValue(self, 2) == 0) return null;
		uint schema = ArchiveReadValue(self, 2);
		uint length = ArchiveReadValue(self, 2);
		sbyte* name = stackalloc sbyte[(int)length + 1];
		if (ArchiveRead(self, name, length) != length) ThrowArchiveException(3, *(int*)(*(int*)((byte*)self + 4) + 12));
		name[length] = 0;
		RuntimeClass* found = RuntimeClassFind(new string(name));
		int fileName = *(int*)(*(int*)((byte*)self + 4) + 12);
		if (found == null || (requested != null && RuntimeClassIsDerivedFrom(found, requested) == 0)) ThrowArchiveException(6, fileName);
		if ((ushort)*(uint*)((byte*)found + 8) != schema) ThrowArchiveException(7, fileName);
		// Unlike MFC's ReadObject, the new object's Serialize is not called here. The caller must
		// read the object's data.
		return CreateObject(found);
	}
}
