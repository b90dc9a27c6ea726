using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Snowflake.SnowConvert.Configuration;

/// <summary>
/// Redacts credentials, TLS material and other secrets from connection settings and free-text
/// messages so they can never leak into logs, telemetry or error reports.
/// </summary>
public static partial class SecretRedaction
{
    /// <summary>Replacement used for any value removed by redaction.</summary>
    public const string Redacted = "***REDACTED***";

    /// <summary>
    /// Property/key names treated as sensitive. Matching ignores case, `-`, `_` and `.`, so
    /// `client_secret`, `ClientSecret` and `CLIENTSECRET` all match.
    /// Listed in full rather than derived from wildcard patterns, which produce cryptic regexes.
    /// </summary>
    public enum SensitiveKeyKind
    {
        ClientSecret,
        ClientSecretFile,
        ClientSecretKey,
        ClientSecretEncoded,
        ClientSecretB64Encoded,
        ClientSecretBase64Encoded,
        ClientSecretDecoded,
        ClientSecretB64Decoded,
        ClientSecretBase64Decoded,
        OauthClientSecret,
        Password,
        Pwd,
        Passcode,
        Privatekey,
        PrivateKeyPwd,
        PrivateKeyPassphrase,
        Passphrase,
        ProxyPassword,
        OauthSecret,
        Secret,
        ClientKeySecretB64Decoded,
        ClientKeySecretB64Encoded,
        ClientKeySecretEncoded,
        ClientKeySecretDecoded,
        ClientSecretDecode,
        ClientSecretEncode,
        OauthSecretDecoded,
        OauthSecretEncoded,
        ClientKeySecretDecode,
        ClientKeySecretEncode,
        OauthSecretDecode,
        OauthSecretEncode,
        PrivateKeyPath,
        RokmetricsToken,
        ApiToken,
        LookerClientSecret,
        Sha,
        OauthToken,
        OauthRefreshToken,
        RefreshToken,
        Token,
        AccessToken,
        MasterToken,
        CargoSocketToken,
        ParquetToken,
        CsvKeyToken,
        PrivKeyFile,
        AccessKey,
        AccessKeyId,
        IdToken,
        FixedValue,
        AliasPassword,
        PrivateKeyFileContent,
        ClientKeySecret,
        ClientKeySecretKey,
        TokenAccessToken,
        TokenRefreshToken,
        KerberosToken,
        BearerToken,
        BackupStorageAccountAccessToken,
        ConfigurationFilePath,
        CredentialCallbackHandlerConfigFilepath,
        Pat,
        PersonalAccessToken,
        AuthorizationCode,
        Code
    }

    private static readonly System.Collections.Immutable.ImmutableHashSet<string> SensitiveKeyNames =
        System.Enum.GetValues<SensitiveKeyKind>()
            .Select(k => k.ToString().ToLowerInvariant())
            .ToImmutableHashSet();

    /// <summary>Returns true if the key/property name denotes a secret that must be redacted.</summary>
    public static bool IsSensitiveKey(string? keyName)
    {
        if (string.IsNullOrWhiteSpace(keyName)) return false;
        string normalized = keyName.ToLowerInvariant();
        if (SensitiveKeyNames.Contains(normalized)) return true;
        string squashed = normalized.Replace("_", "").Replace("-", "").Replace(".", "");
        return SensitiveKeyNames.Contains(squashed);
    }

    /// <summary>
    /// Returns a copy of the settings with every sensitive value replaced by <see cref="Redacted"/>.
    /// The input is never modified.
    /// </summary>
    public static SnowConvertConnectionSettings RedactSecrets(SnowConvertConnectionSettings? settings)
    {
        if (settings == null) return new SnowConvertConnectionSettings();
        return new SnowConvertConnectionSettings
        {
            ConnectionType = settings.ConnectionType,
            Timeout = settings.Timeout,
            Web = RedactMySqlSettings(settings.Web),
            Local = RedactMySqlSettings(settings.Local),
            RawValue = RedactSecrets(settings.RawValue),
        };
    }

