using DAXDesktopUI.APIManager;

namespace DAXDesktopUI.ViewModel
{
    /// <summary>
    /// One sound profile; Id is its value of IDAXManager.ActiveProfile.
    /// </summary>
    public class ProfileInfo : BindableBase
    {
        public ProfileInfo(int id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
            FentetiaGateway.Instance.DAXEvents.ActiveProfileChanged += DAXEvents_ActiveProfileChanged;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// Setting it true makes this the service's active profile; setting it false does nothing,
        /// as another profile becoming active is what ends this one.
        /// </summary>
        public bool IsActive
        {
            get { return FentetiaGateway.Instance.DAXMgr.ActiveProfile == Id; }
            set
            {
                if (value)
                {
                    FentetiaGateway.Instance.DAXMgr.ActiveProfile = Id;
                }
            }
        }

        private void DAXEvents_ActiveProfileChanged(int newValue)
        {
            OnPropertyChanged(() => IsActive);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
