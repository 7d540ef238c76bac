/*
 * Backs a page that collects up to five camera pictures for a maintenance-plan object and sends a
 * test report. The constructor resolves its services and calls Init, which subscribes a handler to
 * the shared CameraPictureStore, clears all pictures and sizes the layout. Picture commands hand
 * off to the camera service; when the store raises FilePathChanged with a slot number from 1 to 5,
 * the handler refreshes the matching FilePath property on the main thread. Sending builds a
 * TestReportDto from the report results, the navigation breadcrumb and the page text, serializes
 * and cleans it, then passes it with the store's five Base64 images to the report service. Every
 * command checks IsBusy first, so a tap while another command runs is ignored.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Stoercode.API;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Model;
using Stoercode.Model.Dtos;
using Stoercode.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stoercode.GUI
{
    public partial class WartungsplanObjectPageViewModel : BaseViewModel
    {
        #region Private Fields

        private readonly IReport _report;
        private readonly IAppConstants _appConstants;
        private readonly ICameraPicture _cameraPicture;
        private readonly INavigationInfo _navigationInfo;
        private readonly ILoadingService _loadingService;
        private readonly ISecurityService _securityService;
        private readonly IWartungsplanInfo _wartungsplanInfo;
        private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper;
        private readonly IMaxHeightWindthHelper _maxHeightWindthHelper;
        /// <summary>
        /// Holds the exact delegate added to FilePathChanged, so UnsubscribeAll can remove that
        /// same instance; a new lambda would not match and could not be removed.
        /// </summary>
        private Action<int, string> _filePathChanged;

        #endregion

        #region Observable Properties

        /// <summary>
        /// Set to false during initialization and to true once a send attempt has finished; this
        /// class only writes it.
        /// </summary>
        [ObservableProperty]
        private bool isUnsubscribeSubscriptions;

        /// <summary>
        /// Set to 90 percent of the value from the width/height helper, for example 400 becomes
        /// 360.
        /// </summary>
        [ObservableProperty]
        private double maxWindthForBorder;

        /// <summary>
        /// Top and bottom iOS spacing are computed once during initialization, top with false and
        /// bottom with true.
        /// </summary>
        [ObservableProperty]
        private double iOSSaveSpaceTop;

        [ObservableProperty]
        private double iOSSaveSpaceBottom;

        /// <summary>
        /// False only while a send is running; it is reset to true after the attempt, whether the
        /// send succeeded or its error was logged.
        /// </summary>
        [ObservableProperty]
        private bool isNotSending;

        [ObservableProperty]
        private string objektBezeichnungText;

        [ObservableProperty]
        private string image1AsBase64;

        [ObservableProperty]
        private string image2AsBase64;

        [ObservableProperty]
        private string image3AsBase64;

        [ObservableProperty]
        private string image4AsBase64;

        [ObservableProperty]
        private string image5AsBase64;

        /// <summary>
        /// The five image slots shown on the page, filled from CameraPictureStore by the
        /// FilePathChanged handler and cleared by ResetAllImages.
        /// </summary>
        [ObservableProperty]
        private ImageSource filePath1;

        [ObservableProperty]
        private ImageSource filePath2;

        [ObservableProperty]
        private ImageSource filePath3;

        [ObservableProperty]
        private ImageSource filePath4;

        [ObservableProperty]
        private ImageSource filePath5;

        #endregion

        #region Constructors

        public WartungsplanObjectPageViewModel()
        {
            // Every service is resolved from the static ServiceHelper, because the constructor
            // takes no parameters.
            _report = ServiceHelper.GetService<IReport>();
            _appConstants = ServiceHelper.GetService<IAppConstants>();
            _cameraPicture = ServiceHelper.GetService<ICameraPicture>();
            _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
            _loadingService = ServiceHelper.GetService<ILoadingService>();
            _securityService = ServiceHelper.GetService<ISecurityService>();
            _wartungsplanInfo = ServiceHelper.GetService<IWartungsplanInfo>();
            _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
            _maxHeightWindthHelper = ServiceHelper.GetService<IMaxHeightWindthHelper>();

            // Runs after all fields are assigned, because Init uses the camera, size and iOS
            // spacing helpers.
            Init();
        }

        #endregion

        #region Relay Commands

        [RelayCommand]
        public void Image1()
        {
            // A second tap while any command of this view model is running returns at once instead
            // of starting a parallel capture.
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage1();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Aufnehmen des Bildes 1");
            }
            finally
            {
                // Cleared in finally, so a failed capture that was only logged does not leave
                // every command blocked.
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void Image2()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage2();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Aufnehmen des Bildes 2");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void Image3()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage3();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Aufnehmen des Bildes 3");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void Image4()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage4();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Aufnehmen des Bildes 4");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void Image5()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage5();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Aufnehmen des Bildes 5");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void BtnExit_Clicked()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                // The always-on display is released before leaving; that helper logs its own
                // errors, so navigation still goes ahead if it fails.
                TurnOffDisplayAlwaysOnFunc();
                _report.ExitWartungsplanObjectPage();
                // After leaving the page, the camera service is told that no media picker is in
                // progress.
                _cameraPicture.SetIsMediaPickerNotInProgress(true);
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Verlassen der Wartungsplan-Objektseite");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public void BtnBack_Clicked()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                TurnOffDisplayAlwaysOnFunc();
                // Unlike the exit command, this leaves the maintenance-plan page rather than only
                // the object page.
                _report.ExitWartungsplanPage();
                _cameraPicture.SetIsMediaPickerNotInProgress(true);
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Verlassen der Wartungsplan-Seite");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        public async Task BtnSend_Clicked()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                // Set to false before the send starts; ConvertTestReportToStringAndSendAsync sets
                // it back to true at its end.
                IsNotSending = false;
                TurnOffDisplayAlwaysOnFunc();
                // Errors inside the send are caught and logged within this call, so the catch here
                // only sees errors from outside it.
                await ConvertTestReportToStringAndSendAsync();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Senden des Wartungsberichts");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region Private Methods

        private void Init()
        {
            CameraPictureSubscriptions();
            InitializeParamerters();
        }

        /// <summary>
        /// Subscribes the picture slots to the store's changes; the page calls it when it appears.
        /// </summary>
        public void CameraPictureSubscriptions()
        {
            // Removing first keeps a repeated call, for example when the page appears again, from
            // adding a second handler; on the first call the field is null, and removing a null
            // delegate changes nothing.
            UnsubscribeAll();
            // The assignment inside the += stores the lambda in _filePathChanged and subscribes it
            // in the same step.
            CameraPictureStore.Instance.FilePathChanged += _filePathChanged = (index, path) =>
            {
                // The store event may be raised off the UI thread, so the bound properties are
                // changed on the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    switch (index)
                    {
                        case 1:
                            // Nulling first makes the generated setter raise PropertyChanged even
                            // when the store returns the same ImageSource instance, because the
                            // setter skips values equal to the current one.
                            FilePath1 = null;
                            FilePath1 = CameraPictureStore.Instance.GetImageSource1();
                            break;
                        case 2:
                            FilePath2 = null;
                            FilePath2 = CameraPictureStore.Instance.GetImageSource2();
                            break;
                        case 3:
                            FilePath3 = null;
                            FilePath3 = CameraPictureStore.Instance.GetImageSource3();
                            break;
                        case 4:
                            FilePath4 = null;
                            FilePath4 = CameraPictureStore.Instance.GetImageSource4();
                            break;
                        case 5:
                            FilePath5 = null;
                            FilePath5 = CameraPictureStore.Instance.GetImageSource5();
                            break;
                    }
                });
            };
        }

        /// <summary>
        /// Removes the picture handler from the store; the page calls it when it disappears.
        /// </summary>
        public void UnsubscribeAll()
        {
            // Removes only the handler stored in _filePathChanged; other subscribers to the shared
            // store are not affected.
            CameraPictureStore.Instance.FilePathChanged -= _filePathChanged;
        }

        private void InitializeParamerters()
        {
            IsUnsubscribeSubscriptions = false;

            IsNotSending = true;

            MaxWindthForBorder = _maxHeightWindthHelper.CalculateWidthHeight(false) * 0.9;

            // The camera service's images are cleared first, then the store and the five slots
            // through the local ResetAllImages.
            _cameraPicture.ResetAllImages();

            ResetAllImages();

            CalculateIOSSaveSpace();
        }

        private static void TurnOffDisplayAlwaysOnFunc()
        {
            try
            {
                // Wrapped in a catch that logs errors so that callers never fail on it.
                DisplayAlwaysOnHelper.TurnOffDisplayAlwaysOn();
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Deaktivieren des Displays");
            }
        }

        private async Task ConvertTestReportToStringAndSendAsync()
        {
            var cleanedJson = "";

            try
            {
                // The loading indicator covers only building and serializing the report; it is
                // disposed before the transfer below starts.
                await using (var loadingIndicator = await _loadingService.Show("Verarbeite..."))
                {
                    // Each TestResult becomes one entry in Ergebnisse, except those whose option
                    // is "objectfield".
                    List<TestResult> data = _report.GetTransferTestReports();

                    // Date and time come from the local clock, formatted as year-month-day and
                    // 24-hour hours:minutes; Kommentar is always empty.
                    var testReportDto = new TestReportDto
                    {
                        Username = _securityService.GetUsername(),
                        WartungsplanId = _wartungsplanInfo.GetWartungsplanId(),
                        Objektbezeichnung = ObjektBezeichnungText,
                        Breadcrumb = BreadCrumpToString(),
                        Datum = System.DateTime.Now.ToString("yyyy-MM-dd"),
                        Uhrzeit = System.DateTime.Now.ToString("HH:mm"),
                        Kommentar = "",
                    };

                    foreach (TestResult report in data)
                    {
                        // Results with option "objectfield" are left out of the sent list.
                        if (report.option != "objectfield")
                        {
                            testReportDto.Ergebnisse.Add(new TestResultDto
                            {
                                TaskId = report.taskID,
                                Title = report.taskTitle,
                                Description = report.taskDesc,
                                Sollwert = report.sollWertReturn,
                                Istwert = CleanBemerkungString(report.istWertReturn, report.einheit),
                                Checkwert = report.checkWert,
                                Report = report.report,
                                Option = report.option
                            });
                        }
                    }

                    string jsonString = JsonService.Serialize(testReportDto);
                    // The report service's cleaning runs on the serialized text; if anything above
                    // throws, the transfer is skipped and cleanedJson stays empty.
                    cleanedJson = _report.CleanForJSON(jsonString);
                }

                // The images are read from the store at send time, so the transfer carries
                // whatever the five slots hold at that moment.
                _report.TransferWartungsplanReportDataDirect(
                    cleanedJson,
                    CameraPictureStore.Instance.GetBase64Image1(),
                    CameraPictureStore.Instance.GetBase64Image2(),
                    CameraPictureStore.Instance.GetBase64Image3(),
                    CameraPictureStore.Instance.GetBase64Image4(),
                    CameraPictureStore.Instance.GetBase64Image5(),
                    _appConstants.Get_APP_VERSION());

                _cameraPicture.SetIsMediaPickerNotInProgress(true);
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Konvertieren und Senden des Wartungsberichts");
            }

            // Runs after both success and a logged failure, because every exception is caught
            // above.
            IsUnsubscribeSubscriptions = true;
            IsNotSending = true;
        }

        /// <summary>
        /// Convert the breadcrump with bullet points to readable breadcrump
        /// </summary>
        private string BreadCrumpToString()
        {
            // The first loop only tests whether the navigation breadcrumb has any entry; if it is
            // empty, the breadcrumb from the search is used instead.
            IEnumerable<string> breadCrump = _navigationInfo.GetBreadCrump();
            bool breadCrumpHasItems = false;

            foreach (var item in breadCrump)
            {
                breadCrumpHasItems = true;
            }

            if (!breadCrumpHasItems)
            {
                breadCrump = _navigationInfo.GetBreadCrumpFromSearch();
            }

            string erzeugnisgruppe = "";
            string baugruppe = "";
            string bauteil = "";
            string erzeugnis = "";
            string abfahrphase = "";
            int l = 0;

            // Five slots in order: product group, assembly, component, product and phase; slots
            // left empty are dropped from the output.
            string[] tmpBreadCrump = new string[] { "", "", "", "", "" };

            try
            {
                foreach (var item in breadCrump)
                {
                    // Each "#:i>" entry fills the next slot from 0; Replace removes every
                    // occurrence of the marker, not only the prefix. Entries with other prefixes
                    // are skipped.
                    if (item.StartsWith("#:i>"))
                    {
                        // Replace the # and i bullet point 
                        tmpBreadCrump[l] = item.Replace("#:i>", "");
                        // A fifth "#:i>" entry fills slot 4, and a sixth throws on index 5; the
                        // catch logs it, the copy loop never runs, and the result is an empty
                        // string.
                        l++;
                    }
                    else if (item.StartsWith("#:e>"))
                    {
                        // Replace the # and e bullet point 
                        tmpBreadCrump[4] = item.Replace("#:e>", "");

                        // reach the end of the bread crump paths
                        break;
                    }
                }

                // Auslesen der Breadcrump
                for (int k = 0; k <= 5; k++)
                {

                    // k runs from 0 to 5 and copies slots 0 to 4 into the named parts; k = 5 falls
                    // to default and does nothing.
                    switch (k)
                    {
                        case 0:
                            erzeugnisgruppe = tmpBreadCrump[k];
                            break;
                        case 1:
                            baugruppe = tmpBreadCrump[k];
                            break;
                        case 2:
                            bauteil = tmpBreadCrump[k];
                            break;
                        case 3:
                            erzeugnis = tmpBreadCrump[k];
                            break;
                        case 4:
                            abfahrphase = tmpBreadCrump[k];
                            break;
                        default:
                            continue;

                    }

                }
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "Fehler beim Konvertieren der Breadcrumbs");
            }

            // -----------------------------------------
            // Neuen BreadCrump mit '-' zeichen erstellen
            string output = "";

            // Example: entries "#:i>A", "#:i>B", "#:e>X" give slots A, B, empty, empty, X, which
            // produce "A-B-X-" here before the trim.
            if (erzeugnisgruppe != "")
            {
                output = output + erzeugnisgruppe + "-";
            }
            if (baugruppe != "")
            {
                output = output + baugruppe + "-";
            }
            if (bauteil != "")
            {
                output = output + bauteil + "-";
            }
            if (erzeugnis != "")
            {
                output = output + erzeugnis + "-";
            }
            if (abfahrphase != "")
            {
                output = output + abfahrphase + "-";
            }

            // Drops the trailing dash; when every part is empty, the result stays an empty string.
            if (output.Length > 0)
            {
                output = output.Remove(output.Length - 1);

            }

            return output;
        }


        private void CalculateIOSSaveSpace()
        {
            // Calls the helper with false for the top inset and true for the bottom inset.
            IOSSaveSpaceTop = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(false);
            IOSSaveSpaceBottom = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
        }

        private string CleanBemerkungString(string input, string einheit)
        {
            string tmpString;

            // Contains is case-sensitive, so only these two spellings match; input must not be
            // null. Example: "wurde ausgeführt" with unit "bar" gives "[Ausgeführt][1] bar".
            if (input.Contains("ausgeführt") || input.Contains("Ausgeführt"))
            {
                tmpString = "[Ausgeführt][1]";
            }
            else
            {
                tmpString = input;
            }

            // A unit that is null or empty adds nothing; otherwise it is appended after a space,
            // for example "12" with "mm" gives "12 mm".
            if (einheit !="" && einheit!=null)
            {
                tmpString = tmpString + " " + einheit;
            }

            return tmpString;

        }

        private void ResetAllImages()
        {
            // Clears the shared store first, then sets all five slots from empty strings, which
            // convert implicitly to ImageSource.
            CameraPictureStore.Instance.Reset();
            FilePath1 = "";
            FilePath2 = "";
            FilePath3 = "";
            FilePath4 = "";
            FilePath5 = "";
        }

        #endregion
    }
}
