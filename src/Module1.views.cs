/*
 * Builds wltray's views, pages and frames on raw arena memory and registers the start's console
 * commands that drive them. Constructors zero fixed byte offsets. Runtime classes and message maps
 * are built on first request and cached in statics. Each map is chained to its base map. Commands
 * fetch shared singletons (the signal view, band page, container view and options frame) that are
 * made on first use. The band commands and band-ok need band-open to have run first. Opening the
 * options frame sets utilityFrameOwner before the pre-create step so the new frame gets the
 * container view's window as its parent. Storing and reading views go through an archive on a
 * per-process temp file.
 */
using System;
using System.Collections.Generic;

// wltray's own members that Module1.pagesAndViews.cs calls: the signal view (SignalView)
// and its stored settings (SignalSettings), the band page (BandPage), the utility frame (OptionsFrame), the views (ChildView, ContainerView), their runtime classes and
// message maps; then the start's commands for the signal view, the band page and the documents and views.
internal partial class Module1
{
	/// <summary>
	/// Set by OpenOptionsFrame to the container view just before the pre-create step, which takes
	/// the owner's window from it.
	/// </summary>
	internal unsafe static ccy* utilityFrameOwner;

	/// <summary>
	/// Read by doc-register before RegisterTemplate so it can report whether the template was
	/// already registered.
	/// </summary>
	internal static int templateRegistered;

	internal unsafe static SingleDocTemplate* documentTemplate;

	// SignalSettings, the stored signal settings: +0 display mode, +4 lowest level, +8 highest level, +12 step, +16 option.
	internal unsafe static int SignalSettingsGetDisplayMode(SignalSettings* settings)
	{
		return *(int*)settings;
	}

	/// <summary>
	/// Fills all three out-pointers in one call from consecutive ints. For example, stored ints {0,
	/// -90, -30, 10, 1} give low -90, high -30 and step 10.
	/// </summary>
	internal unsafe static void SignalSettingsGetLevelRange(SignalSettings* settings, int* low, int* high, int* step)
	{
		*low = *(int*)((byte*)settings + 4);
		*high = *(int*)((byte*)settings + 8);
		*step = *(int*)((byte*)settings + 12);
	}

	internal unsafe static void SignalSettingsGetOption(SignalSettings* settings, int* option)
	{
		*option = *(int*)((byte*)settings + 16);
	}

	// The child view ChildView (CView): window at 32, chart data at 84 and 88, its frame cached at 92.
	internal unsafe static ChildView* ChildViewConstruct(ChildView* view)
	{
		*(int*)((byte*)view + 32) = 0;
		*(int*)((byte*)view + 84) = 0;
		*(int*)((byte*)view + 88) = 0;
		*(int*)((byte*)view + 92) = 0;
		return view;
	}

	// The signal view SignalView, built on the child view: no adapter (128) nor settings (136) yet, no samples, default levels.
	internal unsafe static SignalView* SignalViewConstruct(SignalView* view)
	{
		ChildViewConstruct((ChildView*)view);
		*(int*)((byte*)view + 128) = 0;
		*(int*)((byte*)view + 136) = 0;
		*(int*)((byte*)view + 148) = 0;
		*(int*)((byte*)view + 160) = 0;
		*(int*)((byte*)view + 208) = 0;
		*(int*)((byte*)view + 212) = 0;
		// Runs after the sample and adapter fields are zeroed; a null settings pointer loads the
		// defaults, as the signal-settings command relies on.
		LoadSignalSettings(view, null);
		return view;
	}

	// The utility frame OptionsFrame and the dialog page DialogPage start without a window.
	internal unsafe static OptionsFrame* OptionsFrameConstruct(OptionsFrame* page)
	{
		*(int*)((byte*)page + 32) = 0;
		return page;
	}

	internal unsafe static DialogPage* DialogPageConstruct(DialogPage* page)
	{
		*(int*)((byte*)page + 32) = 0;
		return page;
	}

	// The utility frame OptionsFrame's create steps (s9 is the CREATESTRUCT: +0 create params, +12 parent, +40 class, +44 ex style).
	// utilityFrameOwner, when set, is the window that owns new utility frames.
	internal unsafe static void a(ccy* owner, s9* create)
	{
		*(int*)((byte*)create + 12) = *(int*)((byte*)owner + 32);
	}

