namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Connection strategy for the source run.</summary>
public enum ConnectionMode
{
    /// <summary>
    /// The members have implicit values starting at 0, so Name is the default when the value is
    /// unset.
    /// </summary>
    Name,
    SessionToken,
    Credentials,
}
