using System;
using System.IO;
using System.Text;

namespace CMShutdown
{
	// Defines the data protocol for reading and writing strings on our stream
	public class StreamString
	{
		private Stream ioStream;
		private UnicodeEncoding streamEncoding;

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="ioStream"></param>
		public StreamString(Stream ioStream)
		{
			this.ioStream = ioStream;
			streamEncoding = new UnicodeEncoding();
		}

		/// <summary>
		/// Read Pipe Message
		/// </summary>
		/// <returns>String</returns>
		public string ReadString()
		{
			int len = 0;

			int b0 = ioStream.ReadByte();
			int b1 = ioStream.ReadByte();
			int b2 = ioStream.ReadByte();
			int b3 = ioStream.ReadByte();
                        
			// A negative byte means the stream ended before the four-byte prefix was complete, so
			// an empty string is returned.
			if (b0 >= 0 && b1 >= 0 && b2 >= 0 && b3 >= 0)
			{
				// The prefix is little-endian: bytes 0A 00 00 00 give 10, which is five UTF-16
				// characters.
				len = b0 + (b1 << 8) + (b2 << 16) + (b3 << 24);

				if (len > 0)
				{
					byte[] inBuffer = new byte[len];
					ioStream.ReadAtLeast(inBuffer, len, throwOnEndOfStream: false);

					return streamEncoding.GetString(inBuffer);
				}
			}

			return "";
		}

		/// <summary>
		/// Write Pipe Messae
		/// </summary>
		/// <param name="outString">Out String</param>
		/// <returns>Integer</returns>
		public int WriteString(string outString)
		{
			byte[] outBuffer = streamEncoding.GetBytes(outString);
			int len = outBuffer.Length;
			// BitConverter uses machine byte order, which matches ReadString on little-endian
			// machines.
			ioStream.Write(BitConverter.GetBytes(len), 0, 4);
			ioStream.Write(outBuffer, 0, len);
			ioStream.Flush();

			// Includes the four prefix bytes.
			return outBuffer.Length + 4;
		}
	}
}
