/*
 * Gives an unanswered server its own exception type, distinct from a missing connection.
 */
using System;

namespace Stoercode.Logic
{
	/// <summary>
	/// This exception is thrown when a server could not be contacted.
	/// </summary>
	public class NoServerResponseException : Exception
	{
		public NoServerResponseException()
		{
		}

		/// <summary>
		/// The message becomes the Message property.
		/// </summary>
		public NoServerResponseException(string message) : base(message)
		{
		}

		public NoServerResponseException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