	// The window of the view's frame: its nearest top-level ancestor or frame window.
	internal unsafe static WindowHandle* ChildViewFindParentFrame(ChildView* view)
	{
		// The walk starts at the view's own window but never returns it; only ancestors are
		// tested. A null lookup or a top-level view window ends the loop with null.
		HostWindow window = Win32Host.Window(*(int*)((byte*)view + 32));
		while (window != null && window.Parent != 0)
		{
			window = Win32Host.Window(window.Parent);
			// An ancestor qualifies when it has no parent, or when its class is AfxFrameOrView and
			// WS_CHILD (0x40000000) is clear in its style.
			if (window != null && (window.Parent == 0 || window.ClassName == "AfxFrameOrView" && (window.Style & 0x40000000u) == 0))
			{
				return (WindowHandle*)window.Handle;
			}
		}
		return null;
	}

	private unsafe static char* NativeText(string text)
	{
		// Allocates two bytes per char plus two; no terminator is written, because the arena
		// zeroes each block, so the final char is already 0.
		char* chars = (char*)OperatorNew((uint)(text.Length * 2 + 2));
		for (int index = 0; index < text.Length; index++)
		{
			chars[index] = text[index];
		}
		return chars;
	}

	// The runtime classes of wltray's views and pages (CRuntimeClass objects in the arena, made once).
	private unsafe static RuntimeClass* signalViewClass, childViewClass, optionsPageClass, dialogPageClass;

	internal unsafe static RuntimeClass* SignalViewClass()
	{
		// Built once and cached, so every caller gets the same RuntimeClass pointer; 216 is the
		// object size that doc-create later reads back from the class at +4.
		return signalViewClass != null ? signalViewClass : signalViewClass = RuntimeClassMake("daz", 216, 1u, &CreateSignalView, &GetSignalViewBaseClass);
	}

	internal unsafe static RuntimeClass* ChildViewClass()
	{
		return childViewClass != null ? childViewClass : childViewClass = RuntimeClassMake("ciy", 104, 1u, &CreateChildView, &GetChildViewBaseClass);
	}

	// The classes that CreateOptionsPage/CreateDialogPage belong to (their static class objects).
	internal unsafe static RuntimeClass* ViewClass(string kind)
	{
		switch (kind)
		{
			case "signal":
				return SignalViewClass();
			case "child":
				return ChildViewClass();
			case "options":
				return optionsPageClass != null ? optionsPageClass : optionsPageClass = RuntimeClassMake("bst", 240, 65535u, &CreateOptionsPage, &GetOptionsPageBaseClass);
			case "dialog":
				return dialogPageClass != null ? dialogPageClass : dialogPageClass = RuntimeClassMake("df4", 608, 65535u, &CreateDialogPage, &GetDialogPageBaseClass);
			case "worker":
				return WorkerThreadClass();
			case "network":
				return NetworkClass();
		}
		// doc-create passes the user's word straight here, so an unknown kind surfaces as this
		// exception.
		throw new ArgumentException("kind must be signal, child, options, dialog, worker or network");
	}

	// Message maps: the child and signal views add nothing; the container handles WM_SIZE, the frame WM_CREATE, WM_CLOSE and
	// IDCANCEL, the band page IDOK.
	private unsafe static void* childViewMap, signalViewMap, containerViewMap, optionsPageMap, bandPageMap, dialogPageMap;

	internal unsafe static MessageMap* ChildViewGetThisMessageMap()
	{
		// Maps chain to their base, so asking for the signal view's map first also builds and
		// caches the child view's map.
		return (MessageMap*)(childViewMap != null ? childViewMap : childViewMap = MessageMapBuild(WindowGetThisMessageMap()));
	}

	internal unsafe static MessageMap* SignalViewGetThisMessageMap()
	{
		return (MessageMap*)(signalViewMap != null ? signalViewMap : signalViewMap = MessageMapBuild(ChildViewGetThisMessageMap()));
	}

