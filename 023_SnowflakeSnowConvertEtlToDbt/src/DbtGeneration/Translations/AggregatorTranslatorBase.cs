/*
 * Sorts the output columns of an aggregator transformation into kinds, finds which sort keys map
 * to connected input columns, and detects when every output is either a group-by key or a plain
 * COUNT/SUM/AVG/MIN/MAX call. ClassifyColumn and IsPureAggregateMode both rely on
 * GetTopLevelFunctionName, a text-only scan that takes whatever comes before the first opening
 * parenthesis. Column connectivity is asked of the supplied IEtlIrContext, so results depend on
 * the graph it describes. Every helper is static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Shared helpers for the standard and advanced <see cref="AggregatorTransformation"/>
/// translators: column classification, order resolution, and pure-aggregate-mode detection.
/// </summary>
public abstract class AggregatorTranslatorBase
    : BaseGenericTransformationTranslator<AggregatorTransformation>
{
    /// <summary>
    /// Names compared case-insensitively against the text before the first parenthesis to choose a
    /// column kind.
    /// </summary>
    protected const string InformaticaFirstFunction = "FIRST";
    protected const string InformaticaLastFunction = "LAST";
    protected const string InformaticaStddevFunction = "STDDEV";
    protected const string InformaticaVarianceFunction = "VARIANCE";

    /// <summary>
    /// Only these functions let IsPureAggregateMode return true; FIRST, LAST, STDDEV and VARIANCE
    /// are left out.
    /// </summary>
    protected static readonly HashSet<string> PureAggregateFunctionNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "COUNT", "SUM", "AVG", "MIN", "MAX",
    };

    protected enum AggregatorColumnKind
    {
        Local,
        GroupByKey,
        PassthroughLastValue,
        BareExpression,
        FirstPick,
        LastPick,
        Aggregate,
    }

    /// <summary>
    /// FunctionName and InnerArgText are null when the expression has no leading call or no
    /// matching parentheses. CoalesceZero is set only for STDDEV and VARIANCE aggregates.
    /// </summary>
    protected sealed record AggregatorColumnPlan(
        Column Column,
        AggregatorColumnKind Kind,
        string? FunctionName,
        string? InnerArgText,
        bool CoalesceZero);

    protected static AggregatorColumnPlan ClassifyColumn(
        Column col,
        AggregatorTransformation agg)
    {
        // Local variables are checked first, so they are never treated as group-by keys or
        // aggregates, whatever their expression.
        if (col is ColumnExpression { IsLocal: true })
        {
            return new AggregatorColumnPlan(
                col, AggregatorColumnKind.Local, null, null, false);
        }

        if (col is not ColumnExpression ce)
        {
            // Non-expression columns are matched to group-by columns by name, ignoring case; any
            // other plain port becomes a passthrough.
            var kind = agg.GroupByColumns.Any(c =>
                    string.Equals(c.Name, col.Name, StringComparison.OrdinalIgnoreCase))
                ? AggregatorColumnKind.GroupByKey
                : AggregatorColumnKind.PassthroughLastValue;
            return new AggregatorColumnPlan(col, kind, null, null, false);
        }

        var topLevelFn = GetTopLevelFunctionName(ce.Expression);
        var inner = GetInnerArgumentText(ce.Expression);

        // With no leading call, the inner text can still be set: "(a+b)" gives no function name
        // but an inner text of "a+b".
        if (topLevelFn == null)
        {
            return new AggregatorColumnPlan(
                col, AggregatorColumnKind.BareExpression, null, inner, false);
        }

        if (topLevelFn.Equals(InformaticaFirstFunction, StringComparison.OrdinalIgnoreCase))
        {
            return new AggregatorColumnPlan(
                col, AggregatorColumnKind.FirstPick, topLevelFn, inner, false);
        }

        if (topLevelFn.Equals(InformaticaLastFunction, StringComparison.OrdinalIgnoreCase))
        {
            return new AggregatorColumnPlan(
                col, AggregatorColumnKind.LastPick, topLevelFn, inner, false);
        }

        // Any other leading function, known or not, becomes an Aggregate; only the statistical
        // ones get CoalesceZero.
        var isStats =
            topLevelFn.Equals(InformaticaStddevFunction, StringComparison.OrdinalIgnoreCase) ||
            topLevelFn.Equals(InformaticaVarianceFunction, StringComparison.OrdinalIgnoreCase);
        return new AggregatorColumnPlan(
            col, AggregatorColumnKind.Aggregate, topLevelFn, inner, isStats);
    }

    /// <summary>
    /// Plans follow OutputColumns order one-to-one, local columns included.
    /// </summary>
    protected static IReadOnlyList<AggregatorColumnPlan> BuildColumnPlan(
        AggregatorTransformation agg)
        => agg.OutputColumns
            .Select(col => ClassifyColumn(col, agg))
            .ToList();

    protected internal static bool HasLocalColumns(AggregatorTransformation aggTransformation)
    {
        return aggTransformation.OutputColumns.OfType<ColumnExpression>().Any(column => column.IsLocal);
    }

    /// <summary>
    /// Keeps every column except expression columns flagged local, in their original order.
    /// </summary>
    protected internal static IReadOnlyList<Column> NonLocalOutputColumns(AggregatorTransformation aggTransformation)
    {
        return [.. aggTransformation.OutputColumns.Where(col => col is not ColumnExpression { IsLocal: true })];
    }

    protected static bool IsOrphanedPassthrough(
        AggregatorTransformation aggTransformation,
        Column col,
        IEtlIrContext context)
    {
        // Expression columns are never orphaned; only plain ports whose input side has no
        // connection are.
        return col is not ColumnExpression && !context.IsInputColumnConnected(aggTransformation, col);
    }

    protected static IEnumerable<Column> ConnectedGroupByColumns(
        AggregatorTransformation aggTransformation,
        IEtlIrContext context)
    {
        return aggTransformation.GroupByColumns.Where(col => context.IsInputColumnConnected(aggTransformation, col));
    }

    /// <summary>
    /// The third tuple item is true when the aggregator's own order specifiers are returned, and
    /// false when the order comes from connected input columns.
    /// </summary>
    protected static (IReadOnlyList<OrderSpecifier> OrderSpecifiers, IReadOnlyList<string> UnmappedSortKeys, bool UsedFallback) ResolveOrderInfo(
        AggregatorTransformation aggTransformation,
        IEtlIrContext context)
    {
        var incoming = context.GetIncomingEntity(aggTransformation);

        var connectedCols = aggTransformation.InputColumns.Where(IsConnected);

        // Explicit specifiers are returned unchanged; names not found among connected inputs are
        // reported, not removed.
        if (aggTransformation.OrderSpecifiers.Any())
        {
            var connectedNames = connectedCols.Select(col => col.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var unmapped = aggTransformation.OrderSpecifiers
                .Select(spec => spec.ColumnName)
                .Where(name => !connectedNames.Contains(name))
                .ToList();

            return (aggTransformation.OrderSpecifiers, unmapped, true);
        }

        // Without explicit specifiers, every connected input column becomes an order key in input
        // order, so nothing is reported as unmapped.
        return (connectedCols
            .Select(col => new OrderSpecifier(col.Name))
            .ToList(), Array.Empty<string>(), false);

        // An input counts as connected only when an upstream element exists and the context can
        // trace the column back to it.
        bool IsConnected(Column col)
        {
            return incoming?.Element != null
                && context.GetOriginColumnName(incoming.Element, aggTransformation, col.Name) != null;
        }
    }

    protected static bool IsPureAggregateMode(AggregatorTransformation aggTransformation)
    {
        // Any local variable rules out pure aggregate mode at once.
        if (aggTransformation.OutputColumns.Any(c => c is ColumnExpression { IsLocal: true }))
        {
            return false;
        }

        var groupByNames = aggTransformation.GroupByColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // An empty output list falls through to true.
        foreach (var outputCol in aggTransformation.OutputColumns)
        {
            if (outputCol is ColumnExpression expr)
            {
                if (IsPureAggregateExpression(expr.Expression))
                {
                    continue;
                }

                return false;
            }

            // A plain port must be a group-by key; a passthrough ends pure mode.
            if (!groupByNames.Contains(outputCol.Name))
            {
                return false;
            }
        }

        return true;
    }

    protected static bool IsPureAggregateExpression(string expression)
    {
        var fn = GetTopLevelFunctionName(expression);
        return fn != null && PureAggregateFunctionNames.Contains(fn);
    }

    protected static string? GetTopLevelFunctionName(string expression)
    {
        var trimmed = expression.Trim();
        var lParen = trimmed.IndexOf('(');
        // An index of zero or less means no name precedes the parenthesis: "SUM(x)" gives "SUM",
        // while "(x)" and "x" give null.
        if (lParen <= 0)
        {
            return null;
        }

        return trimmed[..lParen].Trim();
    }

    protected static string? GetInnerArgumentText(string expression)
    {
        var trimmed = expression.Trim();
        var lParen = trimmed.IndexOf('(');
        // The last closing parenthesis is used, so "SUM(NVL(x,0))" gives "NVL(x,0)" with nested
        // calls kept.
        var rParen = trimmed.LastIndexOf(')');
        // Returns null when there is no opening parenthesis, or no closing one after it.
        if (lParen < 0 || rParen <= lParen)
        {
            return null;
        }

        return trimmed[(lParen + 1)..rParen].Trim();
    }
}
