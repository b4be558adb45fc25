/*
 * Describes one recording entry. Length, FileSize and Date are strings, so sorting them sorts text
 * rather than numbers.
 */
namespace DS5000Library.Data
{
    public class RecordingData
    {
        public string Name { get; set; }
        public string Length { get; set; }
        public string FileSize { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }
    }
}
