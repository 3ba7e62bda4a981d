/*
 * Builds a small tree of network features in unmanaged memory, drives it from console commands,
 * and opens wizard dialog pages for testing. FeatureStart allocates once a manager, one group node
 * and six leaf features, each tied to its own controller, and keeps them in statics that the other
 * feature methods share. FeatureDeviceAnswer copies the tray frame adapter's Ready value into a
 * controller, and the start methods set the running flag only when that state is ready.
 * FeatureTurn, FeatureStatus and FeatureName dispatch on the class word at +0 of a node. PageOpen
 * registers a page's control template and data exchange, creates the dialog, attaches a lazily
 * built message map and records the page by kind so later page commands can find its window.
 */
using System;
using System.Collections.Generic;

// wltray's feature controllers, the feature tree's look-up and destructors, the wizard pages' message maps,
// and the start's feature and wizard commands.
internal partial class Module1
{
	// Radio and power controllers: ready state +4 (1 = ready), running flag +8.
	internal unsafe static int RadioControllerIsRunning(RadioController* controller)
	{
		// Returns the raw running word, so any nonzero value counts as running.
		return *(int*)((byte*)controller + 8);
	}
	internal unsafe static int RadioControllerIsAvailable(RadioController* controller)
	{
		// Only a ready state of exactly 1 gives 1; every other value, including other nonzero
		// states, gives 0.
		return *(int*)((byte*)controller + 4) == 1 ? 1 : 0;
	}
	/// <summary>
	/// Clears only the running flag; the ready state at +4 is left as it was.
	/// </summary>
	internal unsafe static void RadioControllerStop(RadioController* controller)
	{
		*(int*)((byte*)controller + 8) = 0;
	}
	internal unsafe static int PowerControllerIsRunning(PowerController* controller)
	{
		return *(int*)((byte*)controller + 8);
	}
	internal unsafe static int PowerControllerIsAvailable(PowerController* controller)
	{
		return *(int*)((byte*)controller + 4) == 1 ? 1 : 0;
	}
	internal unsafe static void PowerControllerStop(PowerController* controller)
	{
		*(int*)((byte*)controller + 8) = 0;
	}
	// The other four controllers are ServiceController, AdapterController, ConnectionController and ProfileController:
	// their settings compare (true when they differ) and their update (settings taken, running flag cleared) are
	// ServiceSettingsNotEquals, ServiceControllerSetSettings and the like.
	// Start sets the running flag (under the controller's lock where it has one) when the device is ready; Stop clears it.
	internal unsafe static int ServiceSettingsDiffer(ServiceSettings* current, ServiceSettings* wanted)
	{
		return ServiceSettingsNotEquals(current, wanted);
	}
	internal unsafe static void ServiceControllerApplySettings(ServiceController* controller, ServiceSettings* settings)
	{
		ServiceControllerSetSettings(controller, settings);
	}
	internal unsafe static void ServiceControllerStart(ServiceController* controller)
	{
		// When the controller is not ready, Start does nothing, so a stopped controller stays
		// stopped. The service flag at +16 is written directly, with no lock.
		if (ServiceControllerIsReady(controller) != 0)
		{
			*(int*)((byte*)controller + 16) = 1;
		}
	}
	internal unsafe static void ServiceControllerStop(ServiceController* controller)
	{
		*(int*)((byte*)controller + 16) = 0;
	}
	// Adapter controller: settings +56, running +76. The second argument is 0 at every call.
	internal unsafe static int AdapterSettingsDiffer(AdapterSettings* current, AdapterSettings* wanted)
	{
		return AdapterSettingsNotEquals(current, wanted);
	}
	internal unsafe static void AdapterControllerApplySettings(AdapterController* controller, AdapterSettings* settings)
	{
		AdapterControllerSetSettings(controller, settings);
	}
	/// <summary>
	/// The flags argument is not read by this Start or by Stop.
	/// </summary>
	internal unsafe static void AdapterControllerStart(AdapterController* controller, int flags)
	{
		if (AdapterControllerIsReady(controller) != 0)
		{
			AdapterControllerSetRunning(controller, 1);
		}
	}
	internal unsafe static void AdapterControllerStop(AdapterController* controller, int flags)
	{
		AdapterControllerSetRunning(controller, 0);
	}
	// Connection controller: settings +56, running +100.
	internal unsafe static int ConnectionSettingsDiffer(ConnectionSettings* current, ConnectionSettings* wanted)
	{
		return ConnectionSettingsNotEquals(current, wanted);
	}
	internal unsafe static void ConnectionControllerApplySettings(ConnectionController* controller, ConnectionSettings* settings)
	{
		ConnectionControllerSetSettings(controller, settings);
	}
	internal unsafe static void ConnectionControllerStart(ConnectionController* controller)
	{
		if (ConnectionControllerIsReady(controller) != 0)
		{
			ConnectionControllerSetRunning(controller, 1);
		}
	}
	internal unsafe static void ConnectionControllerStop(ConnectionController* controller)
	{
		ConnectionControllerSetRunning(controller, 0);
	}
	// Profile controller: ready +52, settings +104, running +156.
	internal unsafe static int ProfileSettingsDiffer(ProfileSettings* current, ProfileSettings* wanted)
	{
		return ProfileSettingsNotEquals(current, wanted);
	}
	internal unsafe static void ProfileControllerApplySettings(ProfileController* controller, ProfileSettings* settings)
	{
		ProfileControllerSetSettings(controller, settings);
	}
	internal unsafe static void ProfileControllerStart(ProfileController* controller)
	{
		if (ProfileControllerIsReady(controller) != 0)
		{
			ProfileControllerSetRunning(controller, 1);
		}
	}
	internal unsafe static void ProfileControllerStop(ProfileController* controller)
	{
		ProfileControllerSetRunning(controller, 0);
	}

