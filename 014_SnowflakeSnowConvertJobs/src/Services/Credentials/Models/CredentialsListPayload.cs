/*
 * Wraps a list, empty by default, of credentials each paired with a string key.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class CredentialsListPayload
{
    public List<CredentialsEntry> Entries { get; set; } = [];
}

public class CredentialsEntry
{
    public required string Key { get; set; }
    public required DbCredentials Value { get; set; }
}
