using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    /// <summary>
    /// Base of the Jalnovo user controls (JalnovoTextBoxNumeric): a UserControl whose content comes
    /// from the derived control's XAML.
    /// </summary>
    public class JalnovoUserControl : UserControl
    {
    }
}
