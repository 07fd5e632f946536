// The start: runs the scene in real time and reads typed commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		BlockingCollection<string> commands = new BlockingCollection<string>();
		// The reader thread blocks on ReadLine so that the main loop can keep stepping frames. At
		// end of input, CompleteAdding lets the loop below stop once the queued commands are
		// taken. IsBackground keeps the thread from holding the process open.
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) commands.Add(line);
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		Host host = new Host(true);
		host.wait(0.1f);
		Console.WriteLine(host.screen());
		while (!Application.quitRequested && !commands.IsCompleted)
		{
			// TryTake does not wait. A queued command is echoed, run and its answer printed; with
			// none queued, one frame is stepped instead.
			if (commands.TryTake(out string command))
			{
				Console.WriteLine("> " + command);
				Console.WriteLine(host.run(command));
			}
			else host.frame();
		}
	}
}
