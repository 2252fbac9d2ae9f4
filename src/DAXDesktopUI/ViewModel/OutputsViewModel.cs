using System.Collections.Generic;
using DAXDesktopUI.APIManager;

namespace DAXDesktopUI.ViewModel
{
    /// <summary>
    /// The outputs the effects can be tuned for, and for the selected one the headphone model.
    /// </summary>
    public class OutputsViewModel : BindableBase
    {
        public class EndpointInfo
        {
            public string FriendlyName { get; set; }
            public EndpointFormFactor FormFactor { get; set; }
        }

        public class PeripheralInfo
        {
            public string Brand { get; set; }
            public string Model { get; set; }
            public byte[] Picture { get; set; }
        }

        private DAX.IDAXEndpoint Api
        {
            get { return FentetiaGateway.Instance.DAXEndpoint; }
        }

        public OutputsViewModel()
        {
            LoadEndpoints();
            var peripherals = new List<PeripheralInfo>();
            for (int i = 0; i < Api.PeripheralCount; i++)
            {
                string brand, model;
                byte[] picture;
                Api.GetPeripheralData(i, out brand, out model, out picture);
                peripherals.Add(new PeripheralInfo { Brand = brand, Model = model, Picture = picture });
            }
            Peripherals = peripherals;

            FentetiaGateway.Instance.DAXEvents.ActiveEndpointChanged += (index, add) => ReloadEndpoints();
            FentetiaGateway.Instance.DAXEvents.DefaultEndpointChanged += index => ReloadEndpoints();
        }

        public List<EndpointInfo> Endpoints { get; private set; }
        public List<PeripheralInfo> Peripherals { get; private set; }

        /// <summary>
        /// A list that clears its selection writes -1, which selects no output and is not passed on.
        /// </summary>
        public int SelectedEndpoint
        {
            get { return Api.SelectedEndpoint; }
            set
            {
                if (value < 0) return;
                Api.SelectedEndpoint = value;
                RaiseSelectionChanged();
            }
        }

        public int SelectedPeripheral
        {
            get { return Api.GetSelectedPeripheral(SelectedEndpoint); }
            set
            {
                Api.SelectPeripheral(SelectedEndpoint, value);
                OnPropertyChanged(() => SelectedPeripheral);
            }
        }

        public bool IsHeadphonePlugin
        {
            get
            {
                var formFactor = Endpoints[SelectedEndpoint].FormFactor;
                return formFactor == EndpointFormFactor.Headphones || formFactor == EndpointFormFactor.Headset;
            }
        }

        private void LoadEndpoints()
        {
            var endpoints = new List<EndpointInfo>();
            for (int i = 0; i < Api.EndpointCount; i++)
            {
                string name;
                uint formFactor;
                bool offloaded, isDefault;
                Api.GetEndpointData(i, out name, out formFactor, out offloaded, out isDefault);
                endpoints.Add(new EndpointInfo { FriendlyName = name, FormFactor = (EndpointFormFactor)formFactor });
            }
            Endpoints = endpoints;
        }

        private void ReloadEndpoints()
        {
            LoadEndpoints();
            OnPropertyChanged(() => Endpoints);
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            OnPropertyChanged(() => SelectedEndpoint);
            OnPropertyChanged(() => SelectedPeripheral);
            OnPropertyChanged(() => IsHeadphonePlugin);
        }
    }
}
