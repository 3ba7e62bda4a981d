// Stand-in for MFC's collections, in MFC's layout (callers read these offsets):
// CPtrList (PtrList): +4 head, +8 tail, +12 count, +16 free nodes, +20 plex blocks, +24 block size;
//   node: +0 next, +4 prev, +8 data (12 bytes). CStringList (StringList): the same with a CString at +8.
// CMapStringToPtr (StringMap) and CMapPtrToPtr (PtrMap): +4 hash table, +8 table size, +12 count, +16 free
//   associations, +20 plex blocks, +24 block size; string assoc: +0 next, +4 hash, +8 key CString, +12 value;
//   pointer assoc: +0 next, +4 key, +8 value. A position is a node/assoc address; a map's start is
//   (Position*)0xFFFFFFFFu (MFC's BEFORE_START_POSITION; only the low 4 bytes are rewritten) when it holds something.
// CPlex: +0 next block, data from +4. CObArray (a) / CStringArray (StringArray) / CByteArray (ByteArray) / CArray (fnc, bg0): +4 data,
//   +8 size, +12 max, +16 grow by.
using System;

internal unsafe partial class Module1
{
	// CPlex::Create: a block of count elements chained at *head; returns its data
	private static byte* PlexCreate(int* head, int count, int size)
	{
		byte* plex = (byte*)ArenaAllocate((uint)(4 + count * size));
		*(int*)plex = *head;
		*head = (int)plex;
		return plex + 4;
	}

	// CPlex::FreeDataChain
	internal static void PlexFreeDataChain(int plex)
	{
		while (plex != 0)
		{
			int next = *(int*)plex;
			ArenaFree((void*)plex);
			plex = next;
		}
	}

	// Takes a node of size bytes from the free chain at +16, making a block of them when it is empty.
	private static byte* CollectionNewNode(void* self, int size)
	{
		if (*(int*)((byte*)self + 16) == 0)
		{
			int count = *(int*)((byte*)self + 24) > 0 ? *(int*)((byte*)self + 24) : 10;
			byte* node = PlexCreate((int*)((byte*)self + 20), count, size) + (count - 1) * size;
			for (int i = 0; i < count; i++, node -= size)
			{
				*(int*)node = *(int*)((byte*)self + 16);
				*(int*)((byte*)self + 16) = (int)node;
			}
		}
		byte* result = (byte*)*(int*)((byte*)self + 16);
		*(int*)((byte*)self + 16) = *(int*)result;
		for (int i = 0; i < size; i++) result[i] = 0;
		*(int*)((byte*)self + 12) += 1;
		return result;
	}

	private static void CollectionFreeNode(void* self, byte* node)
	{
		*(int*)node = *(int*)((byte*)self + 16);
		*(int*)((byte*)self + 16) = (int)node;
		*(int*)((byte*)self + 12) -= 1;
	}

	// CPtrList::InsertAfter(position, data), with AddTail when position is null
	internal static Position* PtrListInsertAfter(PtrList* self, Position* position, void* data)
	{
		byte* node = CollectionNewNode(self, 12);
		byte* prev = position != null ? (byte*)position : (byte*)*(int*)((byte*)self + 8);
		int next = prev != null ? *(int*)prev : 0;
		*(int*)node = next;
		*(int*)(node + 4) = (int)prev;
		*(int*)(node + 8) = (int)data;
		if (prev != null) *(int*)prev = (int)node; else *(int*)((byte*)self + 4) = (int)node;
		if (next != 0) *(int*)(next + 4) = (int)node; else *(int*)((byte*)self + 8) = (int)node;
		return (Position*)node;
	}

	// CPtrList::AddTail
	internal static Position* PtrListAddTail(PtrList* self, void* data) => PtrListInsertAfter(self, null, data);

	// CPtrList::RemoveHead
	internal static void* PtrListRemoveHead(PtrList* self)
	{
		byte* node = (byte*)*(int*)((byte*)self + 4);
		if (node == null) ThrowInvalidArgument();
		void* data = (void*)*(int*)(node + 8);
		int next = *(int*)node;
		*(int*)((byte*)self + 4) = next;
		if (next != 0) *(int*)(next + 4) = 0; else *(int*)((byte*)self + 8) = 0;
		CollectionFreeNode(self, node);
		if (*(int*)((byte*)self + 12) == 0) PtrListRemoveAll(self);
		return data;
	}