	// The class word at +0 of a feature node (its vtable in the original): groups are 1, leaves 2..7.
	internal const int FeatureGroupClass = 1;

	// Walks the feature tree from the manager's first feature, breadth first through a queue, and returns the
	// feature whose group provider is the one asked for, after passing over `skip` earlier ones; null if none.
	internal unsafe static Feature* FeatureManagerLookup(FeatureManager* manager, GroupProvider* provider, int skip)
	{
		// The queue is a fresh 28-byte block used as a PtrList. It is destroyed and freed before
		// returning, so nothing it held survives the call.
		Feature* found = null;
		FeatureQueue* queue = (FeatureQueue*)OperatorNew(28u);
		Feature* first = FeatureManagerGetFirstFeature(manager);
		if (first != null)
		{
			PtrListAddTail((PtrList*)queue, first);
		}
		// The loop stops at the first match or when the queue runs dry, so nodes after a match are
		// never visited.
		while (found == null && PtrListIsEmpty((PtrList*)queue) == 0)
		{
			Feature* node = FeatureQueueRemoveHead(queue);
			GroupProvider* own;
			// Only class word 1 is treated as a group; any other value takes the leaf path.
			if (*(int*)node == FeatureGroupClass)
			{
				GroupNodeGetGroupProvider((GroupNode*)node, &own);
				// Children go to the tail of the queue, so all nodes of one level are checked
				// before deeper ones.
				GroupNodeGetChildren((GroupNode*)node, (Feature.List*)queue);
			}
			else
			{
				FeatureNodeGetGroupProvider((FeatureNode*)node, &own);
			}
			// Because of the short-circuit, skip counts down only on matching nodes. With skip 1,
			// the first match takes skip to 0 and is passed over, and the second match is
			// returned.
			if (own == provider && skip-- == 0)
			{
				found = node;
			}
		}
		FeatureQueueDestruct(queue);
		OperatorDelete(queue);
		return found;
	}
	// A group node owns its child list and its group provider (+40); a leaf feature its leaf provider (+12) and the strings
	// of its wanted settings (+24: the adapter's at 4 and 8, the profile's at 4..24).
	internal unsafe static void GroupNodeDestruct(GroupNode* node)
	{
		// The child list is destructed first, then the provider block is freed and its slot zeroed
		// so the node no longer points at freed memory.
		FeatureListDestruct(GroupNodeGetChildList(node));
		OperatorDelete(*(int*)((byte*)node + 40));
		*(int*)((byte*)node + 40) = 0;
	}
	internal unsafe static void RadioFeatureBaseDestruct(RadioFeatureBase* feature)
	{
		OperatorDelete(*(int*)((byte*)feature + 12));
		*(int*)((byte*)feature + 12) = 0;
	}
	internal unsafe static void AdapterFeatureBaseDestruct(AdapterFeatureBase* feature)
	{
		// These are the two adapter strings, at 4 and 8 within the settings block at +24; they are
		// released before the provider block.
		DestroyString((NativeString*)((byte*)feature + 28));
		DestroyString((NativeString*)((byte*)feature + 32));
		OperatorDelete(*(int*)((byte*)feature + 12));
		*(int*)((byte*)feature + 12) = 0;
	}
	internal unsafe static void ProfileFeatureBaseDestruct(ProfileFeatureBase* feature)
	{
		// Offsets 28, 32, 36, 40, 44 and 48 are the six profile strings, at 4..24 within the
		// settings block at +24.
		for (int offset = 28; offset <= 48; offset += 4)
		{
			DestroyString((NativeString*)((byte*)feature + offset));
		}
		OperatorDelete(*(int*)((byte*)feature + 12));
		*(int*)((byte*)feature + 12) = 0;
	}
}

