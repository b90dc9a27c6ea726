using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// The key the Dev channel push state is kept under: one per Snowflake account and metadata
/// database, since images are pushed to the image repository of that database.
/// </summary>
public static class DevChannelAccountKey
{
    public static string Build(BaseSnowflakeCredentials? credentials, string metadataDatabase)
    {
        var account = string.IsNullOrWhiteSpace(credentials?.Account) ? "default" : credentials!.Account.Trim();
        return $"{account}/{metadataDatabase.Trim()}".ToLowerInvariant();
    }
}
