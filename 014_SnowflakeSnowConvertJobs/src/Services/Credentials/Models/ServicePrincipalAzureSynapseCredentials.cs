/*
 * Service-principal Synapse credentials put the client id and client secret into the connection
 * string with ActiveDirectoryServicePrincipal authentication. They also write both values to TOML
 * beside the shared fields.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for Azure Synapse Service Principal authentication
/// </summary>
public class ServicePrincipalAzureSynapseCredentials : BaseAzureSynapseCredentials
{
    public override AzureSynapseAuthMethod AuthMethod => AzureSynapseAuthMethod.ServicePrincipal;

    public required string ClientId { get; set; }

    [Secret]
    public required string ClientSecret { get; set; }

    /// <summary>
    /// Converts the credentials to an Azure SQL connection string
    /// </summary>
    public override Task<string> ToConnectionString()
    {
        // These keys are added on top of the shared base, and User ID comes from ClientId, not
        // Username.
        var builder = BuildBaseConnectionString();
        builder["User ID"] = ClientId;
        builder["Password"] = ClientSecret;
        builder["Authentication"] = "ActiveDirectoryServicePrincipal";

        return Task.FromResult(builder.ConnectionString);
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AzureSynapseAuthMethod.ServicePrincipal);
        table["client_id"] = ClientId;
        table["client_secret"] = ClientSecret;
        return table;
    }
}
