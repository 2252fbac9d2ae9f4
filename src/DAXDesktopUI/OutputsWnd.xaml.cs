using System.Windows;
using DAXDesktopUI.ViewModel;

namespace DAXDesktopUI
{
    /// <summary>
    /// Picks the output that the effects are tuned for, and for it the headphone model.
    /// </summary>
    public partial class OutputsWnd : Window
    {
        public OutputsWnd(OutputsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
