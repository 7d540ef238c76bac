/*
 * Handles the controls and buttons of the plan page, which walks through a sequence of tasks one
 * at a time. Each input handler records the current value, re-evaluates it through CheckResult and
 * composes InputValue as six pipe-separated fields. The inputs are ten multi-checkbox slots in
 * MultiCheckIst, a checkbox, text, a number and a dropdown. The Back, Next and Skip buttons hand
 * InputValue to the logic controller and call its IndexClick. The IndexClick message handler moves
 * SelectIndex between 1 and MaxTaskIndex and refills the page, and the button then reads
 * ActualTask.LastTask to decide whether to open the report. A flag in the shared navigation state
 * lets only one instance initialise until OnClosed clears it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Platform;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Model;
using System.Collections.ObjectModel;
namespace Stoercode.GUI
{
    public partial class WartungsplanPageViewModel : BaseViewModel
    {
        /// <summary>
        /// One slot per multi-checkbox, indexes 0 to 9, matching the ten handlers below; each slot
        /// holds 1 when ticked and 0 otherwise. The handlers write elements in place, so the
        /// property setter and its change notification are not involved. The evaluation compares
        /// this array element by element with a ten-slot expected array.
        /// </summary>
        [ObservableProperty]
        private int[] multiCheckIst = new int[10];

        [ObservableProperty]
        private List<TestResult> testReport = new List<TestResult>();

        [ObservableProperty]
        private ObservableCollection<DropDownEntry> dropDownData = new ObservableCollection<DropDownEntry>();

        [ObservableProperty]
        private List<InputValues> inputValues = new List<InputValues>();

        /// <summary>
        /// All services are resolved from ServiceHelper while the field initialisers run, which is
        /// before the constructor's guard.
        /// </summary>
        private readonly IReport _report = ServiceHelper.GetService<IReport>();
        private readonly IConverter _converter = ServiceHelper.GetService<IConverter>();
        private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
        private readonly ICameraPicture _cameraPicture = ServiceHelper.GetService<ICameraPicture>();
        private readonly INavigationInfo _navigationInfo = ServiceHelper.GetService<INavigationInfo>();
        private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
        private readonly INavigationState _navigationState = ServiceHelper.GetService<INavigationState>();
        private readonly ILogicController _logicController = ServiceHelper.GetService<ILogicController>();
        private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
        private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
        private readonly IWartungsplanInfo _wartungsplanInfo = ServiceHelper.GetService<IWartungsplanInfo>();
        private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
        private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
        private readonly IMaxHeightWindthHelper _maxHeightWindthHelper = ServiceHelper.GetService<IMaxHeightWindthHelper>();

        public WartungsplanPageViewModel()
        {
            // Only an instance created while the flag is clear initialises. A later one returns
            // without subscriptions or parameters, so it never reacts to IndexClick or
            // RememberInput messages.
            if (_navigationState.IsWartungsplanOpen)
            {
                DebugLogger.Log("Wartungsplan ist bereits geöffnet – zweiter Start verhindert");
                return;
            }
           
            // Set before Init, so even when Init throws the flag stays true until OnClosed resets
            // it.
            _navigationState.IsWartungsplanOpen = true;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.WartungsplanPageViewModel");
            }
        }

        private void Init()
        {
            // Subscriptions come first, then the page parameters are set up.
            InitializeSubscriptions();
            InitializeParamerters();
        }

        public void InitializeSubscriptions()
        {
            // Moves SelectIndex for a LogicController index message and refills the page. LastTask
            // is cleared on every message, so it is true only right after a next or skip arrives
            // while SelectIndex already equals MaxTaskIndex.
            MessagingCenter.Subscribe<LogicController, string>(this, "IndexClick", async (sender, data) =>
            {
                ActualTask.LastTask = false;
                if (data == "next" || data == "skip")
                {
                    // At the last index a next or skip does not advance; it only flags LastTask,
                    // which the Next and Skip buttons check to open the report.
                    if (SelectIndex == MaxTaskIndex)
                    {
                        ActualTask.LastTask = true;
                    }
                    if (SelectIndex < MaxTaskIndex)
                    {
                        SelectIndex++;
                        BackIsEnabled = true;
                        BackOpacity = 1;
                    }

                }
                if (data == "back")
                {
                    // Index 1 is the lower bound; back never goes below it.
                    if (SelectIndex > 1)
                    {
                        SelectIndex--;
                        NextIsVisible = true;
                    }
                    // On the first task the back button is disabled and dimmed to 0.2 opacity.
                    if (SelectIndex == 1)
                    {
                        BackIsEnabled = false;
                        BackOpacity = 0.2;
                        NextIsVisible = true;
                    }
                }

                // After the last step was shown, a back refills the page and clears
                // isLastStepWasDone, so the block below runs again for later moves.
                if (isLastStepWasDone && data == "back")
                {
                    // The loading object is disposed when this block ends, after FillTaskPage has
                    // run.
                    await using var loading = await _loadingService.Show("Zurück...");
                    FillTaskPage();
                    isLastStepWasDone = false;
                }

                // Trace with MaxTaskIndex 3: at SelectIndex 2 a next moves to 3, fills the page
                // and sets isLastStepWasDone. A further next leaves SelectIndex at 3, sets
                // LastTask and skips this block because the flag is set.
                if (SelectIndex <= MaxTaskIndex && !isLastStepWasDone)
                {
                    // Only next shows "Weiter..."; skip gets "Überspringen...", and back is
                    // handled in its own branch.
                    string message = data == "next" ? "Weiter..." : "Überspringen...";
                    if (data == "back")
                    {
                        await using var loading = await _loadingService.Show("Zurück...");
                        FillTaskPage();
                    }
                    else
                    {
                        await using var loading = await _loadingService.Show(message);
                        FillTaskPage();
                    }

                    if (SelectIndex == MaxTaskIndex)
                    {
                        isLastStepWasDone = true;
                    }
                }


            });

            // Saves each remembered InputValue string; failures are written to the console and not
            // rethrown.
            MessagingCenter.Subscribe<LogicController, string>(this, "RememberInput", async (sender, data) =>
            {
                try
                {
                    SaveInput(data);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error in RememberInput: {ex.Message}");
                }
            });
        }
        // Buttons
        [RelayCommand]
        private void MultiCheckBox9_CheckedChanged(CheckedChangedEventArgs args)
        {
            // Convert.ToInt32 turns the checked state into 1 or 0 for slot 9. CheckResult gets an
            // empty string because the multi-checkbox evaluation reads MultiCheckIst, not the
            // value passed in.
            MultiCheckIst[9] = Convert.ToInt32(args.Value);
            CheckResult("");
            // InputValue has six pipe-separated fields: plan id, task ID, SortID, the field key,
            // the value and TaskCheckText. For this control the value is GetMultiCheckBoxResult
            // over all ten slots, so every box change resends the whole set.
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID, 
                                       "InputValueMultiCheckBox9",    
                                       GetMultiCheckBoxResult(),      
                                       TaskCheckText);
        }
        /// <summary>
        /// The handlers for slots 8 down to 0 follow the same three steps as slot 9. They differ
        /// only in the index and in the key written into InputValue.
        /// </summary>
        [RelayCommand]
        private void MultiCheckBox8_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[8] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox8",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox7_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[7] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox7",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox6_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[6] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox6",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox5_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[5] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox5",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox4_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[4] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox4",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox3_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[3] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox3",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox2_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[2] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox2",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox1_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[1] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox1",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void MultiCheckBox0_CheckedChanged(CheckedChangedEventArgs args)
        {
            MultiCheckIst[0] = Convert.ToInt32(args.Value);
            CheckResult("");
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueMultiCheckBox0",
                                       GetMultiCheckBoxResult(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void CheckBox0_CheckedChanged(CheckedChangedEventArgs args)
        {
            // The evaluation gets "1" or "0", while InputValue stores the bool's own text, True or
            // False.
            CheckResult(Convert.ToInt32(args.Value).ToString());
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                       _wartungsplanInfo.GetWartungsplanId(),
                                       ActualTask.ID,
                                       ActualTask.SortID,
                                       "InputValueCheckBox0",
                                       args.Value.ToString(),
                                       TaskCheckText);
        }
        [RelayCommand]
        private void Objectfieldentry_TextChanged(TextChangedEventArgs args)
        {
            // Only re-evaluates; unlike the other inputs it leaves InputValue unchanged.
            CheckResult(args.NewTextValue);
        }
        [RelayCommand]
        private void ComboBox_ValueChanged()
        {
            // An index of -1 means nothing is selected, so neither the evaluation nor InputValue
            // changes.
            if (SelectedDropdownIndex >= 0)
            {
                CheckResult(DropDownData[SelectedDropdownIndex].Name);
                InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                           _wartungsplanInfo.GetWartungsplanId(),
                                           ActualTask.ID,
                                           ActualTask.SortID,
                                           "InputValueDropDown",
                                           DropDownData[SelectedDropdownIndex].Name,
                                           TaskCheckText);
            }
        }

        [RelayCommand]
        private void Integerfeld_ValueChanged(TextChangedEventArgs args)
        {
            // Commas become dots only for the evaluation, which also gets the wert: prefix that
            // the integer check strips again; InputValue keeps the raw text. Example: typing 3,5
            // evaluates wert:3.5 and stores 3,5.
            var wert = args.NewTextValue.Replace(",", ".");
            CheckResult("wert:" + wert);
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                           _wartungsplanInfo.GetWartungsplanId(),
                           ActualTask.ID,
                           ActualTask.SortID,
                           "InputValueIntegerFeld",
                           args.NewTextValue,
                           TaskCheckText);

        }

        [RelayCommand]
        private void Entry_TextChanged(TextChangedEventArgs args)
        {
            // Free text is evaluated and stored exactly as typed.
            CheckResult(args.NewTextValue);
            InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                                           _wartungsplanInfo.GetWartungsplanId(),
                                           ActualTask.ID,
                                           ActualTask.SortID,
                                           "InputValueTextFeld",
                                           args.NewTextValue,
                                           TaskCheckText);
        }

        [RelayCommand]
        private void HelpButton()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                // Shows the current task's hint in an alert titled Hilfe.
                Acr.UserDialogs.UserDialogs.Instance.Alert(ActualTask.Hint, "Hilfe", "OK");
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.HelpButton");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private void WPBackButton()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                // Disabled during the step; the finally block re-enables it only when an earlier
                // task exists.
                BackIsEnabled = false;
                // An empty field leaves two adjacent pipes, as in
                // 7|12|3|InputValueTextFeld||Antwort erwartet, and such a value is not remembered.
                // isGoingBack records the direction before RememberInput is called.
                if (InputValue is not null && !InputValue.Contains("||"))
                {
                    isGoingBack = true;
                    _logicController.RememberInput(InputValue);
                }
                // The move comes first; DoubleCheckResult then shows and clears
                // ActualTask.Message.
                _logicController.IndexClick("back"); 
                DoubleCheckResult();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.WPBackButton");
            }
            finally
            {
                IsBusy = false;
                BackIsEnabled = SelectIndex > 1;
            }
        }

        [RelayCommand]
        private async Task WPSkipButtonAsync()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                SkipIsEnabled = false;
                // Skip records "2" through CheckResult before moving, and sends no RememberInput.
                CheckResult("2");
                _logicController.IndexClick("skip");
                DoubleCheckResult();
                // LastTask is set by the IndexClick message handler when a skip arrives at the
                // last index; the report page then opens with TestReport.
                if (ActualTask.LastTask)
                {
                    await _report.CallWartungsplanObjectPage(TestReport);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.WPSkipButtonAsync");
            }
            finally
            {
                IsBusy = false;
                // Skip is re-enabled here only on the last task; otherwise it stays disabled after
                // this method.
                if (ActualTask.LastTask) SkipIsEnabled = true;
            }
        }

        [RelayCommand]
        private async Task WPNextButtonAsync()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                NextIsEnabled = false;

                // The same empty-field rule as in WPBackButton applies; isGoingBack is false for a
                // forward move.
                if (InputValue is not null && !InputValue.Contains("||"))
                {
                    isGoingBack = false;
                    _logicController.RememberInput(InputValue);
                }
                _logicController.IndexClick("next");
                DoubleCheckResult();
                // Reaching the last task hands the collected TestReport to the report page.
                if (ActualTask.LastTask)
                {
                    await _report.CallWartungsplanObjectPage(TestReport);
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.WPNextButtonAsync");
            }
            finally
            {
                IsBusy = false;
                // As with Skip, Next is re-enabled here only on the last task.
                if (ActualTask.LastTask) NextIsEnabled = true;
            }
        }

        [RelayCommand]
        private async Task WPExitButtonAsync()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                // Leaving the page runs under the same IsBusy guard as the other buttons.
                await ExitWartungsplanPage();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.WPExitButtonAsync");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private void FokusToPicker(object obj)
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                // Android focuses and unfocuses at once, while other platforms keep the focus. A
                // non-Picker argument throws InvalidCastException, which the catch logs.
                if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
                {
                    var pickerObj = (Picker)obj;
                    pickerObj.Focus();           // erzwingt sichtbaren Fokus
                    pickerObj.Unfocus();         // Fokus sofort wieder entfernen
                }
                else
                {
                    ((Picker)obj).Focus();
                }
               

            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.FokusToPicker");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void UnsubscribeAll()
        {
            // Removes exactly the two subscriptions made in InitializeSubscriptions.
            MessagingCenter.Unsubscribe<LogicController, string>(this, "IndexClick");
            MessagingCenter.Unsubscribe<LogicController, string>(this, "RememberInput");
        }

        public void OnClosed()
        {
            // Clearing the flag lets the next WartungsplanPageViewModel run Init.
            _navigationState.IsWartungsplanOpen = false;
        }
    }
}
