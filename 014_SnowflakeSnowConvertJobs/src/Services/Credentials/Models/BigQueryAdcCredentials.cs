/*
 * Turns BigQuery ADC credentials into a connection string with the adc method and no credentials
 * file. Also writes them to TOML with the base fields, auth method and user.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Databases.Abstractions;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// BigQuery credentials using Application Default Credentials (ADC).
/// </summary>
[ExcludeFromCodeCoverage]
public class BigQueryAdcCredentials : BaseBigQueryCredentials
{
    public override BigQueryAuthMethod AuthMethod => BigQueryAuthMethod.Adc;

    public override Task<string> ToConnectionString()
    {
        var connectionInfo = ToConnectionInfo("adc");
        return Task.FromResult(connectionInfo.ToConnectionString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AuthMethod);
        table["user"] = Username;
        return table;
    }
}
