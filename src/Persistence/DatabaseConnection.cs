/*
 * Gives access to the local table, the remote table and the authentication server. Each is
 * resolved once from the service helper when an instance is built, and its getter then returns
 * that same reference.
 */
using Microsoft.Maui.Storage;
using SQLite;
using Stoercode.API;

namespace Stoercode.Persistence
{
    public class DatabaseConnection : IDatabaseConnection
    {
        /// <summary>
        /// Field initializers run during construction, so these services must be registered before
        /// any instance is created.
        /// </summary>
        private readonly ILocalTable _localTable = Logic.HelperClasses.ServiceHelper.GetService<ILocalTable>();
        private readonly IRemoteTable _remoteTable = Logic.HelperClasses.ServiceHelper.GetService<IRemoteTable>();
        private readonly IAuthenficationServer _authenficationServer = Logic.HelperClasses.ServiceHelper.GetService<IAuthenficationServer>();

        public IRemoteTable GetRemoteTable()
        {
            return _remoteTable;
        }
        public IAuthenficationServer GetAuthentificationTable()
        {
            return _authenficationServer;
        }
        public ILocalTable GetLocalTable()
        {
            return _localTable;
        }
    }
}