	internal unsafe static MessageMap* ContainerViewGetThisMessageMap()
	{
		// The WM_SIZE handler splits lParam into width (low 16 bits) and height (high 16 bits);
		// for example 0x00C8012C gives width 300 and height 200.
		return (MessageMap*)(containerViewMap != null ? containerViewMap : containerViewMap = MessageMapBuild(WindowGetThisMessageMap(),
			(5u, 0u, 0u, (Action<int, uint, int>)((view, type, size) => OnResize((ContainerView*)view, type, size & 0xFFFF, size >> 16 & 0xFFFF)))));
	}

	internal unsafe static MessageMap* OptionsFrameGetThisMessageMap()
	{
		// WM_CREATE (1) goes to TranslateAccelerators with the CREATESTRUCT, and WM_CLOSE (16) to
		// ClosePage. WM_COMMAND (0x111) with id 2 goes to SendCloseMessage.
		return (MessageMap*)(optionsPageMap != null ? optionsPageMap : optionsPageMap = MessageMapBuild(WindowGetThisMessageMap(),
			(1u, 0u, 0u, (Func<int, uint, int, int>)((page, unused, create) => TranslateAccelerators((OptionsFrame*)page, (s9*)create))),
			(16u, 0u, 0u, (Action<int, uint, int>)((page, unused, none) => ClosePage((OptionsFrame*)page))),
			(0x111u, 0u, 2u, (Action<int>)(page => SendCloseMessage((OptionsFrame*)page)))));
	}

	internal unsafe static MessageMap* BandPageGetThisMessageMap()
	{
		// WM_COMMAND with id 1 runs ApplyBandSettings; band-ok sends exactly that message.
		return (MessageMap*)(bandPageMap != null ? bandPageMap : bandPageMap = MessageMapBuild(DialogGetThisMessageMap(), (0x111u, 0u, 1u, (Action<int>)(page => ApplyBandSettings((BandPage*)page)))));
	}

	internal unsafe static MessageMap* DialogPageGetThisMessageMap()
	{
		return (MessageMap*)(dialogPageMap != null ? dialogPageMap : dialogPageMap = MessageMapBuild(DialogGetThisMessageMap()));
	}

	// The start's objects for these commands, made on first use.
	private unsafe static SignalView* startSignalView;
	private unsafe static BandPage* startBandPage;

	internal unsafe static SignalView* StartSignalView()
	{
		return startSignalView != null ? startSignalView : startSignalView = (SignalView*)CreateSignalView();
	}

	private unsafe static void ShowSignalSettings(SignalView* view)
	{
		// Six consecutive ints from +104 are printed as mode, low, high, step, option and current
		// level.
		int* field = (int*)((byte*)view + 104);
		Console.WriteLine("signal settings: mode " + field[0] + ", levels " + field[1] + ".." + field[2] + " step " + field[3] + ", option " + field[4] + ", level " + field[5]);
	}

	static partial void RegisterSignalCommands() => AddSignalCommands();

