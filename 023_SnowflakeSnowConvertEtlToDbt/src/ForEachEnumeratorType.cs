namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Classifies the SSIS ForEach Loop container enumerator kinds. The SSIS parser threads
/// the SSIS <c>CreationName</c> for the enumerator through as a string, so the converter has to
/// re-classify it into the kind it actually understands. Unrecognized <c>CreationName</c> values
/// map to <see cref="Unknown"/> so the container can be degraded.
/// </summary>
public enum ForEachEnumeratorType
{
    /// <summary>
    /// Stays first so default(ForEachEnumeratorType) is Unknown, and an unclassified enumerator
    /// degrades instead of being treated as a real kind.
    /// </summary>
    Unknown,
    FileEnumerator,
    AdoEnumerator,
    AdoNetSchemaRowset,
    FromVariableEnumerator,
    ItemEnumerator,
    NodelistEnumerator,
    SmoEnumerator,
    HdfsFileEnumerator
}
