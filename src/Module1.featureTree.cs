internal partial class Module1
{
	/// <summary>
	/// Copy-constructs each 4-byte element of [first, last) into the matching slot at destination
	/// and returns the end of the destination range. The tag parameters are not read. Example: if
	/// last is 12 bytes past first, the loop makes three copies and the result is destination + 12.
	/// An empty range copies nothing and returns destination.
	/// </summary>
	internal unsafe static NativeString* UninitializedCopy(NativeString* first, NativeString* last, NativeString* destination, AllocatorTag allocator, IteratorCategoryTag category, RangeCheckedTag rangeChecked)
	{
		NativeString* current;
		// The byte distance is shifted down by 2 and multiplied back by 4, so the end pointer is
		// worked out once, up front. It is rounded down to whole 4-byte elements.
		NativeString* result = (NativeString*)((byte*)destination + (((byte*)last - (byte*)first) >> 2) * 4);
		current = first;
		if (first != last)
		{
			// The source-to-destination distance is computed once, so each target is simply
			// current + offset and only one pointer advances in the loop.
			long offset = (byte*)destination - (byte*)first;
			do
			{
				ConstructCopy((NativeString*)((byte*)current + offset), current);
				current = (NativeString*)((byte*)current + 4);
			}
			while (current != last);
		}
		return result;
	}
	/// <summary>
	/// Calls DestroyString on every 4-byte element from first up to, but not including, last. The
	/// allocator and category arguments are not read, and an empty range does nothing.
	/// </summary>
	internal unsafe static void DestroyRange(NativeString* first, NativeString* last, StringAllocator* allocator, IteratorCategoryTag category)
	{
		if (first != last)
		{
			do
			{
				DestroyString(first);
				first = (NativeString*)((byte*)first + 4);
			}
			while (first != last);
		}
	}
	/// <summary>
	/// Copy-constructs the same value into every 4-byte slot of [first, last). An empty range
	/// leaves value untouched.
	/// </summary>
	internal unsafe static void UninitializedFill(NativeString* first, NativeString* last, NativeString* value)
	{
		if (first != last)
		{
			do
			{
				ConstructCopy(first, value);
				first = (NativeString*)((byte*)first + 4);
			}
			while (first != last);
		}
	}
	/// <summary>
	/// The returned tag carries no data. Only its type counts: it matches the PointerCategoryTag
	/// parameter of one UninitializedCopyBackward overload.
	/// </summary>
	internal unsafe static PointerCategoryTag GetPointerCategory(NativeString** iterator)
	{
		return default(PointerCategoryTag);
	}
	/// <summary>
	/// Copy-constructs [first, last) so that it ends at destinationEnd, walking from the back, and
	/// returns the start of the written range. Example: with 8 bytes between first and last, the
	/// element at last - 4 goes to destinationEnd - 4, then first goes to destinationEnd - 8, which
	/// is returned.
	/// </summary>
	internal unsafe static NativeString* UninitializedCopyBackward(NativeString* first, NativeString* last, NativeString* destinationEnd, AllocatorTag allocator, PointerCategoryTag category, RangeCheckedTag rangeChecked)
	{
		NativeString* current;
		NativeString* result = (NativeString*)((byte*)destinationEnd - (((byte*)last - (byte*)first) >> 2 << 2));
		current = last;
		if (first != last)
		{
			// Because the copy runs from the back, a destination that overlaps the source at
			// higher addresses has each source element read before its slot is written.
			long offset = (byte*)destinationEnd - (byte*)last;
			do
			{
				// The pointer steps back before each copy, since last itself is one past the final
				// element.
				current = (NativeString*)((byte*)current - 4);
				ConstructCopy((NativeString*)((byte*)current + offset), current);
			}
			while (current != first);
		}
		return result;
	}
	/// <summary>
	/// Copy-constructs value in place at location. If CopyConstructString throws, the constructed
	/// flag is still false, so the finally block hands the memory to PlacementDelete. A null
	/// location skips construction, and the flag is still set, so nothing is released. The
	/// allocator is not read.
	/// </summary>
	internal unsafe static void Construct(StringAllocator* allocator, NativeString* location, NativeString* value)
	{
		NativeString* place;
		void* memory = (void*)location;
		place = location;
		bool constructed = false;
		try
		{
			if (location != null)
			{
				CopyConstructString(location, value);
			}
			// This is set only after construction returns, so the finally block can tell a normal
			// exit from an exception.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)place, memory);
			}
		}
	}
	/// <summary>
	/// Forwards to DestroyString. The allocator argument is not read.
	/// </summary>
	internal unsafe static void Destroy(StringAllocator* allocator, NativeString* location)
	{
		DestroyString(location);
	}
	/// <summary>
	/// Reads the pointer stored in the iterator as a 32-bit value. The tag only selects this
	/// overload.
	/// </summary>
	internal unsafe static NativeString* UnwrapIterator(NativeString** iterator, UnwrapTag tag)
	{
		return (NativeString*)(*(int*)iterator);
	}
	/// <summary>
	/// Copies [first, last) forward to destination through ConstructCopy, advancing both pointers
	/// by one 4-byte element per step. It returns the slot just past the last one written, or
	/// destination unchanged for an empty range.
	/// </summary>
	internal unsafe static NativeString* CopyRange(NativeString* first, NativeString* last, NativeString* destination, CopyTag copy, IteratorCategoryTag category, RangeCheckedTag rangeChecked)
	{
		if (first != last)
		{
			do
			{
				ConstructCopy(destination, first);
				destination = (NativeString*)((byte*)destination + 4);
				first = (NativeString*)((byte*)first + 4);
			}
			while (first != last);
		}
		return destination;
	}
	/// <summary>
	/// Same backward copy as the PointerCategoryTag overload, selected when an IteratorCategoryTag
	/// is passed instead. It returns destinationEnd minus the whole-element byte length.
	/// </summary>
	internal unsafe static NativeString* UninitializedCopyBackward(NativeString* first, NativeString* last, NativeString* destinationEnd, AllocatorTag allocator, IteratorCategoryTag category, RangeCheckedTag rangeChecked)
	{
		NativeString* current;
		NativeString* result = (NativeString*)((byte*)destinationEnd - (((byte*)last - (byte*)first) >> 2 << 2));
		current = last;
		if (first != last)
		{
			long offset = (byte*)destinationEnd - (byte*)last;
			do
			{
				current = (NativeString*)((byte*)current - 4);
				ConstructCopy((NativeString*)((byte*)current + offset), current);
			}
			while (current != first);
		}
		return result;
	}
	/// <summary>
	/// Allocator-free form of Construct, with the same rule: if the copy throws, the slot is handed
	/// to PlacementDelete, and a null location constructs nothing.
	/// </summary>
	internal unsafe static void Construct(NativeString* location, NativeString* value)
	{
		NativeString* place;
		void* memory = (void*)location;
		place = location;
		bool constructed = false;
		try
		{
			if (location != null)
			{
				CopyConstructString(location, value);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)place, memory);
			}
		}
	}
	internal unsafe static void Destroy(NativeString* location)
	{
		DestroyString(location);
	}
	/// <summary>
	/// Copies [first, last) so that it ends at destinationEnd, moving both pointers back before
	/// each copy. It returns the lowest destination slot written. With an empty range it returns
	/// destinationEnd itself.
	/// </summary>
	internal unsafe static NativeString* CopyRangeBackward(NativeString* first, NativeString* last, NativeString* destinationEnd, CopyTag copy, IteratorCategoryTag category, RangeCheckedTag rangeChecked)
	{
		if (first != last)
		{
			do
			{
				last = (NativeString*)((byte*)last - 4);
				destinationEnd = (NativeString*)((byte*)destinationEnd - 4);
				ConstructCopy(destinationEnd, last);
			}
			while (last != first);
		}
		return destinationEnd;
	}
	/// <summary>
	/// Returns 1 when the 32-bit field at offset 12 of the list is zero, and 0 otherwise.
	/// </summary>
	internal unsafe static int PtrListIsEmpty(PtrList* list)
	{
		return *(int*)((byte*)list + 12) == 0 ? 1 : 0;
	}
	/// <summary>
	/// The tail position is the node pointer stored at offset 8 of the list. The head is at offset
	/// 4, as FeatureListAddTail reads it.
	/// </summary>
	internal unsafe static Position* PtrListGetTailPosition(PtrList* list)
	{
		return (Position*)(*(int*)((byte*)list + 8));
	}
	/// <summary>
	/// A list node holds the next link at offset 0, the previous link at offset 4 and the stored
	/// value at offset 8. This method moves position to the next link and returns the value of the
	/// node it started on. A null position goes to ThrowInvalidArgument.
	/// </summary>
	internal unsafe static void* PtrListGetNext(PtrList* list, Position** position)
	{
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (void*)(*(int*)((byte*)node + 8));
	}
	/// <summary>
	/// Moves position back through the link at offset 4 and returns the address of the node's value
	/// slot, so a caller can overwrite the stored pointer in place.
	/// </summary>
	internal unsafe static void** PtrListGetPrevRef(PtrList* list, Position** position)
	{
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)((byte*)node + 4);
		return (void**)((byte*)node + 8);
	}
	/// <summary>
	/// Unlike the pointer list, the string is stored inline at offset 8 of the node, so the method
	/// returns the address of that string rather than a pointer read from it.
	/// </summary>
	internal unsafe static NativeString* StringListGetNext(StringList* list, Position** position)
	{
		StringList.Node* node = (StringList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (NativeString*)((byte*)node + 8);
	}
	/// <summary>
	/// Stores value as a 32-bit integer into the slot that StringMapGetSlot returns for key.
	/// </summary>
	internal unsafe static void StringMapSetAt(StringMap* map, char* key, void* value)
	{
		*(int*)StringMapGetSlot(map, key) = (int)value;
	}
	/// <summary>
	/// Bit 0 of the flags at offset 24 is inverted and masked. It yields 1 when the bit is clear,
	/// which SerializeRecords treats as the writing direction.
	/// </summary>
	internal unsafe static int ArchiveIsStoring(Archive* archive)
	{
		return ~*(int*)((byte*)archive + 24) & 1;
	}
	/// <summary>
	/// Any read shorter than count, including zero bytes, raises ThrowArchiveException(3, 0)
	/// instead of returning partial data.
	/// </summary>
	internal unsafe static void ArchiveEnsureRead(Archive* archive, void* buffer, uint count)
	{
		if (ArchiveRead(archive, buffer, count) != count)
		{
			ThrowArchiveException(3, 0);
		}
	}
	/// <summary>
	/// The usable data of a block begins right after its 4-byte header.
	/// </summary>
	internal unsafe static void* PlexData(Plex* plex)
	{
		return (void*)((byte*)plex + 4);
	}
	/// <summary>
	/// Appends each value of source to target in order, starting at the head node at offset 4 of
	/// source. The source list is not changed.
	/// </summary>
	internal unsafe static void FeatureListAddTail(Feature.List* target, Feature.List* source)
	{
		Position* position = (Position*)(*(int*)((byte*)source + 4));
		while (position != null)
		{
			PtrList.Node* node = (PtrList.Node*)position;
			// The next link is read before the append, and the node value is taken from offset 8
			// of the saved node.
			position = (Position*)(*(int*)position);
			PtrListAddTail((PtrList*)target, (void*)(*(int*)((byte*)node + 8)));
		}
	}
	/// <summary>
	/// Passes the handle stored at offset 4 to GetDlgCtrlIdNative and returns its result unchanged.
	/// </summary>
	internal unsafe static int HandleOwnerQuery(HandleOwner* owner)
	{
		return GetDlgCtrlIdNative(*(int*)((byte*)owner + 4));
	}
	/// <summary>
	/// Normalises the field at offset 4 to 1 when it is nonzero and 0 when it is zero.
	/// </summary>
	internal unsafe static int PowerControllerHasDevice(PowerController* controller)
	{
		int result;
		if (*(int*)((byte*)controller + 4) == 0)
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
	/// Same test as PowerControllerHasDevice: 1 when the field at offset 4 is nonzero.
	/// </summary>
	internal unsafe static int RadioControllerHasDevice(RadioController* controller)
	{
		int result;
		if (*(int*)((byte*)controller + 4) == 0)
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
	/// The ServiceController layout is: state at offset 4 (1 means ready), embedded settings at 8,
	/// and running flag at 16. ServiceFeatureTurnOn, TurnOff and GetStatus read these same offsets
	/// directly, so they must change together with these accessors.
	/// </summary>
	internal unsafe static ServiceSettings* ServiceControllerGetSettings(ServiceController* controller)
	{
		return (ServiceSettings*)((byte*)controller + 8);
	}
	internal unsafe static int ServiceControllerIsRunning(ServiceController* controller)
	{
		return *(int*)((byte*)controller + 16);
	}
	internal unsafe static int ServiceControllerIsReady(ServiceController* controller)
	{
		return *(int*)((byte*)controller + 4) == 1 ? 1 : 0;
	}
	/// <summary>
	/// The ConnectionController layout is: state at 4, settings at 56, running flag at 100. The
	/// Connection feature methods read the same offsets inline.
	/// </summary>
	internal unsafe static ConnectionSettings* ConnectionControllerGetSettings(ConnectionController* controller)
	{
		return (ConnectionSettings*)((byte*)controller + 56);
	}
	internal unsafe static int ConnectionControllerIsRunning(ConnectionController* controller)
	{
		return *(int*)((byte*)controller + 100);
	}
	internal unsafe static int ConnectionControllerIsReady(ConnectionController* controller)
	{
		return *(int*)((byte*)controller + 4) == 1 ? 1 : 0;
	}
	/// <summary>
	/// The AdapterController layout is: state at 4, settings at 56, running flag at 76. The Adapter
	/// feature methods read the same offsets inline.
	/// </summary>
	internal unsafe static AdapterSettings* AdapterControllerGetSettings(AdapterController* controller)
	{
		return (AdapterSettings*)((byte*)controller + 56);
	}
	internal unsafe static int AdapterControllerIsRunning(AdapterController* controller)
	{
		return *(int*)((byte*)controller + 76);
	}
	internal unsafe static int AdapterControllerIsReady(AdapterController* controller)
	{
		return *(int*)((byte*)controller + 4) == 1 ? 1 : 0;
	}
	/// <summary>
	/// ProfileController is laid out differently: settings at 104, entry pointer at 48, state at
	/// 52, running flag at 156 and option at 168. The Profile feature methods rely on offsets 104,
	/// 152+4 and 52.
	/// </summary>
	internal unsafe static ProfileSettings* ProfileControllerGetSettings(ProfileController* controller)
	{
		return (ProfileSettings*)((byte*)controller + 104);
	}
	internal unsafe static void ProfileControllerSetEntry(ProfileController* controller, ProfileEntry* entry)
	{
		*(int*)((byte*)controller + 48) = (int)entry;
	}
	internal unsafe static void ProfileControllerSetOption(ProfileController* controller, int option)
	{
		*(int*)((byte*)controller + 168) = option;
	}
	internal unsafe static int ProfileControllerIsRunning(ProfileController* controller)
	{
		return *(int*)((byte*)controller + 156);
	}
	internal unsafe static int ProfileControllerIsReady(ProfileController* controller)
	{
		return *(int*)((byte*)controller + 52) == 1 ? 1 : 0;
	}
	/// <summary>
	/// The base feature node has no provider, so all three provider getters write null into result.
	/// </summary>
	internal unsafe static void FeatureNodeGetProvider(FeatureNode* node, Provider** result)
	{
		*(int*)result = 0;
	}
	internal unsafe static void FeatureNodeGetLeafProvider(FeatureNode* node, LeafProvider** result)
	{
		*(int*)result = 0;
	}
	internal unsafe static void FeatureNodeGetGroupProvider(FeatureNode* node, GroupProvider** result)
	{
		*(int*)result = 0;
	}
	/// <summary>
	/// The base node has no children: the output list is emptied and nothing is added.
	/// </summary>
	internal unsafe static void FeatureNodeGetChildren(FeatureNode* node, Feature.List* children)
	{
		PtrListRemoveAll((PtrList*)children);
	}
	/// <summary>
	/// The parent feature pointer is stored at offset 4 of every feature node.
	/// </summary>
	internal unsafe static Feature* FeatureNodeGetParent(FeatureNode* node)
	{
		return (Feature*)(*(int*)((byte*)node + 4));
	}
	internal unsafe static Feature.Kind LeafNodeGetKind(LeafNode* node)
	{
		return Feature.Kind.Standard;
	}
	internal unsafe static void LeafNodeGetLeafProvider(LeafNode* node, LeafProvider** result)
	{
		*(int*)result = *(int*)((byte*)node + 12);
	}
	/// <summary>
	/// The leaf provider pointer sits at offset 12. Its Provider view begins 4 bytes into that
	/// object, so a non-null pointer is shifted by 4 (0x1000 becomes 0x1004), while null stays null
	/// rather than becoming 4.
	/// </summary>
	internal unsafe static void LeafNodeGetProvider(LeafNode* node, Provider** result)
	{
		int provider;
		int leaf = *(int*)((byte*)node + 12);
		if (leaf != 0)
		{
			provider = leaf + 4;
		}
		else
		{
			provider = 0;
		}
		*(int*)result = provider;
	}
	/// <summary>
	/// The manager holds its controllers at offsets 4 (power), 8 (radio), 12 (service) and 16
	/// (adapter).
	/// </summary>
	internal unsafe static PowerController* FeatureManagerGetPowerController(FeatureManager* manager)
	{
		return (PowerController*)(*(int*)((byte*)manager + 4));
	}
	internal unsafe static RadioController* FeatureManagerGetRadioController(FeatureManager* manager)
	{
		return (RadioController*)(*(int*)((byte*)manager + 8));
	}
	internal unsafe static ServiceController* FeatureManagerGetServiceController(FeatureManager* manager)
	{
		return (ServiceController*)(*(int*)((byte*)manager + 12));
	}
	internal unsafe static AdapterController* FeatureManagerGetAdapterController(FeatureManager* manager)
	{
		return (AdapterController*)(*(int*)((byte*)manager + 16));
	}
	internal unsafe static Feature.Kind GroupNodeGetKind(GroupNode* node)
	{
		return Feature.Kind.Standard;
	}
	/// <summary>
	/// Groups keep their provider pointer at offset 40, their child list embedded at offset 12 and
	/// their status at offset 44.
	/// </summary>
	internal unsafe static void GroupNodeGetGroupProvider(GroupNode* node, GroupProvider** result)
	{
		*(int*)result = *(int*)((byte*)node + 40);
	}
	/// <summary>
	/// Same adjustment as LeafNodeGetProvider: a non-null group provider is offset by 4 bytes to
	/// its Provider view, and null is passed through.
	/// </summary>
	internal unsafe static void GroupNodeGetProvider(GroupNode* node, Provider** result)
	{
		int provider;
		int group = *(int*)((byte*)node + 40);
		if (group != 0)
		{
			provider = group + 4;
		}
		else
		{
			provider = 0;
		}
		*(int*)result = provider;
	}
	/// <summary>
	/// Appends the group's children to whatever children already holds. Unlike
	/// FeatureNodeGetChildren, it does not clear the list first.
	/// </summary>
	internal unsafe static void GroupNodeGetChildren(GroupNode* node, Feature.List* children)
	{
		FeatureListAddTail(children, (Feature.List*)((byte*)node + 12));
	}
	internal unsafe static Feature.List* GroupNodeGetChildList(GroupNode* node)
	{
		return (Feature.List*)((byte*)node + 12);
	}
	internal unsafe static void RadioGroupDestruct(RadioGroup* group)
	{
		GroupNodeDestruct((GroupNode*)group);
	}
	internal unsafe static void NetworkGroupDestruct(NetworkGroup* group)
	{
		GroupNodeDestruct((GroupNode*)group);
	}
	internal unsafe static TrayMenu* TrayWindowGetMenu(TrayWindow* window)
	{
		return (TrayMenu*)(*(int*)((byte*)window + 196));
	}
	internal unsafe static void ConnectionMapDestruct(ConnectionMap* map)
	{
		StringMapDestruct((StringMap*)map);
	}
	internal unsafe static void ProfileMapDestruct(ProfileMap* map)
	{
		StringMapDestruct((StringMap*)map);
	}
	internal unsafe static void RadioFeatureDestruct(RadioFeature* feature)
	{
		RadioFeatureBaseDestruct((RadioFeatureBase*)feature);
	}
	internal unsafe static void AdapterFeatureDestruct(AdapterFeature* feature)
	{
		AdapterFeatureBaseDestruct((AdapterFeatureBase*)feature);
	}
	internal unsafe static void ProfileFeatureDestruct(ProfileFeature* feature)
	{
		ProfileFeatureBaseDestruct((ProfileFeatureBase*)feature);
	}
	/// <summary>
	/// The controller pointer sits at offset 20 of the feature. Stop is called only when the
	/// controller reports running, so turning off an idle radio is a no-op. The method always
	/// returns 1.
	/// </summary>
	internal unsafe static int RadioFeatureTurnOff(RadioFeature* feature)
	{
		RadioController* controller = (RadioController*)(*(int*)((byte*)feature + 20));
		if (RadioControllerIsRunning(controller) != 0)
		{
			RadioControllerStop(controller);
		}
		return 1;
	}
	/// <summary>
	/// Running wins over availability: a running controller reports On even if IsAvailable would
	/// fail. Otherwise the result is Unavailable or Off.
	/// </summary>
	internal unsafe static Feature.Status RadioFeatureGetStatus(RadioFeature* feature)
	{
		Feature.Status status;
		RadioController* controller = (RadioController*)(*(int*)((byte*)feature + 20));
		if (RadioControllerIsRunning(controller) != 0)
		{
			status = Feature.Status.On;
		}
		else if (RadioControllerIsAvailable(controller) == 0)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	internal unsafe static int PowerFeatureTurnOff(PowerFeature* feature)
	{
		PowerController* controller = (PowerController*)(*(int*)((byte*)feature + 20));
		if (PowerControllerIsRunning(controller) != 0)
		{
			PowerControllerStop(controller);
		}
		return 1;
	}
	/// <summary>
	/// Same three-way decision as the radio feature: On if running, else Unavailable if not
	/// available, else Off.
	/// </summary>
	internal unsafe static Feature.Status PowerFeatureGetStatus(PowerFeature* feature)
	{
		Feature.Status status;
		PowerController* controller = (PowerController*)(*(int*)((byte*)feature + 20));
		if (PowerControllerIsRunning(controller) != 0)
		{
			status = Feature.Status.On;
		}
		else if (PowerControllerIsAvailable(controller) == 0)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	/// <summary>
	/// The feature's own settings live at offset 24. They are pushed to the controller only when
	/// ServiceSettingsDiffer finds a difference. This happens before the start check, so a
	/// controller that is started here runs with the feature's settings. The method always returns
	/// 1.
	/// </summary>
	internal unsafe static int ServiceFeatureTurnOn(ServiceFeature* feature)
	{
		ServiceController* controller = (ServiceController*)(*(int*)((byte*)feature + 20));
		ServiceSettings* settings = (ServiceSettings*)((byte*)feature + 24);
		if (ServiceSettingsDiffer((ServiceSettings*)((byte*)controller + 8), settings) != 0)
		{
			ServiceControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 16) == 0)
		{
			ServiceControllerStart(controller);
		}
		return 1;
	}
	/// <summary>
	/// Stops the service only if its running flag at offset 16 is set. Unlike the adapter,
	/// connection and profile features, no settings are applied on turn-off.
	/// </summary>
	internal unsafe static int ServiceFeatureTurnOff(ServiceFeature* feature)
	{
		ServiceController* controller = (ServiceController*)(*(int*)((byte*)feature + 20));
		if (*(int*)((byte*)controller + 16) != 0)
		{
			ServiceControllerStop(controller);
		}
		return 1;
	}
	/// <summary>
	/// On when the running flag at 16 is set. Otherwise Unavailable unless the state at offset 4
	/// equals exactly 1, in which case it is Off.
	/// </summary>
	internal unsafe static Feature.Status ServiceFeatureGetStatus(ServiceFeature* feature)
	{
		Feature.Status status;
		ServiceController* controller = (ServiceController*)(*(int*)((byte*)feature + 20));
		if (*(int*)((byte*)controller + 16) != 0)
		{
			status = Feature.Status.On;
		}
		else if (*(int*)((byte*)controller + 4) != 1)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	/// <summary>
	/// The adapter settings are reconciled first, then the controller is started with argument 0
	/// only when its running flag at offset 76 is clear. The method always returns 1.
	/// </summary>
	internal unsafe static int AdapterFeatureTurnOn(AdapterFeature* feature)
	{
		AdapterController* controller = (AdapterController*)(*(int*)((byte*)feature + 20));
		AdapterSettings* settings = (AdapterSettings*)((byte*)feature + 24);
		if (AdapterSettingsDiffer((AdapterSettings*)((byte*)controller + 56), settings) != 0)
		{
			AdapterControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 76) == 0)
		{
			AdapterControllerStart(controller, 0);
		}
		return 1;
	}
	/// <summary>
	/// Settings are synchronised even when turning off, so the controller holds the feature's
	/// settings whether or not Stop is then called.
	/// </summary>
	internal unsafe static int AdapterFeatureTurnOff(AdapterFeature* feature)
	{
		AdapterController* controller = (AdapterController*)(*(int*)((byte*)feature + 20));
		AdapterSettings* settings = (AdapterSettings*)((byte*)feature + 24);
		if (AdapterSettingsDiffer((AdapterSettings*)((byte*)controller + 56), settings) != 0)
		{
			AdapterControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 76) != 0)
		{
			AdapterControllerStop(controller, 0);
		}
		return 1;
	}
	internal unsafe static Feature.Status AdapterFeatureGetStatus(AdapterFeature* feature)
	{
		Feature.Status status;
		AdapterController* controller = (AdapterController*)(*(int*)((byte*)feature + 20));
		if (*(int*)((byte*)controller + 76) != 0)
		{
			status = Feature.Status.On;
		}
		else if (*(int*)((byte*)controller + 4) != 1)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	/// <summary>
	/// Same order as the other TurnOn methods: apply the feature's settings at offset 24 if they
	/// differ from the controller's at 56, then start only if the flag at 100 is zero.
	/// </summary>
	internal unsafe static int ConnectionFeatureTurnOn(ConnectionFeature* feature)
	{
		ConnectionController* controller = (ConnectionController*)(*(int*)((byte*)feature + 20));
		ConnectionSettings* settings = (ConnectionSettings*)((byte*)feature + 24);
		if (ConnectionSettingsDiffer((ConnectionSettings*)((byte*)controller + 56), settings) != 0)
		{
			ConnectionControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 100) == 0)
		{
			ConnectionControllerStart(controller);
		}
		return 1;
	}
	/// <summary>
	/// Settings are applied before the running check, so they are synchronised even when the
	/// connection is already stopped.
	/// </summary>
	internal unsafe static int ConnectionFeatureTurnOff(ConnectionFeature* feature)
	{
		ConnectionController* controller = (ConnectionController*)(*(int*)((byte*)feature + 20));
		ConnectionSettings* settings = (ConnectionSettings*)((byte*)feature + 24);
		if (ConnectionSettingsDiffer((ConnectionSettings*)((byte*)controller + 56), settings) != 0)
		{
			ConnectionControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 100) != 0)
		{
			ConnectionControllerStop(controller);
		}
		return 1;
	}
	internal unsafe static Feature.Status ConnectionFeatureGetStatus(ConnectionFeature* feature)
	{
		Feature.Status status;
		ConnectionController* controller = (ConnectionController*)(*(int*)((byte*)feature + 20));
		if (*(int*)((byte*)controller + 100) != 0)
		{
			status = Feature.Status.On;
		}
		else if (*(int*)((byte*)controller + 4) != 1)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	/// <summary>
	/// The profile's settings comparison uses the controller's settings at offset 104, and starting
	/// depends on the running flag at 156.
	/// </summary>
	internal unsafe static int ProfileFeatureTurnOn(ProfileFeature* feature)
	{
		ProfileController* controller = (ProfileController*)(*(int*)((byte*)feature + 20));
		ProfileSettings* settings = (ProfileSettings*)((byte*)feature + 24);
		if (ProfileSettingsDiffer((ProfileSettings*)((byte*)controller + 104), settings) != 0)
		{
			ProfileControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 156) == 0)
		{
			ProfileControllerStart(controller);
		}
		return 1;
	}
	internal unsafe static int ProfileFeatureTurnOff(ProfileFeature* feature)
	{
		ProfileController* controller = (ProfileController*)(*(int*)((byte*)feature + 20));
		ProfileSettings* settings = (ProfileSettings*)((byte*)feature + 24);
		if (ProfileSettingsDiffer((ProfileSettings*)((byte*)controller + 104), settings) != 0)
		{
			ProfileControllerApplySettings(controller, settings);
		}
		if (*(int*)((byte*)controller + 156) != 0)
		{
			ProfileControllerStop(controller);
		}
		return 1;
	}
	/// <summary>
	/// Readiness for profiles comes from offset 52, not 4: the value 1 there gives Off when not
	/// running, and anything else gives Unavailable.
	/// </summary>
	internal unsafe static Feature.Status ProfileFeatureGetStatus(ProfileFeature* feature)
	{
		Feature.Status status;
		ProfileController* controller = (ProfileController*)(*(int*)((byte*)feature + 20));
		if (*(int*)((byte*)controller + 156) != 0)
		{
			status = Feature.Status.On;
		}
		else if (*(int*)((byte*)controller + 52) != 1)
		{
			status = Feature.Status.Unavailable;
		}
		else
		{
			status = Feature.Status.Off;
		}
		return status;
	}
	/// <summary>
	/// Returns null while the field at offset 28 is zero. Only otherwise is the pointer at offset
	/// 20 read and returned.
	/// </summary>
	internal unsafe static Feature* FeatureManagerGetFirstFeature(FeatureManager* manager)
	{
		if (*(int*)((byte*)manager + 28) == 0)
		{
			return null;
		}
		return (Feature*)(*(int*)((byte*)manager + 20));
	}
	/// <summary>
	/// Delegates to FeatureManagerLookup, always passing 0 as its third argument.
	/// </summary>
	internal unsafe static Feature* FeatureManagerFindFeature(FeatureManager* manager, GroupProvider* provider)
	{
		return FeatureManagerLookup(manager, provider, 0);
	}
	internal unsafe static void FeatureListDestruct(Feature.List* list)
	{
		PtrListDestruct((PtrList*)list);
	}
	internal unsafe static void FeatureCollectionDestruct(FeatureCollection* collection)
	{
		PtrListDestruct((PtrList*)collection);
	}
	internal unsafe static void FeatureQueueDestruct(FeatureQueue* queue)
	{
		PtrListDestruct((PtrList*)queue);
	}
	internal unsafe static Feature.Status GroupNodeGetStatus(GroupNode* node)
	{
		return (Feature.Status)(*(int*)((byte*)node + 44));
	}
	/// <summary>
	/// Returns the position of the newly appended node, which can be used with the FeatureQueue
	/// position walkers.
	/// </summary>
	internal unsafe static Position* FeatureCollectionAdd(FeatureCollection* collection, Feature* feature)
	{
		return PtrListAddTail((PtrList*)collection, (void*)feature);
	}
	internal unsafe static Feature* FeatureQueueRemoveHead(FeatureQueue* queue)
	{
		return (Feature*)PtrListRemoveHead((PtrList*)queue);
	}
	/// <summary>
	/// Same node walk as PtrListGetNext, but it returns the address of the stored feature pointer
	/// so the caller can replace it.
	/// </summary>
	internal unsafe static Feature** FeatureQueueGetNextRef(FeatureQueue* queue, Position** position)
	{
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (Feature**)((byte*)node + 8);
	}
	internal unsafe static Feature* FeatureQueueGetNext(FeatureQueue* queue, Position** position)
	{
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)node;
		return (Feature*)(*(int*)((byte*)node + 8));
	}
	/// <summary>
	/// Steps position to the previous node through the link at offset 4 and returns the address of
	/// the value slot. A null position goes to ThrowInvalidArgument.
	/// </summary>
	internal unsafe static Feature** FeatureQueueGetPrevRef(FeatureQueue* queue, Position** position)
	{
		PtrList.Node* node = (PtrList.Node*)(*(int*)position);
		if (node == null)
		{
			ThrowInvalidArgument();
		}
		*(int*)position = *(int*)((byte*)node + 4);
		return (Feature**)((byte*)node + 8);
	}
	/// <summary>
	/// Reinterprets the typed map as a string map. The found controller pointer is written through
	/// value, and the lookup result is returned unchanged.
	/// </summary>
	internal unsafe static int ConnectionMapLookup(ConnectionMap* map, char* key, ConnectionController** value)
	{
		return StringMapLookup((StringMap*)map, key, (void**)value);
	}
	internal unsafe static int ProfileMapLookup(ProfileMap* map, char* key, ProfileController** value)
	{
		return StringMapLookup((StringMap*)map, key, (void**)value);
	}
	/// <summary>
	/// Moves count records of 20 bytes each to or from the archive. Bit 0 of the flags at offset 24
	/// picks the direction: clear writes, set reads. A nonzero count with null records is rejected,
	/// but a zero count skips both loops, so null is accepted then.
	/// </summary>
	internal unsafe static void SerializeRecords(Archive* archive, ChannelRecord* records, int count)
	{
		if (count != 0 && records == null)
		{
			ThrowInvalidArgument();
		}
		if ((*(int*)((byte*)archive + 24) & 1) == 0)
		{
			uint remaining = (uint)count;
			ChannelRecord* current = records;
			while (remaining > 0u)
			{
				uint chunk;
				// Chunks are capped at 107374182 records, because 107374182 * 20 = 2147483640
				// still fits in an int for the pointer advance below. Example: count 3 gives one
				// chunk of 60 bytes.
				if (remaining < 107374182u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 107374182u;
				}
				uint size = chunk * 20u;
				ArchiveWrite(archive, (void*)current, size);
				remaining -= chunk;
				current = (ChannelRecord*)((byte*)current + (int)size);
			}
		}
		else
		{
			uint remaining = (uint)count;
			ChannelRecord* current = records;
			while (remaining > 0u)
			{
				uint chunk;
				if (remaining < 107374182u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 107374182u;
				}
				uint size = chunk * 20u;
				// A short read throws through ThrowArchiveException(3, 0). Records already read
				// stay in the buffer, and the method returns without reading further.
				if (ArchiveRead(archive, (void*)current, size) != size)
				{
					ThrowArchiveException(3, 0);
					return;
				}
				remaining -= chunk;
				current = (ChannelRecord*)((byte*)current + (int)size);
			}
		}
	}
	/// <summary>
	/// Same scheme for 24-byte records: 89478485 * 24 = 2147483640 keeps each chunk's byte size
	/// inside int range.
	/// </summary>
	internal unsafe static void SerializeRecords(Archive* archive, NetworkRecord* records, int count)
	{
		if (count != 0 && records == null)
		{
			ThrowInvalidArgument();
		}
		if ((*(int*)((byte*)archive + 24) & 1) == 0)
		{
			uint remaining = (uint)count;
			NetworkRecord* current = records;
			while (remaining > 0u)
			{
				uint chunk;
				if (remaining < 89478485u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 89478485u;
				}
				uint size = chunk * 24u;
				ArchiveWrite(archive, (void*)current, size);
				remaining -= chunk;
				current = (NetworkRecord*)((byte*)current + (int)size);
			}
		}
		else
		{
			uint remaining = (uint)count;
			NetworkRecord* current = records;
			while (remaining > 0u)
			{
				uint chunk;
				if (remaining < 89478485u)
				{
					chunk = remaining;
				}
				else
				{
					chunk = 89478485u;
				}
				uint size = chunk * 24u;
				if (ArchiveRead(archive, (void*)current, size) != size)
				{
					ThrowArchiveException(3, 0);
					return;
				}
				remaining -= chunk;
				current = (NetworkRecord*)((byte*)current + (int)size);
			}
		}
	}
	internal unsafe static MessageMap* SettingsPageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	internal unsafe static void SettingsPageDestruct(SettingsPage* page)
	{
		DialogBaseDestruct((DialogBase*)page);
	}
	/// <summary>
	/// Exchanges the text of control 4335 with the string stored at offset 124 of the page.
	/// </summary>
	internal unsafe static void NamePageDoDataExchange(NamePage* page, DataExchange* exchange)
	{
		ExchangeText(exchange, 4335, (NativeString*)((byte*)page + 124));
	}
	internal unsafe static MessageMap* NamePageGetMessageMap(NamePage* page)
	{
		return NamePageGetThisMessageMap();
	}
	internal unsafe static int NamePageOnInitDialog(NamePage* page)
	{
		SettingsPageOnInitDialog((SettingsPage*)page);
		return 1;
	}
	internal unsafe static MessageMap* SettingsPageGetMessageMap(SettingsPage* page)
	{
		return SettingsPageGetThisMessageMap();
	}
	/// <summary>
	/// Runs the base page initialisation, then passes the window handle at offset 32 to
	/// PrepareWindowNative. It calls PageBaseActivate only when the field at offset 120 is nonzero,
	/// and always returns 1.
	/// </summary>
	internal unsafe static int SettingsPageOnInitDialog(SettingsPage* page)
	{
		PageBaseOnInitDialog((PageBase*)page);
		PrepareWindowNative(*(int*)((byte*)page + 32));
		if (*(int*)((byte*)page + 120) != 0)
		{
			PageBaseActivate((PageBase*)page);
		}
		return 1;
	}
	internal unsafe static MessageMap* CredentialsPageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	/// <summary>
	/// Exchanges two edit controls with the strings at offsets 124 and 128, in that order.
	/// </summary>
	internal unsafe static void CredentialsPageDoDataExchange(CredentialsPage* page, DataExchange* exchange)
	{
		ExchangeText(exchange, 4208, (NativeString*)((byte*)page + 124));
		ExchangeText(exchange, 4209, (NativeString*)((byte*)page + 128));
	}
	internal unsafe static MessageMap* CredentialsPageGetMessageMap(CredentialsPage* page)
	{
		return CredentialsPageGetThisMessageMap();
	}
	internal unsafe static int CredentialsPageOnInitDialog(CredentialsPage* page)
	{
		SettingsPageOnInitDialog((SettingsPage*)page);
		return 1;
	}
	internal unsafe static MessageMap* ChoicePageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	/// <summary>
	/// The radio selection of control group 4337 is exchanged with the integer at offset 124.
	/// </summary>
	internal unsafe static void ChoicePageDoDataExchange(ChoicePage* page, DataExchange* exchange)
	{
		ExchangeRadio(exchange, 4337, (int*)((byte*)page + 124));
	}
	internal unsafe static MessageMap* ChoicePageGetMessageMap(ChoicePage* page)
	{
		return ChoicePageGetThisMessageMap();
	}
	internal unsafe static MessageMap* LimitedTextPageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	/// <summary>
	/// Each field is exchanged and then checked against a 255-character limit. Each validation
	/// directly follows the exchange of the same field.
	/// </summary>
	internal unsafe static void LimitedTextPageDoDataExchange(LimitedTextPage* page, DataExchange* exchange)
	{
		NativeString* secondField;
		NativeString* firstField = (NativeString*)((byte*)page + 124);
		ExchangeText(exchange, 4200, firstField);
		ValidateMaxChars(exchange, firstField, 255);
		secondField = (NativeString*)((byte*)page + 128);
		ExchangeText(exchange, 4198, secondField);
		ValidateMaxChars(exchange, secondField, 255);
	}
	internal unsafe static MessageMap* LimitedTextPageGetMessageMap(LimitedTextPage* page)
	{
		return LimitedTextPageGetThisMessageMap();
	}
	internal unsafe static MessageMap* ModePageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	internal unsafe static void ModePageDoDataExchange(ModePage* page, DataExchange* exchange)
	{
	}
	internal unsafe static MessageMap* ModePageGetMessageMap(ModePage* page)
	{
		return ModePageGetThisMessageMap();
	}
	/// <summary>
	/// The shared settings-page initialisation runs first, so the window handle is prepared before
	/// ModePageRefresh uses the page.
	/// </summary>
	internal unsafe static int ModePageOnInitDialog(ModePage* page)
	{
		SettingsPageOnInitDialog((SettingsPage*)page);
		ModePageRefresh(page);
		return 1;
	}
	/// <summary>
	/// Stores mode at offset 124. A nonzero mode calls WindowShow with 0 and posts message 16 to
	/// the page's handle. Zero instead starts timer 1 with interval 100, so the refresh happens
	/// later in ModePageOnTimer. The method always returns 1.
	/// </summary>
	internal unsafe static int ModePageOnModeChanged(ModePage* page, uint code, int mode)
	{
		*(int*)((byte*)page + 124) = mode;
		if (mode != 0)
		{
			WindowShow((Window*)page, 0);
			PostMessageNative(*(int*)((byte*)page + 32), 16u, 0u, 0);
		}
		else
		{
			SetTimerNative(*(int*)((byte*)page + 32), 1u, 100u, 0);
		}
		return 1;
	}
	/// <summary>
	/// The timer is killed first, so each timer started by a mode change fires its refresh only
	/// once before default processing.
	/// </summary>
	internal unsafe static void ModePageOnTimer(ModePage* page, uint timerId)
	{
		KillTimerNative(*(int*)((byte*)page + 32), timerId);
		ModePageRefresh(page);
		WindowDefault((Window*)page);
	}
	internal unsafe static MessageMap* ClosingPageGetBaseMessageMap()
	{
		return DialogGetThisMessageMap();
	}
	internal unsafe static void ClosingPageDoDataExchange(ClosingPage* page, DataExchange* exchange)
	{
	}
	internal unsafe static MessageMap* ClosingPageGetMessageMap(ClosingPage* page)
	{
		return ClosingPageGetThisMessageMap();
	}
	/// <summary>
	/// Kills timer 1, the same id ModePageOnModeChanged starts, before ending the dialog with
	/// result 4, so no timer call reaches the closed page.
	/// </summary>
	internal unsafe static void ClosingPageClose(ClosingPage* page)
	{
		KillTimerNative(*(int*)((byte*)page + 32), 1u);
		DialogEnd((DialogBase*)page, 4);
	}
	internal unsafe static int RectObjectEquals(RectObject* rect, Rect* other)
	{
		return RectEqual((Rect*)rect, other);
	}
	/// <summary>
	/// Creates the native pen and attaches the handle to the wrapper, returning the attach result.
	/// </summary>
	internal unsafe static int PenCreate(Pen* pen, int style, int width, uint color)
	{
		return GdiObjectAttach((GdiObject*)pen, (void*)CreatePenNative(style, width, color));
	}
	/// <summary>
	/// Fills a 16-byte buffer from the pen handle stored at offset 4.
	/// </summary>
	internal unsafe static int PenGetLogPen(Pen* pen, LogPen* logPen)
	{
		return GetObjectNative(*(int*)((byte*)pen + 4), 16, (void*)logPen);
	}
	internal unsafe static int BrushCreateSolid(Brush* brush, uint color)
	{
		return GdiObjectAttach((GdiObject*)brush, (void*)CreateSolidBrushNative(color));
	}
	internal unsafe static int BrushCreateHatch(Brush* brush, int style, uint color)
	{
		return GdiObjectAttach((GdiObject*)brush, (void*)CreateHatchBrushNative(style, color));
	}
	internal unsafe static int BitmapCreateCompatible(Bitmap* bitmap, DeviceContext* deviceContext, int width, int height)
	{
		return GdiObjectAttach((GdiObject*)bitmap, (void*)CreateCompatibleBitmapNative(*(int*)((byte*)deviceContext + 4), width, height));
	}
	/// <summary>
	/// This reads the field at offset 8 of the device context, not the handle at offset 4 that the
	/// drawing methods use.
	/// </summary>
	internal unsafe static int DeviceContextGetAttribute(DeviceContext* deviceContext)
	{
		return QueryAttributeNative(*(int*)((byte*)deviceContext + 8));
	}
	/// <summary>
	/// A null brush is passed on as a null handle. Otherwise the handle at offset 4 of the brush is
	/// used.
	/// </summary>
	internal unsafe static void DeviceContextFillRect(DeviceContext* deviceContext, Rect* rect, Brush* brush)
	{
		void* brushHandle;
		if (brush == null)
		{
			brushHandle = null;
		}
		else
		{
			brushHandle = (void*)(*(int*)((byte*)brush + 4));
		}
		FillRectNative(*(int*)((byte*)deviceContext + 4), rect, (BrushHandle*)brushHandle);
	}
	internal unsafe static void DeviceContextDrawFocusRect(DeviceContext* deviceContext, Rect* rect)
	{
		DrawFocusRectNative(*(int*)((byte*)deviceContext + 4), rect);
	}
	internal unsafe static int DeviceContextPolygon(DeviceContext* deviceContext, PointStruct* points, int count)
	{
		return PolygonNative(*(int*)((byte*)deviceContext + 4), points, count);
	}
	internal unsafe static int DeviceContextRectangle(DeviceContext* deviceContext, int left, int top, int right, int bottom)
	{
		return RectangleNative(*(int*)((byte*)deviceContext + 4), left, top, right, bottom);
	}
	/// <summary>
	/// A null source context becomes a null source handle. Otherwise its handle at offset 4 is
	/// passed along with the rectangles and raster operation.
	/// </summary>
	internal unsafe static int DeviceContextStretchBlt(DeviceContext* deviceContext, int x, int y, int width, int height, DeviceContext* source, int sourceX, int sourceY, int sourceWidth, int sourceHeight, uint rasterOperation)
	{
		DeviceContextHandle* sourceHandle;
		if (source == null)
		{
			sourceHandle = null;
		}
		else
		{
			sourceHandle = (DeviceContextHandle*)(*(int*)((byte*)source + 4));
		}
		return StretchBltNative(*(int*)((byte*)deviceContext + 4), x, y, width, height, sourceHandle, sourceX, sourceY, sourceWidth, sourceHeight, rasterOperation);
	}
	/// <summary>
	/// Window wrappers keep their native handle at offset 32, the same field the pages pass to the
	/// timer and message calls.
	/// </summary>
	internal unsafe static void WindowGetClientRect(Window* window, Rect* rect)
	{
		GetClientRectNative(*(int*)((byte*)window + 32), rect);
	}
	internal unsafe static void WindowInvalidateRect(Window* window, Rect* rect, int erase)
	{
		InvalidateRectNative(*(int*)((byte*)window + 32), rect, erase);
	}
	internal unsafe static int WindowEnableScrollBar(Window* window, int bar, uint arrows)
	{
		return EnableScrollBarNative(*(int*)((byte*)window + 32), (uint)bar, arrows);
	}
	/// <summary>
	/// The size arguments are ignored, and only default processing runs. The same holds for
	/// OnMouseMove.
	/// </summary>
	internal unsafe static void WindowOnSize(Window* window, uint type, int width, int height)
	{
		WindowDefault(window);
	}
	internal unsafe static void WindowOnMouseMove(Window* window, uint flags, Point point)
	{
		WindowDefault(window);
	}
	internal unsafe static int ListEntryGetIcon(ListEntry* entry)
	{
		return *(int*)((byte*)entry + 64);
	}
	internal unsafe static void ListEntrySetData(ListEntry* entry, uint data)
	{
		*(int*)((byte*)entry + 56) = (int)data;
	}
	/// <summary>
	/// A list entry holds its id at offset 0, type at 4, enabled flag at 8, checked flag at 12,
	/// bounds at 32 to 44, data at 56, icon at 64 and state at 76.
	/// </summary>
	internal unsafe static uint ListEntryGetId(ListEntry* entry)
	{
		return (uint)(*(int*)entry);
	}
	internal unsafe static uint ListEntryGetType(ListEntry* entry)
	{
		return (uint)(*(int*)((byte*)entry + 4));
	}
	/// <summary>
	/// Any nonzero enabled field is reported as exactly 1.
	/// </summary>
	internal unsafe static int ListEntryIsEnabled(ListEntry* entry)
	{
		int result;
		if (*(int*)((byte*)entry + 8) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}
	internal unsafe static int ListEntryIsChecked(ListEntry* entry)
	{
		int result;
		if (*(int*)((byte*)entry + 12) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}
	internal unsafe static void ListEntrySetLeft(ListEntry* entry, int value)
	{
		*(int*)((byte*)entry + 32) = value;
	}
	internal unsafe static void ListEntrySetTop(ListEntry* entry, int value)
	{
		*(int*)((byte*)entry + 36) = value;
	}
	internal unsafe static void ListEntrySetRight(ListEntry* entry, int value)
	{
		*(int*)((byte*)entry + 40) = value;
	}
	internal unsafe static void ListEntrySetBottom(ListEntry* entry, int value)
	{
		*(int*)((byte*)entry + 44) = value;
	}
	internal unsafe static void ListEntrySetState(ListEntry* entry, int value)
	{
		*(int*)((byte*)entry + 76) = value;
	}
	internal unsafe static int ListEntryGetState(ListEntry* entry)
	{
		return *(int*)((byte*)entry + 76);
	}
	/// <summary>
	/// The selection lives at offset 348 of the layout. Setter and getter share that field.
	/// </summary>
	internal unsafe static void LayoutInfoSetSelection(LayoutInfo* layout, int value)
	{
		*(int*)((byte*)layout + 348) = value;
	}
	internal unsafe static int LayoutInfoGetSelection(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 348);
	}
	internal unsafe static int LayoutInfoGetItemHeight(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 172);
	}
	internal unsafe static int LayoutInfoGetItemWidth(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 208);
	}
	/// <summary>
	/// The origin is read as two consecutive ints at offsets 92 and 96. The margins follow at 100
	/// to 112 and the spacing at 116 and 120.
	/// </summary>
	internal unsafe static void LayoutInfoGetOrigin(LayoutInfo* layout, int* x, int* y)
	{
		*x = *(int*)((byte*)layout + 92);
		*y = *(int*)((byte*)layout + 96);
	}
	internal unsafe static int LayoutInfoGetMarginLeft(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 100);
	}
	internal unsafe static int LayoutInfoGetMarginTop(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 104);
	}
	internal unsafe static int LayoutInfoGetMarginRight(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 108);
	}
	internal unsafe static int LayoutInfoGetMarginBottom(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 112);
	}
	internal unsafe static int LayoutInfoGetColumnCount(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 372);
	}
	internal unsafe static int LayoutInfoGetRowCount(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 376);
	}
	internal unsafe static int LayoutInfoGetSpacingX(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 116);
	}
	internal unsafe static int LayoutInfoGetSpacingY(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 120);
	}
	internal unsafe static LayoutInfo.Alignment LayoutInfoGetAlignment(LayoutInfo* layout)
	{
		return (LayoutInfo.Alignment)(*(int*)((byte*)layout + 216));
	}
	internal unsafe static int LayoutInfoGetFlags(LayoutInfo* layout)
	{
		return *(int*)((byte*)layout + 220);
	}
	/// <summary>
	/// Returns the magnitude as unsigned. Example: -5 gives 5. For int.MinValue, the negation wraps
	/// back to itself in the default unchecked context, and the uint cast then yields 2147483648.
	/// </summary>
	internal unsafe static uint AbsoluteValue(int* value)
	{
		int number = *value;
		int result;
		if (number > 0)
		{
			result = number;
		}
		else
		{
			result = -number;
		}
		return (uint)result;
	}
}
