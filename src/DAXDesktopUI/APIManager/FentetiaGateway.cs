using System;
using System.Diagnostics;
using System.Threading;
using DAX;

namespace DAXDesktopUI.APIManager
{
    /// <summary>
    /// The one place that connects to the DAX API: it creates the API object, registers the
    /// DAXEvents callbacks, reads the capabilities, and reconnects when the API's process exits.
    /// </summary>
    public class FentetiaGateway
    {
        private static readonly Lazy<FentetiaGateway> _instance = new Lazy<FentetiaGateway>(() => new FentetiaGateway());
        public static FentetiaGateway Instance { get { return _instance.Value; } }

        public IDAXManager DAXMgr { get; private set; }
        public IDAXEndpoint DAXEndpoint { get; private set; }
        public IDAXAdvanced DAXAdvanced { get; private set; }
        public IDAXAdvanced_Spatial DAXAdvanced_Spatial { get; private set; }
        public IDAXDataTrackInterface DAXDataTrack { get; private set; }
        public DAXEvents DAXEvents { get; } = new DAXEvents();

        public bool MICapEnabled { get; private set; }
        public bool VLCapEnabled { get; private set; }
        public bool DECapEnabled { get; private set; }
        public bool VBCapEnabled { get; private set; }
        public bool SVSpeakerCapEnabled { get; private set; }
        public bool SVHeadphoneCapEnabled { get; private set; }

        /// <summary>
        /// Raised once the API has been connected again after its process exited.
        /// </summary>
        public event Action APIServiceExited;

        private FentetiaGateway()
        {
            Connect();
        }

        /// <summary>
        /// DAXMgr is set last, so it stays null until the connection is complete.
        /// </summary>
        private bool Connect()
        {
            try
            {
                var api = new DAXApi();
                if (!api.Initialize(Environment.UserName)) return false;

                DAXEndpoint = api;
                DAXAdvanced = api;
                DAXAdvanced_Spatial = api;
                DAXDataTrack = api;
                DAXAdvanced.RegisterCallback(DAXEvents);
                DAXAdvanced_Spatial.RegisterCallback_Spatial(DAXEvents);

                short mi, vl, de, vb, be, sv, hv, geq, ieq, ao, ar, sd, vm;
                api.GetSystemCapabilities(out mi, out vl, out de, out vb, out be, out sv, out hv, out geq, out ieq, out ao, out ar, out sd, out vm);
                MICapEnabled = mi != 0;
                VLCapEnabled = vl != 0;
                DECapEnabled = de != 0;
                VBCapEnabled = vb != 0;
                SVSpeakerCapEnabled = sv != 0;
                SVHeadphoneCapEnabled = hv != 0;

                var apiProcess = Process.GetProcessById(DAXAdvanced.GetAPIProcessID());
                apiProcess.EnableRaisingEvents = true;
                apiProcess.Exited += APIProcess_Exited;

                DAXMgr = api;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void APIProcess_Exited(object sender, EventArgs e)
        {
            DAXMgr = null;
            while (!Connect())
            {
                Thread.Sleep(1000);
            }
            APIServiceExited?.Invoke();
        }

        public void UnregisterCallbacks()
        {
            DAXAdvanced.UnregisterCallback();
            DAXAdvanced_Spatial.UnregisterCallback_Spatial();
        }

        public static int GetTrackState()
        {
            return Instance.DAXDataTrack.GetTrackState();
        }

        public static void SetTrackState(int state)
        {
            Instance.DAXDataTrack.SetTrackState(state);
        }

        public static void TrackFeatureChange(string featureName)
        {
            Instance.DAXDataTrack.TrackFeatureChange(featureName);
        }

        public static void TrackFeatureTime(string featureGroup, string featureName)
        {
            Instance.DAXDataTrack.TrackFeatureTime(featureGroup, featureName);
        }

        public static void TrackFeatureTimeStop(string featureGroup)
        {
            Instance.DAXDataTrack.TrackFeatureTimeStop(featureGroup);
        }
    }
}
