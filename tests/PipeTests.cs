/*
 * Checks StreamString's length-prefixed framing on a memory stream, and PipeClient's reply when no
 * pipe server listens.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CMShutdown.Tests
{
	public class PipeTests
	{
		[Fact]
		public void StreamStringRoundTripsWithLittleEndianPrefix()
		{
			var stream = new MemoryStream();
			// 14 bytes is a 4-byte prefix plus 10 bytes for five characters.
			Assert.Equal(14, new StreamString(stream).WriteString("Hello"));
			Assert.Equal(new byte[] { 0x0A, 0, 0, 0 }, stream.ToArray()[..4]);

			stream.Position = 0;
			Assert.Equal("Hello", new StreamString(stream).ReadString());
		}

		[Fact]
		public void StreamStringReadsEmptyWhenPrefixIsCut()
		{
			// Two bytes cannot hold the 4-byte prefix, so the read yields an empty string.
			Assert.Equal("", new StreamString(new MemoryStream(new byte[] { 0x0A, 0 })).ReadString());
		}

		[Fact]
		public void SendWithoutServerFails()
		{
			Assert.Equal("Pipe connection failed.", PipeClient.Send("Exit"));
		}
	}
}
