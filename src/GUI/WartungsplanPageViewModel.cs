/*
 * Holds the bindable state of a page that walks a user through the tasks of a maintenance plan,
 * one task at a time. That state covers navigation flags and opacities for back, skip and next, a
 * task index and its maximum, and one backing value for each kind of input: checkbox,
 * multi-checkbox, radio group, text, number, slider and dropdown. The CommunityToolkit source
 * generator turns every field marked ObservableProperty into a public property with a PascalCase
 * name that raises change notifications, so the page binds to those properties rather than to the
 * fields. Each of the ten radio buttons has its own relay command. When a button becomes checked,
 * its command passes the button's position to CheckResult and then writes a pipe-separated record
 * of the selection into InputValue.
 */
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

    /// <summary>
    /// This counter and the two step flags below are plain private fields, so changing them raises
    /// no change notification for the page.
    /// </summary>
    private int repairCounter = 0;

    private bool isLastStepWasDone = false;
    private bool isGoingBack = false;

    /// <summary>
    /// The generator exposes this as IsLoaded, and the same pattern holds for every attributed
    /// field below. A generated setter raises PropertyChanged only when the new value differs from
    /// the stored one.
    /// </summary>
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

    /// <summary>
    /// One flag for each checkbox position, 0 to 9, of a multi-select task.
    /// </summary>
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

    /// <summary>
    /// One flag for each radio group position, 0 to 9. The commands below report a newly checked
    /// position through CheckResult and InputValue.
    /// </summary>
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

    /// <summary>
    /// Starts at -1, the value MAUI pickers use for having no item selected.
    /// </summary>
    [ObservableProperty]
    int selectedDropdownIndex = -1;

    /// <summary>
    /// Has no initializer, so the plan id starts at 0 until it is set.
    /// </summary>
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

    /// <summary>
    /// These ChangedParameter properties have no initializer, so the string ones start as null and
    /// the int and decimal ones as 0.
    /// </summary>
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

    /// <summary>
    /// CheckedChanged fires both when a button is checked and when it is unchecked, and checking
    /// another button in the group unchecks this one. The guard drops unchecking so that only the
    /// newly checked button reports.
    /// </summary>
    [RelayCommand]
    void RadioButton9_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        // Convert.ToInt32(true) is 1, and false never gets past the guard, so the argument is
        // always "9:1".
        CheckResult($"9:{System.Convert.ToInt32(args.Value)}");
        // Built after CheckResult, so it carries TaskCheckText as that call leaves it. The format
        // is planId|taskId|sortId|property name|True|check text; for example, plan 12, task 40 and
        // sort 5 give "12|40|5|InputValueRadioBox9|True|" followed by the text.
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox9|{args.Value}|{TaskCheckText}";
    }
    /// <summary>
    /// Same steps as the position 9 command, with position 8 and the name InputValueRadioBox8 in
    /// the record.
    /// </summary>
    [RelayCommand]
    void RadioButton8_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"8:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox8|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton7_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"7:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox7|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton6_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"6:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox6|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton5_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"5:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox5|{args.Value}|{TaskCheckText}";
    }
    /// <summary>
    /// Position 4 follows the same guard, CheckResult and record order, so "4:1" is sent before
    /// InputValue is written.
    /// </summary>
    [RelayCommand]
    void RadioButton4_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"4:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox4|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton3_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"3:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox3|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton2_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"2:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox2|{args.Value}|{TaskCheckText}";
    }
    [RelayCommand]
    void RadioButton1_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"1:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox1|{args.Value}|{TaskCheckText}";
    }
    /// <summary>
    /// Position 0 yields "0:1" and a record naming InputValueRadioBox0. The guard still applies
    /// because a false value would otherwise report "0:0".
    /// </summary>
    [RelayCommand]
    void RadioButton0_CheckedChanged(CheckedChangedEventArgs args) {
        if (!args.Value) return;
        CheckResult($"0:{System.Convert.ToInt32(args.Value)}");
        InputValue = $"{_wartungsplanInfo.GetWartungsplanId()}|{Logic.ActualTask.ID}|{Logic.ActualTask.SortID}|InputValueRadioBox0|{args.Value}|{TaskCheckText}";
    }

    /// <summary>
    /// A source-generated regex that matches each run of one or more digits. In .NET, \d also
    /// matches non-ASCII Unicode decimal digits unless RegexOptions.ECMAScript is set.
    /// </summary>
    [GeneratedRegex(@"\d+")]
    private static partial Regex MatchDPlus();
}
