/*
 * Describes Snowflake credentials that authenticate with a private key file and an optional
 * passphrase. These values extend the shared Snowflake connection string, TOML and data validation
 * settings.
 */
using System.Data.Common;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeKeyPairCredentials : BaseSnowflakeCredentials
{
    public const string ConnectorPrivateKeyPassphraseKey = "private_key_pwd";

    public required string PrivateKeyPath { get; set; }

    [Secret]
    public required string PrivateKeyPassphrase { get; set; }

    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.KeyPair;

    protected override string AuthenticatorForConnectionString
        => EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.KeyPair);

    protected override bool EnableTemporaryCredentialCache => false;

    public override int? ConnectionTimeout
    {
        // Falls back to 15 when no timeout was set.
        get => _timeout ?? 15;
        set => _timeout = value;
    }

    public override Task<string> ToConnectionString()
    {
        // The path and passphrase are trimmed here but written untrimmed by ToToml. The key file
        // path is appended as is.
        var keyFile = PrivateKeyPath.Trim();
        var passphrase = PrivateKeyPassphrase.Trim();
        var sb = BuildBaseConnectionString()
            .Append($"private_key_file={keyFile};");

        // A passphrase that is empty after trimming is left out entirely. Otherwise
        // AppendKeyValuePair quotes the value when needed, so characters such as ; or = cannot
        // split the string, and the trailing ; is added after it.
        if (passphrase.Length > 0)
        {
            DbConnectionStringBuilder.AppendKeyValuePair(sb, ConnectorPrivateKeyPassphraseKey, passphrase);
            sb.Append(';');
        }

        return Task.FromResult(sb.ToString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["authenticator"] = EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.KeyPair);
        table["private_key_file"] = PrivateKeyPath;
        table["private_key_passphrase"] = PrivateKeyPassphrase;
        return table;
    }

    protected override SnowflakeAuth BuildDataValidationAuth() => new()
    {
        Method = MapDataValidationAuthMethod(AuthMethod),
        PrivateKeyFile = PrivateKeyPath,
        PrivateKeyPassphrase = PrivateKeyPassphrase
    };
}
