using Stoercode.Datatypes;

namespace Stoercode.API
{
    /// <summary>
    /// Alphanumeric comparator for error codes.
    /// </summary>
    public interface IAlphanumComparatorFast
    {
        /// <summary>
        /// Compare X with Y
        /// </summary>
        public int Compare(Errorcode x, Errorcode y);
    }
}
