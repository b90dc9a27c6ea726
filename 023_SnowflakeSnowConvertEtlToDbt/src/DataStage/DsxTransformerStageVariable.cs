using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Kind of Transformer stage variable.
/// </summary>
public enum DsxTransformerStageVariableKind
{
    /// <summary>
    /// Chunk-level variable evaluated once per fetched chunk.
    /// </summary>
    Preload,

    /// <summary>
    /// Row-level variable evaluated once per row.
    /// </summary>
    Inline,

    // The cross-row kinds the Transformer configurator classifies (as the other version's copy,
    // src/DataStage/DsxTransformerStageVariableKind.cs, lists them) and the Transformer translator reads.
    CurrentRow,
    Lagger,
    Accumulator,
    Unclassifiable,
}

/// <summary>
/// A single Transformer stage variable extracted from the DSX. The expression is the raw,
/// uncompiled DataStage expression text.
/// </summary>
/// <param name="Name">The variable name as it appears in the DSX (case-sensitive).</param>
/// <param name="Expression">The raw expression text from the DSX.</param>
/// <param name="InitialValue">Raw initial value expression for the variable.</param>
/// <param name="SqlType">
/// SQL type discovered for the variable. Empty when no evidence is available.
/// </param>
/// <param name="Kind"><see cref="DsxTransformerStageVariableKind"/>.</param>
/// <param name="DeclaredColumn">
/// Optional synthetic input column declared for this variable.
/// </param>
public sealed record DsxTransformerStageVariable(
    string Name,
    string Expression,
    string InitialValue,
    string SqlType,
    DsxTransformerStageVariableKind Kind,
    Column? DeclaredColumn = null
);

/// <summary>
/// A Transformer stage ListVariables[...] entry.
/// </summary>
public sealed record DsxTransformerLoopVariable(
    string Name,
    string Expression,
    string SqlType
);
