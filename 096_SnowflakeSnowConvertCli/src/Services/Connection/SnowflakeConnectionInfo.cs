namespace Snowflake.SnowConvert.Cli.Services.Connection;

/// <summary>
/// What <c>project.scai.yaml</c> records about a <c>source == snowflake</c>
/// endpoint: which SnowConvert credentials file it names plus the read-only
/// <c>account</c>/<c>user</c> hint. The hint is optional — a workspace can
/// point at a credentials file without recording one. Secrets are resolved
/// from the credentials file, never from this record.
/// </summary>
public record SnowflakeConnectionInfo(string? CredentialsId, string? AccountId, string? Username);
