using System.Windows;
using DAXDesktopUI.APIManager;

namespace DAXDesktopUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public void AppShutdown()
        {
            FentetiaGateway.Instance.UnregisterCallbacks();
            Shutdown();
        }
    }
}
