using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Helper class for Informatica PowerCenter to SQL translation operations.
/// Provides utilities for column name mappings, column translations, and component processing.
/// </summary>
public static class InformaticaPowerCenterTranslatorHelper
{
    /// <summary>
    /// Gets the column name mappings for a transformation by retrieving the incoming edge from its source.
    /// Returns a dictionary where keys are the target column names and values are tuples of (sourceColumnName, sourceTableName).
    /// </summary>
    /// <param name="transformation">The transformation to get mappings for.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>Dictionary mapping target column names to (source column name, source table name) tuples.</returns>
    public static Dictionary<string, (string SourceColumn, string SourceTable)> GetColumnNameMappings(
        Transformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Find the node for this transformation
        var transformationNode = ctx.DagPipeline.Nodes.FirstOrDefault(node => node.Element == transformation);
        // A missing node is logged and yields an empty map, so every column then falls back to its
        // default expression instead of failing.
        if (transformationNode == null)
        {
            ctx.Logger.LogWarning("Transformation node not found for column mappings: {TransformationName}", transformation.Name);
            return new Dictionary<string, (string, string)>();
        }

        // Find all incoming edges and extract the column mapping metadata from all of them
        var incomingEdges = ctx.DagPipeline.Edges.Where(edge => edge.To == transformationNode);

        // Edges are folded in order; when two edges share a TARGETFIELD, the later one overwrites
        // the earlier.
        return incomingEdges.Aggregate(
            new Dictionary<string, (string SourceColumn, string SourceTable)>(),
            (dict, edge) =>
            {
                // Both metadata keys must be present, and edges lacking either one add no mapping.
                if (edge.TryGetMetadata("TARGETFIELD", out var targetField) &&
                    edge.TryGetMetadata("SOURCEFIELD", out var sourceField))
                {
                    // Non-Source upstream nodes are qualified by their node id, not a table name.
                    var sourceTableName = (edge.From.Element as Source)?.TableName ?? edge.From.Id;
                    dict[targetField] = (sourceField, sourceTableName);
                }
                return dict;
            });
    }

    /// <summary>
    /// Translates columns for a transformation.
    /// With a single upstream source, each column is emitted as a qualified reference
    /// to its origin column in that source; without one, the column mappings of the
    /// incoming edges are used.
    /// </summary>
    /// <param name="columns">Columns to translate.</param>
    /// <param name="transformation">The current transformation.</param>
    /// <param name="ctx">The translation context.</param>
    /// <param name="sourceEntity">
    /// The single upstream source transformation. If null, the columns are mapped
    /// from the metadata of the incoming edges.
    /// </param>
    /// <param name="tableAliasOverride">
    /// Optional table name/alias to use for qualified references. If null (default),
    /// uses <see cref="Transformation.Name"/> of <paramref name="sourceEntity"/>.
    /// The caller is responsible for supplying an alias iff the upstream FROM clause
    /// declares one — otherwise the emitted qualifier won't resolve.
    /// </param>
    /// <returns>Translated SQL expressions representing the columns.</returns>
    public static IEnumerable<SqlExpr> TranslateColumns(
        IEnumerable<Column> columns,
        Transformation transformation,
        IEtlIrToDbtContext ctx,
        Transformation? sourceEntity = null,
        string? tableAliasOverride = null)
    {
        // A null source means no single upstream, so the mapping comes from edge metadata instead
        // of origin-name resolution.
        switch (sourceEntity)
        {
            case null:
                return TranslateColumnsWithBatchMapping(columns, transformation, ctx);
            default:
                return TranslateColumnsFromSingleSource(
                    columns,
                    sourceEntity,
                    transformation,
                    ctx,
                    tableAliasOverride);
        }
    }

