/*
 * Tracks the reports still waiting in the local database, offers to send them and reports the
 * result through vibration, a toast, an alert and the badge counter. Other parts reach it through
 * MessagingCenter: the codes page view model starts the outbox check and Report senders ask for a
 * badge reset. The class itself publishes SetBadgeCounter, IndexClick, RememberInput and
 * SetIsFirstStart. Transfers and deletions both end in CheckAllSend, which recounts the outbox and
 * updates the badge on the main thread.
 */
using Acr.UserDialogs;
using Stoercode.API;
using System;
using System.Threading.Tasks;

namespace Stoercode.Logic.HelperClasses;

public class LogicController : ILogicController
{
    private readonly IReport _reportService = ServiceHelper.GetService<IReport>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
    private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
    private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
    private readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();

    /// <summary>
    /// Static, so it is shared by all instances: only the first LogicController built registers the
    /// MessagingCenter handlers, with that instance as subscriber. Later instances add no second
    /// handler for the same message.
    /// </summary>
    private static bool isInitializeSubscriptions;

    public LogicController()
    {
        if (!isInitializeSubscriptions)
        {
            //die Subscription erstellen
            InitializeSubscriptions();

            isInitializeSubscriptions = true;
        }
    }

    private void InitializeSubscriptions()
    {
        // The string payload from the codes page is ignored; the message only starts the outbox
        // check.
        Microsoft.Maui.Controls.MessagingCenter.Subscribe<GUI.CodesPageViewModel, string>(this, "CheckForNotSendMails", (_, _) =>
        {
            CheckForNotSendMails();
        });

        Microsoft.Maui.Controls.MessagingCenter.Subscribe<Report>(this, "ResetBadgeCounter", _ =>
        {
            ResetBadgeCounter();
        });
    }

    /// <summary>
    /// Adds both outbox counts and publishes the total, e.g. 2 reports and 1 Wartungsplan report
    /// give a badge of 3.
    /// </summary>
    public void ResetBadgeCounter()
    {
        var reportCount = GetReportCount();
        var wartungsplanReportCount = GetWartungsplanReportCount();

        var sum = reportCount + wartungsplanReportCount;
        Microsoft.Maui.Controls.MessagingCenter.Send(this, "SetBadgeCounter", sum);
    }

    public void IndexClick(string direction)
    {
        Microsoft.Maui.Controls.MessagingCenter.Send(this, "IndexClick", direction);
    }

    public void RememberInput(string value)
    {
        Microsoft.Maui.Controls.MessagingCenter.Send(this, "RememberInput", value);
    }

    public void CheckForNotSendMails()
    {
        //damit der Dialog in einem eigenen Thread im Hintergrund gestartet wird
        _ = Task.Run(async () =>
        {
            // The shared dialog flag keeps a second call from stacking another confirm dialog
            // while one is open; with an empty outbox no dialog is shown at all.
            if (!_dialogHelper.GetIsDialogOpen() && CountNonSendInformations() >= 1)
            {
                // Set before the await so that a call arriving while the user decides sees the
                // dialog as open.
                _dialogHelper.SetIsDialogOpen(true);

                ConfirmConfig confirmConfig = new()
                {
                    CancelText = "Nein",
                    OkText = "Ja",
                    Title = "Es sind noch Daten im Postausgang?",
                    Message = "Möchten Sie diese jetzt übertragen? Achtung! Dieser Vorgang kann einige Minuten dauern."
                };

                try
                {
                    // Yes starts the transfer of every stored report; No just closes the dialog
                    // and leaves the outbox for the next check.
                    bool answer = await UserDialogs.Instance.ConfirmAsync(confirmConfig);
                    if (answer)
                    {
                        // hier werden alle Mails versendet
                        await TransferAllReportsFromDBAsync();
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, nameof(CheckForNotSendMails));
                }
                // Outside the try, so the flag is cleared after a declined dialog, a finished
                // transfer or a caught exception alike.
                _dialogHelper.SetIsDialogOpen(false);
            }

            // Sent on every run, whether or not a dialog was shown.
            Microsoft.Maui.Controls.MessagingCenter.Send(this, "SetIsFirstStart", false);
        });
    }

    /// <summary>
    /// Sum of both outbox tables; it decides whether to ask the user and, after a transfer, whether
    /// anything remained.
    /// </summary>
    public long CountNonSendInformations()
    {
        var reportCount = GetReportCount();
        var wartungsplanReportCount = GetWartungsplanReportCount();
        return reportCount + wartungsplanReportCount;
    }

    public async Task TransferAllReportsFromDBAsync()
    {
        // Without internet nothing is sent, and no message or badge update follows.
        if (_connectivityService.CheckInternet())
        {
            await _reportService.TransferAllReportsFromDBAsync();
            // true marks this as a transfer, so a fully emptied outbox earns the success feedback.
            CheckAllSend(true);
        }
    }

    public void DeleteAllReportsFromDB()
    {
        _databaseConnection.GetLocalTable().DeleteAllReportsFromDB();
        // false suppresses the success rumble and toast after deleting; the badge is still reset.
        CheckAllSend(false);
    }

    private long GetReportCount()
    {
        return _databaseConnection.GetLocalTable().GetReportCount();
    }

    private long GetWartungsplanReportCount()
    {
        return _databaseConnection.GetLocalTable().GetWartungsplanReportCount();
    }

    /// <summary>
    /// Recounts after the operation: zero left is treated as success, anything left as an
    /// incomplete transfer. UI work goes through BeginInvokeOnMainThread because this can run on
    /// the background task started by CheckForNotSendMails.
    /// </summary>
    private void CheckAllSend(bool isNotAfterDeleting)
    {
        if (CountNonSendInformations() == 0)
        {
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (isNotAfterDeleting)
                {
                    //Erfolg Rumble und Rumble ausfürhen
                    _rumbleService.RumbleSuccess();
                    await _toastService.ShowNoDispose(_appConstants.Get_REPORT_SENDING_SUCCESSFULLY_MESSAGE());
                }

                // Badge zurücksetzen
                ResetBadgeCounter();
            });
        }
        else
        {
            // Some reports remain: a warning vibration and an alert, then the badge shows the
            // remaining count.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                //nicht Erfolg Rumble und Rumble ausfürhen
                _rumbleService.RumbleWarning();
                _ = await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_INFORMATION_TITLE(), _appConstants.Get_REPORT_SENDING_NOT_COMPLETLY_DONE(), _appConstants.Get_BTN_OK());
                // Badge zurücksetzen
                ResetBadgeCounter();
            });
        }
    }
}
