/*
 * Checks document template registration, view storage in files and creation of objects from
 * runtime classes. A second registration is ignored, which leaves the first template and its
 * signal view class in place. A stored view is read back according to the class that its reader
 * accepts.
 */
using System.IO;
using Xunit;

[Collection("Console")]
public unsafe class DocumentTests
{
	[Fact]
	public void TheTemplateRegistersOnceAndAStoredSignalViewReadsBackAsSignalAndChildView()
	{
		Module1.RegisterTemplate((e2t*)Module1.OperatorNew(28u), 128, 128, 0, null, Module1.ViewClass("options"), Module1.SignalViewClass());
		SingleDocTemplate* template = Module1.documentTemplate;
		Module1.RegisterTemplate((e2t*)Module1.OperatorNew(28u), 129, 129, 0, null, null, Module1.ChildViewClass());
		Assert.Equal(1, Module1.templateRegistered);
		Assert.True(template == Module1.documentTemplate && *(int*)((byte*)template + 16) == (int)Module1.SignalViewClass());
		string path = Path.GetTempFileName();
		Module1.StoreView("signal", path);
		Assert.NotEqual(0, Module1.ReadView("signal", path));
		// A stored signal view is accepted by both the signal reader and the child reader.
		Assert.NotEqual(0, Module1.ReadView("child", path));
		File.Delete(path);
	}

	[Fact]
	public void AStoredChildViewIsRefusedAsASignalView()
	{
		string path = Path.GetTempFileName();
		Module1.StoreView("child", path);
		// The signal reader refuses a stored child view with archive cause 6.
		Assert.Equal(6, Assert.Throws<ArchiveException>(() => Module1.ReadView("signal", path)).Cause);
		File.Delete(path);
	}

	[Fact]
	public void TheWorkerAndTheNetworkEntryAreMadeFromTheirRuntimeClasses()
	{
		string output = StartTests.RunScript("doc-create worker", "doc-create network");
		Assert.Contains("created worker: class CWorkerThread, 120 bytes", output);
		Assert.Contains("created network: class CNetwork, 112 bytes", output);
		// No created object may be reported at address zero.
		Assert.DoesNotContain("at 0x00000000", output);
	}
}