// The start's feature objects: the manager (+4 power, +8 radio, +12 service, +16 adapter controller, +20 first feature,
// +28 feature count), a group node holding the six leaf features, a collection of the leaves and a queue to walk the tree.
internal partial class Module1
{
	/// <summary>
	/// A leaf of index k in this table carries class word k + 2, so radio is 2 and profile is 7.
	/// </summary>
	private static readonly string[] featureKinds = { "radio", "power", "service", "adapter", "connection", "profile" };
	/// <summary>
	/// Bytes of wanted settings placed after the 24-byte leaf header; radio and power have none.
	/// </summary>
	private static readonly int[] featureSettingsSize = { 0, 0, 8, 20, 44, 52 };
	/// <summary>
	/// Where each controller's settings start; FeatureTurn reads the string 4 bytes past this
	/// offset.
	/// </summary>
	private static readonly int[] featureSettingsOffset = { 0, 0, 8, 56, 56, 104 };
	/// <summary>
	/// Text assigned to the first settings string of each leaf that has settings.
	/// </summary>
	private static readonly string[] featureWanted = { "", "", "wlansvc", "Broadcom 802.11", "home", "home" };
	private static unsafe FeatureManager* featureManager;
	private static unsafe FeatureCollection* featureCollection;
	private static unsafe FeatureQueue* featureQueue;
	/// <summary>
	/// Maps a provider name to its block address; "wireless" is the group's own provider.
	/// </summary>
	private static readonly Dictionary<string, int> featureProviders = new Dictionary<string, int>();

	internal unsafe static FeatureManager* FeatureStart()
	{
		if (featureManager != null)
		{
			return featureManager;
		}
		// managerSlot gives the manager offset that holds each controller; 0 means connection and
		// profile controllers are not stored in the manager.
		int[] controllerSize = { 12, 12, 20, 80, 104, 172 };
		int[] managerSlot = { 8, 4, 12, 16, 0, 0 };
		FeatureManager* manager = (FeatureManager*)OperatorNew(32u);
		// The group node is 48 bytes, with its provider at +40 and its status at +44, and it
		// starts Off.
		GroupNode* group = (GroupNode*)OperatorNew(48u);
		*(int*)group = FeatureGroupClass;
		*(int*)((byte*)group + 40) = (int)OperatorNew(8u);
		*(int*)((byte*)group + 44) = (int)Feature.Status.Off;
		// This entry lets feature-find wireless look up the group by its real provider address.
		featureProviders["wireless"] = *(int*)((byte*)group + 40);
		featureCollection = (FeatureCollection*)OperatorNew(28u);
		featureQueue = (FeatureQueue*)OperatorNew(28u);
		for (int kind = 0; kind < 6; kind++)
		{
			byte* controller = (byte*)OperatorNew((uint)controllerSize[kind]);
			if (managerSlot[kind] != 0)
			{
				*(int*)((byte*)manager + managerSlot[kind]) = (int)controller;
			}
			// The leaf size grows with its settings. An adapter leaf is 24 + 20 = 44 bytes and a
			// profile leaf is 24 + 52 = 76, so strings up to +48 fit. The leaf keeps its parent
			// group at +4, a fresh provider block at +12 and its controller at +20.
			byte* feature = (byte*)OperatorNew((uint)(24 + featureSettingsSize[kind]));
			*(int*)feature = kind + 2;
			*(int*)(feature + 4) = (int)group;
			*(int*)(feature + 12) = (int)OperatorNew(8u);
			*(int*)(feature + 20) = (int)controller;
			if (featureSettingsSize[kind] != 0)
			{
				fixed (char* text = featureWanted[kind])
				{
					// Writes the wanted text into the first settings string at +28; the fixed
					// block pins the managed string while its characters are copied.
					StringAssign((NativeString*)(feature + 28), text);
				}
			}
			// The controller takes its ready state before the leaf joins the tree.
			FeatureDeviceAnswer(feature);
			// Each leaf goes into both the group's child list, used by tree walks, and the
			// collection, used by FeatureOfKind.
			PtrListAddTail((PtrList*)GroupNodeGetChildList(group), feature);
			FeatureCollectionAdd(featureCollection, (Feature*)feature);
		}
		*(int*)((byte*)manager + 20) = (int)group;
		*(int*)((byte*)manager + 28) = 7;
		// Caches the manager, so each later call returns at the earlier check without building a
		// second tree.
		return featureManager = manager;
	}

