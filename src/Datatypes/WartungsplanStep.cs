/*
 * Maps a SQLite table row and a JSON object holding three ints, step, wp and task; unlike its
 * sibling tables it declares no primary key.
 */
using SQLite;
using System.Text.Json.Serialization;

namespace Stoercode.Datatypes
{
    [Table("WartungsplanStep")]
    public class WartungsplanStep
    {
        [JsonPropertyName("step")]
        public int Step { get; set; }
        [JsonPropertyName("wp")]
        public int Wp { get; set; }
        [JsonPropertyName("task")]
        public int Task { get; set; }
    }
}
