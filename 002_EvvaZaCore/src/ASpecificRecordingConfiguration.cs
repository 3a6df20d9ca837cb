/*
 * Base for recording configurations that keeps two observable lists, recording settings and camera
 * image settings, and merges every change to them into one SettingsHaveBeenChanged event. The list
 * setters detach handlers from the old list and its items before hooking the new one. The
 * collection-changed handlers keep per-item subscriptions in step with adds and removes, so an
 * item's own change event is forwarded too. ShouldCurrentlyRecord polls each recording setting,
 * stores the per-setting results and logs the ones that refuse.
 * GetLastRecordingSettingsEvaluationSummary only formats those stored results, so it reflects the
 * latest read of ShouldCurrentlyRecord.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
namespace EvvaZa.Core
{
    public abstract class ASpecificRecordingConfiguration : ISpecificRecordingConfiguration, INotifyPropertyChanged
    {
        private ObservableCollection<IRecordingSetting> _RecordingSettings;

        private ObservableCollection<ICameraImageSetting> _CameraImageSettings;

        public abstract string Name { get; }
        public abstract Type[] CompatibleRecordingSettingsTypes { get; }
        public abstract Type[] CompatibleCameraImageSettingTypes { get; }

        public event PropertyChangedEventHandler? PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// With no argument, CallerMemberName supplies the calling member's name, so a property
        /// setter can call OnPropertyChanged() bare.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Raised with this configuration as sender when either list gains or loses items, or when
        /// any item in them reports its own change.
        /// </summary>
        public event EventHandler SettingsHaveBeenChanged;
        public ObservableCollection<IRecordingSetting> RecordingSettings
        {
            // Throws NullReferenceException if null was assigned; the constructor starts with an
            // empty list, so reads fail only after an explicit null.
            get => this._RecordingSettings ?? throw new NullReferenceException();
            set
            {
                // Unhooking the old list and its items first stops a replaced list from still
                // raising events here, and assigning the same list again leaves one subscription
                // per handler.
                if (this._RecordingSettings != null)
                {
                    this._RecordingSettings.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.RecordingSettings_CollectionChanged);
                    foreach (IRecordingSetting recordingSetting in this._RecordingSettings)
                        recordingSetting.SettingsHaveBeenChanged -= new EventHandler(this.Item_SettingsHaveBeenChanged);
                }
                this._RecordingSettings = value;
                // A null list leaves nothing hooked, and the getter throws until a new list is
                // assigned.
                if (this._RecordingSettings == null)
                    return;
                this._RecordingSettings.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.RecordingSettings_CollectionChanged);
                foreach (IRecordingSetting recordingSetting in this._RecordingSettings)
                    recordingSetting.SettingsHaveBeenChanged += new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
        }

        public ObservableCollection<ICameraImageSetting> CameraImageSettings
        {
            get => this._CameraImageSettings ?? throw new NullReferenceException();
            set
            {
                if (this._CameraImageSettings != null)
                {
                    this._CameraImageSettings.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.CameraImageSettings_CollectionChanged);
                    foreach (ICameraImageSetting cameraImageSetting in this._CameraImageSettings)
                        cameraImageSetting.SettingsHaveBeenChanged -= new EventHandler(this.Item_SettingsHaveBeenChanged);
                }
                this._CameraImageSettings = value;
                if (this._CameraImageSettings == null)
                    return;
                this._CameraImageSettings.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.CameraImageSettings_CollectionChanged);
                foreach (ICameraImageSetting cameraImageSetting in this._CameraImageSettings)
                    cameraImageSetting.SettingsHaveBeenChanged += new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
        }

        /// <summary>
        /// Results of the latest ShouldCurrentlyRecord read, one (setting type name, allowed) pair
        /// per recording setting in list order; empty before the first read and after a read with
        /// no settings.
        /// </summary>
        private IReadOnlyList<(string SettingName, bool CanRecord)> _lastRecordingSettingEvaluations =
            Array.Empty<(string, bool)>();

        public ASpecificRecordingConfiguration()
        {
            // Assigned through the properties rather than the fields, so the setters attach the
            // collection handlers.
            this.RecordingSettings = new ObservableCollection<IRecordingSetting>();
            this.CameraImageSettings = new ObservableCollection<ICameraImageSetting>();
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord
        {
            get
            {
                // With no recording settings nothing restricts recording, so this returns true and
                // clears the stored results.
                if (this.RecordingSettings.Count == 0)
                {
                    this._lastRecordingSettingEvaluations = Array.Empty<(string, bool)>();
                    return true;
                }

                List<(string SettingName, bool CanRecord)> evaluations = new(this.RecordingSettings.Count);
                bool allCanRecord = true;
                // Every setting is asked, with no stop at the first refusal, so the stored results
                // and the log cover all of them; e.g. A allows and B and C refuse gives false and
                // logs "Blocked by settings: B, C".
                foreach (IRecordingSetting recordingSetting in this.RecordingSettings)
                {
                    bool canRecord = recordingSetting.ShouldCurrentlyRecord;
                    evaluations.Add((GetSettingLogName(recordingSetting), canRecord));
                    if (!canRecord)
                        allCanRecord = false;
                }

                this._lastRecordingSettingEvaluations = evaluations;
                if (!allCanRecord)
                {
                    var blockingSettings = evaluations
                        .Where(e => !e.CanRecord)
                        .Select(e => e.SettingName)
                        .ToList();
                    string blockers = blockingSettings.Count > 0 ? string.Join(", ", blockingSettings) : "unknown";
                    Logging.Debug($"{this.GetType().Name}.ShouldCurrentlyRecord - Blocked by settings: {blockers}");
                }

                return allCanRecord;
            }
        }

        /// <summary>
        /// Formats what the last ShouldCurrentlyRecord read stored, so call that first; e.g. stored
        /// (A,true),(B,false) gives "Failed: B | All: A=True, B=False".
        /// </summary>
        internal string GetLastRecordingSettingsEvaluationSummary()
        {
            if (this._lastRecordingSettingEvaluations.Count == 0)
                return "No recording setting evaluation data available.";

            var blockingSettings = this._lastRecordingSettingEvaluations
                .Where(e => !e.CanRecord)
                .Select(e => e.SettingName)
                .ToList();
            string allEvaluations = string.Join(", ",
                this._lastRecordingSettingEvaluations.Select(e => $"{e.SettingName}={e.CanRecord}"));

            if (blockingSettings.Count == 0)
                return "All: " + allEvaluations;
            return "Failed: " + string.Join(", ", blockingSettings) + " | All: " + allEvaluations;
        }

        /// <summary>
        /// Uses the runtime class name, so two settings of one class log the same name; null gives
        /// "UnknownSetting".
        /// </summary>
        private static string GetSettingLogName(IRecordingSetting? setting)
        {
            return setting?.GetType().Name ?? "UnknownSetting";
        }

        /// <summary>
        /// Subscribes added items and unsubscribes removed ones so list members forward their own
        /// changes; a move lists the item in both, so its single subscription is kept. The
        /// aggregate event then fires for the collection change itself.
        /// </summary>
        private void RecordingSettings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IRecordingSetting newItem in e.NewItems)
                    newItem.SettingsHaveBeenChanged += new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
            if (e.OldItems != null)
            {
                foreach (IRecordingSetting oldItem in e.OldItems)
                    oldItem.SettingsHaveBeenChanged -= new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
            this.SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors RecordingSettings_CollectionChanged for camera image settings, which use the
        /// same forwarding handler.
        /// </summary>
        private void CameraImageSettings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ICameraImageSetting newItem in e.NewItems)
                    newItem.SettingsHaveBeenChanged += new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
            if (e.OldItems != null)
            {
                foreach (ICameraImageSetting oldItem in e.OldItems)
                    oldItem.SettingsHaveBeenChanged -= new EventHandler(this.Item_SettingsHaveBeenChanged);
            }
            this.SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-raises with this configuration as sender, so listeners see the configuration rather
        /// than the item that changed.
        /// </summary>
        private void Item_SettingsHaveBeenChanged(object sender, EventArgs e) => this.SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// False when a subclass returns null or an empty array, as the audio-only configuration
        /// does.
        /// </summary>
        public bool HasCompatibleCameraImageSettingTypes
        {
            get
            {
                var types = this.CompatibleCameraImageSettingTypes;
                return types != null && types.Length > 0;
            }
        }
    }
}
