/*
 * Reads a single stored setting from the local SQLite database, looking it up by the key from
 * IAppConstants. If no entry with that key exists yet, it writes the constant's default value
 * first. The result is true only when the stored text parses as the number 1.
 */
using Android.Content;
using Microsoft.Maui.Controls.Shapes;
using SQLite;
using Stoercode.API;
using Stoercode.Persistence;

namespace Stoercode.Logic.HelperClasses
{
    public class DataInfo : IDataInfo
    {
        private readonly IFileHelper _fileHelper = ServiceHelper.GetService<IFileHelper>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

        public bool GetKomprimierungsStatus()
        {
            // The using declaration disposes the connection when the method returns. The flags
            // create the file if it is absent and serialize access across threads. Opening the
            // connection sits outside the try, so a failure to open is not caught below.
            using var database = new SQLiteConnection(_fileHelper.GetLocalFilePath(_appConstants.Get_LOCAL_FILEPATH_TO_STOERCODE_DB()), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, true);

            try
            {
                var key = _appConstants.Get_DATABASE_UPDATE_KOMPRIMIERUNG();
                var entry = database.Table<ConfigDataElement>().FirstOrDefault(e => e.ConfigKeyName == key);

                // The first call seeds the table with the default, so later reads find a row
                // instead of falling back each time.
                if (entry == null)
                {
                    entry = new ConfigDataElement
                    {
                        ConfigKeyName = key,
                        ConfigValue = _appConstants.Get_DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG().ToString()
                    };
                    database.Insert(entry);
                }

                // For example, "1" gives true, while "0", "" or "abc" give false; a default of 1
                // stored through ToString also gives true.
                return long.TryParse(entry.ConfigValue, out var val) && val == 1L;
            }
            catch (Exception ex)
            {
                // Query or insert failures are logged and reported as false, the same answer as a
                // stored 0.
                DebugLogger.LogException(ex, "GetKomprimierungsStatus");
                return false;
            }
        }


        public void SetKomprimierungsStatus(bool value)
        {
        }
    }
}
