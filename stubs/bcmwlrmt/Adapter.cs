// Stand-in for the adapter's managed library (bcmwlrmt): the device. Its state is what the start sets.
namespace bcmwlrmt
{
	// The adapter: State is its state word (bit 0 radio, bit 1 connection, ...), set by the start; u() reads it as the
	// tray frame's poll AdapterTrayFramePoll does.
	internal class bar
	{
		internal int State;
		// 1 while the device answers (the features' controllers read it), set by the start
		internal int Ready = 1;
		internal int u() { return State; }
	}
	// b8i: an adapter object that wltray only holds (fq5's GCHandle); cuy: the worker's callback (WorkerThread+104), called on the
	// worker's thread with 0 when it starts and with each other message its thread gets.
	internal class b8i { }
	internal delegate void cuy(uint message, int value);
	// en1 and ef3: adapter objects that wltray only holds through GCHandles (dvf+240, c9o, etj); it calls no member of them.
	internal class en1 { }
	internal class ef3 { }
}
