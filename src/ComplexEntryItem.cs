/*
 * Holds one named entry whose Data the Complex controls cast by Type: a string for String, a
 * List<ComplexEntryItem> for Object, and a list of such lists for Array.
 */
namespace Common.Complex
{
    public class ComplexEntryItem
    {
        public ComplexEntryItem(string _name = "", object _data = null, ComplexEntryType _type = ComplexEntryType.String)
        {
            this.Name = _name;
            this.Data = _data;
            this.Type = _type;
        }

        public bool ReadOnly = false;

        public bool vs = true;

        public string Name { get; set; }

        public object Data { get; set; }

        public ComplexEntryType Type { get; set; }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