    private static SnowConvertMySqlSettings? RedactMySqlSettings(SnowConvertMySqlSettings? settings)
    {
        if (settings == null) return null;
        return new SnowConvertMySqlSettings
        {
            Port = settings.Port,
            IsOnPrem = settings.IsOnPrem,
            Server = settings.Server,
            Database = settings.Database,
            User = settings.User,
            Version = settings.Version,
            Password = Redacted,
            LocalInstanceName = settings.LocalInstanceName,
            Region = settings.Region,
            Warehouse = settings.Warehouse,
            ConnectionType = settings.ConnectionType,
            BqProjectId = settings.BqProjectId,
            BqDatasetId = settings.BqDatasetId,
            BqKey = settings.BqKey,
            BqProxy = settings.BqProxy,
            BqRealDatasetId = settings.BqRealDatasetId,
            BqRealDatasets = settings.BqRealDatasets,
            KeyPairAuth = settings.KeyPairAuth,
            BqIoProvider = settings.BqIoProvider,
            BqIoEndpoint = settings.BqIoEndpoint,
            UseApiKey = settings.UseApiKey,
            BqClientId = settings.BqClientId,
            BqClientSecret = RedactSecrets(settings.BqClientSecret),
            BqRefreshToken = RedactSecrets(settings.BqRefreshToken),
            BqMode = settings.BqMode,
            BqTimeout = settings.BqTimeout,
            LookerBaseUrl = settings.LookerBaseUrl,
            LookerCredentialReference = RedactMap(settings.LookerCredentialReference),
            LookerSshSettings = RedactMap(settings.LookerSshSettings),
            UseSsl = settings.UseSsl,
            PrivateKey = RedactSecrets(settings.PrivateKey),
            PrivateKeyPath = RedactSecrets(settings.PrivateKeyPath),
            PrivateKeyPwd = RedactSecrets(settings.PrivateKeyPwd),
            SslMode = settings.SslMode,
            SslKey = RedactSecrets(settings.SslKey),
            SslCert = settings.SslCert,
            SslCa = settings.SslCa,
            AllowLocalInfile = settings.AllowLocalInfile,
            IdleConnectionTestPeriod = settings.IdleConnectionTestPeriod,
            ConvertTinyIntToBool = settings.ConvertTinyIntToBool,
            MinPoolSize = settings.MinPoolSize,
            MaxPoolSize = settings.MaxPoolSize,
        };
    }

    /// <summary>
    /// Redacts JSON-serialized settings (used when no parsed object is available).
    /// Only string values are redacted so the JSON structure is preserved.
    /// </summary>
    public static string? RedactSecrets(string? rawJson)
    {
        if (string.IsNullOrEmpty(rawJson)) return rawJson;
        try
        {
            var token = Newtonsoft.Json.Linq.JToken.Parse(rawJson);
            RedactJToken(token);
            return token.ToString();
        }
        catch (Exception)
        {
            // Not valid JSON - still scrub any embedded token/secret patterns.
            return RedactText(rawJson);
        }
    }

    private static void RedactJToken(Newtonsoft.Json.Linq.JToken token)
    {
        switch (token)
        {
            case Newtonsoft.Json.Linq.JObject obj:
                foreach (var property in obj.Properties())
                {
                    if (property.Value is Newtonsoft.Json.Linq.JValue value && value.Type == Newtonsoft.Json.Linq.JTokenType.String)
                    {
                        if (IsSensitiveKey(property.Name) ||
                            LooksLikeSecretByName(property.Name))
                        {
                            property.Value = Redacted;
                        }
                        else
                        {
                            property.Value = RedactText(value.ToString());
                        }
                    }
                    else
                    {
                        RedactJToken(property.Value);
                    }
                }
                break;
            case Newtonsoft.Json.Linq.JArray arr:
                foreach (var item in arr) RedactJToken(item);
                break;
        }
    }

    private static IDictionary<string, string?>? RedactMap(IDictionary<string, string?>? map)
    {
        if (map == null) return null;
        return map.ToDictionary(
            kvp => kvp.Key,
            kvp => IsSensitiveKey(kvp.Key) && !string.IsNullOrWhiteSpace(kvp.Value)
                ? Redacted
                : kvp.Value,
            StringComparer.OrdinalIgnoreCase);
    }

    private static bool LooksLikeSecretByName(string name)
    {
        string lowered = name.ToLowerInvariant();
        return lowered.Contains("token") ||
               lowered.Contains("secret") ||
               lowered.Contains("passphrase") ||
               lowered.Contains("password") ||
               lowered.Contains("keyfile") ||
               lowered.Contains("certificate") ||
               lowered.Contains("crypt") ||
               lowered.Contains("credential");
    }

