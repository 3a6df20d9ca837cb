/*
 * Plain data types that System.Text.Json maps to and from JSON through JsonPropertyName
 * attributes, most of them with snake_case keys. Two generic wrappers pair a status code with
 * either a typed payload or error text. None of the classes hold logic or share state. A caller
 * deserializes a response body into one of these types and reads its properties, or fills the
 * request type and serializes it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.Win32;
using System.Text.Json;
using System.Text.Json.Serialization;

using System.Net;

using ValneRa.Models;
using ValneRa.ViewModels;
using Velopack;

namespace ValneRa.Services
{
    /// <summary>
    /// Stream-count reconciliation result: online counts before and after, limit flags and the
    /// per-restream entries. The list properties start empty, so a missing "restreams" or
    /// "warnings" key leaves an empty list. An explicit JSON null still sets them to null.
    /// </summary>
    public class YouTubeReconciliationResponseDto
    {
        [JsonPropertyName("user_id")]
        public int UserId { get; set; }

        [JsonPropertyName("user_type")]
        public string UserType { get; set; } = string.Empty;

        [JsonPropertyName("max_streams")]
        public int MaxStreams { get; set; }

        [JsonPropertyName("actual_online_streams")]
        public int ActualOnlineStreams { get; set; }

        [JsonPropertyName("database_online_before")]
        public int DatabaseOnlineBefore { get; set; }

        [JsonPropertyName("database_online_after")]
        public int DatabaseOnlineAfter { get; set; }

        [JsonPropertyName("limit_reached")]
        public bool LimitReached { get; set; }

        [JsonPropertyName("over_limit")]
        public bool OverLimit { get; set; }

        [JsonPropertyName("excess_streams")]
        public int ExcessStreams { get; set; }

        [JsonPropertyName("can_start_another_stream")]
        public bool CanStartAnotherStream { get; set; }

        [JsonPropertyName("restreams")]
        public List<ReconciledRestreamDto> Restreams { get; set; } = new();

        [JsonPropertyName("warnings")]
        public List<string> Warnings { get; set; } = new();

        /// <summary>
        /// When "reconciled_at" is absent this keeps default(DateTime), so the value cannot be read
        /// as a real timestamp without checking.
        /// </summary>
        [JsonPropertyName("reconciled_at")]
        public DateTime ReconciledAt { get; set; }
    }

    /// <summary>
    /// A single restream's status change within a reconciliation. The broadcast and stream ids are
    /// nullable because an entry may lack either one, while the status and reason strings default
    /// to empty.
    /// </summary>
    public class ReconciledRestreamDto
    {
        [JsonPropertyName("restream_id")]
        public int RestreamId { get; set; }

        [JsonPropertyName("broadcast_id")]
        public string? BroadcastId { get; set; }

        [JsonPropertyName("stream_id")]
        public string? StreamId { get; set; }

        [JsonPropertyName("previous_status")]
        public string PreviousStatus { get; set; } = string.Empty;

        [JsonPropertyName("corrected_status")]
        public string CorrectedStatus { get; set; } = string.Empty;

        [JsonPropertyName("youtube_broadcast_status")]
        public string? YouTubeBroadcastStatus { get; set; }

        [JsonPropertyName("youtube_stream_status")]
        public string? YouTubeStreamStatus { get; set; }

        [JsonPropertyName("youtube_health_status")]
        public string? YouTubeHealthStatus { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; } = string.Empty;

        [JsonPropertyName("changed")]
        public bool Changed { get; set; }
    }

    /// <summary>
    /// Init-only result wrapper, so its values are fixed once the object initializer runs.
    /// StatusCode is a plain int, and Data and ErrorBody are both nullable, so callers check
    /// IsSuccess before reading either.
    /// </summary>
    public class ApiYouTubeReconciliationResult<T>
    {
        public bool IsSuccess { get; init; }
        public int StatusCode { get; init; }
        public T? Data { get; init; }
        public string? ErrorBody { get; init; }
    }

    /// <summary>
    /// This type has no JsonPropertyName attributes, so its JSON keys are the property names as
    /// written, such as "AccountId", unless the serializer options apply a naming policy. Every
    /// field defaults to an empty string, never null.
    /// </summary>
    public class LatestPlatformStreamRequestDto
    {
        public string Platform { get; set; } = "";
        public String AccountId { get; set; } = "";
        public string CameraManufacturer { get; set; } = "";
        public string CameraModel { get; set; } = "";
        public string CameraSerialNumber { get; set; } = "";
    }

    /// <summary>
    /// The string properties have no initializers, so any key missing from the JSON leaves its
    /// property null even though the type is declared non-nullable.
    /// </summary>
    public class LatestPlatformStreamResponseDto
    {
        [JsonPropertyName("platform_stream_id")]
        public int PlatformStreamId { get; set; }

        [JsonPropertyName("stream_id")]
        public string StreamId { get; set; }

        [JsonPropertyName("stream_name")]
        public string StreamName { get; set; }

        [JsonPropertyName("stream_status")]
        public string StreamStatus { get; set; }

        [JsonPropertyName("stream_key_id")]
        public int StreamKeyId { get; set; }

        [JsonPropertyName("stream_key")]
        public string StreamKey { get; set; }

        [JsonPropertyName("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonPropertyName("updated_at")]
        public DateTime UpdatedAt { get; set; }
    }

    /// <summary>
    /// Like the reconciliation wrapper, but StatusCode is the HttpStatusCode enum and the error
    /// text is held in ErrorMessage rather than ErrorBody.
    /// </summary>
    public class ApiLatestPlatformStreamResult<T>
    {
        public bool Success { get; init; }
        public HttpStatusCode StatusCode { get; init; }
        public string? ErrorMessage { get; init; }
        public T? Data { get; init; }
    }

    /// <summary>
    /// Outcome of changing a camera's type: the old and new type plus the restreams and broadcasts
    /// that were affected. All five lists default to empty.
    /// </summary>
    public class UpdateCameraTypeResponse
    {
        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("camera_id")]
        public int CameraId { get; set; }

        [JsonPropertyName("old_camera_type")]
        public string OldCameraType { get; set; }

        [JsonPropertyName("new_camera_type")]
        public string NewCameraType { get; set; }

        [JsonPropertyName("stopped_restream_ids")]
        public List<int> StoppedRestreamIds { get; set; } = new();

        [JsonPropertyName("completed_broadcast_ids")]
        public List<string> CompletedBroadcastIds { get; set; } = new();

        [JsonPropertyName("failed_broadcast_ids")]
        public List<string> FailedBroadcastIds { get; set; } = new();

        [JsonPropertyName("deleted_pip_restream_ids")]
        public List<int> DeletedPipRestreamIds { get; set; } = new();

        [JsonPropertyName("warnings")]
        public List<string> Warnings { get; set; } = new();
    }
    /// <summary>
    /// CameraId is a nullable int, so an absent or null "camera_id" reads as null rather than 0.
    /// The two flags read false when their keys are missing.
    /// </summary>
    public class CheckCameraIsSlaveResponse
    {
        [JsonPropertyName("camera_id")]
        public int? CameraId { get; set; }

        [JsonPropertyName("is_slave")]
        public bool IsSlave { get; set; }

        [JsonPropertyName("is_registered")]
        public bool IsRegistered { get; set; }

        [JsonPropertyName("camera_type")]
        public string? CameraType { get; set; }
    }

}
