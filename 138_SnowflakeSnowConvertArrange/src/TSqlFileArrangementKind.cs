namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Outcome category of an arranged file.
/// </summary>
public enum TSqlFileArrangementKind
{
    /// <summary>
    /// SQL file containing recognized schema objects. See database placeholders to get
    /// more information.
    /// </summary>
    Elements,

    /// <summary>
    /// Unknown | unsupported | unparsed
    /// </summary>
    Unknown,

    /// <summary>
    /// Problematic files are either files with exceptions or parse error files.
    /// </summary>
    Problematic,
}
