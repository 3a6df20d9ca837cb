/*
 * Wraps the restream HTTP API for the desktop client. Each public method builds a URL from
 * BaseUrl, attaches the stored bearer token, sends JSON (or multipart form data for overlays), and
 * turns the reply into a tuple, a result object, a DTO, a list, a flag or null. Every public
 * method calls AttachToken first. They all share one HttpClient, whose Authorization header
 * carries the token read from the WPF application properties. Error text from failed calls is
 * usually pulled from a "detail" field by ExtractError, and the DTO classes below mirror the
 * server's JSON.
 */
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Windows;

namespace ValneRa.Services
{
    /// <summary>
    /// Keeps one HttpClient for its lifetime, and that client's default headers are shared by every
    /// call made through this instance, so a token set during one call also applies to the next.
    /// </summary>
    public class RestreamService
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Every endpoint path in this class is appended to this root; for example, StopAsync(7)
        /// posts to BaseUrl + "/stop/7".
        /// </summary>
        private const string BaseUrl = "http://203.0.113.10:8000/api/restream";

        public RestreamService()
        {
            _httpClient = new HttpClient();
            
        }
        /// <summary>
        /// Copies the "AccessToken" entry from Application.Current.Properties into the shared
        /// client's Authorization header with the Bearer scheme. It runs before each request, so a
        /// token stored after this service was built is still picked up. If the key is absent, the
        /// header is left as it was, keeping whatever an earlier call set.
        /// </summary>
        private void AttachToken()
        {
            if (Application.Current.Properties.Contains("AccessToken"))
            {
                var token = Application.Current.Properties["AccessToken"]?.ToString();

                _httpClient.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            }
        }
        /// <summary>
        /// Posts the caller's payload to /start and returns the new restream id on success. Because
        /// the payload is typed as object, the serializer writes the public properties of its
        /// runtime type. On a non-success status the message comes from ExtractError; network
        /// exceptions are not caught here and reach the caller.
        /// </summary>
        public async Task<(bool success, int? id, string message)> StartAsync(object payload)
        {
            AttachToken();

            var json = JsonSerializer.Serialize(payload);

            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{BaseUrl}/start", content);

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var data = JsonSerializer.Deserialize<StartRestreamResponse>(result, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                // restream_id is a non-nullable int in StartRestreamResponse, so a reply that
                // omits that field yields id 0. The id is null only when the body deserializes to
                // null, as with a literal JSON null.
                return (true, data?.restream_id, null);
            }

            return (false, null, ExtractError(result));
        }

        /// <summary>
        /// Posts with no body, and the restream id travels in the path. Only the status code
        /// decides success; the reply body is read just to build an error message.
        /// </summary>
        public async Task<(bool success, string message)> StopAsync(int restreamId)
        {
            AttachToken();

            var response = await _httpClient.PostAsync($"{BaseUrl}/stop/{restreamId}",null);

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
                return (true, null);

            return (false, ExtractError(result));
        }

        /// <summary>
        /// Follows the same flow as StopAsync against the /forcestop route. The tuple element names
        /// differ (Success, Error), but positions match, so positional deconstruction behaves the
        /// same.
        /// </summary>
        public async Task<(bool Success, string Error)> ForceStopAsync(int restreamId)
        {
            AttachToken();

            var response = await _httpClient.PostAsync($"{BaseUrl}/forcestop/{restreamId}", null);

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
                return (true, null);

            return (false, ExtractError(result));
        }

        /// <summary>
        /// Sends {"mode": &lt;mode&gt;}. The anonymous type's member name becomes the JSON key
        /// unchanged, since no naming policy is passed.
        /// </summary>
        public async Task<(bool Success, string Error)> SwitchModeAsync(int restreamId, string mode)
        {
            AttachToken();

            var payload = new { mode = mode };

            var json = JsonSerializer.Serialize(payload);

            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{BaseUrl}/switch/{restreamId}", content);

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
                return (true, null);

            return (false, ExtractError(result));
        }

