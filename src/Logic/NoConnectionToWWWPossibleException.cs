/*
 * Defines a distinct exception for a missing internet connection, so catch blocks can single it
 * out.
 */
using System;

namespace Stoercode.Logic
{
	/// <summary>
	/// If we do not have an internet connection.
	/// </summary>
	public class NoConnectionToWWWPossibleException : Exception
	{
		public NoConnectionToWWWPossibleException()
		{
		}

		public NoConnectionToWWWPossibleException(string message) : base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying failure as InnerException.
		/// </summary>
		public NoConnectionToWWWPossibleException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
