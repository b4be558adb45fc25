/*
 * Names the five date-time fields, year through minute, as one enum.
 */
using System.Windows;
using System.Windows.Controls;

namespace DS5000Configuration
{
    public enum DataTimeSettingKind
    {
        Year,
        Month,
        Day,
        Hour,
        Minute
    }
}
