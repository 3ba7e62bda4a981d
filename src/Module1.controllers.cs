/*
 * Helpers that work on native objects through raw pointers and fixed byte offsets. They cover
 * archive serialization of fixed-size element arrays, overflow-checked multiplication, CRT
 * error-code checks, lock-guarded setters for controller state and settings, a worker thread's
 * creation, callback and stop sequence, and a network frame window's timers and posted messages.
 * Each object's layout is shared only through these offsets, so a field that moves must be updated
 * in every helper that touches it. Several controllers pair a critical section with the field it
 * guards, and the setters shown for them enter and leave that section around the write.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
  /// <summary>
  /// Reads or writes count elements of 8 bytes each as raw bytes. Bit 0 of the int at archive
  /// offset 24 picks the direction: clear writes, set reads. A non-zero count with a null buffer
  /// throws before any I/O, and a zero count does nothing.
  /// </summary>
  internal static void SerializeNetworkElements(Archive* archive, NetworkEntry.a* elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.ThrowInvalidArgument();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      NetworkEntry.a* current = elements;
      for (uint remaining = (uint) count; remaining > 0U; )
      {
        // Each pass is capped at 268435455 elements so that chunk * 8 is at most 2147483640 bytes,
        // which fits a signed 32-bit size. A count of 300000000 takes one full chunk and then
        // 31564545.
        uint chunk = remaining < 268435455U ? remaining : 268435455U;
        Module1.ArchiveWrite(archive, (void*) current, chunk * 8U);
        remaining -= chunk;
        current = (NetworkEntry.a*) ((byte*) current + chunk * 8U);
      }
    }
    else
    {
      NetworkEntry.a* current = elements;
      for (uint remaining = (uint) count; remaining > 0U; )
      {
        uint chunk = remaining < 268435455U ? remaining : 268435455U;
        uint byteCount = chunk * 8U;
        // A short read raises an archive exception with code 3, and the loop stops there.
        if (Module1.ArchiveRead(archive, (void*) current, byteCount) != byteCount)
        {
          Module1.ThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current = (NetworkEntry.a*) ((byte*) current + byteCount);
      }
    }
  }

  /// <summary>
  /// The multiply is done in 64 bits so overflow can be seen. 65536 * 65536 = 4294967296 exceeds
  /// uint.MaxValue and throws with the fixed error code, while 65535 * 65537 = 4294967295 just
  /// fits.
  /// </summary>
  internal static uint AtlMultiplyThrow(uint left, uint right)
  {
    ulong product = (ulong) left * (ulong) right;
    uint result = 0;
    if (product <= (ulong) uint.MaxValue)
      result = (uint) product;
    else
      Module1.AtlThrow(-2147024809);
    return result;
  }

  /// <summary>
  /// Non-throwing variant of AtlMultiplyThrow. On overflow it returns the same error code and
  /// leaves *result unwritten; on success it stores the product and returns 0.
  /// </summary>
  internal static int AtlMultiply(uint* result, uint left, uint right)
  {
    ulong num = (ulong) left * (ulong) right;
    if (num > (ulong) uint.MaxValue)
      return -2147024809;
    *result = (uint) num;
    return 0;
  }

  /// <summary>
  /// Codes 0 and 80 from CopyMemoryChecked count as success. Every other code ends in a thrown
  /// exception, and code 12 raises the memory exception first.
  /// </summary>
  internal static void CopyMemoryOrThrow(void* destination, uint destinationSize, void* source, uint count)
  {
    switch (Module1.CopyMemoryChecked(destination, destinationSize, source, count))
    {
      case 0:
      case 80:
        return;
      case 12:
        Module1.ThrowMemoryException();
        Module1.ThrowInvalidArgument();
        break;
      case 22:
      case 34:
        Module1.ThrowInvalidArgument();
        break;
    }
    Module1.ThrowInvalidArgument();
  }

  internal static void* CrtAllocatorAllocate(uint size) => Module1.Malloc(size);

  internal static void CrtAllocatorFree(void* memory) => Module1.Free(memory);

  internal static long TimestampGetTime(Timestamp* value) => *(long*) value;

  internal static Archive* ArchiveInit(Archive* archive, e4q* file)
  {
    Module1.ArchiveConstruct(archive, file);
    return archive;
  }

  /// <summary>
  /// Returns only bit 0 of the flags at offset 24, the same bit the serializers test to choose
  /// reading over writing.
  /// </summary>
  internal static int ArchiveIsLoading(Archive* archive) => *(int*) ((byte*) archive + 24) & 1;

  /// <summary>
  /// Passes 0 and 80 back unchanged. Every other code goes to a throw helper, so the returns after
  /// those calls are reached only if the helpers return.
  /// </summary>
  internal static int CrtErrorCheck(int errorCode)
  {
    switch (errorCode)
    {
      case 0:
      case 80:
        return errorCode;
      case 12:
        Module1.ThrowMemoryException();
        Module1.ThrowInvalidArgument();
        return errorCode;
      case 22:
      case 34:
        Module1.ThrowInvalidArgument();
        return errorCode;
    }
    Module1.ThrowInvalidArgument();
    return 0;
  }

  /// <summary>
  /// Returns 0 when AfxGetThread yields 0. Otherwise it loads the pointer at offset 64 of the
  /// module thread state, zeroes that object's ints at offsets 40 and 44 if the pointer is
  /// non-null, and returns 1.
  /// </summary>
  internal static int fg()
  {
    if (Module1.AfxGetThread() == 0)
      return 0;
    eo6* state = (eo6*) *(int*) ((byte*) Module1.AfxGetModuleThreadState() + 64);
    if (state != null)
    {
      *(int*) ((byte*) state + 40) = 0;
      *(int*) ((byte*) state + 44) = 0;
    }
    return 1;
  }

  internal static e9* c(cj* instance) => (e9*) instance;

  internal static int f(akb* instance) => 1;

  /// <summary>
  /// Returns an interior pointer 16 bytes into instance, whereas d(akb*) dereferences the pointer
  /// stored at offset 12.
  /// </summary>
  internal static cj* e(akb* instance) => (cj*) ((byte*) instance + 16);

  internal static cas* d(akb* instance) => (cas*) *(int*) ((byte*) instance + 12);

  internal static e9* d(dsm* instance) => (e9*) ((byte*) instance + 96);

  internal static void c(k2* instance) => Module1.WinThreadStopAndWait((cas*) instance);

  internal static void a(dlp* instance, fkk* value) => *(int*) ((byte*) instance + 4) = (int) value;

  internal static void b(dsm* instance) => Module1.CloseHandleNative(*(int*) ((byte*) instance + 100));

  /// <summary>
  /// Ignores message and value and posts a quit with exit code 0.
  /// </summary>
  internal static void a(k2* instance, uint message, int value) => Module1.PostQuitMessageNative(0);

  /// <summary>
  /// The thread id comes from offset 48 of window, the same offset WorkerThreadStop posts to.
  /// </summary>
  internal static int WinThreadPostThreadMessage(cas* window, uint message, uint wParam, int lParam)
  {
    return Module1.PostThreadMessageNative((uint) *(int*) ((byte*) window + 48), message, wParam, lParam);
  }

  internal static int EventSet(e9* instance) => Module1.SetEventNative(*(int*) ((byte*) instance + 4));

  /// <summary>
  /// Copies the header at offset 0 and the record at offset 36 through their own assign helpers,
  /// then copies the ints at 100 and 104 directly. ProfileGetSnapshot and ProfileRestoreSnapshot
  /// capture and replay this same set of parts.
  /// </summary>
  internal static dia* ProfileAssign(dia* target, dia* source)
  {
    Module1.ProfileHeaderAssign((ProfileHeader*) target, (ProfileHeader*) source);
    Module1.ProfileRecordAssign((any*) ((byte*) target + 36), (any*) ((byte*) source + 36));
    *(int*) ((byte*) target + 100) = *(int*) ((byte*) source + 100);
    *(int*) ((byte*) target + 104) = *(int*) ((byte*) source + 104);
    return target;
  }

  internal static fs9* WorkerThreadGetFrame(WorkerThread* worker) => (fs9*) *(int*) ((byte*) worker + 72);

  /// <summary>
  /// Allocates 120 bytes and constructs a worker in them. The flag stays false only if
  /// WorkerThreadConstruct throws; the finally block then passes the block and OperatorDelete to
  /// CleanupFailedConstruction. A null allocation returns null without constructing anything.
  /// </summary>
  internal static e4q* WorkerThreadCreateObject()
  {
    WorkerThread* memory = (WorkerThread*) Module1.OperatorNew(120U);
    bool constructed = false;
    WorkerThread* result;
    try
    {
      if (memory != null)
      {
        result = Module1.WorkerThreadConstruct(memory);
        constructed = true;
      }
      else
      {
        result = null;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        Module1.CleanupFailedConstruction((delegate*<void*, void>) &Module1.OperatorDelete, (void*) memory);
    }
    return (e4q*) result;
  }

  internal static RuntimeClass* WorkerThreadGetRuntimeClass() => Module1.WorkerThreadClass();

  /// <summary>
  /// Reuses the GCHandle whose value is stored at offset 104 and repoints its Target to callback,
  /// so that handle must already be allocated. The three pointers go into offsets 108, 112 and 116.
  /// </summary>
  internal static void WorkerThreadSetCallback(WorkerThread* worker, cuy callback, aih* first, WindowHandle* second, b1b* third)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) ((byte*) worker + 104));
    handle.Target = (object) callback;
    *(int*) ((byte*) worker + 108) = (int) first;
    *(int*) ((byte*) worker + 112) = (int) second;
    *(int*) ((byte*) worker + 116) = (int) third;
  }

  /// <summary>
  /// Runs under the critical section at offset 80. Only when the flag at 68 is non-zero does it
  /// clear the flag, post message 37768 to the thread id at 48, and wait with no timeout on the
  /// handle at 44. The lock is held across the wait, so a second caller blocks until the first stop
  /// finishes, then sees the flag cleared and skips the post.
  /// </summary>
  internal static void WorkerThreadStop(WorkerThread* worker)
  {
    WorkerThread* lockObject = (WorkerThread*) ((byte*) worker + 80);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    if (*(int*) ((byte*) worker + 68) != 0)
    {
      *(int*) ((byte*) worker + 68) = 0;
      Module1.PostThreadMessageNative((uint) *(int*) ((byte*) worker + 48), 37768U, 0U, 0);
      Module1.WaitForSingleObjectNative(*(int*) ((byte*) worker + 44), uint.MaxValue);
    }
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static void WorkerThreadOnStopMessage(WorkerThread* worker, uint message, int value)
  {
    Module1.PostQuitMessageNative(0);
  }

  internal static int StatusPopupGetShown(StatusPopup* instance) => *(int*) ((byte*) instance + 8);

  internal static void a(e38* instance, dk3* value)
  {
    Module1.c((dk3*) ((byte*) instance + 4), value);
  }

  internal static dk3* i(e38* instance) => (dk3*) ((byte*) instance + 4);

  /// <summary>
  /// Returns 1 only when the state at offset 24 equals 1. a(e38, DeviceReadyState) writes that
  /// field under the lock at offset 28.
  /// </summary>
  internal static int b(e38* instance) => *(int*) ((byte*) instance + 24) == 1 ? 1 : 0;

  internal static int a(e38* instance) => *(int*) ((byte*) instance + 52);

  internal static void a(e38* instance, int value)
  {
  }

  internal static void a(e38* instance, DeviceReadyState state)
  {
    // The critical section lives at offset 28, right after the state field at 24 that it guards.
    e38* lockObject = (e38*) ((byte*) instance + 28);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 24) = (int) state;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  /// <summary>
  /// Follows the pointer at offset 4 and returns the address 4 bytes past where it points.
  /// </summary>
  internal static dk3* b(d7g* instance) => (dk3*) (*(int*) ((byte*) instance + 4) + 4);

  internal static int hrl(d7g* instance) => 1;

  internal static void a(y7* instance, cjp* value)
  {
    Module1.c((cjp*) ((byte*) instance + 4), value);
  }

  internal static cjp* h(y7* instance) => (cjp*) ((byte*) instance + 4);

  /// <summary>
  /// Returns 1 only when the state at offset 48 equals 1. a(y7, DeviceReadyState) sets that field
  /// under the lock at 52.
  /// </summary>
  internal static int a(y7* instance) => *(int*) ((byte*) instance + 48) == 1 ? 1 : 0;

  internal static void b(y7* instance, int value)
  {
  }

  internal static void a(y7* instance, int value)
  {
  }

  internal static int g(y7* instance) => 0;

  internal static int a(cze* instance) => *(int*) ((byte*) instance + 104);

  internal static int a(cms* instance) => *(int*) ((byte*) instance + 104);

  internal static int a(zw* instance) => *(int*) ((byte*) instance + 104);

  /// <summary>
  /// Reads byte 29; b(ddc*, byte) writes the neighbouring byte 30, not this one.
  /// </summary>
  internal static byte f(ddc* instance) => *((byte*) instance + 29);

  internal static void b(ddc* instance, byte value) => *((byte*) instance + 30) = value;

  internal static void a(y7* instance, DeviceReadyState state)
  {
    y7* lockObject = (y7*) ((byte*) instance + 52);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 48) = (int) state;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static int a(ckv* instance) => 1;

  /// <summary>
  /// Normalises the int at offset 12 of the application module state to 0 or 1.
  /// </summary>
  internal static int AfxOleGetUserCtrl() => *(int*) ((byte*) Module1.AfxGetAppModuleState() + 12) == 0 ? 0 : 1;

  internal static int c(cms* instance) => Module1.AfxOleCanExitApp();

  internal static cjp* e(asf* instance) => (cjp*) (*(int*) ((byte*) instance + 4) + 4);

  /// <summary>
  /// Returns the string stored 8 bytes into the list node that position points to. A null position
  /// throws.
  /// </summary>
  internal static NativeString* StringListGetAt(StringList* list, Position* position)
  {
    if (position == null)
      Module1.ThrowInvalidArgument();
    return (NativeString*) ((byte*) position + 8);
  }

  /// <summary>
  /// Steps to the next 32-byte entry and copies it into the iterator. The index at offset 28 is
  /// incremented before use, so it must start at -1 for entry 0 to be read first. When the index
  /// reaches the end value at 36, the call returns 0 and the iterator keeps its previous fields.
  /// </summary>
  internal static int a(cde* iterator)
  {
    int found = 0;
    ++*(int*) ((byte*) iterator + 28);
    uint index = (uint) *(int*) ((byte*) iterator + 28);
    if ((int) index != *(int*) ((byte*) iterator + 36))
    {
      found = 1;
      // The entry address is the base at offset 32 plus index * 32, so index 2 lands 64 bytes in.
      bvp* entry = (bvp*) ((int) (index * 32U) + *(int*) ((byte*) iterator + 32));
      Module1.StringAssign((NativeString*) iterator, *(int*) entry);
      Module1.StringAssign((NativeString*) ((byte*) iterator + 8), *(int*) ((byte*) entry + 24));
      Module1.StringAssign((NativeString*) ((byte*) iterator + 4), *(int*) ((byte*) entry + 8));
      *(int*) ((byte*) iterator + 12) = *(int*) ((byte*) entry + 4) & 15;
      int flag = (*(int*) ((byte*) entry + 4) & int.MinValue) != 0 ? 1 : 0;
      *(int*) ((byte*) iterator + 24) = flag;
      *(int*) ((byte*) iterator + 20) = *(int*) ((byte*) entry + 16);
      *(int*) ((byte*) iterator + 16) = *(int*) ((byte*) entry + 20);
    }
    return found;
  }

  internal static void ProfileSettingsMapRemoveAll(ProfileSettingsMap* map) => Module1.StringMapRemoveAll((StringMap*) map);

  internal static int g(ProfileController* instance) => 1;

  /// <summary>
  /// Assigns the settings at offset 104 without taking a lock, then clears the running flag at 156
  /// under the critical section at 80. ProfileControllerSetRunning writes the same flag under the
  /// same lock.
  /// </summary>
  internal static int ProfileControllerUpdateSettings(ProfileController* instance, ProfileSettings* value)
  {
    Module1.ProfileSettingsAssign((ProfileSettings*) ((byte*) instance + 104), value);
    ProfileController* lockObject = (ProfileController*) ((byte*) instance + 80);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 156) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
    return 1;
  }

  internal static void ProfileControllerSetSettings(ProfileController* instance, ProfileSettings* value)
  {
    Module1.ProfileSettingsAssign((ProfileSettings*) ((byte*) instance + 104), value);
    ProfileController* lockObject = (ProfileController*) ((byte*) instance + 80);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 156) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  /// <summary>
  /// The ready state at 52 has its own critical section at 56, separate from the one at 80 that
  /// guards the running flag.
  /// </summary>
  internal static void ProfileControllerSetReadyState(ProfileController* instance, DeviceReadyState state)
  {
    ProfileController* lockObject = (ProfileController*) ((byte*) instance + 56);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 52) = (int) state;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static void ProfileControllerSetRunning(ProfileController* instance, int value)
  {
    ProfileController* lockObject = (ProfileController*) ((byte*) instance + 80);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 156) = value;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static ProfileController.a* ProfileControllerEntryConstruct(ProfileController.a* entry)
  {
    Module1.ProfileSettingsConstruct((ProfileSettings*) entry);
    return entry;
  }

  /// <summary>
  /// Destructs the entry, and frees its memory only when bit 0 of flags is set. With flags 0 the
  /// storage is left to its owner, and the pointer is returned in both cases.
  /// </summary>
  internal static void* ProfileControllerEntryDeletingDestruct(ProfileController.a* entry, uint flags)
  {
    Module1.ProfileControllerEntryDestruct(entry);
    if ((flags & 1U) != 0U)
      Module1.OperatorDelete((void*) entry);
    return (void*) entry;
  }

  /// <summary>
  /// Advances position through the underlying string map and writes the key and the settings
  /// pointer through the out parameters.
  /// </summary>
  internal static void ProfileSettingsMapGetNextAssoc(ProfileSettingsMap* map, Position** position, NativeString* key, ProfileSettings** value)
  {
    Module1.StringMapGetNextAssoc((StringMap*) map, position, key, (void**) value);
  }

  internal static char* d(char* text) => text;

  internal static int c(ServiceController* instance) => 1;

  /// <summary>
  /// Unlike the locked controllers here, this one assigns the settings at 8 and clears the flag at
  /// 16 without any critical section.
  /// </summary>
  internal static int ServiceControllerUpdateSettings(ServiceController* instance, ServiceSettings* value)
  {
    Module1.ServiceSettingsAssign((ServiceSettings*) ((byte*) instance + 8), value);
    *(int*) ((byte*) instance + 16) = 0;
    return 1;
  }

  internal static void ServiceControllerSetSettings(ServiceController* instance, ServiceSettings* value)
  {
    Module1.ServiceSettingsAssign((ServiceSettings*) ((byte*) instance + 8), value);
    *(int*) ((byte*) instance + 16) = 0;
  }

  internal static int hrr(AdapterController* instance) => 1;

  /// <summary>
  /// Follows the profile controller's order with other offsets: the settings at 56 are assigned
  /// unlocked, then the flag at 76 is cleared under the lock at 32.
  /// </summary>
  internal static int AdapterControllerUpdateSettings(AdapterController* instance, AdapterSettings* value)
  {
    Module1.AdapterSettingsAssign((AdapterSettings*) ((byte*) instance + 56), value);
    AdapterController* lockObject = (AdapterController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 76) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
    return 1;
  }

  internal static void AdapterControllerSetSettings(AdapterController* instance, AdapterSettings* value)
  {
    Module1.AdapterSettingsAssign((AdapterSettings*) ((byte*) instance + 56), value);
    AdapterController* lockObject = (AdapterController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 76) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  /// <summary>
  /// The ready state at 4 is guarded by the critical section at 8, not by the one at 32.
  /// </summary>
  internal static void AdapterControllerSetReadyState(AdapterController* instance, DeviceReadyState state)
  {
    AdapterController* lockObject = (AdapterController*) ((byte*) instance + 8);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 4) = (int) state;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static void AdapterControllerSetRunning(AdapterController* instance, int value)
  {
    AdapterController* lockObject = (AdapterController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 76) = value;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  /// <summary>
  /// The entry's payload is a single string constructed in place; both destruct helpers below
  /// destroy just that string.
  /// </summary>
  internal static AdapterController.a* AdapterControllerEntryConstruct(AdapterController.a* entry)
  {
    Module1.StringConstruct((NativeString*) entry);
    return entry;
  }

  internal static void* AdapterControllerEntryDeletingDestruct(AdapterController.a* entry, uint flags)
  {
    Module1.DestroyString((NativeString*) entry);
    if ((flags & 1U) != 0U)
      Module1.OperatorDelete((void*) entry);
    return (void*) entry;
  }

  internal static void AdapterControllerEntryDestruct(AdapterController.a* entry) => Module1.DestroyString((NativeString*) entry);

  internal static void ConnectionSettingsMapRemoveAll(ConnectionSettingsMap* map) => Module1.StringMapRemoveAll((StringMap*) map);

  internal static int g(ConnectionController* instance) => 1;

  /// <summary>
  /// Assigns the settings at 56, then clears the running flag at 100 under the critical section at
  /// 32.
  /// </summary>
  internal static int ConnectionControllerUpdateSettings(ConnectionController* instance, ConnectionSettings* value)
  {
    Module1.ConnectionSettingsAssign((ConnectionSettings*) ((byte*) instance + 56), value);
    ConnectionController* lockObject = (ConnectionController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 100) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
    return 1;
  }

  internal static void ConnectionControllerSetSettings(ConnectionController* instance, ConnectionSettings* value)
  {
    Module1.ConnectionSettingsAssign((ConnectionSettings*) ((byte*) instance + 56), value);
    ConnectionController* lockObject = (ConnectionController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 100) = 0;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static void ConnectionControllerSetReadyState(ConnectionController* instance, DeviceReadyState state)
  {
    ConnectionController* lockObject = (ConnectionController*) ((byte*) instance + 8);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 4) = (int) state;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static void ConnectionControllerSetRunning(ConnectionController* instance, int value)
  {
    ConnectionController* lockObject = (ConnectionController*) ((byte*) instance + 32);
    Module1.EnterCriticalSectionNative((CriticalSection*) lockObject);
    *(int*) ((byte*) instance + 100) = value;
    Module1.LeaveCriticalSectionNative((CriticalSection*) lockObject);
  }

  internal static ConnectionController.a* ConnectionControllerEntryConstruct(ConnectionController.a* entry)
  {
    Module1.ConnectionSettingsConstruct((ConnectionSettings*) entry);
    return entry;
  }

  /// <summary>
  /// Calls ConnectionControllerUpdate twice with the same settings and argument, with mode 1 first
  /// and then mode 3.
  /// </summary>
  internal static void ConnectionControllerSetSettingsAndRunning(ConnectionController* instance, ConnectionSettings* value, int argument)
  {
    Module1.ConnectionControllerUpdate(instance, value, argument, 1U);
    Module1.ConnectionControllerUpdate(instance, value, argument, 3U);
  }

  internal static void ConnectionSettingsMapGetNextAssoc(ConnectionSettingsMap* map, Position** position, NativeString* key, ConnectionSettings** value)
  {
    Module1.StringMapGetNextAssoc((StringMap*) map, position, key, (void**) value);
  }

  internal static void a(ug* instance, fs9* window)
  {
    *(int*) ((byte*) instance + 56) = (int) window;
  }

  /// <summary>
  /// Copies the four 32-bit slots of a snapshot: two pointers and two ints.
  /// </summary>
  internal static c4d* ProfileSnapshotAssign(c4d* target, c4d* source)
  {
    *(int*) target = *(int*) source;
    *(int*) ((byte*) target + 4) = *(int*) ((byte*) source + 4);
    *(int*) ((byte*) target + 8) = *(int*) ((byte*) source + 8);
    *(int*) ((byte*) target + 12) = *(int*) ((byte*) source + 12);
    return target;
  }

  /// <summary>
  /// Replays a snapshot into target. The header and record are assigned only when their stored
  /// pointers are non-zero, so a zeroed slot leaves that part of target unchanged. The ints at 100
  /// and 104 are always written.
  /// </summary>
  internal static dia* ProfileRestoreSnapshot(dia* target, c4d* source)
  {
    uint first = (uint) *(int*) source;
    if (first != 0U)
      Module1.ProfileHeaderAssign((ProfileHeader*) target, first);
    uint second = (uint) *(int*) ((byte*) source + 4);
    if (second != 0U)
      Module1.ProfileRecordAssign((any*) ((byte*) target + 36), second);
    *(int*) ((byte*) target + 100) = *(int*) ((byte*) source + 8);
    *(int*) ((byte*) target + 104) = *(int*) ((byte*) source + 12);
    return target;
  }

  /// <summary>
  /// Fills the 16 bytes at offset 108 inside source itself: a pointer to source as header, a
  /// pointer to its record at 36, and copies of the ints at 100 and 104. The snapshot refers to the
  /// live header and record, and each call overwrites the previous snapshot of the same profile.
  /// </summary>
  internal static c4d* ProfileGetSnapshot(dia* source)
  {
    c4d* snapshot = (c4d*) ((byte*) source + 108);
    *(int*) snapshot = (int) source;
    *(int*) ((byte*) source + 112) = (int) ((byte*) source + 36);
    *(int*) ((byte*) source + 116) = *(int*) ((byte*) source + 100);
    *(int*) ((byte*) source + 120) = *(int*) ((byte*) source + 104);
    return snapshot;
  }

  /// <summary>
  /// The value -1 in the int at 100 marks the profile as not valid, and ProfileResetIndex writes
  /// that value.
  /// </summary>
  internal static int ProfileIsValid(dia* instance) => *(int*) ((byte*) instance + 100) != -1 ? 1 : 0;

  internal static void ProfileResetIndex(dia* instance) => *(int*) ((byte*) instance + 100) = -1;

  internal static int b(fs9* window) => *(int*) ((byte*) window + 1580);

  internal static int NetworkFrameGetStoredRefreshInterval(fs9* window) => *(int*) ((byte*) window + 1668);

  internal static MessageMap* NetworkFrameGetMessageMap(fs9* window) => Module1.NetworkFrameGetThisMessageMap();

  internal static void a(a87* list) => Module1.PtrListRemoveAll((PtrList*) list);

  internal static void a(chu* map) => Module1.StringMapRemoveAll((StringMap*) map);

  internal static void a(e56* list) => Module1.PtrListRemoveAll((PtrList*) list);

  /// <summary>
  /// Posts message 273 to the handle at offset 1616 only if it is still a window. The command is
  /// cut to its low 16 bits for the first message argument, so 0x12345 is sent as 0x2345.
  /// </summary>
  internal static void NetworkFramePostCommand(fs9* window, uint command)
  {
    if (Module1.IsWindowNative(*(int*) ((byte*) window + 1616)) == 0)
      return;
    Module1.PostMessageNative(*(int*) ((byte*) window + 1616), 273U, (uint) (ushort) command, 0);
  }

  internal static void NetworkFramePostMessage(fs9* window, uint message)
  {
    if (Module1.IsWindowNative(*(int*) ((byte*) window + 1616)) == 0)
      return;
    Module1.PostMessageNative(*(int*) ((byte*) window + 1616), message, 0U, 0);
  }

  /// <summary>
  /// Walks the list from the head pointer at offset 4, reading each node's next link before
  /// comparing the string 8 bytes into the node. Returns 1 at the first match, and 0 for an empty
  /// list or no match.
  /// </summary>
  internal static euh NetworkFrameListHasName(fs9* window, fc5* list, NativeString* text)
  {
    for (Position* position = (Position*) *(int*) ((byte*) list + 4); position != null; )
    {
      StringList.Node* node = (StringList.Node*) position;
      position = (Position*) *(int*) position;
      if (Module1.NetworkFrameNameMatches(window, (NativeString*) ((byte*) node + 8), text) == (euh) 1)
        return (euh) 1;
    }
    return (euh) 0;
  }

  /// <summary>
  /// Returns 1 only for the values 1, 3 and 5 in the field at offset 1188.
  /// </summary>
  internal static int i(fs9* window)
  {
    switch (*(int*) ((byte*) window + 1188))
    {
      case 1:
      case 3:
      case 5:
        return 1;
      default:
        return 0;
    }
  }

  internal static int c(fs9* window, ProfileHeader* value) => Module1.NetworkFrameProfileHasName(window, value);

  /// <summary>
  /// Returns 1 only when the name check and NetworkFrameIsSsidValid both return non-zero; the
  /// &amp;&amp; chain stops at the first zero.
  /// </summary>
  internal static int NetworkFrameIsProfileValid(fs9* window, ProfileHeader* value)
  {
    return Module1.NetworkFrameProfileHasName(window, value) != 0 && Module1.NetworkFrameProfileHasName(window, value) != 0 && Module1.NetworkFrameIsSsidValid(window, value) != 0 ? 1 : 0;
  }

  /// <summary>
  /// The timer id at 1664 doubles as the running flag: a non-zero id means refresh timer 1 is
  /// already set, and the call does nothing. The interval is fetched on each start, and the timer
  /// is set on the window handle at 32.
  /// </summary>
  internal static void NetworkFrameStartRefreshTimer(fs9* window)
  {
    if (*(int*) ((byte*) window + 1664) != 0)
      return;
    uint interval = Module1.NetworkFrameGetRefreshInterval(window);
    *(int*) ((byte*) window + 1664) = Module1.SetTimerNative(*(int*) ((byte*) window + 32), 1U, interval, 0);
  }

  /// <summary>
  /// Kills the timer only if one is recorded, then zeroes the id so a later start can arm it again.
  /// </summary>
  internal static void NetworkFrameStopRefreshTimer(fs9* window)
  {
    uint timer = (uint) *(int*) ((byte*) window + 1664);
    if (timer == 0U)
      return;
    Module1.KillTimerNative(*(int*) ((byte*) window + 32), timer);
    *(int*) ((byte*) window + 1664) = 0;
  }

  /// <summary>
  /// The scan timer uses id 2 and its own slot at 1660. It is not re-armed while running, so a new
  /// interval takes effect only after a stop.
  /// </summary>
  internal static void NetworkFrameStartScanTimer(fs9* window, uint interval)
  {
    if (*(int*) ((byte*) window + 1660) != 0)
      return;
    *(int*) ((byte*) window + 1660) = Module1.SetTimerNative(*(int*) ((byte*) window + 32), 2U, interval, 0);
  }

  internal static void NetworkFrameStopScanTimer(fs9* window)
  {
    uint timer = (uint) *(int*) ((byte*) window + 1660);
    if (timer == 0U)
      return;
    Module1.KillTimerNative(*(int*) ((byte*) window + 32), timer);
    *(int*) ((byte*) window + 1660) = 0;
  }

  /// <summary>
  /// Switches to the refresh timer only when the field at 1580 is non-zero, the same field b(fs9*)
  /// returns. The result is 1 either way.
  /// </summary>
  internal static int NetworkFrameOnScanUpdate(fs9* window, uint message, int value)
  {
    if (*(int*) ((byte*) window + 1580) != 0)
      Module1.NetworkFrameSwitchToRefreshTimer(window);
    return 1;
  }

  internal static int NetworkFrameOnRefreshRequest(fs9* window, uint message, int value)
  {
    Module1.NetworkFrameRestartRefreshTimer(window);
    return 1;
  }

  internal static void ModuleStateRegisterDestruct() => Module1.AtExit((delegate*<void>) &Module1.ModuleStateDestruct);

  internal static void ModuleThreadStateRegisterDestruct() => Module1.AtExit((delegate*<void>) &Module1.ModuleThreadStateDestruct);

  /// <summary>
  /// For each node reached from the pointer at offset 8, passes the node's stored value plus one to
  /// KeyMapGetSlot, so a node holding 4 uses key 5. The next link is read before the call.
  /// </summary>
  internal static void a(ck* map)
  {
    Position* position = (Position*) *(int*) ((byte*) map + 8);
    if (position == null)
      return;
    do
    {
      beb.a* node = (beb.a*) position;
      position = (Position*) *(int*) position;
      Module1.KeyMapGetSlot(map, (uint) (*(int*) ((byte*) node + 8) + 1));
    }
    while (position != null);
  }

  internal static Position* a(a87* list, ee3* value) => Module1.PtrListAddTail((PtrList*) list, (void*) value);

  /// <summary>
  /// Returns the address of the payload 8 bytes into the current node and moves *position to the
  /// next node. A null position throws.
  /// </summary>
  internal static ee3** a(e56* list, Position** position)
  {
    PtrList.Node* node = (PtrList.Node*) *(int*) position;
    if (node == null)
      Module1.ThrowInvalidArgument();
    *(int*) position = *(int*) node;
    return (ee3**) ((byte*) node + 8);
  }

  internal static int a(chu* map, char* key, fs9.a** value)
  {
    return Module1.StringMapLookup((StringMap*) map, key, (void**) value);
  }

  internal static fs9.a** a(chu* map, char* key)
  {
    return (fs9.a**) Module1.StringMapGetSlot((StringMap*) map, key);
  }

  internal static void a(chu* map, Position** position, NativeString* key, fs9.a** value)
  {
    Module1.StringMapGetNextAssoc((StringMap*) map, position, key, (void**) value);
  }

  /// <summary>
  /// The bounds check uses the count at offset 8, so an index equal to the count throws. Elements
  /// are 12 bytes apart from the base pointer at 4, so index 3 is at base + 36.
  /// </summary>
  internal static ck.a* KeyArrayElementAt(bg0* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (ck.a*) (index * 12 + *(int*) ((byte*) array + 4));
    Module1.ThrowInvalidArgument();
    return null;
  }

  /// <summary>
  /// Writing stores the count, then the elements. Reading reads the count and resizes the array
  /// first, and only then loads the base pointer and count for SerializeKeyElements, so the
  /// elements land in the resized buffer.
  /// </summary>
  internal static void KeyArraySerialize(bg0* array, Archive* archive)
  {
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      Module1.ArchiveWriteCount(archive, (uint) *(int*) ((byte*) array + 8));
    }
    else
    {
      uint count = Module1.ArchiveReadCount(archive);
      Module1.ArraySetSize(array, (int) count, -1);
    }
    Module1.SerializeKeyElements(archive, (ck.a*) *(int*) ((byte*) array + 4), *(int*) ((byte*) array + 8));
  }

  internal static int KeyListIsEmpty(beb* map) => *(int*) ((byte*) map + 12) == 0 ? 1 : 0;

  internal static Position* KeyListGetHeadPosition(beb* map) => (Position*) *(int*) ((byte*) map + 4);

  /// <summary>
  /// Returns the value 8 bytes into the current node and advances *position to that node's next
  /// link.
  /// </summary>
  internal static uint* KeyListGetNext(beb* map, Position** position)
  {
    beb.a* node = (beb.a*) *(int*) position;
    *(int*) position = *(int*) node;
    return (uint*) ((byte*) node + 8);
  }

  /// <summary>
  /// A null start searches from the head at offset 4; otherwise the search begins at the node after
  /// start, so start itself is never compared. Keys are compared as 32-bit values, and the result
  /// is the matching node as a position, or null when none matches.
  /// </summary>
  internal static Position* KeyListFind(beb* map, uint* key, Position* start)
  {
    beb.a* node;
    if (start == null)
      node = (beb.a*) *(int*) ((byte*) map + 4);
    else
      node = (beb.a*) *(int*) start;
    while (node != null)
    {
      uint* value = (uint*) ((byte*) node + 8);
      if (value == null || key == null)
      {
        Module1.ThrowInvalidArgument();
        return (Position*) node;
      }
      if (*(int*) value == *(int*) key)
        return (Position*) node;
      node = (beb.a*) *(int*) node;
    }
    return null;
  }

  internal static ck.a* KeyArrayGetAt(bg0* array, int index)
  {
    if (index >= 0 && index < *(int*) ((byte*) array + 8))
      return (ck.a*) (index * 12 + *(int*) ((byte*) array + 4));
    Module1.ThrowInvalidArgument();
    return null;
  }

  /// <summary>
  /// Same chunked raw transfer as SerializeNetworkElements, but for 12-byte elements.
  /// </summary>
  internal static void SerializeKeyElements(Archive* archive, ck.a* elements, int count)
  {
    if (count != 0 && elements == null)
      Module1.ThrowInvalidArgument();
    if ((*(int*) ((byte*) archive + 24) & 1) == 0)
    {
      ck.a* current = elements;
      for (uint remaining = (uint) count; remaining > 0U; )
      {
        // 178956970 * 12 = 2147483640, so each chunk's byte count stays under int.MaxValue.
        uint chunk = remaining < 178956970U ? remaining : 178956970U;
        uint byteCount = chunk * 12U;
        Module1.ArchiveWrite(archive, (void*) current, byteCount);
        remaining -= chunk;
        current = (ck.a*) ((byte*) current + byteCount);
      }
    }
    else
    {
      ck.a* current = elements;
      for (uint remaining = (uint) count; remaining > 0U; )
      {
        uint chunk = remaining < 178956970U ? remaining : 178956970U;
        uint byteCount = chunk * 12U;
        if (Module1.ArchiveRead(archive, (void*) current, byteCount) != byteCount)
        {
          Module1.ThrowArchiveException(3, 0);
          break;
        }
        remaining -= chunk;
        current = (ck.a*) ((byte*) current + byteCount);
      }
    }
  }

  /// <summary>
  /// Nodes are not freed one by one. The count at 12 and the fields at 16, 8 and 4 are zeroed, then
  /// PlexFreeDataChain releases the block chain at 20 that holds the nodes, and that pointer is
  /// cleared.
  /// </summary>
  internal static void KeyListRemoveAll(beb* map)
  {
    beb.a* node = (beb.a*) *(int*) ((byte*) map + 4);
    if (node != null)
    {
      do
      {
        node = (beb.a*) *(int*) node;
      }
      while (node != null);
    }
    *(int*) ((byte*) map + 12) = 0;
    *(int*) ((byte*) map + 16) = 0;
    *(int*) ((byte*) map + 8) = 0;
    *(int*) ((byte*) map + 4) = 0;
    Module1.PlexFreeDataChain(*(int*) ((byte*) map + 20));
    *(int*) ((byte*) map + 20) = 0;
  }
}