        /// <summary>
        /// Fetches cameras for the given restream through a query string parameter. It catches
        /// transport, timeout and JSON exceptions and turns them into a failed tuple. Every return
        /// path hands back a non-null list, so callers can bind the list without a null check.
        /// </summary>
        public async Task<(bool Success, List<SlaveCameraDto> Cameras, string Error)> GetSlaveNoLivestreamCamerasAsync(int restreamId)
        {
            AttachToken();

            try
            {
                using var response = await _httpClient.GetAsync($"{BaseUrl}/slave-no-livestream?restream_id={restreamId}");
                var result = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    // When the error body is blank, ExtractError would only give "Unknown error",
                    // so the status code is reported instead; a 404 with an empty body yields
                    // "Request failed with HTTP 404.".
                    return (
                        false,
                        new List<SlaveCameraDto>(),
                        string.IsNullOrWhiteSpace(result)
                            ? $"Request failed with HTTP {(int)response.StatusCode}."
                            : ExtractError(result)
                    );
                }

                var data = JsonSerializer.Deserialize<List<SlaveCameraDto>>(result, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                // A body of literal JSON null deserializes to null, which is replaced by an empty
                // list here.
                return (true, data ?? new List<SlaveCameraDto>(), null);
            }
            catch (HttpRequestException ex)
            {
                return (false, new List<SlaveCameraDto>(), ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                // HttpClient reports its own timeout as TaskCanceledException, so this branch
                // covers timeouts as well as cancellation.
                return (false, new List<SlaveCameraDto>(), ex.Message);
            }
            catch (JsonException ex)
            {
                // Malformed JSON lands here, as does a field of the wrong kind, such as text where
                // delay_seconds expects a number.
                return (false, new List<SlaveCameraDto>(), $"The server returned invalid camera data: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns an empty list on a non-success status, but on success returns the deserialized
        /// value itself, which is null if the body is a literal JSON null. Network and JSON
        /// exceptions are not caught.
        /// </summary>
        public async Task<List<RestreamStatusDto>> GetStatusListAsync()
        {
            AttachToken();

            var response = await _httpClient.GetAsync($"{BaseUrl}/status");

            var result = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
                return new List<RestreamStatusDto>();

            return JsonSerializer.Deserialize<List<RestreamStatusDto>>(
                result,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
        }
        /// <summary>
        /// Any non-success status maps to null, and the status code itself is not passed back to
        /// the caller.
        /// </summary>
        public async Task<RestreamStatusDto> GetStatusAsync(int restreamId)
        {
            AttachToken();

            var response = await _httpClient.GetAsync($"{BaseUrl}/status/{restreamId}");

            var result = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
                return null;

            return JsonSerializer.Deserialize<RestreamStatusDto>(
                result,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
        }

        /// <summary>
        /// Posts a filter payload to /latest and returns the matching status, or null on a
        /// non-success status. The object payload is serialized by its runtime type, as in
        /// StartAsync.
        /// </summary>
        public async Task<RestreamStatusDto?> GetLatestAsync(object payload)
        {
            AttachToken();
            var json = JsonSerializer.Serialize(payload);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{BaseUrl}/latest", content);

            var result = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                return null;
        

            return JsonSerializer.Deserialize<RestreamStatusDto>(result, new JsonSerializerOptions  {  PropertyNameCaseInsensitive = true   });
        }


        /// <summary>
        /// Returns the string in a top-level "detail" property of a JSON body. A parse failure, a
        /// root that is not an object (TryGetProperty then throws), or a detail that is not a JSON
        /// string (GetString then throws) all fall through to "Unknown error". For example,
        /// {"detail":"Camera busy"} gives "Camera busy", while {"error":"x"} or plain text gives
        /// "Unknown error". A detail of JSON null returns null.
        /// </summary>
        private string ExtractError(string json)
        {
            try
            {
                var doc = JsonDocument.Parse(json);

                if (doc.RootElement.TryGetProperty("detail", out var detail))
                    return detail.GetString();
            }
            catch { }

            return "Unknown error";
        }

        /// <summary>
        /// Uploads the whole overlay set for a restream as one multipart request. The request holds
        /// a JSON part named "overlays_json" plus one "files" part per local image. It edits the
        /// passed OverlayDto objects in place before serializing, so callers see the changed
        /// file_index and image_url afterwards. Returns false on a non-success status after writing
        /// the response body to the console.
        /// </summary>
        public async Task<bool> SendOverlayInfoAsync(
             List<OverlayDto> overlays,int restreamId)
        {
            AttachToken();
            var content = new MultipartFormDataContent();
            var physicalPaths = new List<string>();

            // For image overlays, name is treated as a local file path. Each existing file gets a
            // file_index equal to its position in physicalPaths, which is also its order among the
            // "files" parts, so JSON entries can be paired with uploaded files. For example,
            // images A (exists), B (missing) and C (exists) give A index 0, B null and C index 1,
            // and two files are sent, A then C.
            foreach (var ov in overlays)
            {
                if (ov.type == "image")
                {
                    if (!string.IsNullOrEmpty(ov.name) && File.Exists(ov.name))
                    {
                        ov.file_index = physicalPaths.Count;
                        physicalPaths.Add(ov.name);
                        // Clearing image_url leaves the uploaded file as the overlay's only image
                        // source in the JSON.
                        ov.image_url = null;
                    }
                    else
                    {
                        // Only image overlays reach this branch; other types keep whatever
                        // file_index they already carry.
                        ov.file_index = null;
                    }
                }
            }

            // Serialize list to JSON
            string jsonOverlays = JsonSerializer.Serialize(overlays);
            // Serialization has to follow the loop above so the indexes it assigned appear in the
            // JSON. OverlayDto has no naming attributes, so the JSON keys match its property
            // names.
            content.Add(new StringContent(jsonOverlays), "overlays_json");

            // Attach only physical files that exist
            for (int i = 0; i < physicalPaths.Count; i++)
            {
                // Files are added in physicalPaths order, the same order the file_index values
                // count, which keeps each index pointing at its file.
                var fileStream = new StreamContent(File.OpenRead(physicalPaths[i]));
                // Each part's file name is only the last path segment; for example,
                // C:\img\logo.png is sent as logo.png.
                content.Add(fileStream, "files", Path.GetFileName(physicalPaths[i]));
            }

            // Send request
            var response = await _httpClient.PostAsync($"{BaseUrl}/overlay/full/{restreamId}", content);
        

            if (!response.IsSuccessStatusCode)
            {
                Console.WriteLine("❌ Upload failed: " + await response.Content.ReadAsStringAsync());
                return false;
            }

            return true;
        }



        /// <summary>
        /// Returns an empty list on a non-success status or a null body, so the result is non-null
        /// unless an exception is thrown. Network and JSON exceptions are not caught.
        /// </summary>
        public async Task<List<OverlayDto>> GetOverlaysAsync(int restreamId)
        {
            AttachToken();
            var response = await _httpClient.GetAsync($"{BaseUrl}/overlay/{restreamId}");

            if (!response.IsSuccessStatusCode)
            {
                return new List<OverlayDto>();
            }

            var json = await response.Content.ReadAsStringAsync();

            var overlays = System.Text.Json.JsonSerializer.Deserialize<List<OverlayDto>>(
                json,
                new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                }
            );

            return overlays ?? new List<OverlayDto>(); 
        }



        /// <summary>
        /// Sends platform account, stream and broadcast details with lower snake_case naming, so
        /// RestreamId goes out as restream_id and AccessTokenExpiry as access_token_expiry. Returns
        /// null on a non-success status.
        /// </summary>
        public async Task<PlatformSyncResponseDto?> SyncPlatformAsync(
        PlatformSyncDto payload)
        {
            AttachToken();
            var options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
            };

            var json = JsonSerializer.Serialize(payload, options);

            var content = new StringContent(
                json,
                Encoding.UTF8,
                "application/json"
            );

            var response = await _httpClient.PostAsync(
                $"{BaseUrl}/platform/sync",
                content
            );

            var result = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            // The reply is read with the same snake_case policy plus case-insensitive matching, so
            // platform_account_id fills PlatformAccountId.
            return JsonSerializer.Deserialize<PlatformSyncResponseDto>(
                result,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true,
                    PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
                }
            );
        }

        /// <summary>
        /// Posts to the status/reconcile-youtube route and wraps the outcome in a result object
        /// carrying a success flag, status code, data and error text. A StatusCode of 0 marks
        /// failures where no HTTP response arrived.
        /// </summary>
        public async Task<ApiYouTubeReconciliationResult<YouTubeReconciliationResponseDto>>
            ReconcileYouTubeStatusDetailedAsync(
                CancellationToken cancellationToken = default)
        {
            AttachToken();

            var ResponseJsonOptions =
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                };

            // The route is called with a JSON body, and an empty object is sent.
            using var content =
                new StringContent(
                    "{}",
                    Encoding.UTF8,
                    "application/json"
                );

            try
            {
                using var response =
                    await _httpClient.PostAsync(
                        $"{BaseUrl}/status/reconcile-youtube",
                        content,
                        cancellationToken);

                var result =
                    await response.Content.ReadAsStringAsync(cancellationToken);

                if (!response.IsSuccessStatusCode)
                {
                    return new ApiYouTubeReconciliationResult<YouTubeReconciliationResponseDto>
                    {
                        IsSuccess = false,
                        StatusCode = (int)response.StatusCode,
                        ErrorBody = result
                    };
                }

                var data =
                    JsonSerializer.Deserialize<YouTubeReconciliationResponseDto>(
                        result,
                        ResponseJsonOptions);

                // A 2xx reply whose body deserializes to null still counts as a failure and
                // carries a fixed error text.
                return new ApiYouTubeReconciliationResult<YouTubeReconciliationResponseDto>
                {
                    IsSuccess = data != null,
                    StatusCode = (int)response.StatusCode,
                    Data = data,
                    ErrorBody = data == null
                        ? "The server returned an invalid response."
                        : null
                };
            }
            catch (OperationCanceledException)
            {
                // OperationCanceledException also catches TaskCanceledException, so both the
                // caller's token and HttpClient's timeout end here. A JsonException from malformed
                // data is not caught by either branch.
                return new ApiYouTubeReconciliationResult<YouTubeReconciliationResponseDto>
                {
                    IsSuccess = false,
                    StatusCode = 0,
                    ErrorBody = "The reconciliation request was cancelled or timed out."
                };
            }
            catch (HttpRequestException ex)
            {
                return new ApiYouTubeReconciliationResult<YouTubeReconciliationResponseDto>
                {
                    IsSuccess = false,
                    StatusCode = 0,
                    ErrorBody = ex.Message
                };
            }
        }


        /// <summary>
        /// Returns the current user's limits, or null on a non-success status. The token cancels
        /// both the request and the reading of the body, and exceptions reach the caller.
        /// </summary>
        public async Task<UserLimitResponseDto?> GetMyUserLimitAsync(CancellationToken cancellationToken = default)
        {
            AttachToken();
            using var response = await _httpClient.GetAsync($"{BaseUrl}/user-limits/me", cancellationToken);
            var result = await response.Content.ReadAsStringAsync(cancellationToken);
            return response.IsSuccessStatusCode
                ? JsonSerializer.Deserialize<UserLimitResponseDto>(result, new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = true
                })
                : null;
        }



        /// <summary>
        /// Posts the request with snake_case naming and returns a result object. On failure,
        /// ErrorMessage holds the raw response body rather than ExtractError's detail text.
        /// StatusCode keeps the HttpStatusCode value for both outcomes.
        /// </summary>
        public async Task<ApiLatestPlatformStreamResult<LatestPlatformStreamResponseDto>> GetLatestPlatformStreamAsync(LatestPlatformStreamRequestDto payload, CancellationToken cancellationToken = default)
        {
            AttachToken(); var options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
            };
            var json = JsonSerializer.Serialize(payload, options); 
            using var content = new StringContent(json, Encoding.UTF8, "application/json");
            using var response = await _httpClient.PostAsync($"{BaseUrl}/platform-stream/latest", content, cancellationToken); 
            var result = await response.Content.ReadAsStringAsync(cancellationToken);
            return !response.IsSuccessStatusCode 
                ? new ApiLatestPlatformStreamResult<LatestPlatformStreamResponseDto> {   Success = false, StatusCode = response.StatusCode,   ErrorMessage = result } 
                : new ApiLatestPlatformStreamResult<LatestPlatformStreamResponseDto> {    Success = true, StatusCode = response.StatusCode, 
                    Data = JsonSerializer.Deserialize<LatestPlatformStreamResponseDto>(result, new JsonSerializerOptions{ PropertyNameCaseInsensitive = true})}; }


