using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using DAXDesktopUI.Helpers;
using DAXDesktopUI.ViewModel;

namespace DAXDesktopUI.Share
{
    /// <summary>
    /// Saves the picture of the current equalizer settings as a PNG, which an import reads back.
    /// </summary>
    public partial class SaveEQWindow : Window
    {
        private readonly BitmapSource _image;

        public SaveEQWindow()
        {
            InitializeComponent();
            AdvancedCtlViewModel.Instance.GetProfileConfig(out int[] geqLevels, out int[] features);
            _image = ImageProcess.CreateProfileImage(geqLevels, features);
            profileImage.Source = _image;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png", DefaultExt = ".png" };
            if (dialog.ShowDialog(this) == true)
            {
                ImgUtil.SaveToPng(dialog.FileName, _image);
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
