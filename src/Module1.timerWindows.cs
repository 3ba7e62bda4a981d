internal partial class Module1 {
/// <summary>
/// The edit control's window handle is read from offset 32 of the object. Message 14 is sent with
/// both parameters zero, and the native result is returned as is.
/// </summary>
internal static unsafe int EditGetTextLength(EditControl* self) { return SendMessageNative(*(int*)((nint)self + 32), 14u, 0u, 0); }
/// <summary>
/// The frame vector is embedded at offset 232. Its begin pointer sits 12 bytes into it and its end
/// pointer 16 bytes in. The byte distance is masked with -4 to clear the low two bits before the
/// zero test. The method returns 1 for empty and 0 otherwise. Example: begin 0x1000 and end 0x1008
/// give 8, so the result is 0.
/// </summary>
internal static unsafe int TimerWindowHasNoFrames(TimerWindow* self) { return ((*(int*)((nint)self + 232 + 16) - *(int*)((nint)self + 232 + 12)) & -4) == 0 ? 1 : 0; }
/// <summary>
/// Returns the address of the vector embedded in the window, not a copy, so callers that change it
/// change this window's own list.
/// </summary>
internal static unsafe TrayFrameVector* TimerWindowGetFrames(TimerWindow* self) { return (TrayFrameVector*)((nint)self + 232); }
/// <summary>
/// Binds control ID 1026 to the child window object at offset 120, and the radio group 1234 to the
/// int field at offset 204.
/// </summary>
internal static unsafe void LogWindowDoDataExchange(LogWindow* self, DataExchange* exchange) { ExchangeControl(exchange, 1026, (Window*)((nint)self + 120)); ExchangeRadio(exchange, 1234, (int*)((nint)self + 204)); }
/// <summary>
/// The instance is ignored; every log window shares the map returned by the class-level getter.
/// </summary>
internal static unsafe MessageMap* LogWindowGetMessageMap(LogWindow* self) { return LogWindowGetThisMessageMap(); }
/// <summary>
/// Timer 1 stays armed and keeps the caret at the end on every tick. Timer 2 is killed before the
/// window is shown, so it acts once. Any other ID does nothing itself. All three paths still end in
/// WindowDefault.
/// </summary>
internal static unsafe void LogWindowOnTimer(LogWindow* self, uint code) { if (code == 1u) { LogWindowKeepCaretAtEnd(self); } else if (code == 2u) { KillTimerNative(*(int*)((nint)self + 32), 2u); LogWindowShow(self); } WindowDefault((Window*)self); }
/// <summary>
/// The selection is first set with -1 and 0. Message 14 then goes to the handle at offset 152,
/// which is offset 32 of the control at 120. Both ends of the selection are set to that result,
/// which collapses the caret there. Example: a result of 50 gives selection 50..50.
/// </summary>
internal static unsafe void LogWindowMoveCaretToEnd(LogWindow* self) { LogWindow* control = (LogWindow*)((nint)self + 120); EditSetSel((EditControl*)control, -1, 0); int height = SendMessageNative(*(int*)((nint)self + 152), 14u, 0u, 0); EditSetSel((EditControl*)control, height, height); }
/// <summary>
/// Creates the dialog from template 148 with 0 as the parent argument and returns DialogCreate's
/// result.
/// </summary>
internal static unsafe int LogWindowCreate(LogWindow* self) { return DialogCreate((DialogBase*)self, 148, 0); }
/// <summary>
/// Empty body; calling it has no effect.
/// </summary>
internal static unsafe void h(LogWindow* self) { }
/// <summary>
/// Empty body; calling it has no effect.
/// </summary>
internal static unsafe void g(LogWindow* self) { }
/// <summary>
/// Only delegates to LogWindowKillTimers.
/// </summary>
internal static unsafe void e(LogWindow* self) { LogWindowKillTimers(self); }
/// <summary>
/// OK and Cancel share one close path, so neither button keeps or discards anything differently.
/// </summary>
internal static unsafe void LogWindowOnOK(LogWindow* self) { LogWindowClose(self); }
internal static unsafe void LogWindowOnCancel(LogWindow* self) { LogWindowClose(self); }

/// <summary>
/// True only when StringCompare reports exactly 0. Any nonzero ordering result counts as unequal.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool StringEquals(NativeString* self, char* text) {
    return StringCompare(self, text) == 0;
}
/// <summary>
/// Exact inverse of StringEquals over the same comparison.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool StringDiffers(NativeString* self, char* text) {
    return StringCompare(self, text) != 0;
}
/// <summary>
/// Elements are 4-byte pointers, so the byte span from begin (+12) to end (+16) is shifted right by
/// 2. Example: a 12-byte span gives 3.
/// </summary>
internal static unsafe uint TrayFrameVectorSize(TrayFrameVector* self) {
    return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) >> 2);
}
/// <summary>
/// Stores the container's address as a 32-bit value in the proxy's first word and returns the proxy
/// so the call can be chained.
/// </summary>
internal static unsafe ContainerProxy* ContainerProxyConstruct(ContainerProxy* self, ContainerBase* value) {
    *(int*)self = (int)value;
    return self;
}
/// <summary>
/// Has no state to set up; returns the same pointer.
/// </summary>
internal static unsafe ContainerBase* ContainerBaseConstruct(ContainerBase* self) {
    return self;
}
/// <summary>
/// Has no state to release.
/// </summary>
internal static unsafe void ContainerBaseDestruct(ContainerBase* self) {
}
/// <summary>
/// Offset 96 holds a GCHandle value stored as an int. It is turned back into a GCHandle and its
/// Target is cast. A zero slot makes the GCHandle conversion throw, and a target of another type
/// makes the cast throw.
/// </summary>
internal static unsafe cuy TrayFrameGetCallback(TrayFrame* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 96));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (cuy)handle.Target;
}
/// <summary>
/// Same handle-to-object path as TrayFrameGetCallback, but the handle is read from offset 2280 and
/// the target is cast to bar.
/// </summary>
internal static unsafe bar AdapterTrayFrameGetAdapter(AdapterTrayFrame* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 2280));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (bar)handle.Target;
}
/// <summary>
/// Both counters are reset before either refresh. Icons are then refreshed before popups, both
/// against the same list, so the counts reflect only this pass.
/// </summary>
internal static unsafe void FrameRefresherRefresh(FrameRefresher* self, TrayFrameVector* list) { FrameRefresherResetIconCount(self); FrameRefresherResetPopupCount(self); FrameRefresherRefreshIcons(self, list); FrameRefresherRefreshPopups(self, list); }
/// <summary>
/// The GCHandle value is the object's first word here rather than a field at an offset.
/// </summary>
internal static unsafe cuy CallbackHandleGetTarget(CallbackHandle* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (cuy)handle.Target;
}
/// <summary>
/// Same as CallbackHandleGetTarget, but the target is cast to bar.
/// </summary>
internal static unsafe bar AdapterHandleGetTarget(AdapterHandle* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (bar)handle.Target;
}
/// <summary>
/// The iterator's owner word is zeroed first, so a throwing check leaves it unowned. Begin above
/// end, compared unsigned, throws. Otherwise the owner becomes the vector's first word and the
/// position becomes begin.
/// </summary>
internal static unsafe TrayFrameIterator* TrayFrameVectorBegin(TrayFrameVector* self, TrayFrameIterator* iterator) {
    TrayFrame** position = (TrayFrame**)*(int*)((nint)self + 12);
    *(int*)iterator = 0;
    if ((nuint)(nint)position > (uint)(*(int*)((nint)self + 16))) { ThrowInvalidParameter(); }
    *(int*)iterator = *(int*)self;
    *(int*)((nint)iterator + 4) = (int)position;
    return iterator;
}
/// <summary>
/// Mirrors TrayFrameVectorBegin with the same ordering check, but the position taken is end, one
/// past the last element.
/// </summary>
internal static unsafe TrayFrameIterator* TrayFrameVectorEnd(TrayFrameVector* self, TrayFrameIterator* iterator) {
    TrayFrame** position = (TrayFrame**)*(int*)((nint)self + 16);
    *(int*)iterator = 0;
    if ((uint)(*(int*)((nint)self + 12)) > (nuint)(nint)position) { ThrowInvalidParameter(); }
    *(int*)iterator = *(int*)self;
    *(int*)((nint)iterator + 4) = (int)position;
    return iterator;
}

