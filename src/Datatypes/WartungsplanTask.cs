/*
 * One class serves both as a sqlite-net table row and as a System.Text.Json model, with
 * JsonPropertyName mapping the lowercase JSON keys to properties and Id as the primary key.
 * Besides title, description, hint and image text, it stores the answer: one checkbox bool, ten
 * multi-checkbox and ten radio bools, a text field, a double field, a slider value and label, and
 * a dropdown value.
 */
using SQLite;
using System.Text.Json.Serialization;

namespace Stoercode.Datatypes
{
    [Table("WartungsplanTask")]
    public class WartungsplanTask
    {
        /// <summary>
        /// Id is the only key, so two rows with the same Id cannot exist in the table.
        /// </summary>
        [PrimaryKey]
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [JsonPropertyName("desc")]
        public string Desc { get; set; }
        [JsonPropertyName("hint")]
        public string Hint { get; set; }
        [JsonPropertyName("control_select")]
        public string ControlSelect { get; set; }
        /// <summary>
        /// ControlCount is an int kept apart from ControlValues, and nothing here ties it to the
        /// contents of ControlValues or to the fixed ten answer slots below.
        /// </summary>
        [JsonPropertyName("control_count")]
        public int ControlCount { get; set; }
        [JsonPropertyName("control_values")]
        public string ControlValues { get; set; }
        [JsonPropertyName("image")]
        public string Image { get; set; }
        /// <summary>
        /// Both are stored as ints rather than bools, so any yes/no test is a comparison the caller
        /// makes.
        /// </summary>
        [JsonPropertyName("optionaltask")]
        public int OptionalTask { get; set; }
        [JsonPropertyName("report")]
        public int Report { get; set; }

        [JsonPropertyName("editmode")]
        public bool EditMode { get; set; }
        
        [JsonPropertyName("valuecheckbox0")]
        public bool ValueCheckBox0 { get; set; }


        /// <summary>
        /// There are ten fixed slots, numbered 0 to 9, so a control with more than ten options has
        /// nowhere in this class to store the rest.
        /// </summary>
        [JsonPropertyName("valuemulticheckbox0")]
        public bool ValueMultiCheckBox0 { get; set; }
        [JsonPropertyName("valuemulticheckbox1")]
        public bool ValueMultiCheckBox1 { get; set; }
        [JsonPropertyName("valuemulticheckbox2")]
        public bool ValueMultiCheckBox2 { get; set; }
        [JsonPropertyName("valuemulticheckbox3")]
        public bool ValueMultiCheckBox3 { get; set; }
        [JsonPropertyName("valuemulticheckbox4")]
        public bool ValueMultiCheckBox4 { get; set; }
        [JsonPropertyName("valuemulticheckbox5")]
        public bool ValueMultiCheckBox5 { get; set; }
        [JsonPropertyName("valuemulticheckbox6")]
        public bool ValueMultiCheckBox6 { get; set; }
        [JsonPropertyName("valuemulticheckbox7")]
        public bool ValueMultiCheckBox7 { get; set; }
        [JsonPropertyName("valuemulticheckbox8")]
        public bool ValueMultiCheckBox8 { get; set; }
        [JsonPropertyName("valuemulticheckbox9")]
        public bool ValueMultiCheckBox9 { get; set; }

        /// <summary>
        /// Ten radio slots, numbered 0 to 9; the class does not enforce that only one of them is
        /// true.
        /// </summary>
        [JsonPropertyName("valueradiobox0")]
        public bool ValueRadioBox0 { get; set; }
        [JsonPropertyName("valueradiobox1")]
        public bool ValueRadioBox1 { get; set; }
        [JsonPropertyName("valueradiobox2")]
        public bool ValueRadioBox2 { get; set; }
        [JsonPropertyName("valueradiobox3")]
        public bool ValueRadioBox3 { get; set; }
        [JsonPropertyName("valueradiobox4")]
        public bool ValueRadioBox4 { get; set; }
        [JsonPropertyName("valueradiobox5")]
        public bool ValueRadioBox5 { get; set; }
        [JsonPropertyName("valueradiobox6")]
        public bool ValueRadioBox6 { get; set; }
        [JsonPropertyName("valueradiobox7")]
        public bool ValueRadioBox7 { get; set; }
        [JsonPropertyName("valueradiobox8")]
        public bool ValueRadioBox8 { get; set; }
        [JsonPropertyName("valueradiobox9")]
        public bool ValueRadioBox9 { get; set; }


        [JsonPropertyName("valuetextfeld")]
        public string ValueTextFeld { get; set; }

        /// <summary>
        /// Stored as a double, so fractional values survive storage and the JSON round trip.
        /// </summary>
        [JsonPropertyName("valueintegerfeld")]
        public double ValueIntegerFeld { get; set; }

        [JsonPropertyName("valueslider")]
        public double ValueSlider { get; set; }
        [JsonPropertyName("valuesliderlabel")]
        public string ValueSliderLabel { get; set; }

        [JsonPropertyName("valuedropdown")]
        public string ValueDropDown { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
