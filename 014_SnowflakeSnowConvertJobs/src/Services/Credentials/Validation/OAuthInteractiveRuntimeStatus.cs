namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Validation;

/// <summary>
/// Whether this process can open a browser for an interactive OAuth sign-in.
/// </summary>
public enum OAuthInteractiveRuntimeStatus
{
    Interactive,
    HeadlessLinux,
    Container,
}
