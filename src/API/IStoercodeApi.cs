/*
 * Declares the app's service contracts: loading and toast overlays, navigation with a breadcrumb
 * trail, audio recording and playback, report transfer, credentials and encryption, database
 * update control, startup tasks and sync-step storage. IStoercodeApi is an accessor hub whose
 * seventeen getter methods each return one service contract. State in INavigationInfo,
 * IUpdateController and IWartungsplanInfo is exposed as Get/Set method pairs instead of
 * properties. INavigator.NavigatableViewModel names the screens that NavigateToAsync and
 * AddBreadCrump accept.
 */
using Mopups.Interfaces;
using System;
using System.Threading.Tasks;

namespace Stoercode.API
{
  public interface IIOSSaveSpaceHelper
  {
    double CalculateIOSSaveSpace(bool isBottom);
  }

  public interface ILoadingService
  {
    /// <summary>
    /// No hide method is declared, so the returned IAsyncDisposable is the caller's only handle on
    /// the shown indicator, which suits await using.
    /// </summary>
    Task<IAsyncDisposable> Show(string loadingText);
  }

  public interface ILogicController
  {
    void ResetBadgeCounter();

    /// <summary>
    /// direction is a free string, and this contract fixes no set of allowed values.
    /// </summary>
    void IndexClick(string direction);

    void RememberInput(string value);

    long CountNonSendInformations();

    void CheckForNotSendMails();

    /// <summary>
    /// ILogicController and IReport both declare TransferAllReportsFromDBAsync with the same
    /// signature, and DeleteAllReportsFromDB below also appears on ILocalTable.
    /// </summary>
    Task TransferAllReportsFromDBAsync();

    void DeleteAllReportsFromDB();
  }

  public interface IMaxHeightWindthHelper
  {
    double CalculateWidthHeight(bool isHeight);
  }

  public interface INavigationInfo
  {
    /// <summary>
    /// Each navigation value is a Get/Set method pair rather than a property.
    /// </summary>
    int GetActiveElementID();

    void SetActiveElementID(int value);

    int GetIndex();

    void SetIndex(int value);

    bool GetIsLoaded();

    void SetIsLoaded(bool value);

    string GetLastButton();

    void SetLastButton(string value);

    bool CanGoBack();

    bool IsEnabled();

    /// <summary>
    /// The enum overload takes the nested INavigator.NavigatableViewModel, not the separate
    /// Stoercode.Services.NavigatableViewModel. The add, remove and reset calls return
    /// List&lt;string&gt;, while GetBreadCrump and the search variants return
    /// IEnumerable&lt;string&gt;.
    /// </summary>
    System.Collections.Generic.List<string> AddBreadCrump(INavigator.NavigatableViewModel viewmodel);

    System.Collections.Generic.List<string> AddBreadCrump(string crumb);

    System.Collections.Generic.List<string> RemoveBreadCrump();

    System.Collections.Generic.List<string> ResetBreadCrump();

    System.Collections.Generic.IEnumerable<string> GetBreadCrump();

    System.Collections.Generic.IEnumerable<string> GetBreadCrumpFromSearch();
    System.Collections.Generic.IEnumerable<string> GetBreadCrumpOnlyFromSearch();

    string GetBreadCrumpString();
  }

  public interface INavigator
  {
    public enum NavigatableViewModel
    {
      Errorcode,
      DataItemDetail,
      Imprint,
      AdditionalDocument,
      NavigationElement,
      SearchResult,
      Startup,
      Update,
      /// <summary>
      /// Setting has no counterpart in Stoercode.Services.NavigatableViewModel, so the two enums'
      /// numeric values differ from here on. For example, Menu is 9 here but 8 there, and casting 9
      /// across yields Favoriten.
      /// </summary>
      Setting,
      Menu,
      Favoriten,
      Codes,
      Wartungsplan,
      WartungsplanObject,
      Login,
      ResetPassword,
      Debug
    }

    void Initialize(Microsoft.Maui.Controls.NavigationPage navigationPage);

    Task GoBackAsync();
    Task GoBackAsync(bool removeBreadCrump);

    bool CanGoBack();

    Task GoToRootAsync();


