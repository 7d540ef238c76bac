/*
 * Declares a task shape that pairs definition fields (Title, Desc, Hint, Image and the Control
 * strings) with answer slots, and extends IEnumerable, so implementers must also supply a
 * non-generic GetEnumerator. The answer slots are fixed: one checkbox, ten multi-checkboxes and
 * ten radio boxes indexed 0 to 9, plus text, numeric, slider and dropdown values.
 */
using System.Collections;

namespace Stoercode.Datatypes
{
  public interface IWartungsplanTask : IEnumerable
  {
    int Id { get; set; }
    string Title { get; set; }

    string Desc { get; set; }
    string Hint { get; set; }

    string ControlSelect { get; set; }
    /// <summary>
    /// ControlCount is a string, not a number.
    /// </summary>
    string ControlCount { get; set; }
    string ControlValues { get; set; }

    string Image { get; set; }

    /// <summary>
    /// OptionalTask and Report are ints, not bools.
    /// </summary>
    int OptionalTask { get; set; }

    int Report { get; set; }

    bool EditMode { get; set; }

    bool ValueCheckBox0 { get; set; }

    bool ValueMultiCheckBox0 { get; set; }
    bool ValueMultiCheckBox1 { get; set; }
    bool ValueMultiCheckBox2 { get; set; }
    bool ValueMultiCheckBox3 { get; set; }
    bool ValueMultiCheckBox4 { get; set; }

    bool ValueMultiCheckBox5 { get; set; }
    bool ValueMultiCheckBox6 { get; set; }
    bool ValueMultiCheckBox7 { get; set; }
    bool ValueMultiCheckBox8 { get; set; }
    bool ValueMultiCheckBox9 { get; set; }

    bool ValueRadioBox0 { get; set; }
    bool ValueRadioBox1 { get; set; }
    bool ValueRadioBox2 { get; set; }
    bool ValueRadioBox3 { get; set; }
    bool ValueRadioBox4 { get; set; }
    bool ValueRadioBox5 { get; set; }
    bool ValueRadioBox6 { get; set; }
    bool ValueRadioBox7 { get; set; }
    bool ValueRadioBox8 { get; set; }
    bool ValueRadioBox9 { get; set; }
    
    string ValueTextFeld { get; set; }

    /// <summary>
    /// Typed as double despite its name.
    /// </summary>
    double ValueIntegerFeld { get; set; }
    
    double ValueSlider { get; set; }
    string ValueSliderLabel { get; set; }
    
    string ValueDropDown { get; set; }
    
    string Message { get; set; }
  }
}
