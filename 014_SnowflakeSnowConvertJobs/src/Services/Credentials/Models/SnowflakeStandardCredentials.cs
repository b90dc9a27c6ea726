/*
 * Handles password login with an optional MFA passcode. The password is quoted for the connection
 * string. A passcode adds the MFA keys and, through EnableTemporaryCredentialCache, the
 * credential-cache flag in BuildBaseConnectionString. Password and passcode are both carried into
 * TOML and the data-validation auth, and the timeout defaults to 60 seconds.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeStandardCredentials : BaseSnowflakeCredentials
{
    [Secret]
    public required string Password { get; set; }

    [Secret]
    [JsonProperty("passcode")]
    public string? Passcode { get; set; }

    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.Standard;

    /// <summary>
    /// Setting null restores the 60-second default.
    /// </summary>
    public override int? ConnectionTimeout
    {
        get => _timeout ?? DefaultLongConnectionTimeout;
        set => _timeout = value;
    }

    protected override string AuthenticatorForConnectionString =>
        SnowflakeAuthMethod.Standard.GetEnumMemberValue();

    /// <summary>
    /// Caching is requested only when a passcode is set, the same case in which
    /// client_request_mfa_token=true is appended.
    /// </summary>
    protected override bool EnableTemporaryCredentialCache =>
        !string.IsNullOrEmpty(Passcode);

    public override Task<string> ToConnectionString()
    {
        var password = Password.Trim();

        // The password is wrapped in double quotes with any inner quote doubled, so ab"c becomes
        // password="ab""c";.
        var builder = BuildBaseConnectionString()
            .Append($"password=\"{password.Replace("\"", "\"\"")}\";");

        // The passcode is trimmed here, while ToToml stores it as given.
        if (!string.IsNullOrEmpty(Passcode))
        {
            var passcode = Passcode.Trim();
            builder.Append($"passcode={passcode};");
            builder.Append("client_request_mfa_token=true;");
        }

        return Task.FromResult(builder.ToString());
    }

    public override TomlTable ToToml()
    {
        var model = BuildBaseToml();
        model["authenticator"] = SnowflakeAuthMethod.Standard.GetEnumMemberValue();
        model["password"] = Password;

        if (!string.IsNullOrEmpty(Passcode))
        {
            model["passcode"] = Passcode;
        }

        return model;
    }

    /// <summary>
    /// Both secrets go to data validation under "username_password_mfa"; Passcode may be null.
    /// </summary>
    protected override SnowflakeAuth BuildDataValidationAuth()
    {
        return new SnowflakeAuth
        {
            Method = MapDataValidationAuthMethod(AuthMethod),
            Password = Password,
            Passcode = Passcode,
        };
    }
}
