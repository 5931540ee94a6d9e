using System;
using System.IO;
using System.IO.Pipes;

namespace CMShutdown
{
	/// <summary>
	/// Pipe Client
	/// </summary>
	public class PipeClient
	{
		/// <summary>
		/// Send a message using the Client
		/// </summary>
		/// <param name="msg">Message string</param>
		/// <returns>String</returns>
		public static string Send(string msg)
		{
			NamedPipeClientStream client = new NamedPipeClientStream("AvidCloudManagerPipe");
			string PipeReply = "Unknown";

			try
			{
				// Waits at most two seconds for the server; a timeout or a broken pipe becomes a failure
				// reply rather than an exception.
				client.Connect(2000);
				var ss = new StreamString(client);
				ss.WriteString(msg);

				PipeReply = ss.ReadString();
			}
			catch(Exception e) when (e is TimeoutException || e is IOException)
			{
				PipeReply = "Pipe connection failed.";
			}

			client.Close();

			return PipeReply;
		}
	}
}
