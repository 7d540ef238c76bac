/*
 * Runs the step-by-step walk through a maintenance plan: InitializeParamerters resets all bindable
 * state and calls FillTaskPage, which loads the task for SelectIndex with BuildNewWartungsTask and
 * then sets labels and buttons with SetzteTaskParameter. Task texts come encrypted from the local
 * table and are decrypted on load. A task's options (SollWert) are a JSON array fragment that
 * several helpers wrap as {"step": ...} and scan for elements by "type", "name" and "val". User
 * input is kept in InputValues keyed by wpID/taskID/stepID, and evaluations in TestReport keyed by
 * wpID/taskID/sortID; a repeated key replaces the entry in place. LastIndex holds the furthest
 * step reached, so moving back below it switches on edit mode.
 */
#nullable disable

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.ComponentModel;
using Acr.UserDialogs;

using System;
using System.Collections.Generic;

using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

using Sharpnado.Tasks;
using Microsoft.Maui.Graphics;

using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Model;





namespace Stoercode.GUI
{
    public partial class WartungsplanPageViewModel : BaseViewModel
    {

        #region Private-Methods

        /// <summary>
        /// Parses a record "wpID|taskID|stepID|Name|Value|Message" and upserts an InputValues entry
        /// for that step. Nothing is stored unless stepID equals SelectIndex, so input for a step
        /// other than the one shown is dropped. Fewer than six fields throws
        /// IndexOutOfRangeException, and non-numeric ids throw FormatException.
        /// </summary>
        private void SaveInput(string data)
        {
            // A fresh record is built on every call, so fields of other controls keep their
            // defaults; when it replaces the stored entry, values saved earlier for other controls
            // of the same step are discarded.
            InputValues _inputValues = new InputValues();

            string[] _split = data.Split('|');
            //wpID | taskID | stepID | Name | Value | Message
            int wpID = Convert.ToInt32(_split[0]);
            int taskID = Convert.ToInt32(_split[1]);
            int stepID = Convert.ToInt32(_split[2]);

            string inputControl = _split[3];
            string inputValue = _split[4];
            // The message is field 5 only, so any text after a further '|' inside it is not kept.
            string message = _split[5];

            double inputDoubleValue = 0;

            bool inpuBoolValue = false;
            // Ten slots, one for each of the ten MultiCheckBox properties.
            bool[] inputBoolMultiValue = new bool[10];
            string[] _valueSplit = new string[10];

            if (SelectIndex == stepID)
            {
                _inputValues.wpID = wpID;
                _inputValues.taskID = taskID;
                _inputValues.stepID = stepID;
                _inputValues.Message = message;

                // Contains matches any index suffix, e.g. "InputValueRadioBox3".
                // "InputValueMultiCheckBox…" does not contain "InputValueCheckBox", so
                // multi-checkboxes are handled separately. Only "1", "true" and "True" count as
                // true; "TRUE" or "yes" give false.
                if (inputControl.Contains("InputValueCheckBox") || inputControl.Contains("InputValueRadioBox"))
                {
                    if (inputValue == "1" || inputValue == "true" || inputValue == "True")
                    {
                        inpuBoolValue = true;
                    }
                    else
                    {
                        inpuBoolValue = false;
                    }
                }

                if (inputControl.Contains("InputValueMultiCheckBox"))
                {
                    // The value carries all ten flags, separated by dashes, e.g.
                    // "1-0-0-true-0-0-0-0-0-0" sets boxes 0 and 3. Fewer than ten parts makes the
                    // loop throw IndexOutOfRangeException.
                    _valueSplit = inputValue.Split('-');

                    for (int i = 0; i <= 9; i++)
                    {
                        if (_valueSplit[i] == "1" || _valueSplit[i] == "true" || _valueSplit[i] == "True")
                        {
                            inputBoolMultiValue[i] = true;
                        }
                        else
                        {
                            inputBoolMultiValue[i] = false;
                        }
                    }
                }

                // Slider and integer values share one numeric path; the stored number is whatever
                // _converter.AnyToDouble returns for the text.
                if (inputControl.Contains("InputValueSlider") || inputControl.Contains("InputValueIntegerFeld"))
                {
                    inputDoubleValue = _converter.AnyToDouble(inputValue);
                }

                // Matches the exact control name. Any multi-checkbox name writes all ten flags,
                // because the whole set arrives in one value. An unknown name still stores a
                // record holding only the ids and the message.
                switch (inputControl)
                {
                    case "InputValueCheckBox0":
                        _inputValues.InputValueCheckBox0 = inpuBoolValue;
                        break;

                    case "InputValueMultiCheckBox0":
                    case "InputValueMultiCheckBox1":
                    case "InputValueMultiCheckBox2":
                    case "InputValueMultiCheckBox3":
                    case "InputValueMultiCheckBox4":
                    case "InputValueMultiCheckBox5":
                    case "InputValueMultiCheckBox6":
                    case "InputValueMultiCheckBox7":
                    case "InputValueMultiCheckBox8":
                    case "InputValueMultiCheckBox9":
                        _inputValues.InputValueMultiCheckBox0 = inputBoolMultiValue[0];
                        _inputValues.InputValueMultiCheckBox1 = inputBoolMultiValue[1];
                        _inputValues.InputValueMultiCheckBox2 = inputBoolMultiValue[2];
                        _inputValues.InputValueMultiCheckBox3 = inputBoolMultiValue[3];
                        _inputValues.InputValueMultiCheckBox4 = inputBoolMultiValue[4];
                        _inputValues.InputValueMultiCheckBox5 = inputBoolMultiValue[5];
                        _inputValues.InputValueMultiCheckBox6 = inputBoolMultiValue[6];
                        _inputValues.InputValueMultiCheckBox7 = inputBoolMultiValue[7];
                        _inputValues.InputValueMultiCheckBox8 = inputBoolMultiValue[8];
                        _inputValues.InputValueMultiCheckBox9 = inputBoolMultiValue[9];
                        break;

                    case "InputValueRadioBox0":
                        _inputValues.InputValueRadioBox0 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox1":
                        _inputValues.InputValueRadioBox1 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox2":
                        _inputValues.InputValueRadioBox2 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox3":
                        _inputValues.InputValueRadioBox3 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox4":
                        _inputValues.InputValueRadioBox4 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox5":
                        _inputValues.InputValueRadioBox5 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox6":
                        _inputValues.InputValueRadioBox6 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox7":
                        _inputValues.InputValueRadioBox7 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox8":
                        _inputValues.InputValueRadioBox8 = inpuBoolValue;
                        break;

                    case "InputValueRadioBox9":
                        _inputValues.InputValueRadioBox9 = inpuBoolValue;
                        break;

                    case "InputValueTextFeld":
                        _inputValues.InputValueTextFeld = inputValue;
                        break;

                    case "InputValueIntegerFeld":
                        _inputValues.InputValueIntegerFeld = inputDoubleValue;
                        break;

                    case "InputValueSlider":
                        _inputValues.InputValueSlider = inputDoubleValue;
                        break;

                    case "InputValueDropDown":
                        _inputValues.InputValueDropDown = inputValue;
                        break;
                }

                // Upsert by (wpID, taskID, stepID): an existing entry is replaced at its position,
                // so list order is kept; otherwise the record is appended.
                int _index = -1;
                InputValues _suchResult = InputValues.FirstOrDefault(x => x.wpID == wpID && x.taskID == taskID && x.stepID == stepID);
                if (_suchResult != null) { _index = InputValues.IndexOf(_suchResult); }
                if (_index != -1) { InputValues[_index] = _inputValues; }
                else { InputValues.Add(_inputValues); }
            }

        }

