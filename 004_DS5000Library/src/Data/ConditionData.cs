/*
 * Pairs a condition name with its date, both kept as unparsed strings.
 */
namespace DS5000Library.Data
{
    public class ConditionData
    {
        public string Name { get; set; }
        public string Date { get; set; }
    }
}
