/*
 * Turns a maintenance task's stored target definition (sollWert) and its recorded answer (istWert)
 * into pairs of display strings, and keeps the step's result status and navigation button state in
 * sync. ConvertSollIstWert wraps the cleaned sollWert as the "step" array of a JSON object. Each
 * option-field branch then scans that array, matching elements by substrings of their "type" and
 * "name" and reading their "val", and builds segments such as "[text][value]" joined by "|".
 * SetStatus, SetNewStatusAfterStep and SetPrevData all write the same bindable properties
 * (TaskCheckText, NextIsEnabled, NextOpacity and the skip button state), so whichever runs last
 * decides what the page shows. The remaining helpers format multi-checkbox answers, map booleans
 * to opacities and compute iOS safe-area spacing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.Json;
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using Stoercode.Model;
using Stoercode.API;
using Microsoft.Maui.Graphics;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Stoercode.GUI
{
    public partial class WartungsplanPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns a (target, actual) string pair for one task, choosing the format by optionField.
        /// Both strings are empty when optionalWert is 2, when optionField matches none of the
        /// handled names, or in the empty-answer and error cases noted per branch. Element lookups
        /// use string.Contains, which is case-sensitive and matches substrings, so the first array
        /// element whose name holds all required fragments wins.
        /// </summary>
        private (string, string) ConvertSollIstWert(string optionField, string sollWert, string istWert, int optionalWert, int reportTask)
        {
            // Any optionalWert other than 2 enters the conversion; the value 2 goes straight to
            // the final return of two empty strings.
            if (optionalWert != 2)
            {
                using JsonDocument sollWertDoc = JsonDocument.Parse("{\"step\":" + StringConverter.Clean(sollWert) + "}");
                // The cleaned sollWert becomes the value of "step", so every branch below finds
                // the element list under that one property. If the wrapped text is not valid JSON,
                // JsonDocument.Parse throws here, and no branch ever runs because nothing in this
                // method catches it.
                JsonElement sollWertJson = sollWertDoc.RootElement;
                // Checkbox: only the title is read; the target state is fixed to 1 and the actual
                // state comes straight from istWert.
                if (optionField == "checkbox")
                {
                    string sollWertText = "";
                    // The "step" property always exists because the code added it above;
                    // EnumerateArray throws if the cleaned sollWert was not a JSON array.
                    if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                    {
                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            // GetProperty throws KeyNotFoundException for an element without
                            // "type", "name" or "val"; this branch has no try, so the exception
                            // leaves the method.
                            var reportElementText = reportElement.GetProperty("type");
                            // Contains("text") also accepts types such as "textarea", so any type
                            // holding that fragment qualifies.
                            if (reportElementText.ToString().Contains("text"))
                            {
                                reportElementText = reportElement.GetProperty("name");
                                if (reportElementText.ToString().Contains("taskOptionCheckboxTitle"))
                                {
                                    reportElementText = reportElement.GetProperty("val");
                                    sollWertText = reportElementText.ToString();
                                    break;
                                }
                            }
                        }
                    }
                    // Example: title "Filter" and istWert "0" give ("[Filter][1]", "[Filter][0]");
                    // if no title element is found, the pair is ("[][1]", "[][0]").
                    var katSollWert = $"[{sollWertText}][1]";
                    var katIstWert = $"[{sollWertText}][{istWert}]";
                    return (katSollWert, katIstWert);
                }
                //MULTI CHECK BOX
                else if (optionField == "multicheckbox")
                {
                    // The two accumulators collect one "|"-terminated segment per index. The
                    // trailing separator is removed after the loop.
                    string multicheckKat = "";
                    string multicheckKatIst = "";
                    // Indices 0 through 9 are probed, and each pass scans the whole array twice.
                    // The index is matched with Contains(i.ToString()), so for i = 1 a name
                    // holding "10" or "21" matches too; array order decides which element is used.
                    for (int i = 0; i <= 9; i++)
                    {
                        // A failure for one index, such as a missing property or an index past the
                        // end of MultiCheckIst, is logged and only that index is skipped; the loop
                        // goes on with the next index.
                        try
                        {
                            // Since "step" is always present, every index that does not throw adds
                            // a segment, even one where nothing matched, which yields "[][]" in
                            // the target and "[][x]" in the actual string.
                            if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                            {
                                string sollWertText = "";
                                string sollWertVal = "";
                                foreach (JsonElement reportElement in reportElements.EnumerateArray())
                                {
                                    var reportElementText = reportElement.GetProperty("type");
                                    if (reportElementText.ToString().Contains("text"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        // The name must hold "taskOptionMulticheckbox", "Text" and
                                        // the index digit; the type must contain "text".
                                        if (reportElementText.ToString().Contains("taskOptionMulticheckbox"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            if (reportElementText.ToString().Contains("Text"))
                                            {
                                                reportElementText = reportElement.GetProperty("name");
                                                if (reportElementText.ToString().Contains(i.ToString()))
                                                {
                                                    reportElementText = reportElement.GetProperty("val");
                                                    sollWertText = reportElementText.ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The second scan finds the expected value for the same index:
                                // type containing "multiradio", and a name holding
                                // "taskOptionMulticheckbox", "ok" and the digit.
                                foreach (JsonElement reportElement in reportElements.EnumerateArray())
                                {
                                    var reportElementText = reportElement.GetProperty("type");
                                    if (reportElementText.ToString().Contains("multiradio"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains("taskOptionMulticheckbox"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            if (reportElementText.ToString().Contains("ok"))
                                            {
                                                reportElementText = reportElement.GetProperty("name");
                                                if (reportElementText.ToString().Contains(i.ToString()))
                                                {
                                                    reportElementText = reportElement.GetProperty("val");
                                                    sollWertVal = reportElementText.ToString();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Example: label "Dichtung", expected "1" and MultiCheckIst[i]
                                // equal to "0" give "[Dichtung][1]" and "[Dichtung][0]".
                                var katSollWert = $"[{sollWertText}][{sollWertVal}]";
                                // If MultiCheckIst[i] throws, neither accumulator is extended for
                                // this index, because both appends come after this line; the two
                                // strings keep the same number of segments.
                                var katIstWert = $"[{sollWertText}][{MultiCheckIst[i]}]";
                                multicheckKat += katSollWert + "|";
                                multicheckKatIst += katIstWert + "|";
                            }
                        }
                        catch(Exception error)
                        {
                            DebugLogger.LogException(error, "WartungsplanPageViewModel.ConvertSollIstWert");
                        }
                    }
                    // Drops the trailing "|". If every index threw, the string is empty,
                    // Remove(-1) throws ArgumentOutOfRangeException, and that exception is outside
                    // the per-index try.
                    multicheckKat = multicheckKat.Remove(multicheckKat.Length - 1);
                    multicheckKatIst = multicheckKatIst.Remove(multicheckKatIst.Length - 1);
                    return (multicheckKat, multicheckKatIst);
                }
                //RADIO CHECK BOX
                else if (optionField == "radiobox")
                {
                    // An empty answer returns ("", "") without touching the JSON elements.
                    if (istWert != "")
                    {
                        string radioKat = "";
                        string radioKatIst = "";
                        int radioSelectReportTask;
                        // The text before the first ':' of istWert is read as the chosen option
                        // index; for example "3:Ja" selects index 3.
                        string[] radioSelectSplit = istWert.Split(':');
                        try
                        {
                            // A non-numeric prefix such as "x:..." makes Convert.ToInt32 throw
                            // FormatException; the error is logged and index 0 is used instead.
                            radioSelectReportTask = Convert.ToInt32(radioSelectSplit[0]);
                        }
                        catch(Exception error)
                        {
                            DebugLogger.LogException(error, "WartungsplanPageViewModel.ConvertSollIstWert");
                            radioSelectReportTask = 0;
                        }
                        // This is declared outside the loop, so once the chosen index has been
                        // reached, its text is carried into every later iteration.
                        string radioSelectActTaskVal = "";
                        for (int i = 0; i <= 9; i++)
                        {
                            try
                            {
                                string sollWertRadioBoxText = "";
                                string sollWertRadioBoxSelect = "";
                                if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                                {
                                    foreach (JsonElement reportElement in reportElements.EnumerateArray())
                                    {
                                        var reportElementText = reportElement.GetProperty("type");
                                        if (reportElementText.ToString().Contains("text"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            // These names are matched in lowercase
                                            // ("taskoptionradiobox"), unlike the camel-case names
                                            // in the other branches; Contains compares
                                            // case-sensitively.
                                            if (reportElementText.ToString().Contains("taskoptionradiobox"))
                                            {
                                                reportElementText = reportElement.GetProperty("name");
                                                if (reportElementText.ToString().Contains("Text"))
                                                {
                                                    reportElementText = reportElement.GetProperty("name");
                                                    if (reportElementText.ToString().Contains(i.ToString()))
                                                    {
                                                        reportElementText = reportElement.GetProperty("val");
                                                        sollWertRadioBoxText = reportElementText.ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The second scan takes the expected selection from an element
                                    // whose type contains "selectcheck" and whose name holds
                                    // "taskoptionradiobox", "ok" and the index digit.
                                    foreach (JsonElement reportElement in reportElements.EnumerateArray())
                                    {
                                        var reportElementText = reportElement.GetProperty("type");
                                        if (reportElementText.ToString().Contains("selectcheck"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            if (reportElementText.ToString().Contains("taskoptionradiobox"))
                                            {
                                                reportElementText = reportElement.GetProperty("name");
                                                if (reportElementText.ToString().Contains("ok"))
                                                {
                                                    reportElementText = reportElement.GetProperty("name");
                                                    if (reportElementText.ToString().Contains(i.ToString()))
                                                    {
                                                        reportElementText = reportElement.GetProperty("val");
                                                        sollWertRadioBoxSelect = reportElementText.ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The comparison is with the loop index, not with a digit inside
                                // the element name, so a chosen index outside 0 to 9 never
                                // matches, and the actual string stays "[][1]".
                                if(i == radioSelectReportTask)
                                {
                                    radioSelectActTaskVal = sollWertRadioBoxText;    
                                }
                                var katSollWert = $"[{sollWertRadioBoxText}][{sollWertRadioBoxSelect}]";
                                // The actual segment always carries 1, meaning "this option
                                // chosen", with the chosen option's text in the first bracket.
                                var katActWert = $"[{radioSelectActTaskVal}][1]";
                                radioKat += katSollWert + "|";
                                // This is overwritten on each successful iteration, not appended.
                                // The result comes from the last successful index, which already
                                // holds the chosen text because radioSelectActTaskVal persists.
                                // Example: istWert "2:x" with options A, B, C at indices 0 to 2
                                // gives the actual string "[C][1]".
                                radioKatIst = katActWert;
                            }
                            catch(Exception error)
                            {
                                DebugLogger.LogException(error, "WartungsplanPageViewModel.ConvertSollIstWert");
                            }
                        }
                        // Removes the trailing "|"; as in the multicheckbox branch, this throws if
                        // every iteration failed and nothing was appended.
                        radioKat = radioKat.Remove(radioKat.Length - 1);
                        return (radioKat, radioKatIst);
                    }
                    else
                    {
                        return ("", "");
                    }
                }
                //TEXT FIELD 
                else if (optionField == "textfield")
                {
                    // The whole text-field conversion sits in one try; any lookup failure is
                    // logged and yields ("", "") instead of a partial result.
                    try
                    {
                        string sollWertTextFieldText = "";
                        string sollWertTextFieldSelect = "";
                        if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                        {
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("type");
                                if (reportElementText.ToString().Contains("text"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("taskOptionTextTitle"))
                                    {
                                        reportElementText = reportElement.GetProperty("val");
                                        sollWertTextFieldText = reportElementText.ToString();
                                        break;
                                    }
                                }
                            }

                            // The second scan also requires a type containing "text", but looks
                            // for "taskOptionTextValues" to get the expected value.
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("type");
                                if (reportElementText.ToString().Contains("text"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("taskOptionTextValues"))
                                    {
                                        reportElementText = reportElement.GetProperty("val");
                                        sollWertTextFieldSelect = reportElementText.ToString();
                                        break;
                                    }
                                }
                            }
                        }
                        // Example: title "Druck" and values "2-3" give the target "[Druck][2-3]".
                        // The actual string is istWert unchanged.
                        var katSollWert = $"[{sollWertTextFieldText}][{sollWertTextFieldSelect}]";
                        var katIstWert = $"{istWert}";
                        return (katSollWert, katIstWert);
                    }
                    catch(Exception error)
                    {
                        DebugLogger.LogException(error, "WartungsplanPageViewModel.ConvertSollIstWert");
                        return ("", "");
                    }
                }
                //INTEGER FIELD 
                else if (optionField == "integerfield")
                {
                    using JsonDocument sollDoc = JsonDocument.Parse(sollWert);
                    // Unlike the wrapped copy, the raw sollWert is parsed here without
                    // StringConverter.Clean. GetArrayLength throws InvalidOperationException if
                    // its root is not an array, and this branch has no try.
                    JsonElement sollElements = sollDoc.RootElement;
                    // Each comparison row is taken to use three elements after one leading
                    // element. For example, 7 elements give (7 - 1) / 3 = 2 rows and 6 elements
                    // give 1. With 0 elements, integer division truncates -1 / 3 to 0, so no rows
                    // are built.
                    int elements = (sollElements.GetArrayLength() - 1) / 3;
                    string intKat = "";
                    for (int i = 0; i < elements; i++)
                    {
                        string sollWertintText = "";
                        string sollWertintSelect = "";
                        string sollWertintSelect2 = "";
                        if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                        {
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                // Only the element name is checked here, not its type; the name
                                // must hold "integerfield", "vergleich" and the row digit.
                                var reportElementText = reportElement.GetProperty("name");
                                if (reportElementText.ToString().Contains("integerfield"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("vergleich"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains(i.ToString()))
                                        {
                                            reportElementText = reportElement.GetProperty("val");
                                            sollWertintText = reportElementText.ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                            // The three scans fill the three parts of one row in order, from names
                            // holding "vergleich", then "wert", then "verknuepfung", each with the
                            // same row digit.
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("name");
                                if (reportElementText.ToString().Contains("integerfield"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("wert"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains(i.ToString()))
                                        {
                                            reportElementText = reportElement.GetProperty("val");
                                            sollWertintSelect = reportElementText.ToString();
                                            break;
                                        }
                                    }
                                }
                            }

                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("name");
                                if (reportElementText.ToString().Contains("integerfield"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("verknuepfung"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains(i.ToString()))
                                        {
                                            reportElementText = reportElement.GetProperty("val");
                                            sollWertintSelect2 = reportElementText.ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Parts are joined with spaces inside one bracket. Example: ">", "10" and
                        // "" give "[> 10 ]"; missing parts leave extra spaces.
                        var katSollWert = $"[{sollWertintText} {sollWertintSelect} {sollWertintSelect2}]";
                        intKat += katSollWert + "|";
                    }
                    // With zero rows intKat is empty, and Remove(-1) throws
                    // ArgumentOutOfRangeException.
                    intKat = intKat.Remove(intKat.Length - 1);
                    // The answer is stored with a "wert:" prefix; for example "wert: 12" becomes
                    // "12". Every occurrence of the prefix is removed, not only the leading one.
                    var katIstWert = istWert.Replace("wert:", "").Trim();
                    return (intKat, katIstWert);
                }
                //SLIDER FIELD 
                else if (optionField == "rangeslider")
                {
                    // Five slider settings are each taken from the first element whose name
                    // contains the matching fragment, without checking the element type. The plain
                    // "From" and "To" fragments do not occur inside "OKFrom" and "OKTo".
                    string sliderKatFrom = "";
                    string sliderKatTo = "";
                    string sliderKatStep = "";
                    string sliderKatOKFrom = "";
                    string sliderKatOKTo = "";

                    // Missing settings stay empty and show up as "[]" in the fixed target string
                    // built below.
                    if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                    {
                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            var reportElementText = reportElement.GetProperty("name");
                            if (reportElementText.ToString().Contains("taskOptionSliderFrom"))
                            {
                                reportElementText = reportElement.GetProperty("val");
                                sliderKatFrom = reportElementText.ToString();
                                break;
                            }
                        }

                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            var reportElementText = reportElement.GetProperty("name");
                            if (reportElementText.ToString().Contains("taskOptionSliderTo"))
                            {
                                reportElementText = reportElement.GetProperty("val");
                                sliderKatTo = reportElementText.ToString();
                                break;
                            }
                        }

                        foreach (JsonElement reportElement in reportElements.EnumerateArray()) 
                        {
                            var reportElementText = reportElement.GetProperty("name");
                            if (reportElementText.ToString().Contains("taskOptionSliderStep"))
                            {
                                reportElementText = reportElement.GetProperty("val");
                                sliderKatStep = reportElementText.ToString();
                                break;
                            }
                        }
                       
                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            var reportElementText = reportElement.GetProperty("name");
                            if (reportElementText.ToString().Contains("taskOptionSliderOKFrom"))
                            {
                                reportElementText = reportElement.GetProperty("val");
                                sliderKatOKFrom = reportElementText.ToString();
                                break;
                            }
                        }
                    
                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            var reportElementText = reportElement.GetProperty("name");
                            if (reportElementText.ToString().Contains("taskOptionSliderOKTo"))
                            {
                                reportElementText = reportElement.GetProperty("val");
                                sliderKatOKTo = reportElementText.ToString();
                                break;
                            }
                        }
                    }
                    // The answer is stored with a "value:" prefix; for example "value: 40" becomes
                    // "40".
                    var katIstWert = istWert.Replace("value:", "").Trim();
                    // The target always has five labelled segments in this fixed order, whatever
                    // the JSON contains. Example: 0, 100, 5, 20 and 80 give
                    // "[Von][0]|[Bis][100]|[Schrittweite][5]|[OK von][20]|[OK bis][80]".
                    var katSollWert = $"[Von][{sliderKatFrom}]|[Bis][{sliderKatTo}]|[Schrittweite][{sliderKatStep}]|[OK von][{sliderKatOKFrom}]|[OK bis][{sliderKatOKTo}]";
                    return (katSollWert, katIstWert);
                }
                //DROPDOWN
                else if (optionField == "dropdown")
                {
                    string dropdownKat = "";
                    string dropdownKatIst = "";
                    using JsonDocument sollDoc = JsonDocument.Parse(sollWert);
                    // The raw, uncleaned sollWert is parsed again here to count the options. Its
                    // root must be an array, or GetArrayLength throws.
                    JsonElement sollElements = sollDoc.RootElement;
                    // Three elements per option: 9 give 3 options and 10 also give 3, because the
                    // remainder is dropped. Fewer than 3 elements give 0 options, which makes the
                    // Remove below throw.
                    int dropdownElements = sollElements.GetArrayLength() / 3;
                    for (int i = 0; i < dropdownElements; i++)
                    {
                        string sollWertDropDownText = "";
                        string sollWertDropDownMenu = "";
                        if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                        {
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("type");
                                if (reportElementText.ToString().Contains("text"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    // The option text comes from a type containing "text" and a
                                    // name holding "dropdownoption", "text" and the index digit,
                                    // all lowercase.
                                    if (reportElementText.ToString().Contains("dropdownoption"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains("text"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            if (reportElementText.ToString().Contains(i.ToString()))
                                            {
                                                reportElementText = reportElement.GetProperty("val");
                                                sollWertDropDownText = reportElementText.ToString();
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The expected flag comes from a type containing "selectcheck" and a
                            // name holding "dropdownoption", "ok" and the index digit.
                            foreach (JsonElement reportElement in reportElements.EnumerateArray())
                            {
                                var reportElementText = reportElement.GetProperty("type");
                                if (reportElementText.ToString().Contains("selectcheck"))
                                {
                                    reportElementText = reportElement.GetProperty("name");
                                    if (reportElementText.ToString().Contains("dropdownoption"))
                                    {
                                        reportElementText = reportElement.GetProperty("name");
                                        if (reportElementText.ToString().Contains("ok"))
                                        {
                                            reportElementText = reportElement.GetProperty("name");
                                            if (reportElementText.ToString().Contains(i.ToString()))
                                            {
                                                reportElementText = reportElement.GetProperty("val");
                                                sollWertDropDownMenu = reportElementText.ToString();
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Example: option "Stufe 2" flagged "1" gives "[Stufe 2][1]". An option
                        // with no matching elements gives "[][]".
                        var katSollWert = $"[{sollWertDropDownText}][{sollWertDropDownMenu}]";
                        var katIstWert = $"{istWert}";
                        dropdownKat += katSollWert + "|";
                        // This is reassigned to the same istWert on every pass, so the actual
                        // string is istWert unchanged whenever at least one option exists.
                        dropdownKatIst = katIstWert;
                    }
                    // Removes the trailing "|"; with zero options the string is empty and
                    // Remove(-1) throws.
                    dropdownKat = dropdownKat.Remove(dropdownKat.Length - 1);
                    return (dropdownKat, dropdownKatIst);
                }
                //Hinweistext
                else if (optionField == "hinweistext")
                {
                    // Hint text: the first element whose type contains "textarea" and whose name
                    // contains "taskOptionHinweistext" provides the text.
                    string hinweisKat = "";
                    if (sollWertJson.TryGetProperty("step", out JsonElement reportElements))
                    {
                        foreach (JsonElement reportElement in reportElements.EnumerateArray())
                        {
                            var reportElementText = reportElement.GetProperty("type");
                            if (reportElementText.ToString().Contains("textarea"))
                            {
                                reportElementText = reportElement.GetProperty("name");
                                if (reportElementText.ToString().Contains("taskOptionHinweistext"))
                                {
                                    reportElementText = reportElement.GetProperty("val");
                                    hinweisKat = reportElementText.ToString();
                                    break;
                                }
                            }
                        }
                    }
                    // The same hint text is returned as both target and actual, and istWert is
                    // ignored; without a match, both are empty.
                    var katSollWert = $"{hinweisKat}";
                    var katIstWert = $"{hinweisKat}";
                    return (katSollWert, katIstWert);
                }
            }
            // Reached when optionalWert is 2 or when optionField names none of the branches above.
            return ("", "");
        }

        /// <summary>
        /// Reports whether val parses as a double under the given number styles and culture; the
        /// parsed number is discarded. Constructing CultureInfo throws CultureNotFoundException for
        /// a culture name it does not know.
        /// </summary>
        private bool IsNumeric(string val, NumberStyles NumberStyle, string CultureName)
        {
            Double result;
            return Double.TryParse(val, NumberStyle, new System.Globalization.CultureInfo(CultureName), out result);
        }

        /// <summary>
        /// Stores status and maps -1 (answer awaited), 0 (wrong result) and 1 (OK) to a label, a
        /// color and the Next button state. Any other value only updates Status and leaves the
        /// label and buttons as they were.
        /// </summary>
        private void SetStatus(int status)
        {
            Status = status;
            switch (status)
            {
                case -1:
                    // While an answer is still awaited, Next is disabled and dimmed to 0.2, the
                    // same value ConvertBoolOpacity gives for false.
                    SetNewStatusAfterStep("Antwort erwartet", Colors.DarkGray, false, 0.2);
                    break;

                case 0:
                    SetNewStatusAfterStep("Ergebnis falsch", Colors.Red, true, 1);
                    break;

                case 1:
                    SetNewStatusAfterStep("Ergebnis OK", Colors.Green, true, 1);
                    break;
            }
            // This check must come after the switch: in global edit mode it re-enables Next at
            // full opacity, overriding the disabled state that -1 sets. Moving it earlier would
            // let the switch disable Next again.
            if (GlobalEditMode)
            {
                NextIsEnabled = true;
                NextOpacity = 1;
            }
        }

        /// <summary>
        /// Writes the four bindable properties in one step, so each status case sets the label, its
        /// color and the Next button together.
        /// </summary>
        private void SetNewStatusAfterStep(string text, Color color, bool isEnabled, double opacity)
        {
            TaskCheckText = text;
            TaskCheckTextColor = color;
            NextIsEnabled = isEnabled;
            NextOpacity = opacity;
        }

        /// <summary>
        /// Restores the skip and next button states saved in the TestResult at TaskIndex. TaskIndex
        /// must be a valid index into TestReport, or the indexer throws.
        /// </summary>
        private void SetPrevData()
        {
            TestResult tempTR = TestReport[TaskIndex];
            // Opacity is derived from the restored flag rather than stored, so an enabled button
            // is shown at 1 and a disabled one at 0.2.
            SkipIsEnabled = tempTR.btnOptionalStatus;
            SkipOpacity = ConvertBoolOpacity(SkipIsEnabled);
            NextIsEnabled = tempTR.btnWeiterStatus;
            NextOpacity = ConvertBoolOpacity(NextIsEnabled);
        }

        /// <summary>
        /// Maps enabled to full opacity 1 and disabled to 0.2, matching the values SetStatus uses
        /// for its disabled and enabled states.
        /// </summary>
        private double ConvertBoolOpacity(bool status)
        {
            return status ? 1 : 0.2;
        }

        private string GetMultiCheckBoxResult()
        {
            // Joins every entry with "-"; for example entries "1", "0" and "1" give "1-0-1", and
            // an empty collection gives "".
            return string.Join("-", MultiCheckIst);
        }

        /// <summary>
        /// The same helper computes the top inset when passed false and the bottom inset when
        /// passed true; the results go into the two bound spacing properties.
        /// </summary>
        private void CalculateIOSSaveSpace()
        {
            IOSSaveSpaceTop = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(false);
            IOSSaveSpaceBottom = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(true);
        }
    }
}
