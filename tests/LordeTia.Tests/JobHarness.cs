using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace LordeTia.Tests
{
	/// <summary>
	/// Runs the program as its users do: the operator server stand-in on a free loopback port, and
	/// the launcher on a phone of its own (a fresh HOME), fed the commands a person would type.
	/// </summary>
	static class Paths
	{
		public static readonly string Root = FindRoot();
		// The projects are built with the tests' own configuration (Debug or Release).
		static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;

		public static string Dll(string project, string name)
		{
			return Path.Combine(Root, "stubs", project, "bin", Config, "net10.0", name + ".dll");
		}

		static string FindRoot()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "LordeTia.sln")))
				dir = dir.Parent;
			return dir.FullName;
		}
	}

	sealed class OperatorServer : IDisposable
	{
		readonly Process process;
		readonly List<string> lines = new List<string>();
		public string Url { get; }

		public OperatorServer(int tokenLifetimeSeconds = 0)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			string args = "\"" + Paths.Dll("OperatorApi", "OperatorApi") + "\" --urls http://127.0.0.1:" + port;
			if (tokenLifetimeSeconds > 0)
				args += " --token-lifetime " + tokenLifetimeSeconds;
			var ready = new ManualResetEventSlim();
			process = Process.Start(new ProcessStartInfo("dotnet", args) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false });
			process.OutputDataReceived += (s, e) =>
			{
				if (e.Data == null) return;
				lock (lines) lines.Add(e.Data);
				if (e.Data.StartsWith("OperatorApi listening")) ready.Set();
			};
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			if (!ready.Wait(TimeSpan.FromSeconds(60)))
				throw new TimeoutException("the operator server did not start: " + string.Join("\n", Lines));
		}

		/// <summary>What the server has printed: one line per request and per stored event.</summary>
		public string[] Lines
		{
			get { lock (lines) return lines.ToArray(); }
		}

		public void Dispose()
		{
			try { process.Kill(true); } catch (InvalidOperationException) { }
			process.Dispose();
		}
	}

	sealed class Phone : IDisposable
	{
		public string Home { get; } = Directory.CreateTempSubdirectory("lordetia-phone-").FullName;

		/// <summary>Starts the app, types the commands, then quits; returns all that it printed.</summary>
		public Transcript Run(OperatorServer server, params string[] commands)
		{
			var info = new ProcessStartInfo("dotnet", "\"" + Paths.Dll("Launcher", "Launcher") + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			info.Environment["HOME"] = Home;
			info.Environment.Remove("XDG_DATA_HOME");
			info.Environment["LORDETIA_BASE_URL"] = server.Url;
			using var process = Process.Start(info);
			var output = process.StandardOutput.ReadToEndAsync();
			foreach (var command in commands)
				process.StandardInput.WriteLine(command);
			process.StandardInput.WriteLine("quit");
			process.StandardInput.Close();
			if (!process.WaitForExit(180_000))
			{
				process.Kill(true);
				throw new TimeoutException("the launcher did not finish: " + output.Result);
			}
			return new Transcript(output.Result);
		}

		public void Dispose()
		{
			try { Directory.Delete(Home, true); } catch (IOException) { }
		}
	}

	/// <summary>The launcher's output, split at each echoed command ("> command").</summary>
	sealed class Transcript
	{
		public string Text { get; }

		public Transcript(string text)
		{
			Text = text;
		}

		/// <summary>What was printed after the last echo of that command, up to the next command.</summary>
		public string After(string command)
		{
			int start = Text.LastIndexOf("> " + command + "\n");
			Assert.True(start >= 0, "no command '" + command + "' in:\n" + Text);
			start += command.Length + 3;
			int end = Text.IndexOf("\n> ", start);
			return end < 0 ? Text.Substring(start) : Text.Substring(start, end - start + 1);
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
