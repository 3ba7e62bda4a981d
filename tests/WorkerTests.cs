/*
 * Runs a script that starts the worker then stops it twice; output must show the callback, one
 * clean stop, and a final not-running report.
 */
using Xunit;

[Collection("Console")]
public class WorkerTests
{
	[Fact]
	public void TheWorkerStartsWithItsCallbackAndStopsOnce()
	{
		string output = StartTests.RunScript("worker-start", "worker-stop", "worker-stop");
		Assert.Contains("callback: worker running", output);
		Assert.Contains("worker running: 1", output);
		Assert.Contains("worker: message 37768", output);
		Assert.Contains("worker stopped: running 0, thread ended", output);
		Assert.EndsWith("worker not running", output.TrimEnd());
	}
}