/// <summary>
/// Both iterators must carry the same nonzero owner, or the call throws. Positions are then
/// compared as unsigned addresses.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool TrayFrameConstIteratorLess(TrayFrameConstIterator* self, TrayFrameConstIterator* other) {
    uint owner = (uint)(*(int*)self);
    if (owner == 0 || (int)owner != *(int*)other) { ThrowInvalidParameter(); }
    return (uint)(*(int*)((nint)self + 4)) < (uint)(*(int*)((nint)other + 4));
}

/// <summary>
/// Elements here are 16 bytes, so the count is the byte span shifted right by 4. An index at or
/// past the count throws. Example: index 2 returns begin + 32.
/// </summary>
internal static unsafe pn* b(e2x* self, uint index) {
    if (index >= (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) >> 4)) { ThrowInvalidParameter(); }
    return (pn*)((int)(index * 16) + *(int*)((nint)self + 12));
}
/// <summary>
/// Frees the block whose address is stored in the first word.
/// </summary>
internal static unsafe void a(bdy* self) { OperatorDelete(*(int*)self); }
/// <summary>
/// Throws on a null container or a position outside begin..end. A position equal to end is accepted
/// as one past the last element. The owner comes from the container's first word.
/// </summary>
internal static unsafe TrayFrameIterator* TrayFrameIteratorConstruct(TrayFrameIterator* self, TrayFrame** position, ContainerBase* container) {
    *(int*)self = 0;
    if (container == null || (uint)(*(int*)((nint)container + 12)) > (nuint)(nint)position || (nuint)(nint)position > (uint)(*(int*)((nint)container + 16))) { ThrowInvalidParameter(); }
    *(int*)self = *(int*)container;
    *(int*)((nint)self + 4) = (int)position;
    return self;
}

