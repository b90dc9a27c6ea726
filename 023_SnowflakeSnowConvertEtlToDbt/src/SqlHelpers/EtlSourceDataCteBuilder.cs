using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

/// <summary>
/// Builds the SQL Common Table Expression (CTE) that normalises source data for a DBT model.
///
/// The CTE has the shape:
/// <code>
/// source_data AS (
///     SELECT col1, col2, col3
///     FROM upstream_model          -- or a pre-built FROM clause
///     WHERE condition              -- optional
/// )
/// </code>
///
/// When <c>aliasWithInputColumnNames</c> is <c>false</c> (the default) every column is projected
/// by its sanitized source name only.
///
/// When <c>aliasWithInputColumnNames</c> is <c>true</c> a column whose sanitized source name
/// differs from its input name is aliased to the sanitized input name:
/// <code>
/// source_data AS (
///     SELECT col1, col2, source_col3 AS col3
///     FROM upstream_model
/// )
/// </code>
/// </summary>
public static class EtlSourceDataCteBuilder
{
    /// <summary>The name used for the CTE in every generated DBT model.</summary>
    public const string SourceDataName = "source_data";

    private const string CarryForwardSeparator = "__";

    /// <summary>
    /// Builds the source_data CTE projecting the connected input columns of
    /// <paramref name="transformation"/> from the given FROM clause, with an optional WHERE condition.
    /// </summary>
    public static SqlCommonTableExpression BuildSourceDataCte(
        IEtlIrContext context,
        Transformation transformation,
        SqlFromClause fromClause,
        bool aliasWithInputColumnNames = false,
        IEnumerable<SqlExpr> additionalCols = null,
        DagNode<Transformation> incomingEntity = null,
        SqlExpr whereCondition = null,
        IEnumerable<SqlExpr> prependCols = null,
        System.Func<Column, SqlExpr> inputColumnProjectionOverride = null)
    {
        // A caller-supplied node saves the lookup; otherwise the context resolves the primary
        // upstream.
        if (incomingEntity == null)
            incomingEntity = context.GetIncomingEntity(transformation);

        // Order in the projection is: prepended columns, then connected input columns in
        // declaration order, then additional columns.
        var cols = (prependCols ?? System.Array.Empty<SqlExpr>())
            .Concat(transformation.InputColumns
                .Where(col => context.IsInputColumnConnected(transformation, col))
                .Select(col =>
                {
                    // The override is called for every connected column, including any that the
                    // deduplication below later drops.
                    var replacement = inputColumnProjectionOverride?.Invoke(col);
                    return (Sanitized: EtlNameUtilities.SanitizeIdentifier(
                        ResolveSourceColumnName(context, transformation, col, incomingEntity),
                        useMultipleLines: true), Original: col.Name, Replacement: replacement);
                })
                .DistinctBy(c => aliasWithInputColumnNames
                    ? (c.Sanitized, c.Original)
                    : (c.Sanitized, c.Sanitized))
                .Select(c =>
                {
                    // A replacement expression takes the place of the resolved source column but
                    // is still aliased to the sanitized input name, so downstream steps see the
                    // same column name either way.
                    if (c.Replacement != null)
                    {
                        return (SqlExpr)Sql.ExprAlias(c.Replacement,
                            Sql.AsClause(Sql.SimpleName(
                                EtlNameUtilities.SanitizeIdentifier(c.Original, useMultipleLines: true)), true));
                    }

                    var column = Sql.SingleNameExpr(Sql.IdentMultipleLines(c.Sanitized));
                    // This compares the sanitized source name with the raw input name, so an input
                    // name changed by sanitizing is aliased even when it resolves to itself.
                    if (aliasWithInputColumnNames && c.Sanitized != c.Original)
                    {
                        return (SqlExpr)Sql.ExprAlias(column,
                            Sql.AsClause(Sql.SimpleName(
                                EtlNameUtilities.SanitizeIdentifier(c.Original, useMultipleLines: true)), true));
                    }

                    return (SqlExpr)column;
                }))
            .Concat(additionalCols ?? System.Array.Empty<SqlExpr>());

        // Materializing once keeps the lazy chain, and the override calls inside it, from running
        // again.
        var cteCols = cols.ToArray();
        // If nothing is projected, SELECT * keeps the CTE valid instead of emitting an empty
        // column list.
        var selectCols = cteCols.Length == 0 ? new SqlExpr[] { Sql.SingleNameExpr("*") } : cteCols;

        // The FROM clause always comes first; a WHERE clause is added only when a condition is
        // given.
        var clauses = whereCondition != null
            ? new SqlSelectBodyClause[] { fromClause, Sql.WhereClause(whereCondition) }
            : new SqlSelectBodyClause[] { fromClause };

        var selectCore = Sql.SelectBody(null, selectCols, clauses);
        return Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            Sql.Select(selectCore),
            aas: true);
    }

    /// <summary>
    /// Resolves the bare column name a downstream transformation expects for an incoming SELECT.
    ///
    /// Resolution order:
    /// <list type="number">
    /// <item>
    /// <description>
    /// Explicit <c>TableColumnReference</c> that differs from <c>Name</c> — wins outright,
    /// without any edge inspection.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// The origin column reported by the primary upstream transformation. Failing that, the other
    /// incoming edges of <paramref name="transformation"/> are inspected: a carry-forward origin is
    /// accepted when it involves a sequence generator, or when it ends with the carry-forward
    /// separator followed by the input column name.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// No origin found: return the input column name unchanged.
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    /// <param name="context">The active ETL context.</param>
    /// <param name="transformation">The downstream transformation being translated.</param>
    /// <param name="col">The connected input column on <paramref name="transformation"/>.</param>
    /// <param name="incomingEntity">
    /// The transformation that the upstream DAG node resolves to (may be <c>null</c> if not cached).
    /// </param>
    internal static string ResolveSourceColumnName(
        IEtlIrContext context,
        Transformation transformation,
        Column col,
        DagNode<Transformation> incomingEntity)
    {
        // An empty reference, or one equal to the name, falls through to the origin lookup.
        if (!string.IsNullOrEmpty(col.TableColumnReference) && col.TableColumnReference != col.Name)
        {
            return col.TableColumnReference;
        }

        return ResolveOriginColumnName(context, transformation, col.Name, incomingEntity);
    }

    private static string ResolveOriginColumnName(
        IEtlIrContext context,
        Transformation transformation,
        string inputColumnName,
        DagNode<Transformation> primaryIncomingEntity)
    {
        // A null node or element skips straight to the edge scan.
        if (primaryIncomingEntity?.Element != null)
        {
            var srcOrigin = context.GetOriginColumnName(primaryIncomingEntity.Element, transformation, inputColumnName);
            if (srcOrigin != null)
            {
                return srcOrigin;
            }
        }

        // Built as "__" plus the input name, e.g. input "ID" gives "__ID"; an origin such as
        // "EXP__ID" ends with it and is accepted below.
        var outputPrefix = CarryForwardSeparator + inputColumnName;
        foreach (var edge in context.DagPipeline.Edges)
        {
            // Only edges that end at this transformation can supply one of its columns.
            if (!ReferenceEquals(edge.To.Element, transformation))
            {
                continue;
            }

            // The primary upstream was already asked above; skipping it here keeps its null answer
            // from being reread as a carry-forward origin.
            if (primaryIncomingEntity?.Element != null &&
                ReferenceEquals(edge.From.Element, primaryIncomingEntity.Element))
            {
                continue;
            }

            var carryForwardOrigin = context.GetOriginColumnName(edge.From.Element, transformation, inputColumnName);
            if (carryForwardOrigin == null)
            {
                continue;
            }

            // With a sequence generator on either side, any reported origin is accepted without
            // the suffix check. The first qualifying edge in pipeline order wins.
            if (edge.From.Element is InfPcSequenceGeneratorTransformation) return carryForwardOrigin;
            if (primaryIncomingEntity?.Element is InfPcSequenceGeneratorTransformation) return carryForwardOrigin;

            // Accept a carry-forward origin only when it is the input name prefixed
            // by the carry-forward separator.
            if (carryForwardOrigin.Length > outputPrefix.Length &&
                carryForwardOrigin.EndsWith(outputPrefix, System.StringComparison.OrdinalIgnoreCase))
            {
                return carryForwardOrigin;
            }
        }

        // With no origin found, the input name is projected as it stands.
        return inputColumnName;
    }

    /// <summary>
    /// Builds the source_data CTE projecting the connected input columns of
    /// <paramref name="transformation"/> from <paramref name="upstreamName"/>.
    /// </summary>
    public static SqlCommonTableExpression BuildSourceDataCte(
        IEtlIrContext context,
        Transformation transformation,
        string upstreamName,
        bool aliasWithInputColumnNames = false,
        IEnumerable<SqlExpr> additionalCols = null,
        SqlExpr whereCondition = null,
        IEnumerable<SqlExpr> prependCols = null,
        System.Func<Column, SqlExpr> inputColumnProjectionOverride = null)
    {
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamName)) });
        // Passing null for the incoming entity makes the main overload look it up from the
        // context.
        return BuildSourceDataCte(
            context,
            transformation,
            fromClause,
            aliasWithInputColumnNames,
            additionalCols,
            null,
            whereCondition,
            prependCols,
            inputColumnProjectionOverride);
    }

    /// <summary>
    /// Pure builder: given the connected input columns of a downstream transformation, return a
    /// <c>source_data</c> CTE that projects them straight from <paramref name="upstreamName"/> with
    /// no expression rewrites and no DAG resolution.
    ///
    /// Unlike the <see cref="BuildSourceDataCte(IEtlIrContext, Transformation, string, bool, IEnumerable{SqlExpr}, SqlExpr, IEnumerable{SqlExpr}, System.Func{Column, SqlExpr})"/>
    /// overload, this one never consults <c>context.GetOriginColumnName</c> — it produces a
    /// single-hop unprefixed projection.
    /// </summary>
    public static SqlCommonTableExpression BuildSourceDataCte(
        IEnumerable<Column> connectedInputColumns,
        string upstreamName)
    {
        // No connectivity filter, deduplication or aliasing is applied here, so callers must pass
        // only connected columns, and duplicate names are projected twice.
        var cols = connectedInputColumns
            .Select(c => (SqlExpr)Sql.SingleNameExpr(Sql.IdentMultipleLines(EtlNameUtilities.SanitizeIdentifier(c.Name, useMultipleLines: true))))
            .ToArray();

        // As in the main overload, an empty column list falls back to SELECT *.
        var cteCols = cols.Length == 0 ? new[] { Sql.SingleNameExpr("*") } : cols;
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamName)) });
        var selectCore = Sql.SelectBody(null, cteCols, new SqlSelectBodyClause[] { fromClause });
        return Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            Sql.Select(selectCore),
            aas: true);
    }

    /// <summary>
    /// This shared emitter instance is used by all builders in this class.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
