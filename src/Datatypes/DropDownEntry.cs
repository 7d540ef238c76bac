/*
 * A plain holder of one name string, kept in a private field behind a property.
 */
namespace Stoercode.Datatypes
{
    public class DropDownEntry
    {
        private string name;
        public string Name { get => name; set => name = value; }
    }
}
