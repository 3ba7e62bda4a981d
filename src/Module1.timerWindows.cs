internal partial class Module1 {
internal static unsafe int a(EditControl* self) { return SendMessageNative(*(int*)((nint)self + 32), 14u, 0u, 0); }
internal static unsafe int r(FrameTimerWindow* self) { return ((*(int*)((nint)self + 232 + 16) - *(int*)((nint)self + 232 + 12)) & -4) == 0 ? 1 : 0; }
internal static unsafe FrameVector* q(FrameTimerWindow* self) { return (FrameVector*)((nint)self + 232); }
internal static unsafe void a(LogDialog* self, DataExchange* exchange) { ExchangeControl(exchange, 1026, (Window*)((nint)self + 120)); ExchangeRadio(exchange, 1234, (int*)((nint)self + 204)); }
internal static unsafe fd0* a(LogDialog* self) { return a2b(); }
internal static unsafe void a(LogDialog* self, uint code) { if (code == 1u) { m(self); } else if (code == 2u) { KillTimerNative(*(int*)((nint)self + 32), 2u); n(self); } WindowDefault((Window*)self); }
internal static unsafe void l(LogDialog* self) { LogDialog* control = (LogDialog*)((nint)self + 120); EditSetSel((EditControl*)control, -1, 0); int height = SendMessageNative(*(int*)((nint)self + 152), 14u, 0u, 0); EditSetSel((EditControl*)control, height, height); }
internal static unsafe int i(LogDialog* self) { return DialogCreate((tn*)self, 148, 0); }
internal static unsafe void h(LogDialog* self) { }
internal static unsafe void g(LogDialog* self) { }
internal static unsafe void e(LogDialog* self) { f(self); }
internal static unsafe void c(LogDialog* self) { hnk(self); }
internal static unsafe void b(LogDialog* self) { hnk(self); }

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool b(NativeString* self, char* text) {
    return (byte)(StringCompare(self, text) == 0 ? 1 : 0) != 0;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool a(NativeString* self, char* text) {
    int result;
    if (StringCompare(self, text) == 0) {
        result = 0;
    } else {
        result = 1;
    }
    return (byte)result != 0;
}
internal static unsafe uint c(FrameVector* self) {
    return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) >> 2);
}
internal static unsafe ckj* a(ckj* self, ContainerBase* value) {
    *(int*)self = (int)value;
    return self;
}
internal static unsafe ContainerBase* b(ContainerBase* self) {
    return self;
}
internal static unsafe void a(ContainerBase* self) {
}
internal static unsafe cuy aj(TrayFrameBase* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 96));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (cuy)handle.Target;
}
internal static unsafe bar s(MainTrayFrame* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 2280));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (bar)handle.Target;
}
internal static unsafe void d(FrameRefresher* self, FrameVector* list) { b(self); a(self); f(self, list); e(self, list); }
internal static unsafe cuy b(dmd* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (cuy)handle.Target;
}
internal static unsafe bar b(c2h* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (bar)handle.Target;
}
internal static unsafe e0s* b(FrameVector* self, e0s* iterator) {
    TrayFrameBase** position = (TrayFrameBase**)*(int*)((nint)self + 12);
    *(int*)iterator = 0;
    if ((nuint)(nint)position > (uint)(*(int*)((nint)self + 16))) { ThrowInvalidParameter(); }
    *(int*)iterator = *(int*)self;
    *(int*)((nint)iterator + 4) = (int)position;
    return iterator;
}
internal static unsafe e0s* a(FrameVector* self, e0s* iterator) {
    TrayFrameBase** position = (TrayFrameBase**)*(int*)((nint)self + 16);
    *(int*)iterator = 0;
    if ((uint)(*(int*)((nint)self + 12)) > (nuint)(nint)position) { ThrowInvalidParameter(); }
    *(int*)iterator = *(int*)self;
    *(int*)((nint)iterator + 4) = (int)position;
    return iterator;
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool d(eps* self, eps* other) {
    uint owner = (uint)(*(int*)self);
    int hasOwner;
    if (owner == 0u) {
        hasOwner = 0;
    } else {
        hasOwner = 1;
    }
    if ((byte)hasOwner == 0 || (byte)((int)owner == *(int*)other ? 1 : 0) == 0) { ThrowInvalidParameter(); }
    return (byte)((uint)(*(int*)((nint)self + 4)) < (uint)(*(int*)((nint)other + 4)) ? 1 : 0) != 0;
}

internal static unsafe pn* b(e2x* self, uint index) {
    if (index >= (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) >> 4)) { ThrowInvalidParameter(); }
    return (pn*)((int)(index * 16) + *(int*)((nint)self + 12));
}
internal static unsafe void a(bdy* self) { OperatorDelete(*(int*)self); }
internal static unsafe e0s* a(e0s* self, TrayFrameBase** position, ContainerBase* container) {
    *(int*)self = 0;
    if (container == null || (uint)(*(int*)((nint)container + 12)) > (nuint)(nint)position || (nuint)(nint)position > (uint)(*(int*)((nint)container + 16))) { ThrowInvalidParameter(); }
    *(int*)self = *(int*)container;
    *(int*)((nint)self + 4) = (int)position;
    return self;
}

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
internal static unsafe bdy* a(bdy* self, a2u* allocator) {
    void* memory = OperatorNew(4u);
    ckj* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ckj*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
internal static unsafe void a(d08* self) { OperatorDelete(*(int*)self); }
internal static unsafe a2u* hmo(a2u* self) { return self; }
[System.Runtime.CompilerServices.SpecialName] internal static unsafe a2u* a(a2u* self, a2u* other) { return self; }
internal static unsafe void a(d3p* self, ckj* node, uint count) { OperatorDelete((void*)node); }
internal static unsafe eps* a(eps* self, TrayFrameBase** position, ContainerBase* container) {
    *(int*)self = 0;
    if (container == null || (uint)(*(int*)((nint)container + 12)) > (nuint)(nint)position || (nuint)(nint)position > (uint)(*(int*)((nint)container + 16))) { ThrowInvalidParameter(); }
    *(int*)self = *(int*)container;
    *(int*)((nint)self + 4) = (int)position;
    return self;
}

internal static unsafe d08* a(d08* self, a2u* allocator) {
    void* memory = OperatorNew(4u);
    ckj* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ckj*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
internal static unsafe eqv* a(eqv* self) { *(int*)self = 0; return self; }
internal static unsafe dl2* a(dl2* self) { *(int*)self = 0; return self; }
internal static unsafe d3p* a(d3p* self, a2u* allocator) { return self; }
internal static unsafe Position* b(StringList* self) { return (Position*)*(int*)((nint)self + 4); }
internal static unsafe NativeString* a(StringList* self, Position** cursor) {
    StringList.a* node = (StringList.a*)*(int*)cursor;
    if (node == null) { ThrowInvalidArgument(); }
    *(int*)cursor = *(int*)node;
    return (NativeString*)((nint)node + 8);
}
internal static unsafe InstanceHandle* a0g() { return (InstanceHandle*)*(int*)((nint)AfxGetModuleState() + 8); }
internal static unsafe Window* a0f() { return GetMainWnd(AfxGetApp()); }
internal static unsafe void b(Window* module, int value) { hhr = module; hhz = value; }
internal static unsafe int hmd(a8v* self) { return *(int*)((nint)self + 212); }
internal static unsafe void b(a8v* self, int value) { *(int*)((nint)self + 200) = value; }
internal static unsafe void a(a8v* self, int value) { *(int*)((nint)self + 204) = value; }
internal static unsafe en1 a(dvf* self) {
    nint pointer = new System.IntPtr(*(int*)((nint)self + 240));
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (en1)handle.Target;
}
internal static unsafe void a(anq* self, eyz value) { *(int*)((nint)self + 128) = (int)value; }
internal static unsafe int d(anq* self) { return *(int*)((nint)self + 124); }
internal static unsafe NativeString* d(TrayFrameBase* self) { return (NativeString*)((nint)self + 84); }
internal static void a0c() { fql = 0; }
internal static unsafe e4q* az8() {
    FrameTimerWindow* memory = (FrameTimerWindow*)OperatorNew(308u);
    FrameTimerWindow* instance = null;
    bool constructed = false;
    try {
        if (memory != null) {
            instance = p(memory);
        }
        constructed = true;
    } finally {
        if (!constructed) { CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory); }
    }
    return (e4q*)instance;
}
internal static unsafe RuntimeClass* az7() { return DialogClass(); }
internal static unsafe fd0* a(FrameTimerWindow* self) { return az5(); }
internal static unsafe void g(FrameTimerWindow* self) { }
internal static unsafe void a(FrameTimerWindow* self, uint code) {
    switch (code) {
        case 1: if (IsWindowNative(*(int*)((nint)AfxGetModuleState() + 4)) != 0) { KillTimerNative(*(int*)((nint)self + 32), 1u); } break;
        case 2: hos(self); break;
        case 3: if (GetSystemMetricsNative(0) != 0) { KillTimerNative(*(int*)((nint)self + 32), 3u); } break;
        default: break;
    }
}
internal static unsafe void* d(NativeString* self, uint flags) { DestroyString(self); if ((flags & 1u) != 0u) { OperatorDelete((void*)self); } return (void*)self; }
internal static unsafe int p(FrameTimerWindow* self, uint message, int value) { return 1; }
internal static unsafe int o(FrameTimerWindow* self, uint message, int value) { return 1; }
internal static unsafe int n(FrameTimerWindow* self, uint message, int value) { return 1; }
internal static unsafe void e(FrameTimerWindow* self) {
    if (*(int*)((nint)self + 292) != 0) {
        FrameTimerWindow* window = (FrameTimerWindow*)((nint)self + 32);
        FrameTimerWindow* timer = (FrameTimerWindow*)((nint)self + 284);
        uint remaining = 2u;
        do {
            KillTimerNative(*(int*)window, *(int*)timer);
            timer = (FrameTimerWindow*)((nint)timer + 4);
            remaining = remaining - 1u;
        } while (remaining > 0u);
    }
}
internal static unsafe void hos(FrameTimerWindow* self) {
    if (*(int*)((nint)self + 304) == 0) {
        KillTimerNative(*(int*)((nint)self + 32), 2u);
        *(int*)((nint)self + 304) = 1;
    }
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool b(NativeString* self, NativeString* other) {
    return (byte)(StringCompare(self, StringText((SimpleString*)other)) == 0 ? 1 : 0) != 0;
}
internal static unsafe en1 hna(c9o* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (en1)handle.Target;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool c(eps* self, eps* other) {
    uint owner = (uint)(*(int*)self);
    int hasOwner;
    if (owner == 0u) {
        hasOwner = 0;
    } else {
        hasOwner = 1;
    }
    if ((byte)hasOwner == 0 || (byte)((int)owner == *(int*)other ? 1 : 0) == 0) { ThrowInvalidParameter(); }
    return (byte)((byte)(*(int*)((nint)self + 4) == *(int*)((nint)other + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
}

internal static unsafe void a(du5* self) { OperatorDelete(*(int*)self); }
internal static unsafe uint hoa(FrameVector* self) {
    uint first = (uint)(*(int*)((nint)self + 12));
    int capacity;
    if (first == 0u) {
        capacity = 0;
    } else {
        capacity = ((*(int*)((nint)self + 20)) - (int)first) >> 2;
    }
    return (uint)capacity;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool a(FrameVector* self, uint count) {
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
    if (count == 0u) { return false; }
    if (1073741823u < count) { ThrowVectorTooLong(); }
    TrayFrameBase** buffer = AllocatorAllocate((FramePointerAllocator*)((nint)self + 8), count);
    *(int*)((nint)self + 12) = (int)buffer;
    *(int*)((nint)self + 16) = (int)buffer;
    *(int*)((nint)self + 20) = (int)(count * 4 + (uint)buffer);
    return true;
}
internal static unsafe void a(FrameVector* self, TrayFrameBase** first, TrayFrameBase** last) {
}
internal static unsafe void hob(FrameVector* self) {
    uint first = (uint)(*(int*)((nint)self + 12));
    if (first != 0u) { OperatorDelete(first); }
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    *(int*)((nint)self + 20) = 0;
}
internal static unsafe TrayFrameBase** a(FrameVector* self, TrayFrameBase** destination, uint count, TrayFrameBase** value) {
    TrayFrameBase** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
    return (TrayFrameBase**)(count * 4 + (uint)destination);
}
internal static unsafe du5* a(du5* self, FramePointerAllocator* allocator) {
    void* memory = OperatorNew(4u);
    ckj* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ckj*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
internal static unsafe void a(ek7* self) { OperatorDelete(*(int*)self); }
internal static unsafe FramePointerAllocator* a(FramePointerAllocator* self) { return self; }
[System.Runtime.CompilerServices.SpecialName] internal static unsafe FramePointerAllocator* a(FramePointerAllocator* self, FramePointerAllocator* other) { return self; }
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] internal static unsafe bool b(eps* self, eps* other) {
    uint owner = (uint)(*(int*)self);
    int hasOwner;
    if (owner == 0u) {
        hasOwner = 0;
    } else {
        hasOwner = 1;
    }
    if ((byte)hasOwner == 0 || (byte)((int)owner == *(int*)other ? 1 : 0) == 0) { ThrowInvalidParameter(); }
    return (byte)(*(int*)((nint)self + 4) == *(int*)((nint)other + 4) ? 1 : 0) != 0;
}

internal static unsafe uint hoc(FrameVector* self) { return 1073741823u; }
internal static unsafe ek7* a(ek7* self, FramePointerAllocator* allocator) {
    void* memory = OperatorNew(4u);
    ckj* node = null;
    bool constructed = false;
    try {
        if (memory != null) {
            *(int*)memory = (int)self;
            node = (ckj*)memory;
        }
        constructed = true;
    } finally {
        if (!constructed) { PlacementDelete(memory, memory); }
    }
    *(int*)self = (int)node;
    return self;
}
internal static unsafe void a(FramePointerAllocator* self, TrayFrameBase** buffer, uint count) { OperatorDelete(buffer); }
internal static unsafe int a(eps* self, eps* other) {
    uint owner = (uint)(*(int*)self);
    int hasOwner;
    if (owner == 0u) {
        hasOwner = 0;
    } else {
        hasOwner = 1;
    }
    if ((byte)hasOwner == 0 || (byte)((int)owner == *(int*)other ? 1 : 0) == 0) { ThrowInvalidParameter(); }
    return (*(int*)((nint)self + 4) - *(int*)((nint)other + 4)) >> 2;
}
internal static unsafe uint hoy(FramePointerAllocator* self) { return 1073741823u; }
internal static unsafe e0s* a(e0s* self, int other) { IteratorAdvance((eps*)self, other); return self; }
internal static unsafe TrayFrameBase** b(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination) {
    int byteCount;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe void a(TrayFrameBase** first, TrayFrameBase** last, FramePointerAllocator* allocator) { }
internal static unsafe void a(TrayFrameBase** destination, uint count, TrayFrameBase** value, FramePointerAllocator* allocator) {
    TrayFrameBase** cursor = destination;
    uint remaining = count;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
internal static unsafe TrayFrameBase** a(FrameVector* self, TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe void hoz(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** value) {
    TrayFrameBase** cursor = first;
    if ((nint)first != (nint)last) {
        do {
            *(int*)cursor = *(int*)value;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while ((nint)cursor != (nint)last);
    }
}
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destinationEnd) {
    int byteCount;
    TrayFrameBase** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrameBase**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
internal static unsafe d3p* a(d3p* self, FramePointerAllocator* allocator) { return self; }
internal static unsafe TrayFrameBase** a(TrayFrameBase*** self) { return (TrayFrameBase**)*(int*)self; }
internal static unsafe edj* a(edj* self, TrayFrameBase*** first, TrayFrameBase*** second) { return self; }
internal static unsafe abd a(TrayFrameBase*** first, TrayFrameBase*** second) { return default(abd); }
internal static unsafe TrayFrameBase** b(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination, edj category, abd tag, ev marker) {
    int byteCount;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe void a(TrayFrameBase** first, TrayFrameBase** last, FramePointerAllocator* allocator, abd tag) { }
internal static unsafe void a(TrayFrameBase** destination, uint count, TrayFrameBase** value, FramePointerAllocator* allocator, abd tag, ev marker) {
    TrayFrameBase** cursor = destination;
    uint remaining = count;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
internal static unsafe TrayFrameBase** b(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination, FramePointerAllocator* allocator) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe void hpa(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** value) {
    if ((nint)first != (nint)last) {
        TrayFrameBase** cursor = first;
        do {
            *(int*)cursor = *(int*)value;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while ((nint)cursor != (nint)last);
    }
}
internal static unsafe cjl hpb(TrayFrameBase*** self) { return default(cjl); }
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destinationEnd, edj category, cjl tag, ev marker) {
    int byteCount;
    TrayFrameBase** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrameBase**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
internal static unsafe TrayFrameBase** a(TrayFrameBase*** self, ebd tag) { return (TrayFrameBase**)*(int*)self; }
internal static unsafe void a(TrayFrameBase** destination, uint count, TrayFrameBase** value) {
    TrayFrameBase** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination, FramePointerAllocator* allocator, cjl tag, ev marker) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destinationEnd, edj category, abd tag, ev marker) {
    int byteCount;
    TrayFrameBase** destination;
    int count = (int)((nint)last - (nint)first) >> 2;
    byteCount = count * 4;
    destination = (TrayFrameBase**)((nint)destinationEnd - byteCount);
    if (count > 0) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return destination;
}
internal static unsafe edj* a(edj* self, TrayFrameBase*** other) { return self; }
internal static unsafe void a(TrayFrameBase** destination, uint count, TrayFrameBase** value, edj category, ev marker) {
    TrayFrameBase** cursor;
    uint remaining = count;
    cursor = destination;
    if (0u < count) {
        do {
            *(int*)cursor = *(int*)value;
            remaining = remaining - 1u;
            cursor = (TrayFrameBase**)((nint)cursor + 4);
        } while (remaining > 0u);
    }
}
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination, FramePointerAllocator* allocator) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe void a(TrayFrameBase** destination, uint count, TrayFrameBase** value, ev marker) {
    if (0u < count) {
        do {
            *(int*)destination = *(int*)value;
            count = count - 1u;
            destination = (TrayFrameBase**)((nint)destination + 4);
        } while (count > 0u);
    }
}
internal static unsafe TrayFrameBase** a(TrayFrameBase** first, TrayFrameBase** last, TrayFrameBase** destination, FramePointerAllocator* allocator, abd tag, ev marker) {
    int byteCount;
    uint count = (uint)((nint)last - (nint)first) >> 2;
    byteCount = (int)count * 4;
    nint end = byteCount + (nint)destination;
    if (count > 0u) {
        MoveMemoryChecked((void*)destination, (uint)byteCount, (void*)first, (uint)byteCount);
    }
    return (TrayFrameBase**)end;
}
internal static unsafe int b(Menu* self, uint size) {
    ushort length = (ushort)size;
    return MenuAttach(self, LoadMenuNative(AfxFindResourceHandle(length, 4), length));
}
internal static unsafe RuntimeClass* ay4() { return atz(); }
internal static unsafe fd0* a(euq* self) { return ay2(); }
internal static unsafe void h(euq* self) { MenuAttach((Menu*)((nint)self + 88), LoadMenuNative(AfxFindResourceHandle(129, 4), 129)); }
internal static unsafe int e(euq* self) { return x((TrayFrameBase*)self); }
internal static unsafe void c(euq* self, int value) { }
internal static unsafe void b(euq* self, int value) { }
internal static unsafe IconHandle* hpe(euq* self) { return a(self, *(int*)((nint)self + 2168)); }
internal static unsafe IconHandle* a(euq* self, int selected) {
    IconHandle* entry = null;
    if (selected != 0) {
        entry = (IconHandle*)*(int*)(hpx((TrayFrameBase*)self) * 4 + (nint)self + 1136);
    } else if (*(int*)((nint)self + 2260) != 0) {
        entry = (IconHandle*)*(int*)((nint)self + 1136);
    }
    return entry;
}
internal static unsafe void a(euq* self, uint message, c8o value) { PostMessageNative(*(int*)((nint)self + 32), 33770u, 0u, 0); }
internal static unsafe void hpf(euq* self) { e((TrayFrameBase*)self, 5); }
internal static unsafe RuntimeClass* ay1() { return atz(); }
internal static unsafe fd0* a(bbz* self) { return ayz(); }
internal static unsafe void i(bbz* self) { MenuAttach((Menu*)((nint)self + 88), LoadMenuNative(AfxFindResourceHandle(129, 4), 129)); }
internal static unsafe void d(bbz* self) { w((TrayFrameBase*)self); }
internal static unsafe void c(bbz* self, int value) { a(self, value, IconClickKind.bgf); }
internal static unsafe void b(bbz* self, int value) { a(self, value, IconClickKind.bgh); }
internal static unsafe IconHandle* hpg(bbz* self) { return a(self, *(int*)((nint)self + 2168)); }
internal static unsafe IconHandle* a(bbz* self, int selected) {
    IconHandle* entry = null;
    if (selected != 0) {
        entry = (IconHandle*)*(int*)(hpx((TrayFrameBase*)self) * 4 + (nint)self + 1136);
    } else if (*(int*)((nint)self + 2260) != 0) {
        entry = (IconHandle*)*(int*)((nint)self + 1136);
    }
    return entry;
}
internal static unsafe void a(bbz* self, uint message, c8o value) { PostMessageNative(*(int*)((nint)self + 32), 33770u, 0u, 0); }
internal static unsafe void hph(bbz* self) { e((TrayFrameBase*)self, 5); }
[System.Diagnostics.DebuggerStepThrough] internal static unsafe etj* b(etj* self) {
    System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
    *(int*)self = (int)handle.ToPointer();
    return self;
}
[System.Diagnostics.DebuggerStepThrough] internal static unsafe void a(etj* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    handle.Free();
    *(int*)self = 0;
}
[System.Diagnostics.DebuggerStepThrough] internal static unsafe etj* a(etj* self, ef3 value) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    handle.Target = (object)value;
    return self;
}
internal static unsafe ef3 hpi(etj* self) {
    nint pointer = new System.IntPtr(*(int*)self);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
    return (ef3)handle.Target;
}
[System.Diagnostics.DebuggerStepThrough] internal static unsafe fq5* b(fq5* self) {
    System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
    *(int*)self = (int)handle.ToPointer();
    return self;
}
}
