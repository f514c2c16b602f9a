/*
 * Models one system prerequisite that the installer shows and can install, and raises change
 * notifications so a bound view updates. Status drives the computed StatusBadgeColor and
 * CanInstall, so its setter announces all three names together. StatusText is set and announced on
 * its own, and changing Status never changes it.
 */
using System.ComponentModel;

namespace TelriRa.Models
{
    public enum RequirementStatus
    {
        Checking,
        Installed,
        Missing,
        Installing,
        Error
    }

    public class RequirementItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Checking, the enum's zero value, so a new item reads as still being checked.
        /// Assigning Checking first raises nothing, because the setter skips equal values.
        /// </summary>
        private RequirementStatus _status;

        public string Key { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        public string SilentArgs { get; set; }
        public bool IsRequired { get; set; }

        private string _statusText = "Verificando...";

        public RequirementItem()
        {
            Key = "";
            Title = "";
            Description = "";
            DownloadUrl = "";
            FileName = "";
            // Default switches for a quiet run with no reboot; an item whose installer needs other
            // switches must overwrite them.
            SilentArgs = "/passive /norestart";
            IsRequired = true;
        }

        public RequirementStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                    // The computed properties have no setters of their own, so they are announced
                    // here; without these calls a bound badge or button would keep showing the old
                    // state.
                    OnPropertyChanged(nameof(StatusBadgeColor));
                    OnPropertyChanged(nameof(CanInstall));
                }
            }
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                if (_statusText != value)
                {
                    _statusText = value;
                    OnPropertyChanged(nameof(StatusText));
                }
            }
        }

        public string StatusBadgeColor
        {
            get
            {
                switch (Status)
                {
                    case RequirementStatus.Installed: return "#4CAF50"; // Green
                    case RequirementStatus.Missing: return "#FF9800"; // Orange
                    case RequirementStatus.Installing: return "#2196F3"; // Blue
                    case RequirementStatus.Error: return "#F44336"; // Red
                    default: return "#9E9E9E"; // Grey
                }
            }
        }

        /// <summary>
        /// Only Missing and Error return true, so an item that is Checking, Installing or Installed
        /// is not offered an install.
        /// </summary>
        public bool CanInstall => Status == RequirementStatus.Missing || Status == RequirementStatus.Error;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
