/*
 * Exposes an advanced audio control's settings as bindable properties and keeps them in step with
 * a manager object taken from FentetiaGateway. Getters read the manager on every call, and setters
 * write to it. Edits to the twenty band items are sent back asynchronously through
 * UpdateAPIGEQFromUI. Manager events, changes to the control's visibility or enabled state, and
 * output-device changes refresh the UI, mostly by reloading band values and resetting the
 * control's DataContext so that every binding re-reads. When the service exits, Initialize
 * reattaches to the gateway's current manager, and most manager errors are swallowed, with one
 * HResult raising a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Input;
using DAXStrings;
using System.Threading;
using DAXDesktopUI.APIManager;

namespace DAXDesktopUI.ViewModel
{
    /// <summary>
    /// The view model for one AdvancedCtrl; the static Instance points at the most recently
    /// constructed one.
    /// </summary>
    public class AdvancedCtlViewModel : BindableBase
    {
        /// <summary>
        /// Null until the gateway supplies a manager; most members wrap manager calls in try/catch,
        /// so while it is null they report false or leave values unchanged.
        /// </summary>
        private DAX.IDAXManager _api;
        public static AdvancedCtlViewModel Instance { get; private set; }
        /// <summary>
        /// Fixed at twenty items created once in the constructor; the array object also serves as
        /// the lock for pushing bands to the manager.
        /// </summary>
        private LevelItem[] _GEQLevels = new LevelItem[20];
        private Controls.AdvancedCtrl _curAdvCtrl;

        /// <summary>
        /// Counts pending band pushes so that a burst of slider edits collapses into at most one
        /// running and one waiting push.
        /// </summary>
        private int refCount;
        /// <summary>
        /// Read and written only inside the dispatcher callback in TryShowDemoLockedMsg.
        /// </summary>
        private bool IsMsgBoxShowing;
        private ICommand _resetCmd;
        private bool _isEnableResetGEQ = false;

        #region Constructor
        /// <summary>
        /// Each item gets UpdateAPIGEQFromUI as its callback, so a user edit to any single band
        /// sends all twenty bands; the event subscriptions made here are not removed in this class.
        /// </summary>
        public AdvancedCtlViewModel(Controls.AdvancedCtrl theAdvCtrl)
        {
            Instance = this;
            _curAdvCtrl = theAdvCtrl;
            for (int i = 0; i < _GEQLevels.Count(); i++)
            {
                _GEQLevels[i] = new LevelItem() { FuncUpdateAPIGEQ = UpdateAPIGEQFromUI };
            }

            Initialize();
            theAdvCtrl.IsVisibleChanged += theAdvCtrl_IsVisibleChanged;
            theAdvCtrl.IsEnabledChanged += theAdvCtrl_IsEnabledChanged;
            InputManager.Current.PostProcessInput += Current_PostProcessInput;
            // The output-device subscription is made only if the main and outputs view models
            // already exist when this runs.
            if (MainViewModel.Instance != null && MainViewModel.Instance.OutputsViewModel != null)
            {
                MainViewModel.Instance.OutputsViewModel.PropertyChanged += OutputsViewModel_PropertyChanged;
            }
        }

        #endregion

        #region Profile
        /// <summary>
        /// Expects features to have at least three entries (0 surround, 1 dialog, 2 volume
        /// leveling), and writes a feature only if its capability flag is on; for example, features
        /// {1,0,1} with only dialog capability enabled sets dialog enhancement to 0 and touches
        /// nothing else. Bands are always written first, and any exception (a null manager, a short
        /// array) returns false.
        /// </summary>
        public bool SetProfileConfig(int[] geqLevels, int[] features)
        {
            try
            {
                _api.GEQLevels = geqLevels;
                if (MainViewModel.Instance != null)
                {
                    // Surround capability depends on the active output: the headphone flag when
                    // headphones are plugged in, otherwise the speaker flag.
                    if (MainViewModel.Instance.OutputsViewModel.IsHeadphonePlugin)
                    {
                        if (FentetiaGateway.Instance.SVHeadphoneCapEnabled)
                        {
                            _api.SurroundVirtualizerEnable = (features[0] == 1) ? 1 : 0;
                        }
                    }
                    else if(FentetiaGateway.Instance.SVSpeakerCapEnabled)
                    {
                        _api.SurroundVirtualizerEnable = (features[0] == 1) ? 1 : 0;
                    }

                    if (FentetiaGateway.Instance.DECapEnabled)
                    {
                        _api.DialogEnhancerEnable = (features[1] == 1) ? 1 : 0;
                    }
                    if (FentetiaGateway.Instance.VLCapEnabled)
                    {
                        _api.VolumeLevelerEnable = (features[2] == 1) ? 1 : 0;
                    }
                }
                UpdateUIDataFromAPI();
                return true;
            }
            catch(Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// The mirror of SetProfileConfig: the band values, and features[0..2] = 1 or 0 for
        /// surround, dialog enhancement and volume leveling.
        /// </summary>
        public void GetProfileConfig(out int[] geqLevels, out int[] features)
        {
            geqLevels = _api.GEQLevels;
            // Built from the view model's getters rather than the manager, so a feature whose
            // button is hidden reports 0 even if the manager has it on.
            features = new int[] { SurroundVirtualizerEnable ? 1 : 0, DialogEnhancerEnable ? 1 : 0, VolumeLevelerEnable ? 1 : 0 };
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Any outputs property change triggers a full refresh; a headphone change also re-notifies
        /// surround, because its visibility and value switch capability flags.
        /// </summary>
        private void OutputsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHeadphonePlugin")
            {
                OnPropertyChanged(() => SVBtnVisible);
                OnPropertyChanged(() => SurroundVirtualizerEnable);
            }
            UpdateUIDataFromAPI();
        }     

        /// <summary>
        /// Raised after every processed input so the binding re-evaluates which kind of device was
        /// used last.
        /// </summary>
        private void Current_PostProcessInput(object sender, ProcessInputEventArgs e)
        {
            OnPropertyChanged(() => IsKeyboardMostRecentInput);
        }

        /// <summary>
        /// Refreshes only while the control is visible, leaving hidden controls untouched until
        /// they are shown again.
        /// </summary>
        private void theAdvCtrl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_curAdvCtrl.IsVisible)
            {
                UpdateUIDataFromAPI();
            }
        }

        private void theAdvCtrl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_curAdvCtrl.IsVisible)
            {
                UpdateUIDataFromAPI();
            }
        }

        /// <summary>
        /// Also called again after the service exits, to fetch a fresh manager; if none is
        /// available yet, events are not hooked and GEQMaximumRange keeps its old value. Each
        /// repeat call removes the event handlers before adding them, so each is hooked once.
        /// </summary>
        private void Initialize()
        {
            _api = FentetiaGateway.Instance.DAXMgr;
            if (_api == null)
                return;

            FentetiaGateway.Instance.DAXEvents.FentetiaEnableChanged -= DAXEvents_FentetiaEnableChanged;
            FentetiaGateway.Instance.DAXEvents.SurroundVirtualizerEnableChanged -= DAXEvents_SurroundVirtualizerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.DialogEnhancerEnableChanged -= DAXEvents_DialogEnhancerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.BassEnhancerEnableChanged -= DAXEvents_BassEnhancerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.VolumeLevelerEnableChanged -= DAXEvents_VolumeLevelerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.GEQLevelsChanged -= DAXEvents_GEQLevelsChanged;
            FentetiaGateway.Instance.APIServiceExited -= Instance_APIServiceExited;
            FentetiaGateway.Instance.DAXEvents.FentetiaEnableChanged += DAXEvents_FentetiaEnableChanged;
            FentetiaGateway.Instance.DAXEvents.SurroundVirtualizerEnableChanged += DAXEvents_SurroundVirtualizerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.DialogEnhancerEnableChanged += DAXEvents_DialogEnhancerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.BassEnhancerEnableChanged += DAXEvents_BassEnhancerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.VolumeLevelerEnableChanged += DAXEvents_VolumeLevelerEnableChanged;
            FentetiaGateway.Instance.DAXEvents.GEQLevelsChanged += DAXEvents_GEQLevelsChanged;
            FentetiaGateway.Instance.APIServiceExited += Instance_APIServiceExited;

            GEQMaximumRange = _api.GetGEQMaximumRange();
        }

        /// <summary>
        /// Reattaches to the gateway's current manager, then reloads the UI from it.
        /// </summary>
        private void Instance_APIServiceExited()
        {
            Initialize();
            UpdateUIDataFromAPI();
        }

        /// <summary>
        /// Band values are set directly on the calling thread, while the rebinding is queued to the
        /// dispatcher. Assigning the same DataContext again would not notify bindings, so clearing
        /// it first makes every bound getter re-read the manager.
        /// </summary>
        private void UpdateUIDataFromAPI()
        {
            UpdateUIGEQFromAPI();
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _curAdvCtrl.DataContext = null;
                _curAdvCtrl.DataContext = this;
            }));
        }

        #region APIEventHandler
        /// <summary>
        /// The master enable state affects everything, so a full refresh is done instead of a
        /// single property notification.
        /// </summary>
        private void DAXEvents_FentetiaEnableChanged(bool obj)
        {
            UpdateUIDataFromAPI();
        }

        private void DAXEvents_VolumeLevelerEnableChanged(int obj)
        {
            OnPropertyChanged(() => VolumeLevelerEnable);
        }

        private void DAXEvents_BassEnhancerEnableChanged(int obj)
        {
            OnPropertyChanged(() => BassEnhancerEnable);
        }

        private void DAXEvents_DialogEnhancerEnableChanged(int obj)
        {
            OnPropertyChanged(() => DialogEnhancerEnable);
        }

        private void DAXEvents_SurroundVirtualizerEnableChanged(int obj)
        {
            OnPropertyChanged(() => SurroundVirtualizerEnable);
        }
        #endregion

        #region GEQ
        private void DAXEvents_GEQLevelsChanged(int[] obj)
        {
            //Non-blocking call. No lock on GEQLevels in API thread.
            new Action(UpdateUIGEQFromAPI).BeginInvoke(null, null);
        }

        /// <summary>
        /// Uses UIValue, so values loaded from the manager are not sent back. For example,
        /// {0,0,3,0,...} enables Reset because one band is nonzero. If the manager returns more
        /// than twenty values, the loop throws after filling all twenty items, and the exception is
        /// swallowed before the Reset state is updated.
        /// </summary>
        private void UpdateUIGEQFromAPI()
        {
            try
            {
                int[] geqArr = _api.GEQLevels.ToArray();

                for (int i = 0; i < geqArr.Count(); i++)
                {
                    GEQLevels[i].UIValue = geqArr[i];
                }

                IsEnableResetGEQ = geqArr.Any(t => (t != 0));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Worked trace for three quick calls A, B and C: A raises the count to 1, takes the lock
        /// and sets it back to 0; B raises it to 1 and waits for the lock; C raises it to 2 and
        /// returns. B then runs with the latest item values, so C's edit is still sent.
        /// </summary>
        internal void UpdateAPIGEQFromUI()
        {
            int[] geqLevels = null;
            try
            {
                if (Interlocked.Increment(ref refCount) > 1) return;    //Block message in the queue.

                lock (_GEQLevels)
                {
                    Interlocked.Exchange(ref refCount, 0);  //Allow 1 message in queue.
                    geqLevels = GEQLevels.Select(t => t.Value).ToArray();
                    _api.GEQLevels = geqLevels;
                    IsEnableResetGEQ = geqLevels.Any(t => (t != 0));
                }
            }
            catch (Exception ex)
            {
                // On failure, show the message if the HResult matches, then restore the sliders to
                // the manager's actual values.
                TryShowDemoLockedMsg(ex);
                UpdateUIGEQFromAPI();
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Returns true only when the exception's HResult equals the constant. Invoke blocks the
        /// calling thread until the dialog closes, and the flag stops a second dialog from opening
        /// while one is still showing.
        /// </summary>
        private bool TryShowDemoLockedMsg(Exception ex)
        {
            const int demoLocked = unchecked((int)0x88999999);
            if (ex.HResult == demoLocked)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    if (!IsMsgBoxShowing)
                    {
                        IsMsgBoxShowing = true;
                        MessageBox.Show(System.Windows.Application.Current.MainWindow, MultiLangs.IDS_DEMO_LOCKED_MSG, MultiLangs.IDS_MAINWND_TITLE);
                        IsMsgBoxShowing = false;
                    }
                });
                return true;
            }
            return false;
        }

        #region UI Binding
        /// <summary>
        /// Always Visible.
        /// </summary>
        public Visibility CollapsedInDSP
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Shown only while the gateway reports the volume leveling capability.
        /// </summary>
        public Visibility VLBtnVisible 
        { 
            get 
            {
                if (FentetiaGateway.Instance.VLCapEnabled)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            } 
        }

        public Visibility DEBtnVisible 
        { 
            get 
            {
                if (FentetiaGateway.Instance.DECapEnabled)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            } 
        }

        public Visibility VBBtnVisible
        {
            get
            {
                if (FentetiaGateway.Instance.VBCapEnabled)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Uses the headphone capability flag when headphones are plugged in, and the speaker flag
        /// otherwise (including when MainViewModel does not exist yet).
        /// </summary>
        public Visibility SVBtnVisible
        {
            get
            {
                if (MainViewModel.Instance != null && MainViewModel.Instance.OutputsViewModel.IsHeadphonePlugin)
                {
                    if (FentetiaGateway.Instance.SVHeadphoneCapEnabled)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }

                if (FentetiaGateway.Instance.SVSpeakerCapEnabled)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public bool IsEnglishUI
        {
            get
            {
                // True only for culture names that begin with "en-", so a bare "en" gives false.
                return MultiLangs.CurLang.StartsWith("en-");
            }
        }

        public bool IsHighContrast
        {
            get { return SystemParameters.HighContrast; }
            // The value is ignored; setting any value just makes bindings re-read the system
            // setting.
            set { OnPropertyChanged(() => IsHighContrast); }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand ResetCmd
        {
            get
            {
                if (_resetCmd == null)
                {
                    _resetCmd = new DelegateCommand(() =>
                    {
                        try
                        {
                            _api.ResetGEQ();
                        }
                        catch (Exception ex)
                        {
                            TryShowDemoLockedMsg(ex);
                        }
                        // Without the following line, no update message or
                        // exception ensures none of us can ever know if its
                        // going to update or not.
                        UpdateUIGEQFromAPI();
                    });
                }
                return _resetCmd;
            }
        }

        /// <summary>
        /// Returns the live array, so bindings edit the items in place.
        /// </summary>
        public LevelItem[] GEQLevels
        {
            get { return _GEQLevels; }
        }

        /// <summary>
        /// The getter gives false while the button is hidden or when the manager throws. The setter
        /// notifies even after a failed write, so a toggle snaps back to the real state.
        /// </summary>
        public bool SurroundVirtualizerEnable
        {
            get
            {
                try
                {
                    return (SVBtnVisible == Visibility.Visible) && (_api.SurroundVirtualizerEnable == 1);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    if (SurroundVirtualizerEnable != value)
                    {
                        _api.SurroundVirtualizerEnable = (value) ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    TryShowDemoLockedMsg(ex);
                }
                OnPropertyChanged(() => SurroundVirtualizerEnable);
            }
        }

        /// <summary>
        /// Follows the same pattern as SurroundVirtualizerEnable, gated by the dialog enhancer
        /// capability.
        /// </summary>
        public bool DialogEnhancerEnable
        {
            get
            {
                try
                {
                    return (DEBtnVisible == Visibility.Visible) && _api.DialogEnhancerEnable == 1;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    if (DialogEnhancerEnable != value)
                    {
                        _api.DialogEnhancerEnable = (value) ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    TryShowDemoLockedMsg(ex);
                }
                OnPropertyChanged(() => DialogEnhancerEnable);
            }
        }

        /// <summary>
        /// Follows the same pattern, gated by the volume leveler capability.
        /// </summary>
        public bool VolumeLevelerEnable
        {
            get
            {
                try
                {
                    return (VLBtnVisible == Visibility.Visible) && _api.VolumeLevelerEnable == 1;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    if (VolumeLevelerEnable != value)
                    {
                        _api.VolumeLevelerEnable = (value) ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    TryShowDemoLockedMsg(ex);
                }
                OnPropertyChanged(() => VolumeLevelerEnable);
            }
        }
        /// <summary>
        /// Follows the same pattern, gated by the bass enhancer capability; a manager event
        /// re-notifies it.
        /// </summary>
        public bool BassEnhancerEnable
        {
            get
            {
                try
                {
                    return (VBBtnVisible == Visibility.Visible) && _api.BassEnhancerEnable == 1;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                try
                {
                    if (BassEnhancerEnable != value)
                    {
                        _api.BassEnhancerEnable = (value) ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    TryShowDemoLockedMsg(ex);
                }
                OnPropertyChanged(() => BassEnhancerEnable);
            }
        }

        public bool IsKeyboardMostRecentInput
        {
            get
            {
                return (InputManager.Current.MostRecentInputDevice is KeyboardDevice);
            }
        }

        /// <summary>
        /// Notifies only on an actual change, which avoids redundant updates while the bands are
        /// reloaded.
        /// </summary>
        public bool IsEnableResetGEQ
        {
            get { return _isEnableResetGEQ; }
            set
            {
                if (value != _isEnableResetGEQ)
                {
                    _isEnableResetGEQ = value;
                    OnPropertyChanged(() => IsEnableResetGEQ);
                }
            }
        }

        /// <summary>
        /// Set by Initialize without notification; after a reattach, bindings pick it up when
        /// UpdateUIDataFromAPI resets the DataContext.
        /// </summary>
        public int GEQMaximumRange
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// One band value with two setters: UIValue for values coming from the manager (not sent
        /// back), and Value for user edits (sent back through the callback).
        /// </summary>
        public class LevelItem : BindableBase
        {
            /// <summary>
            /// Only the owning view model assigns this, and only this class can read it.
            /// </summary>
            public Action FuncUpdateAPIGEQ { private get; set; }
            int _value;

            public int UIValue
            {
                set
                {
                    if (!_value.Equals(value))
                    {
                        _value = value;
                        OnPropertyChanged(() => Value);
                    }
                }
            }

            public int Value
            {
                get { return _value; }
                set
                {
                    if (!_value.Equals(value))
                    {
                        _value = value;
                        OnPropertyChanged(() => Value);
                        if (FuncUpdateAPIGEQ != null)
                        {
                            // Runs the push on a thread-pool thread so the UI thread is not held
                            // up by the manager call or the lock.
                            FuncUpdateAPIGEQ.BeginInvoke(null, null);   //Non-blocking
                        }
                    }
                }
            }
        }
    }
}
