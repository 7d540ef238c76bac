/*
 * Decides what happens when the app starts offline. If the offline trigger is set, the user is
 * sent to login with a warning. Otherwise the app opens the navigation element with Id 0, or runs
 * a caller's callback, and shows the offline trigger count. The login page view model starts this
 * through the StartAppInOfflineMode message, which only the first instance built handles.
 */
using Microsoft.Maui.ApplicationModel;
using Stoercode.API;
using Stoercode.Datatypes;
using System;

namespace Stoercode.Logic.HelperClasses;

public class OfflineModeHelper : IOfflineModeHelper
{
    private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly ICameraPicture _cameraPicture = ServiceHelper.GetService<ICameraPicture>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();

    /// <summary>
    /// Shared by all instances, so only the first OfflineModeHelper registers the message handler
    /// and later ones add none.
    /// </summary>
    private static bool isInitializeSubscriptions;

    public OfflineModeHelper()
    {
        if (!isInitializeSubscriptions)
        {
            //die Subscription erstellen
            InitializeSubscriptions();

            isInitializeSubscriptions = true;
        }
    }

    /// <summary>
    /// The optional callbacks let callers change the default: the first replaces the root
    /// navigation and the second runs before the forced login. Everything runs on the main thread
    /// because it navigates and shows alerts.
    /// </summary>
    public void StartAppInOfflineMode(string messageNoNetwork, string messageMoreThanFourteenDays, string messageLessThanFourteenDays, string messageDaysLeft, Action extraMethodLessThanFourteenDays = null, Action extraMethodMoreThanFourteenDays = null)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            // A set offline trigger ends offline use: the app goes to Login with a warning
            // vibration and alert.
            if (_databaseConnection.GetLocalTable().CheckOfflineTrigger())
            {
                extraMethodMoreThanFourteenDays?.Invoke();

                _securityService.SetComesFromLogOut(false);
                await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Login, true);

                _rumbleService.RumbleWarning();
                _ = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_OFFLINE_AFTER_THREE_DAYS_TITLE(), _appConstants.Get_OFFLINE_AFTER_THREE_DAYS_MESSAGE(), _appConstants.Get_BTN_OK());
            }
            else if (_cameraPicture.GetIsMediaPickerNotInProgress())
            {
                // This branch needs no media picker in progress; if one is and the trigger is not
                // set, the call does nothing. A given callback replaces the default navigation to
                // element Id 0.
                if (extraMethodLessThanFourteenDays is not null)
                {
                    extraMethodLessThanFourteenDays();
                }
                else
                {
                    await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement() { Id = 0 }, true);
                }

                _rumbleService.RumbleSuccess();
                // The message is built from the offline trigger count read from the local table.
                _ = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_YOUR_OFFLINE_MESSAGE(), _appConstants.Get_OFFLINE_MODE_MESSAGE(_databaseConnection.GetLocalTable().GetOfflineTriggerCount()), _appConstants.Get_BTN_OK());
            }
        });
    }

    private void InitializeSubscriptions()
    {
        Microsoft.Maui.Controls.MessagingCenter.Subscribe<GUI.LoginPageViewModel>(this, "StartAppInOfflineMode", _ =>
         {
             // Fills the message parameters from app constants and passes no callbacks, so the
             // default login and root navigation apply.
             StartAppInOfflineMode(_appConstants.Get_OFFLINE_MODE_AUTHENTICATION_SUCCESSFULL(), _appConstants.Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_MORE_THAN_14_DAYS(), _appConstants.Get_OFFLINE_MODE_LAST_OFFLINE_CHECK_LESS_THAN_14_DAYS(), _appConstants.Get_OFFLINE_MODE_DAYS_TILL_LOGOUT());
         });
    }
}