        /// <summary>
        /// Resets every bound property to its start state and then loads the current step. WpID and
        /// MaxTaskIndex must be set before FillTaskPage, which reads them together with
        /// SelectIndex. SelectIndex starts at 1, so steps are 1-based. LastIndex 0 makes step 1
        /// count as newly reached in SetzeGlobaleParameter. BuildNewWartungsTask also calls this
        /// again as its one retry after a failure.
        /// </summary>
        private void InitializeParamerters()
        {
            // Paramerters -------------------------------
            IsLoaded = false;
            // Both widths derive from the same measurement, e.g. 400 gives 360 for the border and
            // 320 for the slider.
            MaxWindthForBorder = _maxHeightWindthHelper.CalculateWidthHeight(false) * 0.9;
            MaxWindthForSlider = _maxHeightWindthHelper.CalculateWidthHeight(false) * 0.8;
            TaskIndex = 0;
            isLastStepWasDone = false;

            SelectedDropdownIndex = -1;
            GlobalEditMode = false;
            WpID = _wartungsplanInfo.GetWartungsplanId();
            MaxTaskIndex = _databaseConnection.GetLocalTable().GetMaxTasks(_wartungsplanInfo.GetWartungsplanId());

            InputValueSlider = 0;
            InputValueIntegerFeld = 0;
            SliderLabelValue = "";
            SelectIndex = 1;
            TaskCheckTextColor = Colors.Gray;

            // 0.2 is the dimmed look paired with a disabled button; the methods that enable a
            // button set its opacity to 1.
            BackOpacity = 0.2;
            SkipOpacity = 0.2;
            NextOpacity = 0.2;
            LastIndex = 0;

            BackIsEnabled = false;
            SkipIsEnabled = false;
            NextIsEnabled = false;
            NextIsVisible = true;
            EditMode = false;

            InputValueCheckBox0 = false;

            InputValueMultiCheckBox0 = false;
            InputValueMultiCheckBox1 = false;
            InputValueMultiCheckBox2 = false;
            InputValueMultiCheckBox3 = false;
            InputValueMultiCheckBox4 = false;
            InputValueMultiCheckBox5 = false;
            InputValueMultiCheckBox6 = false;
            InputValueMultiCheckBox7 = false;
            InputValueMultiCheckBox8 = false;
            InputValueMultiCheckBox9 = false;

            InputValueRadioBox0 = false;
            InputValueRadioBox1 = false;
            InputValueRadioBox2 = false;
            InputValueRadioBox3 = false;
            InputValueRadioBox4 = false;
            InputValueRadioBox5 = false;
            InputValueRadioBox6 = false;
            InputValueRadioBox7 = false;
            InputValueRadioBox8 = false;
            InputValueRadioBox9 = false;

            // IOS TitleBar Layout -----------------------
            CalculateIOSSaveSpace();

            // Page loading ------
            FillTaskPage();
            // Keeps the screen on while the plan is open; ExitWartungsplanPage turns it off again.
            DisplayAlwaysOnHelper.TurnOnDisplayAlwaysOn();

            // Media Controll ----------------------------
            _cameraPicture.SetIsMediaPickerNotInProgress(false);
        }

