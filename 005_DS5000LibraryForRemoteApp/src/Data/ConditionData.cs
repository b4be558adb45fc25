/*
 * Pairs a condition's name with its date, both kept as strings.
 */
namespace DS5000LibraryForRemoteApp.Data
{
    public class ConditionData
    {
        public string Name { get; set; }
        public string Date { get; set; }
    }
}
