/*
 * RunScript writes the given commands to a temporary script file, runs the program's Main on it
 * and returns everything it printed. For the run, Console.Out is swapped for a StringWriter. The
 * finally block restores the console and deletes the script, even when Main throws or returns
 * non-zero.
 */
using System;
using System.IO;
using Xunit;

// The stand-ins keep one Windows host for the whole process: the test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Console", DisableParallelization = true)]
public class ConsoleCollection { }

[Collection("Console")]
public class StartTests
{
	internal static string RunScript(params string[] lines)
	{
		string script = Path.GetTempFileName();
		File.WriteAllLines(script, lines);
		TextWriter previous = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Assert.Equal(0, Module1.Main(new[] { script }));
		}
		finally
		{
			Console.SetOut(previous);
			File.Delete(script);
		}
		return output.ToString();
	}

	[Fact]
	public void HelpListsTheCommandsAndABadCommandIsAnswered()
	{
		string output = RunScript("help", "frobnicate", "quit", "help");
		Assert.Contains("help  - lists the commands", output);
		Assert.Contains("unknown command: frobnicate", output);
		// Help is listed only once, because the script stops at quit before the second help.
		Assert.Equal(1, output.Split(new[] { "help  - lists" }, StringSplitOptions.None).Length - 1);
	}
}