    /// <summary>
    /// Scrubs secrets that may be embedded inside free text (errors, stack traces, DSNs)
    /// using well-known regex patterns.
    ///
    /// Coverage is intentionally broad: we prefer over-redacting an unrelated token-like
    /// value to leaking a real secret into telemetry or reports. The generic
    /// <c>(token|password|...)=value</c> pattern catches assignment-style leaks (env vars,
    /// DSNs, query strings) for names that this list doesn't enumerate explicitly.
    /// </summary>
    public static string? RedactText(string? text)
    {
        if (text == null) return null;
        string result = text;

        // key=value / key: value / "key": "value" where key is a known sensitive name.
        result = RedactKeyValueRegex().Replace(result, m =>
            IsSensitiveKey(m.Groups["key"].Value)
                ? $"{m.Groups["key"].Value}={Redacted}"
                : m.Value);

        // "Authorization: Bearer <token>" style values.
        result = RedactBearerRegex().Replace(result, $"Bearer {Redacted}");

        // Generic assignment-style secrets, regardless of the enumerated key list:
        // matches `(access|refresh|id|bearer)? token|secret|password|pwd|... = value` and
        // redacts just the value, keeping the key name visible for debugging.
        result = RedactGenericAssignmentRegex().Replace(result, m => $"{m.Groups["assignment"].Value}{Redacted}");

        // Private key material embedded anywhere.
        result = RedactPrivateKeyRegex().Replace(result, Redacted);

        return result;
    }

    [GeneratedRegex(@"(?<key>client[_-]?secret|private[_-]?key(?!_path)|key|password|token)\s*[=:]\s*""?[^\s&;""']+", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex RedactKeyValueRegex();

    [GeneratedRegex(@"(?<prefix>\bBearer\s+)[A-Za-z0-9._~+/=-]+", RegexOptions.IgnoreCase)]
    private static partial Regex RedactBearerRegex();

    // Assignment with optional quotes around the key or value (covers JSON & INI styles):
    //   token = value       "token"   : "value"       Token: value       code=value
    // Groups:
    //   assignment     - secret-bearing key name plus any whitespace/quoting and the `:` or `=` separator (echoed verbatim)
    //   value          - the value to redact (quoted or bare)
    // We redact only the value so the key stays visible in error/log output.
    //
    // Note: a bare `code` key is matched only as `code=` at the start or after whitespace,
    // `;`, `,`, `?` or `&`, or as the JSON key `"code":`, so we don't false-positive on
    // things like `--code-points 5` in errors.
    [GeneratedRegex(
        // Split into tokens for readability:
        //   A — secret-bearing keys (matches values we want redacted).
        //   B — plain `key = value` / `key: value` separator (keys themselves, no value leak).
        //   C — bare `code=` (only at string start or after whitespace, `;`, `,`, `?` or `&` to avoid `--code-points`).
        //   D — JSON-only `"code": value` (no bare colon -- would false-positive on plain Auth Code labels).
        """
        (?<assignment>
            (?:
                (?<![A-Za-z0-9])
                (?:
                    (?:oauth[_-]?)?client[_-]?secret
                  | secret
                  | (?:proxy[_-]?)?password
                  | passcode
                  | (?:private[_-]?key[_-]?)?passphrase
                  | private[_-]?key[_-]?pwd
                  | (?:access|refresh|id|bearer)[_-]?token
                  | (?:session|master)[_-]?token
                  | token
                  | pwd
                  | private[_-]?key
                  | authorization[_-]?code
                  | auth[_-]?code
                )
                "?\s*[:=]\s*
              | (?<=^|[\s;,?&])code=
              | (?<=")code"\s*:\s*
            )
        )
        (?<value>"[^"]*"|'[^']*'|[^\s;,&"')\]]+)
        """,
        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace)]
    private static partial Regex RedactGenericAssignmentRegex();

    [GeneratedRegex(@"-----BEGIN [A-Z ]*PRIVATE KEY-----.*?-----END [A-Z ]*PRIVATE KEY-----", RegexOptions.Singleline)]
    private static partial Regex RedactPrivateKeyRegex();
}
