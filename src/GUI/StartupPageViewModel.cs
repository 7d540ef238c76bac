/*
 * Runs the app's startup check and sends the user to the right screen. The view model waits for a
 * "StartAuthentication" message from App. It then checks connectivity on the main thread. With
 * internet it tries to log in with the stored login data and opens the update screen, the main
 * navigation element or the login page. Without internet it hands over to offline mode. Three
 * observable properties show the user what is happening: a loading flag, a running indicator and a
 * status text.
 */
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Services;
using Mopups.Services;
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace Stoercode.GUI;

public partial class StartupPageViewModel : BaseViewModel
{
    /// <summary>
    /// The toolkit generates public IsLoading, RunIndicator and CurrentActivity properties from
    /// these fields, and each one raises change notifications for the page's bindings.
    /// </summary>
    [ObservableProperty]
    private bool isLoading;

    [ObservableProperty]
    private bool runIndicator;

    [ObservableProperty]
    private string currentActivity;

    /// <summary>
    /// These services are resolved in the field initializers, which run before the constructor, so
    /// ServiceHelper must be able to resolve them before the view model is created.
    /// </summary>
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
    private readonly IOfflineModeHelper _offlineModeHelper = ServiceHelper.GetService<IOfflineModeHelper>();
    private readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();

    public StartupPageViewModel()
    {
        Init();
    }

    private void Init()
    {
        InitializeSubscriptions();
    }

    private void InitializeSubscriptions()
    {
        // Authentication does not start when the view model is constructed. It starts only when
        // App publishes this message.
        MessagingCenter.Subscribe<App>(this, "StartAuthentication", (sender) =>
        {
            AuthenticationRoutine();
        });
    }

    private void AuthenticationRoutine()
    {
        // The whole routine runs on the main thread because it sets bound properties and
        // navigates.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            IsLoading = true;

            if(_connectivityService.CheckInternet())
            {
                try
                {
                    CurrentActivity = _appConstants.Get_ONLINE_LICENSE_CHECK();
                    RunIndicator = true;
                    // The loading flag is cleared once the status text and running indicator have
                    // taken over the feedback.
                    IsLoading = false;
                    if (_securityService.TryAuthenticationThroughLoginData())
                    {

                        // The update screen opens when the database is empty or a new version is
                        // out. Otherwise the navigation element with Id 0 opens and the timed auto
                        // update is scheduled.
                        if (IsDatabaseEmptyOrVersionUpdateRolledOut())
                        {
                            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Update, true);
                        }
                        else
                        {
                            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement()
                            {
                                Id = 0
                            }, true);
                            _updateController.DoAutoUpdateAfterSetTime(false);
                        }
                    }
                    else
                    {
                        // If login with the stored data fails, the comes-from-logout flag is reset
                        // to false before the login page is shown.
                        _securityService.SetComesFromLogOut(false);
                        await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Login, true);
                    }
                }
                catch (NoServerResponseException ex)
                {
                    DebugLogger.LogException(ex, "NoServerResponseExceptionAuthenticationRoutine");
                    await RunNoServerResponseExceptionRoutine();
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "AuthenticationRoutine");
                    RunIndicator = false;
                    CurrentActivity = _appConstants.Get_ONLINE_LICENSE_CHECK_FAILED();
                }
            }
            else
            {
                IsLoading = false;
                // Offline mode receives four startup-page texts: no network, last check within 14
                // days, last check not within 14 days, and days left.
                _offlineModeHelper.StartAppInOfflineMode(
                    _appConstants.Get_NO_NETWORK_CONNECTION_START_UP_PAGE(),
                    _appConstants.Get_LAST_CHECK_14_DAYS_START_UP_PAGE(),
                    _appConstants.Get_LAST_CHECK_NOT_14_DAYS_START_UP_PAGE(),
                    _appConstants.Get_DAYS_LEFT_START_UP_PAGE());
            }
        });
    }

    private bool IsDatabaseEmptyOrVersionUpdateRolledOut()
    {
        // Connectivity is checked again here. If it has dropped, the update controller is not
        // asked at all, the method returns false, and the main navigation element is shown.
        return (_connectivityService.CheckInternet()
            && (_updateController.IsDatabaseEmpty() || _updateController.IsVersionUpdateRolledOut()));
    }

    private async Task RunNoServerResponseExceptionRoutine()
    {
        // The device vibrates a warning and the alert is awaited. Only after that do the indicator
        // stop and the failure text appear.
        _rumbleService.RumbleWarning();
        await _dialogHelper.GetDisplayAlert(
                _appConstants.Get_LOGIN_ERROR_NO_CONNECTION_TITLE(),
                _appConstants.Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE(),
                IDialogHelper.State.DEFAULT);

        RunIndicator = false;
        CurrentActivity = _appConstants.Get_ONLINE_LICENSE_CHECK_FAILED();
    }
}
