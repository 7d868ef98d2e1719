using System;
using System.Security.Permissions;
using System.Runtime.Serialization;


namespace RalvaNex.Exceptions {
	/// <summary>
	/// This exception is thrown whenever a <see cref="Json"/> instance encounters an error
	/// during JSON deserialization.
	/// </summary>
	public class JsonDeserializationException : JsonSerializationException {
		/// <summary>
		/// -1 means no position was supplied, as with the serialization constructor.
		/// </summary>
		private int index = -1;

		/// <summary>
		/// Instantiated a new exception of this type with a message and an index.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="index"></param>
		public JsonDeserializationException( string message, int index ) : base( message ) {
			this.index = index;
		}

		/// <summary>
		/// Instantiates a new exception of this type with a message, an index and an inner exception.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		/// <param name="index"></param>
		public JsonDeserializationException( string message, Exception innerException, int index ) : base( message, innerException ) {
			this.index = index;
		}

		/// <summary>
		/// Instantiated a new exception of this type with serialization info and
		/// a streaming context.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public JsonDeserializationException( SerializationInfo info, StreamingContext context ) : base( info, context ) {
		}

		/// <summary>
		/// The zero based character index in the string being deserialized.
		/// </summary>
		public int Index {
			get {
				return index;
			}
		}

		/// <summary>
		/// Determines the line and column of the Index in the provided <paramref name="source"/>
		/// </summary>
		/// <param name="source">The string that was being deserialized</param>
		/// <param name="line">The line</param>
		/// <param name="col">The column</param>
		public void GetLineAndColumn( string source, out int line, out int col ) {
			if( source == null ) {
				throw new ArgumentNullException();
			}

			col = 1;
			line = 1;

			bool needToIncrementLine = false;

			// Counts back from the index, capped at the source length; an index of -1 skips the
			// loop and gives line 1, column 1.
			for( int i = Math.Min(index, source.Length); i > 0; i-- ) {
				// Example: source "a\nbc", index 3 gives line 2, column 2.
				if (source[i - 1] == '\n') {
					++line;
					needToIncrementLine = true;
				}

				// Columns are counted only until the first newline seen going backwards, which is
				// the start of the current line.
				if( !needToIncrementLine ) {
					++col;
				}
			}
		}
	}	// JsonDeserializationException
}
