namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Shared selection-key for the two BINARY_CHECKSUM specialisations.
/// </summary>
public abstract class TSqlBinaryChecksumFunctionReplacerBase
    : TSqlChecksumFunctionReplacerBase
{
    /// <summary>
    /// Both BINARY_CHECKSUM specialisations select on this key; the argument plan decides which one
    /// applies.
    /// </summary>
    protected override object SelectionKey => "BINARY_CHECKSUM";
}