	// CPtrList::RemoveAll (and the destructor): drops the nodes and their blocks
	internal static void PtrListRemoveAll(PtrList* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		PlexFreeDataChain(*(int*)((byte*)self + 20));
		*(int*)((byte*)self + 20) = 0;
	}

	internal static void PtrListDestruct(PtrList* self) => PtrListRemoveAll(self);

	private static uint StringHash(char* key)
	{
		uint hash = 0;
		while (*key != '\0') hash = (hash << 5) + hash + *key++;
		return hash;
	}

	// the association slot of the key in a map's table (+4, sized at +8; 17 by default), made on first use
	private static int* MapBucket(void* self, uint hash, bool create)
	{
		if (*(int*)((byte*)self + 4) == 0)
		{
			if (!create) return null;
			if (*(int*)((byte*)self + 8) == 0) *(int*)((byte*)self + 8) = 17;
			*(int*)((byte*)self + 4) = (int)ArenaAllocate((uint)(*(int*)((byte*)self + 8) * 4));
		}
		return (int*)*(int*)((byte*)self + 4) + hash % (uint)*(int*)((byte*)self + 8);
	}

	// CMapStringToPtr::GetAssocAt
	private static byte* StringMapFind(StringMap* self, char* key, uint hash)
	{
		int* bucket = MapBucket(self, hash, false);
		for (byte* assoc = bucket == null ? null : (byte*)*bucket; assoc != null; assoc = (byte*)*(int*)assoc)
		{
			if (*(uint*)(assoc + 4) == hash && StringCompare((NativeString*)(assoc + 8), key) == 0) return assoc;
		}
		return null;
	}

	// CMapStringToPtr::Lookup
	internal static int StringMapLookup(StringMap* self, char* key, void** value)
	{
		byte* assoc = StringMapFind(self, key, StringHash(key));
		if (assoc == null) return 0;
		*value = (void*)*(int*)(assoc + 12);
		return 1;
	}

	// CMapStringToPtr::operator[]
	internal static void** StringMapGetSlot(StringMap* self, char* key)
	{
		uint hash = StringHash(key);
		byte* assoc = StringMapFind(self, key, hash);
		if (assoc == null)
		{
			int* bucket = MapBucket(self, hash, true);
			assoc = CollectionNewNode(self, 16);
			*(uint*)(assoc + 4) = hash;
			StringAssign((NativeString*)(assoc + 8), key);
			*(int*)assoc = *bucket;
			*bucket = (int)assoc;
		}
		return (void**)(assoc + 12);
	}

	// CMapStringToPtr::RemoveAll (and the destructor)
	internal static void StringMapRemoveAll(StringMap* self)
	{
		int* table = (int*)*(int*)((byte*)self + 4);
		for (int i = 0; table != null && i < *(int*)((byte*)self + 8); i++)
		{
			for (byte* assoc = (byte*)table[i]; assoc != null; assoc = (byte*)*(int*)assoc) DestroyString((NativeString*)(assoc + 8));
		}
		ArenaFree(table);
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		PlexFreeDataChain(*(int*)((byte*)self + 20));
		*(int*)((byte*)self + 20) = 0;
	}

	internal static void StringMapDestruct(StringMap* self) => StringMapRemoveAll(self);

	// the string association after assoc (null: the first), walking the table in order
	private static byte* MapNext(StringMap* self, byte* assoc)
	{
		if (assoc != null && *(int*)assoc != 0) return (byte*)*(int*)assoc;
		int* table = (int*)*(int*)((byte*)self + 4);
		uint size = (uint)*(int*)((byte*)self + 8);
		uint i = assoc == null ? 0 : *(uint*)(assoc + 4) % size + 1;
		for (; table != null && i < size; i++) if (table[i] != 0) return (byte*)table[i];
		return null;
	}

	// CMapStringToPtr::GetNextAssoc
	internal static void StringMapGetNextAssoc(StringMap* self, Position** position, NativeString* key, void** value)
	{
		byte* assoc = (byte*)*(int*)position;
		if (*(int*)position == -1) assoc = MapNext(self, null);
		if (assoc == null) ThrowInvalidArgument();
		*(int*)position = (int)MapNext(self, assoc);
		ConstructCopy(key, (NativeString*)(assoc + 8));
		*value = (void*)*(int*)(assoc + 12);
	}

