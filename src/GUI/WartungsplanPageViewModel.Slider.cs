/*
 * Handles each slider movement on a range-slider task: refreshes the value label, records the
 * evaluation through CheckResult, and builds the six-field pipe-delimited InputValue in the layout
 * that SaveInput splits.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Stoercode.GUI;

public partial class WartungsplanPageViewModel : BaseViewModel
{
    partial void OnInputValueSliderChanging(double value)
    {
        if (ActualTask.Control != "rangeslider") return;
        // Values are rounded to one decimal, e.g. 3.14 becomes 3.1; only the label swaps ',' for
        // '.'.
        SliderLabelValue = "Wert: " + Math.Round(value, 1).ToString().Replace(",", ".") + " " + GetEinheit();
        CheckResult("value:" + Math.Round(value, 1).ToString());
        InputValue = string.Format("{0}|{1}|{2}|{3}|{4}|{5}", _wartungsplanInfo.GetWartungsplanId(), ActualTask.ID, ActualTask.SortID, nameof(InputValueSlider), Math.Round(value, 1).ToString(), TaskCheckText);

    }
}
