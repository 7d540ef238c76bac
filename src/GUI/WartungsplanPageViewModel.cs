using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Stoercode.API;
using Stoercode.Datatypes;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Services;

namespace Stoercode.GUI;

public partial class WartungsplanPageViewModel : BaseViewModel
{

    private int repairCounter = 0;

    private bool isLastStepWasDone = false;
    private bool isGoingBack = false;

    [ObservableProperty]
    bool isLoaded = false;

    [ObservableProperty]
    double iOSSaveSpaceTop = 0;

    [ObservableProperty]
    double iOSSaveSpaceBottom = 0;

    [ObservableProperty]
    double maxWindthForBorder = 0;

    [ObservableProperty]
    double maxWindthForSlider = 0;	

    [ObservableProperty]
    int status = 0;

    [ObservableProperty]
    int taskIndex = 0;

    [ObservableProperty]
    string inputValue = string.Empty;	

    [ObservableProperty]
    string sliderLabelValue = string.Empty;	

    [ObservableProperty]
    int selectIndex = 0;	

    [ObservableProperty]
    string taskVon = string.Empty;	

    [ObservableProperty]
    string taskCheckText = string.Empty;	

    [ObservableProperty]
    Microsoft.Maui.Graphics.Color taskCheckTextColor = Colors.Black;	

    [ObservableProperty]
    bool backIsEnabled = false;	

    [ObservableProperty]
    double backOpacity = 1;

    [ObservableProperty]
    bool skipIsEnabled = false;	

    [ObservableProperty]
    double skipOpacity = 1;

    [ObservableProperty]
    bool nextIsEnabled = true;

    [ObservableProperty]
    bool nextIsVisible = true;

    [ObservableProperty]
    double nextOpacity = 1;

    [ObservableProperty]
    bool editMode = true;

    [ObservableProperty]
    int lastIndex = default;

    [ObservableProperty]
    string einheit = string.Empty;

    [ObservableProperty]
    bool inputValueCheckBox0 = false;

    [ObservableProperty]
    bool inputValueMultiCheckBox0 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox1 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox2 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox3 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox4 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox5 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox6 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox7 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox8 = false;
    [ObservableProperty]
    bool inputValueMultiCheckBox9 = false;

    [ObservableProperty]
    bool inputValueRadioBox0 = false;
    [ObservableProperty]
    bool inputValueRadioBox1 = false;
    [ObservableProperty]
    bool inputValueRadioBox2 = false;
    [ObservableProperty]
    bool inputValueRadioBox3 = false;
    [ObservableProperty]
    bool inputValueRadioBox4 = false;
    [ObservableProperty]
    bool inputValueRadioBox5 = false;
    [ObservableProperty]
    bool inputValueRadioBox6 = false;
    [ObservableProperty]
    bool inputValueRadioBox7 = false;
    [ObservableProperty]
    bool inputValueRadioBox8 = false;
    [ObservableProperty]
    bool inputValueRadioBox9 = false;

    [ObservableProperty]
    string inputValueTextFeld = string.Empty;

    [ObservableProperty]
    double inputValueIntegerFeld = 0;

    [ObservableProperty]
    double inputValueSlider = 0;

    [ObservableProperty]
    string inputValueDropDown = string.Empty;

    [ObservableProperty]
    private WartungsplanTask wartungsPlaeneTask = null;

    [ObservableProperty]
    int selectedDropdownIndex = -1;

    [ObservableProperty]
    int wpID;

    [ObservableProperty]
    int maxTaskIndex = 0;

    [ObservableProperty]
    string wartungsplanTitle = "Wartungsaufgabe ausfüllen";

    [ObservableProperty]
    string wartungsplanHint = "Keine Beschreibung vorhanden";

    [ObservableProperty]
    string wartungsplanOptional = "Optional";

    [ObservableProperty]
    bool globalEditMode = true;

    [ObservableProperty]    
    string entryTextChangedParameter;

    [ObservableProperty]    
    int numericBoxChangedParameter;

    [ObservableProperty]    
    decimal rangeSliderChangedParameter;

    [ObservableProperty]    
    int comboBoxChangedParameter;

    [ObservableProperty]    
    string objectFieldEntryChangedParameter;

