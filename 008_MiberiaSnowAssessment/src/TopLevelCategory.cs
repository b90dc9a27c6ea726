namespace Miberia.Snow.Assessment;

/// <summary>
/// Categories of top level objects.
/// </summary>
public enum TopLevelCategory
{
    /// <summary>
    /// Three buckets; every top level object must map to exactly one of them.
    /// </summary>
    DCL,
    Unit,
    Embedded,
}
