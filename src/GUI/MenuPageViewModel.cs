/*
 * Builds the state behind a settings page. On construction it reads the stored update interval and
 * compression value from the local database and gives every data-status text one placeholder
 * value. When the user confirms a check, CheckDataBase reads a total per table from the remote
 * table and a row count from the local table, and turns each pair into a status word. The three
 * repair commands run an update-controller repair first and then the same check. Picker and
 * compression changes are written back to local storage at once through the generated change
 * hooks, and all commands share the inherited IsBusy flag as a guard.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;
using Stoercode.Persistence;

namespace Stoercode.GUI;

public partial class MenuPageViewModel : BaseViewModel
{
    #region Fields

    /// <summary>
    /// Services are resolved once through ServiceHelper in field initializers, which run before the
    /// constructor body, so Init can already use _appConstants and _databaseConnection.
    /// </summary>
    private readonly IDebugService _debugService = ServiceHelper.GetService<IDebugService>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly ILogicController _logicController = ServiceHelper.GetService<ILogicController>();
    private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();

    /// <summary>
    /// Holds the five interval labels in the order SelectedIndex uses; each label's position must
    /// match the case numbers in SaveUpdateDatabaseInterval and the ranges in
    /// LoadUpdateDatabaseInterval.
    /// </summary>
    [ObservableProperty] private List<string> intervalOfUpdate = new();
    /// <summary>
    /// Each Count property is a status word shown for one data table; it starts as the same
    /// placeholder text and is replaced with the result of CheckDbNumbersVsApiNumbers,
    /// CheckNotSendReports or CheckLogoData once CheckDataBase runs.
    /// </summary>
    [ObservableProperty] private string? countErrorCodes;
    [ObservableProperty] private string? countNavigationElements;
    [ObservableProperty] private string countNavigationElementsToErrorCodes;
    [ObservableProperty] private string? countContactData;
    [ObservableProperty] private string countAccessData;
    [ObservableProperty] private string? countConfigData;
    [ObservableProperty] private string? countVendorNote;
    [ObservableProperty] private string? countManual;
    [ObservableProperty] private string? countSparePartData;
    [ObservableProperty] private string? countLogoData;
    [ObservableProperty] private string? countCategoriePicture;
    [ObservableProperty] private string countWartungsplan;
    [ObservableProperty] private string countWartungsplanStep;
    [ObservableProperty] private string countWartungsplanTask;
    [ObservableProperty] private string? countWartungsplanToModel;
    [ObservableProperty] private string? countReportData;
    [ObservableProperty] private string? countWartungsplanReportData;
    [ObservableProperty] private string? titlePicker;
    /// <summary>
    /// Index 0 to 4 into IntervalOfUpdate; every change is persisted as a tick count through
    /// OnSelectedIndexChanged.
    /// </summary>
    [ObservableProperty] private long selectedIndex;
    /// <summary>
    /// Stored and loaded as a raw long with no mapping, unlike SelectedIndex.
    /// </summary>
    [ObservableProperty] private long selectedKomprimierung;

    #endregion


    #region Constructor

    /// <summary>
    /// Loading runs in the constructor, so every new instance reads local storage at once; no
    /// remote counts are read until a check is confirmed.
    /// </summary>
    public MenuPageViewModel()
    {
        Init();
    }

    private void Init()
    {
        InitializeParamerters();
    }

    #endregion

    #region Init

    private void InitializeParamerters()
    {
        // Assigning through the generated property fires OnSelectedIndexChanged whenever the
        // loaded index differs from the default 0, which writes the interval back in its mapped
        // form; for example a stored 3 days loads as index 1 and is then saved as 5 days.
        SelectedIndex = LoadValue();
        SelectedKomprimierung = LoadStatus();
        // Every status starts with the same constant text so the page shows a defined value before
        // any check has run.
        CountErrorCodes = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountNavigationElements = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountNavigationElementsToErrorCodes = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountWartungsplan = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountWartungsplanStep = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountWartungsplanTask = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountWartungsplanToModel = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountContactData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountAccessData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountConfigData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountVendorNote = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountManual = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountSparePartData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountCategoriePicture = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountReportData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountWartungsplanReportData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();
        CountLogoData = _appConstants.Get_STATUS_UNGEPRÜFT_SETTINGS();

        // Must come after SelectedIndex is loaded, because the picker title is taken from the list
        // at that index.
        SetIntervalOfUpdate();
    }

    /// <summary>
    /// Runs synchronously, reading one remote-table total and one local-table count per table in a
    /// fixed sequence; callers wrap it in the loading overlay.
    /// </summary>
    private void CheckDataBase()
    {
        //ERRORCODES
        int countErrorCodesAPI =
            _databaseConnection
                .GetRemoteTable()
                .GetErrorcodeCountTotalFromApi();

        int countErrorCodesAPILocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.ERRORCODE);

        // CheckDbNumbersVsApiNumbers takes the remote total first and the local count second;
        // swapping them turns UPDATE into OK.
        CountErrorCodes =
            CheckDbNumbersVsApiNumbers(countErrorCodesAPI, countErrorCodesAPILocal);

        //NAVIGATION ELEMENTS
        int countNavigationElementsAPI =
            _databaseConnection
                .GetRemoteTable()
                .GetNavigationElementsCountTotalFromApi();

        int countNavigationElementsAPILocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.NAVIGATION_ELEMENT);

        CountNavigationElements =
            CheckDbNumbersVsApiNumbers(countNavigationElementsAPI, countNavigationElementsAPILocal);

        //NAVIGATION ELEMENTS TO ERROR CODES
        int countNavigationElementsToErrorCodesApi =
            _databaseConnection
                .GetRemoteTable()
                .GetNavigationElementToErrorCodeRelationCountTotalFromApi();

        int countNavigationElementsToErrorCodesApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.NAVIGATION_ELEMENT_TO_ERROR_CODE_RELATION);

        CountNavigationElementsToErrorCodes =
            CheckDbNumbersVsApiNumbers(countNavigationElementsToErrorCodesApi,
                countNavigationElementsToErrorCodesApiLocal);

        //WARTUNGSLISTEN
        int countWartungslistenApi =
            _databaseConnection
                .GetRemoteTable()
                .GetWartungsplanCountTotalFromApi();

        int countWartungslistenApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.WARTUNGSPLAN);

        CountWartungsplan =
            CheckDbNumbersVsApiNumbers(countWartungslistenApi, countWartungslistenApiLocal);

        

        // WARTUNGSLISTEN_STEPS (Checklisten)
        int countWartungsListenStepsApi =
            _databaseConnection
                .GetRemoteTable()
                .GetWartungsplanStepCountTotalFromApi();

        int countWartungsListenStepsApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.WARTUNGSPLAN_STEP);

        CountWartungsplanStep =
            CheckDbNumbersVsApiNumbers(countWartungsListenStepsApi, countWartungsListenStepsApiLocal);

        //WARTUNGSLISTEN_STEPS_TO_ERROR_STEPS (Aufgaben)
        int countWartungsListenTasksApi =
            _databaseConnection
                .GetRemoteTable()
                .GetWartungsplanTaskCountTotalFromApi();

        int countWartungsListenTasksApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.WARTUNGSPLAN_TASK);

        CountWartungsplanTask =
            CheckDbNumbersVsApiNumbers(countWartungsListenTasksApi, countWartungsListenTasksApiLocal);

        //WARTUNGSLISTEN_TO_MODEL
        int countWartungsListenToModellApi =
            _databaseConnection
                .GetRemoteTable()
                .GetWartungsplanToModelCountTotalFromApi();

        int countWartungsListenToModelApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.WARTUNGSPLAN_TO_MODEL);

        CountWartungsplanToModel = CheckDbNumbersVsApiNumbers(countWartungsListenToModellApi,
            countWartungsListenToModelApiLocal);

        // CONTACT_DATA
        int countContactDataApi =
            _databaseConnection
                .GetRemoteTable()
                .GetContactDataCountTotalFromApi();

        int countContactDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.CONTACT_DATA);

        CountContactData = CheckDbNumbersVsApiNumbers(countContactDataApi, countContactDataApiLocal);

        // ACCESS DATA
        int countAccessDataApi =
            _databaseConnection
                .GetRemoteTable()
                .GetAccessDataCountTotalFromApi();

        int countAccessDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.ACCESS_DATA);

        CountAccessData = CheckDbNumbersVsApiNumbers(countAccessDataApi, countAccessDataApiLocal);

        //CONFIG DATA
        int countConfigDataApi = _databaseConnection
            .GetRemoteTable()
            .GetDocumentsCountTotalFromApi();

        // The manuals total read here is reused by the manuals section further down, so that
        // section relies on this one running first.
        int countManualsApi =
            _databaseConnection
                .GetRemoteTable()
                .GetManualsCountTotalFromApi();

        int countConfigDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.MANUAL);

        // Documents and manuals are summed on the remote side and compared with the single local
        // MANUAL table; e.g. 40 documents plus 60 manuals against 100 local rows gives "OK".
        CountConfigData =
            CheckDbNumbersVsApiNumbers(countConfigDataApi + countManualsApi, countConfigDataApiLocal);

        //VENDOR NOTES
        int countVendorNoteApi =
            _databaseConnection
                .GetRemoteTable()
                .GetVendorNotesCountTotalFromApi();

        int countVendorNoteApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.VENDOR_NOTE);

        CountVendorNote = CheckDbNumbersVsApiNumbers(countVendorNoteApi, countVendorNoteApiLocal);

        //MANUALS
        int countManualsApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.MANUAL);

        // Gets the same remote sum and reads the same local table as the config check, so
        // CountManual and CountConfigData match unless the local count changes between the two
        // reads.
        CountManual = CheckDbNumbersVsApiNumbers(countManualsApi + countConfigDataApi, countManualsApiLocal);

        //SPAREPART DATA
        int countSparePartDataApi =
            _databaseConnection
                .GetRemoteTable()
                .GetSparepartsCountTotalFromApi();

        int countSparePartDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.SPAREPART_DATA);

        CountSparePartData = CheckDbNumbersVsApiNumbers(countSparePartDataApi, countSparePartDataApiLocal);

        //CATEGORY PICTURES
        int countCategoriePictureApi =
            _databaseConnection
                .GetRemoteTable()
                .GetCategoryPicturesCountTotalFromApi();

        int countCategoriePictureApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.CATEGORY_PICTURE);

        CountCategoriePicture =
            CheckDbNumbersVsApiNumbers(countCategoriePictureApi, countCategoriePictureApiLocal);
        
        //REPORTS
        int countReportDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.REPORT_DATA);

        // Reports have no remote counterpart; any stored local row means something is still
        // waiting to be sent.
        CountReportData = CheckNotSendReports(countReportDataApiLocal);
        
        //CHECKLISTEN
        int countWartungsplanReportDataApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.WARTUNGSPLAN_REPORT_DATA);

        CountWartungsplanReportData = CheckNotSendReports(countWartungsplanReportDataApiLocal); 
        
        //LOGO
        int countLogoApiLocal =
            _databaseConnection
                .GetLocalTable()
                .GetDatabaseCount(DBs.LOGO_DATA);

        // The logo status depends only on the local row count.
        CountLogoData = CheckLogoData(countLogoApiLocal); 
    }

    /// <summary>
    /// Turns a remote/local pair into a status word: a remote total above the local count means
    /// rows are missing, e.g. 120 remote and 118 local gives "UPDATE"; equal counts, or more local
    /// rows such as 118 remote and 120 local, give "OK".
    /// </summary>
    private string CheckDbNumbersVsApiNumbers(int apiNumber, int localNumber)
    {
        if (apiNumber - localNumber > 0)
        {
            return "UPDATE";
        }

        if (localNumber - apiNumber > 0)
        {
            return "OK";
        }

        if (apiNumber - localNumber == 0)
        {
            return "OK";
        }

        return "UNBEKANNT";
    }
    
    /// <summary>
    /// Zero local rows gives "OK"; one or more, e.g. 3 unsent reports, gives "SENDEN".
    /// </summary>
    private string CheckNotSendReports(int localNumber)
    {
        if (localNumber > 0)
        {
            return "SENDEN";
        }
        
        return "OK";
    }
    
    /// <summary>
    /// Zero or one local logo row gives "OK"; two or more, for example 2, give "UPDATE".
    /// </summary>
    private string CheckLogoData(int localNumber)
    {
        //LogoData didnt exist before, update for first time was needed with no error
        if (localNumber == 0 || localNumber == 1)
        {
            return "OK";
        }
        return "UPDATE";
        
    }

    #endregion

    #region PickerMethods

    /// <summary>
    /// Fills the picker labels and sets the title from the label at SelectedIndex; it appends on
    /// every run, and in this class only InitializeParamerters calls it, once per instance.
    /// </summary>
    private void SetIntervalOfUpdate()
    {
        IntervalOfUpdate.Add("Täglich");
        IntervalOfUpdate.Add("Alle 5 Tage");
        IntervalOfUpdate.Add("Alle 10 Tage");
        IntervalOfUpdate.Add("Alle 30 Tage");
        IntervalOfUpdate.Add("Nie (schlecht)");
        // LoadUpdateDatabaseInterval only yields 0 to 4, so the index stays within the five
        // labels.
        TitlePicker =
            IntervalOfUpdate.ElementAt((int)SelectedIndex); //Das Title wird verändert, wenn die Picker-Seite geöffnet wird
    }

    #endregion

    #region UpdateMethods

    /// <summary>
    /// Generated hook that runs after SelectedIndex changes to a different value; it maps the index
    /// to days and stores it.
    /// </summary>
    partial void OnSelectedIndexChanged(long value)
    {
        SaveValue(value);
    }

    /// <summary>
    /// Persists the compression value unchanged each time SelectedKomprimierung changes to a
    /// different value.
    /// </summary>
    partial void OnSelectedKomprimierungChanged(long value)
    {
        SaveStatus(value);
    }

    void SaveValue(long value)
    {
        SaveUpdateDatabaseInterval(value);
    }

    /// <summary>
    /// Returns an index from 0 to 4 derived from the stored tick count, not the stored value
    /// itself.
    /// </summary>
    long LoadValue()
    {
        return LoadUpdateDatabaseInterval();
    }

    void SaveStatus(long value)
    {
        UpdateDatabaseUpdateKomprimierung(value);
    }

    long LoadStatus()
    {
        return GetDatabaseUpdateKomprimierung();
    }

    #endregion

    #region DatabaseMethods

    /// <summary>
    /// Maps a picker index to a TimeSpan in ticks and stores it: 0 is 1 day (864,000,000,000
    /// ticks), 1 is 5 days, 2 is 10 days, 3 is 30 days, and 4 ("Nie") is stored as 1000 days. Any
    /// other index falls through the switch, and nothing is written.
    /// </summary>
    private void SaveUpdateDatabaseInterval(long value)
    {
        switch (value)
        {
            case 0:
                UpdateDatabaseUpdateInterval(TimeSpan.FromDays(1).Ticks);
                break;
            case 1:
                UpdateDatabaseUpdateInterval(TimeSpan.FromDays(5).Ticks);
                break;
            case 2:
                UpdateDatabaseUpdateInterval(TimeSpan.FromDays(10).Ticks);
                break;
            case 3:
                UpdateDatabaseUpdateInterval(TimeSpan.FromDays(30).Ticks);
                break;
            case 4:
                UpdateDatabaseUpdateInterval(TimeSpan.FromDays(1000).Ticks);
                break;
        }
    }

    private void UpdateDatabaseUpdateInterval(long time)
    {
        _databaseConnection.GetLocalTable().InsertDatabaseUpdateInterval(time);
    }

    /// <summary>
    /// Reverses SaveUpdateDatabaseInterval by range, not by exact match, so any stored tick count
    /// maps to an index: zero, negative and anything up to 1 day give 0, 7 days gives 2, and
    /// anything above 30 days, including the 1000 days written for index 4, gives 4.
    /// </summary>
    private long LoadUpdateDatabaseInterval()
    {
        long db = GetDatabaseUpdateInterval();

        if (db <= TimeSpan.FromDays(1).Ticks)
        {
            return 0;
        }

        if (db <= TimeSpan.FromDays(5).Ticks)
        {
            return 1;
        }

        if (db <= TimeSpan.FromDays(10).Ticks)
        {
            return 2;
        }

        if (db <= TimeSpan.FromDays(30).Ticks)
        {
            return 3;
        }

        return 4;
    }

    private long GetDatabaseUpdateInterval()
    {
        return _databaseConnection.GetLocalTable().GetDatabaseUpdateInterval();
    }

    /// <summary>
    /// The compression value is passed through as it is; no range is enforced here.
    /// </summary>
    private void UpdateDatabaseUpdateKomprimierung(long status)
    {
        _databaseConnection.GetLocalTable().InsertDatabaseUpdateKomprimierung(status);
    }

    private long GetDatabaseUpdateKomprimierung()
    {
        return _databaseConnection.GetLocalTable().GetDatabaseUpdateKomprimierung();
    }

    #endregion

    #region ClickedEvents

    /// <summary>
    /// Asks for confirmation, then runs CheckDataBase under the loading overlay and reports
    /// completion with a toast; cancelling the dialog leaves all statuses unchanged.
    /// </summary>
    [RelayCommand]
    private async Task CheckDb_Clicked()
    {
        // Returns early while IsBusy is set, so this command does not open a second dialog during
        // that time.
        if (IsBusy)
        {
            return;
        }

        try
        {
            IsBusy = true;

            // The dialog and the database work run on the main thread because they touch the UI
            // and bound properties; the method returns once that work is done.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                _rumbleService.RumbleWarning();

                if (await _displayAlertHelper.GetCustomDisplayAlert("Datenbank prüfen?",
                        "Soll die Datenbank auf Vollständigkeit geprüft werden", "Prüfen",
                        _appConstants.Get_BTN_CANCEL()))
                {
                    // The handle returned by Show is disposed when this block ends, before the
                    // toast below is shown.
                    await using (await _loadingService.Show("Checke DB..."))
                    {
                        CheckDataBase();
                        _rumbleService.RumbleSuccess();
                    }

                    await _toastService.ShowNoDispose("Prüfung abgeschlossen");
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Deletes all stored reports after confirmation and tells the user how many unsent items there
    /// were.
    /// </summary>
    [RelayCommand]
    private async Task Delete_Clicked()
    {
        if (IsBusy)
        {
            return;
        }
        //Bestätigung für löschen einholen, Diese Daten sollten ja noch nie versendet worden sein und weg dürfen

        try
        {
            IsBusy = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                // Counted before the confirmation and the deletion, so the toast reports the
                // number that existed before DeleteAllReportsFromDB ran.
                long couterToDelete = _logicController.CountNonSendInformations();
                _rumbleService.RumbleWarning();

                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_DELETE_BLOCKING_WARTUNGSPLAENE_TITLE(),
                        _appConstants.Get_DELETE_BLOCKING_WARTUNGSPLAENE_MESSAGE(),
                        _appConstants.Get_BTN_DELETE(), _appConstants.Get_BTN_CANCEL()))
                {
                    await using (await _loadingService.Show("Lösche..."))
                    {
                        _logicController.DeleteAllReportsFromDB();
                        // Notifies subscribers to "ResetBadgeCounter" that the unsent items are
                        // gone, with this view model as sender.
                        MessagingCenter.Send(this, "ResetBadgeCounter");
                        _rumbleService.RumbleSuccess();
                    }

                    // The count is appended to the end of the constant text without a separator.
                    await _toastService.ShowNoDispose(
                        _appConstants.Get_DELETED_BLOCKING_WARTUNGSPLAENE_MESSAGE() + couterToDelete.ToString());
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Repairs the checklist module: after confirmation it marks an update as running on the update
    /// controller, awaits the repair, waits one second, re-runs CheckDataBase so the statuses
    /// reflect the repaired tables, and then clears the running mark before the toast.
    /// </summary>
    [RelayCommand]
    private async Task RepairWartungsListen_Clicked()
    {
        if (IsBusy)
        {
            return;
        }

        try
        {
            IsBusy = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                _rumbleService.RumbleWarning();

                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_TITLE(),
                        _appConstants.Get_REPAIR_WARTUNGSCHECKLISTEN_MODUL_MESSAGE(), _appConstants.Get_BTN_CONTINUE(),
                        _appConstants.Get_BTN_CANCEL()))
                {
                    // Set before the repair starts and cleared only after the overlay block ends,
                    // so the update controller sees the running state for the whole repair and
                    // recount.
                    _updateController.SetIsUpdateRunning(true);

                    await using (await _loadingService.Show(_appConstants.Get_REPAIRING_PLACEHOLDER()))
                    {
                        // Awaited so that the recount below starts only after the repair has
                        // finished.
                        await _updateController.RepairWartungsChecklistenAsync();
                        await Task.Delay(1000);
                        CheckDataBase();
                        _rumbleService.RumbleSuccess();
                    }

                    _updateController.SetIsUpdateRunning(false);
                    await _toastService.ShowNoDispose(_appConstants.Get_REPAIRING_WARTUNGS_MODUL_DONE());
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            _updateController.SetIsUpdateRunning(false);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Same sequence as RepairWartungsListen_Clicked, but the update controller repairs the
    /// error-code module and the texts come from the error-code constants.
    /// </summary>
    [RelayCommand]
    private async Task RepairErrorCodes_Clicked()
    {
        if (IsBusy)
        {
            return;
        }

        try
        {
            IsBusy = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                _rumbleService.RumbleWarning();

                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_REPAIR_ERRORCODES_MODUL_TITLE(),
                        _appConstants.Get_REPAIR_ERRORCODES_MODUL_MESSAGE(), _appConstants.Get_BTN_CONTINUE(),
                        _appConstants.Get_BTN_CANCEL()))
                {
                    _updateController.SetIsUpdateRunning(true);

                    await using (await _loadingService.Show(_appConstants.Get_REPAIRING_PLACEHOLDER()))
                    {
                        await _updateController.RepairErrorCodesAsync();
                        await Task.Delay(1000);
                        CheckDataBase();
                        _rumbleService.RumbleSuccess();
                    }

                    _updateController.SetIsUpdateRunning(false);
                    await _toastService.ShowNoDispose(_appConstants.Get_REPAIRING_ERRORCODES_MODUL_DONE());
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            _updateController.SetIsUpdateRunning(false);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Same sequence again for the whole database, using RepairDatabaseAsync and the database
    /// texts.
    /// </summary>
    [RelayCommand]
    private async Task RepairDatabase_Clicked()
    {
        if (IsBusy)
        {
            return;
        }

        try
        {
            IsBusy = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                _rumbleService.RumbleWarning();

                if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_REPAIR_DATABASE_TITLE(),
                        _appConstants.Get_REPAIR_DATABASE_MESSAGE(), _appConstants.Get_BTN_CONTINUE(),
                        _appConstants.Get_BTN_CANCEL()))
                {
                    _updateController.SetIsUpdateRunning(true);

                    await using (await _loadingService.Show(_appConstants.Get_REPAIRING_PLACEHOLDER()))
                    {
                        await _updateController.RepairDatabaseAsync();
                        await Task.Delay(1000);
                        CheckDataBase();
                        _rumbleService.RumbleSuccess();
                    }

                    _updateController.SetIsUpdateRunning(false);
                    await _toastService.ShowNoDispose(_appConstants.Get_REPAIRING_DATABASE_DONE());
                }
            });
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
            _updateController.SetIsUpdateRunning(false);
        }
        finally
        {
            IsBusy = false;
        }
    }

    #region Debugging

    /// <summary>
    /// True only when the current username equals one of two fixed names; GetUsername is called
    /// once per comparison.
    /// </summary>
    public bool ShowDebugOption => _securityService.GetUsername() == "Jane.Doe" || _securityService.GetUsername() == "JDOE";
    /// <summary>
    /// Static, so the debugging state set here can be read without a MenuPageViewModel instance;
    /// only this class can set it.
    /// </summary>
    public static bool DebuggingAktiviert { get; private set; }

    /// <summary>
    /// Opens no page: it flips the debug flag held by _debugService, mirrors it into
    /// DebuggingAktiviert, broadcasts "DebuggingStatusChanged" and shows a toast with the new
    /// state.
    /// </summary>
    [RelayCommand]
    private async Task OpenDebugPage()
    {
        try
        {
            // The new state is taken from the service's current value, not from
            // DebuggingAktiviert, so the static property is brought back in line with the service
            // on every toggle.
            bool newState = !_debugService.IsDebuggingEnabled();
            _debugService.SetDebuggingEnabled(newState);
            DebuggingAktiviert = newState;
            MessagingCenter.Send(this, "DebuggingStatusChanged");
            await _toastService.ShowNoDispose($"Debugging {(DebuggingAktiviert ? "aktiviert" : "deaktiviert")}");
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e);
        }
    }

    #endregion

    #region login UI

    /// <summary>
    /// Each of these getters returns a constant false and never raises a change notification.
    /// </summary>
    public bool SearchButtonVisibility => false;
    public bool MenuButtonVisibility => false;
    public bool BadgeVisibility => false;

    #endregion
    
    public Button? RotatingArrows;

    #endregion
}
