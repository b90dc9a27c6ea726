namespace Miberia.Snow.RSToSnow.ConfigurationParameters;

/// <summary>
/// The time zone names Snowflake accepts for its TIMEZONE parameter: the IANA time zone database names
/// (written from its caller, RSConfigurationParameter.VerifiedTimeZone).
/// </summary>
public static class SnowflakeTimeZoneNames
{
    /// <summary>True when <paramref name="name"/>, quotes removed, is an IANA time zone name.</summary>
    public static bool IsVerified(string? name)
    {
        var zone = name?.Trim('\'', '"');
        return !string.IsNullOrEmpty(zone) && TimeZoneInfo.TryConvertIanaIdToWindowsId(zone, out _);
    }
}
