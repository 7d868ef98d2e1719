using System;

namespace RalvaNex.Exceptions {

	/// <summary>
	/// This exception is thrown when a parser encounters an unresolvable symbol.
	/// </summary>
	public class SymbolNotFoundException : Exception {

		/// <summary>
		/// Thrown by parsers for symbols that cannot be resolved.
		/// </summary>
		public SymbolNotFoundException() {
		}

		public SymbolNotFoundException( string message ) : base( message ) {
		}

		public SymbolNotFoundException( string message, Exception inner ) : base( message, inner ) {
		}
	}	// SymbolNotFoundException
}
