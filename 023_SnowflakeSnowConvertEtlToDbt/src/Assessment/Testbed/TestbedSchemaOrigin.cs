namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Role of a <see cref="ITestbedSchemaStore"/> contribution.
/// </summary>
public enum TestbedSchemaOrigin
{
    /// <summary>
    /// A SymbolTable shape with no covering SOURCE_QUALIFIER.
    /// </summary>
    Referenced = 0,

    /// <summary>
    /// A SOURCE_QUALIFIER mapping shape declared inside a mapping but backed by a
    /// shared source.
    /// </summary>
    SourceQualifier = 1,

    /// <summary>
    /// A Lookup or Target mapping shape — the column subset a specific mapping reads or writes to
    /// its result table.
    /// </summary>
    LookupOrTarget = 2,

    /// <summary>
    /// Actual SOURCE declaration from <c>&lt;SOURCE&gt;</c>.
    /// </summary>
    Source = 3
}