        /// <summary>
        /// Asks for confirmation only when no other dialog is open, and the shared open flag stops
        /// dialogs from stacking. The flag is cleared again after either answer. On "Ja" the page
        /// navigates back, resets the media flag and releases the display; exceptions are logged
        /// and not rethrown.
        /// </summary>
        private async Task ExitWartungsplanPage()
        {
            if (!_dialogHelper.GetIsDialogOpen())
            {
                _dialogHelper.SetIsDialogOpen(true);
                ConfirmConfig _exitDialog = new()
                {
                    CancelText = "Nein",
                    OkText = "Ja",
                    Title = "Wartungsplan abbrechen?",
                    Message = "Wenn Sie abbrechen werden alle bisherigen Daten verworfen. Sind Sie sicher?"
                };

                if (await UserDialogs.Instance.ConfirmAsync(_exitDialog))
                {
                    try
                    {
                        // The loading overlay is disposed when the block ends, including when an
                        // exception leaves it.
                        await using (await _loadingService.Show("Beende..."))
                        {
                            _dialogHelper.SetIsDialogOpen(false);
                            await _navigator.GoBackAsync(false);
                            _cameraPicture.SetIsMediaPickerNotInProgress(true);
                            DisplayAlwaysOnHelper.TurnOffDisplayAlwaysOn();
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "WartungsplanPageViewModel.ExitWartungsplanPage");
                    }
                }
                _dialogHelper.SetIsDialogOpen(false);
            }
        }

        /// <summary>
        /// BuildNewWartungsTask fills ActualTask, which SetzteTaskParameter then reads, so the
        /// order must stay. IsLoaded becomes true even after a failed load, because
        /// BuildNewWartungsTask catches its own exceptions.
        /// </summary>
        private void FillTaskPage()
        {
            // WartungsPlanung laden ------------------------------
            BuildNewWartungsTask();

            // Page Style regling ---------------------------------
            SetzteTaskParameter();

            // Page is loaded -------------------------------------
            IsLoaded = true;
        }

        #endregion



        #region Private

