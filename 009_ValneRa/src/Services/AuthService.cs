/*
 * Wraps the account endpoints of a remote API: registration and login each serialize the username
 * and password as a JSON body, POST it under the shared base URL, and read the reply as a string.
 * A success status decides the outcome. On failure the body goes through ExtractError, which pulls
 * out the "detail" message. On login success the reply is mapped onto LoginResponse to obtain the
 * access token. GetUserIdFromToken reads a token such as that one and returns its numeric "sub"
 * claim.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace ValneRa.Services
{
    public class AuthService
    {
        /// <summary>
        /// One client is created per AuthService instance and reused for both register and login
        /// calls.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Every endpoint path, such as "/register" and "/login", is appended directly to this
        /// value.
        /// </summary>
        private const string BaseUrl = "http://203.0.113.10:8000/api";

        public AuthService()
        {
            _httpClient = new HttpClient();
        }

        public async Task<(bool success, string? error)> RegisterAsync(string username, string password)
        {
            var json = JsonSerializer.Serialize(new { username, password });
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync($"{BaseUrl}/register", content);
            var body = await response.Content.ReadAsStringAsync();
            
            if (response.IsSuccessStatusCode)
            {
                return (true, null);
            }
            
            return (false, ExtractError(body));
        }

        public async Task<(bool success, string? token, string? error)> LoginAsync(string username, string password)
        {
            var json = JsonSerializer.Serialize(new { username, password });
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync($"{BaseUrl}/login", content);
            var body = await response.Content.ReadAsStringAsync();
            
            if (response.IsSuccessStatusCode)
            {
                // Deserialization matches the JSON keys to the snake_case property names of
                // LoginResponse exactly, so "access_token" lands in access_token.
                var result = JsonSerializer.Deserialize<LoginResponse>(body);
                return (true, result!.access_token, null);
            }
            
            return (false, null, ExtractError(body));
        }

        /// <summary>
        /// Any parse failure lands in the empty catch, and so does a "detail" value that is not a
        /// string, because GetString then throws. A missing "detail" also falls through. All three
        /// cases return "Unknown error".
        /// </summary>
        private string? ExtractError(string json)
        {
            try
            {
                var doc = JsonDocument.Parse(json);
                if (doc.RootElement.TryGetProperty("detail", out var detail))
                {
                    return detail.GetString();
                }
            }
            catch
            {
            }

            return "Unknown error";
        }

        /// <summary>
        /// Reads the token's payload without any signing key and takes the first "sub" claim. A sub
        /// of "42" yields 42, while "abc" or a missing claim yields null. ReadJwtToken throws on a
        /// string that is not in JWT form.
        /// </summary>
        public int? GetUserIdFromToken(string token)
        {
            var handler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            var claim = jwtToken.Claims.FirstOrDefault(c => c.Type == "sub");
            
            if (claim != null && int.TryParse(claim.Value, out int id))
            {
                return id;
            }
            return null;
        }

        private class LoginResponse
        {
            public string? access_token { get; set; }
            public string? token_type { get; set; }
            public string? expires_at { get; set; }
        }
    }
}