/// <summary>
/// All three pointers are zeroed first, so a zero count or a throw leaves an empty vector. A count
/// of zero returns false. The cap 268435455 times 16 is 4294967280, which keeps the byte size under
/// 2^32. On success begin and end both point at the buffer, and the capacity end is buffer + count
/// * 16.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool a(e2x* self, uint count) {
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
    if (count == 0u) { return false; }
    if (268435455u < count) { ThrowVectorTooLong(); }
    pn* buffer = AllocatorAllocate((a2u*)((nint)self + 8), count);
    *(int*)((nint)self + 12) = (int)buffer;
    *(int*)((nint)self + 16) = (int)buffer;
    *(int*)((nint)self + 20) = (int)(count * 16 + (uint)buffer);
    return true;
}
/// <summary>
/// When a buffer exists, its elements are destroyed through the allocator at offset 8 before the
/// block is freed. The three pointers are zeroed in both cases, so a second call finds nothing to
/// free.
/// </summary>
internal static unsafe void hmn(e2x* self) {
    uint first = (uint)(*(int*)((nint)self + 12));
    if (first != 0u) {
        c4q tag = default(c4q);
        DestroyRange(first, *(int*)((nint)self + 16), (a2u*)((nint)self + 8), tag);
        OperatorDelete(*(int*)((nint)self + 12));
    }
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
}
/// <summary>
/// Allocates a 4-byte proxy node and stores a back-pointer to self in it. The flag lets the finally
/// block release memory only when the steps between allocation and the flag throw. A null
/// allocation leaves the stored node as 0. The allocator argument is not used.
/// </summary>
internal static unsafe bdy* a(bdy* self, a2u* allocator) {
    void* memory = OperatorNew(4u);
    ContainerProxy* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ContainerProxy*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
/// <summary>
/// Frees the node whose address is in the first word.
/// </summary>
internal static unsafe void a(d08* self) { OperatorDelete(*(int*)self); }
/// <summary>
/// The allocator has no state, so construction returns the same pointer.
/// </summary>
internal static unsafe a2u* hmo(a2u* self) { return self; }
/// <summary>
/// Assignment copies nothing because the allocator holds no state.
/// </summary>
[System.Runtime.CompilerServices.SpecialName] internal static unsafe a2u* a(a2u* self, a2u* other) { return self; }
/// <summary>
/// The count argument is ignored; only the node itself is freed.
/// </summary>
internal static unsafe void ContainerProxyAllocatorDeallocate(ContainerProxyAllocator* self, ContainerProxy* node, uint count) { OperatorDelete((void*)node); }
/// <summary>
/// Same range and owner checks as TrayFrameIteratorConstruct, applied to the const iterator.
/// </summary>
internal static unsafe TrayFrameConstIterator* TrayFrameConstIteratorConstruct(TrayFrameConstIterator* self, TrayFrame** position, ContainerBase* container) {
    *(int*)self = 0;
    if (container == null || (uint)(*(int*)((nint)container + 12)) > (nuint)(nint)position || (nuint)(nint)position > (uint)(*(int*)((nint)container + 16))) { ThrowInvalidParameter(); }
    *(int*)self = *(int*)container;
    *(int*)((nint)self + 4) = (int)position;
    return self;
}

/// <summary>
/// Same proxy allocation and cleanup pattern as the bdy overload, applied to d08.
/// </summary>
internal static unsafe d08* a(d08* self, a2u* allocator) {
    void* memory = OperatorNew(4u);
    ContainerProxy* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ContainerProxy*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
/// <summary>
/// Only clears the first word.
/// </summary>
internal static unsafe eqv* a(eqv* self) { *(int*)self = 0; return self; }
/// <summary>
/// Only clears the first word.
/// </summary>
internal static unsafe dl2* a(dl2* self) { *(int*)self = 0; return self; }
/// <summary>
/// Nothing is copied from the allocator argument.
/// </summary>
internal static unsafe ContainerProxyAllocator* ContainerProxyAllocatorConstruct(ContainerProxyAllocator* self, a2u* allocator) { return self; }
/// <summary>
/// The head position is the value held at offset 4 of the list.
/// </summary>
internal static unsafe Position* StringListGetHeadPosition(StringList* self) { return (Position*)*(int*)((nint)self + 4); }
/// <summary>
/// Reads the pointer stored at offset 8 of the module state.
/// </summary>
internal static unsafe InstanceHandle* AfxGetInstanceHandle() { return (InstanceHandle*)*(int*)((nint)AfxGetModuleState() + 8); }
/// <summary>
/// Returns GetMainWnd's result for the object AfxGetApp returns.
/// </summary>
internal static unsafe Window* AfxGetMainWnd() { return GetMainWnd(AfxGetApp()); }
/// <summary>
/// Writes both arguments into static fields shared by every caller.
/// </summary>
internal static unsafe void b(Window* module, int value) { hhr = module; hhz = value; }
/// <summary>
/// Reads the int at offset 212.
/// </summary>
internal static unsafe int hmd(a8v* self) { return *(int*)((nint)self + 212); }
/// <summary>
/// Writes the int at offset 200.
/// </summary>
internal static unsafe void b(a8v* self, int value) { *(int*)((nint)self + 200) = value; }
/// <summary>
/// Writes the int at offset 204.
/// </summary>
internal static unsafe void a(a8v* self, int value) { *(int*)((nint)self + 204) = value; }
/// <summary>
/// Unwraps the GCHandle stored at offset 240 and casts its target to en1.
/// </summary>
internal static unsafe en1 a(dvf* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 240));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (en1)handle.Target;
}
/// <summary>
/// Stores the value as a 32-bit int at offset 128.
/// </summary>
internal static unsafe void a(anq* self, eyz value) { *(int*)((nint)self + 128) = (int)value; }
/// <summary>
/// Reads the int at offset 124.
/// </summary>
internal static unsafe int d(anq* self) { return *(int*)((nint)self + 124); }
/// <summary>
/// Returns the address of the string embedded at offset 84, so changes affect the frame itself.
/// </summary>
internal static unsafe NativeString* d(TrayFrame* self) { return (NativeString*)((nint)self + 84); }
/// <summary>
/// Clears a static field to 0.
/// </summary>
internal static void a0c() { fql = 0; }
/// <summary>
/// Allocates 308 bytes and constructs in place. If allocation returns null, null is returned
/// without construction. If construction throws, the finally block frees the memory and the
/// exception continues.
/// </summary>
internal static unsafe e4q* CreateTimerWindow() {
    TimerWindow* memory = (TimerWindow*)OperatorNew(308u);
    TimerWindow* instance = null;
    bool constructed = false;
    try {
        if (memory != null) {
            instance = TimerWindowConstruct(memory);
        }
        constructed = true;
    } finally {
        if (!constructed) { CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory); }
    }
    return (e4q*)instance;
}
/// <summary>
/// The timer window's base class is the dialog class.
/// </summary>
internal static unsafe RuntimeClass* GetTimerWindowBaseClass() { return DialogClass(); }
/// <summary>
/// The instance is ignored; the class-level map is returned.
/// </summary>
internal static unsafe MessageMap* TimerWindowGetMessageMap(TimerWindow* self) { return TimerWindowGetThisMessageMap(); }
/// <summary>
/// Empty body; calling it has no effect.
/// </summary>
internal static unsafe void g(TimerWindow* self) { }
/// <summary>
/// Timer 1 polls until IsWindow reports true for the handle at offset 4 of the module state, then
/// is killed. Timer 3 polls until GetSystemMetrics(0) is nonzero, then is killed. Timer 2 goes
/// through a guard that kills it at most once. Unlike the log window, no default handler runs.
/// </summary>
internal static unsafe void TimerWindowOnTimer(TimerWindow* self, uint code) {
    switch (code) {
        case 1: if (IsWindowNative(*(int*)((nint)AfxGetModuleState() + 4)) != 0) { KillTimerNative(*(int*)((nint)self + 32), 1u); } break;
        case 2: TimerWindowStopSecondTimer(self); break;
        case 3: if (GetSystemMetricsNative(0) != 0) { KillTimerNative(*(int*)((nint)self + 32), 3u); } break;
        default: break;
    }
}
/// <summary>
/// The string contents are always destroyed. The storage itself is freed only when bit 0 of the
/// flags is set, so one routine serves both objects destroyed in place and heap-owned ones. Self is
/// returned either way.
/// </summary>
internal static unsafe void* StringDeletingDestruct(NativeString* self, uint flags) { DestroyString(self); if ((flags & 1u) != 0u) { OperatorDelete((void*)self); } return (void*)self; }
/// <summary>
/// Returns 1 whatever the arguments.
/// </summary>
internal static unsafe int p(TimerWindow* self, uint message, int value) { return 1; }
/// <summary>
/// Returns 1 whatever the arguments.
/// </summary>
internal static unsafe int o(TimerWindow* self, uint message, int value) { return 1; }
/// <summary>
/// Returns 1 whatever the arguments.
/// </summary>
internal static unsafe int n(TimerWindow* self, uint message, int value) { return 1; }
/// <summary>
/// Runs only when the flag at offset 292 is nonzero. It then kills two timers whose IDs sit at
/// offsets 284 and 288, both on the window handle at offset 32. The loop count is fixed at 2.
/// </summary>
internal static unsafe void TimerWindowOnDestroy(TimerWindow* self) {
    if (*(int*)((nint)self + 292) != 0) {
        TimerWindow* window = (TimerWindow*)((nint)self + 32);
        TimerWindow* timer = (TimerWindow*)((nint)self + 284);
        uint remaining = 2u;
        do {
            KillTimerNative(*(int*)window, *(int*)timer);
            timer = (TimerWindow*)((nint)timer + 4);
            remaining = remaining - 1u;
        } while (remaining > 0u);
    }
}
/// <summary>
/// The flag at offset 304 makes this idempotent. The first call kills timer 2 and sets the flag,
/// and later calls, including ones from OnTimer, do nothing.
/// </summary>
internal static unsafe void TimerWindowStopSecondTimer(TimerWindow* self) {
    if (*(int*)((nint)self + 304) == 0) {
        KillTimerNative(*(int*)((nint)self + 32), 2u);
        *(int*)((nint)self + 304) = 1;
    }
}
/// <summary>
/// Compares against the other string's text buffer with the same zero-means-equal rule.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool StringEqualsString(NativeString* self, NativeString* other) {
    return StringCompare(self, StringText((SimpleString*)other)) == 0;
}
/// <summary>
/// Unwraps the GCHandle held in the first word and casts its target to en1.
/// </summary>
internal static unsafe en1 hna(c9o* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (en1)handle.Target;
}
/// <summary>
/// Same owner rule as the other comparisons; only the two stored positions are checked for
/// inequality.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool TrayFrameConstIteratorNotEqual(TrayFrameConstIterator* self, TrayFrameConstIterator* other) {
    uint owner = (uint)(*(int*)self);
    if (owner == 0 || (int)owner != *(int*)other) { ThrowInvalidParameter(); }
    return *(int*)((nint)self + 4) != *(int*)((nint)other + 4);
}

