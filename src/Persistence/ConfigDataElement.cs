/*
 * A key-value row in the SQLite table ConfigData, with one row per unique key name.
 */
using SQLite;

namespace Stoercode.Persistence
{
    [Table("ConfigData")]
    public class ConfigDataElement
    {
        [PrimaryKey]
        public string ConfigKeyName { get; set; }
        public string ConfigValue { get; set; }
    }
}