    Task NavigateToAsync(NavigatableViewModel viewModel, bool replaceRoot = false);

    /// <summary>
    /// Only this array overload requires replaceRoot; the others default it to false and take zero
    /// to five single parameters. NavigateToAsync(vm, true) binds to the first overload with
    /// replaceRoot true, because bool matches exactly. An object[] followed by a bool picks this
    /// overload, so to pass an array as one parameter, cast it to object.
    /// </summary>
    Task NavigateToAsync(NavigatableViewModel viewModel, object[] parameters, bool replaceRoot);

    Task NavigateToAsync(NavigatableViewModel viewModel, object parameter1, bool replaceRoot = false);

    Task NavigateToAsync(NavigatableViewModel viewModel, object parameter1, object parameter2, bool replaceRoot = false);

    Task NavigateToAsync(NavigatableViewModel viewModel, object parameter1, object parameter2, object parameter3, bool replaceRoot = false);

    Task NavigateToAsync(NavigatableViewModel viewModel, object parameter1, object parameter2, object parameter3, object parameter4, bool replaceRoot = false);

    Task NavigateToAsync(NavigatableViewModel viewModel, object parameter1, object parameter2, object parameter3, object parameter4, object paramter5, bool replaceRoot = false);
  }

  public interface IOfflineModeHelper
  {
    /// <summary>
    /// The four message strings are required, and both Action callbacks default to null, so a
    /// caller may pass neither, one or both.
    /// </summary>
    void StartAppInOfflineMode(string messageNoNetwork, string messageMoreThanFourteenDays,
                              string messageLessThanFourteenDays, string messageDaysLeft,
                              Action extraMethodLessThanFourteenDays = null, Action extraMethodMoreThanFourteenDays = null);
  }

  public interface IOrientationDevice
  {
    int GetColumnCount();
  }

  public interface IPeriodicService
  {
    void StartLicenceCheck();
  }

  public interface IRecorder
  {
    void StartRecording();

    void PlayRecording();

    void PlayRecording(byte[] voiceAsByte);

    /// <summary>
    /// StopRecording returns a byte[], the same type PlayRecording(byte[]) accepts, while the
    /// parameterless PlayRecording takes no data from the caller.
    /// </summary>
    byte[] StopRecording();

    bool IsRecorderRunning();

    bool IsPlayerRunning();
  }

  public interface IRecorderPlayer
  {
    Task RecordAsync();

    Task PlayAsync();

    void Stop();

    /// <summary>
    /// Delete receives audio in the same byte[] form that GetRecording returns.
    /// </summary>
    void Delete(byte[] audioFile);

    byte[] GetRecording();
  }

  public interface IReport
  {
    System.Collections.Generic.List<Stoercode.Model.TestResult> GetTransferTestReports();

    void SetTransferTestReports(System.Collections.Generic.List<Stoercode.Model.TestResult> transferTestReports);

    void ExitWartungsplanPage();

    void ExitWartungsplanObjectPage();

    Task CallWartungsplanObjectPage(System.Collections.Generic.List<Stoercode.Model.TestResult> TestReport);

    Task TransferAllReportsFromDBAsync();

    /// <summary>
    /// Takes the same nine strings in the same order as ILocalTable.InsertReportData, with images
    /// and voice passed as strings. The Wartungsplan variant below likewise matches
    /// InsertWartungsplanReportData.
    /// </summary>
    void TransferReportDataDirect(string subject, string content, string image1, string image2, string image3, string image4, string image5, string voiceStream, string version);

    void TransferWartungsplanReportDataDirect(string data, string image1, string image2, string image3, string image4, string image5, string version);

    string CleanForJSON(string s);
  }

  public interface IRumbleService
  {
    void RumbleSuccess();

    void RumbleWarning();

    void RumbleError();
  }

  public interface ISecurityService
  {
    string GetUsername();
    string GetPassword();

    bool GetComesFromLogOut();
    void SetComesFromLogOut(bool isLogOut);

    bool StartBackgroundLicenceUpdate();

    bool IsAccessCheckNeeded();

