using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

/// <summary>
/// Shared SQL construction helpers for ETL expression transformations.
/// Centralizes the WITH-results_with_locals CTE pattern and the SQL expression
/// printing pattern.
/// </summary>
public static class EtlExpressionSqlHelper
{
    public const string QueryWithLocalsCte = "results_with_locals";

    /// <summary>
    /// Sentinel string that translators emit when compiling a Lookup/SCD argument
    /// that references a field from the outer single-table source row. The
    /// sentinel is later substituted (per-SELECT, see
    /// <see cref="QualifyLookupArgSentinelsPerSelect"/>) with the
    /// <c>FROM</c> correlation alias (or table name) of the SELECT that
    /// carries the translated reference.
    /// </summary>
    public const string LookupArgOuterRowAliasSentinel = "__sc_lookup_outer_row__";

    /// <summary>
    /// Replaces every occurrence of <see cref="LookupArgOuterRowAliasSentinel"/>
    /// inside <paramref name="column"/> with the supplied <paramref name="fromAlias"/>.
    /// </summary>
    public static SqlExpr QualifyLookupArgSentinel(SqlExpr column, string fromAlias)
    {
        var node = column;
        CreateSentinelReplacer(fromAlias).Execute(ref node);
        return node;
    }

    private static ReplaceSearcher CreateSentinelReplacer(string fromAlias)
    {
        var replacer = new ReplaceSearcher();
        replacer.Spec = RSpec<ReplaceState>.New<SqlLiteralExpr, SqlExpr>(literalExpr =>
        {
            // The sentinel travels inside literal text, so matching uses the original literal form
            // and an ordinal substring test.
            var literalValue = literalExpr.GetLiteral(LiteralFormat.Raw);
            if (literalValue is not null &&
                literalValue.IndexOf(LookupArgOuterRowAliasSentinel, StringComparison.Ordinal) >= 0)
            {
                // Every occurrence in the literal is replaced and a new literal node is built;
                // literals without the sentinel are returned as is.
                return Sql.LiteralExpr(Sql.Literal(
                    literalValue.Replace(LookupArgOuterRowAliasSentinel, fromAlias)));
            }
            return literalExpr;
        });
        return replacer;
    }

    /// <summary>
    /// Walks the model AST and substitutes every
    /// <see cref="LookupArgOuterRowAliasSentinel"/> occurrence with the
    /// correlation alias (or table name) of the single-source <c>SqlSelectBody</c>
    /// that contains it.
    /// </summary>
    public static ICompound QualifyLookupArgSentinelsPerSelect(ICompound modelAst)
    {
        // Cheap pre-scan: when no literal carries the sentinel, the AST is returned without
        // running the rewriting pass.
        if (!ContainsLookupArgSentinel(modelAst))
        {
            return modelAst;
        }

        var spreader = new ReplaceSearcher();
        spreader.Spec = RSpec<ReplaceState>.New<SqlSelectBody, SqlSelectBody>(body =>
        {
            // Bodies without the sentinel are skipped, so only SELECTs that hold a translated
            // reference get their own alias.
            if (!ContainsLookupArgSentinel(body))
            {
                return body;
            }
            // Only a single plain table factor gives one unambiguous alias; joined or multi-table
            // SELECTs keep the sentinel unreplaced.
            if (body.FromClause is not { Tables.Count: 1 } fromClause ||
                fromClause.Tables[0] is not SqlTableFactor tableFactor)
            {
                // Multi-source / joined SELECT: leave the sentinel in place.
                return body;
            }

            // An explicit AS correlation name wins over the table name, so a source aliased as t
            // gets "t." rather than its table name.
            var correlation = tableFactor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName()
                              ?? (tableFactor as SqlTableOrQueryFactor)?.TableOrQuery?.GetName();
            // With no usable name, the body is returned untouched rather than emitting an empty
            // qualifier.
            if (string.IsNullOrEmpty(correlation))
            {
                return body;
            }

            // The replacement runs on this body only, so each SELECT is qualified with its own
            // alias and not an outer one.
            var node = body;
            CreateSentinelReplacer(correlation).Execute(ref node);
            return node;
        });

        var result = modelAst;
        spreader.Execute(ref result);
        return result;
    }

