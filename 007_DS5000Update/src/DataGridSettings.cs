namespace DS5000Update
{
    /// <summary>
    /// 一覧の1行: a unit found on the network.
    /// </summary>
    public class DataGridSettings
    {
        public int No { get; set; }

        public string IPAddress { get; set; }

        /// <summary>
        /// オンライン when the unit was opened, else オフライン.
        /// </summary>
        public string Status { get; set; }
    }
}
