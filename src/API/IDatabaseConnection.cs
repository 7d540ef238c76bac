#region Using Directives


using SQLite;

using Stoercode.Persistence;
#endregion

namespace Stoercode.API
{
    /// <summary>
    /// The connection interface of database.
    /// Communicate with database and get the connections and database objects to external classes.
    /// </summary>
    public interface IDatabaseConnection
    {
        /// <summary>
        /// Gets the remote table.
        /// </summary>
        /// <returns>
        /// The remote table.
        /// </returns>
        IRemoteTable GetRemoteTable();

        /// <summary>
        /// Gets the authentification table.
        /// </summary>
        /// <returns>
        /// The authentification table.
        /// </returns>
        IAuthenficationServer GetAuthentificationTable();

        /// <summary>
        /// Gets the local table.
        /// </summary>
        /// <returns>
        /// The local table.
        /// </returns>
        ILocalTable GetLocalTable();
    }
}
