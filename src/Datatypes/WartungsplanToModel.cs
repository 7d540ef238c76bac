/*
 * Maps a sqlite-net row and a JSON object. kb_category_id is the primary key, so each category
 * holds at most one wp and type pair.
 */
using SQLite;
using System.Text.Json.Serialization;

namespace Stoercode.Datatypes
{
    [Table("WartungsplanToModel")]
    public class WartungsplanToModel
    {
        [PrimaryKey]
        [JsonPropertyName("kb_category_id")]
        public int KBCategoryId { get; set; }
        [JsonPropertyName("wp")]
        public int Wp { get; set; }
        [JsonPropertyName("type")]
        public int Type { get; set; }

    }
}
