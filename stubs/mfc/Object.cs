// Stand-in for MFC's CRuntimeClass / CObject support (CObject's own class ObjectClass()), the module state, the application's document
// templates and main window, and the AfxThrow calls of CMemoryException and CInvalidArgException (real C# exceptions).
// CRuntimeClass (RuntimeClass), 28 bytes in the arena, MFC's layout:
//   +0  class name (ANSI, sbyte* in the arena)   +4 object size   +8 schema (0xFFFF: not serializable)
//   +12 CreateObject function: e4q* ()           +16 base class getter: RuntimeClass* ()   (both as CodeIndex numbers, see
//   below; 0 = none)                             +20 next class registered by AFX_CLASSINIT ClassInit +24 unused
// Function pointers do not fit an int on 64 bits, so +12 and +16 hold indexes into a table: CodeIndex(&CreateX) gives
// the number to store; RuntimeClassMake("CName", size, schema, &CreateX, &GetBaseX) builds a whole class object.
// AFX_MODULE_STATE (AfxGetModuleState()): +4 the application (CWinApp, WinApp); made with a plain one unless the start stores its own.
// CWinApp (WinApp, 32 bytes): +4 its CDocManager, +28 main window (frames); CDocManager: +4 the template list (CPtrList).
// CSingleDocTemplate (SingleDocTemplate, 144 bytes): +4 resource id, +8 document class, +12 frame class, +16 view class.
using System;
using System.Collections.Generic;

// CMemoryException (AfxThrowMemoryException)
internal class MemoryException : Exception { internal MemoryException() : base("out of memory") { } }

// CInvalidArgException (AfxThrowInvalidArgException)
internal class InvalidArgException : ArgumentException { internal InvalidArgException() : base("invalid argument") { } }

internal unsafe partial class Module1
{
	private static readonly List<IntPtr> codeTable = new List<IntPtr> { IntPtr.Zero };
	private static int runtimeClassList;
	private static void* moduleState;

	// number of a function pointer in the code table (0 for null)
	internal static int CodeIndex(void* function)
	{
		if (function == null) return 0;
		lock (codeTable)
		{
			int index = codeTable.IndexOf((IntPtr)function);
			if (index < 0)
			{
				index = codeTable.Count;
				codeTable.Add((IntPtr)function);
			}
			return index;
		}
	}

	internal static void* CodeAt(int index)
	{
		lock (codeTable) return (void*)codeTable[index];
	}

	internal static RuntimeClass* RuntimeClassMake(string name, int size, uint schema, delegate*<e4q*> create, delegate*<RuntimeClass*> baseClass)
	{
		byte* self = (byte*)ArenaAllocate(28);
		sbyte* text = (sbyte*)ArenaAllocate((uint)name.Length + 1);
		for (int i = 0; i < name.Length; i++) text[i] = (sbyte)name[i];
		*(int*)self = (int)text;
		*(int*)(self + 4) = size;
		*(uint*)(self + 8) = schema;
		*(int*)(self + 12) = CodeIndex(create);
		*(int*)(self + 16) = CodeIndex(baseClass);
		return (RuntimeClass*)self;
	}

	// CRuntimeClass::CreateObject
	internal static e4q* CreateObject(RuntimeClass* self)
	{
		int create = *(int*)((byte*)self + 12);
		return create == 0 ? null : ((delegate*<e4q*>)CodeAt(create))();
	}

	// CRuntimeClass::IsDerivedFrom
	internal static int RuntimeClassIsDerivedFrom(RuntimeClass* self, RuntimeClass* baseClass)
	{
		while (self != null)
		{
			if (self == baseClass) return 1;
			int getter = *(int*)((byte*)self + 16);
			self = getter == 0 ? null : ((delegate*<RuntimeClass*>)CodeAt(getter))();
		}
		return 0;
	}

	// AFX_CLASSINIT: adds the class to the module's class list (once: MFC runs it as a static initializer)
	internal static void ClassInit(RuntimeClass* self)
	{
		for (byte* cls = (byte*)runtimeClassList; cls != null; cls = (byte*)*(int*)(cls + 20)) if (cls == self) return;
		*(int*)((byte*)self + 20) = runtimeClassList;
		runtimeClassList = (int)self;
	}

	// the registered class of that name (CRuntimeClass::Load's look-up)
	internal static RuntimeClass* RuntimeClassFind(string name)
	{
		for (byte* cls = (byte*)runtimeClassList; cls != null; cls = (byte*)*(int*)(cls + 20))
		{
			if (new string((sbyte*)*(int*)cls) == name) return (RuntimeClass*)cls;
		}
		return null;
	}

	private static RuntimeClass* objectClass;

	// the hooks' base, CObject
	internal static RuntimeClass* ObjectClass() => objectClass != null ? objectClass : objectClass = RuntimeClassMake("CObject", 4, 0xFFFFu, null, null);

	// AfxGetModuleState
	internal static void* AfxGetModuleState()
	{
		if (moduleState == null)
		{
			void* state = ArenaAllocate(20);
			*(int*)((byte*)state + 4) = (int)OperatorNew(32u);
			moduleState = state;
		}
		return moduleState;
	}

	// CSingleDocTemplate(nIDResource, pDocClass, pFrameClass, pViewClass)
	internal static SingleDocTemplate* SingleDocTemplateConstruct(SingleDocTemplate* self, uint resourceId, RuntimeClass* documentClass, RuntimeClass* frameClass, RuntimeClass* viewClass)
	{
		*(int*)((byte*)self + 4) = (int)resourceId;
		*(int*)((byte*)self + 8) = (int)documentClass;
		*(int*)((byte*)self + 12) = (int)frameClass;
		*(int*)((byte*)self + 16) = (int)viewClass;
		return self;
	}

	// CWinApp::AddDocTemplate: the document manager is made on first use
	internal static void AddDocTemplate(WinApp* self, DocTemplate* template)
	{
		if (*(int*)((byte*)self + 4) == 0) *(int*)((byte*)self + 4) = (int)OperatorNew(32u);
		PtrListAddTail((PtrList*)(*(int*)((byte*)self + 4) + 4), (void*)template);
	}

	// CWinThread::GetMainWnd: m_pMainWnd (+28)
	internal static Window* GetMainWnd(WinApp* self) => (Window*)*(int*)((byte*)self + 28);

	// AfxThrowMemoryException
	internal static void ThrowMemoryException() => throw new MemoryException();

	// AfxThrowInvalidArgException
	internal static void ThrowInvalidArgument() => throw new InvalidArgException();
}
