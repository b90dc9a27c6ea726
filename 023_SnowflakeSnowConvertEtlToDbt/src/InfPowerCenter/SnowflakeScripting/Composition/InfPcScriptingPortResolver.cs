using System;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Port-resolution helpers for the Informatica Scripting compile path.
/// They consult edge metadata (<c>SOURCEFIELD</c>, <c>TARGETFIELD</c>)
/// to find which upstream output port feeds a given input column on a
/// transformation, since fan-out aliasing breaks name equality.
/// </summary>
public static class InfPcScriptingPortResolver
{
    /// <summary>
    /// Finds the edge feeding <paramref name="columnName"/> into
    /// <paramref name="node"/>. Edge metadata keys
    /// <c>TARGETFIELD</c> / <c>SOURCEFIELD</c> hold the tag names of the
    /// input column and the source output column respectively.
    /// </summary>
    internal static DagEdge<Transformation>? FindIncomingEdgeForColumn(
        IInfPcEtlIrToSnowflakeContext context,
        Transformation node,
        string columnName)
        => context.DagPipeline.Edges.FirstOrDefault(edge =>
            ReferenceEquals(edge.To?.Element, node) &&
            edge.TryGetMetadata("TARGETFIELD", out var targetField)
            && string.Equals(targetField, columnName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Source-output name carried on an edge, or
    /// <paramref name="defaultName"/> when the edge carries none.
    /// </summary>
    internal static string ResolveIncomingSourceField(
        DagEdge<Transformation> edge,
        string defaultName)
    {
        // The return value of TryGetMetadata is ignored because a missing key and an empty value
        // both fall back to defaultName.
        edge.TryGetMetadata("SOURCEFIELD", out var elementInstanceName);
        return string.IsNullOrEmpty(elementInstanceName)
            ? defaultName
            : elementInstanceName;
    }

    internal static string StripInstancePrefix(string field)
    {
        // Only the last "__" counts, so "a__b__COL" becomes "COL", and a name with no "__" is
        // returned unchanged.
        var separatorIndex = field.LastIndexOf("__", StringComparison.Ordinal);
        return separatorIndex >= 0 ? field[(separatorIndex + 2)..] : field;
    }

    /// <summary>
    /// Resolves either an output column name on an expression
    /// transformation (returns the input column it references) or any
    /// other name (returns as-is).
    /// </summary>
    internal static string ResolveExpressionInputPort(
        Transformation node,
        string outputField)
        => ClassifyExpressionOutput(node, outputField).InputColumn?.Name ?? outputField;

    /// <summary>
    /// Classifies how an expression transformation resolves an output
    /// field. Returns <c>(false, null)</c> when the node is not an
    /// expression transformation or the output has no expression text;
    /// otherwise <c>(true, column)</c> where <c>column</c> is the input
    /// column whose name equals the expression text (a bare reference
    /// such as <c>out_x = in_x</c>), or null when the expression is an
    /// actual computed body.
    /// </summary>
    internal static (bool HasMatch, Column? InputColumn) ClassifyExpressionOutput(
        Transformation node,
        string outputField)
    {
        if (node is not ExpressionTransformation expression)
        {
            return (false, null);
        }

        var outputColumn = expression.OutputColumns
            .OfType<ColumnExpression>()
            .FirstOrDefault(c => string.Equals(c.Name, outputField, StringComparison.OrdinalIgnoreCase));
        // Whitespace around the expression is trimmed so " in_x " still matches the input column
        // in_x.
        var expressionText = outputColumn?.Expression?.Trim();
        if (string.IsNullOrEmpty(expressionText))
        {
            return (false, null);
        }

        var referencedInputColumn = expression.InputColumns.FirstOrDefault(
            c => string.Equals(c.Name, expressionText, StringComparison.OrdinalIgnoreCase));

        // HasMatch is true even when no input column matches; a null column then marks a computed
        // body rather than a pass-through.
        return (true, referencedInputColumn);
    }

    /// <summary>
    /// Whether an expression transformation resolves <paramref name="outputField"/>
    /// to an actual computed expression body (function call, literal,
    /// operator expression) rather than a bare input column reference.
    /// Convenience wrapper over <see cref="ClassifyExpressionOutput"/>.
    /// </summary>
    internal static bool IsComputedExpressionOutput(
        Transformation node,
        string outputField)
    {
        var (hasMatch, inputColumn) = ClassifyExpressionOutput(node, outputField);
        // Non-expression nodes and outputs without expression text both give false here, so only a
        // real computed body counts.
        return hasMatch && inputColumn is null;
    }
}
