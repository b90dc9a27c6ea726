namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// How a DataStage connector stage reads its data.
/// </summary>
public enum DsxConnectorReadKind
{
    /// <summary>Reads a table by name.</summary>
    TablePath,

    /// <summary>
    /// Reads the result of a SELECT query.
    /// </summary>
    QueryPath,

    /// <summary>
    /// The read cannot be reproduced.
    /// </summary>
    Unreproducible,
}
