/*
 * The service-account variant passes its key file path into the connection info under the
 * service-account method. Its TOML adds credentials_file beside the base fields, auth method and
 * user.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Databases.Abstractions;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// BigQuery credentials using service account JSON key file authentication.
/// </summary>
[ExcludeFromCodeCoverage]
public class BigQueryServiceAccountCredentials : BaseBigQueryCredentials
{
    public override BigQueryAuthMethod AuthMethod => BigQueryAuthMethod.ServiceAccount;

    [Secret]
    public required string CredentialsFile { get; set; }

    public override Task<string> ToConnectionString()
    {
        var connectionInfo = ToConnectionInfo("service-account", CredentialsFile);
        return Task.FromResult(connectionInfo.ToConnectionString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AuthMethod);
        table["user"] = Username;
        // Without this entry, the service-account factory in FromToml would restore the path as an
        // empty string.
        table["credentials_file"] = CredentialsFile;
        return table;
    }
}
