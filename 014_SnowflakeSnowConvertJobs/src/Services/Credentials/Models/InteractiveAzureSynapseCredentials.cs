using Snowflake.SnowConvert.Databases.Abstractions;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for Azure Synapse Interactive authentication (manual sign-in via Microsoft Entra ID)
/// </summary>
public class InteractiveAzureSynapseCredentials : BaseAzureSynapseCredentials
{
    public override AzureSynapseAuthMethod AuthMethod => AzureSynapseAuthMethod.Interactive;

    /// <summary>
    /// Converts the credentials to an Azure SQL connection string
    /// </summary>
    public override Task<string> ToConnectionString()
    {
        var builder = BuildBaseConnectionString();
        // The User ID is optional for interactive sign-in and is omitted when blank, so the
        // sign-in prompt can select the account instead.
        if (!string.IsNullOrWhiteSpace(Username))
        {
            builder["User ID"] = Username;
        }

        // No password is ever set, and sign-in happens interactively.
        builder["Authentication"] = "ActiveDirectoryInteractive";

        return Task.FromResult(builder.ConnectionString);
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        // The table holds only the shared fields plus auth_method, since this method stores no
        // secret.
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AzureSynapseAuthMethod.Interactive);
        return table;
    }
}
