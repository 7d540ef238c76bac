/*
 * Gives absent or invalid credentials their own exception type, catchable apart from network
 * failures.
 */
using System;

namespace Stoercode.Logic
{
	/// <summary>
	/// Is thrown when no valid credentials are set.
	/// </summary>
	public class NoValidCredentialsException : Exception
	{
		public NoValidCredentialsException()
		{
		}

		public NoValidCredentialsException(string message) : base(message)
		{
		}
		/// <summary>
		/// Wraps the causing exception as InnerException.
		/// </summary>
		public NoValidCredentialsException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
