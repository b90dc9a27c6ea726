namespace Miberia.Snow.Constants;

/// <summary>
/// Target languages; None is zero, so it is the enum's default value.
/// </summary>
public enum TargetLanguages
{
    None,
    SnowScript,
    JavaScript,
    Python,
    SQL
}
