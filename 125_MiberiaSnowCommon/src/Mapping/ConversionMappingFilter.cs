using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using global::SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Filter rules for the SQL→Snowflake translation-mapping feature, exposed as
/// extension methods on <see cref="IAst"/>.
/// </summary>
public static class ConversionMappingFilter
{
    /// <summary>
    /// <b>SQL→Snowflake converter actions.</b> Filters which SQL nodes get a
    /// <see cref="RawPair"/> recorded.
    /// <para>
    /// <c>SqlExpr</c> is excluded because in AST terms it's an expression,
    /// not an executable statement — modifications to it are captured by the
    /// parent statement's <see cref="RawPair"/>, so recording one here would
    /// only add noise.
    /// </para>
    /// </summary>
    public static bool IsRecordableStatement(this IAst node)
        => node is ISqlStatement and not SqlExpr;

    /// <summary>
    /// <b>Post-Snowflake transformation delegate.</b> Identifies AST nodes that are
    /// structural wrappers rather than statements of their own.
    /// </summary>
    public static bool IsWrapperStatement(this IAst node)
        => node is SqlCompoundStat or SqlBaseLabeledStat or IScriptStatWithTermination or ISqlStructuralWrapper;

    /// <summary>
    /// <b>Post-Snowflake transformation delegate.</b> Identifies top-level container nodes,
    /// marked by the <see cref="ISqlTopLevelObject"/> interface.
    /// </summary>
    public static bool IsTopLevelContainer(this IAst node)
        => node is ISqlTopLevelObject;

    /// <summary>
    /// <b>Post-Snowflake transformation delegate.</b> Composes the checks that decide
    /// whether a node's change is worth recording.
    /// </summary>
    public static bool IsEmittablePair(this IAst node)
        => node.IsRecordableStatement() && !node.IsWrapperStatement() && !node.IsTopLevelContainer();
}
