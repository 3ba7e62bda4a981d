/*
 * Provides low-level helpers over a fixed 32-bit object layout. These include checked iterators
 * and copy and fill routines over 4-byte pointer slots. Accessors read and write fields at fixed
 * byte offsets of views, pages, adapters, timers and byte arrays. Thin wrappers cover native
 * window, combo-box and accessibility calls. Signal helpers pack channel specs, map levels to
 * colours and cycle a display level; LoadSignalSettings must run before NextSignalLevel because it
 * seeds the range, step and current level that NextSignalLevel reads. Factory functions allocate a
 * block, run a constructor in it and free it if construction throws, while RegisterTemplate and
 * PreTranslateMessage depend on static fields that persist across calls.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Both iterators must carry the same nonzero container word in their first 4 bytes, or
	/// ThrowInvalidParameter is called before anything is compared. Equality then compares only the
	/// position word at byte 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(CheckedIterator* left, CheckedIterator* right)
	{
		uint container = (uint)(*(int*)left);
		if (container == 0 || (int)container != *(int*)right)
		{
			ThrowInvalidParameter();
		}
		return *(int*)((nint)left + 4) == *(int*)((nint)right + 4);
	}

	/// <summary>
	/// 1073741823 is 0x3FFFFFFF, the largest element count whose byte size at 4 bytes per slot
	/// (0xFFFFFFFC) still fits in 32 bits; the allocator overload below returns the same limit.
	/// </summary>
	internal static unsafe uint GetMaxSize(SignalChartVector* vector)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Links owner and a new 4-byte block both ways: the block's only word holds owner, and owner's
	/// first word receives the block. If OperatorNew yields null, owner's first word becomes 0. If
	/// an exception escapes the try, PlacementDelete releases the block and the exception continues
	/// with owner unwritten.
	/// </summary>
	internal static unsafe ew4* ConstructContainerProxy(ew4* owner, SignalChartAllocator* allocator)
	{
		void* memory = OperatorNew(4u);
		ContainerProxy* proxy;
		ContainerProxy* block = (ContainerProxy*)((nint)memory);
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				proxy = (ContainerProxy*)((nint)memory);
			}
			else
			{
				proxy = null;
			}
		}
		catch
		{
			PlacementDelete((void*)((nint)block), memory);
			throw;
		}
		*(int*)owner = (int)proxy;
		return owner;
	}

	/// <summary>
	/// Releases the block that starts at items with a single OperatorDelete call; count plays no
	/// part in it.
	/// </summary>
	internal static unsafe void DeallocatePointers(SignalChartAllocator* allocator, SignalChart** items, uint count)
	{
		OperatorDelete((void*)((nint)items));
	}

	/// <summary>
	/// The container word is zeroed first, so the iterator stays unbound if the range check fails.
	/// position must lie between the pointers at container+12 and container+16, both ends included,
	/// so the end position is accepted: with begin 0x1000 and end 0x100C, 0x100C passes and 0x1010
	/// does not. The stored container word is what IteratorEquals and IteratorDifference compare.
	/// </summary>
	internal static unsafe CheckedIterator* ConstructCheckedIterator(CheckedIterator* iterator, SignalChart** position, ContainerBase* container)
	{
		*(int*)iterator = 0;
		if (container == null || (uint)(*(int*)((nint)container + 12)) > (nuint)position || !((nuint)position <= (uint)(*(int*)((nint)container + 16))))
		{
			ThrowInvalidParameter();
		}
		*(int*)iterator = *(int*)container;
		*(int*)((nint)iterator + 4) = (int)position;
		return iterator;
	}

	/// <summary>
	/// Applies the same binding check as IteratorEquals. The byte distance is shifted right by 2 to
	/// count 4-byte slots: positions 0x1010 and 0x1000 give 16 &gt;&gt; 2 = 4, and the swapped
	/// order gives -4 because the shift is arithmetic on a signed int.
	/// </summary>
	internal static unsafe int IteratorDifference(CheckedIterator* left, CheckedIterator* right)
	{
		uint container = (uint)(*(int*)left);
		if (container == 0 || (int)container != *(int*)right)
		{
			ThrowInvalidParameter();
		}
		return *(int*)((nint)left + 4) - *(int*)((nint)right + 4) >> 2;
	}

	/// <summary>
	/// Zeroes only the first 4-byte word and returns the same pointer so the call can be chained;
	/// the next overload does the same for another type.
	/// </summary>
	internal static unsafe ddo* ClearHead(ddo* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal static unsafe bsa* ClearHead(bsa* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal static unsafe uint GetMaxSize(SignalChartAllocator* allocator)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Moves the iterator in place through IteratorAdvance, treating it as a CheckedIterator, and
	/// returns the same pointer.
	/// </summary>
	internal static unsafe bap* AdvanceBy(bap* iterator, int offset)
	{
		IteratorAdvance((CheckedIterator*)iterator, offset);
		return iterator;
	}

	/// <summary>
	/// Copies the half-open range [first, last) of 4-byte slots to dest and returns the slot just
	/// past the copy. For example, first 0x2000 and last 0x200C give 3 slots, 12 bytes and a result
	/// of dest + 12. An empty range copies nothing and returns dest. The overloads with extra tag,
	/// category or allocator arguments use the same arithmetic.
	/// </summary>
	internal static unsafe SignalChart** CopyPointers(SignalChart** first, SignalChart** last, SignalChart** dest)
	{
		int count = (int)((nint)last - (nint)first >> 2);
		int size = count * 4;
		nint result = size + (nint)dest;
		if (count > 0)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	/// <summary>
	/// The range holds plain pointers, and the body does nothing to them; the overload with a
	/// category argument is the same.
	/// </summary>
	internal static unsafe void DestroyPointers(SignalChart** first, SignalChart** last, SignalChartAllocator* allocator)
	{
	}

	/// <summary>
	/// Writes the pointer stored at value into count consecutive slots starting at dest, without
	/// reading what the slots held before.
	/// </summary>
	internal static unsafe void FillPointersUninitialized(SignalChart** dest, uint count, SignalChart** value, SignalChartAllocator* allocator)
	{
		uint remaining = count;
		SignalChart** ptr = dest;
		// The do-while body runs before its test, so this guard stops a count of 0 from being
		// decremented to 4294967295 and looping on.
		if (0u < count)
		{
			do
			{
				*(int*)ptr = *(int*)value;
				remaining--;
				ptr = (SignalChart**)((nint)ptr + 4);
			}
			while (remaining > 0u);
		}
	}

	/// <summary>
	/// Performs the same block copy and returns the same end slot as CopyPointers, with the count
	/// held as unsigned.
	/// </summary>
	internal static unsafe SignalChart** CopyPointersUninitialized(SignalChartVector* vector, SignalChart** first, SignalChart** last, SignalChart** dest)
	{
		uint count = (uint)(int)((nint)last - (nint)first >> 2);
		int size = (int)count * 4;
		nint result = size + (nint)dest;
		if (count > 0u)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	/// <summary>
	/// Overwrites every slot in [first, last) with the pointer at value. The loop stops only on
	/// exact equality with last, so last must be first plus a whole number of 4-byte steps; an
	/// empty range writes nothing.
	/// </summary>
	internal static unsafe void FillPointers(SignalChart** first, SignalChart** last, SignalChart** value)
	{
		SignalChart** ptr = first;
		if ((nint)first != (nint)last)
		{
			do
			{
				*(int*)ptr = *(int*)value;
				ptr = (SignalChart**)((nint)ptr + 4);
			}
			while ((nint)ptr != (nint)last);
		}
	}

	/// <summary>
	/// Places the copied range so that it ends at destEnd. With 3 slots (12 bytes) and destEnd
	/// 0x3010, the copy starts at 0x3004, and that start address is returned; an empty range
	/// returns destEnd.
	/// </summary>
	internal static unsafe SignalChart** CopyPointersBackward(SignalChart** first, SignalChart** last, SignalChart** destEnd)
	{
		int count = (int)((nint)last - (nint)first >> 2);
		int size = count * 4;
		SignalChart** ptr = (SignalChart**)((nint)destEnd - size);
		if (count > 0)
		{
			MoveMemoryChecked((void*)ptr, (uint)size, (void*)first, (uint)size);
		}
		return ptr;
	}

	internal static unsafe ContainerProxyAllocator* ConstructAllocator(ContainerProxyAllocator* target, SignalChartAllocator* source)
	{
		return target;
	}

	/// <summary>
	/// Returns the pointer held in the first word of wrapper; the overload that takes a marker
	/// reads the same word.
	/// </summary>
	internal static unsafe SignalChart** UnwrapPointer(SignalChart*** wrapper)
	{
		return (SignalChart**)*(int*)wrapper;
	}

	internal static unsafe edj* ConstructTag(edj* tag, SignalChart*** first, SignalChart*** last)
	{
		return tag;
	}

	internal static unsafe abd GetPointerCategory(SignalChart*** first, SignalChart*** last)
	{
		abd result = default(abd);
		return result;
	}

	internal static unsafe SignalChart** CopyPointers(SignalChart** first, SignalChart** last, SignalChart** dest, edj tag, abd category, ev marker)
	{
		int count = (int)((nint)last - (nint)first >> 2);
		int size = count * 4;
		nint result = size + (nint)dest;
		if (count > 0)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	internal static unsafe void DestroyPointers(SignalChart** first, SignalChart** last, SignalChartAllocator* allocator, abd category)
	{
	}

	internal static unsafe void FillPointersUninitialized(SignalChart** dest, uint count, SignalChart** value, SignalChartAllocator* allocator, abd category, ev marker)
	{
		uint remaining = count;
		SignalChart** ptr = dest;
		if (0u < count)
		{
			do
			{
				*(int*)ptr = *(int*)value;
				remaining--;
				ptr = (SignalChart**)((nint)ptr + 4);
			}
			while (remaining > 0u);
		}
	}

	internal static unsafe SignalChart** CopyPointersUninitialized(SignalChart** first, SignalChart** last, SignalChart** dest, SignalChartAllocator* allocator)
	{
		uint count = (uint)(int)((nint)last - (nint)first >> 2);
		int size = (int)count * 4;
		nint result = size + (nint)dest;
		if (count > 0u)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	/// <summary>
	/// Performs the same fill as FillPointers, advancing the first parameter itself instead of a
	/// local copy.
	/// </summary>
	internal static unsafe void FillPointersUnchecked(SignalChart** first, SignalChart** last, SignalChart** value)
	{
		if ((nint)first != (nint)last)
		{
			do
			{
				*(int*)first = *(int*)value;
				first = (SignalChart**)((nint)first + 4);
			}
			while ((nint)first != (nint)last);
		}
	}

	internal static unsafe cjl GetScalarCategory(SignalChart*** wrapper)
	{
		cjl result = default(cjl);
		return result;
	}

	internal static unsafe SignalChart** CopyPointersBackward(SignalChart** first, SignalChart** last, SignalChart** destEnd, edj tag, cjl category, ev marker)
	{
		int count = (int)((nint)last - (nint)first >> 2);
		int size = count * 4;
		SignalChart** ptr = (SignalChart**)((nint)destEnd - size);
		if (count > 0)
		{
			MoveMemoryChecked((void*)ptr, (uint)size, (void*)first, (uint)size);
		}
		return ptr;
	}

	internal static unsafe SignalChart** UnwrapPointer(SignalChart*** wrapper, ebd marker)
	{
		return (SignalChart**)*(int*)wrapper;
	}

	/// <summary>
	/// Performs a counted fill identical to FillPointersUninitialized, including the guard against
	/// a zero count; the marker-only variant below decrements count and advances dest directly.
	/// </summary>
	internal static unsafe void FillPointersCount(SignalChart** dest, uint count, SignalChart** value)
	{
		uint remaining = count;
		SignalChart** ptr = dest;
		if (0u < count)
		{
			do
			{
				*(int*)ptr = *(int*)value;
				remaining--;
				ptr = (SignalChart**)((nint)ptr + 4);
			}
			while (remaining > 0u);
		}
	}

	internal static unsafe SignalChart** CopyPointersUninitialized(SignalChart** first, SignalChart** last, SignalChart** dest, SignalChartAllocator* allocator, cjl category, ev marker)
	{
		uint count = (uint)(int)((nint)last - (nint)first >> 2);
		int size = (int)count * 4;
		nint result = size + (nint)dest;
		if (count > 0u)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	internal static unsafe SignalChart** CopyPointersBackward(SignalChart** first, SignalChart** last, SignalChart** destEnd, edj tag, abd category, ev marker)
	{
		int count = (int)((nint)last - (nint)first >> 2);
		int size = count * 4;
		SignalChart** ptr = (SignalChart**)((nint)destEnd - size);
		if (count > 0)
		{
			MoveMemoryChecked((void*)ptr, (uint)size, (void*)first, (uint)size);
		}
		return ptr;
	}

	internal static unsafe edj* ConstructTag(edj* tag, SignalChart*** wrapper)
	{
		return tag;
	}

	internal static unsafe void FillPointersCount(SignalChart** dest, uint count, SignalChart** value, edj tag, ev marker)
	{
		uint remaining = count;
		SignalChart** ptr = dest;
		if (0u < count)
		{
			do
			{
				*(int*)ptr = *(int*)value;
				remaining--;
				ptr = (SignalChart**)((nint)ptr + 4);
			}
			while (remaining > 0u);
		}
	}

	/// <summary>
	/// Performs the same block copy as CopyPointersUninitialized and returns dest plus the copied
	/// bytes; the source slots keep their values.
	/// </summary>
	internal static unsafe SignalChart** MovePointersUninitialized(SignalChart** first, SignalChart** last, SignalChart** dest, SignalChartAllocator* allocator)
	{
		uint count = (uint)(int)((nint)last - (nint)first >> 2);
		int size = (int)count * 4;
		nint result = size + (nint)dest;
		if (count > 0u)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	internal static unsafe void FillPointersCount(SignalChart** dest, uint count, SignalChart** value, ev marker)
	{
		if (0u < count)
		{
			do
			{
				*(int*)dest = *(int*)value;
				count--;
				dest = (SignalChart**)((nint)dest + 4);
			}
			while (count > 0u);
		}
	}

	internal static unsafe SignalChart** CopyPointersUninitialized(SignalChart** first, SignalChart** last, SignalChart** dest, SignalChartAllocator* allocator, abd category, ev marker)
	{
		uint count = (uint)(int)((nint)last - (nint)first >> 2);
		int size = (int)count * 4;
		nint result = size + (nint)dest;
		if (count > 0u)
		{
			MoveMemoryChecked((void*)dest, (uint)size, (void*)first, (uint)size);
		}
		return (SignalChart**)result;
	}

	internal static unsafe uint ForwardTextRequest(char* first, char* second, uint size, char* buffer)
	{
		return GetPrivateProfileSectionNative(first, second, size, buffer);
	}

	internal static uint GetDefaultCount()
	{
		return 3u;
	}

	/// <summary>
	/// IntervalTimer keeps the interval at byte 4 and the running timer id at byte 20. SetInterval
	/// only stores the value and leaves a running timer's id untouched.
	/// </summary>
	internal static unsafe void SetInterval(IntervalTimer* timer, uint interval)
	{
		*(int*)((nint)timer + 4) = (int)interval;
	}

	internal static unsafe uint GetInterval(IntervalTimer* timer)
	{
		return (uint)(*(int*)((nint)timer + 4));
	}

	/// <summary>
	/// An id of 0 means no timer, so the function returns 0 without calling KillTimerNative.
	/// Otherwise the id is killed with a 0 window argument and then cleared, so a second call
	/// returns 0. IsTimerActive tests the same field.
	/// </summary>
	internal static unsafe int StopTimer(IntervalTimer* timer)
	{
		uint timerId = (uint)(*(int*)((nint)timer + 20));
		if (timerId == 0u)
		{
			return 0;
		}
		KillTimerNative(0, timerId);
		*(int*)((nint)timer + 20) = 0;
		return 1;
	}

	internal static unsafe int IsTimerActive(IntervalTimer* timer)
	{
		int result;
		if (*(int*)((nint)timer + 20) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// ByteArray keeps its data pointer at byte 4 and its length at byte 8. Clear resizes it to 0
	/// through ArraySetSize, with -1 as the third argument.
	/// </summary>
	internal static unsafe byte* GetData(ByteArray* buffer)
	{
		return (byte*)*(int*)((nint)buffer + 4);
	}

	/// <summary>
	/// The state word at byte 4 is shared by GetState, SetState and Open, which writes 1.
	/// GetDetails returns the address of the block embedded at byte 8, not a pointer read from it.
	/// </summary>
	internal static unsafe int GetState(SignalAdapter* adapter)
	{
		return *(int*)((nint)adapter + 4);
	}

	internal static unsafe void SetState(SignalAdapter* adapter, int state)
	{
		*(int*)((nint)adapter + 4) = state;
	}

	internal static unsafe SignalAdapter.a* GetDetails(SignalAdapter* adapter)
	{
		return (SignalAdapter.a*)((nint)adapter + 8);
	}

	internal static unsafe ClassInitializer* RegisterClassInfo(ClassInitializer* target, RuntimeClass* classInfo)
	{
		ClassInit(classInfo);
		return target;
	}

	internal static unsafe int GetLength(ByteArray* buffer)
	{
		return *(int*)((nint)buffer + 8);
	}

	internal static unsafe void Clear(ByteArray* buffer)
	{
		ArraySetSize(buffer, 0, -1);
	}

	internal static unsafe int GetMode(FormView* view)
	{
		return *(int*)((nint)view + 72);
	}

	internal static unsafe void SetMode(FormView* view, int mode)
	{
		*(int*)((nint)view + 72) = mode;
	}

	internal static unsafe uint GetSignalColor(cas* item)
	{
		return SignalToColor(*(int*)((nint)item + 44));
	}

	internal static unsafe WindowHandle* GetFrame(ChildView* view)
	{
		return (WindowHandle*)*(int*)((nint)view + 92);
	}

	internal static unsafe RecordedSeries* GetSecondaryData(ChildView* view)
	{
		return (RecordedSeries*)*(int*)((nint)view + 88);
	}

	/// <summary>
	/// Each of these adapter calls returns 0 and leaves the adapter and any result pointer
	/// unchanged; Close, Release and Refresh have empty bodies.
	/// </summary>
	internal static unsafe int QueryStatus(SignalAdapter* adapter)
	{
		return 0;
	}

	internal static unsafe int SendBuffer(SignalAdapter* adapter, ByteArray* buffer)
	{
		return 0;
	}

	internal static unsafe int SelectChannel(SignalAdapter* adapter, uint channel)
	{
		return 0;
	}

	internal static unsafe int SetChannelSpec(SignalAdapter* adapter, ushort channelSpec, int flags, uint* result)
	{
		return 0;
	}

	internal static unsafe void Close(SignalAdapter* adapter)
	{
	}

	internal static unsafe void Release(SignalAdapter* adapter)
	{
	}

	/// <summary>
	/// SignalView holds the adapter pointer at byte 128, which GetSignalInfo also tests, and a
	/// settings pointer at byte 136.
	/// </summary>
	internal static unsafe SignalAdapter* GetAdapter(SignalView* view)
	{
		return (SignalAdapter*)*(int*)((nint)view + 128);
	}

	internal static unsafe e9* GetSettings(SignalView* view)
	{
		return (e9*)*(int*)((nint)view + 136);
	}

	internal static unsafe int GetStatusValue(SignalView* view)
	{
		return *(int*)((nint)view + 160);
	}

	/// <summary>
	/// Stores 1 in the state word that GetState reads, and returns 1.
	/// </summary>
	internal static unsafe int Open(SignalAdapter* adapter)
	{
		*(int*)((nint)adapter + 4) = 1;
		return 1;
	}

	internal static unsafe void Refresh(SignalAdapter* adapter)
	{
	}

	internal static unsafe int IsAvailable(SignalAdapter* adapter)
	{
		return 1;
	}

	/// <summary>
	/// Allocates 216 bytes and runs SignalViewConstruct in them. A null allocation returns null
	/// without constructing anything. If the constructor throws, CleanupFailedConstruction frees
	/// the block through OperatorDelete and the exception continues. CreateOptionsPage,
	/// CreateDialogPage and CreateChildView follow the same steps with their own sizes.
	/// </summary>
	internal static unsafe e4q* CreateSignalView()
	{
		SignalView* memory = (SignalView*)OperatorNew(216u);
		SignalView* view;
		try
		{
			if (memory != null)
			{
				view = SignalViewConstruct(memory);
			}
			else
			{
				view = null;
			}
		}
		catch
		{
			CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			throw;
		}
		return (e4q*)view;
	}

	/// <summary>
	/// These base-class links form the runtime class chain: SignalView under ChildView, ChildView
	/// under the view class, ContainerView under the form view class, OptionsFrame under the frame
	/// window class, BandPage under the property page class and DialogPage under the dialog class.
	/// </summary>
	internal static unsafe RuntimeClass* GetSignalViewBaseClass()
	{
		return ChildViewClass();
	}

	internal static unsafe void InitializeSignalViewClass()
	{
		ClassInit(SignalViewClass());
	}

	/// <summary>
	/// Reads the next object from archive as SignalViewClass and stores it in target, then returns
	/// archive so that reads can be chained.
	/// </summary>
	internal static unsafe Archive* ReadObject(Archive* archive, SignalView** target)
	{
		*(int*)target = (int)ArchiveReadObject(archive, SignalViewClass());
		return archive;
	}

	internal static unsafe MessageMap* GetMessageMap(SignalView* view)
	{
		return SignalViewGetThisMessageMap();
	}

	/// <summary>
	/// Delegates to the ChildView overload, which fills the form controls, and folds any nonzero
	/// result to 1.
	/// </summary>
	internal static unsafe int InitializeView(SignalView* view)
	{
		int result;
		if (InitializeView((ChildView*)view) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Packs a channel into a 16-bit spec: the channel goes in the low byte, 8192 marks channels up
	/// to 14 and 4096 marks those above, and a bandwidth and sideband pair fills bits 8-11. Narrow
	/// gives 0xB00. Wide lower gives 0xD00 and raises the channel by 2, while wide upper gives
	/// 0xE00 and lowers it by 2. The band is chosen before that shift. Example: channel 6 narrow
	/// gives 768|2048|8192|6 = 11014, and channel 36 wide lower gives 256|3072|4096|38 = 7462.
	/// </summary>
	internal static unsafe ushort BuildChannelSpec(SignalView* view, int channel, int wideBand, int lowerSideband)
	{
		if (channel > 224)
		{
			return 0;
		}
		int band;
		if (channel > 14)
		{
			band = 4096;
		}
		else
		{
			band = 8192;
		}
		int bandBits = band;
		uint bandwidth = 2048u;
		uint sideband = 768u;
		if (wideBand != 0)
		{
			bandwidth = 3072u;
			if (lowerSideband != 0)
			{
				sideband = 256u;
				if (channel > 220)
				{
					return 0;
				}
				channel += 2;
			}
			else
			{
				sideband = 512u;
				if (channel > 4)
				{
					channel -= 2;
				}
				else
				{
					return 0;
				}
			}
		}
		return (ushort)((int)(sideband | bandwidth) | bandBits | channel);
	}

	/// <summary>
	/// Only values with bit 2 set produce a code: 2 maps to 1 and 3 maps to (3 &amp; 1) &lt;&lt; 1
	/// | 1 = 3, while 0 and 1 map to 0.
	/// </summary>
	internal static int GetSidebandCode(SidebandKind sideband)
	{
		int result;
		if ((sideband & (SidebandKind)2) != 0)
		{
			result = ((int)sideband & 1) << 1 | 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// 1 maps to (0 | 4) &gt;&gt; 1 = 2, and 3 maps to (2 | 4) &gt;&gt; 1 = 3; 2 maps to 1 and 0
	/// maps to 0. Bit 1 is tested first, so 3 takes the first branch.
	/// </summary>
	internal static uint GetBandCode(FrequencyBand band)
	{
		uint result = 0u;
		if ((band & (FrequencyBand)1) != 0)
		{
			result = ((uint)(int)band & 2u | 4u) >> 1;
		}
		else if ((band & (FrequencyBand)2) != 0)
		{
			result = 1u;
		}
		return result;
	}

	/// <summary>
	/// Treats the two low bytes of samples as signed readings. A zero reading is dropped in favour
	/// of the other; otherwise the integer mean truncates toward zero. For example, 0xF0EC gives
	/// -20 and -16, so -18, and 0x00EC gives -20 alone.
	/// </summary>
	internal static int AverageSignal(uint samples, SidebandKind sideband)
	{
		int first = (sbyte)samples;
		int second = (sbyte)(samples >> 8);
		if (second == 0)
		{
			return first;
		}
		if (first == 0)
		{
			return second;
		}
		return (second + first) / 2;
	}

	/// <summary>
	/// Maps a level to a packed colour in three bands. Above 96, bits 16-23 and 8-15 fall together
	/// as the level rises, with 0xFF in the low byte. Below -96, bits 16-23 and 0-7 rise from 0 at
	/// -128, with 0xFF in bits 8-15. In between, bits 16-23 fall linearly from 128 at -96 to 0 at
	/// 96, with both lower bytes at 0xFF.
	/// </summary>
	internal static uint SignalToColor(int signal)
	{
		int high;
		int middle;
		int low;
		uint color;
		byte level;
		if (signal > 96)
		{
			// 128 * 0.03125 is 4, so a level of 112 gives 64 and a shade of 128 - 64 = 64,
			// producing 0x4040FF; levels of 128 and above give shade 0.
			high = (int)((float)(signal - 96) * 128.0 * 0.03125);
			if (high > 128)
			{
				high = 128;
			}
			high = 128 - high;
			byte shade = (byte)high;
			color = (((uint)shade << 8) | shade) << 8 | 0xFFu;
		}
		else if (signal < -96)
		{
			// For example, -112 gives 16 * 4 = 64, so 0x40FF40, and -128 gives 0x00FF00.
			low = (int)((float)(signal + 128) * 128.0 * 0.03125);
			if (low > 128)
			{
				low = 128;
			}
			level = (byte)low;
			color = (uint)level << 16 | level | 0xFF00u;
		}
		else
		{
			// For example, 0 gives 96 * 128 / 192 = 64, so bits 16-23 hold 128 - 64 = 64 and the
			// colour is 0x40FFFF.
			middle = (int)((float)(signal + 96) * 128.0 / 192.0);
			if (middle > 128)
			{
				middle = 128;
			}
			color = 0xFFu | (uint)((byte)(128 - middle) << 16) | 0xFF00u;
		}
		return color;
	}

	/// <summary>
	/// noise is set to 0 in every case. With an adapter at byte 128, quality is the word at byte
	/// 148 shifted right by 2 as unsigned, so 40 gives 10; without an adapter it is 15. first and
	/// second are copied from bytes 208 and 212 either way, and the return value tells whether an
	/// adapter is attached.
	/// </summary>
	internal static unsafe int GetSignalInfo(SignalView* view, int* noise, int* quality, int* first, int* second)
	{
		*noise = 0;
		if (*(int*)((nint)view + 128) != 0)
		{
			*quality = (int)((uint)(*(int*)((nint)view + 148)) >> 2);
		}
		else
		{
			*quality = 15;
		}
		*first = *(int*)((nint)view + 208);
		*second = *(int*)((nint)view + 212);
		int result;
		if (*(int*)((nint)view + 128) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Installs defaults first (mode 1, range -100 to -70, step 20, option 1) and lets a non-null
	/// settings object overwrite them. The current level at byte 124 then starts at the upper
	/// bound, so with a positive step the first NextSignalLevel call wraps to the lower bound.
	/// </summary>
	internal static unsafe void LoadSignalSettings(SignalView* view, SignalSettings* settings)
	{
		*(int*)((nint)view + 104) = 1;
		*(int*)((nint)view + 108) = -100;
		*(int*)((nint)view + 112) = -70;
		SignalView* step = (SignalView*)((nint)view + 116);
		*(int*)step = 20;
		SignalView* option = (SignalView*)((nint)view + 120);
		*(int*)option = 1;
		if (settings != null)
		{
			*(int*)((nint)view + 104) = SignalSettingsGetDisplayMode(settings);
			SignalSettingsGetLevelRange(settings, (int*)((nint)view + 108), (int*)((nint)view + 112), (int*)step);
			SignalSettingsGetOption(settings, (int*)option);
		}
		*(int*)((nint)view + 124) = *(int*)((nint)view + 112);
	}

	/// <summary>
	/// Adds the step at byte 116 to the current level and wraps to the lower bound at byte 108 once
	/// the result passes the upper bound at byte 112. With the defaults, the returned sequence is
	/// -100, -80, -100, -80, because -80 + 20 = -60 exceeds -70.
	/// </summary>
	internal static unsafe int NextSignalLevel(SignalView* view)
	{
		*(int*)((nint)view + 124) = *(int*)((nint)view + 124) + *(int*)((nint)view + 116);
		if (*(int*)((nint)view + 124) > *(int*)((nint)view + 112))
		{
			*(int*)((nint)view + 124) = *(int*)((nint)view + 108);
		}
		return *(int*)((nint)view + 124);
	}

	internal static unsafe ccy* GetOwner(e2t* item)
	{
		return (ccy*)*(int*)((nint)item + 16);
	}

	/// <summary>
	/// BandPage keeps the band at byte 204, the sideband at byte 208 and the byte limit at byte
	/// 212. ApplyBandSettings fills all three from the controls, and the setters further down write
	/// the same fields.
	/// </summary>
	internal static unsafe FrequencyBand GetBand(BandPage* page)
	{
		return (FrequencyBand)(*(int*)((nint)page + 204));
	}

	internal static unsafe SidebandKind GetSideband(BandPage* page)
	{
		return (SidebandKind)(*(int*)((nint)page + 208));
	}

	internal static unsafe uint GetByteLimit(BandPage* page)
	{
		return (uint)(*(int*)((nint)page + 212));
	}

	internal static unsafe e4q* CreateOptionsPage()
	{
		OptionsFrame* memory = (OptionsFrame*)OperatorNew(240u);
		OptionsFrame* page;
		try
		{
			if (memory != null)
			{
				page = OptionsFrameConstruct(memory);
			}
			else
			{
				page = null;
			}
		}
		catch
		{
			CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			throw;
		}
		return (e4q*)page;
	}

	internal static unsafe RuntimeClass* GetOptionsPageBaseClass()
	{
		return FrameWndClass();
	}

	internal static unsafe MessageMap* GetMessageMap(OptionsFrame* page)
	{
		return OptionsFrameGetThisMessageMap();
	}

	internal static unsafe void DestroyPage(FrameWindow* page)
	{
		WindowDestroy((ccy*)page);
	}

	/// <summary>
	/// When the static utilityFrameOwner is set, the message is first passed to a along with it.
	/// The value returned is FramePreCreateWindow's in either case.
	/// </summary>
	internal static unsafe int PreTranslateMessage(OptionsFrame* page, s9* message)
	{
		if (utilityFrameOwner != null)
		{
			a(utilityFrameOwner, message);
		}
		return FramePreCreateWindow((FrameWindow*)page, message);
	}

	/// <summary>
	/// Maps FrameOnCreate's result to 0 or -1: any value other than -1 turns result into ~(-1) = 0,
	/// and -1 passes through unchanged.
	/// </summary>
	internal static unsafe int TranslateAccelerators(OptionsFrame* page, s9* message)
	{
		int result = -1;
		if (FrameOnCreate((ccy*)page, message) != -1)
		{
			result = ~result;
		}
		return result;
	}

	/// <summary>
	/// The native handle at byte 32 (0 for a null page) is destroyed before FrameOnClose runs for
	/// the page.
	/// </summary>
	internal static unsafe void ClosePage(OptionsFrame* page)
	{
		int handle;
		if (page == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((nint)page + 32);
		}
		DestroyWindowNative(handle);
		FrameOnClose((FrameWindow*)page);
	}

	/// <summary>
	/// Reports 1 when FrameCreateView returns a view pointer for id 59648, and 0 when it returns
	/// null.
	/// </summary>
	internal static unsafe int HandleCommand(OptionsFrame* page, s9* message, CreateContext* info)
	{
		int result;
		if ((nint)FrameCreateView((ccy*)page, info, 59648u) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal static unsafe void SendCloseMessage(OptionsFrame* page)
	{
		SendMessageNative(*(int*)((nint)page + 32), 16u, 0u, (char*)null);
	}

	internal static unsafe int AcceptCommand(OptionsFrame* page, uint command, int value)
	{
		return 1;
	}

	/// <summary>
	/// Each combo-box wrapper sends its message to the native handle at byte 32 of the control and
	/// returns the raw result. IndexToSideband and ApplyBandSettings send the same count and
	/// selection messages to the combo handle at byte 148 of a BandPage.
	/// </summary>
	internal static unsafe int GetCount(ComboBoxControl* comboBox)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 326u, 0u, (char*)null);
	}

	internal static unsafe int GetCurSel(ComboBoxControl* comboBox)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 327u, 0u, (char*)null);
	}

	internal static unsafe int SetCurSel(ComboBoxControl* comboBox, int index)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 334u, (uint)index, (char*)null);
	}

	internal static unsafe int AddString(ComboBoxControl* comboBox, char* text)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 323u, 0u, text);
	}

	internal static unsafe void ResetContent(ComboBoxControl* comboBox)
	{
		SendMessageNative(*(int*)((nint)comboBox + 32), 331u, 0u, (char*)null);
	}

	internal static unsafe void SetBand(BandPage* page, FrequencyBand band)
	{
		*(int*)((nint)page + 204) = (int)band;
	}

	internal static unsafe void SetSideband(BandPage* page, SidebandKind sideband)
	{
		*(int*)((nint)page + 208) = (int)sideband;
	}

	internal static unsafe void SetByteLimit(BandPage* page, uint limit)
	{
		*(int*)((nint)page + 212) = (int)limit;
	}

	internal static unsafe RuntimeClass* GetBandPageBaseClass()
	{
		return PropertyPageClass();
	}

	/// <summary>
	/// Binds control 4325 to the window object embedded at byte 116. It then exchanges the number
	/// at byte 216 with control 4326 and checks that it lies in 1-65535; ApplyBandSettings later
	/// scales that number into the byte limit.
	/// </summary>
	internal static unsafe void ExchangeData(BandPage* page, DataExchange* exchange)
	{
		ExchangeControl(exchange, 4325, (Window*)((nint)page + 116));
		BandPage* limit = (BandPage*)((nint)page + 216);
		ExchangeText(exchange, 4326, (int*)limit);
		ValidateMinMaxInt(exchange, *(int*)limit, 1, 65535);
	}

	internal static unsafe MessageMap* GetMessageMap(BandPage* page)
	{
		return BandPageGetThisMessageMap();
	}

	/// <summary>
	/// 3 gives 2. 1 gives 0 because bit 1 is tested before bit 2. 2 gives 1, and 0 gives -1.
	/// </summary>
	internal static unsafe int SidebandToOffset(BandPage* page, SidebandKind sideband)
	{
		if (sideband == (SidebandKind)3)
		{
			return 2;
		}
		if ((sideband & (SidebandKind)1) != 0)
		{
			return 0;
		}
		int offset = 1;
		if ((sideband & (SidebandKind)2) == 0)
		{
			offset = -offset;
		}
		return offset;
	}

	/// <summary>
	/// The entry count comes from the combo handle at byte 148 through the same message GetCount
	/// sends, and a count of 0 or below gives 0. The last entry is tested before index 0, so with
	/// one entry index 0 yields 3, and with two entries index 1 yields 3 rather than 2. Otherwise 0
	/// maps to 1, 1 maps to 2 and any other index maps to 0.
	/// </summary>
	internal static unsafe SidebandKind IndexToSideband(BandPage* page, int index)
	{
		int count = SendMessageNative(*(int*)((nint)page + 148), 326u, 0u, (char*)null);
		if (count <= 0)
		{
			return (SidebandKind)0;
		}
		if (index >= count - 1)
		{
			return (SidebandKind)3;
		}
		if (index == 0)
		{
			return (SidebandKind)1;
		}
		int result;
		if (index != 1)
		{
			result = 0;
		}
		else
		{
			result = 2;
		}
		return (SidebandKind)result;
	}

	/// <summary>
	/// When UpdateData(page, 1) returns 0, nothing is stored and DialogOnOK is not reached. The
	/// three fields are written only when the word at byte 200 is nonzero, while DialogOnOK runs
	/// whenever the data check passes.
	/// </summary>
	internal static unsafe void ApplyBandSettings(BandPage* page)
	{
		if (UpdateData((Window*)page, 1) != 0)
		{
			if (*(int*)((nint)page + 200) != 0)
			{
				int bandValue;
				// The band is 1 when GetCheckedRadioButton over 4323-4324 reports 4323, and 2 for
				// any other result.
				if (GetCheckedRadioButton((Window*)page, 4323, 4324) != 4323)
				{
					bandValue = 2;
				}
				else
				{
					bandValue = 1;
				}
				FrequencyBand band = (FrequencyBand)bandValue;
				*(int*)((nint)page + 204) = (int)band;
				int selection = SendMessageNative(*(int*)((nint)page + 148), 327u, 0u, (char*)null);
				*(int*)((nint)page + 208) = (int)IndexToSideband(page, selection);
				*(int*)((nint)page + 212) = *(int*)((nint)page + 216) * 1048576;
			}
			DialogOnOK((DialogBase*)page);
		}
	}

	internal static unsafe FormView* GetView(ahh* frame)
	{
		return (FormView*)*(int*)((nint)frame + 84);
	}

	/// <summary>
	/// These accessibility entry points pass the control on as a Window to the shared helpers. The
	/// child-count variant stores the count and returns 0 itself, and the location variant moves
	/// child to the front of the argument list.
	/// </summary>
	internal static unsafe int GetAccessibleChild(em8* control, Variant child, AccessibleObject** result)
	{
		return AccessibleChild((Window*)control, child, result);
	}

	internal static unsafe int GetAccessibleChildCount(em8* control, int* count)
	{
		*count = AccessibleChildCount((Window*)control);
		return 0;
	}

	internal static unsafe int GetAccessibleName(em8* control, Variant child, char** name)
	{
		return AccessibleName((Window*)control, child, name);
	}

	internal static unsafe int GetAccessibleLocation(em8* control, int* left, int* top, int* width, int* height, Variant child)
	{
		return AccessibleLocation((Window*)control, child, left, top, width, height);
	}

	internal static unsafe int HitTestAccessible(em8* control, int x, int y, Variant* child)
	{
		return AccessibleHitTest((Window*)control, x, y, child);
	}

	internal static unsafe e4q* CreateDialogPage()
	{
		DialogPage* memory = (DialogPage*)OperatorNew(608u);
		DialogPage* page;
		try
		{
			if (memory != null)
			{
				page = DialogPageConstruct(memory);
			}
			else
			{
				page = null;
			}
		}
		catch
		{
			CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			throw;
		}
		return (e4q*)page;
	}

	internal static unsafe RuntimeClass* GetDialogPageBaseClass()
	{
		return DialogClass();
	}

	internal static unsafe MessageMap* GetMessageMap(DialogPage* page)
	{
		return DialogPageGetThisMessageMap();
	}

	/// <summary>
	/// ChildView holds its primary data at byte 84, its secondary data at byte 88 and the frame
	/// cached by CacheFrame at byte 92.
	/// </summary>
	internal static unsafe RecordedSeries* GetPrimaryData(ChildView* view)
	{
		return (RecordedSeries*)*(int*)((nint)view + 84);
	}

	internal static unsafe e4q* CreateChildView()
	{
		ChildView* memory = (ChildView*)OperatorNew(104u);
		ChildView* view;
		try
		{
			if (memory != null)
			{
				view = ChildViewConstruct(memory);
			}
			else
			{
				view = null;
			}
		}
		catch
		{
			CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
			throw;
		}
		return (e4q*)view;
	}

	internal static unsafe RuntimeClass* GetChildViewBaseClass()
	{
		return ViewClass();
	}

	internal static unsafe void InitializeChildViewClass()
	{
		ClassInit(ChildViewClass());
	}

	internal static unsafe Archive* ReadObject(Archive* archive, ChildView** target)
	{
		*(int*)target = (int)ArchiveReadObject(archive, ChildViewClass());
		return archive;
	}

	internal static unsafe MessageMap* GetMessageMap(ChildView* view)
	{
		return ChildViewGetThisMessageMap();
	}

	/// <summary>
	/// Reports 1 when FormViewFillControls returns nonzero and 0 otherwise; the SignalView overload
	/// reuses this result.
	/// </summary>
	internal static unsafe int InitializeView(ChildView* view)
	{
		int result;
		if (FormViewFillControls((FormView*)view) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal static unsafe void Serialize(ChildView* view, Archive* archive)
	{
	}

	internal static unsafe void CacheFrame(ChildView* view)
	{
		*(int*)((nint)view + 92) = (int)ChildViewFindParentFrame(view);
	}

	internal static unsafe RuntimeClass* GetContainerViewBaseClass()
	{
		return FormViewClass();
	}

	internal static unsafe MessageMap* GetMessageMap(ContainerView* view)
	{
		return ContainerViewGetThisMessageMap();
	}

	/// <summary>
	/// Invalidates the view's whole client area with erasing requested, whatever the activation
	/// arguments are.
	/// </summary>
	internal static unsafe void OnActivateView(ContainerView* view, ahh* frame, int active, e4q* other)
	{
		InvalidateRectNative(*(int*)((nint)view + 32), 0, 1);
	}

	/// <summary>
	/// After the base size handling, the child window embedded at byte 156 is stretched to the new
	/// width and height at 0,0 with flags 534. It is skipped while its native handle at byte 32 is
	/// 0.
	/// </summary>
	internal static unsafe void OnResize(ContainerView* view, uint type, int width, int height)
	{
		WindowOnSize((b2b*)view, type, width, height);
		Window* child;
		ContainerView* childAddress = (ContainerView*)((nint)view + 156);
		child = (Window*)childAddress;
		if (child != null && *(int*)((nint)child + 32) != 0)
		{
			WindowSetPos((Window*)childAddress, 0, 0, 0, width, height, 534u);
		}
	}

	/// <summary>
	/// Follows the child view pointer at byte 84 to that child's primary data, at the child's own
	/// byte 84; with no child it returns null.
	/// </summary>
	internal static unsafe RecordedSeries* GetContainerData(ContainerView* view)
	{
		ChildView* child = (ChildView*)*(int*)((nint)view + 84);
		if (child != null)
		{
			return (RecordedSeries*)*(int*)((nint)child + 84);
		}
		return null;
	}

	/// <summary>
	/// A null parent passes a null handle. The handle that SetParentNative returns is mapped back
	/// through WindowFromHandle.
	/// </summary>
	internal static unsafe Window* SetParentWindow(Window* window, Window* parent)
	{
		WindowHandle* parentHandle;
		if (parent == null)
		{
			parentHandle = null;
		}
		else
		{
			parentHandle = (WindowHandle*)*(int*)((nint)parent + 32);
		}
		return WindowFromHandle(SetParentNative(*(int*)((nint)window + 32), parentHandle));
	}

	/// <summary>
	/// Does its work only while the static templateRegistered flag is 0, so later calls change
	/// nothing even with other arguments. It records resourceId and flags in item, builds a
	/// 144-byte SingleDocTemplate from menuId and the three classes, keeps it in documentTemplate
	/// and adds it to the application object read from the module state. If construction throws,
	/// the flag stays 0.
	/// </summary>
	internal static unsafe void RegisterTemplate(e2t* item, int resourceId, int menuId, int flags, RuntimeClass* documentClass, RuntimeClass* frameClass, RuntimeClass* viewClass)
	{
		if (templateRegistered == 0)
		{
			*(int*)((nint)item + 20) = resourceId;
			*(int*)((nint)item + 24) = flags;
			WinApp* manager = (WinApp*)*(int*)((nint)AfxGetModuleState() + 4);
			SingleDocTemplate* template;
			SingleDocTemplate* memory = (SingleDocTemplate*)OperatorNew(144u);
			try
			{
				if (memory != null)
				{
					template = SingleDocTemplateConstruct(memory, (uint)menuId, documentClass, frameClass, viewClass);
				}
				else
				{
					template = null;
				}
			}
			catch
			{
				CleanupFailedConstruction((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
				throw;
			}
			documentTemplate = template;
			AddDocTemplate(manager, (DocTemplate*)template);
			templateRegistered = 1;
		}
	}

	/// <summary>
	/// Copies both strings into item at bytes 4 and 8, then retargets the GCHandle whose value is
	/// stored at byte 12. That handle must already be allocated, because converting a zero value to
	/// GCHandle throws.
	/// </summary>
	internal static unsafe void SetItemData(e2t* item, NativeString* first, NativeString* second, bar tag)
	{
		ConstructCopy((NativeString*)((nint)item + 4), first);
		ConstructCopy((NativeString*)((nint)item + 8), second);
		nint handleValue = (nint)(*(int*)((nint)item + 12));
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = tag;
	}

	/// <summary>
	/// Reads the item pointer from the window long at index -21. Without one, it returns 0 and
	/// leaves first, second and tag unchanged; otherwise it copies both strings out, casts the
	/// handle target to bar and returns 1.
	/// </summary>
	internal static unsafe int GetItemData(WindowHandle* window, NativeString* first, NativeString* second, ref bar tag)
	{
		e2t* item = GetWindowLongNative(window, -21);
		if (item != null)
		{
			ConstructCopy(first, (NativeString*)((nint)item + 4));
			ConstructCopy(second, (NativeString*)((nint)item + 8));
			nint handleValue = (nint)(*(int*)((nint)item + 12));
			GCHandle handle = (GCHandle)handleValue;
			tag = (bar)handle.Target;
			return 1;
		}
		return 0;
	}

	internal static unsafe int IgnoreCallback(void* context)
	{
		return 0;
	}

	internal static unsafe WindowHandle* GetRelatedWindow(WindowHandle* window, uint relation)
	{
		return GetWindowNative(window, relation);
	}

	/// <summary>
	/// Fetches the native menu of this window's handle and passes it to the GetWindowMenu overload
	/// that takes that handle.
	/// </summary>
	internal static unsafe DeviceContext* GetWindowMenu(Window* window)
	{
		return GetWindowMenu(GetMenuNative(*(int*)((nint)window + 32)));
	}

	/// <summary>
	/// Passes the menu handle stored at byte 4 of menu to SetMenuNative, together with this
	/// window's handle.
	/// </summary>
	internal static unsafe int SetWindowMenu(Window* window, DeviceContext* menu)
	{
		return SetMenuNative(*(int*)((nint)window + 32), *(int*)((nint)menu + 4));
	}

	internal static unsafe Window* GetWindowByCommand(Window* window, uint command)
	{
		return WindowFromHandle(GetWindowNative(*(int*)((nint)window + 32), command));
	}

	internal static unsafe Window* GetDialogItem(Window* window, uint id)
	{
		return WindowFromHandle(GetDlgItemNative(*(int*)((nint)window + 32), id));
	}

	internal static unsafe int DeleteString(ComboBoxControl* comboBox, uint index)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 324u, index, (char*)null);
	}

	internal static unsafe int InsertString(ComboBoxControl* comboBox, int index, char* text)
	{
		return SendMessageNative(*(int*)((nint)comboBox + 32), 330u, (uint)index, text);
	}

	internal static unsafe int GetTextMargin(ButtonControl* button, Rect* margin)
	{
		return SendMessageNative(*(int*)((nint)button + 32), 5637u, 0u, margin);
	}

	/// <summary>
	/// Calls WindowEnable only when the handle maps to a wrapper whose own handle at byte 32 is
	/// nonzero.
	/// </summary>
	internal static unsafe void ApplyToWindow(WindowHandle* handle, int value)
	{
		Window* window = WindowFromHandle(handle);
		if (window != null && *(int*)((nint)window + 32) != 0)
		{
			WindowEnable(window, value);
		}
	}

	/// <summary>
	/// Walks the parent's child windows: relation 5 from the parent gives the first, relation 2
	/// from each window gives the next, and the loop ends when WindowFromHandle returns null. Only
	/// children whose low four style bits are 2, 3, 5 or 6 get state, which is set on the control
	/// found again by its id under parent.
	/// </summary>
	internal static unsafe void SetCheckOnAllBoxes(Window* parent, uint state)
	{
		Window* window = WindowFromHandle(GetWindowNative(*(int*)((nint)parent + 32), 5u));
		if (window != null)
		{
			do
			{
				int handle;
				if (window == null)
				{
					handle = 0;
				}
				else
				{
					handle = *(int*)((nint)window + 32);
				}
				uint buttonType = (uint)(GetWindowLongNative(handle, -16) & 15);
				if (buttonType == 5u || buttonType == 6u || buttonType == 3u || buttonType == 2u)
				{
					int controlId = WindowGetDlgCtrlId(window);
					ButtonSetCheck((ButtonControl*)WindowGetDlgItem(parent, controlId), state);
				}
				window = WindowFromHandle(GetWindowNative(*(int*)((nint)window + 32), 2u));
			}
			while (window != null);
		}
	}
}
