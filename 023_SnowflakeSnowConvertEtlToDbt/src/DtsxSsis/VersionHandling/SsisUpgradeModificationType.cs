namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

/// <summary>
/// Describes the type of modification made during DTSX package upgrade.
/// </summary>
public enum SsisUpgradeModificationType
{
    /// <summary>
    /// Package format version was updated.
    /// </summary>
    PackageFormatVersion,

    /// <summary>
    /// Executable type was updated for version compatibility.
    /// </summary>
    ExecutableTypeUpdate,

    /// <summary>
    /// Encoding was fixed for proper XML parsing.
    /// </summary>
    EncodingFix,

    /// <summary>
    /// Old format (February 2004) was converted to modern XML.
    /// </summary>
    OldFormatConversion,

    /// <summary>
    /// ClassID values were updated for compatibility.
    /// </summary>
    ComponentClassIdUpdate,

    /// <summary>
    /// Empty elements were removed for better compatibility.
    /// </summary>
    EmptyElementRemoval,

    /// <summary>
    /// Other miscellaneous modification.
    /// </summary>
    Other,
}
