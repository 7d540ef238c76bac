using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Interfaces;
using Mopups.Services;
using Sharpnado.Tasks;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;
using static Stoercode.API.INavigator;

namespace Stoercode.GUI;

public partial class PopupMenuPageViewModel : BaseViewModel
{
    /// <summary>
    /// Field initializers run before the constructor body, so every service is already resolved
    /// when Init reads from it.
    /// </summary>
    readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
    readonly IPopupNavigation _popupNavigation = ServiceHelper.GetService<IPopupNavigation>();
    readonly ILogicController _logicController = ServiceHelper.GetService<ILogicController>();
    readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
    readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
    readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();

    /// <summary>
    /// Each [ObservableProperty] field gets a generated property with change notification
    /// (versionNumber becomes VersionNumber). The code assigns the generated properties so bound
    /// views update.
    /// </summary>
    [ObservableProperty]
    string versionNumber;
    [ObservableProperty]
    string copyrightLabel;
    [ObservableProperty]
    long badgeCounter;
    [ObservableProperty]
    bool isBadgeVisible;
    [ObservableProperty]
    bool isNewUpdatesVisibile;
    [ObservableProperty]
    bool isNoNewUpdatesVisibile;
    [ObservableProperty]
    string popupLabel;
    [ObservableProperty]
    string numberOfNewStoercodes;
    [ObservableProperty]
    string checkConnection;
    [ObservableProperty]
    Color setConnectionColor;

    /// <summary>
    /// Navigation commands close the menu first and then show the loading scope. The `await using`
    /// scope lasts until the end of the try block, so the loading indicator stays up until
    /// NavigateToAsync finishes.
    /// </summary>
    [RelayCommand]
    async Task EinstellungenAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await PopAsync();

            await using var scope = await _loadingService.Show("Einstellungen...");

