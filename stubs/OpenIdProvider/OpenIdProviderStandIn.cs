// Stand-in OpenID Connect provider for runs and tests: not part of the program.
// Authorization code flow with PKCE (S256) on 127.0.0.1: the discovery document, an authorize endpoint
// that signs in its one user at once (no form) and sends the code back in the query, a token endpoint
// that answers an RS256-signed id_token, and the JWKS with the key that signs it.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;

namespace OpenIdProvider;

public static class OpenIdProviderStandIn
{
    private sealed record Grant(string RedirectUri, string? Nonce, string? CodeChallenge);

    /// <summary>
    /// Starts the provider on http://127.0.0.1:port (0 takes a free port; Urls tells which) for the
    /// one user (subject and display name) and the one client.
    /// </summary>
    public static WebApplication Start(int port, string subject, string name, string clientId, string clientSecret)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        // One key across starts, in the temp folder: a server keeps the signing keys it fetched for minutes.
        var keyFile = Path.Combine(Path.GetTempPath(), "openid-provider-stand-in.pem");
        var key = RSA.Create(2048);
        if (File.Exists(keyFile))
        {
            key.ImportFromPem(File.ReadAllText(keyFile));
        }
        else
        {
            File.WriteAllText(keyFile, key.ExportRSAPrivateKeyPem());
        }

        var keyId = Base64Url(SHA256.HashData(key.ExportRSAPublicKey()))[..16];
        var grants = new ConcurrentDictionary<string, Grant>();
        string Issuer() => app.Urls.First();

        app.MapGet("/.well-known/openid-configuration", () => Results.Json(new Dictionary<string, object>
        {
            ["issuer"] = Issuer(),
            ["authorization_endpoint"] = Issuer() + "/authorize",
            ["token_endpoint"] = Issuer() + "/token",
            ["jwks_uri"] = Issuer() + "/jwks",
            ["response_types_supported"] = new[] { "code" },
            ["response_modes_supported"] = new[] { "query" },
            ["subject_types_supported"] = new[] { "public" },
            ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
            ["code_challenge_methods_supported"] = new[] { "S256" },
            ["token_endpoint_auth_methods_supported"] = new[] { "client_secret_post" },
        }));

        app.MapGet("/jwks", () =>
        {
            var parameters = key.ExportParameters(false);
            return Results.Json(new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = keyId, n = Base64Url(parameters.Modulus!), e = Base64Url(parameters.Exponent!) } } });
        });

        app.MapGet("/authorize", (HttpRequest request) =>
        {
            var query = request.Query;
            string? redirectUri = query["redirect_uri"];
            if (query["client_id"] != clientId || query["response_type"] != "code" || string.IsNullOrEmpty(redirectUri)
                || (query.ContainsKey("code_challenge") && query["code_challenge_method"] != "S256"))
            {
                return Results.BadRequest("unknown client, no redirect_uri, or a response_type or code_challenge_method other than code and S256");
            }

            var code = Base64Url(RandomNumberGenerator.GetBytes(32));
            grants[code] = new Grant(redirectUri, query["nonce"], query["code_challenge"]);
            var answer = new Dictionary<string, string?> { ["code"] = code };
            if (query.ContainsKey("state"))
            {
                answer["state"] = query["state"];
            }

            return Results.Redirect(QueryHelpers.AddQueryString(redirectUri, answer));
        });

        app.MapPost("/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if (form["client_id"] != clientId || form["client_secret"] != clientSecret)
            {
                return Results.Json(new { error = "invalid_client" }, statusCode: 401);
            }

            if (form["grant_type"] != "authorization_code" || !grants.TryRemove(form["code"].ToString(), out var grant)
                || grant.RedirectUri != form["redirect_uri"]
                || (grant.CodeChallenge is not null && grant.CodeChallenge != Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString())))))
            {
                return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
            }

            var accessToken = Base64Url(RandomNumberGenerator.GetBytes(32));
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new Dictionary<string, object>
            {
                ["iss"] = Issuer(), ["sub"] = subject, ["aud"] = clientId, ["iat"] = now, ["exp"] = now + 300, ["name"] = name,
            };
            if (grant.Nonce is not null)
            {
                claims["nonce"] = grant.Nonce;
            }

            var signed = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", typ = "JWT", kid = keyId })) + "." + Base64Url(JsonSerializer.SerializeToUtf8Bytes(claims));
            var signature = key.SignData(Encoding.ASCII.GetBytes(signed), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return Results.Json(new { access_token = accessToken, token_type = "Bearer", expires_in = 300, id_token = signed + "." + Base64Url(signature) });
        });

        app.Start();
        return app;
    }

    private static string Base64Url(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
