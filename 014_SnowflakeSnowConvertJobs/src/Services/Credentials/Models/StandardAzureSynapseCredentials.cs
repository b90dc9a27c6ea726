/*
 * Standard Synapse credentials add the SQL user name and password to the shared connection string
 * and TOML. They can also become a data-validation source record with a parsed port.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for Azure Synapse Standard SQL user authentication
/// </summary>
public class StandardAzureSynapseCredentials : BaseAzureSynapseCredentials, IDataValidationSourceConnection
{
    public override AzureSynapseAuthMethod AuthMethod => AzureSynapseAuthMethod.Standard;

    [Secret]
    public required string Password { get; set; }

    /// <summary>
    /// Converts the credentials to an Azure SQL connection string
    /// </summary>
    public override Task<string> ToConnectionString()
    {
        var builder = BuildBaseConnectionString();
        builder["User ID"] = Username;
        builder["Password"] = Password;

        return Task.FromResult(builder.ConnectionString);
    }
    
    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AzureSynapseAuthMethod.Standard);
        table["password"] = Password;
        return table;
    }

    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        // A null or empty Port uses 1433. A value of 1500 parses to 1500, while text such as abc
        // returns a CNX0029 failure instead of a source.
        var portNumber = 1433; // Synapse default
        if (!string.IsNullOrEmpty(Port) && !int.TryParse(Port, out portNumber))
        {
            return Task.FromResult(Result<SourceConnection>.Failure("CNX0029", $"Azure Synapse port '{Port}' is not a valid integer."));
        }

        // Unset TrustServerCertificate and Encrypt get the same defaults as the connection string:
        // false and true.
        return Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "azuresynapse",
            Host = ServerUrl,
            Port = portNumber,
            Database = Database,
            Username = Username,
            Password = Password,
            TrustServerCertificate = TrustServerCertificate ?? false,
            Encrypt = Encrypt ?? true
        }));
    }
}