    [RelayCommand]
    void RadioButton9_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"9:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox9|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton8_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"8:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox8|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton7_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"7:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox7|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton6_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"6:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox6|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton5_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"5:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox5|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton4_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"4:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox4|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton3_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"3:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox3|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton2_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"2:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox2|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton1_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"1:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox1|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton0_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"0:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox0|{args.Value}|{TaskCheckText}";
    }





    [RelayCommand]
    void MultiCheckBox9_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"9:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox9|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox8_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"8:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox8|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox7_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"7:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox7|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox6_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"6:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox6|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox5_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"5:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox5|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox4_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"4:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox4|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox3_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"3:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox3|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void MultiCheckBox2_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"2:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox2|{args.Value}|{TaskCheckText}";
    }
    
    
    
    [RelayCommand]
    void MultiCheckBox1_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"1:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox1|{args.Value}|{TaskCheckText}";
    }
    
    
    
    [RelayCommand]
    void MultiCheckBox0_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"0:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueMultiCheckBox0|{args.Value}|{TaskCheckText}";
    }


    [RelayCommand]
    void CheckBox0_CheckedChanged(CheckedChangedEventArgs args) {
        CheckResult($"0:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueCheckBox0|{args.Value}|{TaskCheckText}";
    }

    [RelayCommand]
    void Objectfieldentry_TextChanged(TextChangedEventArgs args) {
      
        CheckResult("keine Prüfung");
        string path = MatchDPlus().Replace(args.NewTextValue, string.Empty);
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueTextFeld|{path}|{TaskCheckText}";
        
        
    }

    [RelayCommand]
        void ComboBox_ValueChanged() {
            InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueDropDown|{SelectedDropdownIndex}|{TaskCheckText}";
        }

        [RelayCommand]
        void Integerfeld_ValueChanged(TextChangedEventArgs args) {
            CheckResult(args.NewTextValue);
            InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueIntegerFeld|{args.NewTextValue}|{TaskCheckText}";
        }

        [RelayCommand]
        void Entry_TextChanged(TextChangedEventArgs args) {
            CheckResult(args.NewTextValue);
            string path = MatchDPlus().Replace(args.NewTextValue, string.Empty);
            InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueTextFeld|{path}|{TaskCheckText}";

    }

    [GeneratedRegex(@"\d+")]
    private static partial Regex MatchDPlus();

    [RelayCommand]
    void HelpButton() {
        WartungsplanHintPopup popup = new WartungsplanHintPopup(WartungsplanHint);
        MopupService.Instance.PushAsync(popup);
    }

    [RelayCommand]
    async void WPBackButton() {
        await MopupService.Instance.PopAllAsync();
    }

    [RelayCommand]
    async Task WPSkipButton() {
        ChangeStatus(99);
        await WPNextButton();
    }

    [RelayCommand]
    async Task WPNextButton() {

        if (NoStatusButEdit) {
            await MopupService.Instance.PopAllAsync();
            return;
        }

        bool CheckSliderValue = HandelSliderCheck();
        if (!CheckSliderValue) {
            return;
        }        
        CheckResult(InputValueTextFeld);
        CheckResult(Convert.ToString(InputValueIntegerFeld));
        CheckResult(Convert.ToString("keine Prüfung"));

        Date value;
        SliderValue result = _wartungsplanInfo.ProcessSliderValue(Logic.ActualTask.Value, InputValueSlider, out value);

        if( InputValueSlider.Equals(0) ) {
            WPTextViewModel wPTextViewModel = new WPTextViewModel(Logic.NextTask);
            await MopupService.Instance.PushAsync(new WPTextPopup(wPTextViewModel));
            
            Console.WriteLine("----- "+Logic.NextTask.Description);
            ;
            return;
        }
        if( result== SliderValue.Value  ) {

            Logic.ActualTask.VerwendeterWert = value;
            _wartungsplanInfo.UpdateMaterial(Logic.ActualTask.VerwendeterWert.ID, value);

        } else if (result==SliderValue.Min) {

            Date min = new Date() {
                Wert = Logic.ActualTask.Value.Min.Wert - InputValueSlider
            };
            Logic.ActualTask.VerwendeterWert = min;
            _wartungsplanInfo.UpdateMaterial(Logic.ActualTask.VerwendeterWert.ID, min);

        } else if (result == SliderValue.Max) {

            Date max = new Date() {
                Wert = Logic.ActualTask.Value.Max.Wert + InputValueSlider
            };
            Logic.ActualTask.VerwendeterWert = max;
            _wartungsplanInfo.UpdateMaterial(Logic.ActualTask.VerwendeterWert.ID, max);

        } else {
            // not defined exeption
        }

        await MopupService.Instance.PopAllAsync();
    }

    [RelayCommand]
    async Task WPExitButton() {
        if (IsTaskWasGotSkipped) {
            await MopupService.Instance.PopAllAsync();
            return;
        }
        WPExitPopup popup = new WPExitPopup(WPExitButtonYes, WPExitButtonNo);
        await MopupService.Instance.PushAsync(popup);
    }

    async Task WPExitButtonYes() {
        isGoingBack = true;

        for ( int i = 0; i < _wartungsplanInfo.GetWartungsplanTask().Count; i++ ) {
            WartungsplanTask task = _wartungsplanInfo.GetWartungsplanTask()[i];
            
            if( task.Status == 0 ) {
                CheckTextView(task.CheckTyp);
                TaskIndex = task.SortID;
                Status = task.Status;
                return;
            }

        }
        switch( MaxTaskIndex - TaskIndex ) {
            
            case 1:
                TaskIndex = MaxTaskIndex;
                Status = _wartungsplanInfo.GetWartungsplanTask()[MaxTaskIndex - 1].Status;
                break;

            default:
                CheckTextView(CheckResult("comperator"));
                TaskIndex = MaxTaskIndex;
                Status = _wartungsplanInfo.GetWartungsplanTask()[MaxTaskIndex - 1].Status;
                break;
        }
        await MopupService.Instance.PopAllAsync();
    }

    void WPExitButtonNo() {
    }

    [RelayCommand]
    void FokusToPicker(Object editor) {
        ((Microsoft.Maui.Controls.Picker)editor).Focus();
    }
}
