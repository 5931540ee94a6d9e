/*
 * Asks a running cloud manager process to exit over the named pipe, polls every half second for up
 * to six seconds, and kills the first process found by that name if it is still running.
 */
using System.Diagnostics;
using System.Threading;
namespace CMShutdown
{
	class Program
	{
		static string CMProcessName = "AvidCloudManager";

		/// <summary>
		/// Main Program Execute
		/// </summary>
		/// <param name="args">Arguments</param>
		static void Main(string[] args)
		{
			if(IsCloudManagerRunning())
			{
				// The reply, even a failure reply, is ignored, so polling still runs.
				PipeClient.Send("Exit");

				uint ii;
				// Twelve 500 ms polls give a six-second grace period; an exit seen on the third
				// poll logs 1.5 seconds.
				for(ii = 0; ii < 12; ii ++)
				{
					Thread.Sleep(500);

					if(IsCloudManagerRunning() == false)
						{
						Trace.WriteLine(string.Format("Cloud Manager exited after {0:F1} seconds", (ii + 1) * 0.5));
						return;
					}
				}

				Process[] cmList = Process.GetProcessesByName(CMProcessName);
				if(cmList.GetLength(0) > 0)
				{
					Trace.WriteLine("Cloud Manager forcibly killed");
					cmList[0].Kill();
				}
			}
		}

		/// <summary>
		/// Is Cloud Manager Running
		/// </summary>
		/// <returns>Boolean</returns>
		static bool IsCloudManagerRunning()
		{
			Process[] cmList = Process.GetProcessesByName(CMProcessName);
			return (cmList.GetLength(0) > 0);
		}
	}
}