	// CMapPtrToPtr::operator[]
	internal static void** PtrMapGetSlot(PtrMap* self, void* key)
	{
		uint hash = (uint)key >> 4;
		int* bucket = MapBucket(self, hash, true);
		byte* assoc = (byte*)*bucket;
		while (assoc != null && *(int*)(assoc + 4) != (int)key) assoc = (byte*)*(int*)assoc;
		if (assoc == null)
		{
			assoc = CollectionNewNode(self, 12);
			*(int*)(assoc + 4) = (int)key;
			*(int*)assoc = *bucket;
			*bucket = (int)assoc;
		}
		return (void**)(assoc + 8);
	}

	// CMapPtrToPtr::RemoveKey
	internal static int PtrMapRemoveKey(PtrMap* self, void* key)
	{
		int* link = MapBucket(self, (uint)key >> 4, false);
		for (; link != null && *link != 0; link = (int*)*link)
		{
			byte* assoc = (byte*)*link;
			if (*(int*)(assoc + 4) == (int)key)
			{
				*link = *(int*)assoc;
				// MFC's FreeAssoc calls RemoveAll when the count drops to zero. Here the table and
				// node blocks stay after the last key is removed.
				CollectionFreeNode(self, assoc);
				return 1;
			}
		}
		return 0;
	}

	// CArray::SetSize of 8-byte (fnc) and 12-byte (bg0) elements (and CObArray's pointers): data +4, size +8, max +12, grow by +16
	internal static void ArraySetSize(fnc* self, int size, int growBy) => ArraySetSize(self, size, growBy, 8);

	internal static void ArraySetSize(bg0* self, int size, int growBy) => ArraySetSize(self, size, growBy, 12);

	private static void ArraySetSize(void* self, int size, int growBy, int element)
	{
		int* array = (int*)self;
		if (growBy != -1) array[4] = growBy;
		if (size == 0)
		{
			OperatorDeleteArray((uint)array[1]);
			array[1] = array[3] = 0;
		}
		else if (size > array[3])
		{
			int grow = array[4] != 0 ? array[4] : Math.Min(1024, Math.Max(4, array[2] / 8));
			int max = Math.Max(size, array[3] + grow);
			byte* data = (byte*)OperatorNew((uint)(max * element));
			if (array[1] != 0) Buffer.MemoryCopy((void*)array[1], data, max * element, array[2] * element);
			OperatorDeleteArray((uint)array[1]);
			array[1] = (int)data;
			array[3] = max;
		}
		else
			for (int i = array[2] * element; i < size * element; i++) ((byte*)array[1])[i] = 0;
		array[2] = size;
	}

	// CByteArray::SetSize (ByteArray: data at 4, size at 8, capacity at 12, growth at 16).
	internal unsafe static void ArraySetSize(ByteArray* array, int size, int growBy) => ArraySetSize(array, size, growBy, 1);

	// CObArray::SetSize
	internal unsafe static void ArraySetSize(a* list, int size, int grow) => ArraySetSize(list, size, grow, 4);

	// CStringArray::SetSize (+4 data, +8 size, +12 max, +16 grow by): the strings past the new size destroyed, the new ones constructed
	internal static void StringArraySetSize(StringArray* self, int size, int growBy)
	{
		int* array = (int*)self;
		int count = array[2];
		if (size < 0)
		{
			ThrowInvalidArgument();
		}
		for (int index = size; index < count; index++)
		{
			DestroyString((NativeString*)(array[1] + index * 4));
		}
		ArraySetSize(self, size, growBy, 4);
		for (int index = count; index < size; index++)
		{
			StringConstruct((NativeString*)(array[1] + index * 4));
		}
	}

	// ~CStringArray
	internal static void StringArrayDestruct(StringArray* self)
	{
		StringArraySetSize(self, 0, -1);
	}

	// CObArray::SetAtGrow
	internal static void ObArraySetAtGrow(a* self, int index, e4q* item)
	{
		if (index < 0) ThrowInvalidArgument();
		if (index >= *(int*)((byte*)self + 8)) ArraySetSize(self, index + 1, -1);
		*(int*)(*(int*)((byte*)self + 4) + index * 4) = (int)item;
	}

	// CStringArray::SetAtGrow
	internal static void StringArraySetAtGrow(StringArray* self, int index, NativeString* value)
	{
		if (index < 0) ThrowInvalidArgument();
		if (index >= *(int*)((byte*)self + 8)) StringArraySetSize(self, index + 1, -1);
		ConstructCopy((NativeString*)(*(int*)((byte*)self + 4) + index * 4), value);
	}
}
