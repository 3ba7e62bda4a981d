using System;
using System.Collections.Generic;
using System.IO;

// The start (WinMain/InitInstance): creates wltray's objects in the native arena,
// connects them to the stand-ins, then takes one command a line: what Windows, the user or the adapter would deliver.
internal partial class Module1
{
	private sealed class Command
	{
		internal string Usage;
		internal int Arguments;
		internal Action<string[]> Run;
	}

	private static readonly SortedDictionary<string, Command> commands = new SortedDictionary<string, Command>();

	// Adds a typed command: its name, the words it needs after the name, and what it does with them.
	internal static void AddCommand(string name, string usage, int arguments, Action<string[]> run)
	{
		// A later registration under the same name replaces the earlier one.
		commands[name] = new Command { Usage = usage, Arguments = arguments, Run = run };
	}

	static partial void RegisterTrayCommands();
	static partial void RegisterFrameCommands();
	static partial void RegisterFeatureCommands();
	static partial void RegisterSignalCommands();
	static partial void RegisterChartCommands();
	static partial void RegisterBandCommands();
	static partial void RegisterWizardCommands();
	static partial void RegisterRecordCommands();
	static partial void RegisterNetworkCommands();
	static partial void RegisterWorkerCommands();
	static partial void RegisterWindowCommands();
	static partial void RegisterDocumentCommands();

	internal unsafe static int Main(string[] args)
	{
		commands.Clear();
		AddCommand("help", "help  - lists the commands", 0, words =>
		{
			foreach (KeyValuePair<string, Command> command in commands)
			{
				Console.WriteLine(command.Value.Usage);
			}
		});
		RegisterTrayCommands();
		RegisterFrameCommands();
		RegisterFeatureCommands();
		RegisterSignalCommands();
		RegisterChartCommands();
		RegisterBandCommands();
		RegisterWizardCommands();
		RegisterRecordCommands();
		RegisterNetworkCommands();
		RegisterWorkerCommands();
		RegisterWindowCommands();
		RegisterDocumentCommands();
		// wltray's objects, in the arena and joined to the stand-ins, as the start-up would make them
		StartTrayFrame();
		StartSignalView();
		StartChartPanel();
		FeatureStart();
		ProfileStart();
		if (args.Length > 0 && !File.Exists(args[0]))
		{
			Console.WriteLine("no such script: " + args[0]);
			return 1;
		}
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		// The "> " prompt appears only for an interactive console, never for a script file or
		// redirected input, so their output carries no prompts.
		bool prompt = args.Length == 0 && !Console.IsInputRedirected;
		Console.WriteLine("wltray: type help for the commands, quit to end");
		while (true)
		{
			if (prompt)
			{
				Console.Write("> ");
			}
			string line = input.ReadLine();
			if (line == null)
			{
				// End of input ends the session with 0, the same as quit.
				return 0;
			}
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped, so scripts can
			// carry comments.
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			if (words[0] == "quit")
			{
				return 0;
			}
			if (!commands.TryGetValue(words[0], out Command found))
			{
				Console.WriteLine("unknown command: " + words[0] + " (help lists the commands)");
				continue;
			}
			// Arguments is a minimum. words[0] is the command name, so extra words are passed on
			// unchecked.
			if (words.Length - 1 < found.Arguments)
			{
				Console.WriteLine("missing argument: " + found.Usage);
				continue;
			}
			// A throwing command prints its message and the loop goes on to the next line.
			try
			{
				found.Run(words);
			}
			catch (Exception exception)
			{
				Console.WriteLine(words[0] + ": " + exception.Message);
			}
		}
	}
}
