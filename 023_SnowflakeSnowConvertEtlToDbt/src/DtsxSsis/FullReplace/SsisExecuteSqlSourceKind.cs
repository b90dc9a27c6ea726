namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Classifies how the <c>ExecuteSQL</c> statement for a task is resolved at runtime.
/// </summary>
public enum SsisExecuteSqlSourceKind
{
    /// <summary>SQL delivered through a component property expression.</summary>
    PropertyExpression,

    /// <summary>SQL variable name or package variable reference.</summary>
    Variable,

    /// <summary>Literal inline SQL string embedded in the EXE_SQL node.</summary>
    DirectInput,

    /// <summary>SQL read from an external file connection.</summary>
    FileConnection,

    /// <summary>Neither SqlStatement nor its inputs were found in the IR.</summary>
    Missing,
}