	// The controller of a feature takes its ready state from the device's answer (the tray frame's adapter).
	private unsafe static void FeatureDeviceAnswer(byte* feature)
	{
		byte* controller = (byte*)(*(int*)(feature + 20));
		DeviceReadyState answer = (DeviceReadyState)AdapterTrayFrameGetAdapter(StartTrayFrame()).Ready;
		// Adapter, connection and profile controllers (kinds 5..7) take the state through their
		// setters. Radio, power and service get the raw value written at +4.
		switch (*(int*)feature)
		{
			case 5: AdapterControllerSetReadyState((AdapterController*)controller, answer); break;
			case 6: ConnectionControllerSetReadyState((ConnectionController*)controller, answer); break;
			case 7: ProfileControllerSetReadyState((ProfileController*)controller, answer); break;
			default: *(int*)(controller + 4) = (int)answer; break;
		}
	}

	// The leaf feature of a kind name, found in the collection.
	private unsafe static byte* FeatureOfKind(string name)
	{
		// The name is checked before FeatureStart runs, so an unknown kind throws without building
		// the tree.
		int kind = Array.IndexOf(featureKinds, name);
		if (kind < 0)
		{
			throw new ArgumentException("no feature " + name + " (" + string.Join(", ", featureKinds) + ")");
		}
		FeatureStart();
		// The walk starts at the collection's head position at +4. PtrListGetNext advances the
		// position, and a null position ends the loop.
		Position* position = (Position*)(*(int*)((byte*)featureCollection + 4));
		while (position != null)
		{
			byte* feature = (byte*)PtrListGetNext((PtrList*)featureCollection, &position);
			if (*(int*)feature == kind + 2)
			{
				return feature;
			}
		}
		return null;
	}

	private unsafe static Feature.Status FeatureStatus(byte* feature)
	{
		// Any class word other than 1..6 falls through to the profile case.
		switch (*(int*)feature)
		{
			case FeatureGroupClass: return GroupNodeGetStatus((GroupNode*)feature);
			case 2: return RadioFeatureGetStatus((RadioFeature*)feature);
			case 3: return PowerFeatureGetStatus((PowerFeature*)feature);
			case 4: return ServiceFeatureGetStatus((ServiceFeature*)feature);
			case 5: return AdapterFeatureGetStatus((AdapterFeature*)feature);
			case 6: return ConnectionFeatureGetStatus((ConnectionFeature*)feature);
			default: return ProfileFeatureGetStatus((ProfileFeature*)feature);
		}
	}

	private unsafe static string FeatureName(byte* feature)
	{
		// Leaves index featureKinds by class word minus 2; the group gets a fixed name.
		return *(int*)feature == FeatureGroupClass ? "wireless (group)" : featureKinds[*(int*)feature - 2];
	}

