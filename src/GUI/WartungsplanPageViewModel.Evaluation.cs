/*
 * Evaluates the answer to the current plan task against expected values stored as a JSON array,
 * and formats the status text. GetCheckWertFromJSON wraps that array as the step property and
 * picks one branch by option field type. It sets Status to 1 for correct, 0 for wrong, -1 for not
 * evaluated and 2 when the JSON is the literal 2. It then passes a masked copy to SetStatus, so an
 * empty answer is not shown as wrong. Most branches scan the step entries for the first one whose
 * type and name contain given fragments and read its val. GetEinheit reads a text entry the same
 * way, and DoubleCheckResult turns ActualTask.Message into TaskCheckText and its colour.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Stoercode.GUI
{
    public partial class WartungsplanPageViewModel : BaseViewModel
    {
        /// <summary>
        /// optionField selects the check, json is the task's option array and istWert is the user's
        /// value. Status starts at -1, so an unknown field type, hinweistext and wpobject all
        /// return -1.
        /// </summary>
        private int GetCheckWertFromJSON(string optionField, string json, string istWert)
        {
            int Status = -1;
            int MultiCheckedCount = 0;
            string Step = "";

            // The literal json 2 skips parsing and yields Status 2.
            if (json != "2")
            {
                // Wrapping gives {"step": [...]}, so json must be a JSON array for EnumerateArray
                // below. Invalid JSON makes Parse throw out of this method, because no try
                // surrounds it.
                using var jdoc = JsonDocument.Parse("{\"step\":" + json + "}");
                var root = jdoc.RootElement;

                //check case optionfield
                if (optionField == "checkbox")
                {
                    // A checkbox passes only when istWert is exactly "1"; "0" or "True" give 0.
                    Step = "1";
                    //is validation correct
                    if (Step == istWert)
                    {
                        Status = 1;
                    }
                    else
                    {
                        Status = 0;
                    }
                }

                if (optionField == "multicheckbox")
                {
                    // Expected ticks per slot: for each i from 0 to 9, the first multiradio entry
                    // whose name contains taskOptionMulticheckbox, ok and the digit i supplies
                    // soll[i]. A slot with no entry stays 0, and a failed parse sets it to 0.
                    int[] soll = new int[10];
                    for (int i = 0; i <= 9; i++)
                    {
                        try
                        {
                            if (root.TryGetProperty("step", out JsonElement jstep))
                            {
                                foreach (var jele in jstep.EnumerateArray())
                                {
                                    if (jele.GetProperty("type").ToString().Contains("multiradio") == true)
                                    {
                                        if (jele.GetProperty("name").ToString().Contains("taskOptionMulticheckbox") == true)
                                        {
                                            if (jele.GetProperty("name").ToString().Contains("ok") == true)
                                            {
                                                if (jele.GetProperty("name").ToString().Contains(i.ToString()) == true)
                                                {
                                                    soll[i] = int.Parse(jele.GetProperty("val").ToString());
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                            soll[i] = 0;
                        }
                    }
                    // Passes only when all ten slots match exactly. Example: soll 1,0,1,0,... with
                    // boxes 0 and 2 ticked gives 1, and ticking box 1 as well gives 0.
                    // MultiCheckedCount feeds the display mask below.
                    MultiCheckedCount = MultiCheckIst.Sum();
                    if (soll.SequenceEqual(MultiCheckIst))
                    {
                        Status = 1;
                    }
                    else
                    {
                        Status = 0;
                    }
                }

                //check case optionfield
                if (optionField == "radiobox")
                {
                    try
                    {
                        // istWert has the form id:value. The first selectcheck entry whose name
                        // contains taskoptionradiobox, ok and that id gives the expected value. A
                        // value without a colon makes arr[1] throw, which the catch turns into
                        // Status 0.
                        var arr = istWert.Split(':');
                        string wID = arr[0];
                        istWert = arr[1];

                        if (root.TryGetProperty("step", out JsonElement jstep))
                        {
                            foreach (var jecheck in jstep.EnumerateArray())
                            {
                                if (jecheck.GetProperty("type").ToString().Contains("selectcheck") == true)
                                {
                                    if (jecheck.GetProperty("name").ToString().Contains("taskoptionradiobox") == true)
                                    {
                                        if (jecheck.GetProperty("name").ToString().Contains("ok") == true)
                                        {
                                            if (jecheck.GetProperty("name").ToString().Contains(wID) == true)
                                            {
                                                Step = jecheck.GetProperty("val").ToString();
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //is validation correct
                        if (istWert == Step) Status = 1;
                        else Status = 0;
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                        Status = 0;
                    }
                }

                if (optionField == "textfield")
                {                   
                    // The expected answers come from the first entry whose name contains
                    // taskOptionTextValues.
                    if (root.TryGetProperty("step", out JsonElement jstep))
                    {
                        foreach (var jele in jstep.EnumerateArray())
                        {
                            if (jele.GetProperty("name").ToString().Contains("taskOptionTextValues") == true)
                            {
                                Step = jele.GetProperty("val").GetString();
                                break;
                            }
                        }
                    }                

                    // "*" or no expected text accepts any answer.
                    if ((Step == "*") || (Step == ""))
                    {
                        Status = 1;
                    }
                    else
                    {
                        // Otherwise the answer passes if it equals one comma-separated item, with
                        // both trimmed and lower-cased. Example: allowed "Ja, Nein" with the
                        // answer " nein " gives 1, and "vielleicht" gives 0. The loop stops at the
                        // first match, so a later item cannot reset Status.
                        var myList = Step.Split(',').ToList();
                        string ist = istWert.Trim().ToLower();
                        if (myList.Count > 0)
                        {
                            foreach (var val in myList)
                            {
                                string erlaubt = val.Trim().ToLower();
                                if (erlaubt != "")
                                {
                                    if (erlaubt == ist)
                                    {
                                        Status = 1;
                                        break;
                                    }
                                    else
                                    {
                                        Status = 0;
                                    }
                                }
                                else
                                {
                                    Status = 0;
                                }
                            }
                        }
                        else
                        {
                            Status = 0;
                        }
                    }
                }

                if (optionField == "integerfield")
                {
                    try
                    {
                        // An empty istWert leaves Status at -1. Integerfeld_ValueChanged sends
                        // text with the wert: prefix, which is stripped here. An empty number
                        // counts as 0, and a failed conversion is logged and leaves 0.
                        if (istWert != "")
                        {
                            int counter = 0;
                            string val = istWert.Replace("wert:", "");
                            if (val == "") val = "0";
                            double wert = 0;
                            try
                            {
                                wert = _converter.AnyToDouble(val);
                            }
                            catch (Exception ex)
                            {
                                DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                            }

                            // The bare array length divided by 3 gives the number of conditions,
                            // matching the three entries read per condition below. Example: 9
                            // entries give max 3, so i runs from 0 to 2.
                            using var countDoc = JsonDocument.Parse(json);
                            var root2 = countDoc.RootElement;
                            int max = root2.GetArrayLength() / 3;

                            var listNumber = new List<Model.NumberLogic>();

                            for (int i = 0; i < max; i++)
                            {
                                // For condition i, the first entry whose name contains
                                // integerfield, the part name and the digit i is used. vergleich
                                // in a select entry gives the operator, wert in a number entry
                                // gives the value, and verknuepfung in a select entry gives the
                                // link.
                                Model.NumberLogic _number = new Model.NumberLogic();
                                if (root.TryGetProperty("step", out JsonElement jstep))
                                {
                                    foreach (var jele in jstep.EnumerateArray())
                                    {
                                        if (jele.GetProperty("type").ToString().Contains("select") == true)
                                        {
                                            if (jele.GetProperty("name").ToString().Contains("integerfield") == true)
                                            {
                                                if (jele.GetProperty("name").ToString().Contains("vergleich") == true)
                                                {
                                                    if (jele.GetProperty("name").ToString().Contains(i.ToString()) == true)
                                                    {
                                                        _number.Operator = jele.GetProperty("val").ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    foreach (var jele in jstep.EnumerateArray())
                                    {
                                        if (jele.GetProperty("type").ToString().Contains("number") == true)
                                        {
                                            if (jele.GetProperty("name").ToString().Contains("integerfield") == true)
                                            {
                                                if (jele.GetProperty("name").ToString().Contains("wert") == true)
                                                {
                                                    if (jele.GetProperty("name").ToString().Contains(i.ToString()) == true)
                                                    {
                                                        _number.Value = _converter.AnyToDouble(jele.GetProperty("val").ToString());
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    foreach (var jele in jstep.EnumerateArray())
                                    {
                                        if (jele.GetProperty("type").ToString().Contains("select") == true)
                                        {
                                            if (jele.GetProperty("name").ToString().Contains("integerfield") == true)
                                            {
                                                if (jele.GetProperty("name").ToString().Contains("verknuepfung") == true)
                                                {
                                                    if (jele.GetProperty("name").ToString().Contains(i.ToString()) == true)
                                                    {
                                                        _number.Nexus = jele.GetProperty("val").ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    listNumber.Add(_number);
                                }
                            }

                            var checkResult = new List<Model.TestLoopResult>();

                            // Each condition is tested against wert and tagged with the current
                            // group number. A link of or starts a new group after this condition.
                            // An operator of break or empty ends the list after its result is
                            // added.
                            foreach (var item in listNumber)
                            {
                                Model.TestLoopResult _testboolean = new Model.TestLoopResult();
                                switch (item.Operator)
                                {
                                    case "=":
                                        if (wert == item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case "!=":
                                        if (wert != item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case "<":
                                        if (wert < item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case "<=":
                                        if (wert <= item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case ">":
                                        if (wert > item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case ">=":
                                        if (wert >= item.Value)
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                    case "<>":
                                        if ((wert > item.Value) || (wert < item.Value))
                                        {
                                            _testboolean.Result = true;
                                        }
                                        else
                                        {
                                            _testboolean.Result = false;
                                        }
                                        break;
                                }
                                _testboolean.Element = counter;
                                checkResult.Add(_testboolean);

                                if (item.Nexus == "or") counter = counter + 1;
                                if ((item.Operator == "break") || (item.Operator == "")) break;
                            }

                            var newLoop = new List<bool>();

                            // A group passes when all its conditions are true, and the answer
                            // passes when any group does: AND within a group, OR between groups.
                            // Example: >= 10 and, <= 20 or, = 0 gives groups {>=10, <=20} and
                            // {=0}. Wert 15 passes the first group and gives Status 1, 25 fails
                            // both and gives 0, and 0 passes the second and gives 1.
                            for (int i = 0; i <= counter; i++)
                            {
                                var countElements = checkResult.Count(n => n.Element == i);
                                var countTrue = checkResult.Count(n => (n.Element == i) && (n.Result == true));
                                if (countElements == countTrue)
                                {
                                    newLoop.Add(true);
                                }
                                else
                                {
                                    newLoop.Add(false);
                                }
                            }

                            if (newLoop.Count(n => n == true) > 0)
                            {
                                Status = 1;
                            }
                            else
                            {
                                Status = 0;
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                    }
                }

                if (optionField == "rangeslider")
                {
                    // The bounds come from the first taskOptionSliderOKFrom and
                    // taskOptionSliderOKTo entries and are inclusive. Example: bounds 2 to 5 with
                    // value:5 give 1, and value:5.1 gives 0. Any exception outside the inner try
                    // is logged and leaves Status at -1.
                    try
                    {
                        string von = "";
                        string bis = "";

                        if (root.TryGetProperty("step", out JsonElement jstep))
                        {
                            foreach (var jele in jstep.EnumerateArray())
                            {
                                if (jele.GetProperty("name").ToString().Contains("taskOptionSliderOKFrom") == true)
                                {
                                    von = jele.GetProperty("val").GetString();
                                    break;
                                }
                            }

                            foreach (var jele in jstep.EnumerateArray())
                            {
                                if (jele.GetProperty("name").ToString().Contains("taskOptionSliderOKTo") == true)
                                {
                                    bis = jele.GetProperty("val").GetString();
                                    break;
                                }
                            }
                        }

                        double wert_von = _converter.AnyToDouble(von);
                        double wert_bis = _converter.AnyToDouble(bis);

                        // The value: prefix is removed, and an empty value counts as 0.
                        string val = istWert.Replace("value:", "");
                        if (val == "") val = "0";
                        double wert = 0;
                        try
                        {
                            wert = _converter.AnyToDouble(val);
                        }
                        catch (Exception ex)
                        {
                            DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                        }

                        if ((wert >= wert_von) && (wert <= wert_bis))
                        {
                            Status = 1;
                        }
                        else
                        {
                            Status = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                    }
                }

                if (optionField == "dropdown")
                {
                    //get dropdown tag, it contains the option number
                    try
                    {
                        // First finds the entry whose val contains istWert and takes its name.
                        // Because every string contains the empty string, an empty istWert matches
                        // the first entry.
                        if (root.TryGetProperty("step", out JsonElement jstep))
                        {
                            foreach (var jele in jstep.EnumerateArray())
                            {
                                if (jele.GetProperty("val").ToString().Contains(istWert) == true)
                                {
                                    Step = jele.GetProperty("name").GetString();
                                    break;
                                }
                            }
                        }

                        // The MatchDPlus match in that name selects the selectcheck entry whose
                        // name contains ok and that match; a val of "1" there marks the choice as
                        // correct. If no such entry exists, Step still holds the name and the
                        // result is 0.
                        var result = MatchDPlus().Match(Step).Value;

                        //get the selected value
                        if (root.TryGetProperty("step", out JsonElement jstep2))
                        {
                            foreach (var jele in jstep2.EnumerateArray())
                            {
                                if (jele.GetProperty("type").ToString().Contains("selectcheck") == true)
                                {
                                    if (jele.GetProperty("name").ToString().Contains("ok") == true)
                                    {
                                        if (jele.GetProperty("name").ToString().Contains(result) == true)
                                        {
                                            Step = jele.GetProperty("val").ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // With nothing selected (index -1) Status stays -1.
                        if (SelectedDropdownIndex != -1)
                        {
                            if (Step == "1")
                            {
                                Status = 1;
                            }
                            else
                            {
                                Status = 0;
                            }
                        }                       
                    }
                    catch (Exception ex)
                    {
                        DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetCheckWertFromJSON");
                    }
                }

                // Hint text has nothing to check.
                if (optionField == "hinweistext")
                {
                    Status = -1;
                }

                if (optionField == "wpobject")
                {
                    
                }
            }
            else
            {
                Status = 2;
            }

            // The returned Status is unmasked; only the shown value is softened. For other field
            // types a 0 with an empty istWert shows as -1, so a blank field is not marked wrong.
            // For multicheckbox, no ticked box shows -1 whatever Status is.
            var ShownStatus = -1;
            if (optionField != "multicheckbox")
            {
                if ((Status == 0) && (istWert == ""))
                {
                    ShownStatus = -1;
                }
                else
                {
                    ShownStatus = Status;
                }
            }
            else
            {
                if (optionField == "multicheckbox")
                {
                    if (MultiCheckedCount == 0)
                    {
                        ShownStatus = -1;
                    }
                    else
                    {
                        ShownStatus = Status;
                    }
                }
            }

            SetStatus(ShownStatus);

            return Status;
        }       

        /// <summary>
        /// Returns the val of the first step entry whose type contains text and whose name contains
        /// taskOption. It returns an empty string when there is no such entry, when step is not an
        /// array, or when reading fails. _jsonData must already have step at its root, unlike the
        /// bare array that GetCheckWertFromJSON takes.
        /// </summary>
        private string GetEinheit(JsonDocument _jsonData, string taskOption)
        {
            var jroot = _jsonData.RootElement;
            try
            {
                if (jroot.TryGetProperty("step", out JsonElement arr))
                {
                    if (arr.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var element in arr.EnumerateArray())
                        {
                            // The single ele variable is overwritten by each TryGetProperty in the
                            // chain, so at the return it holds val.
                            if (element.TryGetProperty("type", out JsonElement ele)
                            && ele.ToString().Contains("text")
                            && element.TryGetProperty("name", out ele)
                            && ele.ToString().Contains(taskOption)
                            && element.TryGetProperty("val", out ele))
                            {
                                return ele.ToString();
                            }

                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "WartungsplanPageViewModel.GetEinheit");
                return "";
            }

            return "";
        }

        /// <summary>
        /// Shows the message left on ActualTask once. An empty message keeps the default text and
        /// the current colour; otherwise OK wins over falsch when both appear, and anything else is
        /// grey. The message is cleared afterwards, so a second call shows "Antwort erwartet".
        /// </summary>
        private void DoubleCheckResult()
        {
            TaskCheckText = "Antwort erwartet";
            if (ActualTask.Message != "")
            {
                if (ActualTask.Message.Contains("OK"))
                {
                    TaskCheckTextColor = Colors.Green;
                }
                else if (ActualTask.Message.Contains("falsch"))
                {
                    TaskCheckTextColor = Colors.Red;
                }
                else
                {
                    TaskCheckTextColor = Colors.DarkGray;
                }

                TaskCheckText = ActualTask.Message;
            }
            ActualTask.Message = "";
        }
    }
}
