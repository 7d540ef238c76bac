using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Model;
using Stoercode.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using static Stoercode.Datatypes.GlobalDictionaries;

namespace Stoercode.GUI;

public partial class WartungsplanPageViewModel : BaseViewModel
{
    #region Observable Properties


    [ObservableProperty]
    double inputValueIntegerFeld;

    [ObservableProperty]
    double inputValueSlider;

    [ObservableProperty]
    string inputValueDropDown;

    [ObservableProperty]
    WartungsplanTask wartungsPlaeneTask;

    [ObservableProperty]
    ObservableCollection<DropDownEntry> dropDownData;

    [ObservableProperty]
    int selectedDropdownIndex;

    [ObservableProperty]
    List<InputValues> inputValues;

    [ObservableProperty]
    int wpID;

    [ObservableProperty]
    int maxTaskIndex;

    [ObservableProperty]
    string wartungsplanTitle;

    [ObservableProperty]
    string wartungsplanHint;

    [ObservableProperty]
    string wartungsplanOptional;

    #endregion




    #region Event Changed Value

    [ObservableProperty]
    bool globalEditMode;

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




    #endregion

    partial void OnInputValueSliderChanging(double value)
    {
        SliderLabelValue = "Wert: " + Math.Round(value, 1).ToString().Replace(",", ".") + " " + GetEinheit();
        CheckResult("value:" + Math.Round(value, 1).ToString());
        InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}", _wartungsplanInfo.GetWartungsplanId(), ActualTask.ID, ActualTask.SortID, nameof(InputValueSlider), Math.Round(value, 1).ToString(), TaskCheckText);

    }




   #region RadioButton Events
    
    #region RadioButton9
    [RelayCommand]
    private void RadioButton9_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton9 true");
            CheckResult(nameof(RadioButton9_CheckedChanged));
        }
    }
    #endregion

    #region RadioButton8
    [RelayCommand]
    private void RadioButton8_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton8 true");
            CheckResult(nameof(RadioButton8_CheckedChanged));
        }
    }
    #endregion
    #region RadioButton7
    [RelayCommand]
    private void RadioButton7_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton7 true");
            CheckResult(nameof(RadioButton7_CheckedChanged));
        }
    }
    #endregion
    #region RadioButton6
    [RelayCommand]
    private void RadioButton6_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton6 true");
            CheckResult(nameof(RadioButton6_CheckedChanged));
        }
    }
    #endregion
    #region RadioButton5
    [RelayCommand]
    private void RadioButton5_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton5 true");
            CheckResult(nameof(RadioButton5_CheckedChanged));
        }
    }
    #endregion
    #region RadioButton4
    [RelayCommand]
    private void RadioButton4_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton4 true");
            CheckResult(nameof(RadioButton4_CheckedChanged));
        }
    }
    #endregion

    #region RadioButton3
    [RelayCommand]
    private void RadioButton3_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton3 true");
            CheckResult(nameof(RadioButton3_CheckedChanged));
        }
    }
    #endregion

    #region RadioButton2
    [RelayCommand]
    private void RadioButton2_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton2 true");
            CheckResult(nameof(RadioButton2_CheckedChanged));
        }
    }
    #endregion

    #region RadioButton1
    [RelayCommand]
    private void RadioButton1_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton1 true");
            CheckResult(nameof(RadioButton1_CheckedChanged));
        }
    }
    #endregion

    #region RadioButton0
    [RelayCommand]
    private void RadioButton0_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("RadioButton0 true");
            CheckResult(nameof(RadioButton0_CheckedChanged));
        }
    }
    #endregion


    #endregion

    #region CheckBox Events
    #region MultiCheckBox9
    [RelayCommand]
    private void MultiCheckBox9_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox9 true");
            CheckResult(nameof(MultiCheckBox9_CheckedChanged));
        }
    }
    #endregion

    #region MultiCheckBox8
    [RelayCommand]
    private void MultiCheckBox8_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox8 true");
            CheckResult(nameof(MultiCheckBox8_CheckedChanged));
        }
    }
    #endregion
    #region MultiCheckBox7
    [RelayCommand]
    private void MultiCheckBox7_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox7 true");
            CheckResult(nameof(MultiCheckBox7_CheckedChanged));
        }
    }
    #endregion
    #region MultiCheckBox6
    [RelayCommand]
    private void MultiCheckBox6_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox6 true");
            CheckResult(nameof(MultiCheckBox6_CheckedChanged));
        }
    }
    #endregion
    #region MultiCheckBox5
    [RelayCommand]
    private void MultiCheckBox5_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox5 true");
            CheckResult(nameof(MultiCheckBox5_CheckedChanged));
        }
    }
    #endregion
    #region MultiCheckBox4
    [RelayCommand]
    private void MultiCheckBox4_CheckedChanged(CheckedChangedEventArgs e)
    {
        if (e.Value)
        {
            Console.WriteLine("MultiCheckBox4 true");
            CheckResult(nameof(MultiCheckBox4_CheckedChanged));
        }
    }
    #endregion

    #endregion
}
