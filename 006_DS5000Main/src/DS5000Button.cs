using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// Text button of the unit's screens. It keeps the look of the WPF Button.
    /// </summary>
    public class DS5000Button : Button
    {
    }
}