	// Turns a feature on or off as the user's choice would; radio and power are switched at the device.
	internal unsafe static string FeatureTurn(string name, bool on)
	{
		byte* feature = FeatureOfKind(name);
		int kind = *(int*)feature - 2;
		byte* controller = (byte*)(*(int*)(feature + 20));
		// The settings string sits at the controller plus its offset plus 4: +12 for service, +60
		// for adapter and connection, +108 for profile.
		NativeString* settings = (NativeString*)(controller + featureSettingsOffset[kind] + 4);
		// Only kinds above 1 (service onward) carry a settings string, so radio and power keep an
		// empty before text.
		string before = kind > 1 ? new string(StringText((SimpleString*)settings)) : "";
		switch (kind)
		{
			// Turning radio or power on calls no TurnOn. The running flag is set to availability,
			// so with a ready state other than 1 the feature stays stopped.
			case 0: if (on) { *(int*)(controller + 8) = RadioControllerIsAvailable((RadioController*)controller); } else { RadioFeatureTurnOff((RadioFeature*)feature); } break;
			case 1: if (on) { *(int*)(controller + 8) = PowerControllerIsAvailable((PowerController*)controller); } else { PowerFeatureTurnOff((PowerFeature*)feature); } break;
			case 2: if (on) { ServiceFeatureTurnOn((ServiceFeature*)feature); } else { ServiceFeatureTurnOff((ServiceFeature*)feature); } break;
			case 3: if (on) { AdapterFeatureTurnOn((AdapterFeature*)feature); } else { AdapterFeatureTurnOff((AdapterFeature*)feature); } break;
			case 4: if (on) { ConnectionFeatureTurnOn((ConnectionFeature*)feature); } else { ConnectionFeatureTurnOff((ConnectionFeature*)feature); } break;
			default: if (on) { ProfileFeatureTurnOn((ProfileFeature*)feature); } else { ProfileFeatureTurnOff((ProfileFeature*)feature); } break;
		}
		// The applied line is added only when the settings string changed across the call.
		string text = kind > 1 && new string(StringText((SimpleString*)settings)) != before ? name + ": settings applied (" + new string(StringText((SimpleString*)settings)) + ")\n" : "";
		return text + name + ": " + FeatureStatus(feature);
	}

	static partial void RegisterFeatureCommands()
	{
		AddCommand("feature-on", "feature-on KIND  - turns a feature on (radio power service adapter connection profile)", 1, w => Console.WriteLine(FeatureTurn(w[1], true)));
		AddCommand("feature-off", "feature-off KIND  - turns a feature off", 1, w => Console.WriteLine(FeatureTurn(w[1], false)));
		AddCommand("feature-status", "feature-status KIND  - shows a feature's status", 1, w => { unsafe { Console.WriteLine(w[1] + ": " + FeatureStatus(FeatureOfKind(w[1]))); } });
		AddCommand("features", "features  - lists the manager's features with their status", 0, w => { unsafe { FeatureList(); } });
		AddCommand("feature-device", "feature-device KIND 0|1  - the device answers not ready (0) or ready (1); KIND's controller takes the answer", 2, w =>
		{
			unsafe
			{
				byte* feature = FeatureOfKind(w[1]);
				// Sets the adapter's Ready value, but only the named kind's controller reads it;
				// the other controllers keep their earlier state.
				AdapterTrayFrameGetAdapter(StartTrayFrame()).Ready = int.Parse(w[2]);
				FeatureDeviceAnswer(feature);
				Console.WriteLine(w[1] + ": " + FeatureStatus(feature));
			}
		});
		AddCommand("feature-find", "feature-find PROVIDER  - finds the feature of a group provider (wireless, or any other name)", 1, w =>
		{
			unsafe
			{
				FeatureStart();
				if (!featureProviders.TryGetValue(w[1], out int provider))
				{
					// An unknown name gets a new 8-byte block, remembered so repeated lookups pass
					// the same address. That address equals no provider stored by FeatureStart.
					featureProviders[w[1]] = provider = (int)OperatorNew(8u);
				}
				Feature* found = FeatureManagerFindFeature(featureManager, (GroupProvider*)provider);
				Console.WriteLine(found == null ? "no feature of provider " + w[1] : "found: " + FeatureName((byte*)found));
			}
		});
	}

	// Walks the tree through the start's queue: the group, then its children.
	private unsafe static void FeatureList()
	{
		// Uses the shared featureQueue rather than a fresh one. The loop runs until the queue is
		// empty, so it is left empty for the next call.
		Feature* first = FeatureManagerGetFirstFeature(FeatureStart());
		PtrListAddTail((PtrList*)featureQueue, first);
		while (PtrListIsEmpty((PtrList*)featureQueue) == 0)
		{
			byte* feature = (byte*)FeatureQueueRemoveHead(featureQueue);
			Console.WriteLine(FeatureName(feature) + ": " + FeatureStatus(feature));
			// Only the group enqueues children, so the output is the group followed by its six
			// leaves.
			if (*(int*)feature == FeatureGroupClass)
			{
				GroupNodeGetChildren((GroupNode*)feature, (Feature.List*)featureQueue);
			}
		}
	}
}

