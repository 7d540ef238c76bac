/*
 * Saves and reads back the offline sync progress as a SyncStep in the local table, recording the
 * action and offset the sync reached.
 */
using Stoercode.API;
using Stoercode.Datatypes;

namespace Stoercode.Logic.HelperClasses
{
    public class SyncProcessHelper : ISyncProcess
    {

        /// <summary>
        /// Resolved once, when the helper is constructed, so the service must be registered before
        /// any instance is created.
        /// </summary>
        private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();

        public void SaveSyncStep(string action, string offset)
        {
            // Every step is saved under the same fixed Id "001", whatever its action or offset.
            var syncStep = new SyncStep
            {
                Id = "001",
                Action = action,
                Offset = offset
            };

            _databaseConnection.GetLocalTable().InsertSyncStepAsync(syncStep);
        }

        public SyncStep LoadSyncStep()
        {
            return _databaseConnection.GetLocalTable().GetSyncStep();
        }

    }
}
