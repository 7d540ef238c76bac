/*
 * Holds the input state of one form step, tagged with wpID, taskID and stepID. It has one checkbox
 * flag, ten multi-checkbox flags and ten radio flags, plus text, numeric, slider and dropdown
 * values and a message. All fields are public, mutable and start as false, zero or empty.
 */
namespace Stoercode.Model;

public class InputValues
{
    public int wpID = 0;
    public int taskID = 0;
    public int stepID = 0;

    //CheckBox
    public bool InputValueCheckBox0 = false;

    //MultiCheckBox
    public bool InputValueMultiCheckBox0 = false;
    public bool InputValueMultiCheckBox1 = false;
    public bool InputValueMultiCheckBox2 = false;
    public bool InputValueMultiCheckBox3 = false;
    public bool InputValueMultiCheckBox4 = false;
    public bool InputValueMultiCheckBox5 = false;
    public bool InputValueMultiCheckBox6 = false;
    public bool InputValueMultiCheckBox7 = false;
    public bool InputValueMultiCheckBox8 = false;
    public bool InputValueMultiCheckBox9 = false;

    //RadioBox
    public bool InputValueRadioBox0 = false;
    public bool InputValueRadioBox1 = false;
    public bool InputValueRadioBox2 = false;
    public bool InputValueRadioBox3 = false;
    public bool InputValueRadioBox4 = false;
    public bool InputValueRadioBox5 = false;
    public bool InputValueRadioBox6 = false;
    public bool InputValueRadioBox7 = false;
    public bool InputValueRadioBox8 = false;
    public bool InputValueRadioBox9 = false;

    /// <summary>
    /// The text and dropdown values start as empty strings rather than null.
    /// </summary>
    public string InputValueTextFeld = "";
    /// <summary>
    /// Despite its name, this is held as a double, so like the slider value it can keep fractions.
    /// </summary>
    public double InputValueIntegerFeld = 0;
    public double InputValueSlider = 0;
    public string InputValueDropDown = "";

    public string Message = "";
}