// The wizard pages' message maps (over CDialog's, as their GetBaseMessageMap say), ModePageRefresh, and the start's pages:
// each a page object (132 bytes: window +32, the settings page's activation flag +120, its strings or int at +124/+128)
// made by CDialog::Create over its template's controls, its window procedure walking its map chain.
internal partial class Module1
{
	// The mode-change message the mode page waits for: wParam a code, lParam the mode.
	internal const uint ModeChangedMessage = 0x400u;
	/// <summary>
	/// Each map is built on first request and cached in these statics.
	/// </summary>
	private static unsafe void* namePageMap, settingsPageMap, credentialsPageMap, choicePageMap, limitedTextPageMap, modePageMap, closingPageMap;

	internal unsafe static MessageMap* NamePageGetThisMessageMap()
	{
		// The lock on WindowMap makes concurrent first calls build the map once. The name page
		// chains straight to the dialog map, while the others chain to their GetBaseMessageMap.
		lock (WindowMap) return (MessageMap*)(namePageMap != null ? namePageMap : namePageMap = MessageMapBuild(DialogGetThisMessageMap()));
	}
	internal unsafe static MessageMap* SettingsPageGetThisMessageMap()
	{
		lock (WindowMap) return (MessageMap*)(settingsPageMap != null ? settingsPageMap : settingsPageMap = MessageMapBuild(SettingsPageGetBaseMessageMap()));
	}
	internal unsafe static MessageMap* CredentialsPageGetThisMessageMap()
	{
		lock (WindowMap) return (MessageMap*)(credentialsPageMap != null ? credentialsPageMap : credentialsPageMap = MessageMapBuild(CredentialsPageGetBaseMessageMap()));
	}
	internal unsafe static MessageMap* ChoicePageGetThisMessageMap()
	{
		lock (WindowMap) return (MessageMap*)(choicePageMap != null ? choicePageMap : choicePageMap = MessageMapBuild(ChoicePageGetBaseMessageMap()));
	}
	internal unsafe static MessageMap* LimitedTextPageGetThisMessageMap()
	{
		lock (WindowMap) return (MessageMap*)(limitedTextPageMap != null ? limitedTextPageMap : limitedTextPageMap = MessageMapBuild(LimitedTextPageGetBaseMessageMap()));
	}
	// The mode page: the mode-change message and WM_TIMER.
	internal unsafe static MessageMap* ModePageGetThisMessageMap()
	{
		// Adds two entries: 0x400, whose handler receives the wParam code and lParam mode, and
		// 0x113 (WM_TIMER), which receives the timer id.
		lock (WindowMap) return (MessageMap*)(modePageMap != null ? modePageMap : modePageMap = MessageMapBuild(ModePageGetBaseMessageMap(),
			(ModeChangedMessage, 0u, 0u, (Func<int, uint, int, int>)((page, code, mode) => ModePageOnModeChanged((ModePage*)page, code, mode))),
			(0x113u, 0u, 0u, (Action<int, uint>)((page, timer) => ModePageOnTimer((ModePage*)page, timer)))));
	}
	// The closing page: WM_CLOSE.
	internal unsafe static MessageMap* ClosingPageGetThisMessageMap()
	{
		// 0x10 is WM_CLOSE, which goes to ClosingPageClose.
		lock (WindowMap) return (MessageMap*)(closingPageMap != null ? closingPageMap : closingPageMap = MessageMapBuild(ClosingPageGetBaseMessageMap(),
			(0x10u, 0u, 0u, (Action<int>)(page => ClosingPageClose((ClosingPage*)page)))));
	}
	// The mode page shows its mode anew: its window is repainted.
	internal unsafe static void ModePageRefresh(ModePage* page)
	{
		// A null rect invalidates the whole client area, and the erase flag is 1.
		WindowInvalidateRect((Window*)page, null, 1);
	}