/// <summary>
/// Frees the proxy node whose address is in the first word.
/// </summary>
internal static unsafe void TrayFrameContainerFreeProxy(du5* self) { OperatorDelete(*(int*)self); }
/// <summary>
/// A zero begin means no buffer, so the capacity is 0. Otherwise the span from begin to the
/// capacity end at offset 20 is shifted right by 2. Example: a 16-byte span gives 4.
/// </summary>
internal static unsafe uint TrayFrameVectorCapacity(TrayFrameVector* self) {
    uint first = (uint)(*(int*)((nint)self + 12));
    int capacity;
    if (first == 0u) {
        capacity = 0;
    } else {
        capacity = ((*(int*)((nint)self + 20)) - (int)first) >> 2;
    }
    return (uint)capacity;
}
/// <summary>
/// Works like the 16-byte allocator but with 4-byte pointer elements. The cap 1073741823 times 4
/// stays under 2^32 and equals the value TrayFrameVectorMaxSize reports. A count of zero returns
/// false with all three pointers cleared.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool TrayFrameVectorAllocate(TrayFrameVector* self, uint count) {
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
    if (count == 0u) { return false; }
    if (1073741823u < count) { ThrowVectorTooLong(); }
    TrayFrame** buffer = AllocatorAllocate((TrayFrameAllocator*)((nint)self + 8), count);
    *(int*)((nint)self + 12) = (int)buffer;
    *(int*)((nint)self + 16) = (int)buffer;
    *(int*)((nint)self + 20) = (int)(count * 4 + (uint)buffer);
    return true;
}
/// <summary>
/// Pointer elements need no per-element teardown, so the range is left untouched.
/// </summary>
internal static unsafe void TrayFrameVectorDestroyRange(TrayFrameVector* self, TrayFrame** first, TrayFrame** last) {
}
/// <summary>
/// Frees the buffer without any element destruction, then clears all three pointers whether or not
/// a buffer existed.
/// </summary>
internal static unsafe void TrayFrameVectorFree(TrayFrameVector* self) {
    uint first = (uint)(*(int*)((nint)self + 12));
    if (first != 0u) { OperatorDelete(first); }
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
}
/// <summary>
/// Writes the same pointer value into count slots. The return value is computed directly as
/// destination + count * 4, which equals the final cursor. Example: count 3 returns destination +
/// 12.
/// </summary>
internal static unsafe TrayFrame** TrayFrameVectorFill(TrayFrameVector* self, TrayFrame** destination, uint count, TrayFrame** value) {
    TrayFrame** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
    return (TrayFrame**)(count * 4 + (uint)destination);
}
/// <summary>
/// Same proxy allocation and cleanup pattern as the bdy overload, applied to du5.
/// </summary>
internal static unsafe du5* TrayFrameContainerAllocateProxy(du5* self, TrayFrameAllocator* allocator) {
    void* memory = OperatorNew(4u);
    ContainerProxy* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ContainerProxy*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
/// <summary>
/// Frees the proxy node whose address is in the first word.
/// </summary>
internal static unsafe void TrayFrameContainerFreeProxy(ek7* self) { OperatorDelete(*(int*)self); }
/// <summary>
/// The allocator has no state to set up.
/// </summary>
internal static unsafe TrayFrameAllocator* TrayFrameAllocatorConstruct(TrayFrameAllocator* self) { return self; }
/// <summary>
/// Copy assignment does nothing because the allocator holds no state.
/// </summary>
[System.Runtime.CompilerServices.SpecialName] internal static unsafe TrayFrameAllocator* TrayFrameAllocatorCopy(TrayFrameAllocator* self, TrayFrameAllocator* other) { return self; }
/// <summary>
/// Same owner rule; true when both positions are the same address.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool TrayFrameConstIteratorEquals(TrayFrameConstIterator* self, TrayFrameConstIterator* other) {
    uint owner = (uint)(*(int*)self);
    if (owner == 0 || (int)owner != *(int*)other) { ThrowInvalidParameter(); }
    return *(int*)((nint)self + 4) == *(int*)((nint)other + 4);
}

