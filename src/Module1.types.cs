global using bcmwlrmt;
// wltray's native types as the code sees them: opaque structs reached by byte offsets,
// the nested types the files name, and the enums the files cast ints to.

internal struct a { }
internal struct AdapterController { internal struct a { } }
internal struct a24 { internal struct a { } }
internal struct a2s { }
internal struct a2u { }
internal struct a87 { }
internal struct a8v { }
internal struct DataExchange { }
internal struct aai { }
internal struct abd { }
internal struct GdiObject { }
internal enum ad0 { }
internal struct ada { }
internal struct AdapterFeature { }
internal struct AdapterFeatureBase { }
internal struct aft { }
internal struct agy { internal enum a { } }
internal struct ah8 { }
internal struct ahh { }
internal struct aih { }
internal struct aka { }
internal struct akb { }
internal struct al7 { }
internal struct AllocatorTag { }
internal struct am9 { }
internal struct amx { }
internal struct an2 { }
internal struct anq { }
internal struct any { }
internal struct aoe { }
internal struct aow { }
internal struct apa { }
internal struct asa { }
internal struct asf { }
internal struct at7 { }
internal struct axq { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)] internal struct aym { } // VARIANT
internal struct azl { }
internal struct azu { }
internal struct b1b { }
internal struct b27 { }
internal struct b2b { }
internal struct ProfileController { internal struct a { } }
internal struct b8k { internal struct a { } }
internal struct bap { }
internal struct BaseMessageMap { }
internal struct bbz { }
internal struct bdy { }
internal struct beb { internal struct a { } }
internal struct beg { }
internal struct bey { internal struct a { } }
internal struct bf1 { }
internal struct Position { }
internal struct bg0 { }
internal struct bha { }
internal struct bhk { }
internal struct Bitmap { }
internal struct bn2 { }
internal struct Brush { }
internal struct BrushHandle { }
internal struct bsa { }
internal struct bst { }
internal struct bsw { }
internal struct bur { }
internal struct bvp { }
internal struct bwz { }
internal struct c1r { }
internal struct c2h { }
internal struct c4d { }
internal struct c4q { }
internal struct StringList { internal struct a { } internal struct Node { } }
internal struct c8o { }
internal struct ServiceController { }
internal struct c9o { }
internal struct cas { }
internal struct ccy { }
internal struct cde { }
internal struct ce2 { }
internal struct cfj { }
internal struct ChannelRecord { }
internal struct ChoicePage { }
internal struct chu { }
internal struct ciy { }
internal struct cj { }
internal struct cjl { }
internal struct cjp { }
internal struct ck { internal struct a { } }
internal struct ckj { }
internal struct ckv { }
internal struct ClosingPage { }
internal struct cms { }
internal struct co8 { }
internal struct ConnectionFeature { }
internal struct ConnectionMap { }
internal struct CopyTag { }
internal struct coq { internal enum a { } }
internal struct cox { }
internal struct cp4 { }
internal struct cqq { }
internal struct CredentialsPage { }
internal struct csb { }
internal struct ctu { }
internal struct cuz { }
internal struct cz1 { }
internal struct cze { }
internal struct d08 { }
internal struct d0k { }
internal struct d29 { internal struct a { } }
internal struct d3p { }
internal struct d3u { }
internal struct Archive { }
internal struct PtrList { internal struct a { } internal struct Node { } }
internal struct d7g { }
internal struct d7w { }
internal struct d9 { }
internal struct daz { }
internal struct ConnectionController { internal struct a { } }
internal struct dcv { }
internal struct dd2 { }
internal struct ddc { }
internal struct StringMap { }
internal struct ddo { }
internal struct de6 { }
internal struct DeviceContextHandle { }
internal struct df4 { }
internal struct dg1 { }
internal struct ProfileSettings { }
internal struct dia { }
internal struct DialogBase { }
internal struct dk3 { }
internal struct dl2 { }
internal struct dlf { }
internal struct dlp { }
internal struct DeviceContext { }
internal struct dmd { }
internal struct dnd { }
internal struct dnu { }
internal enum dr9 { }
internal struct ds6 { internal struct a { } }
internal struct dsm { }
internal struct du5 { }
internal struct dut { }
internal struct dv2 { }
internal struct dvf { }
internal struct dw6 { internal struct a { } }
internal struct dwi { }
internal struct dxa { }
internal struct dz3 { }
internal struct e0a { }
internal struct e0s { }
internal struct e27 { }
internal struct e2t { }
internal struct e2x { }
internal struct e38 { }
internal struct e43 { }
internal struct e4g { }
internal struct e4q { }
internal struct e56 { }
internal struct e74 { }
internal struct e9 { }
internal struct ebd { }
internal struct ebw { }
internal struct edj { }
internal struct ee3 { }
internal struct eew { }
internal struct efx { }
internal struct ek7 { }
internal enum ela { bgf, bgh }
internal struct em5 { internal enum a { } }
internal struct em8 { }
internal struct end { }
internal struct enp { }
internal struct eo6 { }
internal struct epk { }
internal struct eps { }
internal struct eqv { }
internal struct ConnectionSettings { }
internal struct eso { }
internal struct AdapterSettings { }
internal struct etj { }
internal enum euh { }
internal struct euq { }
internal struct ev { }
internal struct ew4 { }
internal struct ServiceSettings { }
internal enum eyz { }
internal struct ez { }
internal struct ezs { }
internal struct fa9 { }
internal struct fbl { }
internal struct fc5 { }
internal struct fd0 { }
internal struct Feature { internal struct List { } internal enum Status { Off, On, Unavailable } internal enum Kind { Standard } }
internal struct FeatureCollection { }
internal struct FeatureManager { }
internal struct FeatureNode { }
internal struct FeatureQueue { }
internal struct feo { }
internal struct fkk { }
internal struct fkt { }
internal struct fkx { }
internal struct fnc { }
internal struct NativeString { }
internal struct fq5 { }
internal struct fqo { }
internal struct fr3 { }
internal struct fs9 { internal struct a { } }
internal struct fsl { }
internal struct fur { }
internal struct GroupNode { }
internal struct GroupProvider { }
internal struct h5 { }
internal struct HandleOwner { }
internal struct @in { }
internal struct IteratorCategoryTag { }
internal struct k2 { }
internal struct LayoutInfo { internal enum Alignment { } }
internal struct LeafNode { }
internal struct LeafProvider { }
internal struct LimitedTextPage { }
internal struct ListEntry { }
internal struct LogPen { }
internal struct lq { }
internal struct MessageMap { }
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
internal enum qw { }
internal struct RadioController { }
internal struct RadioFeature { }
internal struct RadioFeatureBase { }
internal struct RadioGroup { }
internal struct RangeCheckedTag { }
internal struct RectObject { }
internal struct rn { internal struct a { } }
internal struct s4 { internal struct a { } }
internal struct s9 { }
internal struct ServiceFeature { }
internal struct SettingsPage { }
internal struct StringAllocator { }
internal struct Rect { }
internal struct tn { }
internal struct TrayMenu { }
internal struct TrayWindow { }
internal struct Window { }
internal struct ug { }
internal struct UnwrapTag { }
internal struct xl { }
internal struct y7 { }
internal struct zw { }