	private unsafe static void AddSignalCommands()
	{
		AddCommand("signal-chanspec", "signal-chanspec CH [20|40] [upper|lower] - the channel spec the adapter is given", 1, w =>
		{
			// Width is 1 only for the word "40" and the side flag is 1 only for "lower"; for
			// example "signal-chanspec 6 40 lower" calls BuildChannelSpec(view, 6, 1, 1), and any
			// other words give 0. A returned spec of 0 is reported as refused.
			ushort spec = BuildChannelSpec(StartSignalView(), int.Parse(w[1]), w.Length > 2 && w[2] == "40" ? 1 : 0, w.Length > 3 && w[3] == "lower" ? 1 : 0);
			Console.WriteLine(spec == 0 ? "chanspec refused (0)" : "chanspec 0x" + spec.ToString("X4"));
		});
		AddCommand("signal-colour", "signal-colour VALUE - the colour a signal value is drawn in", 1, w => Console.WriteLine("colour 0x" + SignalToColor(int.Parse(w[1])).ToString("X6")));
		AddCommand("signal-average", "signal-average WORD - the average of the two antenna samples packed in WORD (hex, e.g. 0xC4D8; a 0 byte = none)", 1, w =>
			Console.WriteLine("average " + AverageSignal(Convert.ToUInt32(w[1], 16), (SidebandKind)0)));
		AddCommand("signal-codes", "signal-codes BAND SIDEBAND - the band and sideband codes the adapter is given", 2, w =>
			Console.WriteLine("band code " + GetBandCode((FrequencyBand)int.Parse(w[1])) + ", sideband code " + GetSidebandCode((SidebandKind)int.Parse(w[2]))));
		AddCommand("signal-adapter", "signal-adapter on|off - attach or remove the signal view's adapter", 1, w =>
		{
			SignalView* view = StartSignalView();
			if (w[1] == "on")
			{
				// A 16-byte adapter is opened and its address is stored in the view's adapter
				// field at +128; "off" only zeroes that field.
				SignalAdapter* adapter = (SignalAdapter*)OperatorNew(16u);
				Open(adapter);
				*(int*)((byte*)view + 128) = (int)adapter;
			}
			else
			{
				*(int*)((byte*)view + 128) = 0;
			}
			Console.WriteLine("signal view adapter " + (GetAdapter(view) != null ? "attached" : "removed"));
		});
		AddCommand("signal-sample", "signal-sample STATUS FIRST SECOND - the adapter delivers its status and two antenna samples", 3, w =>
		{
			SignalView* view = StartSignalView();
			*(int*)((byte*)view + 148) = int.Parse(w[1]);
			*(int*)((byte*)view + 208) = int.Parse(w[2]);
			*(int*)((byte*)view + 212) = int.Parse(w[3]);
		});
		AddCommand("signal-info", "signal-info - noise, quality and samples of the signal view", 0, w =>
		{
			int noise, quality, first, second;
			int adapter = GetSignalInfo(StartSignalView(), &noise, &quality, &first, &second);
			Console.WriteLine("signal info " + (adapter != 0 ? "(adapter)" : "(no adapter)") + ": noise " + noise + ", quality " + quality + ", samples " + first + " " + second);
		});
		AddCommand("signal-settings", "signal-settings [MODE LOW HIGH STEP OPTION] - load the defaults, or these stored settings", 0, w =>
		{
			SignalSettings* settings = null;
			// Only all five values (six words) build stored settings; with fewer, settings stays
			// null and the defaults are loaded.
			if (w.Length > 5)
			{
				settings = (SignalSettings*)OperatorNew(20u);
				for (int index = 0; index < 5; index++)
				{
					((int*)settings)[index] = int.Parse(w[index + 1]);
				}
			}
			LoadSignalSettings(StartSignalView(), settings);
			ShowSignalSettings(StartSignalView());
		});
		AddCommand("signal-next", "signal-next - the next signal level (wraps to the lowest past the highest)", 0, w => Console.WriteLine("signal level " + NextSignalLevel(StartSignalView())));
	}

	// The band page: a dialog with radios 4323/4324, the sideband combo 4325 and the limit field 4326.
	internal unsafe static BandPage* OpenBandPage(int items)
	{
		// The page's window handle sits at +32, as BandControl and band-ok read it, and its
		// sideband combo sits at +116.
		BandPage* page = (BandPage*)OperatorNew(220u);
		int dialog = Win32Host.CreateWindow("#32770", "Band", 0x10C80000u, 0, 0);
		WindowAttach((Window*)page, dialog);
		WindowSubclass(page, GetMessageMap(page));
		Win32Host.CreateWindow("Button", "2.4 GHz", 0x50010009u, dialog, 4323);
		Win32Host.CreateWindow("Button", "5 GHz", 0x50000009u, dialog, 4324);
		Win32Host.CreateWindow("ComboBox", "", 0x50010003u, dialog, 4325);
		Win32Host.CreateWindow("Edit", "", 0x50010080u, dialog, 4326);
		// Registered under the page's address before UpdateData below, so the data exchange for
		// this page reaches ExchangeData.
		lock (WindowExchanges) WindowExchanges[(int)page] = exchange => ExchangeData(page, (DataExchange*)exchange);
		SetBand(page, (FrequencyBand)1);
		SetSideband(page, (SidebandKind)1);
		SetByteLimit(page, 1048576u);
		*(int*)((byte*)page + 216) = (int)(GetByteLimit(page) / 1048576u);
		UpdateData((Window*)page, 0);
		string[] names = { "Lower", "Upper", "Both", "Auto" };
		// Names past the fourth item are generated; with 6 items the combo holds Lower, Upper,
		// Both, Auto, Sideband 4, Sideband 5.
		for (int index = 0; index < items; index++)
		{
			AddString((ComboBoxControl*)((byte*)page + 116), NativeText(index < names.Length ? names[index] : "Sideband " + index));
		}
		SetCurSel((ComboBoxControl*)((byte*)page + 116), 0);
		// The radio is checked on the host window directly, 4323 when the band is 1 and 4324
		// otherwise.
		Win32Host.Child(dialog, GetBand(page) == (FrequencyBand)1 ? 4323 : 4324).Checked = 1;
		*(int*)((byte*)page + 200) = 1;
		return page;
	}