        /// <summary>
        /// Maps SelectIndex to a task id and sort number in the local table, loads the decrypted
        /// task into ActualTask, restores any saved input for the step and sets the slider start
        /// value. On any failure it shows a toast, starts a background repair of the checklists and
        /// retries the whole initialization once.
        /// </summary>
        private void BuildNewWartungsTask()
        {
            int _taskId;
            int _sortId;

            try
            {
                _ = _navigationInfo.GetBreadCrump();
                Wartungsplan _wartungsplan = GetWartungsplan(WpID);
                WartungsplanTitle = _wartungsplan.Title;

                _taskId = _databaseConnection.GetLocalTable().GetTaskID(WpID, SelectIndex);
                WartungsplanTask _wartungsplanTask = GetWartungsplanTask(_taskId);
                // _wartungsplanTask is used here before SetMetaInfoTask can check it, so a null
                // task throws and ends in the catch below.
                _sortId = _databaseConnection.GetLocalTable().GetSortNumber(WpID, _wartungsplanTask.Id);

                SetMetaInfoTask(_wartungsplanTask, _sortId);

                // Dropdown entries are rebuilt from the options on each step load.
                if (ActualTask.Control == "dropdown")
                {
                    FillDropDown(ActualTask.SollWert);
                }

                // Passed to SetDataInfoTask, which computes its own index and ignores this value.
                int index = -1;
                SliderLabelValue = "";

                // Saved input is keyed by stepID = SelectIndex (see SaveInput), while this lookup
                // uses the sort number, so saved input is found only when the two values are
                // equal.
                InputValues _suchResult = InputValues.FirstOrDefault(x => x.wpID == WpID && x.taskID == _taskId && x.stepID == _sortId);
                if (_suchResult != null)
                {
                    SetMetaInfoTask(_wartungsplanTask, _sortId);
                    SetDataInfoTask(_wartungsplanTask, index, _suchResult);
                    Einheit = GetEinheit();
                }

                // A saved slider value takes precedence; otherwise SetInputValueSlider sets the
                // configured start value, and for controls other than the slider it leaves
                // InputValueSlider unchanged.
                if (_suchResult != null && ActualTask.Control == "rangeslider")
                    InputValueSlider = _suchResult.InputValueSlider;
                else
                    SetInputValueSlider();

                WartungsPlaeneTask = _wartungsplanTask;
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.BuildNewWartungsTask");
                // The repair and the toasts run as monitored background tasks and are not awaited.
                _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_WARTUNGSPLAN_NOT_FOUND_START_SEARCH(repairCounter)));
                _ = TaskMonitor.Create(_updateController.RepairWartungsChecklistenAsync());