	/// <summary>
	/// The index in this table picks the template, which is 1000 + index, and also the page's
	/// controls, data exchange, map and init call.
	/// </summary>
	private static readonly string[] pageKinds = { "settings", "name", "credentials", "choice", "limited", "mode", "closing" };
	private static readonly Dictionary<string, int> pages = new Dictionary<string, int>();

	internal unsafe static int PageOpen(string kind, int activate)
	{
		int index = Array.IndexOf(pageKinds, kind);
		if (index < 0)
		{
			throw new ArgumentException("no page " + kind + " (" + string.Join(", ", pageKinds) + ")");
		}
		// The activation flag at +120 is stored before the dialog is created, so initialisation
		// sees it.
		byte* page = (byte*)OperatorNew(132u);
		*(int*)(page + 120) = activate;
		// For example, "choice" has index 3 and gets template 1003.
		int template = 1000 + index;
		(string, int, uint, string)[][] controls =
		{
			new (string, int, uint, string)[0],
			new[] { ("Edit", 4335, 0x10000000u, "") },
			new[] { ("Edit", 4208, 0x10000000u, ""), ("Edit", 4209, 0x10000020u, "") },
			new[] { ("Button", 4337, 0x10020009u, "first"), ("Button", 4338, 0x10000009u, "second") },
			new[] { ("Edit", 4200, 0x10000000u, ""), ("Edit", 4198, 0x10000000u, "") },
			new (string, int, uint, string)[0],
			new (string, int, uint, string)[0]
		};
		// Each exchange captures the page pointer. The settings page has none, so no exchange is
		// registered for it.
		Action<int>[] exchanges =
		{
			null,
			x => NamePageDoDataExchange((NamePage*)page, (DataExchange*)x),
			x => CredentialsPageDoDataExchange((CredentialsPage*)page, (DataExchange*)x),
			x => ChoicePageDoDataExchange((ChoicePage*)page, (DataExchange*)x),
			x => LimitedTextPageDoDataExchange((LimitedTextPage*)page, (DataExchange*)x),
			x => ModePageDoDataExchange((ModePage*)page, (DataExchange*)x),
			x => ClosingPageDoDataExchange((ClosingPage*)page, (DataExchange*)x)
		};
		// The template's controls are stored before DialogCreate reads them; opening a kind again
		// replaces them. The control styles use Win32 flags: WS_VISIBLE, ES_PASSWORD on the second
		// credentials edit, and auto radio buttons with WS_GROUP on the first.
		lock (DialogTemplates) DialogTemplates[template] = controls[index];
		if (exchanges[index] != null)
		{
			lock (WindowExchanges) WindowExchanges[(int)page] = exchanges[index];
		}
		// The window must exist before WindowSubclass attaches the page's map.
		DialogCreate((DialogBase*)page, template, 0);
		MessageMap* map = index switch
		{
			0 => SettingsPageGetMessageMap((SettingsPage*)page),
			1 => NamePageGetMessageMap((NamePage*)page),
			2 => CredentialsPageGetMessageMap((CredentialsPage*)page),
			3 => ChoicePageGetMessageMap((ChoicePage*)page),
			4 => LimitedTextPageGetMessageMap((LimitedTextPage*)page),
			5 => ModePageGetMessageMap((ModePage*)page),
			_ => ClosingPageGetMessageMap((ClosingPage*)page)
		};
		WindowSubclass(page, map);
		// Only the settings, name, credentials and mode pages get an explicit init call; choice,
		// limited and closing get none.
		switch (index)
		{
			case 0: SettingsPageOnInitDialog((SettingsPage*)page); break;
			case 1: NamePageOnInitDialog((NamePage*)page); break;
			case 2: CredentialsPageOnInitDialog((CredentialsPage*)page); break;
			case 5: ModePageOnInitDialog((ModePage*)page); break;
		}
		// Opening a kind again points the entry at the new page.
		pages[kind] = (int)page;
		return (int)page;
	}

