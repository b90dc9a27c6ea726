/*
 * Represents browser-based single sign-on with no stored secret: an optional SSO URL is added to
 * the connection string and TOML, the timeout defaults to 60 seconds, and the driver is asked to
 * cache temporary credentials. Without an override of BuildDataValidationAuth, data validation
 * receives only the "externalbrowser" method.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeSsoCredentials : BaseSnowflakeCredentials
{
    public string? SsoUrl { get; set; }

    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.SingleSignOn;

    /// <summary>
    /// Setting null restores the 60-second default.
    /// </summary>
    public override int? ConnectionTimeout
    {
        get => _timeout ?? DefaultLongConnectionTimeout;
        set => _timeout = value;
    }

    protected override string AuthenticatorForConnectionString =>
        SnowflakeAuthMethod.SingleSignOn.GetEnumMemberValue();

    // Lets the driver cache the SSO token so repeated logins don't reopen the browser.
    protected override bool EnableTemporaryCredentialCache => true;

    public override Task<string> ToConnectionString()
    {
        var builder = BuildBaseConnectionString();

        // A whitespace-only SsoUrl is skipped; otherwise it is trimmed here, while ToToml keeps it
        // untrimmed.
        if (!string.IsNullOrWhiteSpace(SsoUrl))
        {
            builder.Append($"sso_url={SsoUrl.Trim()};");
        }

        return Task.FromResult(builder.ToString());
    }

    public override TomlTable ToToml()
    {
        var model = BuildBaseToml();
        model["authenticator"] = SnowflakeAuthMethod.SingleSignOn.GetEnumMemberValue();

        if (!string.IsNullOrWhiteSpace(SsoUrl))
        {
            model["sso_url"] = SsoUrl;
        }

        return model;
    }
}
