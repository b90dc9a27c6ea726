/*
 * Static checks and helpers used to decide whether an SSIS data flow can be loaded directly. They
 * test the destination access mode, how data conversion errors are handled, which output path
 * feeds the target, and the row-count output variables. They also build dotted SQL names through
 * the shared SqlEmit instance. Every check returns a bool and reads only the values passed to it.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

internal static class SsisDirectLoadEligibility
{
    private const string FailComponentDisposition = "FailComponent";
    private const string DataConversionErrorOutputName = "Data Conversion Error Output";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// The access mode is compared as an exact string, so a null mode for a non-Oracle destination
    /// returns false.
    /// </summary>
    internal static bool HasStaticTableAccess(string targetType, string? accessMode)
    {
        // Oracle destinations must carry no access mode; all others need mode 0 or 3.
        return targetType == "Microsoft.SSISOracleDst"
            ? accessMode is null
            : accessMode is "0" or "3";
    }

    internal static bool IsFailComponentDataConversion(DataConversionTransformation conversion)
    {
        // An empty conversion list returns false. A column passes only if both its error and
        // truncation dispositions equal FailComponent, ignoring case.
        return conversion.ColumnConversions.Count > 0 &&
               conversion.ColumnConversions.All(column =>
                   string.Equals(column.ErrorRowDisposition, FailComponentDisposition, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(column.TruncationRowDisposition, FailComponentDisposition, StringComparison.OrdinalIgnoreCase));
    }

    internal static bool UsesNormalDataConversionOutput(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> conversionNode,
        DagNode<Transformation> targetNode)
    {
        // Single throws unless exactly one edge runs from the conversion node to the target node,
        // so callers must pass directly connected nodes.
        var edge = dag.Edges.Single(edge =>
            ReferenceEquals(edge.From, conversionNode) && ReferenceEquals(edge.To, targetNode));

        // No path-start metadata means the normal stream; only the explicit
        // error-output path is rejected.
        return !edge.TryGetMetadata("SSIS_PATH_START", out var pathStart) ||
               pathStart?.Contains(DataConversionErrorOutputName, StringComparison.OrdinalIgnoreCase) != true;
    }

    /// <summary>
    /// Eligibility requires exactly one output variable with a constant reference and a scope.
    /// </summary>
    internal static bool HasOneOutputVariable(RowCountTransformation rowCount)
    {
        var outputVariables = rowCount.VariableReferences
            .Where(reference => reference.IsOutput)
            .ToList();
        // For example, two output references, or one whose scope is blank, return false.
        return outputVariables.Count == 1 &&
               !string.IsNullOrWhiteSpace(outputVariables[0].ReferencedVariable.ConstantReference) &&
               !string.IsNullOrWhiteSpace(outputVariables[0].ReferencedVariable.Scope);
    }

    /// <summary>
    /// Builds a dotted name from the non-empty parts, quoting parts that are not bare identifiers.
    /// </summary>
    internal static SqlName ComposeQualifiedName(string? database, string? schema, string? table)
    {
        // Blank parts are skipped and the rest are chained left to right. For example, (null,
        // "dbo", "Orders") gives dbo.Orders.
        SqlName? name = null;
        foreach (var part in new[] { database, schema, table })
        {
            if (string.IsNullOrWhiteSpace(part))
            {
                continue;
            }

            var simple = Sql.SimpleName((SqlIdent)QuoteWhenNotBareIdentifier(part));
            name = name is null
                ? simple
                : Sql.DotName(name, simple, default(Comments));
        }

        // If every part is blank, this falls back to a simple name from table, or from an empty
        // string when table is null.
        return name ?? Sql.SimpleName((SqlIdent)(table ?? string.Empty));
    }

    internal static string QuoteWhenNotBareIdentifier(string identifier)
    {
        // Identifiers already wrapped in double quotes, or made only of alphanumeric characters,
        // are kept as they are; any other identifier goes through EtlIdentifierQuoting.Quote.
        return CommonUtils.StartsAndEndsWithDoubleQuotes(identifier) ||
               CommonUtils.ContainsOnlyAlphaNumericCharacters(identifier)
            ? identifier
            : EtlIdentifierQuoting.Quote(identifier);
    }
}