	private unsafe static BandPage* StartBandPage()
	{
		// Every band command except band-open goes through here, so they fail until a page has
		// been opened.
		return startBandPage != null ? startBandPage : throw new InvalidOperationException("no band page open (band-open)");
	}

	private unsafe static HostWindow BandControl(int id)
	{
		return Win32Host.Child(*(int*)((byte*)StartBandPage() + 32), id);
	}

	static partial void RegisterBandCommands() => AddBandCommands();

	private unsafe static void AddBandCommands()
	{
		AddCommand("band-open", "band-open [ITEMS] - open the band page, its sideband combo filled (3 items)", 0, w =>
		{
			// Each band-open makes a new page and replaces the one the other band commands use.
			startBandPage = OpenBandPage(w.Length > 1 ? int.Parse(w[1]) : 3);
			Console.WriteLine("band page open: " + GetCount((ComboBoxControl*)((byte*)startBandPage + 116)) + " sideband items, limit " + BandControl(4326).Text + " MiB");
		});
		AddCommand("band-radio", "band-radio 4323|4324 - click a band radio button", 1, w =>
		{
			BandControl(4323).Checked = w[1] == "4323" ? 1 : 0;
			BandControl(4324).Checked = w[1] == "4324" ? 1 : 0;
		});
		AddCommand("band-pick", "band-pick N - pick item N of the sideband combo", 1, w => BandControl(4325).Selection = int.Parse(w[1]));
		AddCommand("band-limit", "band-limit TEXT - type the limit (MiB)", 1, w => BandControl(4326).Text = w[1]);
		AddCommand("band-ok", "band-ok - press OK on the band page", 0, w =>
		{
			// Sends WM_COMMAND with wParam 1 (IDOK) to the dialog, routed by the band page's map
			// to ApplyBandSettings before the result is shown.
			Win32Host.Send(*(int*)((byte*)StartBandPage() + 32), 0x111u, 1u, 0);
			ShowBand();
		});
		AddCommand("band-show", "band-show - the band page's band, sideband and byte limit", 0, w => ShowBand());
	}

	private unsafe static void ShowBand()
	{
		BandPage* page = StartBandPage();
		Console.WriteLine("band " + (int)GetBand(page) + ", sideband " + (int)GetSideband(page) + ", byte limit " + GetByteLimit(page));
	}

