/*
 * SQLite row holding a data string, five image strings and a version string under an integer key.
 */
using SQLite;

namespace Stoercode.Datatypes
{
    [Table("WartungsplanReportData")]
    public class WartungsplanReportData
    {
        /// <summary>
        /// AutoIncrement lets SQLite assign Id on insert instead of the caller.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Data { get; set; }
        public string Image1 { get; set; }
        public string Image2 { get; set; }
        public string Image3 { get; set; }
        public string Image4 { get; set; }
        public string Image5 { get; set; }
        public string Version { get; set; }
    }
}
