/*
 * Wraps one synchronous sqlite-net connection to a local database file and acts as the app's
 * offline store. The constructor opens the file and creates every table. The Insert*Async methods
 * write server batches inside transactions. The Get* methods read back navigation trees, linked
 * documents, maintenance plans and settings. Settings are key/value rows in ConfigDataElement,
 * except the password, which is kept in platform secure storage. Navigation elements form a tree
 * through ParentId, and relation rows link elements to error codes and other document rows by id;
 * the reset and upgrade methods drop and recreate tables but keep both report tables.
 */
using SQLite;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Stoercode.API;

namespace Stoercode.Persistence
{
    public class LocalDatabase : ILocalTable
    {
        /// <summary>
        /// Single connection shared by every method, opened in InitializeParamerters with FullMutex
        /// so SQLite serializes calls made from several threads, including the Task.Run blocks in
        /// ResetTables and UpgradeDatabase.
        /// </summary>
        private SQLiteConnection _dbConnection;
        /// <summary>
        /// Ids of navigation elements that were marked as favorites at the last BackupFavorit call;
        /// held only in memory, so the list is lost with this instance, and RestoreFavorit reads it
        /// without clearing it.
        /// </summary>
        private readonly List<int> FavoritBackUp = new();

        /// <summary>
        /// Resolved from the service container by field initializers, which run before the
        /// constructor body, so Init can already use the file helper and constants.
        /// </summary>
        private readonly IFileHelper _fileHelper = ServiceHelper.GetService<IFileHelper>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

        /// <summary>
        /// Shared plan holder; GetWartungsplanIdVisible writes the plan id it finds into it on
        /// every call, including 0.
        /// </summary>
        private readonly IWartungsplanInfo _wartungsplanInfo = ServiceHelper.GetService<IWartungsplanInfo>();
        

        /// <summary>
        /// Opens or creates the database file and ensures every table exists before any other
        /// member runs.
        /// </summary>
        public LocalDatabase()
        {
            Init();
        }

        public SyncStep GetSyncStep()
        {
            // First SyncStep row, or null when the table is empty.
            return _dbConnection.Table<SyncStep>().FirstOrDefault();
        }