	private unsafe static ContainerView* startContainerView;
	private unsafe static OptionsFrame* startOptionsFrame;
	/// <summary>
	/// Includes the process id, so separate runs use separate temp files.
	/// </summary>
	private static readonly string storePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wltray-view-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".bin");

	internal unsafe static string ClassName(RuntimeClass* cls)
	{
		// The RuntimeClass's first int is read as the address of its single-byte class name.
		return new string((sbyte*)*(int*)cls);
	}

	// Stores a new object of a kind into the file, then reads one back as the asked kind.
	internal unsafe static void StoreView(string kind, string path)
	{
		e4q* file = ArchiveFileOpen(path, 0);
		Archive* archive = (Archive*)OperatorNew(28u);
		ArchiveConstruct(archive, file);
		try
		{
			// Mode 0 opens the file for writing; ReadView uses 1. The file is closed and the
			// archive freed even if writing throws.
			ArchiveWriteObject(archive, CreateObject(ViewClass(kind)), ViewClass(kind));
		}
		finally
		{
			ArchiveFileClose(file);
			OperatorDelete(archive);
		}
	}

	internal unsafe static int ReadView(string kind, string path)
	{
		// Both view classes are initialized before reading, so the archive can resolve either
		// class name it meets.
		InitializeChildViewClass();
		InitializeSignalViewClass();
		e4q* file = ArchiveFileOpen(path, 1);
		Archive* archive = (Archive*)OperatorNew(28u);
		ArchiveConstruct(archive, file);
		int view = 0;
		try
		{
			// Any kind other than "signal" is read as a child view. The result stays 0 if nothing
			// is stored into it.
			if (kind == "signal")
			{
				ReadObject(archive, (SignalView**)&view);
			}
			else
			{
				ReadObject(archive, (ChildView**)&view);
			}
		}
		finally
		{
			ArchiveFileClose(file);
			OperatorDelete(archive);
		}
		return view;
	}

	// The container view: its window, and its child window (CWnd at 156) filling it.
	internal unsafe static ContainerView* StartContainerView()
	{
		if (startContainerView == null)
		{
			ContainerView* view = (ContainerView*)OperatorNew(192u);
			int handle = Win32Host.CreateWindow("AfxFrameOrView", "", 0x10CF0000u, 0, 0);
			WindowAttach((Window*)view, handle);
			WindowSubclass(view, GetMessageMap(view));
			// The child CWnd lives at +156, so its handle is at 156 + 32 = 188, which doc-resize
			// reads. Its id 59648 is the same id options-open looks up for a frame's client view.
			WindowAttach((Window*)((byte*)view + 156), Win32Host.CreateWindow("AfxWnd", "", 0x50000000u, handle, 59648));
			startContainerView = view;
		}
		return startContainerView;
	}

	// The utility frame OptionsFrame made as Windows creates a frame: PreCreateWindow (owned by the container view's window, utilityFrameOwner),
	// the window, then WM_CREATE with a create context naming the child view class, which OnCreate makes its client view.
	internal unsafe static OptionsFrame* OpenOptionsFrame()
	{
		OptionsFrame* frame = (OptionsFrame*)CreateOptionsPage();
		s9* create = (s9*)OperatorNew(48u);
		CreateContext* context = (CreateContext*)OperatorNew(20u);
		*(int*)context = (int)ChildViewClass();
		*(int*)create = (int)context;
		*(uint*)((byte*)create + 32) = 0x10CF0000u;
		utilityFrameOwner = (ccy*)StartContainerView();
		PreTranslateMessage(frame, create);
		// The window takes its class name from +40 and its parent from +12, so both must be filled
		// by the pre-create step above; the style stays the one written at +32.
		int handle = Win32Host.CreateWindow(new string((char*)*(int*)((byte*)create + 40)), "Options", *(uint*)((byte*)create + 32), *(int*)((byte*)create + 12), 0);
		WindowAttach((Window*)frame, handle);
		WindowSubclass(frame, GetMessageMap(frame));
		// WM_CREATE returns -1 when making the client view fails; the frame is returned anyway.
		if (Win32Host.Send(handle, 1u, 0u, (int)create) == -1)
		{
			Console.WriteLine("options frame: creating its view failed");
		}
		return frame;
	}

	static partial void RegisterDocumentCommands() => AddDocumentCommands();

	private unsafe static void AddDocumentCommands()
	{
		AddCommand("doc-register", "doc-register - register the document template (frame bst, view daz) once", 0, w =>
		{
			int before = templateRegistered;
			RegisterTemplate((e2t*)OperatorNew(28u), 128, 128, 0, null, ViewClass("options"), SignalViewClass());
			// Follows the module state's +4 pointer to an object whose +4 is the template manager;
			// a 0 manager is printed as 0 templates, otherwise the count at +16 is printed.
			int manager = *(int*)((byte*)*(int*)((byte*)AfxGetModuleState() + 4) + 4);
			Console.WriteLine((before != 0 ? "template already registered" : "template registered") + ", templates: " + (manager == 0 ? 0 : *(int*)(manager + 4 + 12)));
		});
		AddCommand("doc-create", "doc-create signal|child|options|dialog|worker|network - create an object from its runtime class", 1, w =>
		{
			RuntimeClass* cls = ViewClass(w[1]);
			e4q* item = CreateObject(cls);
			// The size printed is the one given to RuntimeClassMake, read from the class at +4.
			Console.WriteLine("created " + w[1] + ": class " + ClassName(cls) + ", " + *(int*)((byte*)cls + 4) + " bytes, at 0x" + ((int)item).ToString("X8"));
		});
		AddCommand("doc-store", "doc-store signal|child - store a new view of that kind in an archive file", 1, w =>
		{
			StoreView(w[1], storePath);
			Console.WriteLine("stored a " + w[1] + " view");
		});
		AddCommand("doc-read", "doc-read signal|child - read the stored view back as that kind", 1, w =>
		{
			try
			{
				int view = ReadView(w[1], storePath);
				Console.WriteLine("read back as " + w[1] + " view at 0x" + view.ToString("X8"));
			}
			catch (ArchiveException exception)
			{
				// Cause 6 is the only cause given a label; other causes print as a bare number.
				Console.WriteLine("refused: archive exception " + exception.Cause + (exception.Cause == 6 ? " (bad class)" : ""));
			}
		});
		AddCommand("doc-resize", "doc-resize W H - resize the container view", 2, w =>
		{
			ContainerView* view = StartContainerView();
			HostWindow window = Win32Host.Window(*(int*)((byte*)view + 32));
			window.Right = window.Left + int.Parse(w[1]);
			window.Bottom = window.Top + int.Parse(w[2]);
			// Packs the size as WM_SIZE does: "doc-resize 300 200" sends 300 | 200 << 16 =
			// 0x00C8012C, then prints the child's rectangle as OnResize laid it out.
			Win32Host.Send(window.Handle, 5u, 0u, int.Parse(w[1]) | int.Parse(w[2]) << 16);
			HostWindow child = Win32Host.Window(*(int*)((byte*)view + 188));
			Console.WriteLine("child at " + child.Left + "," + child.Top + "," + child.Right + "," + child.Bottom);
		});
		AddCommand("doc-activate", "doc-activate - activate the container view", 0, w =>
		{
			ContainerView* view = StartContainerView();
			OnActivateView(view, null, 1, null);
			Console.WriteLine("container view " + (Win32Host.Window(*(int*)((byte*)view + 32)).Invalidated ? "invalidated" : "not invalidated"));
		});
		AddCommand("options-open", "options-open - open the options frame with its child view", 0, w =>
		{
			OptionsFrame* frame = startOptionsFrame = OpenOptionsFrame();
			int handle = *(int*)((byte*)frame + 32);
			HostWindow client = Win32Host.Child(handle, 59648);
			// The client is found by id 59648 and mapped back to its ChildView through WindowMap;
			// when there is no such child, the frame lookup is skipped.
			ChildView* view = client == null ? null : (ChildView*)WindowMap[client.Handle];
			if (view != null)
			{
				CacheFrame(view);
			}
			Console.WriteLine("options frame 0x" + handle.ToString("X") + ", parent 0x" + Win32Host.Window(handle).Parent.ToString("X") + ", class " + Win32Host.Window(handle).ClassName
				+ (view == null ? ", no view" : ", view's frame 0x" + ((int)GetFrame(view)).ToString("X")));
		});
		AddCommand("options-close", "options-close [cancel] - close the options frame (WM_CLOSE, or IDCANCEL)", 0, w =>
		{
			int handle = startOptionsFrame == null ? 0 : *(int*)((byte*)startOptionsFrame + 32);
			if (handle != 0)
			{
				// "cancel" sends WM_COMMAND with id 2 (IDCANCEL) and anything else sends WM_CLOSE.
				// Both reach the frame's map, and the host window's existence afterwards tells
				// whether it closed.
				Win32Host.Send(handle, w.Length > 1 && w[1] == "cancel" ? 0x111u : 16u, 2u, 0);
			}
			Console.WriteLine(handle == 0 ? "no options frame open" : "options frame " + (Win32Host.Window(handle) == null ? "closed" : "still open"));
		});
	}
}