        /// <summary>
        /// Sets a camera's type by its numeric id with a PUT of {"camera_type": ...}. Returns the
        /// server's reply on success and the detail text otherwise; exceptions are not caught.
        /// </summary>
        public async Task<(bool Success, UpdateCameraTypeResponse Response, string Error)> UpdateCameraTypeAsync(
            int cameraId,
            string cameraType)
        {
            AttachToken();
            var payload = new
            {
                camera_type = cameraType
            };

            var json = JsonSerializer.Serialize(payload);

            using var content = new StringContent(
                json,
                Encoding.UTF8,
                "application/json"
            );

            using var response = await _httpClient.PutAsync(
                $"{BaseUrl}/camera/{cameraId}/type",
                content
            );

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var data = JsonSerializer.Deserialize<UpdateCameraTypeResponse>(
                    result,
                    new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true
                    }
                );

                return (true, data, null);
            }

            return (false, null, ExtractError(result));
        }



        /// <summary>
        /// Sets a camera's type by its manufacturer, model and serial number instead of an id. HTTP
        /// and timeout exceptions become a failed tuple, and a 2xx reply that deserializes to null
        /// also counts as a failure. A JsonException from malformed JSON still reaches the caller.
        /// </summary>
        public async Task<(bool success, UpdateCameraTypeResponse? Response, string? Message)>
    UpdateCameraTypeByIdentityAsync(
        string cameraManufacturer,
        string cameraModel,
        string cameraSerialNumber,
        string cameraType)
        {
            AttachToken();
            var payload = new
            {
                camera_manufacturer = cameraManufacturer,
                camera_model = cameraModel,
                camera_serial_number = cameraSerialNumber,
                camera_type = cameraType
            };

            var json = JsonSerializer.Serialize(payload);

            using var content = new StringContent(
                json,
                Encoding.UTF8,
                "application/json"
            );

            try
            {
                using var response = await _httpClient.PutAsync(
                    $"{BaseUrl}/camera/type",
                    content
                );

                var body = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    var data = JsonSerializer.Deserialize<UpdateCameraTypeResponse>(
                        body,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = true,
                        }
                    );

                    if (data == null)
                    {
                        return (false, null, "The server returned an invalid response.");
                    }

                    return (true, data, null);
                }

                return (false, null, ExtractError(body));
            }
            catch (HttpRequestException ex)
            {
                return (false, null, ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                return (false, null, $"The request timed out or was cancelled: {ex.Message}");
            }
        }



        /// <summary>
        /// Asks whether the camera identified by manufacturer, model and serial is a slave. Each
        /// value is percent-encoded so characters like spaces or &amp; stay inside their own
        /// parameter; for example, model "A 1&amp;2" becomes A%201%262. A null argument makes
        /// EscapeDataString throw ArgumentNullException before the try block, so that exception
        /// reaches the caller.
        /// </summary>
        public async Task<(bool Success, CheckCameraIsSlaveResponse? Response, string? Error)>
            CheckCameraIsSlaveAsync(
                string cameraManufacturer,
                string cameraModel,
                string cameraSerialNumber)
        {
            AttachToken();
            var query = string.Join("&",
                $"camera_manufacturer={Uri.EscapeDataString(cameraManufacturer)}",
                $"camera_model={Uri.EscapeDataString(cameraModel)}",
                $"camera_serial_number={Uri.EscapeDataString(cameraSerialNumber)}"
            );

            try
            {
                using var response = await _httpClient.GetAsync(
                    $"{BaseUrl}/camera/is-slave?{query}"
                );

                var body = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    var data = JsonSerializer.Deserialize<CheckCameraIsSlaveResponse>(
                        body,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = true,
                        }
                    );

                    if (data == null)
                    {
                        return (false, null, "The server returned an invalid response.");
                    }

                    return (true, data, null);
                }

                return (false, null, ExtractError(body));
            }
            catch (HttpRequestException ex)
            {
                return (false, null, ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                return (false, null, $"The request timed out or was cancelled: {ex.Message}");
            }
        }




        /// <summary>
        /// Replaces the PIP layout for a restream with a PUT of {"pips": [...]}. The snake_case
        /// policy also renames each PipStreamSaveDto property that has no explicit name attribute.
        /// HTTP, timeout and JSON exceptions all come back as a failed tuple.
        /// </summary>
        public async Task<(bool Success, PipSaveResponse? Response, string? Error)>
    SavePipStreamsAsync(int restreamId,
        List<PipStreamSaveDto> pips)
        {
            AttachToken();
            var payload = new
            {
                pips
            };

            var options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
            };

            var json = JsonSerializer.Serialize(payload, options);

            using var content = new StringContent(
                json,
                Encoding.UTF8,
                "application/json"
            );

            try
            {
                using var response = await _httpClient.PutAsync(
                    $"{BaseUrl}/pips/{restreamId}",
                    content
                );

                var body = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode)
                {
                    return (false, null, ExtractError(body));
                }

                // The reply is read with the same policy plus case-insensitive matching.
                var result = JsonSerializer.Deserialize<PipSaveResponse>(
                    body,
                    new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true,
                        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower
                    }
                );

                if (result == null)
                {
                    return (false, null, "The server returned an invalid PIP response.");
                }

                return (true, result, null);
            }
            catch (HttpRequestException ex)
            {
                return (false, null, ex.Message);
            }
            catch (TaskCanceledException ex)
            {
                return (false, null, $"The request timed out or was cancelled: {ex.Message}");
            }
            catch (JsonException ex)
            {
                return (false, null, $"Invalid server response: {ex.Message}");
            }
        }

    }


    /// <summary>
    /// Camera row returned by the slave-no-livestream call, where explicit attributes map
    /// snake_case JSON keys to PascalCase properties. Text fields default to empty strings, except
    /// RtspUrl and RtmpPath, which stay null when the JSON omits them.
    /// </summary>
    public class SlaveCameraDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;

        [JsonPropertyName("manufacturer")]
        public string Manufacturer { get; set; } = string.Empty;

        [JsonPropertyName("model")]
        public string Model { get; set; } = string.Empty;

        [JsonPropertyName("serial_number")]
        public string SerialNumber { get; set; } = string.Empty;

        [JsonPropertyName("camera_type")]
        public string CameraType { get; set; } = string.Empty;

        [JsonPropertyName("source_type")]
        public string SourceType { get; set; } = string.Empty;

        [JsonPropertyName("rtsp_url")]
        public string RtspUrl { get; set; }

        [JsonPropertyName("rtmp_path")]
        public string RtmpPath { get; set; }

        [JsonPropertyName("pip_enabled")]
        public bool PipEnabled { get; set; }

        [JsonPropertyName("delay_seconds")]
        public double DelaySeconds { get; set; }

        [JsonPropertyName("audio_enabled")]
        public bool AudioEnabled { get; set; }

        [JsonPropertyName("pip_x")]
        public double PipX { get; set; }

        [JsonPropertyName("pip_y")]
        public double PipY { get; set; }

        [JsonPropertyName("pip_width")]
        public double PipWidth { get; set; }

        [JsonPropertyName("pip_height")]
        public double PipHeight { get; set; }
    }



    /// <summary>
    /// Status of one restream as returned by the status and latest routes. The property names equal
    /// the JSON keys, so no naming policy is needed. process_pid and uptime_seconds are nullable,
    /// so a missing or null value stays null rather than 0.
    /// </summary>
    public class RestreamStatusDto
    {
        public int restream_id { get; set; }
        public string status { get; set; }
        public string mode { get; set; }
        public int? process_pid { get; set; }
        public bool process_alive { get; set; }
        public int? uptime_seconds { get; set; }
        public string rtmp_url { get; set; }
        public string last_error { get; set; }

        /// <summary>
        /// Nested camera object, which is null when the JSON omits it.
        /// </summary>
        public CameraDto camera { get; set; }
    }

    public class CameraDto
    {
        public int id { get; set; }
        public string name { get; set; }
        public string manufacturer { get; set; }
        public string model { get; set; }
        public string serial_number { get; set; }

        public string source_type { get; set; }
        public string rtsp_url { get; set; }
        public string rtmp_path { get; set; }
    }

    /// <summary>
    /// Reply to StartAsync, which reads only restream_id from it.
    /// </summary>
    public class StartRestreamResponse
    {
        public string message { get; set; }
        public int camera_id { get; set; }
        public int restream_id { get; set; }
    }

    /// <summary>
    /// One overlay item, read by GetOverlaysAsync and sent by SendOverlayInfoAsync.
    /// </summary>
    public class OverlayDto
    {
        public int? id { get; set; }
        /// <summary>
        /// Position of this overlay's image among the uploaded "files" parts, or null when no file
        /// is uploaded for it.
        /// </summary>
        public int?  file_index { get; set; }
        public string? image_url { get; set; }
        public double x_percent { get; set; }
        public double y_percent { get; set; }
        public double width_percent { get; set; }
        public double height_percent { get; set; }
        public double opacity { get; set; }
        public bool enabled { get; set; }
        public int z_index { get; set; }
        /// <summary>
        /// For image overlays, SendOverlayInfoAsync treats this value as a local file path.
        /// </summary>
        public string name { get; set; }
        public string city_name { get; set; }
        public string weather_template { get; set; }

        public double? city_lat { get; set; }
        public double? city_lon { get; set; }
        public string type { get; set; }
    }
    /// <summary>
    /// Payload for SyncPlatformAsync. Its PascalCase names become snake_case through that method's
    /// naming policy, not through attributes here. Platform, StreamKey and BroadcastId default to
    /// empty strings, so they are sent as "" rather than null when unset.
    /// </summary>
    public class PlatformSyncDto
    {
        public int RestreamId { get; set; }

        public string Platform { get; set; } = "";

        public string AccountId { get; set; }

        public string AccountName { get; set; }

        public string DisplayName { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime? AccessTokenExpiry { get; set; }

        public string StreamId { get; set; }

        public string StreamKey { get; set; } = "";

        public string StreamName { get; set; }

        public string StreamStatus { get; set; }

        public string BroadcastId { get; set; } = "";

        public string Title { get; set; }

        public string LifeCycleStatus { get; set; }

        public string RecordingStatus { get; set; }

        public string PrivacyStatus { get; set; }

        public DateTime? StartedAt { get; set; }

        public DateTime? EndedAt { get; set; }
    }



    /// <summary>
    /// Reply from SyncPlatformAsync. The numeric ids stay 0 when the reply omits them, and the
    /// strings stay empty.
    /// </summary>
    public class PlatformSyncResponseDto
    {
        public int PlatformAccountId { get; set; }

        public int PlatformStreamId { get; set; }

        public int PlatformBroadcastId { get; set; }

        public string Status { get; set; } = "";
        public string BroadcastId { get; set; } = "";
        public string StreamId { get; set; } = "";
    }
}