                // InitializeParamerters does not reset repairCounter, so a second failure during
                // the retry reaches the else branch instead of recursing again.
                if (repairCounter < 1)
                {
                    repairCounter++;
                    InitializeParamerters();
                }
                else
                {
                    _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_WARTUNGSPLAN_NOT_FOUND()));
                }
            }
        }

        /// <summary>
        /// Sets the unit, the default "Antwort erwartet" check text, the navigation state and the
        /// step counter. PruefeTaskParameter runs last because it overrides the Next and Skip state
        /// that SetzeGlobaleParameter sets.
        /// </summary>
        private void SetzteTaskParameter()
        {
            SetEinheit(ActualTask.Control, ActualTask.SollWert);

            // style-related details ---
            TaskCheckText = "Antwort erwartet";
            TaskCheckTextColor = Colors.Gray;

            // global easy Details -------------------------------------
            SetzeGlobaleParameter();

            // Add extra Information -----------------------------------
            TaskVon = $"Arbeitsschritt {SelectIndex} von {MaxTaskIndex}";

            // Set global easy hints -----------------------------------
            PruefeTaskParameter();

        }

        /// <summary>
        /// The title is stored encrypted and is decrypted on the returned object; a missing plan
        /// throws here and is handled by BuildNewWartungsTask's catch.
        /// </summary>
        private Wartungsplan GetWartungsplan(int id)
        {
            Wartungsplan wp = _databaseConnection.GetLocalTable().GetWartungsplan(id);
            wp.Title = _securityService.Decrypt(wp.Title);
            return wp;
        }

        /// <summary>
        /// Loads a task and decrypts each text field that is not an empty string. Returns null
        /// after logging when loading or decrypting throws.
        /// </summary>
        private WartungsplanTask GetWartungsplanTask(int taskid)
        {
            try
            {
                WartungsplanTask task = _databaseConnection.GetLocalTable().GetWartungsplanTasks(taskid);
                if (task.Title != "") { task.Title = _securityService.Decrypt(task.Title); }
                if (task.Desc != "") { task.Desc = _securityService.Decrypt(task.Desc); }
                if (task.Hint != "") { task.Hint = _securityService.Decrypt(task.Hint); }
                if (task.ControlValues != "") { task.ControlValues = _securityService.Decrypt(task.ControlValues); }
                if (task.ControlSelect != "") { task.ControlSelect = _securityService.Decrypt(task.ControlSelect); }
                return task;
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetWartungsplanTask");
            }
            return null;
        }

        /// <summary>
        /// Copies the task into ActualTask, passing each text through StringConverter.Clean, and
        /// publishes the task id to _wartungsplanInfo. A null task instead schedules a navigation
        /// back and leaves ActualTask unchanged.
        /// </summary>
        private void SetMetaInfoTask(WartungsplanTask task, int sortID)
        {
            if(task == null)
            {
                _ = TaskMonitor.Create(_navigator.GoBackAsync(false));
                return;
            }
            ActualTask.ID = task.Id;
            ActualTask.SortID = sortID;
            ActualTask.Optional = task.OptionalTask;
            ActualTask.Report = task.Report;
            ActualTask.Control = StringConverter.Clean(task.ControlSelect);
            ActualTask.Title = StringConverter.Clean(task.Title);
            ActualTask.Desc = StringConverter.Clean(task.Desc);
            ActualTask.Hint = StringConverter.Clean(task.Hint);
            ActualTask.SollWert = StringConverter.Clean(task.ControlValues);
            _wartungsplanInfo.SetActualTaskID(ActualTask.ID);
        }

        /// <summary>
        /// Copies a saved InputValues record back onto the task's Value properties, so the page
        /// shows earlier answers again. _suchResult must be an element of InputValues; otherwise
        /// IndexOf gives -1 and the indexer throws.
        /// </summary>
        private void SetDataInfoTask(WartungsplanTask task, int index, InputValues _suchResult)
        {
            index = InputValues.IndexOf(_suchResult);
            task.ValueCheckBox0 = InputValues[index].InputValueCheckBox0;

            task.ValueMultiCheckBox0 = InputValues[index].InputValueMultiCheckBox0;
            task.ValueMultiCheckBox1 = InputValues[index].InputValueMultiCheckBox1;
            task.ValueMultiCheckBox2 = InputValues[index].InputValueMultiCheckBox2;
            task.ValueMultiCheckBox3 = InputValues[index].InputValueMultiCheckBox3;
            task.ValueMultiCheckBox4 = InputValues[index].InputValueMultiCheckBox4;
            task.ValueMultiCheckBox5 = InputValues[index].InputValueMultiCheckBox5;
            task.ValueMultiCheckBox6 = InputValues[index].InputValueMultiCheckBox6;
            task.ValueMultiCheckBox7 = InputValues[index].InputValueMultiCheckBox7;
            task.ValueMultiCheckBox8 = InputValues[index].InputValueMultiCheckBox8;
            task.ValueMultiCheckBox9 = InputValues[index].InputValueMultiCheckBox9;

            task.ValueRadioBox0 = InputValues[index].InputValueRadioBox0;
            task.ValueRadioBox1 = InputValues[index].InputValueRadioBox1;
            task.ValueRadioBox2 = InputValues[index].InputValueRadioBox2;
            task.ValueRadioBox3 = InputValues[index].InputValueRadioBox3;
            task.ValueRadioBox4 = InputValues[index].InputValueRadioBox4;
            task.ValueRadioBox5 = InputValues[index].InputValueRadioBox5;
            task.ValueRadioBox6 = InputValues[index].InputValueRadioBox6;
            task.ValueRadioBox7 = InputValues[index].InputValueRadioBox7;
            task.ValueRadioBox8 = InputValues[index].InputValueRadioBox8;
            task.ValueRadioBox9 = InputValues[index].InputValueRadioBox9;

            task.ValueTextFeld = InputValues[index].InputValueTextFeld;

            task.ValueIntegerFeld = InputValues[index].InputValueIntegerFeld;

            task.ValueSlider = InputValues[index].InputValueSlider;

            task.ValueDropDown = InputValues[index].InputValueDropDown;

            ActualTask.Message = InputValues[index].Message;

            // The label here uses the value's default string form, without rounding or comma
            // replacement.
            SliderLabelValue = "Wert: " + InputValues[index].InputValueSlider.ToString() + " " + GetEinheit();
        }

        /// <summary>
        /// Returns the unit text for integer-field and slider controls by wrapping SollWert as
        /// {"step": ...} and taking the "val" of the first element whose type contains "text" and
        /// whose name contains the unit key, e.g.
        /// [{"type":"text","name":"taskOptionSliderEinheit","val":"bar"}] gives "bar". Other
        /// controls get "".
        /// </summary>
        private string GetEinheit()
        {
            // Parsing happens outside both try blocks, so a SollWert that is not valid JSON throws
            // to the caller.
            JsonElement _doc = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(ActualTask.SollWert) + "}").RootElement;

            if (ActualTask.Control == "integerfield")
            {
                try
                {
                    string _einheit = "";
                    if (_doc.TryGetProperty("step", out JsonElement elements))
                    {
                        foreach (JsonElement element in elements.EnumerateArray())
                        {
                            if (element.GetProperty("type").ToString().Contains("text"))
                            {
                                if (element.GetProperty("name").ToString().Contains("taskOptionIntegerEinheit"))
                                {
                                    _einheit = element.GetProperty("val").GetString();
                                    break;
                                }
                            }
                        }
                    }
                    // No matching element gives "". A missing "type", "name" or "val", or a "val"
                    // that is not a JSON string, throws; the catch logs it and the method falls
                    // through to the final "".
                    return _einheit;
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetEinheit");
                }
            }
            if (ActualTask.Control == "rangeslider")
            {
                try
                {
                    string _einheit = "";
                    if (_doc.TryGetProperty("step", out JsonElement elements))
                    {
                        foreach (JsonElement element in elements.EnumerateArray())
                        {
                            if (element.GetProperty("type").ToString().Contains("text"))
                            {
                                if (element.GetProperty("name").ToString().Contains("taskOptionSliderEinheit"))
                                {
                                    _einheit = element.GetProperty("val").GetString();
                                    break;
                                }
                            }
                        }
                    }
                    return _einheit;
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetEinheit");
                }
            }
            return "";
        }

        /// <summary>
        /// For range sliders only, sets the start value from the first element whose type contains
        /// "number" and whose name contains taskOptionSliderFrom. Its "val" must be a JSON string
        /// in invariant culture, e.g. "2.5" gives 2.5. No match or any error leaves the slider at
        /// 0.
        /// </summary>
        private void SetInputValueSlider()
        {
            if (ActualTask.Control == "rangeslider")
            {
                Double _result = 0;
                string _from = "taskOptionSliderFrom";
                try
                {
                    JsonElement _doc = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(ActualTask.SollWert) + "}").RootElement;
                    if (_doc.TryGetProperty("step", out JsonElement elements))
                    {
                        foreach (JsonElement element in elements.EnumerateArray())
                        {
                            if (element.GetProperty("type").ToString().Contains("number"))
                            {
                                if (element.GetProperty("name").ToString().Contains(_from))
                                {
                                    _result = Convert.ToDouble(element.GetProperty("val").GetString(), CultureInfo.InvariantCulture);
                                    break;
                                }
                            }
                        }
                    }
                    InputValueSlider = _result;
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "WartungsplanPageViewModel.SetInputValueSlider");
                    InputValueSlider = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds DropDownData from the options. If Clear throws, e.g. when the list is null, a
        /// new list is assigned so the Add calls below still work.
        /// </summary>
        private void FillDropDown(string data)
        {
            List<string> _commaList = new();

            try
            {
                DropDownData.Clear();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.FillDropDown");
                DropDownData = new();
            }

            try
            {
                JsonElement _doc = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(data) + "}").RootElement;

                // Splits on commas and trims each part, e.g. "A, B ,C" gives "A", "B" and "C".
                StringToListConverter _listConverter = new()
                {
                    SplitOptions = StringSplitOptions.TrimEntries,
                    Separator = ","
                };

                if (_doc.TryGetProperty("step", out JsonElement elements))
                {
                    foreach (JsonElement element in elements.EnumerateArray())
                    {
                        if (element.GetProperty("type").ToString().Contains("text"))
                        {
                            if (element.GetProperty("name").ToString().Contains("text"))
                            {
                                // The name must both contain "text" and start with
                                // "dropdownoption", e.g. "dropdownoptiontext"; only the first
                                // match is used.
                                if (element.GetProperty("name").ToString().StartsWith("dropdownoption"))
                                {
                                    _commaList = _listConverter.ConvertFrom(element.GetProperty("val").ToString(), null, null).ToList();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.FillDropDown");
            }

            // After a parse error _commaList stays empty, so the dropdown is left empty.
            foreach (string _entry in _commaList)
            {
                DropDownEntry _dropDownEntry = new()
                {
                    Name = _entry
                };
                DropDownData.Add(_dropDownEntry);
            }
        }

        /// <summary>
        /// Same unit lookup as GetEinheit, but it assigns Einheit instead of returning a value, and
        /// here parsing is inside the try: invalid JSON is logged and gives an empty unit. Controls
        /// other than integer field and slider also get "".
        /// </summary>
        private void SetEinheit(string optionField, string data)
        {
            if (optionField == "integerfield")
            {
                string _einheit = "";

                try
                {
                    if (JsonDocument.Parse("{\"step\":" + StringConverter.Clean(data) + "}").RootElement.TryGetProperty("step", out JsonElement elements))
                    {
                        foreach (JsonElement element in elements.EnumerateArray())
                        {
                            if (element.GetProperty("type").ToString().Contains("text"))
                            {
                                if (element.GetProperty("name").ToString().Contains("taskOptionIntegerEinheit"))
                                {
                                    _einheit = element.GetProperty("val").GetString();
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "WartungsplanPageViewModel.SetEinheit");
                }

                Einheit = _einheit;
                return;
            }

            if (optionField == "rangeslider")
            {
                string _einheit = "";

                try
                {
                    if (JsonDocument.Parse("{\"step\":" + StringConverter.Clean(data) + "}").RootElement.TryGetProperty("step", out JsonElement elements))
                    {
                        foreach (JsonElement element in elements.EnumerateArray())
                        {
                            if (element.GetProperty("type").ToString().Contains("text"))
                            {
                                if (element.GetProperty("name").ToString().Contains("taskOptionSliderEinheit"))
                                {
                                    _einheit = element.GetProperty("val").GetString();
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.LogException(ex, "WartungsplanPageViewModel.SetEinheit");
                }
                Einheit = _einheit;
                return;
            }
            Einheit = "";
        }

        /// <summary>
        /// LastIndex is the furthest step reached. With LastIndex 2: SelectIndex 3 is a new step,
        /// so LastIndex becomes 3 and edit mode is off; after that, SelectIndex 1 is below 3, so
        /// edit mode is on and Next is enabled. When SelectIndex equals LastIndex, neither branch
        /// runs and EditMode keeps its previous value.
        /// </summary>
        private void SetzeGlobaleParameter()
        {
            // Check if step is already done
            if (SelectIndex > LastIndex)
            {
                // easy add editmode as lastindex
                EditMode = false;
                GlobalEditMode = false;
                NextIsEnabled = false;
                NextOpacity = 0.2;
                LastIndex = SelectIndex;
            }

            // Save as Global Switch no matter what
            NextIsVisible = true;
            // Next is disabled for the newest step; only the revisit branch below or a hint-text
            // task in PruefeTaskParameter enables it again.
            NextIsEnabled = false;
            NextOpacity = 0.2;

            if (SelectIndex < LastIndex)
            {
                EditMode = true;
                GlobalEditMode = true;
                NextIsEnabled = true;
                NextOpacity = 1;
            }
        }

        /// <summary>
        /// Hint-text tasks get "Beachten und weiter" and always enable both Skip and Next. For
        /// other tasks, Skip is enabled only when Optional is exactly 1. This must run after
        /// SetzeGlobaleParameter, whose Next state it overrides.
        /// </summary>
        private void PruefeTaskParameter()
        {
            //Next is clicked easy change weiter to auswertung
            if (ActualTask.Control == "hinweistext")
            {
                TaskCheckText = "Beachten und weiter";
                TaskCheckTextColor = Colors.Gray;
            }

            // enabel skip-Button on optional-task
            if (ActualTask.Optional == 1)
            {
                SkipIsEnabled = true;
                SkipOpacity = 1;
            }
            else
            {
                SkipIsEnabled = false;
                SkipOpacity = 0.2;
            }

            // set next to option field to enable it
            if (ActualTask.Control == "hinweistext")
            {
                SkipIsEnabled = true;
                SkipOpacity = 1;
                NextIsEnabled = true;
                NextOpacity = 1;
            }
        }

        /// <summary>
        /// Evaluates an actual value against the task's expected value and upserts the TestResult
        /// into TestReport by wpID, taskID and sortID. An empty value is ignored for integer fields
        /// and sliders. Exceptions are logged, and TestReport is left unchanged when they occur
        /// before the upsert.
        /// </summary>
        private void CheckResult(string istWert)
        {
            try
            {
                if (ActualTask.Control == "rangeslider" && istWert == "")
                {
                    return;
                }

                if (ActualTask.Control == "integerfield" && istWert == "")
                {
                    return;
                }

                string _sollStatus = ActualTask.SollWert;
                // An actual value of exactly "2" also replaces the expected value with "2" before
                // evaluation.
                if (istWert == "2")
                {
                    _sollStatus = "2";
                }

                // Auswertung ist/soll
                TestResult _result = new();
                BuildTestResultData(istWert, _sollStatus, _result);

                // Save or override results in memory
                int _index = -1;
                TestResult _suchResult = TestReport.FirstOrDefault(x => x.wpID == _wartungsplanInfo.GetWartungsplanId() && x.taskID == ActualTask.ID && x.sortID == ActualTask.SortID);
                if (_suchResult != null) { _index = TestReport.IndexOf(_suchResult); }
                if (_index != -1) { TestReport[_index] = _result; }
                else { TestReport.Add(_result); }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.CheckResult");
            }
        }

        /// <summary>
        /// Fills the caller's TestResult from ActualTask and the two values. If anything throws
        /// partway, the result stays partly filled, and CheckResult still stores it.
        /// </summary>
        private void BuildTestResultData(string istWert, string sollWert, TestResult _testResult)
        {
            try
            {

                _testResult.wpID = _wartungsplanInfo.GetWartungsplanId();
                _testResult.taskID = ActualTask.ID;
                _testResult.option = ActualTask.Control;
                _testResult.sortID = ActualTask.SortID;

                _testResult.taskTitle = ActualTask.Title;
                _testResult.taskDesc = "";

                _testResult.sollWert = sollWert;
                _testResult.istWert = istWert;

                _testResult.einheit = GetEinheitFromJSON(ActualTask.Control, sollWert);

                _testResult.report = ActualTask.Report;
                _testResult.checkWert = GetCheckWertFromJSON(ActualTask.Control, sollWert, istWert);

                _testResult.btnOptionalStatus = SkipIsEnabled;
                _testResult.btnWeiterStatus = false;

                // Only a check value of 0 or 1 enables the Weiter button; any other value leaves
                // it false.
                if (_testResult.checkWert == 0 || _testResult.checkWert == 1)
                {
                    _testResult.btnWeiterStatus = true;
                }

                //BuildSollIstWert
                (string, string) _buildResult = ("", "");
                // Both branches compute sollWertReturn in the same way; a null actual value only
                // replaces istWertReturn with "Wert fehlerhaft".
                if (istWert != null)
                {
                    _buildResult = ConvertSollIstWert(ActualTask.Control, sollWert, istWert, _testResult.checkWert, ActualTask.Report);
                    _testResult.sollWertReturn = _buildResult.Item1;
                    _testResult.istWertReturn = _buildResult.Item2;
                }
                else
                {
                    _buildResult = ConvertSollIstWert(ActualTask.Control, sollWert, istWert, _testResult.checkWert, ActualTask.Report);
                    _testResult.sollWertReturn = _buildResult.Item1;
                    _testResult.istWertReturn = "Wert fehlerhaft";
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.BuildTestResultData");
            }
        }

        /// <summary>
        /// Picks the unit key by control type and hands the parsed document to the GetEinheit
        /// overload. Unlike the other parsers, the fragment is not passed through
        /// StringConverter.Clean, and invalid JSON throws into BuildTestResultData's catch.
        /// </summary>
        private string GetEinheitFromJSON(string optionField, string json)
        {
            JsonDocument doc = JsonDocument.Parse("{\"step\":" + json + "}");

            return optionField switch
            {
                "integerfield" => GetEinheit(doc, "taskOptionIntegerEinheit"),
                "rangeslider" => GetEinheit(doc, "taskOptionSliderEinheit"),
                _ => "",
            };
        }

        #endregion
    }
}
