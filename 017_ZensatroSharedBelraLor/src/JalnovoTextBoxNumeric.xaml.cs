using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    /// <summary>
    /// JalnovoTextBoxNumeric.xaml の相互作用ロジック
    /// </summary>
    public partial class JalnovoTextBoxNumeric : JalnovoUserControl
    {
        /// <summary>
        /// The XAML declares no content, so this control shows only what JalnovoUserControl
        /// provides.
        /// </summary>
        public JalnovoTextBoxNumeric()
        {
            InitializeComponent();
        }
    }
}
