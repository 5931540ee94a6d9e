using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CMShutdown.Tests
{
	public class ShutdownTests
	{
		/// <summary>
		/// Start the stand-in, wait for its reply, then run the program
		/// </summary>
		/// <param name="args">Stand-in arguments</param>
		/// <returns>Stand-in exit code and the program's run time in seconds</returns>
		static (int, double) RunShutdown(string args)
		{
			using Process cm = Process.Start(Path.Combine(AppContext.BaseDirectory, "AvidCloudManager"), args);
			try
			{
				string reply = "";
				for(int ii = 0; ii < 5 && reply != "Received Ping"; ii ++)
					reply = PipeClient.Send("Ping");
				Assert.Equal("Received Ping", reply);

				var watch = Stopwatch.StartNew();
				typeof(PipeClient).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
				double seconds = watch.Elapsed.TotalSeconds;

				Assert.True(cm.WaitForExit(5000));
				return (cm.ExitCode, seconds);
			}
			finally
			{
				if(!cm.HasExited)
					cm.Kill();
			}
		}

		[Fact]
		public void ShutdownClosesCloudManager()
		{
			Assert.Equal(0, RunShutdown("").Item1);
		}

		[Fact]
		public void ShutdownKillsCloudManagerThatHangs()
		{
			var (exitCode, seconds) = RunShutdown("hang");
			Assert.NotEqual(0, exitCode);
			Assert.InRange(seconds, 6, 8);
		}
	}
}
