// Stand-in for Cloud Manager: serves the pipe "AvidCloudManagerPipe" and exits after answering "Exit".
using System.IO.Pipes;
using CMShutdown;

namespace AvidCloudManager
{
	class Program
	{
		/// <summary>
		/// Answer each message with "Received" and the message
		/// </summary>
		/// <param name="args">"hang" to answer "Exit" but keep running</param>
		static void Main(string[] args)
		{
			bool hang = args.Length > 0 && args[0] == "hang";
			var server = new NamedPipeServerStream("AvidCloudManagerPipe");

			while(true)
			{
				server.WaitForConnection();
				var ss = new StreamString(server);
				string msg = ss.ReadString();
				ss.WriteString("Received " + msg);
				server.Disconnect();

				if(msg == "Exit" && !hang)
					return;
			}
		}
	}
}
