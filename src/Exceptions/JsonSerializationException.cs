using System;
using System.Runtime.Serialization;

using System.Security.Permissions;

namespace RalvaNex.Exceptions {
	/// <summary>
	/// This exception is throw whenever a <see cref="Json"/> instance encouters an error during JSON serialization.
	/// </summary>
	public class JsonSerializationException : InvalidOperationException {
		
		public JsonSerializationException() {
		}

		public JsonSerializationException( string message ) : base( message ) {
		}

		public JsonSerializationException( string message, Exception innerException ) : base( message, innerException ) {
		}

		/// <summary>
		/// Needed so the type can be rebuilt when deserialized.
		/// </summary>
		public JsonSerializationException( SerializationInfo info, StreamingContext context ) : base( info, context ) {
		}
	}	// JsonSerializationException
}
