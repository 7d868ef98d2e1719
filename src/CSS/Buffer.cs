using System;
using System.IO;

namespace RalvaNex.CSS {
/// <summary>
/// Reads a style sheet byte by byte; UTF8Buffer builds characters from it.
/// </summary>
public class Buffer {
	public const int EOF = char.MaxValue + 1;
	Stream stream;

	public Buffer(Stream s) {
		stream = s;
	}

	protected Buffer(Buffer b) {
		stream = b.stream;
	}

	/// <summary>The next byte, or EOF at the end of the stream.</summary>
	public virtual int Read() {
		int ch = stream.ReadByte();
		return ch < 0 ? EOF : ch;
	}
}
}
