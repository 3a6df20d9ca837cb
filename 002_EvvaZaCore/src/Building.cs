using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a building containing multiple floors
    /// </summary>
    public class Building : INotifyPropertyChanged, IHasIdentifier, IHasCustomName
    {
        // Backing field for custom display name set by the user.
        // Null means no custom name; fall back to _name.
        private string? _customName;

        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public Guid Identifier
        {
            get => _identifier;
            set
            {
                _identifier = value;
                OnPropertyChanged();
            }
        }

        public string? CustomName
        {
            get => _customName;
            set
            {
                _customName = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Name of the building
        /// </summary>
        public string Name
        {
            // A custom name always wins; the default _name shows only while CustomName is null.
            get => CustomName ?? _name;
            set
            {
                // Null and empty are handled alike, leaving Name as the empty string with no
                // custom override.
                if (string.IsNullOrEmpty(value))
                {
                    // Empty: clear custom override and the default name.
                    CustomName = null;
                    _name = string.Empty;
                }
                else
                {
                    // Keep _name equal to the value; set CustomName only when it differs
                    // from the default, so the default name never becomes a custom name.
                    CustomName = value == _name ? null : value;
                    // Also update the default name when there is no custom name.
                    if (CustomName == null)
                        _name = value;
                }
                
                // The CustomName setter has already raised events for CustomName and Name, so
                // these two repeat them. Listeners may therefore see each change twice.
                OnPropertyChanged();
                OnPropertyChanged(nameof(CustomName));
            }
        }

        /// <summary>
        /// Collection of floors in this building
        /// </summary>
        public ObservableCollection<Floor> Floors
        {
            get => _floors;
            set
            {
                _floors = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Creation timestamp
        /// </summary>
        public DateTime CreatedAt
        {
            get => _createdAt;
            set
            {
                _createdAt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Last modification timestamp
        /// </summary>
        public DateTime ModifiedAt
        {
            get => _modifiedAt;
            set
            {
                _modifiedAt = value;
                OnPropertyChanged();
            }
        }

        private Guid _identifier = Guid.NewGuid();
        private string _name = string.Empty;
        private ObservableCollection<Floor> _floors = new ObservableCollection<Floor>();
        private DateTime _createdAt = DateTime.Now;
        private DateTime _modifiedAt = DateTime.Now;

        /// <summary>
        /// The constructor overwrites the field initializers, so the identifier and timestamps are
        /// generated twice and the last ones are kept.
        /// </summary>
        public Building() 
        { 
            Identifier = Guid.NewGuid();
            CreatedAt = DateTime.Now;
            ModifiedAt = DateTime.Now;
            Floors = new ObservableCollection<Floor>();
        }

        public Building(string name) : this()
        {
            // Writes the field directly, so no change events fire during construction and
            // CustomName stays null.
            _name = name;
        }
    }
}
