using System;
using System.Diagnostics;
using DAXDesktopUI.APIManager;
using DAXStrings;

namespace DAXDesktopUI.ViewModel
{
    public class MainViewModel : BindableBase
    {
        public static MainViewModel Instance { get; private set; }

        private bool _isWidgetMode;
        private int _spatialAudioStatus;
        private bool _isShowDisabledByAtmosMsg;

        public MainViewModel(MainWindow mainWnd)
        {
            Instance = this;
            var gateway = FentetiaGateway.Instance;

            OutputsViewModel = new OutputsViewModel();

            // The Ids are the values of IDAXManager.ActiveProfile and index the profile pictures.
            Movie = new ProfileInfo(0, MultiLangs.IDS_PROFILE_MOVIE, MultiLangs.IDS_PROFILE_MOVIE_DESC);
            Music = new ProfileInfo(1, MultiLangs.IDS_PROFILE_MUSIC, MultiLangs.IDS_PROFILE_MUSIC_DESC);
            Game = new ProfileInfo(2, MultiLangs.IDS_PROFILE_GAME, MultiLangs.IDS_PROFILE_GAME_DESC);
            Voice = new ProfileInfo(3, MultiLangs.IDS_PROFILE_VOICE, MultiLangs.IDS_PROFILE_VOICE_DESC);
            Adv = new ProfileInfo(4, MultiLangs.IDS_PROFILE_ADV, MultiLangs.IDS_PROFILE_ADV_DESC);
            if (gateway.MICapEnabled)
            {
                MI = new ProfileInfo(5, MultiLangs.IDS_PROFILE_MI, MultiLangs.IDS_PROFILE_MI_DESC);
            }

            var operatorInfo = gateway.DAXMgr.OperatorInfo;
            LogoData = string.IsNullOrEmpty(operatorInfo) ? null : operatorInfo;

            _spatialAudioStatus = gateway.DAXAdvanced_Spatial.GetSpatialAudioStatus();
            _isShowDisabledByAtmosMsg = IsSpatialAudioOn;

            gateway.DAXEvents.FentetiaEnableChanged += DAXEvents_FentetiaEnableChanged;
            gateway.DAXEvents.SpatialAudioStatusChanged += DAXEvents_SpatialAudioStatusChanged;
        }

        public OutputsViewModel OutputsViewModel { get; private set; }

        public ProfileInfo Movie { get; private set; }
        public ProfileInfo Music { get; private set; }
        public ProfileInfo Game { get; private set; }
        public ProfileInfo Voice { get; private set; }
        public ProfileInfo Adv { get; private set; }
        /// <summary>
        /// The dynamic profile; null when the system has no Media Intelligence.
        /// </summary>
        public ProfileInfo MI { get; private set; }

        public string LogoData { get; private set; }

        public bool IsWidgetMode
        {
            get { return _isWidgetMode; }
            set
            {
                if (_isWidgetMode != value)
                {
                    _isWidgetMode = value;
                    OnPropertyChanged(() => IsWidgetMode);
                }
            }
        }

        public bool IsFentetiaEnable
        {
            get { return FentetiaGateway.Instance.DAXMgr.FentetiaEnable; }
            set { FentetiaGateway.Instance.DAXMgr.FentetiaEnable = value; }
        }

        /// <summary>
        /// Spatial sound is on for the output, and this program's effects cannot run under it.
        /// </summary>
        public bool IsSpatialAudioOn
        {
            get { return _spatialAudioStatus != 0; }
        }

        public bool IsShowDisabledByAtmosMsg
        {
            get { return _isShowDisabledByAtmosMsg; }
            set
            {
                if (_isShowDisabledByAtmosMsg != value)
                {
                    _isShowDisabledByAtmosMsg = value;
                    OnPropertyChanged(() => IsShowDisabledByAtmosMsg);
                }
            }
        }

        public void OpenSpatialAudioTab()
        {
            try
            {
                Process.Start("control.exe", "mmsys.cpl");
            }
            catch (Exception)
            {
            }
        }

        private void DAXEvents_FentetiaEnableChanged(bool newValue)
        {
            OnPropertyChanged(() => IsFentetiaEnable);
        }

        private void DAXEvents_SpatialAudioStatusChanged(int newValue)
        {
            bool wasOn = IsSpatialAudioOn;
            _spatialAudioStatus = newValue;
            OnPropertyChanged(() => IsSpatialAudioOn);
            if (!wasOn && IsSpatialAudioOn)
            {
                IsShowDisabledByAtmosMsg = true;
            }
        }
    }
}
