/*
 * Keeps the local offline database in step with the server. It decides whether to download, asks
 * the user where needed, and then runs a three-task sequence: part one, part two and a done step.
 * Each data kind has a probe that requests at most one record changed within a date window and
 * sets a shared flag. It also has a download method that fetches pages until a short page comes
 * back, inserts each page locally, reports progress over MessagingCenter and records a sync step
 * with its offset. Part one must run before part two, because part two reads the flags, start
 * point and running state that part one leaves in fields. The repair methods reset local tables
 * and reload from the default starting time without the sequencer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Networking;
using Sharpnado.Tasks;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic.HelperClasses;
using Stoercode.Persistence;
using Stoercode.Tasks;
using Stoercode.Tasks.TaskBuilder;
using Application = Microsoft.Maui.Controls.Application;
using MainThread = Microsoft.Maui.ApplicationModel.MainThread;
using MessagingCenter = Microsoft.Maui.Controls.MessagingCenter;

namespace Stoercode.Logic
{
    /// <summary>
    /// Every service is pulled from ServiceHelper by the field initializers, which run before the
    /// constructor body, so one instance holds its own references for its whole lifetime.
    /// </summary>
    public class UpdatePageController : IUpdateController
    {
        /// <summary>
        /// Set to true when part one starts and by the background error-code load. It is cleared by
        /// UpdateDone and at the end of a full error-code load.
        /// </summary>
        private bool _isUpdateRunning;
        /// <summary>
        /// Mirrors the last value sent in a "SetProgressBarProgress" message, so a caller can read
        /// the current bar position through the getter without having received that message.
        /// </summary>
        private double _progressBarProgress;

        private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
        private readonly ISyncProcess _syncProcess = ServiceHelper.GetService<ISyncProcess>();
        private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
        private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
        private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
        private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
        private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
        private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
        private readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();

        /// <summary>
        /// Results of the probe methods, read later to decide whether a kind is downloaded. A probe
        /// that throws leaves its flag at the previous value, which is false on a new instance. The
        /// maintenance-plan flag is set in part one but used in part two.
        /// </summary>
        private bool _isWartungsTablesSomethingNew;
        private bool _isContactDataSomethingNew;
        private bool _isLogoDataSomethingNew;
        private bool _isSparepartDataSomethingNew;
        private bool _isManualsSomethingNew;
        private bool _isVendorNotesSomethingNew;
        private bool _isAccessDataSomethingNew;
        private bool _isCategoryPicturesSomethingNew;
        private bool _isErrorcodesSomethingNew;
        /// <summary>
        /// Set when a download fails, so the run is not recorded as done and the next run asks for
        /// the same window again. Cleared when part one or a full repair starts.
        /// </summary>
        private bool _isDownloadFailed;

        /// <summary>
        /// Page size for every paged download except error codes. A page that comes back with
        /// exactly this many rows makes the loop request the next offset.
        /// </summary>
        private readonly int DATA_LIMIT = 100000;
        /// <summary>
        /// Error codes are paged in smaller blocks, so their progress text updates every ten
        /// thousand rows rather than every hundred thousand.
        /// </summary>
        private readonly int DATA_LIMIT_ERROR_CODES = 10000;

        /// <summary>
        /// Lower bound of the changed-since window for incremental downloads. It is read from the
        /// last update time when part one starts, and again after a full repair or a finished part
        /// two.
        /// </summary>
        private DateTime startpoint;
        /// <summary>
        /// Start bound for the four maintenance-plan downloads and for the repair logo download.
        /// Only the repair methods assign it the default starting time; until one of them runs it
        /// keeps default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime startpointFullReload;
        /// <summary>
        /// Upper bound of every download window. It is fixed when the instance is built, so an
        /// instance kept alive past midnight still ends its windows at the midnight that followed
        /// construction.
        /// </summary>
        private readonly DateTime endpoint;

        /// <summary>
        /// Count of new error codes from the last server check made by
        /// CheckIfUpdateIsNeededAndUpdateIf; IsUpdateNeeded reads it on the main thread.
        /// </summary>
        private int numberOfEntries;

        /// <summary>
        /// Static, so every instance reads the same count. It is written on each online check and
        /// reset to 0 when the check finds no internet.
        /// </summary>
        private static int NUMBER_OF_NEW_ERRORCODES;

        /// <summary>
        /// Built by GetUpdates and started by TryUpdateDatabase, so it stays null until GetUpdates
        /// has run once; each new GetUpdates call replaces it.
        /// </summary>
        private IStartupTaskSequencer sequencer;

        public UpdatePageController()
        {
            // DateTime.Today is local midnight, so adding one day gives the next midnight. An
            // instance created at 14:30 gets an end bound of 00:00 on the following day, which
            // covers all of today.
            endpoint = DateTime.Today.AddDays(1);
        }

        public bool GetIsUpdateRunning()
        {
            return _isUpdateRunning;
        }

        public void SetIsUpdateRunning(bool isUpdateRunning)
        {
            _isUpdateRunning = isUpdateRunning;
        }

        public double GetProgressBarProgress()
        {
            return _progressBarProgress;
        }

        public void SetProgressBarProgress(double progressBarProgress)
        {
            _progressBarProgress = progressBarProgress;
        }

        /// <summary>
        /// Does nothing when offline. The question time is stored before anything else, so the
        /// auto-update interval in CheckNextUpdateTime counts from this call. The empty-database
        /// test comes first, so a fresh install goes straight to the first download and never sees
        /// the version prompt. A pending version rollout asks the user; otherwise the server is
        /// asked for new error codes.
        /// </summary>
        public void UpdateRoutine(bool isJumpToHomeView)
        {
            if (_connectivityService.CheckInternet())
            {
                UpdateDatabaseUpdateQuestion();
                if (IsDatabaseEmpty())
                {
                    FirstLoginNoDBLoaded(isJumpToHomeView);
                }
                else if (IsVersionUpdateRolledOut())
                {
                    LoginAfterUpdate(isJumpToHomeView);
                }
                else
                {
                    UpdatesAvailable(isJumpToHomeView);
                }
            }
        }

        public bool IsDatabaseEmpty()
        {
            return _databaseConnection.GetLocalTable().IsDatabaseEmpty();
        }
        /// <summary>
        /// Makes a network call through GetNumberOfNewErrorCodesFromDB and, as a side effect,
        /// updates the shared static count that GetNumberOfErrorCodes returns.
        /// </summary>
        public bool AreUpdatesAvailable()
        {
            return GetNumberOfNewErrorCodesFromDB() > 0;
        }

        /// <summary>
        /// Returns the cached static count without any network call. It is 0 until a check has run,
        /// and it is set to 0 by an offline check.
        /// </summary>
        public int GetNumberOfErrorCodes()
        {
            return NUMBER_OF_NEW_ERRORCODES;
        }

        /// <summary>
        /// Same network call as AreUpdatesAvailable, but it returns the raw count, which
        /// CheckIfUpdateIsNeededAndUpdateIf stores in numberOfEntries.
        /// </summary>
        public int CallDBForNewErrorCodes()
        {
            return GetNumberOfNewErrorCodesFromDB();
        }

        public bool IsVersionUpdateRolledOut()
        {
            return _databaseConnection.GetLocalTable().IsVersionUpdateRolledOut();
        }

        /// <summary>
        /// Starts an unattended update only when all of these hold: the local error-code table has
        /// rows, no update was stored for today, the configured interval has passed since the last
        /// question, and a WiFi profile is present. The &amp;&amp; chain stops at the first false,
        /// so the local checks run before the connectivity query. Any exception is logged and
        /// swallowed, so a failed check simply skips this round.
        /// </summary>
        public void DoAutoUpdateAfterSetTime(bool isJumpToHomeView)
        {
            try
            {
                if (CheckIfIsNotFirstProgrammStart() && !CheckHasTodayUpdateDone() && CheckIfItIsTimeForAnAutoUpdate()
                    && Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                {
                    // The question time is renewed before the sequence starts, so a second call
                    // inside the interval fails CheckIfItIsTimeForAnAutoUpdate and does not start
                    // another run.
                    UpdateDatabaseUpdateQuestion();
                    GetUpdates(isJumpToHomeView);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.DoAutoUpdateAfterSetTime");
            }
        }

        /// <summary>
        /// Rebuilds the whole local database synchronously on the calling thread without the
        /// sequencer, the probes or the progress steps of the two parts. Only the toast in the
        /// offline branch is awaited. Every download method catches and logs its own errors, so a
        /// failing kind does not stop the ones after it; the status and version steps at the end
        /// run only when none failed.
        /// </summary>
        public async Task RepairDatabaseAsync()
        {
            try
            {
                if (_connectivityService.CheckInternet())
                {
                    // Tables are cleared before any download, so every insert below lands in an
                    // empty table rather than merging with old rows.
                    _databaseConnection.GetLocalTable().ResetAllTables();
                    _isDownloadFailed = false;

                    // Gives the maintenance-plan downloads and the logo download below a window
                    // that begins at the default starting time. The other kinds still take their
                    // start from GetRightDateForDBUpdate.
                    startpointFullReload = _appConstants.Get_DEFAULT_STARTING_TIME();

                    UpdateNavigationElements();
                    UpdateNavigationElementsToErrorcodes();
                    // Passing true selects the full mode of UpdateErrorcodes: the window starts at
                    // the default time, page progress drives the main bar, and at the end the
                    // running flag is cleared and ShowProgressBar is sent.
                    UpdateErrorcodes(endpoint, true);
                    UpdateCategoryPictures(endpoint);
                    UpdateContactData(endpoint);
                    UpdateAccessData(endpoint);
                    UpdateVendorNotes(endpoint);
                    UpdateManuals(endpoint);
                    UpdateDocuments(endpoint);
                    UpdateSparepartData(endpoint);
                    UpdateLogoData(startpointFullReload, endpoint);
                    UpdateWartungsplan(endpoint);
                    UpdateWartungsplanStep(endpoint);
                    UpdateWartungsplanTask(endpoint);
                    UpdateWartungsplanToModel(endpoint);

                    // The status update comes first and the last-update time is read afterwards,
                    // so the next incremental window starts from whatever UpdateDatabaseStatus
                    // stored. Neither is done when a download failed.
                    if (!_isDownloadFailed)
                    {
                        _databaseConnection.GetLocalTable().UpdateDatabaseStatus();
                    }
                    startpoint = _databaseConnection.GetLocalTable().GetTimeOfLastUpdate();

                    // Raises the local database version only while a rollout is pending.
                    // UpdatePartTwo ends with the same step.
                    if (!_isDownloadFailed && _databaseConnection.GetLocalTable().IsVersionUpdateRolledOut())
                    {
                        _databaseConnection.GetLocalTable().UpdateLocalDatabaseVersion();
                    }
                }
                else
                {
                    // When offline nothing is reset, so the existing local data stays usable; the
                    // user only gets the offline toast.
                    await _toastService.ShowNoDispose(_appConstants.Get_YOUR_OFFLINE_MESSAGE());
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.RepairDatabaseAsync");
            }
        }

        /// <summary>
        /// Reloads only the four maintenance-plan tables. They are reset first and then downloaded
        /// from the default starting time in the same order part two uses: plans, steps, tasks,
        /// then model links. UpdateDone awaits this method when it finds any of those tables empty.
        /// </summary>
        public async Task RepairWartungsChecklistenAsync()
        {
            try
            {
                if (_connectivityService.CheckInternet())
                {
                    _databaseConnection.GetLocalTable().ResetWartungsplanTables();

                    startpointFullReload = _appConstants.Get_DEFAULT_STARTING_TIME();

                    UpdateWartungsplan(endpoint);
                    UpdateWartungsplanStep(endpoint);
                    UpdateWartungsplanTask(endpoint);
                    UpdateWartungsplanToModel(endpoint);
                }
                else
                {
                    await _toastService.ShowNoDispose(_appConstants.Get_YOUR_OFFLINE_MESSAGE());
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.RepairWartungsChecklistenAsync");
            }
        }

        /// <summary>
        /// Clears only the error-code tables and reloads them in full mode, which also moves the
        /// main progress bar and clears the running flag at the end.
        /// </summary>
        public async Task RepairErrorCodesAsync()
        {
            try
            {
                if (_connectivityService.CheckInternet())
                {
                    _databaseConnection.GetLocalTable().ResetErrorCodeTables();

                    startpointFullReload = _appConstants.Get_DEFAULT_STARTING_TIME();

                    UpdateErrorcodes(endpoint, true);
                }
                else
                {
                    await _toastService.ShowNoDispose(_appConstants.Get_YOUR_OFFLINE_MESSAGE());
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.RepairErrorCodesAsync");
            }
        }

        /// <summary>
        /// Synchronous, and unlike the async repair methods it shows nothing when offline. It
        /// resets the logo tables and reloads them with an explicit start at the default time.
        /// </summary>
        public void RepairLogoData()
        {
            try
            {
                if (_connectivityService.CheckInternet())
                {
                    _databaseConnection.GetLocalTable().ResetLogoTables();

                    startpointFullReload = _appConstants.Get_DEFAULT_STARTING_TIME();

                    UpdateLogoData(startpointFullReload, endpoint);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.RepairLogoData");
            }
        }

        /// <summary>
        /// Schedules the full error-code load on the thread pool and returns at once. Both catch
        /// blocks only see exceptions raised while scheduling the task, not those raised inside it;
        /// UpdateErrorcodes logs its own. The running flag is set inside the task and cleared by
        /// UpdateErrorcodes, because full mode is requested.
        /// </summary>
        public void LoadErrorCodesInBackground()
        {
            try
            {
                try
                {
                    Task.Run(() =>
                    {
                        SetIsUpdateRunning(true);
                        UpdateErrorcodes(endpoint, true);
                    });
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "UpdatePageController.LoadErrorCodesInBackground");
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.LoadErrorCodesInBackground");
            }
        }

        #region download
        /// <summary>
        /// StartAsync is called without await, so this returns as soon as the sequence has begun.
        /// GetUpdates must have assigned the sequencer first.
        /// </summary>
        private void TryUpdateDatabase()
        {
            if (_connectivityService.CheckInternet())
            {
                sequencer.StartAsync();
            }
        }

        /// <summary>
        /// First half of an update run. Two progress scales run side by side: action receives
        /// values from 1 to 80 for the task runner, while SetProgressBarProgress and its message
        /// move the page bar from 1 to 60. The step callback receives the stage text shown to the
        /// user. Each SaveSyncStep stores the action value just sent with offset "0", and the
        /// download loops later overwrite that offset. Part two continues at 82.
        /// </summary>
        public void UpdatePartOne(Action<double> action, Action<String> step)
        {
            // The window start is read before any probe runs, because every probe and incremental
            // download in both parts goes through GetRightDateForDBUpdate, which returns this
            // field.
            startpoint = GetRightStartPoint();
            _isDownloadFailed = false;

            SetIsUpdateRunning(true);
            action.Invoke(1);
            _syncProcess.SaveSyncStep("1", "0");
            MessagingCenter.Send<UpdatePageController>(this, "ShowProgressBar");
            action.Invoke(2);
            SetProgressBarProgress(1);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 1);
            action.Invoke(3);
            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", false);

            action.Invoke(6);
            SetProgressBarProgress(5);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 5);
            action.Invoke(7);
            step(_appConstants.Get_PREPAIRING_UPDATE());
            action.Invoke(8);
            // On a pending rollout the local database is upgraded before any data is fetched.
            if (_databaseConnection.GetLocalTable().IsVersionUpdateRolledOut())
            {
                _syncProcess.SaveSyncStep("8", "0");
                _databaseConnection.GetLocalTable().UpgradeDatabase();
            }
            action.Invoke(9);
            step(_appConstants.Get_UPDATING_MANUFACTURER());
            action.Invoke(10);
            _syncProcess.SaveSyncStep("10", "0");

            // The maintenance-plan probe runs here although those tables are downloaded in part
            // two. When it finds news, the tables are reset now, so part two inserts into empty
            // tables. The flag carries the decision across to part two.
            IsWartungsTablesSomethingNew();

            action.Invoke(11);
            if (_isWartungsTablesSomethingNew)
            {
                _syncProcess.SaveSyncStep("11", "0");
                _databaseConnection.GetLocalTable().ResetWartungsplanTables();
            }

            SetProgressBarProgress(10);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 10);
            action.Invoke(13);
            step(_appConstants.Get_UPDATING_TILES());
            action.Invoke(14);
            SetProgressBarProgress(11);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 11);
            action.Invoke(15);
            _syncProcess.SaveSyncStep("15", "0");

            // Navigation elements are always reloaded in full, with no probe and no date window.
            UpdateNavigationElements();

            action.Invoke(16);
            step(_appConstants.Get_UPDATING_NAVIGATION());
            action.Invoke(20);
            SetProgressBarProgress(20);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 20);
            action.Invoke(30);
            _syncProcess.SaveSyncStep("30", "0");

            // The element-to-error-code relations are likewise always reloaded in full.
            UpdateNavigationElementsToErrorcodes();

            action.Invoke(45);
            SetProgressBarProgress(30);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 30);
            action.Invoke(50);
            step(_appConstants.Get_UPDATING_ERRORCODES());
            action.Invoke(51);
            SetProgressBarProgress(31);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 31);
            action.Invoke(62);
            _syncProcess.SaveSyncStep("62", "0");

            IsErrorcodesSomethingNew();

            action.Invoke(65);
            SetProgressBarProgress(32);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 32);
            action.Invoke(66);
            // The error-code download runs when the probe found news. On a fresh install no update
            // time is stored, so the window starts at the default time and all error codes come.
            if (_isErrorcodesSomethingNew)
            {
                action.Invoke(70);
                _syncProcess.SaveSyncStep("70", "0");
                // The optional flag keeps its default of false, so the window comes from
                // GetRightDateForDBUpdate and progress is shown as loop text instead of on the
                // main bar.
                UpdateErrorcodes(endpoint);
            }
            action.Invoke(72);
            SetProgressBarProgress(50);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 50);
            action.Invoke(73);
            step(_appConstants.Get_UPDATING_CATEGORY_PICTURES());
            action.Invoke(74);
            _syncProcess.SaveSyncStep("74", "0");

            IsCategoryPicturesSomethingNew();

            action.Invoke(76);
            SetProgressBarProgress(51);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 51);
            if (_isCategoryPicturesSomethingNew)
            {
                action.Invoke(78);
                _syncProcess.SaveSyncStep("78", "0");
                UpdateCategoryPictures(endpoint);
            }
            action.Invoke(80);
            SetProgressBarProgress(60);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 60);
        }

        /// <summary>
        /// Sends each of the four maintenance-plan endpoints a request for at most one record
        /// changed between the window start and the end bound. Any non-empty answer sets the flag.
        /// When all four are empty the flag follows the rollout check, so a forced update reloads
        /// these tables as well. A fresh salt is generated for every request.
        /// </summary>
        private void IsWartungsTablesSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback1 = _databaseConnection.GetRemoteTable()
                    .GetWartungsplanFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;
                int countFeedback2 = _databaseConnection.GetRemoteTable()
                    .GetWartungsplanStepFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;
                int countFeedback3 = _databaseConnection.GetRemoteTable()
                    .GetWartungsplanTaskFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;
                int countFeedback4 = _databaseConnection.GetRemoteTable()
                    .GetWartungsplanToModelFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback1 > 0 || countFeedback2 > 0 || countFeedback3 > 0 || countFeedback4 > 0)
                {
                    _isWartungsTablesSomethingNew = true;
                }
                else
                {
                    _isWartungsTablesSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsWartungsTablesSomethingNew");
            }
        }

        /// <summary>
        /// Full paged reload of navigation elements. Favourites are backed up first, and the
        /// restore sits after the try block, so it runs whether the loop finishes or throws. The
        /// data indicator is hidden at the end in both cases.
        /// </summary>
        private void UpdateNavigationElements()
        {
            var limit = 0;
            int length = 0;

            try
            {
                _databaseConnection.GetLocalTable().BackupFavorit();

                List<NavigationElement> navigationElements;
                // countFeedback comes from the API given the page size and percentageDivisor is
                // the total row count. For example, with a total of 250000 and a countFeedback of
                // 3, SetDataMax receives 250000 / 3 = 83333 by integer division.
                var countFeedback = _databaseConnection.GetRemoteTable().GetNavigationElementsCountFromApi(DATA_LIMIT);
                var percentageDivisor = _databaseConnection.GetRemoteTable().GetNavigationElementsCountTotalFromApi();

                // The detailed indicator is only made visible when countFeedback is above 1; with
                // 0 or 1 the loop still sends its per-page messages and the guard also keeps the
                // division by countFeedback from running.
                if (countFeedback > 1)
                {
                    // length is still 0 here, so the text reads 0%. If the total is 0, double
                    // division yields NaN instead of throwing, and that value is placed in the
                    // text.
                    String percentageFromEnd = Math.Round((Double)length / (Double)percentageDivisor * 100, 1) + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", 0);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", true);
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataMax", percentageDivisor / countFeedback);
                }
                // The loop always makes at least one request. For example, 250000 rows with pages
                // of 100000 come back as 100000, 100000 and 50000, giving 40%, 80% and 100%, and
                // the short third page ends the loop. A total of exactly 200000 costs a third
                // request that returns no rows.
                do
                {
                    navigationElements = _databaseConnection.GetRemoteTable().GetNavigationElementsFromApi(DATA_LIMIT, limit);
                    length += navigationElements.Count;
                    var percentage = Math.Round((Double)length / (Double)percentageDivisor * 100, 1);
                    String percentageFromEnd = percentage + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", (int)percentage);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    // Called without await, so the next page is requested straight after this call
                    // returns.
                    _databaseConnection.GetLocalTable().InsertNavigationElementsAsync(navigationElements);
                    // Despite its name, limit is the offset of the next page; it grows by one page
                    // size per pass.
                    limit += DATA_LIMIT;
                    // Records the offset reached under key "15", the same key part one saves just
                    // before calling this method, so the stored state tells how far this reload
                    // got.
                    _syncProcess.SaveSyncStep("15", limit.ToString());
                } while (navigationElements.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateNavigationElements");
                _isDownloadFailed = true;
            }

            _databaseConnection.GetLocalTable().RestoreFavorit();

            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", false);
        }

        /// <summary>
        /// Same full reload pattern as the navigation elements, but without the favourite backup.
        /// Each page offset is stored under key "37", while part one saves "30" just before calling
        /// this method.
        /// </summary>
        private void UpdateNavigationElementsToErrorcodes()
        {
            var limit = 0;
            int length = 0;

            try
            {
                List<NavigationElementToErrorCodeRelation> navigationElementToErrorCodeRelations;

                var countFeedback = _databaseConnection.GetRemoteTable().GetNavigationElementToErrorCodeRelationCountFromApi(DATA_LIMIT);
                var percentageDivisor = _databaseConnection.GetRemoteTable().GetNavigationElementToErrorCodeRelationCountTotalFromApi();

                if (countFeedback > 1)
                {
                    String percentageFromEnd = Math.Round((Double)length / (Double)percentageDivisor * 100, 1) + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", 0);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", true);
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataMax", percentageDivisor / countFeedback);
                }
                do
                {
                    navigationElementToErrorCodeRelations = _databaseConnection.GetRemoteTable().GetNavigationElementToErrorCodeRelationFromApi(DATA_LIMIT, limit);
                    length += navigationElementToErrorCodeRelations.Count;
                    var percentage = Math.Round((Double)length / (Double)percentageDivisor * 100, 1);
                    String percentageFromEnd = percentage + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", (int)percentage);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    _databaseConnection.GetLocalTable().InsertNavigationElementsToErrorcodesAsync(navigationElementToErrorCodeRelations);
                    limit += DATA_LIMIT;
                    _syncProcess.SaveSyncStep("37", limit.ToString());
                } while (navigationElementToErrorCodeRelations.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateNavigationElementsToErrorcodes");
                _isDownloadFailed = true;
            }
            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", false);
        }

        /// <summary>
        /// Asks the server for at most one error code changed in the current window. When none is
        /// found, the flag falls back to the rollout check.
        /// </summary>
        private void IsErrorcodesSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetErrorcodeFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isErrorcodesSomethingNew = true;
                }
                else
                {
                    _isErrorcodesSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsErrorcodesSomethingNew");
            }
        }

        /// <summary>
        /// Returns the rollout check unchanged. Every probe uses it as a fallback, so while a
        /// rollout is pending every kind counts as new even if the server reports no changes.
        /// </summary>
        private bool CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue()
        {
            if (_databaseConnection.GetLocalTable().IsVersionUpdateRolledOut())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paged error-code download in one of two modes. Full mode (isErrorCodeDBEmpty true)
        /// starts the window at the default time, moves the main bar, and at the end clears the
        /// running flag (also when a page fails), waits one second and sends ShowProgressBar.
        /// Incremental mode takes the window from GetRightDateForDBUpdate and reports through the
        /// loop text. The endpoint parameter hides the field of the same name.
        /// </summary>
        private void UpdateErrorcodes(DateTime endpoint, bool isErrorCodeDBEmpty = false)
        {
            var limit = 0;
            int length = 0;

            try
            {
                List<Errorcode> errorcodes;
                // Uses the smaller error-code page size, so countFeedback and the SetDataMax ratio
                // below are based on pages of 10000.
                var countFeedback = _databaseConnection.GetRemoteTable().GetErrorcodeCountFromApi(DATA_LIMIT_ERROR_CODES);
                var percentageDivisor = _databaseConnection.GetRemoteTable().GetErrorcodeCountTotalFromApi();

                // The non-short-circuit & evaluates both operands; with two plain bools the
                // outcome equals &&. Full mode resets the main bar to 1 instead of showing the
                // loop indicator.
                if (countFeedback > 1 & isErrorCodeDBEmpty)
                {
                    SetProgressBarProgress(1);
                    MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 1);
                }
                else if (countFeedback > 1)
                {
                    String percentageFromEnd = Math.Round((Double)length / (Double)percentageDivisor * 100, 1) + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", 0);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", true);
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataMax", percentageDivisor / countFeedback);
                }
                do
                {
                    // The window start is resolved again for every page and a new salt is
                    // generated per request. In full mode the start is always the default time.
                    errorcodes = _databaseConnection.GetRemoteTable().GetErrorcodeFromApi(GetRightDateForDBUpdate(isErrorCodeDBEmpty), endpoint, DATA_LIMIT_ERROR_CODES, limit, _securityService.GenerateSalt());
                    length += errorcodes.Count;
                    // With a total of 25000, pages of 10000, 10000 and 5000 give 40, 80 and 100.
                    // In full mode these values go to the main bar; otherwise SetDataLoop receives
                    // the value truncated to an int.
                    double percentage = Math.Round((Double)length / (Double)percentageDivisor * 100, 1);
                    if (isErrorCodeDBEmpty)
                    {
                        SetProgressBarProgress(percentage);
                        MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", percentage);
                    }
                    else
                    {
                        String percentageFromEnd = percentage + "% geladen";
                        MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", (int)percentage);
                        MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    }
                    _databaseConnection.GetLocalTable().InsertErrorcodesAsync(errorcodes);
                    limit += DATA_LIMIT_ERROR_CODES;
                    // Every page overwrites the offset of stage "70", even when this method is
                    // called from a repair or from the background load.
                    _syncProcess.SaveSyncStep("70", limit.ToString());
                } while (errorcodes.Count == DATA_LIMIT_ERROR_CODES);
                // Task.Delay(1000).Wait() blocks the calling thread for one second before
                // ShowProgressBar is sent, so the bar stays on its final value briefly.
                if (isErrorCodeDBEmpty)
                {
                    SetIsUpdateRunning(false);
                    Task.Delay(1000).Wait();
                    MessagingCenter.Send<UpdatePageController>(this, "ShowProgressBar");
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateErrorcodes");
                _isDownloadFailed = true;
                if (isErrorCodeDBEmpty)
                {
                    SetIsUpdateRunning(false);
                }
            }
            // Outside the try block, so the data indicator is hidden even when a page request
            // throws.
            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", false);
        }

        /// <summary>
        /// Same one-record probe for category pictures; this request passes no salt, unlike the
        /// other kinds.
        /// </summary>
        private void IsCategoryPicturesSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetCategoryPicturesFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset).Count;

                if (countFeedback > 0)
                {
                    _isCategoryPicturesSomethingNew = true;
                }
                else
                {
                    _isCategoryPicturesSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsCategoryPicturesSomethingNew");
            }
        }

        /// <summary>
        /// Unlike the navigation reloads, category pictures are fetched within the date window from
        /// GetRightDateForDBUpdate, so an incremental run only pulls changed rows. Progress is
        /// reported per page through the loop messages.
        /// </summary>
        private void UpdateCategoryPictures(DateTime endpoint)
        {
            var limit = 0;
            int length = 0;

            try
            {
                List<CategoryPictures> categoryPicturesList;
                var countFeedback = _databaseConnection.GetRemoteTable().GetCategoryPicturesCountFromApi(DATA_LIMIT);
                var percentageDivisor = _databaseConnection.GetRemoteTable().GetCategoryPicturesCountTotalFromApi();

                if (countFeedback > 1)
                {
                    String percentageFromEnd = Math.Round((Double)length / (Double)percentageDivisor * 100, 1) + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", 0);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", true);
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataMax", percentageDivisor / countFeedback);
                }
                do
                {
                    categoryPicturesList = _databaseConnection.GetRemoteTable().GetCategoryPicturesFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit);
                    length += categoryPicturesList.Count;
                    var percentage = Math.Round((Double)length / (Double)percentageDivisor * 100, 1);
                    String percentageFromEnd = percentage + "% geladen";
                    MessagingCenter.Send<UpdatePageController, int>(this, "SetDataLoop", (int)percentage);
                    MessagingCenter.Send<UpdatePageController, String>(this, "UpdateLoadingText", percentageFromEnd);
                    _databaseConnection.GetLocalTable().InsertCategoryPicturesAsync(categoryPicturesList);
                    limit += DATA_LIMIT;
                    _syncProcess.SaveSyncStep("78", limit.ToString());
                } while (categoryPicturesList.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateCategoryPictures");
                _isDownloadFailed = true;
            }
            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataVisible", false);
        }

        /// <summary>
        /// Picks the window start for probes and incremental downloads. It returns the default
        /// starting time when a rollout is pending or a full load is requested, and startpoint
        /// otherwise. The single | evaluates both operands, so the rollout check runs on every
        /// call. For example, after a rollout every probe asks from the default time, finds data
        /// and reloads that kind from the beginning.
        /// </summary>
        private DateTime GetRightDateForDBUpdate(bool isErrorCodeDBEmpty = false)
        {
            if (_databaseConnection.GetLocalTable().IsVersionUpdateRolledOut() | isErrorCodeDBEmpty)
            {
                return _appConstants.Get_DEFAULT_STARTING_TIME();
            }
            return startpoint;
        }

        /// <summary>
        /// The last update time recorded in the local table becomes the start of the incremental
        /// window.
        /// </summary>
        private DateTime GetRightStartPoint()
        {
            return _databaseConnection.GetLocalTable().GetTimeOfLastUpdate();
        }

        /// <summary>
        /// Second half of an update run, continuing the action scale from 82 and the bar from 65 to
        /// 100. Each kind is probed, and if it is new the small data indicator is shown, the stage
        /// is saved, the kind is downloaded and the indicator is hidden again. The maintenance-plan
        /// steps reuse the flag set in part one. At the end the indicator is shown for two seconds,
        /// then the database status and version are updated unless a download of the run failed,
        /// the start point is read and ShowProgressBar is sent.
        /// </summary>
        public void UpdatePartTwo(Action<double> action, Action<String> step)
        {
            action.Invoke(82);
            step(_appConstants.Get_UPDATING_DOCUMENTS());
            action.Invoke(83);

            IsContactDataSomethingNew();

            if (_isContactDataSomethingNew)
            {
                action.Invoke(84);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("84", "0");

                UpdateContactData(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }
            action.Invoke(85);
            _syncProcess.SaveSyncStep("85", "0");

            IsAccessDataSomethingNew();

            SetProgressBarProgress(65);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 65);
            if (_isAccessDataSomethingNew)
            {
                action.Invoke(86);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("86", "0");

                UpdateAccessData(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }
            action.Invoke(87);

            IsVendorNotesSomethingNew();

            if (_isVendorNotesSomethingNew)
            {
                action.Invoke(88);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("88", "0");

                UpdateVendorNotes(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(70);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 70);
            action.Invoke(89);

            IsManualsSomethingNew();

            if (_isManualsSomethingNew)
            {
                action.Invoke(90);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("90", "0");

                UpdateManuals(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(75);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 75);
            // Documents have no probe of their own; they are downloaded only when the manuals
            // probe found news.
            if (_isManualsSomethingNew)
            {
                action.Invoke(91);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("91", "0");

                UpdateDocuments(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(80);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 80);
            action.Invoke(92);
            _syncProcess.SaveSyncStep("92", "0");

            IsSparepartDataSomethingNew();

            if (_isSparepartDataSomethingNew)
            {
                action.Invoke(93);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("93", "0");

                UpdateSparepartData(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(85);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 85);
            action.Invoke(94);
            _syncProcess.SaveSyncStep("94", "0");

            IsLogoDataSomethingNew();

            if (_isLogoDataSomethingNew)
            {
                action.Invoke(95);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("95", "0");

                // The logo window starts from GetRightDateForDBUpdate here, whereas the logo
                // repair passes the default starting time directly.
                UpdateLogoData(GetRightDateForDBUpdate(), endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(87);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 87);
            // The four maintenance-plan downloads below take their start from
            // startpointFullReload, not from startpoint.
            if (_isWartungsTablesSomethingNew)
            {
                step(_appConstants.Get_UPDATING_SERVICE_PLANS());
                action.Invoke(96);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("96", "0");

                UpdateWartungsplan(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(90);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 90);
            if (_isWartungsTablesSomethingNew)
            {
                action.Invoke(97);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("97", "0");

                UpdateWartungsplanStep(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(93);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 93);
            if (_isWartungsTablesSomethingNew)
            {
                step(_appConstants.Get_NEARLY_DONE());
                action.Invoke(98);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("98", "0");

                UpdateWartungsplanTask(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(96);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 96);
            if (_isWartungsTablesSomethingNew)
            {
                action.Invoke(99);
                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);
                _syncProcess.SaveSyncStep("99", "0");

                UpdateWartungsplanToModel(endpoint);

                MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);
            }

            SetProgressBarProgress(99);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 99);

            action.Invoke(100);
            step(_appConstants.Get_UPDATE_DONE());
            _syncProcess.SaveSyncStep("100", "0");

            SetProgressBarProgress(100);
            MessagingCenter.Send<UpdatePageController, double>(this, "SetProgressBarProgress", 100);
            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", true);

            // Blocks the calling thread for two seconds while the indicator is visible, then hides
            // it.
            Task.Delay(2000).Wait();

            MessagingCenter.Send<UpdatePageController, bool>(this, "SetDataIndicatorVisible", false);

            // The status update comes first and the last-update time is read afterwards, so the
            // next run's window begins at whatever this call stored. Status and version are
            // updated only when no download of this run failed.
            if (!_isDownloadFailed)
            {
                _databaseConnection.GetLocalTable().UpdateDatabaseStatus();
            }
            startpoint = _databaseConnection.GetLocalTable().GetTimeOfLastUpdate();

            if (!_isDownloadFailed && _databaseConnection.GetLocalTable().IsVersionUpdateRolledOut())
            {
                _databaseConnection.GetLocalTable().UpdateLocalDatabaseVersion();
            }

            MessagingCenter.Send(this, "ShowProgressBar");
        }

        /// <summary>
        /// Contact-data probe: one record at most within the window, and the rollout check as
        /// fallback.
        /// </summary>
        private void IsContactDataSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetContactDataFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isContactDataSomethingNew = true;
                }
                else
                {
                    _isContactDataSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsContactDataSomethingNew");
            }
        }

        /// <summary>
        /// Pages through contact data until a page shorter than the page size arrives. No progress
        /// messages are sent; only the stage offset under "84" is updated after each page.
        /// </summary>
        private void UpdateContactData(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<ContactData> contactDatas;
                do
                {
                    contactDatas = _databaseConnection.GetRemoteTable().GetContactDataFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertContactDatasAsync(contactDatas);
                    limit += DATA_LIMIT;
                    length += contactDatas.Count;
                    _syncProcess.SaveSyncStep("84", limit.ToString());
                } while (contactDatas.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateContactData");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Access-data probe with the same one-record request and rollout fallback.
        /// </summary>
        private void IsAccessDataSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetAccessDataFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isAccessDataSomethingNew = true;
                }
                else
                {
                    _isAccessDataSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsAccessDataSomethingNew");
            }
        }

        /// <summary>
        /// Same paging as contact data, recorded under stage "86". Each page is requested with a
        /// fresh salt and the current window start.
        /// </summary>
        private void UpdateAccessData(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<AccessData> accessDatas;

                int count = 0;
                do
                {
                    count++;
                    accessDatas = _databaseConnection.GetRemoteTable().GetAccessDataFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertAccessDatasAsync(accessDatas);
                    limit += DATA_LIMIT;
                    length += accessDatas.Count;
                    _syncProcess.SaveSyncStep("86", limit.ToString());
                } while (accessDatas.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateAccessData");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Vendor-notes probe; a salted one-record request decides the flag.
        /// </summary>
        private void IsVendorNotesSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetVendorNotesFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isVendorNotesSomethingNew = true;
                }
                else
                {
                    _isVendorNotesSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsVendorNotesSomethingNew");
            }
        }

        /// <summary>
        /// Pages through vendor notes within the window and stores each page's offset under "88".
        /// </summary>
        private void UpdateVendorNotes(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<VendorNote> vendorNotes;
                do
                {
                    vendorNotes = _databaseConnection.GetRemoteTable().GetVendorNotesFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertVendorNotesAsync(vendorNotes);
                    limit += DATA_LIMIT;
                    length += vendorNotes.Count;
                    _syncProcess.SaveSyncStep("88", limit.ToString());
                } while (vendorNotes.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateVendorNotes");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// The flag set here also decides whether documents are downloaded in part two.
        /// </summary>
        private void IsManualsSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetManualsFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isManualsSomethingNew = true;
                }
                else
                {
                    _isManualsSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsManualsSomethingNew");
            }
        }

        /// <summary>
        /// Pages through manuals within the window, storing the offset under "90".
        /// </summary>
        private void UpdateManuals(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<Manual> manuals;
                do
                {
                    manuals = _databaseConnection.GetRemoteTable().GetManualsFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertManualsAsync(manuals);
                    limit += DATA_LIMIT;
                    length += manuals.Count;
                    _syncProcess.SaveSyncStep("90", limit.ToString());
                } while (manuals.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateManuals");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Documents come back as Manual objects and go through InsertManualsAsync into the same
        /// local table as manuals. Their offsets are stored under "91".
        /// </summary>
        private void UpdateDocuments(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<Manual> documents;
                do
                {
                    documents = _databaseConnection.GetRemoteTable().GetDocumentsFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertManualsAsync(documents);
                    limit += DATA_LIMIT;
                    length += documents.Count;
                    _syncProcess.SaveSyncStep("91", limit.ToString());
                } while (documents.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateDocuments");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Spare-parts probe with the same one-record request and rollout fallback.
        /// </summary>
        private void IsSparepartDataSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetSparepartsFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt()).Count;

                if (countFeedback > 0)
                {
                    _isSparepartDataSomethingNew = true;
                }
                else
                {
                    _isSparepartDataSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsSparepartDataSomethingNew");
            }
        }

        /// <summary>
        /// Pages through spare parts within the window; offsets are stored under "93".
        /// </summary>
        private void UpdateSparepartData(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<SparepartData> sparepartDatas;
                do
                {
                    sparepartDatas = _databaseConnection.GetRemoteTable().GetSparepartsFromApi(GetRightDateForDBUpdate(), endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertSparepartDatasAsync(sparepartDatas);
                    limit += DATA_LIMIT;
                    length += sparepartDatas.Count;
                    _syncProcess.SaveSyncStep("93", limit.ToString());
                } while (sparepartDatas.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateSparepartData");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// The logo request also sends the current username, so the result depends on the logged-in
        /// user as well as the window.
        /// </summary>
        private void IsLogoDataSomethingNew()
        {
            var limit = 1;
            var offset = 0;

            try
            {
                int countFeedback = _databaseConnection.GetRemoteTable()
                    .GetLogoDataFromApi(GetRightDateForDBUpdate(), endpoint, limit, offset, _securityService.GenerateSalt(), _securityService.GetUsername()).Count;

                if (countFeedback > 0)
                {
                    _isLogoDataSomethingNew = true;
                }
                else
                {
                    _isLogoDataSomethingNew = CheckIfDBUpdateWasForcedAndForceDBUpdateIfTrue();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.IsLogoDataSomethingNew");
            }
        }

        /// <summary>
        /// The window start comes from the caller and hides the startpoint field: the repair passes
        /// the default starting time and part two passes GetRightDateForDBUpdate. The username is
        /// sent with every page.
        /// </summary>
        private void UpdateLogoData(DateTime startpoint, DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<LogoData> logoDatas;
                do
                {
                    logoDatas = _databaseConnection.GetRemoteTable().GetLogoDataFromApi(startpoint, endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt(), _securityService.GetUsername());
                    _databaseConnection.GetLocalTable().InsertLogoDatasAsync(logoDatas);
                    limit += DATA_LIMIT;
                    length += logoDatas.Count;
                    _syncProcess.SaveSyncStep("95", limit.ToString());
                } while (logoDatas.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateLogoData");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Uses startpointFullReload as the window start. Part two and both repair methods call the
        /// four maintenance-plan downloads in this order: plans, steps, tasks, model links.
        /// </summary>
        private void UpdateWartungsplan(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<Wartungsplan> wartungsplans;
                do
                {
                    wartungsplans = _databaseConnection.GetRemoteTable().GetWartungsplanFromApi(startpointFullReload, endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertWartungsplanDataAsync(wartungsplans);
                    limit += DATA_LIMIT;
                    length += wartungsplans.Count;
                    _syncProcess.SaveSyncStep("96", limit.ToString());
                } while (wartungsplans.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateWartungsplan");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Same paging as the plans, for plan steps; offsets are stored under "97".
        /// </summary>
        private void UpdateWartungsplanStep(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<WartungsplanStep> wartungsplanSteps;
                do
                {
                    wartungsplanSteps = _databaseConnection.GetRemoteTable().GetWartungsplanStepFromApi(startpointFullReload, endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertWartungsplanStepDataAsync(wartungsplanSteps);
                    limit += DATA_LIMIT;
                    length += wartungsplanSteps.Count;
                    _syncProcess.SaveSyncStep("97", limit.ToString());
                } while (wartungsplanSteps.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateWartungsplanStep");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Same paging for plan tasks; offsets are stored under "98".
        /// </summary>
        private void UpdateWartungsplanTask(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<WartungsplanTask> wartungsplanTasks;
                do
                {
                    wartungsplanTasks = _databaseConnection.GetRemoteTable().GetWartungsplanTaskFromApi(startpointFullReload, endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertWartungsplanTaskDataAsync(wartungsplanTasks);
                    limit += DATA_LIMIT;
                    length += wartungsplanTasks.Count;
                    _syncProcess.SaveSyncStep("98", limit.ToString());
                } while (wartungsplanTasks.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateWartungsplanTask");
                _isDownloadFailed = true;
            }
        }

        /// <summary>
        /// Same paging for the links from plans to models; offsets are stored under "99".
        /// </summary>
        private void UpdateWartungsplanToModel(DateTime endpoint)
        {
            var limit = 0;
            var length = 0;

            try
            {
                List<WartungsplanToModel> wartungsplanToModels;
                do
                {
                    wartungsplanToModels = _databaseConnection.GetRemoteTable().GetWartungsplanToModelFromApi(startpointFullReload, endpoint, DATA_LIMIT, limit, _securityService.GenerateSalt());
                    _databaseConnection.GetLocalTable().InsertWartungsplanToModelDataAsync(wartungsplanToModels);
                    limit += DATA_LIMIT;
                    length += wartungsplanToModels.Count;
                    _syncProcess.SaveSyncStep("99", limit.ToString());
                } while (wartungsplanToModels.Count == DATA_LIMIT);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateWartungsplanToModel");
                _isDownloadFailed = true;
            }
        }
        #endregion

        /// <summary>
        /// Final task of the sequence. The running flag, bar value and messages are set on the
        /// calling thread, and the rest is posted to the main thread. The try block only covers
        /// posting the work; exceptions inside the posted lambda are not caught here.
        /// </summary>
        public void UpdateDone(bool isJumpToHomeView)
        {
            SetIsUpdateRunning(false);
            SetProgressBarProgress(100);
            MessagingCenter.Send(this, "ShowProgressBar");
            MessagingCenter.Send(this, "ShowWartungspläne");

            try
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // With no main page the run is treated as failed: a warning vibration and an
                    // alert are shown, and the user is sent to login instead of home.
                    if (Application.Current.MainPage != null)
                    {
                        _rumbleService.RumbleSuccess();
                        await _toastService.ShowNoDispose(_appConstants.Get_UPDATE_DONE_MESSAGE());
                        if (isJumpToHomeView)
                        {
                            // Before going home, the four maintenance-plan tables are checked. If
                            // any is empty they are reloaded under a loading overlay, and the
                            // repair finishes before navigation.
                            if (CheckIsWartungsmodulBroken())
                            {
                                // The object returned by Show is disposed when the using block
                                // ends, after RepairWartungsChecklistenAsync has completed.
                                await using (await _loadingService.Show("Wartungsmodul..."))
                                {
                                    await RepairWartungsChecklistenAsync();
                                }
                                await _toastService.ShowNoDispose(_appConstants.Get_REPAIRING_WARTUNGS_MODUL_DONE());
                            }
                            // Navigates to the navigation element with Id 0, the same target
                            // UserDoesNotWantToUpdateAsync uses.
                            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement { Id = 0 }, true);
                        }
                    }
                    else
                    {
                        _rumbleService.RumbleWarning();
                        await _dialogHelper.GetDisplayAlert("Fehler beim Laden", "Bitte den Update-Vorgang erneut starten.");
                        await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Login, true);
                    }
                });
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateDone");
            }
        }

        /// <summary>
        /// Reports the maintenance data as broken when any of the four tables has no rows. If
        /// counting throws, it returns false, so no repair is attempted.
        /// </summary>
        private bool CheckIsWartungsmodulBroken()
        {
            try
            {
                var wartungsplanCount = _databaseConnection.GetLocalTable().GetDatabaseCount(DBs.WARTUNGSPLAN);
                var wartungsplanStepCount = _databaseConnection.GetLocalTable().GetDatabaseCount(DBs.WARTUNGSPLAN_STEP);
                var wartungsplanTaskCount = _databaseConnection.GetLocalTable().GetDatabaseCount(DBs.WARTUNGSPLAN_TASK);
                var wartungsplanToModelCount = _databaseConnection.GetLocalTable().GetDatabaseCount(DBs.WARTUNGSPLAN_TO_MODEL);

                if (wartungsplanCount > 0 && wartungsplanStepCount > 0 && wartungsplanTaskCount > 0 && wartungsplanToModelCount > 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.CheckIsWartungsmodulBroken");
                return false;
            }
        }

        private bool CheckHasTodayUpdateDone()
        {
            // Compares the day of the stored time with today, so a stored time of today 08:15
            // gives true.
            if (_databaseConnection.GetLocalTable().GetTimeOfLastUpdate().Date == DateTime.Now.Date)
            {
                return true;
            }
            return false;
        }

        private bool CheckIfItIsTimeForAnAutoUpdate()
        {
            // True once the next allowed time lies in the past.
            if (CheckNextUpdateTime() < DateTime.Now)
            {
                return true;
            }
            return false;
        }

        private DateTime CheckNextUpdateTime()
        {
            // The interval is added as ticks of 100 ns. An interval of 36,000,000,000 ticks is one
            // hour, so a question stored at 09:00 allows the next auto update after 10:00.
            var updateInterval = _databaseConnection.GetLocalTable().GetDatabaseUpdateInterval();

            return _databaseConnection.GetLocalTable().GetTimeOfLastUpdateQuestion().AddTicks(updateInterval);
        }

        private bool CheckIfIsNotFirstProgrammStart()
        {
            // True when the local error-code count is above 0, so an empty database never starts
            // an auto update.
            return _databaseConnection.GetLocalTable().GetNumberOfErrorCodes() > 0 ? true : false;
        }
        /// <summary>
        /// When offline, the shared count is reset to 0 and 0 is returned. When online, the server
        /// counts changes since the last update and the result is stored in the static field and
        /// returned. If connectivity changes between the two checks, 0 is returned without touching
        /// the static field. Any exception, including a missing server response, is logged and
        /// yields 0.
        /// </summary>
        private int GetNumberOfNewErrorCodesFromDB()
        {
            try
            {
                if (!_connectivityService.CheckInternet())
                {
                    NUMBER_OF_NEW_ERRORCODES = 0;
                    return NUMBER_OF_NEW_ERRORCODES;
                }
                else if (_connectivityService.CheckInternet())
                {
                    DateTime start = _databaseConnection.GetLocalTable().GetTimeOfLastUpdate();

                    return NUMBER_OF_NEW_ERRORCODES = _databaseConnection.GetRemoteTable().CheckForUpdate(start);
                }
                return 0;
            }
            catch (NoServerResponseException ex)
            {
                DebugLogger.LogException(ex, "NoServerResponseExceptionUpdatePageController.GetNumberOfNewErrorCodesFromDB");
                return 0;
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.GetNumberOfNewErrorCodesFromDB");
                return 0;
            }
        }

        /// <summary>
        /// Stores the time of this update question, which CheckNextUpdateTime uses as its base.
        /// Failures are only logged.
        /// </summary>
        private void UpdateDatabaseUpdateQuestion()
        {
            try
            {
                _databaseConnection.GetLocalTable().UpdateTimeOfLastUpdateQuestion();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UpdateDatabaseUpdateQuestion");
            }
        }
        /// <summary>
        /// Posted to the main thread because the path may show dialogs and navigate. Both flags are
        /// true, so the download starts without asking the user.
        /// </summary>
        private void FirstLoginNoDBLoaded(bool isJumpToHomeView)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await CheckIfUserWantsToUseTheAppAsync(true, true, isJumpToHomeView);
            });
        }
        /// <summary>
        /// When the user agreed, the connection is checked and the download starts; a missing
        /// server response shows the no-connection dialog. When the user declined, the second flag
        /// selects where to go: login when the database is unusable, home otherwise.
        /// </summary>
        private async Task CheckIfUserWantsToUseTheAppAsync(bool isUserWantsToUpdate, bool isBackToLoginBecauseNoDB, bool isJumpToHomeView)
        {
            try
            {
                if (isUserWantsToUpdate)
                {
                    try
                    {
                        CheckIfMobileOrNetworkConnection(isJumpToHomeView);
                    }
                    catch (NoServerResponseException ex)
                    {
                        DebugLogger.LogException(ex, "NoServerResponseExceptionUpdatePageController.CheckIfUserWantsToUseTheAppAsync");
                        ErrorNoInternetConnection();
                    }
                }
                else
                {
                    if (isBackToLoginBecauseNoDB)
                    {
                        await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Login, false);
                    }
                    else
                    {
                        await UserDoesNotWantToUpdateAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.CheckIfUserWantsToUseTheAppAsync");
            }
        }

        /// <summary>
        /// On WiFi the download starts immediately, behind a loading toast. On any other connection
        /// the user is asked on the main thread, and declining leaves the data as it is.
        /// TaskMonitor.Create wraps the toast task, so it is neither awaited nor left unobserved.
        /// </summary>
        private void CheckIfMobileOrNetworkConnection(bool isJumpToHomeView)
        {
            try
            {
                if (Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                {
                    _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_LOADING_UPDATE()));
                    GetUpdates(isJumpToHomeView);
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        _rumbleService.RumbleWarning();
                        var responseDoUpdateCellularConnection = await _displayAlertHelper.GetCustomDisplayAlert(
                        _appConstants.Get_MOBILE_CONNECTION_DETECTED(), _appConstants.Get_MOBILE_CONNECTION_MESSAGE(),
                        _appConstants.Get_BTN_LADEN(), _appConstants.Get_BTN_SPAETER());

                        if (responseDoUpdateCellularConnection)
                        {
                            _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_LOADING_UPDATE()));
                            GetUpdates(isJumpToHomeView);
                        }
                        else if (isJumpToHomeView)
                        {
                            // Declined on the update page: leave it as a declining user does.
                            await CheckIfUserWantsToUseTheAppAsync(false, IsDatabaseEmpty(), isJumpToHomeView);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.CheckIfMobileOrNetworkConnection");
            }
        }

        /// <summary>
        /// Builds the three-task sequence, giving both part tasks callbacks that forward progress
        /// and stage text as "SetProgress" and "SetStep" messages, and passes the navigation flag
        /// to the done task. The status message is sent before the build, so it appears even if
        /// building throws.
        /// </summary>
        private void GetUpdates(bool isJumpToHomeView)
        {
            MessagingCenter.Send<UpdatePageController, String>(this, "SetCurrentActivity", _appConstants.Get_LOADING_UPDATES_MESSAGE());
            try
            {
                sequencer = new StartupTaskBuilder()
                    .Add(new UpdateDBPartOneTask(status => MessagingCenter.Send(this, "SetProgress", status), step => MessagingCenter.Send(this, "SetStep", step)))
                    .Add(new UpdateDBPartTwoTask(status => MessagingCenter.Send(this, "SetProgress", status), step => MessagingCenter.Send(this, "SetStep", step)))
                    .Add(new UpdateDoneTask(isJumpToHomeView))
                    .Build();

                TryUpdateDatabase();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.GetUpdates");
            }
        }

        /// <summary>
        /// Shown when a rollout is pending. The load button starts the download, and the login
        /// button returns to login, because the second argument is true.
        /// </summary>
        private void LoginAfterUpdate(bool isJumpToHomeView)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                _rumbleService.RumbleWarning();
                var responseUserWantsToCountinue = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_NEUE_STOERCODE_VERSION_TITLE(), _appConstants.Get_NEUE_STOERCODE_VERSION_MESSAGE(), _appConstants.Get_BTN_LADEN(), _appConstants.Get_BTN_LOGIN());

                await CheckIfUserWantsToUseTheAppAsync(responseUserWantsToCountinue, true, isJumpToHomeView);
            });
        }

        private void UpdatesAvailable(bool isJumpToHomeView)
        {
            CheckIfUpdateIsNeededAndUpdateIf(isJumpToHomeView);
        }

        /// <summary>
        /// The server count is fetched on the calling thread before the UI work is posted. No
        /// dialog is shown when updates exist; the download path starts directly.
        /// </summary>
        private void CheckIfUpdateIsNeededAndUpdateIf(bool isJumpToHomeView)
        {
            numberOfEntries = CallDBForNewErrorCodes();

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (IsUpdateNeeded())
                {
                    await CheckIfUserWantsToUseTheAppAsync(true, false, isJumpToHomeView);
                }
                else
                {
                    // With nothing new, feedback is given only when the request came from the
                    // popup menu. The flag is reset afterwards, so later automatic checks stay
                    // silent.
                    if (_appConstants.Get_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE())
                    {
                        _rumbleService.RumbleSuccess();
                        await _toastService.ShowNoDispose(_appConstants.Get_KEINE_NEUEN_STOERCODES_MESSAGE());
                        _appConstants.Set_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE(false);
                    }
                }
            });
        }

        private bool IsUpdateNeeded()
        {
            return numberOfEntries > 0 ? true : false;
        }


        /// <summary>
        /// Vibrates with an error, waits for the no-connection alert to close and then sends the
        /// failure text as the current activity.
        /// </summary>
        private void ErrorNoInternetConnection()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                _rumbleService.RumbleError();
                await _dialogHelper.GetDisplayAlert(_appConstants.Get_LOGIN_ERROR_NO_CONNECTION_TITLE(), _appConstants.Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE());
                MessagingCenter.Send<UpdatePageController, String>(this, "SetCurrentActivity", _appConstants.Get_LOADING_UPDATES_FAILED_MESSAGE());
            });
        }

        /// <summary>
        /// Opens the navigation element with Id 0. A navigation error is logged and the user stays
        /// where they are.
        /// </summary>
        private async Task UserDoesNotWantToUpdateAsync()
        {
            try
            {
                await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement { Id = 0 }, true);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "UpdatePageController.UserDoesNotWantToUpdateAsync");
            }
        }
    }
}
