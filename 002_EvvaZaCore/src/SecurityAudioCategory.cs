/*
 * Holds the settings for one category of security audio detection: its identifiers and names, the
 * MIDs it groups, its default on state and threshold, its priority, its display colour and icon,
 * the notification cooldown, and whether a detection triggers recording.
 */
using System;

namespace EvvaZa.Core
{
    public class SecurityAudioCategory
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string LocalizedName { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty array rather than null, so it can be enumerated without a null check.
        /// </summary>
        public string[] MIDs { get; set; } = Array.Empty<string>();
        public bool DefaultEnabled { get; set; } = false;
        public bool SendNotification { get; set; } = false;
        public float DefaultThreshold { get; set; } = 0.5f;
        public SecurityPriority Priority { get; set; } = SecurityPriority.Medium;
        public string Description { get; set; } = string.Empty;
        public System.Drawing.Color UIColor { get; set; } = System.Drawing.Color.Gray;
        public string? IconName { get; set; }
        public int CooldownSeconds { get; set; } = 30; // Prevent spam notifications
        public bool TriggerRecording { get; set; } = true; // Trigger recording when this category is detected
    }
}
