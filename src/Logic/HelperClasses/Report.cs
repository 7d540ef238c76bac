/*
 * Sends support reports and Wartungsplan reports to one server endpoint as multipart form posts,
 * stores any report that fails in the local database, and resends stored reports later. The two
 * Direct methods build the form on the caller's thread and post it on the main thread, showing a
 * loading overlay, giving haptic feedback and then a toast or an alert. On failure they write the
 * same fields to the local table and tell subscribers to reset the badge counter.
 * TransferAllReportsFromDBAsync resends the stored rows one at a time and deletes each only after
 * a successful post. The page helpers guard their confirmation dialogs with the shared dialog-open
 * flag, and the test-report list handed between pages is held in this instance.
 */
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Model;
using Stoercode.Model.Dtos;
using Stoercode.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
namespace Stoercode.Logic.HelperClasses
{
    public class Report : IReport
    {
        #region Services
        /// <summary>
        /// Every service below is looked up through ServiceHelper when a Report is constructed, so
        /// ServiceHelper.Initialize must already have been called with a provider; otherwise
        /// constructing this class fails.
        /// </summary>
        private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
        private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
        private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
        private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
        private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
        private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
        private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
        private readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();
        public int demotest = 1;
        /// <summary>
        /// Holds the test results passed from CallWartungsplanObjectPage to whatever later reads
        /// them through GetTransferTestReports; it stays null until set.
        /// </summary>
        private List<TestResult> _transferTestReports;
        #endregion

        #region Public Methoden
        public List<TestResult> GetTransferTestReports()
        {
            // When nothing has been stored, a fresh empty list is returned but not kept, so items
            // added to that returned list are lost on the next call.
            return _transferTestReports ?? new List<TestResult>();
        }

        public void SetTransferTestReports(List<TestResult> transferTestReports)
        {
            // Stores the caller's list reference as is, so later changes the caller makes to that
            // list are visible through GetTransferTestReports.
            _transferTestReports = transferTestReports;
        }

        /// <summary>
        /// Überträgt alle gesammelten Daten aus der internen Datenbankverwaltung auf den Server
        /// </summary>
        public async Task TransferAllReportsFromDBAsync()
        {
            // Without internet nothing is attempted and the stored rows remain for the next call.
            if (_connectivityService.CheckInternet())
            {
                // Support reports are drained before Wartungsplan reports; each method handles its
                // own failures, so an error in the first does not stop the second.
                await TransferReportDataFromDBAsync();
                await TransferWartungsplanReportDataFromDBAsync();
            }
        }

        public async void ExitWartungsplanPage()
        {
            // The shared dialog flag makes a second tap ignored while any guarded dialog is open;
            // it is set before the dialog and cleared after it whatever the answer was.
            if (!_dialogHelper.GetIsDialogOpen())
            {
                _dialogHelper.SetIsDialogOpen(true);
                var confirmConfig = new Acr.UserDialogs.ConfirmConfig
                {
                    CancelText = "Nein",
                    OkText = "Ja",
                    Title = "Wartungsplan abbrechen?",
                    Message = "Wenn Sie abbrechen werden alle bisherigen Daten verworfen. Sind Sie sicher?"
                };
                //Benutzer fragen, ob er schließen möchte
                if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(confirmConfig))
                {
                    // One back step leaves the current page; on "Nein" the user stays and no data
                    // is touched.
                    await _navigator.GoBackAsync(false);
                }
                _dialogHelper.SetIsDialogOpen(false);
            }
        }

