namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// The Lookup transformation's multiple-match policy.
/// </summary>
public enum InfPcLookupPolicyMultipleMatchType
{
    /// <summary>
    /// Policy values as read from the Lookup's multiple-match setting.
    /// </summary>
    Any,
    First,
    Last,
    ReportError,
    All,
}