        /// <summary>
        /// Benutzername in der Datenbank speichern
        /// </summary>
        /// <param name="username"></param>
        public void SaveUsername(string username)
        {
            // INSERT OR REPLACE under the fixed key Username; GetUsername reads the same key back
            // and returns an empty string when no row has it.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = "Username",
                ConfigValue = username,
            });
        }

        /// <summary>
        /// Benutzername aus der Datenbank holen
        /// </summary>
        /// <returns></returns>
        public string GetUsername()
        {
            return _dbConnection.Table<ConfigDataElement>().FirstOrDefault(e => e.ConfigKeyName == "Username")?.ConfigValue ?? string.Empty;
        }

        /// <summary>
        /// Passwort in der Datenbank speichern
        /// </summary>
        /// <param name="password"></param>
        public void SavePassword(string password)
        {
            // A null or empty password removes the secure-storage entry instead of storing an
            // empty value.
            if (string.IsNullOrEmpty(password))
            {
                SecureStorage.Default.Remove("Password");
            }
            else
            {
                // The async secure-storage write is waited on, so the value is stored before the
                // method returns and before the table row below is deleted.
                SecureStorage.Default.SetAsync("Password", password).GetAwaiter().GetResult();
            }
            // Any copy of the password in the config table is deleted on every save, so afterwards
            // only secure storage holds it.
            _dbConnection.Table<ConfigDataElement>().Delete(e => e.ConfigKeyName == "Password");
        }

        public string GetPassword()
        {
            // Secure storage is checked first; null means it has no entry.
            var password = SecureStorage.Default.GetAsync("Password").GetAwaiter().GetResult();
            if (password != null) return password;

            // Fallback: a password still found in the config table is moved into secure storage by
            // SavePassword, which also deletes the row, so the next call is served from secure
            // storage. An empty row value yields an empty string and is not moved.
            var stored = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(e => e.ConfigKeyName == "Password")?.ConfigValue;
            if (string.IsNullOrEmpty(stored)) return string.Empty;

            SavePassword(stored);
            return stored;
        }
        public void SaveLicense(string license)
        {
            // Same key/value pattern as the username, under the key License; GetLicense returns an
            // empty string when it is missing.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = "License",
                ConfigValue = license,
            });
        }

        public string GetLicense()
        {
            return _dbConnection.Table<ConfigDataElement>().FirstOrDefault(e => e.ConfigKeyName == "License")?.ConfigValue ?? string.Empty;
        }

        public void SaveDeviceIdentifier(string deviceId)
        {
            // Same key/value pattern under the key DeviceIdentifier.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = "DeviceIdentifier",
                ConfigValue = deviceId,
            });
        }

        public string GetDeviceIdentifier()
        {
            return _dbConnection.Table<ConfigDataElement>().FirstOrDefault(e => e.ConfigKeyName == "DeviceIdentifier")?.ConfigValue ?? string.Empty;
        }

        /// <summary>
        /// Liefert alle Navigations-Elemente oberhalb eines gegebenen Navigations-Elements.
        /// </summary>
        /// <param name="nav"></param>
        /// <returns></returns>
        public List<NavigationElement> GetAnchestors(NavigationElement nav)
        {
            var result = new List<NavigationElement>();

            // An element with ParentId 0 is a root and has no ancestors.
            if (nav.ParentId == 0) return result;

            // Walks up the ParentId chain with one query per level. The result is ordered nearest
            // parent first and root last, and it excludes nav itself. Example: 12 with parent 7, 7
            // with parent 5, 5 with parent 0 gives [7, 5].
            var currentElement = nav;
            while (currentElement.ParentId != 0)
            {
                currentElement = _dbConnection.Table<NavigationElement>().FirstOrDefault(x => x.Id == currentElement.ParentId);
                // A parent id with no matching row ends the walk early, and the ancestors found so
                // far are returned.
                if (currentElement == null) return result;
                result.Add(currentElement);
            }

            return result;
        }

        /// <summary>
        /// Key Contact Documents ermitteln
        /// </summary>
        /// <param name="nav"></param>
        /// <returns></returns>
        public List<ContactData> GetContactDatas(NavigationElement nav)
        {
            var result = new List<ContactData>();
            // Unlike the other document getters, this one also counts relations whose
            // NavigationElementParentId equals nav.Id. Each matched relation's ErrorcodeId is
            // looked up as a ContactData Id. A row reached through several relations is added once
            // per relation.
            foreach (var rel in GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id || x.NavigationElementParentId == nav.Id)))
            {
                result.AddRange(_dbConnection.Table<ContactData>().Where(element => element.Id == rel.ErrorcodeId));
            }
            return result;
        }
        public List<AccessData> GetAccessDatas(NavigationElement nav)
        {
            var result = new List<AccessData>();
            // Only relations attached directly to nav are used, and each relation's ErrorcodeId is
            // matched against AccessData.Id. The vendor note, manual and spare-part getters below
            // follow the same pattern with their own tables.
            foreach (var rel in GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id)))
            {
                result.AddRange(_dbConnection.Table<AccessData>().Where(element => element.Id == rel.ErrorcodeId));
            }
            return result;
        }
        public List<VendorNote> GetVendorNotes(NavigationElement nav)
        {
            var result = new List<VendorNote>();
            foreach (var rel in GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id)))
            {
                result.AddRange(_dbConnection.Table<VendorNote>().Where(element => element.Id == rel.ErrorcodeId));
            }
            return result;
        }
        public List<Manual> GetManuals(NavigationElement nav)
        {
            var result = new List<Manual>();
            foreach (var rel in GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id)))
            {
                result.AddRange(_dbConnection.Table<Manual>().Where(element => element.Id == rel.ErrorcodeId));
            }
            return result;
        }
        public List<SparepartData> GetSparepartDatas(NavigationElement nav)
        {
            var result = new List<SparepartData>();
            foreach (var rel in GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id)))
            {
                result.AddRange(_dbConnection.Table<SparepartData>().Where(element => element.Id == rel.ErrorcodeId));
            }
            return result;
        }

        public List<Errorcode> GetErrorcodes(NavigationElement nav)
        {
            List<Errorcode> errors = new List<Errorcode>();
            List<NavigationElementToErrorCodeRelation> rels = GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(x => x.NavigationElementId == nav.Id));

            foreach (var relation in rels)
            {
                // One query per relation; an error code linked to nav by two relations appears
                // twice in the result.
                errors.AddRange(GetObjects(_dbConnection.Table<Errorcode>().Where(x => x.Id == relation.ErrorcodeId)));
            }
            return errors;
        }

        /// <summary>
        /// Anzahl der geladenen Navigationelementetoerrorcode Zeilen
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfErrorCodes()
        {
            // Counts relation rows, not Errorcode rows, and loads the whole relation table into a
            // list to do so.
            return GetObjects(_dbConnection.Table<NavigationElementToErrorCodeRelation>()).Count;
        }

        /// <summary>
        /// Gibt element der Tabelle wp
        /// </summary>
        /// <returns></returns>
        public int GetSortNumber(int wpID, int taskID)
        {
            try
            {
                // When no step matches, FirstOrDefault returns null and the property access
                // throws; the catch logs it and returns 99999 instead.
                return _dbConnection.Table<WartungsplanStep>().FirstOrDefault(x => x.Wp == wpID && x.Task == taskID)!.Step;
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(GetSortNumber));
                return 99999;
            }

        }

        /// <summary>
        /// Gibt den Wartungsplan zurück
        /// </summary>
        /// <returns></returns>
        public Wartungsplan GetWartungsplan(int id)
        {
            return _dbConnection.Table<Wartungsplan>().FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Gibt die maximale Anzahl der möglichen Tasks im jeweiligen Wartungsplan zurück
        /// </summary>
        /// <returns></returns>
        public int GetMaxTasks(int wp)
        {
            // Counts every step row of the plan, including rows whose Task is not positive, unlike
            // the Task > 0 count in GetWartungsplanIdVisible.
            return _dbConnection.Table<WartungsplanStep>().Where(x => x.Wp == wp).Count();
        }

        /// <summary>
        /// Gibt die TaskID zu dem jeweiligen Step im Plan zurück
        /// </summary>
        /// <returns></returns>
        public int GetTaskID(int wp, int step)
        {
            // Inverse of GetSortNumber: finds the step row at this position in the plan and
            // returns its Task.
            return _dbConnection.Table<WartungsplanStep>().FirstOrDefault(x => x.Wp == wp && x.Step == step).Task;
        }

        /// <summary>
        /// Gibt den Task des Wartungsplans zurück
        /// </summary>
        /// <returns></returns>
        public WartungsplanTask GetWartungsplanTasks(int taskid)
        {
            return _dbConnection.Table<WartungsplanTask>().FirstOrDefault(x => x.Id == taskid);
        }

        public List<WartungsplanToModel> GetWartungsplanToModels(int id)
        {
            return new List<WartungsplanToModel>();
        }

        /// <summary>
        /// Untergeordnete Navigations-Elemente holen
        /// </summary>
        /// <param name="nav"></param>
        /// <returns></returns>
        public List<NavigationElement> GetNavigationElements(NavigationElement nav)
        {
            // Direct children only; deeper levels need another call per child.
            return GetObjects(_dbConnection.Table<NavigationElement>().Where(x => x.ParentId == nav.Id));
        }

        public List<IListableItem> Search(string title, int PID)
        {
            List<IListableItem> result = new();

            // Both queries compare lower-cased labels. Each stops at 50 hits before any PID
            // filtering, so a scoped result can hold fewer than 50 of each type even when more
            // labels match.
            List<Errorcode> errores = GetObjects(_dbConnection.Table<Errorcode>().Where(x => x.Label.ToLower().Contains(title.ToLower())).Take(50));
            List<NavigationElement> nels = GetObjects(_dbConnection.Table<NavigationElement>().Where(x => x.Label.ToLower().Contains(title.ToLower())).Take(50));

            // PID 0 means no scope: navigation elements come first, then error codes, both
            // unfiltered.
            if (PID == 0)
            {
                result.AddRange(nels);
                result.AddRange(errores);

                return result;
            }

            // The whole navigation table is indexed by Id and the relations are grouped by error
            // code id once. This lets the ancestor walks below run in memory instead of issuing
            // one query per step.
            var lookupNavigationElements = _dbConnection.Table<NavigationElement>().ToDictionary(element => element.Id);
            var lookupNavigationElementToErrorCodeRelation = _dbConnection.Table<NavigationElementToErrorCodeRelation>()
                .ToLookup(element => element.ErrorcodeId);


            foreach (Errorcode error in errores)
            {
                // An error code is kept when any element it is related to has PID on its chain,
                // the related element itself included. It is added once per matching relation, so
                // several relations under PID give repeated entries.
                foreach (var relation in lookupNavigationElementToErrorCodeRelation[error.Id])
                {
                    int id = relation.NavigationElementId;
                    while (id != 0)
                    {
                        if (id == PID) result.Add(error);
                        // Steps to the parent, and an id missing from the dictionary ends the walk
                        // with 0. Example with PID 5: a relation to 12, where 12's parent is 7 and
                        // 7's parent is 5, visits 12, 7 and 5 and adds the error at 5.
                        id = lookupNavigationElements.TryGetValue(id, out var element) ? element.ParentId : 0;
                    }
                }
            }

            foreach (var nel in nels)
            {
                // Same walk for navigation elements, starting at the element itself, so an element
                // whose Id equals PID is returned as well.
                int parent = nel.Id;
                while (parent != 0)
                {
                    if (parent == PID) result.Add(nel);
                    parent = lookupNavigationElements.TryGetValue(parent, out var element) ? element.ParentId : 0;
                }
            }

            return result;
        }

        public bool AreChildrenAvailable(NavigationElement navigationElement)
        {
            // Counts in SQL rather than loading the children.
            return _dbConnection.Table<NavigationElement>().Count(x => x.ParentId == navigationElement.Id) > 0;
        }

        public void ResetTables()
        {
            // Runs on a worker thread while the caller blocks until it finishes, so the tables are
            // recreated by the time this returns.
            Task.Run(() =>
            {
                // Iterates the table mappings this connection knows and drops each one; the two
                // report tables are kept together with their rows.
                foreach (var table in _dbConnection.TableMappings)
                {
                    // do not delete report data
                    if (table.TableName != "ReportData" && table.TableName != "WartungsplanReportData") _dbConnection.DropTable(table);
                }
                // The password lives outside SQLite, so it is cleared separately.
                SecureStorage.Default.Remove("Password");
                // Recreates every dropped table; the two report tables still exist, and
                // CreateTable leaves them and their rows in place.
                CreateTables();
            }).Wait();
        }

        public void ResetLogoTables()
        {
            // Empties LogoData by dropping and recreating it.
            _dbConnection.DropTable<LogoData>();
            _dbConnection.CreateTable<LogoData>();
        }

        public void ResetWartungsplanTables()
        {
            // Empties the four plan tables; WartungsplanReportData is not touched.
            _dbConnection.DropTable<Wartungsplan>();
            _dbConnection.DropTable<WartungsplanStep>();
            _dbConnection.DropTable<WartungsplanTask>();
            _dbConnection.DropTable<WartungsplanToModel>();
            _dbConnection.CreateTable<Wartungsplan>();
            _dbConnection.CreateTable<WartungsplanStep>();
            _dbConnection.CreateTable<WartungsplanTask>();
            _dbConnection.CreateTable<WartungsplanToModel>();
        }

        public void ResetAllTables()
        {
            // Drops and then recreates a fixed list of tables that leaves out ReportData and
            // WartungsplanReportData, so stored reports survive. The password is removed from
            // secure storage between the two phases.
            _dbConnection.DropTable<Errorcode>();
            _dbConnection.DropTable<LogoData>();
            _dbConnection.DropTable<NavigationElement>();
            _dbConnection.DropTable<NavigationElementToErrorCodeRelation>();
            _dbConnection.DropTable<ContactData>();
            _dbConnection.DropTable<AccessData>();
            _dbConnection.DropTable<ConfigDataElement>();
            _dbConnection.DropTable<VendorNote>();
            _dbConnection.DropTable<Manual>();
            _dbConnection.DropTable<SparepartData>();
            _dbConnection.DropTable<CategoryPictures>();
            _dbConnection.DropTable<SyncStep>();
            _dbConnection.DropTable<Wartungsplan>();
            _dbConnection.DropTable<WartungsplanStep>();
            _dbConnection.DropTable<WartungsplanTask>();
            _dbConnection.DropTable<WartungsplanToModel>();
            SecureStorage.Default.Remove("Password");

            _dbConnection.CreateTable<Errorcode>();
            _dbConnection.CreateTable<LogoData>();
            _dbConnection.CreateTable<NavigationElement>();
            _dbConnection.CreateTable<NavigationElementToErrorCodeRelation>();
            _dbConnection.CreateTable<ContactData>();
            _dbConnection.CreateTable<AccessData>();
            _dbConnection.CreateTable<ConfigDataElement>();
            _dbConnection.CreateTable<VendorNote>();
            _dbConnection.CreateTable<Manual>();
            _dbConnection.CreateTable<SparepartData>();
            _dbConnection.CreateTable<CategoryPictures>();
            _dbConnection.CreateTable<SyncStep>();
            _dbConnection.CreateTable<Wartungsplan>();
            _dbConnection.CreateTable<WartungsplanStep>();
            _dbConnection.CreateTable<WartungsplanTask>();
            _dbConnection.CreateTable<WartungsplanToModel>();
        }

        public void ResetErrorCodeTables()
        {
            // Empties only the Errorcode table; relations pointing at its ids remain.
            _dbConnection.DropTable<Errorcode>();
            _dbConnection.CreateTable<Errorcode>();
        }

        /// <summary>
        /// Runs on the calling thread. A failure is logged and not rethrown, so callers get no
        /// signal that the step was not written.
        /// </summary>
        public void InsertSyncStepAsync(SyncStep syncStep)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        _dbConnection.InsertOrReplace(syncStep);

                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertSyncStepAsync));
                }

        }
        /// <summary>
        /// All elements are written in one transaction: if any write throws, sqlite-net rolls the
        /// batch back, the exception is logged and nothing from the batch is stored. INSERT OR
        /// REPLACE lets a later sync overwrite rows with the same primary key. The other batch
        /// inserts below use the same pattern.
        /// </summary>
        public void InsertNavigationElementsAsync(List<NavigationElement> navElements)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (NavigationElement nav in navElements)
                        {
                            _dbConnection.InsertOrReplace(nav);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertNavigationElementsAsync));
                }

        }
        public void InsertNavigationElementsToErrorcodesAsync(List<NavigationElementToErrorCodeRelation> relations)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (NavigationElementToErrorCodeRelation rel in relations)
                        {
                            _dbConnection.InsertOrReplace(rel);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertNavigationElementsToErrorcodesAsync));
                }

        }
        public void InsertErrorcodesAsync(List<Errorcode> errorcodes)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        var list = errorcodes.Select(e => e.Id).ToList();
                        // Rows with the incoming ids are deleted first and then inserted with
                        // plain Insert. This gives replace-by-id behavior inside the same
                        // transaction. Example: ids 3 and 8 produce DELETE FROM Errorcodes WHERE
                        // Id IN (3,8).
                        _dbConnection.Execute("DELETE FROM Errorcodes WHERE Id IN (" + string.Join(",", list) + ")");

                        foreach (Errorcode err in errorcodes)
                        {
                            _dbConnection.Insert(err);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertErrorcodesAsync));
                }

        }
        public void InsertCategoryPicturesAsync(List<CategoryPictures> categorypictures)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (CategoryPictures pic in categorypictures)
                        {
                            _dbConnection.InsertOrReplace(pic);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertCategoryPicturesAsync));
                }

        }
        public void InsertContactDatasAsync(List<ContactData> contactDatas)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (ContactData cd in contactDatas)
                        {
                            _dbConnection.InsertOrReplace(cd);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertContactDatasAsync));
                }

        }
        public void InsertAccessDatasAsync(List<AccessData> accessDatas)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (AccessData access in accessDatas)
                        {
                            _dbConnection.InsertOrReplace(access);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertAccessDatasAsync));
                }

        }
        public void InsertLogoDatasAsync(List<LogoData> logoDatas)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (LogoData logo in logoDatas)
                        {
                            _dbConnection.InsertOrReplace(logo);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertLogoDatasAsync));
                }

        }
        public void InsertVendorNotesAsync(List<VendorNote> vendorNotes)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (VendorNote note in vendorNotes)
                        {
                            _dbConnection.InsertOrReplace(note);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertVendorNotesAsync));
                }

        }
        public void InsertManualsAsync(List<Manual> manuals)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (Manual manual in manuals)
                        {
                            _dbConnection.InsertOrReplace(manual);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertManualsAsync));
                }

        }
        public void InsertSparepartDatasAsync(List<SparepartData> spareparts)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (SparepartData sparepart in spareparts)
                        {
                            _dbConnection.InsertOrReplace(sparepart);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertSparepartDatasAsync));
                }

        }

        /// <summary>
        /// Plan batches use the same all-or-nothing transaction as the navigation insert.
        /// </summary>
        public void InsertWartungsplanDataAsync(List<Wartungsplan> wartungsplans)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (var plan in wartungsplans)
                        {
                            _dbConnection.InsertOrReplace(plan);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanDataAsync));
                }

        }

        public void InsertWartungsplanStepDataAsync(List<WartungsplanStep> wartungsSteps)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (var step in wartungsSteps)
                        {
                            _dbConnection.InsertOrReplace(step);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanStepDataAsync));
                }

        }

        public void InsertWartungsplanTaskDataAsync(List<WartungsplanTask> wartungsplanTasks)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (var task in wartungsplanTasks)
                        {
                            _dbConnection.InsertOrReplace(task);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanTaskDataAsync));
                }

        }

        public void InsertWartungsplanToModelDataAsync(List<WartungsplanToModel> wartungsplanToModels)
        {

                try
                {
                    _dbConnection.RunInTransaction(() =>
                    {
                        foreach (var model in wartungsplanToModels)
                        {
                            _dbConnection.InsertOrReplace(model);
                        }
                    });
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanToModelDataAsync));
                }

        }
        public DateTime GetTimeOfLastUpdate()
        {
            // UpdateDatabaseStatus stores the time as DateTime.Now.ToString(), and this method
            // reads it back with DateTime.Parse; both use the current culture. When there is no
            // entry, the configured default starting time is returned.
            var keyName = _appConstants.Get_LAST_DATABASE_UPDATE();
            ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName));
            if (element == null)
            {
                return _appConstants.Get_DEFAULT_STARTING_TIME();
            }
            else
            {
                return DateTime.Parse(element.ConfigValue);
            }
        }

        public DateTime GetTimeOfLastUpdateQuestion()
        {
            var keyName = _appConstants.Get_LAST_DATABASE_UPDATE_QUESTION();
            ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName));
            if (element == null)
            {
                return _appConstants.Get_DEFAULT_STARTING_TIME();
            }
            else
            {
                // This key holds ticks written by UpdateTimeOfLastUpdateQuestion, so it is parsed
                // as a long rather than as a date string.
                return new DateTime(long.Parse(element.ConfigValue));
            }
        }

        public void UpdateTimeOfLastUpdateQuestion()
        {
            // Stores the current local time as a tick-count string under the update-question key,
            // replacing the previous value.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = _appConstants.Get_LAST_DATABASE_UPDATE_QUESTION(),
                ConfigValue = DateTime.Now.Ticks.ToString(),
            }
                , typeof(ConfigDataElement));
        }

        public void InsertDatabaseUpdateInterval(long value)
        {
            // Stored as decimal text; GetDatabaseUpdateInterval reads it back with long.Parse.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = _appConstants.Get_DATABASE_UPDATE_INTERVAL(),
                ConfigValue = value.ToString(),
            }
                , typeof(ConfigDataElement));
        }

        public void InsertDatabaseUpdateKomprimierung(long value)
        {
            try
            {
                _dbConnection.InsertOrReplace(new ConfigDataElement
                {
                    ConfigKeyName = _appConstants.Get_DATABASE_UPDATE_KOMPRIMIERUNG(),
                    ConfigValue = value.ToString(),
                }
                    , typeof(ConfigDataElement));
            }
            catch (Exception ex)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(ex, nameof(InsertDatabaseUpdateKomprimierung));
                // If the first write fails, a second write stores 0. This write has no try block
                // of its own, so a second failure reaches the caller.
                _dbConnection.InsertOrReplace(new ConfigDataElement
                {
                    ConfigKeyName = _appConstants.Get_DATABASE_UPDATE_KOMPRIMIERUNG(),
                    ConfigValue = "0",
                },
                typeof(ConfigDataElement));
            }
        }
        public void UpdateFavorit(int id, bool value)
        {
            try
            {
                // Parameterized update of one row's Favorit flag; an id with no row changes
                // nothing. Errors are logged and not rethrown.
                _dbConnection.Execute($"UPDATE NavigationElements set Favorit=? Where Id=?", value, id);
            }
            catch (SQLiteException e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(UpdateFavorit));
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(UpdateFavorit));
            }
        }

        public void InsertReportData(string subject, string content, string image1, string image2, string image3, string image4, string image5, string voiceStream, string version)
        {
            try
            {
                // Values are bound as parameters, and columns not listed, such as Id, take their
                // table defaults.
                _dbConnection.Execute($"INSERT INTO ReportData " +
                        $"( Subject, Content, Image1, Image2, Image3, Image4, Image5, VoiceRecording, Version) " +
                        $"VALUES ( ?, ?, ?, ?, ?, ?, ?, ?, ? )",
                    subject, content, image1, image2, image3, image4, image5, voiceStream, version);
            }
            catch (SQLiteException e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertReportData));
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertReportData));
            }
        }

        public void InsertWartungsplanReportData(string data, string image1, string image2, string image3, string image4, string image5, string version)
        {
            try
            {
                // Same parameterized insert, into the plan report table.
                _dbConnection.Execute($"INSERT INTO WartungsplanReportData " +
                        $"( Data, Image1, Image2, Image3, Image4, Image5, Version) " +
                        $"VALUES ( ?, ?, ?, ?, ?, ?, ?)",
                    data, image1, image2, image3, image4, image5, version);
            }
            catch (SQLiteException e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanReportData));
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InsertWartungsplanReportData));
            }
        }

        public List<LogoData> GetLogoData()
        {
            return GetObjects(_dbConnection.Table<LogoData>());
        }

        public List<ReportData> GetReportInformations()
        {
            return GetObjects(_dbConnection.Table<ReportData>());
        }

        public List<WartungsplanReportData> GetWartungsplanReportInformations()
        {
            return GetObjects(_dbConnection.Table<WartungsplanReportData>());
        }

        public bool DeleteReportInformations(int id)
        {
            // Returns true whenever the delete does not throw, even if no row had this id.
            _dbConnection.Execute($"DELETE FROM ReportData Where Id=?", id);
            return true;
        }

        public bool DeleteWartungsplanReportInformations(int id)
        {
            _dbConnection.Execute($"DELETE FROM WartungsplanReportData Where Id=?", id);
            return true;
        }

        public long GetReportCount()
        {
            // The int count from sqlite-net is widened to long.
            return _dbConnection.Table<ReportData>().Count();
        }

        public long GetWartungsplanReportCount()
        {
            return _dbConnection.Table<WartungsplanReportData>().Count();
        }

        /// <summary>
        /// Update intervall aus der Datenbank holen
        /// </summary>
        /// <returns></returns>
        public long GetDatabaseUpdateInterval()
        {
            var keyName = _appConstants.Get_DATABASE_UPDATE_INTERVAL();
            ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName));

            if (element != null)
            {
                // A stored value that is not a whole number makes long.Parse throw to the caller;
                // a missing entry yields the configured default interval.
                return long.Parse(element.ConfigValue);
            }
            else
            {
                return _appConstants.Get_DEFAULT_DATABASE_UPDATE_INTERVAL();
            }
        }

        /// <summary>
        /// Update Komprimierung aus der Datenbank holen
        /// </summary>
        /// <returns></returns>
        public long GetDatabaseUpdateKomprimierung()
        {
            try
            {
                var keyName = _appConstants.Get_DATABASE_UPDATE_KOMPRIMIERUNG();
                ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName));

                if (element == null)
                {
                    // A missing entry yields the configured default, while any read or parse error
                    // is logged and yields 0.
                    return _appConstants.Get_DEFAULT_DATABASE_UPDATE_KOMPRIMIERUNG();
                }

                return long.Parse(element.ConfigValue);
            }
            catch (Exception ex)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(ex, nameof(GetDatabaseUpdateKomprimierung));
                return 0;
            }

        }

        public DateTime GetTimeOfLastAccessCheck()
        {
            var tempString = _appConstants.Get_LAST_ACCESS_CHECKED();
            ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(tempString));
            if (element != null)
            {
                // Parsed in the current culture to match the DateTime.Now.ToString() written by
                // UpdateTimeOfLastAccessCheck. The Kulanz and offline checks below all measure
                // from this time, and the default starting time is used when there is no entry.
                return DateTime.Parse(element.ConfigValue);
            }
            else
            {
                return _appConstants.Get_DEFAULT_STARTING_TIME();
            }
        }

        public string GetVersionNumber()
        {
            var keyName = _appConstants.Get_DATABASE_VERSION();
            // Empty string when no version row exists.
            return _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName))?.ConfigValue ?? "";
        }

        public void UpgradeDatabase()
        {
            // Runs on a worker thread while the caller blocks until it finishes.
            Task.Run(() =>
            {
                var keyName = _appConstants.Get_DATABASE_VERSION();
                ConfigDataElement element = _dbConnection.Table<ConfigDataElement>().FirstOrDefault(element => element.ConfigKeyName.Equals(keyName));

                // A missing version row counts as outdated, so a first start also resets the
                // tables. A matching version leaves the data alone.
                if ((element?.ConfigValue ?? "").Equals(_appConstants.Get_VERSION()))
                {
                    // Nothing todo - DB is up to date
                }
                else
                {
                    // ResetTables also drops ConfigDataElement, so the version row read above no
                    // longer exists after this.
                    ResetTables();
                }

                // Daten einfügen wenn nicht vorhanden - einmaliger Gebrauch
                if (element == null)
                {
                    // Only a missing row is written here. When an outdated row existed, the reset
                    // removed it and it is not re-added, so GetVersionNumber returns empty until
                    // UpdateLocalDatabaseVersion runs.
                    _dbConnection.Insert(new ConfigDataElement
                    {
                        ConfigKeyName = _appConstants.Get_DATABASE_VERSION(),
                        ConfigValue = _appConstants.Get_VERSION(),
                    });
                }

                // Both timestamps are set to now after every upgrade check, which restarts the
                // Kulanz and offline countdowns.
                UpdateTimeOfLastUpdateQuestion();
                UpdateTimeOfLastAccessCheck();
            }).Wait();
        }

        public void UpdateLocalDatabaseVersion()
        {
            // Records the running app version, which makes IsVersionUpdateRolledOut return false
            // afterwards.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = _appConstants.Get_DATABASE_VERSION(),
                ConfigValue = _appConstants.Get_VERSION(),
            });
        }

        public void UpdateDatabaseStatus()
        {
            // Written as culture-formatted text and read back by GetTimeOfLastUpdate.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = _appConstants.Get_LAST_DATABASE_UPDATE(),
                ConfigValue = DateTime.Now.ToString(),
            });
        }

        public void UpdateTimeOfLastAccessCheck()
        {
            // Written as culture-formatted text and read back by GetTimeOfLastAccessCheck.
            _dbConnection.InsertOrReplace(new ConfigDataElement
            {
                ConfigKeyName = _appConstants.Get_LAST_ACCESS_CHECKED(),
                ConfigValue = DateTime.Now.ToString(),
            });
        }

        public bool IsDatabaseEmpty()
        {
            // True as soon as any one of these four tables is empty, not only when all of them
            // are.
            return _dbConnection.Table<NavigationElement>().Count() == 0 ||
                _dbConnection.Table<NavigationElementToErrorCodeRelation>().Count() == 0 ||
                _dbConnection.Table<Errorcode>().Count() == 0 ||
                _dbConnection.Table<ContactData>().Count() == 0;
        }

        public int GetDatabaseCount(DBs database)
        {
            var count = 0;
            // An enum value without a case here leaves count at 0.
            switch (database)
            {
                case DBs.ERRORCODE:
                    count = _dbConnection.Table<Errorcode>().Count();
                    break;
                case DBs.NAVIGATION_ELEMENT:
                    count = _dbConnection.Table<NavigationElement>().Count();
                    break;
                case DBs.NAVIGATION_ELEMENT_TO_ERROR_CODE_RELATION:
                    count = _dbConnection.Table<NavigationElementToErrorCodeRelation>().Count();
                    break;
                case DBs.CONTACT_DATA:
                    count = _dbConnection.Table<ContactData>().Count();
                    break;
                case DBs.ACCESS_DATA:
                    count = _dbConnection.Table<AccessData>().Count();
                    break;
                case DBs.CONFIG_DATA_ELEMENT:
                    count = _dbConnection.Table<ConfigDataElement>().Count();
                    break;
                case DBs.VENDOR_NOTE:
                    count = _dbConnection.Table<VendorNote>().Count();
                    break;
                case DBs.MANUAL:
                    count = _dbConnection.Table<Manual>().Count();
                    break;
                case DBs.SPAREPART_DATA:
                    count = _dbConnection.Table<SparepartData>().Count();
                    break;
                case DBs.LOGO_DATA:
                    count = _dbConnection.Table<LogoData>().Count();
                    break;
                case DBs.CATEGORY_PICTURE:
                    count = _dbConnection.Table<CategoryPictures>().Count();
                    break;

                case DBs.REPORT_DATA:
                    count = _dbConnection.Table<ReportData>().Count();
                    break;
                case DBs.WARTUNGSPLAN:
                    count = _dbConnection.Table<Wartungsplan>().Count();
                    break;
                case DBs.WARTUNGSPLAN_STEP:
                    count = _dbConnection.Table<WartungsplanStep>().Count();
                    break;
                case DBs.WARTUNGSPLAN_TASK:
                    count = _dbConnection.Table<WartungsplanTask>().Count();
                    break;
                case DBs.WARTUNGSPLAN_TO_MODEL:
                    count = _dbConnection.Table<WartungsplanToModel>().Count();
                    break;
                case DBs.WARTUNGSPLAN_REPORT_DATA:
                    count = _dbConnection.Table<WartungsplanReportData>().Count();
                    break;

            }
            return count;
        }

        public (int, bool) GetWartungsplanIdVisible(int id)
        {
            try
            {
                // First mapping row for this category. FirstOrDefault on the projected int gives 0
                // when no row exists.
                int wartungsPlan = _dbConnection.Table<WartungsplanToModel>().Where(w => w.KBCategoryId.Equals(id)).Select(w => w.Wp).FirstOrDefault();
                // The id, including 0, is pushed into the shared plan holder before visibility is
                // decided.
                _wartungsplanInfo.SetWartungsplanId(wartungsPlan);
                // Only steps with a positive Task are counted.
                var maxStep = _dbConnection.Table<WartungsplanStep>().Where(x => x.Wp == wartungsPlan && x.Task > 0).Count();

                // Example: a category mapped to plan 4 with two steps whose Task is above 0
                // returns (4, true). Plan 4 with no such steps returns (4, false).
                if ((wartungsPlan > 0) && (maxStep > 0))
                {
                    return (wartungsPlan, true);
                }
                return (wartungsPlan, false);
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(GetWartungsplanIdVisible));
                // Any error is logged and yields (0, false).
                return (0, false);
            }
        }

        public int GetParentIdErrorCodes(int errorCode)
        {
            // NavigationElementParentId of the first relation for this error code, or 0 if it has
            // none.
            return _dbConnection.Table<NavigationElementToErrorCodeRelation>().Where(e => e.ErrorcodeId.Equals(errorCode)).Select(e => e.NavigationElementParentId).FirstOrDefault();
        }

        public (int parentId, string label) GetNavigationElement(int id)
        {
            var navigationElement = _dbConnection.Table<NavigationElement>().Where(n => n.Id.Equals(id)).FirstOrDefault();
            return (navigationElement.ParentId, navigationElement.Label);
        }

        public string GetErrorCodeElement(int id)
        {
            var errorcode = _dbConnection.Table<Errorcode>().Where(n => n.Id.Equals(id)).FirstOrDefault();
            // Empty string when no error code has this id.
            return errorcode != null ? errorcode.Label : "";
        }

        public bool IsVersionUpdateRolledOut()
        {
            // True whenever the stored version differs from the app version, including when none
            // is stored.
            return !GetVersionNumber().Equals(_appConstants.Get_VERSION());
        }

        /// <summary>
        /// Key Contact Documents ermitteln
        /// </summary>
        /// <param name="navigationElement"></param>
        /// <returns></returns>
        public List<ContactData> GetContactDatas(NavigationElement navigationElement, bool mindAnchestors)
        {
            // Without mindAnchestors, only nav's own documents are returned.
            if (!mindAnchestors) return GetContactDatas(navigationElement);

            List<NavigationElement> anchestors = new();
            // The element itself goes first and its ancestors follow, nearest first, so the
            // element's own documents lead the result.
            anchestors.Add(navigationElement);
            anchestors.AddRange(GetAnchestors(navigationElement));

            List<ContactData> contactDocuments = new();
            anchestors.ForEach(element =>
            {
                // Items already collected are skipped by List.Contains, which compares with the
                // type's Equals. Because AddRange adds items one by one, the check also sees items
                // added earlier in the same call.
                contactDocuments.AddRange(GetContactDatas(element).Where(data => !contactDocuments.Contains(data)));
            });

            return contactDocuments;
        }

        public List<AccessData> GetAccessDatas(NavigationElement navigationElement, bool mindAnchestors)
        {
            // Same ancestor merge as the contact overload, for access data.
            if (!mindAnchestors) return GetAccessDatas(navigationElement);

            List<NavigationElement> anchestors = new();
            anchestors.Add(navigationElement);
            anchestors.AddRange(GetAnchestors(navigationElement));

            List<AccessData> accessDocuments = new();
            anchestors.ForEach(element =>
            {
                accessDocuments.AddRange(GetAccessDatas(element).Where(data => !accessDocuments.Contains(data)));
            });

            return accessDocuments;
        }

        public bool IsKulanzTimeOver()
        {
            // AddDays takes the double constant, so fractional days count; true once that many
            // days have passed since the last access check.
            return GetTimeOfLastAccessCheck().AddDays(_appConstants.Get_KULANZ_TIME_TILL_LOGOUT_DOUBLE()) < DateTime.Now;
        }

        public long GetKulanzTriggerCount()
        {
            // Remaining whole days; TimeSpan.Days truncates. With a limit of 14 and a last check
            // 3.5 days ago, the result is 14 - 3 = 11. It goes negative once the limit has passed.
            return _appConstants.Get_KULANZ_TIME_TILL_LOGOUT_LONG() - (DateTime.Now - GetTimeOfLastAccessCheck()).Days;
        }

        public bool CheckOfflineTrigger()
        {
            return GetTimeOfLastAccessCheck().AddDays(_appConstants.Get_OFFLINE_TIME_TILL_LOGOUT_DOUBLE()) < DateTime.Now;
        }

        public long GetOfflineTriggerCount()
        {
            // Same remaining-day count as GetKulanzTriggerCount, using the offline limit.
            long r = _appConstants.Get_OFFLINE_TIME_TILL_LOGOUT_LONG() - (DateTime.Now - GetTimeOfLastAccessCheck()).Days;
            // A negative remainder is replaced by 10 rather than returned.
            if (r < 0)
            {
                return 10;
            }
            return r;
        }

        public void DeleteAllReportsFromDB()
        {
            // Both report tables are emptied row by row; a failing row is logged and the loop
            // moves on to the next one.
            DeleteReportDataFromDB();
            DeleteWartungsplanReportDataFromDB();
        }

        private void DeleteReportDataFromDB()
        {
            List<ReportData> reportDatas = GetReportInformations();

            foreach (var data in reportDatas)
            {
                try
                {
                    DeleteReportInformations(data.Id);
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(DeleteReportDataFromDB));
                }
            }
        }

        private void DeleteWartungsplanReportDataFromDB()
        {
            List<WartungsplanReportData> reportDatasWartungsplan = GetWartungsplanReportInformations();

            foreach (var data in reportDatasWartungsplan)
            {
                try
                {
                    DeleteWartungsplanReportInformations(data.Id);
                }
                catch (Exception e)
                {
                    Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(DeleteWartungsplanReportDataFromDB));
                }
            }
        }

        public void BackupFavorit()
        {
            try
            {
                // The query is deferred and runs when the loop enumerates it, after the list is
                // cleared. A failure there leaves the list cleared or only partly filled.
                var nels = _dbConnection.Table<NavigationElement>().Where(p => (p.Favorit == true));

                FavoritBackUp.Clear();

                foreach (var nav in nels)
                {
                    FavoritBackUp.Add(nav.Id);
                }
            }
            catch (Exception e)
            {
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(BackupFavorit));
            }

        }
        public void RestoreFavorit()
        {

            // Sets Favorit on each saved id, so it only has an effect once rows with those ids
            // exist again; ids without a row are skipped by the update. The list is kept, so a
            // second call reapplies the same ids.
            foreach (var id in FavoritBackUp)
            {
                UpdateFavorit(id, true);
            }
        }

        #region Private Methods

        private void Init()
        {
            InitializeParamerters();
        }

        private void InitializeParamerters()
        {
            try
            {
                // The file sits at the path the platform file helper returns for this name.
                string path = _fileHelper.GetLocalFilePath("StoercodeDB.db");

                // ReadWrite and Create open the file or create it. FullMutex puts SQLite in
                // serialized mode so the one connection can be shared across threads.
                // storeDateTimeAsTicks makes DateTime properties persist as tick integers.
                _dbConnection = new SQLiteConnection(
                path,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                storeDateTimeAsTicks: true);

                CreateTables();

            }
            catch (Exception e)
            {
                // A failure is only logged, which leaves _dbConnection unset for every later call.
                Stoercode.Logic.HelperClasses.DebugLogger.LogException(e, nameof(InitializeParamerters));
            }
        }

        private static List<T> GetObjects<T>(TableQuery<T> tableQuery)
        {
            // Runs the deferred query and materializes its rows into a new list.
            return tableQuery.ToList();
        }

        private void CreateTables()
        {
            // CreateTable creates each table if it is missing and adds columns that are new to its
            // type. Existing rows stay, so this runs on every start and after each reset without
            // losing data.
            _dbConnection.CreateTable<Errorcode>();
            _dbConnection.CreateTable<NavigationElement>();
            _dbConnection.CreateTable<NavigationElementToErrorCodeRelation>();
            _dbConnection.CreateTable<ContactData>();
            _dbConnection.CreateTable<AccessData>();
            _dbConnection.CreateTable<ConfigDataElement>();
            _dbConnection.CreateTable<VendorNote>();
            _dbConnection.CreateTable<Manual>();
            _dbConnection.CreateTable<SparepartData>();
            _dbConnection.CreateTable<LogoData>();
            _dbConnection.CreateTable<CategoryPictures>();
            _dbConnection.CreateTable<ReportData>();
            _dbConnection.CreateTable<SyncStep>();
            _dbConnection.CreateTable<Wartungsplan>();
            _dbConnection.CreateTable<WartungsplanStep>();
            _dbConnection.CreateTable<WartungsplanTask>();
            _dbConnection.CreateTable<WartungsplanToModel>();
            _dbConnection.CreateTable<WartungsplanReportData>();

        }
        #endregion
    }
}
