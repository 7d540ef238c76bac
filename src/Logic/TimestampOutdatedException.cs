/*
 * A plain exception subclass that adds no fields or behaviour beyond the base Exception.
 */
using System;

namespace Stoercode.Logic
{
    public class TimestampOutdatedException : Exception
    {
        public TimestampOutdatedException() { }
        public TimestampOutdatedException(string message) : base(message) { }
        /// <summary>
        /// The inner exception is kept as InnerException, so the underlying cause stays available
        /// to handlers.
        /// </summary>
        public TimestampOutdatedException(string message, Exception inner) : base(message, inner) { }
    }
}
