/*
 * Round-trips record sets through a file with console script commands, storing with argument 2 and
 * then loading. It also cuts the file to 60 bytes and checks that the load stops partway with an
 * archive exception of cause 3. The script itself still ends with code 0.
 */
using System.IO;
using Xunit;

[Collection("Console")]
public class RecordTests
{
	[Fact]
	public void RecordsStoredInAFileLoadBack()
	{
		string file = Path.GetTempFileName();
		string output = StartTests.RunScript("records-store " + file + " 2", "records-load " + file);
		File.Delete(file);
		Assert.Contains("channel records: 100 101 102 103 104 105 106 107 108 109", output);
		Assert.Contains("network records: 100 101 102 103 104 105 106 107 108 109 110 111", output);
		Assert.Contains("ushorts: 100 0", output);
		Assert.Contains("b8k.a: 200 201 202 203", output);
		Assert.Contains("ck.a: 300 301 302 303 304 305", output);
	}

	[Fact]
	public void AShortFileStopsTheLoadAtItsEnd()
	{
		string file = Path.GetTempFileName();
		string output = StartTests.RunScript("records-store " + file + " 2", "records-cut " + file + " 60", "records-load " + file);
		File.Delete(file);
		// The cut load still prints the channel records it read, but never reaches the network
		// records.
		Assert.Contains("channel records: 100", output);
		Assert.DoesNotContain("network records", output);
		Assert.Contains("records-load: archive exception, cause 3", output);
	}
}
