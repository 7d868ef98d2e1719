using System;

namespace RalvaNex.CSS {
public class FatalError: Exception {
	public FatalError(string m): base(m) {}
}

public class UTF8Buffer: Buffer{
	public UTF8Buffer(Buffer b): base(b){}
	public override int Read() {
		int ch;
		do {
			ch = base.Read();
			// until we find a utf8 start (0xxxxxxx or 11xxxxxx)
		} while ((ch >= 128) && ((ch & 0xC0) != 0xC0) && (ch != EOF));
		if (ch >= 128 && ch != EOF) {
			// The tests must run from longest to shortest, because a 4-byte lead also matches the
			// 3-byte and 2-byte masks.
			if ((ch & 0xF0) == 0xF0) {
				// 4 byte sequence
				int c1 = ch & 0x07; ch = base.Read();
				int c2 = ch & 0x3F; ch = base.Read();
				int c3 = ch & 0x3F; ch = base.Read();
				int c4 = ch & 0x3F;
				ch = (((((c1 << 6) | c2) << 6) | c3) << 6) | c4;
			} else if ((ch & 0xE0) == 0xE0) {
				// 3 byte sequence
				int c1 = ch & 0x0F; ch = base.Read();
				int c2 = ch & 0x3F; ch = base.Read();
				int c3 = ch & 0x3F;
				ch = (((c1 << 6) | c2) << 6) | c3;
			} else if ((ch & 0xC0) == 0xC0) {
				// 2 byte sequence
				int c1 = ch & 0x1F; ch = base.Read();
				int c2 = ch & 0x3F;
				ch = (c1 << 6) | c2;
			} // no else: other bytes not allowed!
		}
		return ch;
	}
}
}