    private static bool ContainsLookupArgSentinel(ICompound node)
    {
        var found = false;
        var seeker = new Searcher();
        seeker.Spec = Spec.New<SqlLiteralExpr>(literalExpr =>
        {
            var literalValue = literalExpr.GetLiteral(LiteralFormat.Raw);
            // Once found is set, later literals are not examined further; the walk itself still
            // visits the whole tree.
            if (!found && literalValue is not null &&
                literalValue.IndexOf(LookupArgOuterRowAliasSentinel, StringComparison.Ordinal) >= 0)
            {
                found = true;
            }
        });
        seeker.Execute(node);
        return found;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Builds a full WITH CTE AST from an expression transformation: the supplied source CTE,
    /// the caller-supplied final column expressions, and an optional results_with_locals
    /// intermediate CTE when the transformation has local columns.
    /// </summary>
    /// <param name="exprTransformation">Expression transformation containing output columns</param>
    /// <param name="sourceCte">Source data CTE</param>
    /// <param name="columns">Column expressions for the final SELECT</param>
    /// <param name="hasSetVariable">Whether the transformation uses SetVariable; returned unchanged</param>
    /// <param name="passthroughColumnNames">
    /// Extra column names to append to the final SELECT (after the locals CTE pass-through)
    /// so downstream components can re-reference the original source columns.
    /// </param>
    /// <param name="rowFilter">
    /// Optional row-level filter emitted as a <c>WHERE</c> clause on the SELECT from source_data.
    /// </param>
    /// <returns>Tuple of the WITH CTE statement and the supplied SetVariable flag</returns>
    public static (SqlWithCte statement, bool hasSetVariable) Build(
        ExpressionTransformation exprTransformation,
        SqlCommonTableExpression sourceCte,
        IEnumerable<SqlExpr> columns,
        bool hasSetVariable,
        IReadOnlyCollection<string> passthroughColumnNames = null,
        SqlExpr rowFilter = null)
    {
        // Qualify any sentinels emitted by the translators for lookup/SCD
        // outer-row references with the source_data name.
        var reQualifiedColumns = columns.Select(c => QualifyLookupArgSentinel(c, "source_data")).ToList();

        // Sentinels are qualified before the SELECT is built, since the columns read from
        // source_data directly.
        var selectFromSourceData = CreateSelectFromSourceData(reQualifiedColumns, rowFilter);
        var (combinedCte, finalSelect) = CreateAdditionalCteForLocalFieldsIfRequired(exprTransformation, sourceCte, selectFromSourceData, passthroughColumnNames);

        // hasSetVariable is passed through unchanged so callers get it back alongside the
        // statement.
        return (Sql.WithCte(finalSelect, null, combinedCte), hasSetVariable);
    }

    /// <summary>
    /// Returns whether the given transformation has any local output columns.
    /// </summary>
    public static bool HasLocalColumns(ExpressionTransformation exprTransformation)
    {
        return exprTransformation.OutputColumns.OfType<ColumnExpression>().Any(c => c.IsLocal);
    }

    private static SqlSelect CreateSelectFromSourceData(IEnumerable<SqlExpr> columns, SqlExpr rowFilter)
    {
        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName("source_data")) });

        // The WHERE clause is added only when a row filter is supplied; otherwise the SELECT has
        // just a FROM clause.
        SqlSelectBodyClause[] clauses = rowFilter is null
            ? [fromClause]
            : [fromClause, Sql.WhereClause(rowFilter)];

        var selectBody = Sql.SelectBody(
            null,
            columns.ToArray(),
            clauses);

        return Sql.Select(selectBody);
    }

    private static (SqlCommonTableExpression[] combinedCte, SqlSelect finalSelect)
        CreateAdditionalCteForLocalFieldsIfRequired(
            ExpressionTransformation exprTransformation,
            SqlCommonTableExpression sourceCte,
            SqlSelect selectStatement,
            IReadOnlyCollection<string> passthroughColumnNames)
    {
        // Without local columns the source SELECT is already final, so no results_with_locals CTE
        // is added.
        if (!HasLocalColumns(exprTransformation))
        {
            return ([sourceCte], selectStatement);
        }

        // The first SELECT becomes the results_with_locals CTE so the final SELECT can drop local
        // columns by name.
        var additionalCte = Sql.CommonTableExpression(
            Sql.SimpleName(QueryWithLocalsCte),
            selectStatement,
            null,
            null,
            true);

        // Order matters: the locals CTE selects from source_data, so the source CTE must come
        // first.
        var combinedCte = new[] { sourceCte, additionalCte };

        // Build final columns: only non-local output columns, in original order
        var finalColumns = new List<SqlExpr>();
        // Case-insensitive set, so output ports and passthrough names that differ only in case are
        // projected once.
        var projectedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AppendFinalSelectColumns(
            exprTransformation,
            finalColumns,
            projectedNames,
            name => Sql.SingleNameExpr(name));

        AppendPassthroughColumns(finalColumns, projectedNames, passthroughColumnNames);

        var finalSelectBody = Sql.SelectBody(
            null,
            finalColumns.ToArray(),
            new SqlSelectBodyClause[] { Sql.FromClause(
                true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(QueryWithLocalsCte)) }) });

        var finalSelect = Sql.Select(finalSelectBody);

        return (combinedCte, finalSelect);
    }

    internal static void AppendFinalSelectColumns(
        ExpressionTransformation exprTransformation,
        List<SqlExpr> finalColumns,
        HashSet<string> projectedNames,
        Func<string, SqlExpr> projectColumn)
    {
        foreach (var outputColumn in exprTransformation.OutputColumns)
        {
            // Local ports are hidden from the final SELECT, except SetVariable local ports, which
            // must still reach downstream.
            if (outputColumn is ColumnExpression expr &&
                expr.IsLocal &&
                !InfPcSetVariableTranslationHelper.IsSetVariableLocalPort(expr))
            {
                continue;
            }

            // First occurrence wins; a repeated name keeps its earlier position and is not
            // projected again.
            if (projectedNames.Add(outputColumn.Name))
            {
                finalColumns.Add(projectColumn(outputColumn.Name));
            }
        }
    }

    internal static void AppendPassthroughColumns(
        List<SqlExpr> finalColumns,
        HashSet<string> projectedNames,
        IReadOnlyCollection<string> passthroughColumnNames)
    {
        // A null list means no passthrough columns; an empty list has the same effect.
        if (passthroughColumnNames is null)
        {
            return;
        }

        foreach (var key in passthroughColumnNames)
        {
            // Null or empty passthrough names are ignored.
            if (string.IsNullOrEmpty(key)) continue;
            // Passthrough names already projected as output columns are skipped, so they are never
            // selected twice.
            if (!projectedNames.Add(key)) continue;

            finalColumns.Add(Sql.SingleNameExpr(Sql.IdentMultipleLines(key)));
        }
    }

    /// <summary>
    /// Prints a SqlExpr to its SQL string representation using the SQL pretty printer.
    /// </summary>
    internal static string PrintExpr(SqlExpr expr)
    {
        using var writer = new StringWriter();
        SqlPrettyPrinter.Instance.Print(expr, writer, PrettyPrinterOptions.Spaced());
        writer.Flush();
        // Trimmed so callers get the bare expression without leading or trailing whitespace from
        // the printer.
        return writer.ToString().Trim();
    }
}
