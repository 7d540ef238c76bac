/*
 * SQLite outgoing-report row whose Id SQLite assigns on insert, with up to five image strings.
 * VoiceStream is stored in the column named VoiceRecording, so raw queries must use that column
 * name.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("ReportData")]
    public class ReportData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public string Image1 { get; set; }
        public string Image2 { get; set; }
        public string Image3 { get; set; }
        public string Image4 { get; set; }
        public string Image5 { get; set; }
        [Column("VoiceRecording")]
        public string VoiceStream { get; set; }
        public string Version { get; set; }
    }
}