/// <summary>
/// Returns the same cap that TrayFrameVectorAllocate enforces.
/// </summary>
internal static unsafe uint TrayFrameVectorMaxSize(TrayFrameVector* self) { return 1073741823u; }
/// <summary>
/// Same proxy allocation and cleanup pattern, applied to ek7.
/// </summary>
internal static unsafe ek7* TrayFrameContainerAllocateProxy(ek7* self, TrayFrameAllocator* allocator) {
    void* memory = OperatorNew(4u);
    ContainerProxy* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ContainerProxy*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
/// <summary>
/// The count argument is ignored; the whole block is freed.
/// </summary>
internal static unsafe void TrayFrameAllocatorDeallocate(TrayFrameAllocator* self, TrayFrame** buffer, uint count) { OperatorDelete(buffer); }
/// <summary>
/// Owners must match. The byte difference uses an arithmetic shift, so the sign survives. Example:
/// self at begin + 8 and other at begin give 2, and the reverse gives -2.
/// </summary>
internal static unsafe int TrayFrameConstIteratorDifference(TrayFrameConstIterator* self, TrayFrameConstIterator* other) {
    uint owner = (uint)(*(int*)self);
    if (owner == 0 || (int)owner != *(int*)other) { ThrowInvalidParameter(); }
    return (*(int*)((nint)self + 4) - *(int*)((nint)other + 4)) >> 2;
}
/// <summary>
/// Returns the same cap as the vector's maximum size.
/// </summary>
internal static unsafe uint TrayFrameAllocatorMaxSize(TrayFrameAllocator* self) { return 1073741823u; }
/// <summary>
/// Advances in place through the const iterator routine, which shares the same layout, and returns
/// self.
/// </summary>
internal static unsafe TrayFrameIterator* TrayFrameIteratorAdvance(TrayFrameIterator* self, int other) { IteratorAdvance((TrayFrameConstIterator*)self, other); return self; }
/// <summary>
/// The element count comes from the byte span. MoveMemoryChecked runs only for a positive count and
/// is given equal destination and source sizes. The return is destination plus the bytes copied, or
/// destination itself when the range is empty.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointers(TrayFrame** first, TrayFrame** last, TrayFrame** destination) {
    int byteCount;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// Pointer elements need no teardown.
/// </summary>
internal static unsafe void DestroyFramePointers(TrayFrame** first, TrayFrame** last, TrayFrameAllocator* allocator) { }
/// <summary>
/// Same fill loop as TrayFrameVectorFill, but nothing is returned.
/// </summary>
internal static unsafe void FillFramePointersUninitialized(TrayFrame** destination, uint count, TrayFrame** value, TrayFrameAllocator* allocator) {
    TrayFrame** cursor = destination;
    uint remaining = count;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
/// <summary>
/// Same copy as CopyFramePointers, with the element count kept unsigned.
/// </summary>
internal static unsafe TrayFrame** TrayFrameVectorCopyUninitialized(TrayFrameVector* self, TrayFrame** first, TrayFrame** last, TrayFrame** destination) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// Fills until the cursor reaches last. Last must therefore be a whole number of 4-byte steps from
/// first. An empty range writes nothing.
/// </summary>
internal static unsafe void FillFramePointers(TrayFrame** first, TrayFrame** last, TrayFrame** value) {
    TrayFrame** cursor = first;
    if ((nint)first != (nint)last) {
        do {
            *(int*)cursor = *(int*)value;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while ((nint)cursor != (nint)last);
    }
}
/// <summary>
/// Copies so the block ends at destinationEnd and returns the block's start. Example: 3 elements
/// with end D write from D - 12 and return D - 12.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersBackward(TrayFrame** first, TrayFrame** last, TrayFrame** destinationEnd) {
    int byteCount;
    TrayFrame** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrame**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
/// <summary>
/// No allocator state is carried over.
/// </summary>
internal static unsafe ContainerProxyAllocator* ConstructFrameAllocator(ContainerProxyAllocator* self, TrayFrameAllocator* allocator) { return self; }
/// <summary>
/// Dereferences once to yield the stored pointer.
/// </summary>
internal static unsafe TrayFrame** UnwrapFramePointer(TrayFrame*** self) { return (TrayFrame**)*(int*)self; }
/// <summary>
/// The tag holds no data; it only selects overloads.
/// </summary>
internal static unsafe edj* ConstructFrameTag(edj* self, TrayFrame*** first, TrayFrame*** second) { return self; }
/// <summary>
/// Returns a default tag; the arguments are not read.
/// </summary>
internal static unsafe abd GetFramePointerCategory(TrayFrame*** first, TrayFrame*** second) { return default(abd); }
/// <summary>
/// Same copy as the three-argument CopyFramePointers. The tag arguments only pick this overload.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointers(TrayFrame** first, TrayFrame** last, TrayFrame** destination, edj category, abd tag, ev marker) {
    int byteCount;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// No-op, like the three-argument form.
/// </summary>
internal static unsafe void DestroyFramePointers(TrayFrame** first, TrayFrame** last, TrayFrameAllocator* allocator, abd tag) { }
/// <summary>
/// Same fill loop as the four-argument form; the extra tags are unused.
/// </summary>
internal static unsafe void FillFramePointersUninitialized(TrayFrame** destination, uint count, TrayFrame** value, TrayFrameAllocator* allocator, abd tag, ev marker) {
    TrayFrame** cursor = destination;
    uint remaining = count;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
/// <summary>
/// Same span-based copy, returning the end of the written block.
/// </summary>
internal static unsafe TrayFrame** UncheckedCopyFramePointers(TrayFrame** first, TrayFrame** last, TrayFrame** destination, TrayFrameAllocator* allocator) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// Same as FillFramePointers: an empty range writes nothing, and last must be a whole number of
/// 4-byte steps from first.
/// </summary>
internal static unsafe void FillFramePointersUnchecked(TrayFrame** first, TrayFrame** last, TrayFrame** value) {
    if ((nint)first != (nint)last) {
        TrayFrame** cursor = first;
        do {
            *(int*)cursor = *(int*)value;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while ((nint)cursor != (nint)last);
    }
}
/// <summary>
/// Returns a default tag without reading its argument.
/// </summary>
internal static unsafe cjl GetFrameScalarCategory(TrayFrame*** self) { return default(cjl); }
/// <summary>
/// Same backward copy as the three-argument form; the tags only pick this overload.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersBackward(TrayFrame** first, TrayFrame** last, TrayFrame** destinationEnd, edj category, cjl tag, ev marker) {
    int byteCount;
    TrayFrame** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrame**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
/// <summary>
/// The tag is unused; this dereferences once, like the single-argument form.
/// </summary>
internal static unsafe TrayFrame** UnwrapFramePointer(TrayFrame*** self, ebd tag) { return (TrayFrame**)*(int*)self; }
/// <summary>
/// Writes the value count times starting at destination. Zero writes nothing.
/// </summary>
internal static unsafe void FillFramePointersCount(TrayFrame** destination, uint count, TrayFrame** value) {
    TrayFrame** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
/// <summary>
/// Same copy as the other uninitialized overloads; the tags are unused.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersUninitialized(TrayFrame** first, TrayFrame** last, TrayFrame** destination, TrayFrameAllocator* allocator, cjl tag, ev marker) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// Identical behaviour to the other backward overloads; it differs only by the abd tag.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersBackward(TrayFrame** first, TrayFrame** last, TrayFrame** destinationEnd, edj category, abd tag, ev marker) {
    int byteCount;
    TrayFrame** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrame**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
/// <summary>
/// Returns self; the argument is not read.
/// </summary>
internal static unsafe edj* ConstructFrameTag(edj* self, TrayFrame*** other) { return self; }
/// <summary>
/// Same counted fill; the category and marker are unused.
/// </summary>
internal static unsafe void FillFramePointersCount(TrayFrame** destination, uint count, TrayFrame** value, edj category, ev marker) {
    TrayFrame** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrame**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
/// <summary>
/// Same span-based copy; the allocator is not used.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersUninitialized(TrayFrame** first, TrayFrame** last, TrayFrame** destination, TrayFrameAllocator* allocator) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// Counts down the parameter itself and stops when it reaches zero.
/// </summary>
internal static unsafe void FillFramePointersCount(TrayFrame** destination, uint count, TrayFrame** value, ev marker) {
    if (0u < count) {
        do {
            *(int*)destination = *(int*)value;
            count = count - 1u;
            destination = (TrayFrame**)((nint)destination + 4);
        } while (count > 0u);
    }
}
/// <summary>
/// Same copy; the abd tag overload behaves like the cjl one.
/// </summary>
internal static unsafe TrayFrame** CopyFramePointersUninitialized(TrayFrame** first, TrayFrame** last, TrayFrame** destination, TrayFrameAllocator* allocator, abd tag, ev marker) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrame**)end;
}
/// <summary>
/// The size argument is truncated to 16 bits and used as the resource ID. Example: 0x10081 becomes
/// 129. The resource handle is looked up for type 4, then the loaded menu is attached.
/// </summary>
internal static unsafe int MenuLoad(Menu* self, uint size) {
    ushort length = (ushort)size;
    return MenuAttach(self, LoadMenuNative(AfxFindResourceHandle(length, 4), length));
}
/// <summary>
/// The state frame's base class is the tray frame class.
/// </summary>
internal static unsafe RuntimeClass* GetStateTrayFrameBaseClass() { return TrayFrameClass(); }
/// <summary>
/// The instance is ignored; the class-level map is returned.
/// </summary>
internal static unsafe MessageMap* StateTrayFrameGetMessageMap(StateTrayFrame* self) { return StateTrayFrameGetThisMessageMap(); }
/// <summary>
/// Loads menu 129 into the menu object embedded at offset 88.
/// </summary>
internal static unsafe void StateTrayFrameLoadMenu(StateTrayFrame* self) { MenuAttach((Menu*)((nint)self + 88), LoadMenuNative(AfxFindResourceHandle(129, 4), 129)); }
/// <summary>
/// Delegates to the base tray frame routine and returns its result.
/// </summary>
internal static unsafe int StateTrayFrameCloseAll(StateTrayFrame* self) { return TrayFrameCloseAll((TrayFrame*)self); }
/// <summary>
/// Empty body; calling it has no effect.
/// </summary>
internal static unsafe void c(StateTrayFrame* self, int value) { }
/// <summary>
/// Empty body; calling it has no effect.
/// </summary>
internal static unsafe void b(StateTrayFrame* self, int value) { }
/// <summary>
/// Passes the flag at offset 2168 as the selection switch.
/// </summary>
internal static unsafe IconHandle* StateTrayFrameGetCurrentIcon(StateTrayFrame* self) { return StateTrayFrameGetIcon(self, *(int*)((nint)self + 2168)); }
/// <summary>
/// The icon table starts at offset 1136 with 4-byte entries. When selected, the entry at the
/// frame's current index is read, so index 2 reads offset 1144. Otherwise the first entry is
/// returned only if the flag at offset 2260 is set, and null is returned when it is not.
/// </summary>
internal static unsafe IconHandle* StateTrayFrameGetIcon(StateTrayFrame* self, int selected) {
    IconHandle* entry = null;
    if (selected != 0) {
        entry = (IconHandle*)*(int*)(TrayFrameGetIconIndex((TrayFrame*)self) * 4 + (nint)self + 1136);
    } else if (*(int*)((nint)self + 2260) != 0) {
        entry = (IconHandle*)*(int*)((nint)self + 1136);
    }
    return entry;
}
/// <summary>
/// Posts message 33770 to the frame's own handle with zero parameters. The work is queued rather
/// than done during the click.
/// </summary>
internal static unsafe void StateTrayFrameOnRightButtonUp(StateTrayFrame* self, uint message, c8o value) { PostMessageNative(*(int*)((nint)self + 32), 33770u, 0u, 0); }
/// <summary>
/// Calls TrayFrameShowIcon with 5.
/// </summary>
internal static unsafe void hpf(StateTrayFrame* self) { TrayFrameShowIcon((TrayFrame*)self, 5); }
/// <summary>
/// The click frame also uses the tray frame class as its base.
/// </summary>
internal static unsafe RuntimeClass* GetClickTrayFrameBaseClass() { return TrayFrameClass(); }
/// <summary>
/// The instance is ignored; the class-level map is returned.
/// </summary>
internal static unsafe MessageMap* ClickTrayFrameGetMessageMap(ClickTrayFrame* self) { return ClickTrayFrameGetThisMessageMap(); }
/// <summary>
/// Same menu loading as the state frame: ID 129 into offset 88.
/// </summary>
internal static unsafe void ClickTrayFrameLoadMenu(ClickTrayFrame* self) { MenuAttach((Menu*)((nint)self + 88), LoadMenuNative(AfxFindResourceHandle(129, 4), 129)); }
/// <summary>
/// Delegates to w with the frame viewed as a base tray frame.
/// </summary>
internal static unsafe void ClickTrayFrameCloseAll(ClickTrayFrame* self) { w((TrayFrame*)self); }
/// <summary>
/// Routes through the shared click handler with kind bgf.
/// </summary>
internal static unsafe void ClickTrayFrameOnTrayNotify(ClickTrayFrame* self, int value) { ClickTrayFrameHandleClick(self, value, IconClickKind.bgf); }
/// <summary>
/// Same handler as the notification path, with kind bgh instead.
/// </summary>
internal static unsafe void b(ClickTrayFrame* self, int value) { ClickTrayFrameHandleClick(self, value, IconClickKind.bgh); }
/// <summary>
/// Passes the flag at offset 2168 as the selection switch, as the state frame does.
/// </summary>
internal static unsafe IconHandle* ClickTrayFrameGetCurrentIcon(ClickTrayFrame* self) { return ClickTrayFrameGetIcon(self, *(int*)((nint)self + 2168)); }
/// <summary>
/// Same table lookup as StateTrayFrameGetIcon: offset 1136, 4-byte entries, and the offset 2260
/// flag for the unselected case.
/// </summary>
internal static unsafe IconHandle* ClickTrayFrameGetIcon(ClickTrayFrame* self, int selected) {
    IconHandle* entry = null;
    if (selected != 0) {
        entry = (IconHandle*)*(int*)(TrayFrameGetIconIndex((TrayFrame*)self) * 4 + (nint)self + 1136);
    } else if (*(int*)((nint)self + 2260) != 0) {
        entry = (IconHandle*)*(int*)((nint)self + 1136);
    }
    return entry;
}
/// <summary>
/// Posts the same message as the state frame to its own handle.
/// </summary>
internal static unsafe void ClickTrayFrameOnRightButtonUp(ClickTrayFrame* self, uint message, c8o value) { PostMessageNative(*(int*)((nint)self + 32), 33770u, 0u, 0); }
/// <summary>
/// Calls TrayFrameShowIcon with 5, like the state frame.
/// </summary>
internal static unsafe void hph(ClickTrayFrame* self) { TrayFrameShowIcon((TrayFrame*)self, 5); }
/// <summary>
/// Allocates a GCHandle with a null target and keeps its value as an int in the first word. It must
/// be paired with GcRootDestruct, or the handle is never freed.
/// </summary>
[System.Diagnostics.DebuggerStepThrough] internal static unsafe etj* GcRootConstruct(etj* self) {
    System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
    *(int*)self = (int)handle.ToPointer();
    return self;
}
/// <summary>
/// Frees the handle, then zeroes the slot. After that, any unwrap of the slot throws instead of
/// reaching a freed handle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough] internal static unsafe void GcRootDestruct(etj* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    handle.Free();
    *(int*)self = 0;
}
/// <summary>
/// Replaces the target in place. The stored handle value stays the same, so other copies of it see
/// the new object.
/// </summary>
[System.Diagnostics.DebuggerStepThrough] internal static unsafe etj* GcRootAssign(etj* self, ef3 value) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    handle.Target = (object)value;
    return self;
}
/// <summary>
/// Reads the current target and casts it to ef3; a null target yields null.
/// </summary>
internal static unsafe ef3 hpi(etj* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (ef3)handle.Target;
}
/// <summary>
/// Same handle allocation as the etj overload, for fq5.
/// </summary>
[System.Diagnostics.DebuggerStepThrough] internal static unsafe fq5* GcRootConstruct(fq5* self) {
    System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
    *(int*)self = (int)handle.ToPointer();
    return self;
}
}