            await _navigator.NavigateToAsync(NavigatableViewModel.Menu, false);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(EinstellungenAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    async Task FavoritenAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await PopAsync();

            await using var scope = await _loadingService.Show("Favoriten...");

            await _navigator.NavigateToAsync(NavigatableViewModel.Favoriten, false);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(FavoritenAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    async Task UpdateAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await PopAsync();

            TriggerUpdate();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(UpdateAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    async Task ImpressumAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await PopAsync();

            await using var scope = await _loadingService.Show("Impressum...");

            await _navigator.NavigateToAsync(NavigatableViewModel.Imprint, false);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ImpressumAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    async Task AbmeldenAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await PopAsync();

            // DoubleCheckLogOut only queues the dialog on the main thread and returns at once. The
            // finally block therefore clears IsBusy while the alert is still open.
            DoubleCheckLogOut();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(AbmeldenAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// The menu stays open while reports are sent, with the loading indicator above it. If the
    /// transfer throws, the reset message is not sent and the menu is not closed.
    /// </summary>
    [RelayCommand]
    public async Task SendOpenReportsAsync()
    {
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;

            await using var scope = await _loadingService.Show("Sende...");

            await _logicController.TransferAllReportsFromDBAsync();
            // This is sent only after the transfer returns without throwing, so the badge is not
            // reset when sending fails.
            MessagingCenter.Send(this, "ResetBadgeCounter");
            await PopAsync();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(SendOpenReportsAsync));
        }
        finally
        {
            IsBusy = false;
        }
    }

    public PopupMenuPageViewModel()
    {
        Init();
    }

    void Init()
    {
        InitializeParamerters();
    }

    void InitializeParamerters()
    {
        try
        {
            // These values show until the background check below replaces NumberOfNewStoercodes
            // with a count-based text.
            NumberOfNewStoercodes = _appConstants.Get_SEARCH_NEW_ERROR_CODES();
            VersionNumber = _appConstants.Get_APP_VERSION();
            CopyrightLabel = _appConstants.Get_VERSION_INFO_COPYRIGHT();
            // SetLabelForUpdatesInPopupMenu reads this count later to decide whether the badge
            // shows.
            BadgeCounter = _logicController.CountNonSendInformations();

            // The connection label and colour are set on the main thread. Each line makes its own
            // connectivity check.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                CheckConnection = _connectivityService.CheckInternet() ? _appConstants.Get_IS_ONLINE() : _appConstants.Get_IS_OFFLINE();
                SetConnectionColor = _connectivityService.CheckInternet() ? Colors.Green : Colors.Red;
            });

            // When offline the error-code count keeps its constant text, and only the badge
            // visibility is updated.
            TaskMonitor.Create(Task.Run(() =>
            {
                if (_connectivityService.CheckInternet())
                {
                    GetNewStoercodesIfAny(numberOfNewErrorCodes: _updateController.CallDBForNewErrorCodes());

                    SetLabelForUpdatesInPopupMenu();
                }
                else
                {
                    SetLabelForUpdatesInPopupMenu();
                }
            })).Start();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(InitializeParamerters));
        }
    }

    void TriggerUpdate()
    {
        try
        {
            // When offline nothing happens and no toast is shown. The toast below appears only
            // when a step in this block throws.
            if (_connectivityService.CheckInternet())
            {
                // Both flags are set before UpdateRoutine starts, so they are in place while it
                // runs.
                _appConstants.Set_RESET_UPDATE_NOTIFICATION(true);

                _appConstants.Set_IS_COMMING_FROM_POPUP_MENU_AND_ASKING_FOR_UPDATE(true);
                _updateController.UpdateRoutine(false);
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(TriggerUpdate));

            TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_UPDATE_NOT_DONE()));
        }
    }

    /// <summary>
    /// Runs as an async lambda on the main thread. The device gives a warning rumble before the
    /// confirmation alert, and navigation to Login happens only when the first (logout) button is
    /// chosen.
    /// </summary>
    void DoubleCheckLogOut() => MainThread.BeginInvokeOnMainThread(async () =>
    {
        _rumbleService.RumbleWarning();

        if (await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_LOG_OFF_TITLE(),
                                                            _appConstants.Get_LOG_OFF_MESSAGE(),
                                                            _appConstants.Get_BTN_LOGOUT(),
                                                            _appConstants.Get_BTN_CANCEL()))
        {
            await PopAsync();

            _securityService.SetComesFromLogOut(false);

            await _navigator.NavigateToAsync(NavigatableViewModel.Login, true);
        }
    });

    /// <summary>
    /// Picks the label by count: 0 gives "KEINE NEUEN STÖRCODES", 1 gives "1 NEUER STÖRCODE", 5
    /// gives "5 NEUE STÖRCODES". Any other value, negative ones too, takes the last branch.
    /// </summary>
    void GetNewStoercodesIfAny(int numberOfNewErrorCodes)
    {
        if (IsNoNewStoercode(numberOfNewErrorCodes))
        {
            NumberOfNewStoercodes = "KEINE NEUEN STÖRCODES";
        }
        else if (IsOnlyOneStoercode(numberOfNewErrorCodes))
        {
            NumberOfNewStoercodes = string.Concat(numberOfNewErrorCodes.ToString(), " NEUER STÖRCODE");
        }
        else
        {
            NumberOfNewStoercodes = string.Concat(numberOfNewErrorCodes.ToString(), " NEUE STÖRCODES");
        }
    }

    bool IsOnlyOneStoercode(int errorCount) => errorCount == 1;

    bool IsNoNewStoercode(int errorCount) => errorCount == 0;

    /// <summary>
    /// The badge shows only for a positive count: 3 unsent reports makes it visible, and 0 hides
    /// it.
    /// </summary>
    void SetLabelForUpdatesInPopupMenu()
    {
        if (BadgeCounter > 0)
            IsBadgeVisible = true;
        else
            IsBadgeVisible = false;
    }

    /// <summary>
    /// Only the topmost PopupMenuPage on the popup stack is removed. If there is none, or the stack
    /// or service is null, the method does nothing, so commands may call it more than once.
    /// </summary>
    async Task PopAsync()
    {
        // the menu itself: a loading popup or toast above it stays until its own dispose
        var menu = _popupNavigation?.PopupStack?.OfType<PopupMenuPage>().LastOrDefault();
        if (menu != null)
        {
            await _popupNavigation.RemovePageAsync(menu, true);
        }
    }
}