    bool TryAuthenticationThroughLoginData();
    /// <summary>
    /// The parameterless overload takes no credentials from the caller, while this one takes them
    /// explicitly; both report the outcome only as a bool.
    /// </summary>
    bool TryAuthenticationThroughLoginData(string username, string password);

    bool CheckAuthentification(string username, string password);

    bool DeleteCredentials();

    bool DeletePassword();

    string Decrypt(string textToDecrypt);
    string Encrypt(string textToEncrypt);

    string GenerateSalt();
  }

  public interface IStartupTask
  {
    Task<bool> CanRunAsync();
    Task RunAsync();
  }

  public interface IStartupTaskSequencer
  {
    Task StartAsync();
  }

  public interface IStoercodeApi
  {
    /// <summary>
    /// Seventeen getters, one per contract; ILoadingService, INavigator, IToastService and
    /// ILogicController are not reachable through this interface.
    /// </summary>
    IAlphanumComparatorFast GetAlphanumComparatorFast();

    IAppConstants GetAppConstants();

    IBiometricAuthenticateService GetBiometricAuthenticateService();

    IBiometricPieAuthenticate GetBiometricPieAuthenticate();

    ICameraPicture GetCameraPicture();

    IConverter GetConverter();

    IDatabaseConnection GetDatabaseConnection();

    IDialogHelper GetDialogHelper();

    IMainTemplateViewModel GetMainTemplateViewModel();

    IOfflineModeHelper GetOfflineModeHelper();

    IOrientationDevice GetOrientationDevice();

    IRecorderPlayer GetRecorderPlayer();

    IReport GetReport();

    IRumbleService GetRumbleService();

    ISecurityService GetSecurityService();

    IUpdateController GetUpdateController();

    IWartungsplanInfo GetWartungsplanInfo();
  }

  public interface ISyncProcess
  {
    /// <summary>
    /// Both parts of a step are saved as strings, while LoadSyncStep returns a typed SyncStep.
    /// ILocalTable separately declares GetSyncStep and InsertSyncStepAsync.
    /// </summary>
    void SaveSyncStep(string action, string offset);
    Stoercode.Datatypes.SyncStep LoadSyncStep();
  }

  public interface IToastService
  {
    /// <summary>
    /// ShowNoDispose returns a plain Task and hands back no handle, unlike Show, which returns an
    /// IAsyncDisposable.
    /// </summary>
    Task ShowNoDispose(string toastText);

    Task<IAsyncDisposable> Show(string toastText); 
  }

  public interface IUpdateController
  {
    bool GetIsUpdateRunning();
    void SetIsUpdateRunning(bool isUpdateRunning);

    double GetProgressBarProgress();
    void SetProgressBarProgress(double progressBarProgress);

    bool IsDatabaseEmpty();

    /// <summary>
    /// UpdateRoutine, UpdateDone and DoAutoUpdateAfterSetTime share the isJumpToHomeView flag.
    /// </summary>
    void UpdateRoutine(bool isJumpToHomeView);

    /// <summary>
    /// Each part receives a double callback and a string callback; the implementation decides when
    /// and how often to call them.
    /// </summary>
    void UpdatePartOne(System.Action<double> action, System.Action<string> step);

    void UpdatePartTwo(System.Action<double> action, System.Action<string> step);

    void UpdateDone(bool isJumpToHomeView);

    bool AreUpdatesAvailable();

    int GetNumberOfErrorCodes();

    int CallDBForNewErrorCodes();

    bool IsVersionUpdateRolledOut();

    void DoAutoUpdateAfterSetTime(bool isJumpToHomeView);

    Task RepairWartungsChecklistenAsync();
    
    void RepairLogoData();

    Task RepairErrorCodesAsync();

    Task RepairDatabaseAsync();

    void LoadErrorCodesInBackground();
  }

  public interface IWartungsplanInfo
  {
    int GetWartungsplanId();
    void SetWartungsplanId(int wartungsplanId);

    int GetActualTaskID();
    void SetActualTaskID(int actualTaskID);
  }

  public interface IWartungsplanPageViewModel
  {
    /// <summary>
    /// IWartungsplanInfo declares GetActualTaskID with the same signature.
    /// </summary>
    int GetActualTaskID();
  }
}
