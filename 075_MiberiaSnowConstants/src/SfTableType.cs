namespace Miberia.Snow.Constants;

/// <summary>
/// Target table kinds.
/// </summary>
public enum SfTableType
{
    Regular,
    SnowflakeIceberg
}
