/*
 * Code-behind for the main settings window: it wires the view model to the XAML controls, switches
 * the window between a compact widget layout and a full tab layout, and keeps it docked to the
 * bottom corner of the work area. It registers for Windows session-change notifications when
 * loaded and closes itself when the active console session differs from the one recorded at load.
 * Custom window messages from outside the window can show the legal page or the outputs dialog.
 * Dropped files or HTML images are read as equalizer profiles and pushed into the
 * advanced-settings view model. A legal page is shown until a tracking choice has been stored.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using DAXDesktopUI.APIManager;
using DAXDesktopUI.ViewModel;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using DAXDesktopUI.Helpers;
using DAXStrings;

namespace DAXDesktopUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Referenced WTS declarations
        /// <summary>
        /// Session-change codes that Windows puts in wParam of WM_WTSSESSION_CHANGE.
        /// </summary>
        public enum WTSMessage
        {
            WTS_CONSOLE_CONNECT = 0x1,
            WTS_CONSOLE_DISCONNECT = 0x2,
            WTS_REMOTE_CONNECT = 0x3,
            WTS_REMOTE_DISCONNECT = 0x4,
            WTS_SESSION_LOGON = 0x5,
            WTS_SESSION_LOGOFF = 0x6,
            WTS_SESSION_LOCK = 0x7,
            WTS_SESSION_UNLOCK = 0x8,
            WTS_SESSION_REMOTE_CONTROL = 0x9
        }
        /// <summary>
        /// Flags for WTSRegisterSessionNotification; Loaded passes NOTIFY_FOR_ALL_SESSIONS.
        /// </summary>
        private const int NOTIFY_FOR_THIS_SESSION = 0;
        private const int NOTIFY_FOR_ALL_SESSIONS = 1;
        private const int WM_WTSSESSION_CHANGE = 0x02B1;
        [DllImport("WtsApi32.dll")]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool WTSRegisterSessionNotification(
                                        [InAttribute()] IntPtr hWnd,
                                        [InAttribute(), MarshalAs(UnmanagedType.U4)] int dwFlags);
        [DllImport("WtsApi32.dll")]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool WTSUnRegisterSessionNotification(
                                        [InAttribute()] IntPtr hWnd);
        [DllImport("kernel32.dll")]
        public static extern Int32 WTSGetActiveConsoleSessionId();
        /// <summary>
        /// Process session id, recorded in MainWindow_Loaded and compared in WndProc against the
        /// active console session.
        /// </summary>
        int initialSessionId;
        #endregion
        /// <summary>
        /// Created in the constructor before InitializeComponent and also used as the DataContext,
        /// so bindings and handlers share one instance.
        /// </summary>
        public ViewModel.MainViewModel _viewModel;
        /// <summary>
        /// Size of the client area (root) in tab mode; window chrome is added on top when the
        /// window is sized.
        /// </summary>
        private const double CLIENTWIDTH = 432;
        private const double CLIENTHEIGHT = 495;
        /// <summary>
        /// The outputs dialog while it is open; both ShowOutputsWnd and btnEndHub_Click use it to
        /// avoid opening a second copy, and reset it to null after ShowDialog returns.
        /// </summary>
        private OutputsWnd _curOutputsWnd = null;
        
        public MainWindow()
        {
            // The view model is built before the XAML loads because it receives this window and
            // later supplies LogoData, MI and the mode flags read below.
            _viewModel = new ViewModel.MainViewModel(this); 

            InitializeComponent();
            // Runs before the window is shown, so ActualHeight and ActualWidth may still be zero;
            // Loaded and later resizes call it again once layout has real sizes.
            RelocateWindow();
            this.listbox.SelectionChanged += new SelectionChangedEventHandler(listbox_SelectionChanged);
            this.DataContext = _viewModel;

            // LogoData is path markup; when present it becomes the logo geometry and the logo and
            // its caption are made visible, otherwise both keep their XAML visibility.
            string logoData = _viewModel.LogoData;
            if (logoData != null)
            {
                this.oem_logo.Data = Geometry.Parse(logoData);
                this.TurnedForTextblock.Visibility = System.Windows.Visibility.Visible;
                this.oem_logo.Visibility = System.Windows.Visibility.Visible;
            }

            //remove item from listbox if necessary
            if (_viewModel.MI == null)
            {
                listbox.Items.Remove(MIlistBoxItem);
            }
            HideShareStackPanel();
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
            this.Unloaded += new RoutedEventHandler(MainWindow_Unloaded);
            this.Closing += new CancelEventHandler(MainWindow_Closing);
            this.Activated += new EventHandler(MainWindow_Activated);
            this.Deactivated += new EventHandler(MainWindow_Deactivated);
            this.SizeChanged += new SizeChangedEventHandler(MainWindow_SizeChanged);
            // A static event, so the window reacts to work-area changes such as a moved or resized
            // taskbar.
            SystemParameters.StaticPropertyChanged += new PropertyChangedEventHandler(SystemParameters_StaticPropertyChanged);
            // A track state of -1 means neither Accept nor Decline has been stored yet;
            // AcceptButton_Click stores 1 and DeclineButton_Click stores 0.
            if (FentetiaGateway.GetTrackState() == -1)
            {
                ShowLegalPage();
            }
            else
            {
                HideLegalPage();
            }

            this.GotFocus += MainWindow_GotFocus;
            this.DisabledByAtmosPage.IsVisibleChanged += DisabledByAtmosPage_IsVisibleChanged;
            this.SpatialAudioGrid.IsVisibleChanged += SpatialAudioGrid_IsVisibleChanged;

            // The SA device is not supported, hide disabled page
            if (!FentetiaGateway.Instance.DAXAdvanced_Spatial.IsSpatialAudioSupported())
            {
                this.DisabledByAtmosPage.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// While the spatial-audio overlay is visible, the page, tab list, bottom bar and main
        /// toggle button are disabled so only the overlay takes input; hiding it enables them
        /// again.
        /// </summary>
        private void SpatialAudioGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool isOpen = (bool)e.NewValue;
            if (isOpen)
            {
                this.pageGrid.IsEnabled = false;
                this.listboxGrid.IsEnabled = false;
                this.bottomBar.IsEnabled = false;
                this.fentetiaButton.IsEnabled = false;
            }
            else
            {
                this.pageGrid.IsEnabled = true;
                this.listboxGrid.IsEnabled = true;
                this.bottomBar.IsEnabled = true;
                this.fentetiaButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// While DisabledByAtmosPage is visible, the regions behind it are disabled and the outputs
        /// button is collapsed, so the outputs dialog can't be opened from it; they return when the
        /// page hides.
        /// </summary>
        private void DisabledByAtmosPage_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool isOpen = (bool)e.NewValue;

            if (isOpen)
            {
                this.topBar.IsEnabled = false;
                this.SpatialAudioGrid.IsEnabled = false;
                this.dolbyoffgrid.IsEnabled = false;
                this.page.IsEnabled = false;
                btnEndHub.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.topBar.IsEnabled = true;
                this.SpatialAudioGrid.IsEnabled = true;
                this.dolbyoffgrid.IsEnabled = true;
                this.page.IsEnabled = true;
                btnEndHub.Visibility = Visibility.Visible;
            }
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Uses the same window handle that MainWindow_Loaded registered, ending session-change
            // notifications.
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            WTSUnRegisterSessionNotification(handle);
        }

        /// <summary>
        /// Enforces size direction by mode: in widget mode any growth in height is undone, and in
        /// tab mode any shrink in height is undone. For example, in tab mode a drop from 540 to 500
        /// resets the height to 540 and re-docks the window.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_viewModel.IsWidgetMode)
            {
                if (e.NewSize.Height > e.PreviousSize.Height)
                {
                    this.Height = e.PreviousSize.Height;
                    this.Width = e.PreviousSize.Width;
                    RelocateWindow();
                }
            }
            else
            {
                if (e.NewSize.Height < e.PreviousSize.Height)
                {
                    this.Height = e.PreviousSize.Height;
                    this.Width = e.PreviousSize.Width;
                    RelocateWindow();
                }
            }
        }

        void listbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The list holds ListBoxItem containers whose Content may be a ProfileInfo; anything
            // else leaves the description and picture unchanged.
            ListBoxItem lbi = ((sender as ListBox).SelectedItem as ListBoxItem);
            if (null == lbi)
            {
                return;
            }

            ProfileInfo it = lbi.Content as ProfileInfo;
            if (it != null)
            {
                profileDescprition.Text = it.Description;
                // ProfileInfo.Id indexes this six-entry table, so it must be 0 to 5; 0 picks the
                // movie picture and 5 the Dynamic one.
                var files = new string[] { "MKT_content_picture_movie.png", "MKT_content_picture_music.png",
                    "MKT_content_picture_game.png", "MKT_content_picture_voice.png",
                    "MKT_content_picture_main.png","MKT_content_picture_Dynamic.png" };

                BitmapImage bi3 = new BitmapImage();
                bi3.BeginInit();
                // The relative Uri resolves against the application, loading the picture from its
                // Resources folder.
                bi3.UriSource = new Uri("Resources/" + files[it.Id], UriKind.Relative);
                bi3.EndInit();

                image_pic.Source = bi3;
            }
        }

        void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only WorkArea changes matter; the relocation is queued on the dispatcher so it runs
            // after the change is processed and only while an Application exists.
            if ("WorkArea" == e.PropertyName && null != System.Windows.Application.Current)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => RelocateWindow()));
            }
        }

        void MainWindow_Activated(object sender, EventArgs e)
        {
            // Makes the window visible again whenever it is activated, then shows the active
            // border color.
            this.Visibility = System.Windows.Visibility.Visible;

            root.BorderBrush = SystemColors.ActiveBorderBrush;
        }

        void MainWindow_Deactivated(object sender, EventArgs e)
        {
            root.BorderBrush = SystemColors.InactiveBorderBrush;
        }

        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Tracking failures are ignored so that application shutdown below still runs.
            try
            {
                FentetiaGateway.TrackFeatureTimeStop("UI.WndMode");
            }
            catch (Exception)
            {
            }

            (System.Windows.Application.Current as App).AppShutdown();
        }

        /// <summary>
        /// Hooks the Win32 message loop and registers for session notifications here, because the
        /// window handle exists only once the window is loaded.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (PresentationSource.FromVisual(this) as HwndSource).AddHook(WndProc);
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            WTSRegisterSessionNotification(handle, NOTIFY_FOR_ALL_SESSIONS);
            initialSessionId = Process.GetCurrentProcess().SessionId;

            if (_viewModel.IsWidgetMode)
            {
                // hide the title  - Window title bar
                mainwindow.WindowStyle = System.Windows.WindowStyle.None;

                // Widget mode splits 336 units among the tabs; with 4 items each MaxWidth is 84.
                for (int i = 0; i < listbox.Items.Count; i++)
                {
                    ((ListBoxItem)(listbox.Items[i])).MaxWidth = 336.0 / (listbox.Items.Count);
                }
                FentetiaGateway.TrackFeatureTime("UI.WndMode", "UI.WndMode.Widget");
            }
            else
            {
                //show the Title bar
                mainwindow.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;

                // Tab mode splits CLIENTWIDTH among the tabs; with 4 items each MaxWidth is 432 /
                // 4 = 108.
                for (int i = 0; i < listbox.Items.Count; i++)
                {
                    ((ListBoxItem)(listbox.Items[i])).MaxWidth = CLIENTWIDTH / (listbox.Items.Count);
                }
                FentetiaGateway.TrackFeatureTime("UI.WndMode", "UI.WndMode.Normal");
            }

            // ActualHeight minus root.ActualHeight is the chrome around the client area; with a
            // 530 window and a 495 root the chrome is 35, so the height becomes 495 + 35 = 530.
            mainwindow.Height = CLIENTHEIGHT + (mainwindow.ActualHeight - root.ActualHeight);
            mainwindow.Width = CLIENTWIDTH + (mainwindow.ActualWidth - root.ActualWidth);

            RelocateWindow();
        }

        /// <summary>
        /// Hook on the window procedure; handled is never set, so every message also reaches WPF's
        /// own processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                //Disagreement
                case 0x8001:
                    ShowLegalPage();
                    break;

                //Enable Atmos
                case 0x8002:
                    ShowOutputsWnd();
                    break;

                // wParam holds a WTSMessage code; the test compares it with 1, the value shared by
                // NOTIFY_FOR_ALL_SESSIONS and WTS_CONSOLE_CONNECT, and closes the window when the
                // active console session is no longer the one recorded at load.
                case WM_WTSSESSION_CHANGE:
                    int actSessionId = wParam.ToInt32();
                    int curSessionId = WTSGetActiveConsoleSessionId();
                    if (actSessionId == NOTIFY_FOR_ALL_SESSIONS && initialSessionId != curSessionId)
                    {
                        Close();
                    }
                    break;

            }

            return hwnd;
        }

        /// <summary>
        /// Queued through the dispatcher so the modal dialog is not opened inside the message hook;
        /// unlike btnEndHub_Click it sets no Owner, so it is not centered on this window.
        /// </summary>
        public void ShowOutputsWnd()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_curOutputsWnd != null && _curOutputsWnd.IsVisible) return;

                _curOutputsWnd = new OutputsWnd(_viewModel.OutputsViewModel);
                // ShowDialog blocks until the dialog closes, so the guard above stays true while
                // it is open.
                _curOutputsWnd.ShowDialog();
                _curOutputsWnd = null;
            }));
        }

        /// <summary>
        /// Resizes the window to its mode's client size plus chrome, then docks it to the bottom
        /// corner of the work area; it reads ActualWidth and ActualHeight, so the forced layout
        /// pass must come first.
        /// </summary>
        void RelocateWindow()
        {
            const int marginRight = 16;
            const int marginBottom = 16;

            if (_viewModel != null)
            {
                // Invalidating and then calling UpdateLayout makes ActualWidth and ActualHeight
                // reflect the current content before they are used for the chrome size.
                this.InvalidateMeasure();
                this.InvalidateVisual();

                this.UpdateLayout();
                if (!_viewModel.IsWidgetMode)
                {
                    // The decrement makes the following Width assignment differ from the value
                    // just set.
                    mainwindow.Width--;

                    mainwindow.Height = CLIENTHEIGHT + (mainwindow.ActualHeight - root.ActualHeight);
                    mainwindow.Width = CLIENTWIDTH + (mainwindow.ActualWidth - root.ActualWidth);
                }
                else
                {
                    // Widget client size; with 10 units of chrome the widget window becomes 346 by
                    // 147.
                    const double widthBK = 336;
                    const double heightBK = 137;

                    mainwindow.Height = heightBK + (mainwindow.ActualHeight - root.ActualHeight);
                    mainwindow.Width = widthBK + (mainwindow.ActualWidth - root.ActualWidth);
                }
            }

            // The window is docked to the bottom corner of the work area, 16 px from the edges.
            // Right-to-left layouts dock to the left edge of the work area.
            if (this.FlowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                // With a work area of 1920 by 1040 at (0,0) and a 530-high window, Top = 1040 -
                // 530 - 16 = 494.
                this.Top = SystemParameters.WorkArea.Height - this.ActualHeight - marginBottom + SystemParameters.WorkArea.Top;
                this.Left = marginRight + SystemParameters.WorkArea.Left;
            }
            else
            {
                this.Top = SystemParameters.WorkArea.Height - this.ActualHeight - marginBottom + SystemParameters.WorkArea.Top;
                // With the same work area and a 450-wide window, Left = 1920 - 450 - 16 = 1454; in
                // right-to-left layout Left is simply 16 plus the work-area left.
                this.Left = SystemParameters.WorkArea.Width - this.ActualWidth - marginRight + SystemParameters.WorkArea.Left;
            }
        }

        /// <summary>
        /// Switches to widget layout: borderless window, widget tab style, narrow tabs, and a
        /// hidden third row.
        /// </summary>
        private void togglebutton_Checked(object sender, RoutedEventArgs e)
        {
            // hide the title  - Window title bar
            mainwindow.WindowStyle = System.Windows.WindowStyle.None;

            for (int i = 0; i < listbox.Items.Count; i++)
            {
                ListBoxItem lbitem = (ListBoxItem)(listbox.Items[i]);
                lbitem.Style = (Style)this.FindResource("ListBoxItemWidgetStyle");
                // With 5 tabs each MaxWidth is 334 / 5 = 66.8, slightly less than the 336 used at
                // load.
                lbitem.MaxWidth = 334.0 / (listbox.Items.Count);

                // Focuses the selected tab so keyboard focus stays on it after its style is
                // replaced.
                if (lbitem.IsSelected)
                {
                    lbitem.Focus();
                }
            }

            {
                const double widthBK = 336;
                const double heightBK = 137;

                mainwindow.Height = heightBK + (mainwindow.ActualHeight - root.ActualHeight);
                mainwindow.Width = widthBK + (mainwindow.ActualWidth - root.ActualWidth);
            }

            // widget mode
            this.row0.Height = new GridLength(45);
            this.row1.Height = new GridLength(48);
            this.row2.Height = new GridLength(0);

            RelocateWindow();
        }

        /// <summary>
        /// Restores the tab layout: bordered window at CLIENTWIDTH by CLIENTHEIGHT plus chrome, tab
        /// style, and full row heights.
        /// </summary>
        private void togglebutton_Unchecked(object sender, RoutedEventArgs e)
        {
            //show the Title bar
            mainwindow.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;

            // Sized before the rows change, so chrome is measured with the widget-mode root;
            // RelocateWindow below measures it again.
            mainwindow.Height = CLIENTHEIGHT + (mainwindow.ActualHeight - root.ActualHeight);
            mainwindow.Width = CLIENTWIDTH + (mainwindow.ActualWidth - root.ActualWidth);

            for (int i = 0; i < listbox.Items.Count; i++)
            {
                ListBoxItem lbitem = (ListBoxItem)(listbox.Items[i]);
                lbitem.Style = (Style)this.FindResource("ListBoxItemTabStyle");
                lbitem.MaxWidth = CLIENTWIDTH / (listbox.Items.Count);
            }

            // tab mode
            this.row0.Height = new GridLength(74);
            this.row1.Height = new GridLength(72);
            this.row2.Height = new GridLength(305);

            RelocateWindow();
        }

        /// <summary>
        /// Only the borderless widget can be dragged by its body; the event is marked handled in
        /// both modes and the base handler is not called.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if ( _viewModel.IsWidgetMode )
                this.DragMove();
            e.Handled = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnEndHub_Click(object sender, RoutedEventArgs e)
        {
            if (_curOutputsWnd != null && _curOutputsWnd.IsVisible) return;

            _curOutputsWnd = new OutputsWnd(_viewModel.OutputsViewModel);
            _curOutputsWnd.Owner = this;
            _curOutputsWnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _curOutputsWnd.ShowDialog();
            _curOutputsWnd = null;
        }

        private void TurnOnButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.IsFentetiaEnable = true;
        }
        
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Picks the localized page for zh-CN, ja-JP and ko-KR and the default page for any
            // other language; failures to start the browser are ignored.
            try
            {
                string url = null;

                switch (DAXStrings.MultiLangs.CurLang)
                {
                    case "zh-CN":
                        url = @"http://www.audio-vendor.example/cn/zh/brands/surround.html";
                        break;
                    case "ja-JP":
                        url = @"http://www.audio-vendor.example/jp/ja/brands/surround.html";
                        break;
                    case "ko-KR":
                        url = @"http://www.audio-vendor.example/kr/ko/brands/surround.html";
                        break;
                    default:
                        url = @"http://www.audio-vendor.example/us/en/brands/surround.html";
                        break;
                }

                Process.Start(url);
            }
            catch (Exception)
            { }            
        }

        /// <summary>
        /// Sets tab mode through the view model, records the change and starts timing it under the
        /// same key that Loaded and Closing use.
        /// </summary>
        private void MaxButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.IsWidgetMode = false;
            FentetiaGateway.TrackFeatureChange("UI.WndMode.ChangedTo.Normal");
            FentetiaGateway.TrackFeatureTime("UI.WndMode", "UI.WndMode.Normal");
        }

        private void MinButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.IsWidgetMode = true;
            FentetiaGateway.TrackFeatureChange("UI.WndMode.ChangedTo.Widget");
            FentetiaGateway.TrackFeatureTime("UI.WndMode", "UI.WndMode.Widget");
        }

        private void mainwindow_Drop(object sender, DragEventArgs e)
        {
            // A file drop uses only the first dropped path; an HTML drop uses the first src
            // attribute's value as an image address.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var filePath = ((string[])(e.Data.GetData(DataFormats.FileDrop)))[0];
                SetGEQvalueFromeImage(filePath);
            }
            else if (e.Data.GetDataPresent(DataFormats.Html))
            {
                const string Src = "src=\"";
                var htmlString = e.Data.GetData(DataFormats.Html).ToString();
                // Splitting on src=" puts the text after the first src=" in element 1; with fewer
                // than two parts there is no image source and nothing is done.
                var arry = htmlString.Split(new string[] { Src }, StringSplitOptions.RemoveEmptyEntries);
                if (arry.Length < 2) return;

                // The address ends at the next double quote; for src="a.png" alt="" the first
                // token is a.png.
                var scrString = arry[1].Split(new Char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
                var address = scrString[0];

                // The download runs on a thread-pool thread so the UI stays responsive; any
                // failure is ignored, and the finally block deletes the temp file whether or not
                // parsing succeeds.
                Task.Run(() =>
                {
                    try
                    {
                        using (WebClient myWebClient = new WebClient())
                        {
                            var destFile = System.IO.Path.GetTempFileName();
                            try
                            {
                                myWebClient.DownloadFile(address, destFile);
                                SetGEQvalueFromeImage(destFile);
                            }
                            finally
                            {
                                System.IO.File.Delete(destFile);
                            }
                        }
                    }
                    catch (Exception)
                    { }
                });
            }
        }

        /// <summary>
        /// Reads an equalizer profile stored in an image and applies it only when it holds exactly
        /// 20 band values and 3 slider values; otherwise nothing changes except the import counter.
        /// </summary>
        private void SetGEQvalueFromeImage(string file)
        {
            const int GEQBandLimit = 20;
            const int GEQCoeffLimit = 3;

            if (ImageProcess.GetProfileConfig(file, out int[] geqValues, out int[] geqSliders)
                && geqValues.Length == GEQBandLimit && geqSliders.Length == GEQCoeffLimit)
            {
                // Enabling the feature and the advanced panel first lets the imported values take
                // effect when SetProfileConfig applies them.
                _viewModel.IsFentetiaEnable = true;
                _viewModel.Adv.IsActive = true;

                int GEQMaximumRange = AdvancedCtlViewModel.Instance.GEQMaximumRange;

                // Each band is clamped to plus or minus GEQMaximumRange; with a range of 12, 15
                // becomes 12 and -20 becomes -12, while values in range are kept.
                for (int i = 0; i < GEQBandLimit; i++)
                {
                    if (geqValues[i] > GEQMaximumRange)
                    {
                        geqValues[i] = GEQMaximumRange;
                    }
                    else if (geqValues[i] < -GEQMaximumRange)
                    {
                        geqValues[i] = -GEQMaximumRange;
                    }
                }

                // The success event is recorded only when the view model accepts the values; the
                // plain import event below is recorded on every call.
                if (AdvancedCtlViewModel.Instance.SetProfileConfig(geqValues, geqSliders))
                {
                    FentetiaGateway.TrackFeatureChange("UI.SocialMedia.Import.Success");
                }
            }

            FentetiaGateway.TrackFeatureChange("UI.SocialMedia.Import");
        }

        /// <summary>
        /// Closes the share menu before opening the share window; errors while creating or showing
        /// it are ignored.
        /// </summary>
        private void FacebookButton_Click(object sender, RoutedEventArgs e)
        {
            HideShareStackPanel();

            try
            {
                Share.ShareProfileWindow window = new Share.ShareProfileWindow(Share.ShareProfileWindow.SocialMedia.Facebook);
                window.Show();
            }
            catch (Exception)
            { }
        }

        private void TwitterButton_Click(object sender, RoutedEventArgs e)
        {
            HideShareStackPanel();

            try
            {
                Share.ShareProfileWindow window = new Share.ShareProfileWindow(Share.ShareProfileWindow.SocialMedia.Twitter);
                window.Show();
            }
            catch (Exception)
            { }
        }

        private void ShareGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            HideShareStackPanel();
        }

        /// <summary>
        /// Toggles the share menu; it also closes when the pointer leaves the share area or focus
        /// moves off its three buttons.
        /// </summary>
        private void ShareButton_Click(object sender, RoutedEventArgs e)
        {
            if (ShareStackPanel.Visibility == Visibility.Visible)
            {
                HideShareStackPanel();
            }
            else
            {
                ShowShareStackPanel();
            }
        }

        private void ShowShareStackPanel()
        {
            ShareStackPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the panel keeps its layout space while invisible.
        /// </summary>
        private void HideShareStackPanel()
        {
            ShareStackPanel.Visibility = Visibility.Hidden;
        }

        private void FentetiaPrivacyPolicy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("www.audio-vendor.example");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the user's tracking consent and returns to the normal layout; Decline stores 0
        /// the same way.
        /// </summary>
        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            FentetiaGateway.SetTrackState(1);
            HideLegalPage();
        }

        private void DeclineButton_Click(object sender, RoutedEventArgs e)
        {
            FentetiaGateway.SetTrackState(0);
            HideLegalPage();
        }
        
        /// <summary>
        /// Forces tab mode, replaces the normal regions with the legal page and disables both
        /// overlays so they can't take input until a choice is made.
        /// </summary>
        public void ShowLegalPage()
        {
            this._viewModel.IsWidgetMode = false;

            legalpage.Visibility = Visibility.Visible;
            topBar.Visibility = Visibility.Collapsed;
            page.Visibility = Visibility.Collapsed;
            listbox.Visibility = Visibility.Collapsed;
            bottomBar.Visibility = Visibility.Collapsed;
            fentetiaButton.Visibility = Visibility.Collapsed;

            this.DisabledByAtmosPage.IsEnabled = false;
            this.SpatialAudioGrid.IsEnabled = false;
        }

        /// <summary>
        /// Reverses ShowLegalPage but leaves widget mode unchanged; the constructor calls it when a
        /// track state is already stored.
        /// </summary>
        private void HideLegalPage()
        {
            legalpage.Visibility = Visibility.Collapsed;
            topBar.Visibility = Visibility.Visible;
            page.Visibility = Visibility.Visible;
            listbox.Visibility = Visibility.Visible;
            bottomBar.Visibility = Visibility.Visible;
            fentetiaButton.Visibility = Visibility.Visible;

            this.DisabledByAtmosPage.IsEnabled = true;
            this.SpatialAudioGrid.IsEnabled = true;
        }

        /// <summary>
        /// GotFocus is a routed event, so focus on any child reaches here; the share menu stays
        /// open only while one of its own buttons has focus.
        /// </summary>
        private void MainWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!TwitterButton.IsFocused && !FacebookButton.IsFocused && !SaveButton.IsFocused)
            {
                ShareStackPanel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The share menu is closed first; the save window is modal, so this call returns only
        /// after it closes.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            HideShareStackPanel();
            var window = new Share.SaveEQWindow();
            window.ShowDialog();
        }

        /// <summary>
        /// Clearing this view-model flag hides the DisabledByAtmosPage message.
        /// </summary>
        private void DisabledByAtmos_OKButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.IsShowDisabledByAtmosMsg = false;
        }

        private void TurnoffVssButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.OpenSpatialAudioTab();
        }
    }
}