	// What the page's window and its data show now.
	internal unsafe static string PageState(string kind)
	{
		// Asking for a kind that was never opened throws.
		if (!pages.TryGetValue(kind, out int page))
		{
			throw new ArgumentException("page " + kind + " is not open (page-open)");
		}
		// Pending messages for the window are processed before its state is read.
		Win32Host.Pump(*(int*)(page + 32));
		HostWindow window = Win32Host.Window(*(int*)(page + 32));
		// A missing or destroyed window reads "closed"; otherwise the text shows visibility, any
		// end result, the live timer ids and whether a repaint was requested.
		string text = kind + " page: " + (window == null || window.Destroyed ? "closed" : (window.Visible ? "shown" : "hidden")
			+ (window.Result != 0 ? ", ended with " + window.Result : "") + ", timers [" + string.Join(" ", window.Timers.Keys) + "]"
			+ (window.Invalidated ? ", refreshed" : ""));
		if (kind == "choice" || kind == "mode")
		{
			// The choice and mode pages keep an int at +124 instead of strings.
			return text + ", value " + *(int*)(page + 124);
		}
		// Strings longer than 32 characters are shown by length only, so a 40-character field
		// prints "40 characters".
		Func<int, string> field = offset => StringLength((SimpleString*)(page + offset)) > 32 ? StringLength((SimpleString*)(page + offset)) + " characters" : new string(StringText((SimpleString*)(page + offset)));
		// The name page shows only +124, while credentials and limited show both +124 and +128;
		// other kinds show no text.
		return kind == "name" || kind == "credentials" || kind == "limited" ? text + ", text [" + field(124) + (kind == "name" ? "" : "] [" + field(128)) + "]" : text;
	}

	private static unsafe int PageWindow(string kind)
	{
		// The call is made for its not-open check and message pump, and its text is discarded.
		PageState(kind);
		return *(int*)(pages[kind] + 32);
	}

	static partial void RegisterWizardCommands()
	{
		AddCommand("page-open", "page-open PAGE [1]  - opens a wizard page (settings name credentials choice limited mode closing); 1 sets its activation flag", 1, w =>
		{
			PageOpen(w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
			Console.WriteLine(PageState(w[1]));
		});
		AddCommand("page-type", "page-type PAGE ID TEXT [N]  - types TEXT (N times) into the page's field ID", 3, w =>
		{
			// StringBuilder.Insert with a count repeats the text, so "ab" with N 3 types "ababab".
			Win32Host.Child(PageWindow(w[1]), int.Parse(w[2])).Text = new System.Text.StringBuilder().Insert(0, w[3], w.Length > 4 ? int.Parse(w[4]) : 1).ToString();
		});
		AddCommand("page-radio", "page-radio PAGE ID  - clicks the radio button ID of the page", 2, w =>
		{
			foreach (int child in Win32Host.Window(PageWindow(w[1])).Children)
			{
				HostWindow button = Win32Host.Window(child);
				// A style low nibble of 9 marks an auto radio button. Every radio on the page is
				// cleared except the given id, which is checked.
				if ((button.Style & 15u) == 9u)
				{
					button.Checked = button.Id == int.Parse(w[2]) ? 1 : 0;
				}
			}
		});
		AddCommand("page-ok", "page-ok PAGE  - presses OK", 1, w =>
		{
			// Sends 0x111 (WM_COMMAND) with wParam 1, the IDOK command.
			Win32Host.Send(PageWindow(w[1]), 0x111u, 1u, 0);
			Console.WriteLine(PageState(w[1]));
		});
		AddCommand("page-mode", "page-mode MODE  - the mode page receives a mode change", 1, w =>
		{
			// The mode change goes out with code 0 in wParam and the mode in lParam.
			Win32Host.Send(PageWindow("mode"), ModeChangedMessage, 0u, int.Parse(w[1]));
			Console.WriteLine(PageState("mode"));
		});
		AddCommand("page-tick", "page-tick PAGE  - the page's timers tick", 1, w =>
		{
			HostWindow window = Win32Host.Window(PageWindow(w[1]));
			// Invalidated is cleared first, so "refreshed" reports only repaints caused by this
			// tick.
			window.Invalidated = false;
			// The keys are copied first because a timer handler may add or kill timers while they
			// are being sent.
			foreach (uint timer in new List<uint>(window.Timers.Keys))
			{
				Win32Host.Send(window.Handle, 0x113u, timer, 0);
			}
			Console.WriteLine(PageState(w[1]));
		});
		AddCommand("page-close", "page-close PAGE  - closes the page (WM_CLOSE)", 1, w =>
		{
			// WM_CLOSE reaches ClosingPageClose only on the closing page, whose map has that
			// entry.
			Win32Host.Send(PageWindow(w[1]), 0x10u, 0u, 0);
			Console.WriteLine(PageState(w[1]));
		});
	}
}