        public async void ExitWartungsplanObjectPage()
        {
            if (!_dialogHelper.GetIsDialogOpen())
            {
                _dialogHelper.SetIsDialogOpen(true);
                var confirmConfig = new Acr.UserDialogs.ConfirmConfig
                {
                    CancelText = "Nein",
                    OkText = "Ja",
                    Title = "Wartungsplan abbrechen?",
                    Message = "Wenn Sie abbrechen werden alle bisherigen Daten verworfen. Sind Sie sicher?"
                };
                //Benutzer fragen, ob er schließen möchte
                if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(confirmConfig))
                {
                    await _navigator.GoBackAsync(false);
                    // Two back steps are needed here because this page sits one level deeper, on
                    // top of the Wartungsplan page.
                    await _navigator.GoBackAsync(false);
                }
                _dialogHelper.SetIsDialogOpen(false);
            }
        }

        /// <summary>
        /// Asks for confirmation with texts from the app constants and, on confirmation, hands the
        /// test results to the WartungsplanObject page by storing them in this instance before
        /// navigating.
        /// </summary>
        public async Task CallWartungsplanObjectPage(List<TestResult> TestReport)
        {
            if (!_dialogHelper.GetIsDialogOpen())
            {
                _dialogHelper.SetIsDialogOpen(true);
                var confirmConfig = new Acr.UserDialogs.ConfirmConfig
                {
                    CancelText = _appConstants.Get_BTN_CANCEL(),
                    OkText = _appConstants.Get_BTN_CONTINUE(),
                    Title = _appConstants.Get_DIALOG_BEFORE_SENDING_TITLE(),
                    Message = _appConstants.Get_DIALOG_BEFORE_SENDING_WARTUNGSPLAN_MESSAGE()
                };
                if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(confirmConfig))
                {
                    try
                    {
                        if (_transferTestReports == null)
                        {
                            _transferTestReports = new List<TestResult>();
                        }
                        else
                        {
                            _transferTestReports = new List<TestResult>();
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "Fehler beim Löschen der TestReports");
                    }
                    // The list must be stored before navigation so the target page can read it
                    // through GetTransferTestReports when it opens.
                    SetTransferTestReports(TestReport);
                    await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.WartungsplanObject, false);
                }
                // The flag is cleared only after navigation has finished, so taps during the page
                // change do not open another dialog.
                _dialogHelper.SetIsDialogOpen(false);
            }
        }


        /// <summary>
        /// Überträgt den Report per WebRequest zur Datenverarbeitung.
        /// </summary>
        public void TransferReportDataDirect(string subject, string content, string image1, string image2, string image3, string image4, string image5, string voiceStream, string version)
        {
            // A 60-second timeout makes a hanging request end with an exception, which the catch
            // below treats like any other failed send and stores the report locally.
            var httpClient = new HttpClient()
            {
                Timeout = TimeSpan.FromSeconds(60)
            };
            // Every argument is wrapped in StringContent, which rejects null, and this happens
            // before the try block, so a null argument throws to the caller instead of being
            // stored.
            var formData = new MultipartFormDataContent
            {
                { new StringContent(_appConstants.Get_API_KEY()), "key" },
                { new StringContent("sendEMailToSupport"), "action" },
                { new StringContent(_appConstants.Get_EMAIL_TO()), "emailto" },
                { new StringContent(subject), "summary" },
                { new StringContent(content), "mailtext" },
                { new StringContent(image1), "att01" },
                { new StringContent(image2), "att02" },
                { new StringContent(image3), "att03" },
                { new StringContent(image4), "att04" },
                { new StringContent(image5), "att05" },
                { new StringContent(voiceStream), "att06" },
                { new StringContent(version), "version" }
            };
            // The send runs later on the main thread, so this method returns before the post
            // completes and the caller cannot observe the outcome.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    HttpResponseMessage wcfResponse = null;
                    //Loading anzeigen. Es wird keine CancellationToken unterstützt.
                    await using (await _loadingService.Show("Sende..."))
                    {
                        // The overlay is disposed as soon as the post returns, before the status
                        // code is checked.
                        wcfResponse = await httpClient.PostAsync(_appConstants.Get_REQUEST_URI(), formData);
                    }
                    //Empfangskontrolle
                    if (wcfResponse.IsSuccessStatusCode)
                    {
                        _rumbleService.RumbleSuccess(); //(1) Leichtes Feedback
                        await _toastService.ShowNoDispose(_appConstants.Get_REPORT_SENDING_SUCCESSFULLY_MESSAGE());
                    }
                    else
                    {
                        _rumbleService.RumbleError();    //Fehlerfeedback 
                        // A non-success status is handled like an exception: the report is saved
                        // with all its fields so TransferReportDataFromDBAsync can resend it
                        // later.
                        await using (await _loadingService.Show("Speichere..."))
                        {
                            //zwischenspeichern
                            _databaseConnection.GetLocalTable().InsertReportData(subject, content, image1, image2, image3, image4, image5, voiceStream, version);
                        }
                        // Sent after the row is written, so listeners that recount stored reports
                        // see the new entry.
                        Microsoft.Maui.Controls.MessagingCenter.Send(this, "ResetBadgeCounter");
                        await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_INFORMATION_TITLE(), _appConstants.Get_REPORT_SENDING_FAILED_MESSAGE(), _appConstants.Get_BTN_OK());
                        // After a failure the user is always taken to the start page once the
                        // alert has been dismissed.
                        await NavigateHomeAsync();
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "Fehler beim Senden des Reports");
                    _rumbleService.RumbleError();   //Fehlerfeedback
                    await using (await _loadingService.Show("Speichere..."))
                    {
                        //zwischenspeichern
                        _databaseConnection.GetLocalTable().InsertReportData(subject, content, image1, image2, image3, image4, image5, voiceStream, version);
                    }
                    Microsoft.Maui.Controls.MessagingCenter.Send(this, "ResetBadgeCounter");
                    await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_INFORMATION_TITLE(), _appConstants.Get_REPORT_SENDING_FAILED_MESSAGE(), _appConstants.Get_BTN_OK());
                    await NavigateHomeAsync();
                }

            });
        }


        /// <summary>
        /// Sends one Wartungsplan report given as a JSON string plus up to five image strings; it
        /// has no emailto or voice field and uses the action "sendWP".
        /// </summary>
        public void TransferWartungsplanReportDataDirect(string data, string image1, string image2, string image3, string image4, string image5, string version)
        {
            var httpClient = new HttpClient()
            {
                Timeout = TimeSpan.FromSeconds(60)
            };

            var formData = new MultipartFormDataContent();

            formData.Add(new StringContent("sendWP"), "action");

            // Sicherstellen, dass der Username im W-Plan-Report gesetzt ist (falls in älteren App-Builds nicht befüllt)
            try
            {
                // The JSON is round-tripped through TestReportDto only to fill in the user name;
                // if parsing throws, the catch logs it and the original string is sent unchanged.
                var dto = JsonService.Deserialize<TestReportDto>(data);
                if (dto != null)
                {
                    // A blank name or the literal "Placeholder" is replaced with the signed-in
                    // user's name, e.g. {"Username":"Placeholder"} becomes the current user before
                    // sending.
                    if (string.IsNullOrWhiteSpace(dto.Username) || dto.Username == "Placeholder")
                    {
                        dto.Username = _securityService.GetUsername();
                    }
                    // Reserializing means the posted and stored JSON is the DTO's serialized form,
                    // so fields TestReportDto does not map may not survive.
                    data = JsonService.Serialize(dto);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Serialisieren des Wartungsplan-Reports");
            }

            // Added after the user-name correction so both the post and any locally stored copy
            // carry the corrected JSON.
            formData.Add(new StringContent(data), "json");
            formData.Add(new StringContent(_appConstants.Get_API_KEY()), "key");
            formData.Add(new StringContent(image1), "att01");
            formData.Add(new StringContent(image2), "att02");
            formData.Add(new StringContent(image3), "att03");
            formData.Add(new StringContent(image4), "att04");
            formData.Add(new StringContent(image5), "att05");
            formData.Add(new StringContent(version), "version");
            // As with support reports, the post runs on the main thread after this method has
            // already returned.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    HttpResponseMessage wcfResponse = null;
                    //Loading anzeigen. Es wird keine CancellationToken unterstützt.
                    await using (await _loadingService.Show("Sende..."))
                    {
                        wcfResponse = await httpClient.PostAsync(_appConstants.Get_REQUEST_URI(), formData);
                    }
                    if (wcfResponse.IsSuccessStatusCode)
                    {
                        _rumbleService.RumbleSuccess(); //(1) Leichtes Feedback
                        // On success the two Wartungsplan pages are left before the toast is
                        // shown.
                        await _navigator.GoBackAsync(false);
                        await _navigator.GoBackAsync(false);
                        await _toastService.ShowNoDispose(_appConstants.Get_REPORT_SENDING_SUCCESSFULLY_MESSAGE());
                    }
                    else
                    {
                        _rumbleService.RumbleError(); //(2) Fehlerfeedback
                        await using (await _loadingService.Show("Speichere..."))
                        {
                            //zwischenspeichern
                            _databaseConnection.GetLocalTable().InsertWartungsplanReportData(data, image1, image2, image3, image4, image5, version);
                        }
                        Microsoft.Maui.Controls.MessagingCenter.Send(this, "ResetBadgeCounter");
                        await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_INFORMATION_TITLE(), _appConstants.Get_REPORT_SENDING_FAILED_MESSAGE(), _appConstants.Get_BTN_OK());

                        // Unlike support reports, a failed Wartungsplan send does not go to the
                        // start page; it also leaves both pages after the alert.
                        await _navigator.GoBackAsync(false);
                        await _navigator.GoBackAsync(false);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "Fehler beim Senden des Wartungsplan-Reports");
                    _rumbleService.RumbleError();
                    await using (await _loadingService.Show("Speichere..."))
                    {
                        //zwischenspeichern
                        _databaseConnection.GetLocalTable().InsertWartungsplanReportData(data, image1, image2, image3, image4, image5, version);
                    }
                    Microsoft.Maui.Controls.MessagingCenter.Send(this, "ResetBadgeCounter");
                    await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_INFORMATION_TITLE(), _appConstants.Get_REPORT_SENDING_FAILED_MESSAGE(), _appConstants.Get_BTN_OK());

                    await _navigator.GoBackAsync(false);
                    await _navigator.GoBackAsync(false);
                }
            });
        }
        #endregion

        #region Private Methoden
        /// <summary>
        /// Überträgt alle Daten aus der Datenbankverwaltung für Report auf den Server.
        /// </summary>
        private async Task TransferReportDataFromDBAsync()
        {
            // Rows are processed one after another; a row is removed only when its post succeeds,
            // so failed rows are retried on a later run.
            var data = _databaseConnection.GetLocalTable().GetReportInformations();
            foreach (var reportData in data)
            {
                var httpClient = new HttpClient()
                {
                    Timeout = TimeSpan.FromSeconds(60)
                };
                var formData = new MultipartFormDataContent
                {
                    { new StringContent(_appConstants.Get_API_KEY()), "key" },
                    { new StringContent("sendEMailToSupport"), "action" },
                    { new StringContent(_appConstants.Get_EMAIL_TO()), "emailto" },
                    { new StringContent(reportData.Subject), "summary" },
                    { new StringContent(reportData.Content), "mailtext" },
                    { new StringContent(reportData.Image1), "att01" },
                    { new StringContent(reportData.Image2), "att02" },
                    { new StringContent(reportData.Image3), "att03" },
                    { new StringContent(reportData.Image4), "att04" },
                    { new StringContent(reportData.Image5), "att05" },
                    { new StringContent(reportData.VoiceStream), "att06" },
                    { new StringContent(reportData.Version), "version" }
                };
                try
                {
                    // The overlay is shown again for each stored report, so with three rows it
                    // appears three times in a row.
                    await using (await _loadingService.Show("Sende..."))
                    {
                        var wcfResponse = await httpClient.PostAsync(_appConstants.Get_REQUEST_URI(), formData);
                        // A non-success status neither deletes nor logs anything; the row simply
                        // stays in the table.
                        if (wcfResponse.IsSuccessStatusCode)
                        {
                            //Lösche die übertragenen Daten aus der lokalen Datenbank, wenn sie erfolgreich übertragen wurden
                            _databaseConnection.GetLocalTable().DeleteReportInformations(reportData.Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are caught per row, so one failing report does not stop the
                    // remaining ones from being sent.
                    DebugLogger.LogException(ex, "TransferReportDataFromDBAsync");
                }
            }
        }

        /// <summary>
        /// Überträgt alle Daten aus der Datenbankverwaltung für Wartungsplan-Report auf den Server.
        /// </summary>
        private async Task TransferWartungsplanReportDataFromDBAsync()
        {
            // Works like TransferReportDataFromDBAsync but for Wartungsplan rows, and corrects the
            // user name before sending.
            var data = _databaseConnection.GetLocalTable().GetWartungsplanReportInformations();
            foreach (var reportData in data)
            {
                var httpClient = new HttpClient()
                {
                    Timeout = TimeSpan.FromSeconds(60)
                };

                // Username im gespeicherten JSON sicherstellen
                try
                {
                    // The same user-name correction as in TransferWartungsplanReportDataDirect,
                    // applied to JSON saved before the name was filled in.
                    var dto = JsonService.Deserialize<TestReportDto>(reportData.Data);
                    if (dto != null)
                    {
                        if (string.IsNullOrWhiteSpace(dto.Username) || dto.Username == "Placeholder")
                        {
                            dto.Username = _securityService.GetUsername();
                        }
                        // Only the in-memory row is updated; this method sends the corrected JSON
                        // but does not write it back to the table.
                        reportData.Data = JsonService.Serialize(dto);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "Fehler beim Serialisieren des Wartungsplan-Reports");
                }

                var formData = new MultipartFormDataContent
                {
                    { new StringContent("sendWP"), "action" },
                    { new StringContent(reportData.Data), "json" },
                    { new StringContent(_appConstants.Get_API_KEY()), "key" },
                    { new StringContent(reportData.Image1), "att01" },
                    { new StringContent(reportData.Image2), "att02" },
                    { new StringContent(reportData.Image3), "att03" },
                    { new StringContent(reportData.Image4), "att04" },
                    { new StringContent(reportData.Image5), "att05" },
                    { new StringContent(reportData.Version), "version" }
                };
                // A failed post keeps the row for the next TransferAllReportsFromDBAsync call, and
                // a thrown exception is logged without stopping the loop.
                try
                {
                    await using (await _loadingService.Show("Sende..."))
                    {
                        var wcfResponse = await httpClient.PostAsync(_appConstants.Get_REQUEST_URI(), formData);
                        if (wcfResponse.IsSuccessStatusCode)
                        {
                            //Lösche die übertragenen Daten aus der lokalen Datenbank, wenn sie erfolgreich übertragen wurden
                            _databaseConnection.GetLocalTable().DeleteWartungsplanReportInformations(reportData.Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "TransferWartungsplanReportDataFromDBAsync");
                }
            }
        }

        /// <summary>
        /// Ersetzt Steuerzeichen im JSON String durch Escape-Sequenzen.
        /// </summary>
        public string CleanForJSON(string s)
        {
            // "\r\n" is replaced first so a Windows line break becomes one "\n" escape instead of
            // two; lone "\n" and "\r" then also become "\n", e.g. "a\r\nb\rc" turns into
            // "a\\nb\\nc".
            return s.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n")
                    .Replace("\b", "\\b").Replace("\t", "\\t").Replace("\f", "\\f")
                    .Replace("\r", "\\r");
        }

        /// <summary>
        /// Geht zurück zur Startseite.
        /// </summary>
        private async Task NavigateHomeAsync()
        {
            // Navigates to the NavigationElement view with Id 0, which this class treats as the
            // start page, passing true instead of the false used for the back steps above.
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.NavigationElement, new NavigationElement() { Id = 0 }, true);
        }


        #endregion
    }
}
