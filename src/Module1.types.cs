/*
 * Imports the bcmwlrmt namespace into every file and declares the native types as empty structs
 * and enums. The structs have no fields: the code holds pointers to them and reaches each field by
 * adding a byte offset to a byte* cast, so a layout lives only in those offsets and the comments
 * beside them. Nested types name an inner record or enum that callers cast to, and the enums give
 * ints a named type to be cast to. Editing a struct here does not change any native layout, except
 * where a size is set explicitly.
 */
global using bcmwlrmt;
// wltray's native types as the code sees them: opaque structs reached by byte offsets,
// the nested types the files name, and the enums the files cast ints to.

internal struct a { }
internal struct AdapterController { internal struct a { } }
internal struct SignalAdapter { internal struct a { } }
internal struct StringVectorIterator { }
internal struct a2u { }
internal struct a87 { }
internal struct a8v { }
internal struct DataExchange { }
internal struct FrameWindow { }
internal struct abd { }
internal struct GdiObject { }
internal enum DeviceReadyState { }
internal struct ProfileSettingsMap { }
internal struct AdapterFeature { }
internal struct AdapterFeatureBase { }
internal struct ByteArray { }
internal struct SignalChart { internal enum a { } }
internal struct StringArray { }
internal struct ahh { }
internal struct aih { }
internal struct aka { }
internal struct akb { }
internal struct al7 { }
internal struct AllocatorTag { }
internal struct DocTemplate { }
internal struct amx { }
internal struct WindowMessage { }
internal struct anq { }
internal struct any { }
internal struct WinApp { }
internal struct WindowHook { }
internal struct apa { }
internal struct ContainerView { }
internal struct asf { }
internal struct ContainerBase { }
/// <summary>
/// ProfileHeader is used as a 36-byte record: strings at 4, 8, 24 and 28, one 8-byte copy covering
/// 12 to 19, and ints at 20 and 32. ProfileHeaderAssign copies each of these and returns at once
/// when both pointers are the same.
/// </summary>
internal struct ProfileHeader { }
/// <summary>
/// Variant is the only struct here with an explicit size. Because it is 16 bytes, sizeof(Variant)
/// and stepping a Variant* move 16 bytes, while each empty struct here has a sizeof of 1.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)] internal struct Variant { } // VARIANT
internal struct AccessibleObject { }
internal struct ConnectionSettingsMap { }
internal struct b1b { }
internal struct LogWindow { }
internal struct b2b { }
/// <summary>
/// ProfileController.a is a map entry. ProfileControllerEntryDestruct destroys the six CStrings
/// from +4; the six ints after them need no destructor.
/// </summary>
internal struct ProfileController { internal struct a { } }
/// <summary>
/// NetworkEntry is 112 bytes. NetworkConstruct sets up the strings at 12 and 76, writes 10 at 108,
/// and adds the address to networkEntries. NetworkFindByName walks that list in order, so of two
/// entries with the same name, the one made first is found.
/// </summary>
internal struct NetworkEntry { internal struct a { } }
internal struct bap { }
internal struct MessageMap { }
internal struct ClickTrayFrame { }
internal struct bdy { }
internal struct beb { internal struct a { } }
internal struct WindowHandle { }
/// <summary>
/// ChannelList sits at +84 of a network entry and is handled as a PtrList, with each node's pointer
/// holding one channel as a ushort. Parsing stops at the first non-digit, so "36" gives 36, "4x"
/// gives 4 and an empty string gives 0.
/// </summary>
internal struct ChannelList { internal struct a { } }
internal struct bf1 { }
/// <summary>
/// A Position is a list node whose first int is the address of the next node. The loops stop at
/// null, and a node's record pointer is read at +8.
/// </summary>
internal struct Position { }
internal struct bg0 { }
internal struct TimerWindow { }
internal struct bhk { }
internal struct Bitmap { }
internal struct bn2 { }
internal struct Brush { }
internal struct BrushHandle { }
internal struct bsa { }
internal struct OptionsFrame { }
internal struct NotifyIconData { }
internal struct SimpleString { }
internal struct bvp { }
internal struct IntervalTimer { }
internal struct c1r { }
internal struct AdapterHandle { }
internal struct c4d { }
internal struct c4q { }
internal struct StringList { internal struct Node { } }
internal struct c8o { }
internal struct ServiceController { }
internal struct c9o { }
internal struct cas { }
internal struct ccy { }
internal struct cde { }
internal struct TrayFrameAllocator { }
internal struct SignalSettings { }
internal struct ChannelRecord { }
internal struct ChoicePage { }
internal struct chu { }
internal struct ChildView { }
internal struct cj { }
internal struct cjl { }
internal struct cjp { }
internal struct ck { internal struct a { } }
internal struct ContainerProxy { }
internal struct ckv { }
internal struct ClosingPage { }
internal struct cms { }
internal struct CriticalSection { }
internal struct ConnectionFeature { }
internal struct ConnectionMap { }
internal struct CopyTag { }
internal struct ChartPanel { internal enum a { } }
internal struct InstanceHandle { }
internal struct ClassInitializer { }
internal struct cqq { }
internal struct CredentialsPage { }
internal struct FontObject { }
internal struct ctu { }
internal struct cuz { }
internal struct cz1 { }
internal struct cze { }
internal struct d08 { }
internal struct StringVectorConstIterator { }
internal struct ChartSeries { internal struct a { } }
internal struct ContainerProxyAllocator { }
internal struct EditControl { }
internal struct Archive { }
internal struct PtrList { internal struct Node { } }
internal struct d7g { }
/// <summary>
/// WorkerThread is 120 bytes: thread handle at 44, thread id at 48, running flag at 68 and callback
/// handle at 104. WorkerThreadStopAndWait posts 37768 and waits without a time limit only when the
/// handle at 44 is not 0.
/// </summary>
internal struct WorkerThread { }
internal struct d9 { }
internal struct SignalView { }
internal struct ConnectionController { internal struct a { } }
internal struct WindowHookMap { }
internal struct dd2 { }
internal struct ddc { }
internal struct StringMap { }
internal struct ddo { }
internal struct de6 { }
internal struct DeviceContextHandle { }
internal struct DialogPage { }
internal struct dg1 { }
/// <summary>
/// ProfileSettings is six strings followed by six ints, so 4 + 24 + 24 = 52 bytes. The equality
/// check stops at the first differing string or int, and copying moves the 24 int bytes in one
/// block.
/// </summary>
internal struct ProfileSettings { }
internal struct dia { }
internal struct DialogBase { }
internal struct dk3 { }
internal struct dl2 { }
internal struct dlf { }
internal struct dlp { }
internal struct DeviceContext { }
internal struct CallbackHandle { }
internal struct PtrMap { }
internal struct AdapterTrayFrame { }
internal enum SidebandKind { }
internal struct ds6 { internal struct a { } }
internal struct dsm { }
internal struct du5 { }
internal struct ButtonControl { }
internal struct dv2 { }
internal struct dvf { }
internal struct TrayIcon { internal struct a { } }
internal struct RecordedSeries { }
internal struct RuntimeClass { }
internal struct StringVector { }
internal struct FormView { }
internal struct TrayFrameIterator { }
internal struct SingleDocTemplate { }
internal struct e2t { }
internal struct e2x { }
internal struct e38 { }
internal struct e43 { }
internal struct IconHandle { }
internal struct e4q { }
internal struct e56 { }
internal struct ComboBoxControl { }
internal struct e9 { }
internal struct ebd { }
internal struct SeriesSnapshot { }
internal struct edj { }
internal struct ee3 { }
internal struct SignalChartVector { }
internal struct StringAllocator { }
internal struct ek7 { }
/// <summary>
/// bgf and bgh take the values 0 and 1 by declaration order.
/// </summary>
internal enum IconClickKind { bgf, bgh }
internal struct AxisStyle { internal enum a { } }
internal struct em8 { }
internal struct CreateContext { }
internal struct LogFont { }
internal struct eo6 { }
internal struct epk { }
internal struct TrayFrameConstIterator { }
internal struct eqv { }
/// <summary>
/// ConnectionSettings is four strings followed by the same six ints, so 4 + 16 + 24 = 44 bytes.
/// </summary>
internal struct ConnectionSettings { }
internal struct eso { }
internal struct AdapterSettings { }
internal struct etj { }
/// <summary>
/// euh has no members. NetworkFrameNameMatches casts 0 or 1 to it, and an enum can hold any int of
/// its underlying type, named or not.
/// </summary>
internal enum euh { }
internal struct StateTrayFrame { }
internal struct ev { }
internal struct ew4 { }
internal struct ServiceSettings { }
internal enum eyz { }
internal struct CheckedIterator { }
internal struct FontHandle { }
internal struct Menu { }
internal struct Timestamp { }
internal struct fc5 { }
/// <summary>
/// By declaration order, Status is Off 0, On 1 and Unavailable 2, and Kind.Standard is 0, the value
/// of a zeroed Kind.
/// </summary>
internal struct Feature { internal struct List { } internal enum Status { Off, On, Unavailable } internal enum Kind { Standard } }
internal struct FeatureCollection { }
internal struct FeatureManager { }
internal struct FeatureNode { }
internal struct FeatureQueue { }
internal struct TrayFrame { }
internal struct fkk { }
internal struct SignalChartAllocator { }
internal struct FrameRefresher { }
internal struct fnc { }
internal struct NativeString { }
internal struct fq5 { }
internal struct fqo { }
internal struct fr3 { }
/// <summary>
/// fs9's message map adds 37769 and 37770 to the window's own map and is built once, under the
/// networkEntries lock.
/// </summary>
internal struct fs9 { internal struct a { } }
internal struct fsl { }
internal struct fur { }
internal struct GroupNode { }
internal struct GroupProvider { }
internal struct h5 { }
internal struct HandleOwner { }
internal struct TrayFrameVector { }
internal struct IteratorCategoryTag { }
internal struct k2 { }
internal struct LayoutInfo { internal enum Alignment { } }
internal struct LeafNode { }
internal struct LeafProvider { }
internal struct LimitedTextPage { }
internal struct ListEntry { }
internal struct LogPen { }
internal struct BandPage { }
internal struct ModePage { }
internal struct NamePage { }
internal struct NetworkGroup { }
internal struct NetworkRecord { }
internal struct PageBase { }
internal struct Pen { }
internal struct Plex { }
internal struct pn { }
internal struct Point { }
internal struct PointerCategoryTag { }
internal struct PointStruct { }
internal struct PowerController { }
internal struct PowerFeature { }
internal struct ProfileEntry { }
internal struct ProfileFeature { }
internal struct ProfileFeatureBase { }
internal struct ProfileMap { }
internal struct Provider { }
internal enum FrequencyBand { }
internal struct RadioController { }
internal struct RadioFeature { }
internal struct RadioFeatureBase { }
internal struct RadioGroup { }
internal struct RangeCheckedTag { }
internal struct RectObject { }
/// <summary>
/// ProfileFlags.a is the single flag byte at +4 of a ProfileFlags record. Reads and writes copy
/// exactly that one byte to and from the dictionary keyed by entry name, and reading an unknown
/// name leaves the byte unchanged and returns 0.
/// </summary>
internal struct ProfileFlags { internal struct a { } }
internal struct s4 { internal struct a { } }
internal struct s9 { }
internal struct ServiceFeature { }
internal struct SettingsPage { }
internal struct Rect { }
internal struct TrayMenu { }
internal struct TrayWindow { }
internal struct Window { }
internal struct ug { }
internal struct UnwrapTag { }
internal struct StatusPopup { }
internal struct y7 { }
internal struct zw { }
