using System;

namespace RalvaNex.Exceptions {

	/// <summary>
	/// This exception is thrown when the library detects circular references while
	/// traversing an object. This is the case when encoding an object that references itself directly or indirectly.
	/// </summary>
	public class CircleDetectionException : Exception {
		
		/// <summary>
		/// Message and inner exception are left to the base Exception defaults.
		/// </summary>
		public CircleDetectionException() {
		}

		public CircleDetectionException( string message ) : base( message ) {
		}

		public CircleDetectionException( string message, Exception inner ) : base( message, inner ) {
		}
	}	// CircleDetectionException
}
