using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;
using DAXDesktopUI.Helpers;
using DAXDesktopUI.ViewModel;

namespace DAXDesktopUI.Share
{
    /// <summary>
    /// Shares the picture of the current equalizer settings: the picture goes to the clipboard and
    /// the network's page for a new post opens in the browser, where the user pastes it.
    /// </summary>
    public partial class ShareProfileWindow : Window
    {
        public enum SocialMedia
        {
            Facebook,
            Twitter
        }

        private readonly SocialMedia _media;
        private readonly BitmapSource _image;

        public ShareProfileWindow(SocialMedia media)
        {
            InitializeComponent();
            _media = media;
            AdvancedCtlViewModel.Instance.GetProfileConfig(out int[] geqLevels, out int[] features);
            _image = ImageProcess.CreateProfileImage(geqLevels, features);
            profileImage.Source = _image;
        }

        private void ShareButton_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetImage(_image);
            try
            {
                Process.Start(_media == SocialMedia.Facebook ? "https://www.facebook.com/" : "https://twitter.com/intent/tweet");
            }
            catch (Exception)
            { }
        }
    }
}
