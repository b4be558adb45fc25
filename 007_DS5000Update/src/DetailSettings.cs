namespace DS5000Update
{
    /// <summary>
    /// 詳細情報の1行: an item of the selected frame, its value and the value after the update.
    /// </summary>
    public class DetailSettings
    {
        public string Item { get; set; }

        public string Value { get; set; }

        public string NewValue { get; set; }
    }
}
