using System.Windows.Controls;

namespace LanvoRo.Views
{
    /// <summary>
    /// Interaction logic for info.xaml
    /// </summary>
    public partial class info : UserControl
    {
        public info()
        {
            // Loads the XAML-defined content; without it the control renders empty and named
            // elements stay null.
            InitializeComponent();
        }
    }
}