    /// <summary>
    /// Translates columns using source-only mapping approach based on overall column mapping.
    /// </summary>
    /// <param name="columns">The columns to translate.</param>
    /// <param name="sourceEntity">The single upstream source transformation to map columns from.</param>
    /// <param name="transformation">The current transformation context.</param>
    /// <param name="ctx">The translation context.</param>
    /// <param name="tableAliasOverride">
    /// Optional table name/alias for the qualifier. For CTE inlining, use the alias (e.g.,
    /// "SQ1" for a Source Qualifier) instead of the real node name. If null, uses the real name.
    /// </param>
    /// <returns>Translated SQL expressions representing the columns.</returns>
    private static IEnumerable<SqlExpr> TranslateColumnsFromSingleSource(
        IEnumerable<Column> columns,
        Transformation sourceEntity,
        Transformation transformation,
        IEtlIrToDbtContext ctx,
        string? tableAliasOverride = null)
    {
        // The override wins over the real name so the qualifier matches an alias declared in the
        // FROM clause, e.g. "SQ1".
        var tableName = tableAliasOverride ?? sourceEntity.Name;
        var translated = new List<SqlExpr>();

        foreach (var column in columns)
        {
            // Resolve the origin column name from the given source entity.
            var originColumnName = ctx.GetOriginColumnName(sourceEntity, transformation, column.Name);

            // The qualified expression is built before the null check and thrown away when the
            // origin is unknown; the "?? column.Name" only keeps the call valid in that case.
            SqlExpr qualifiedExpr = CreateQualifiedColumnExpression(
                column.Name,
                originColumnName ?? column.Name,
                tableName);

            // Fall back to the default expression when the origin column couldn't be resolved.
            if (originColumnName is not null)
                translated.Add(qualifiedExpr);
            else
                translated.Add(CreateUnconnectedColumnExpression(column, ctx));
        }

        return translated;
    }

    /// <summary>
    /// Translates columns using batch-based column name mapping for better performance.
    /// Retrieves all column mappings at once and applies them in a single pass.
    /// </summary>
    /// <param name="columns">The columns to translate.</param>
    /// <param name="transformation">The transformation context.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>Translated SQL expressions with proper table qualification for all columns.</returns>
    private static List<SqlExpr> TranslateColumnsWithBatchMapping(
        IEnumerable<Column> columns,
        Transformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Get all column mappings at once
        var columnMappings = GetColumnNameMappings(transformation, ctx);
        var translated = new List<SqlExpr>();

        foreach (var column in columns)
        {
            // Lookup is by exact column name against TARGETFIELD keys, using the dictionary's
            // default comparer.
            if (columnMappings.TryGetValue(column.Name, out var mapping))
            {
                // Use the mapped source information
                var expr = CreateQualifiedColumnExpression(column.Name, mapping.SourceColumn, mapping.SourceTable);
                translated.Add(expr);
            }
            else
                // No mapping found, use the column's DefaultValue if available, otherwise NULL
                translated.Add(CreateUnconnectedColumnExpression(column, ctx));
        }

        return translated;
    }

    /// <summary>
    /// Creates an SQL expression for an unconnected column using its DefaultValue or NULL.
    /// </summary>
    /// <param name="column">The column metadata containing potential DefaultValue.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>An aliased SQL expression for the unconnected column.</returns>
    private static SqlExpr CreateUnconnectedColumnExpression(Column column, IEtlIrToDbtContext ctx)
    {
        // A default value is translated with no columns or qualifiers, so it resolves only as a
        // standalone expression; without a default the column becomes NULL.
        var defaultExpr = column.DefaultValue is not null
            ? ctx.TranslateExpression(column.DefaultValue)
            : Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));

        // The alias is always the sanitized column name, so the output column keeps its name even
        // when it has no source.
        var aliasAsClause = Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name, false)), true);
        return Sql.ExprAlias(defaultExpr, aliasAsClause);
    }

    /// <summary>
    /// Creates a qualified column expression with proper table prefix and alias handling.
    /// </summary>
    /// <param name="aliasName">The name to use in the SELECT clause alias.</param>
    /// <param name="columnName">The source column name to reference.</param>
    /// <param name="tableName">The source table name for qualification.</param>
    /// <returns>A qualified, aliased SQL expression.</returns>
    private static SqlExpr CreateQualifiedColumnExpression(string aliasName, string columnName, string tableName)
    {
        // Table, column and alias are each sanitized on their own before being joined as
        // table.column AS alias.
        var sourceColumnExpr = Sql.SingleNameExpr(
            EtlNameUtilities.SanitizeIdentifier(columnName, false));

        var sourceTableExpr = Sql.SingleNameExpr(
            EtlNameUtilities.SanitizeIdentifier(tableName, false));

        var aliasAsClause = Sql.AsClause(
            Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(aliasName, false)), true);

        // The casts assume SingleNameExpr returns a SqlExprName; if it does not, they throw at
        // runtime.
        return Sql.ExprAlias(
            Sql.QualifiedNameExpr(
                (SqlExprName)sourceTableExpr,
                (SqlExprName)sourceColumnExpr
            ),
            aliasAsClause);
    }

    /// <summary>
    /// Declared after its uses, but as a static field it is set before any of these static methods
    /// run.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

}
