/*
 * Translates a rank transformation into one named CTE that holds a nested WITH statement. It first
 * checks that the element is a rank and that the context is the INF/PC one. It then builds a
 * source_data CTE over the upstream CTE, using a partition predicate resolved from router group
 * conditions. When the rank has local columns, it adds a results_with_locals CTE that computes
 * them. The final SELECT numbers rows with ROW_NUMBER, adds a QUALIFY clause, and the result is
 * named by the context and tagged with a transformation-not-supported issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using RankTransformationModel = Snowflake.SnowConvert.EtlToDbt.Models.RankTransformation;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// INF/PC RankTransformation → Snowflake Scripting (SQL) translator. Top/bottom
/// is read from <see cref="RankTransformationModel.IsTop"/>. Output shape: a
/// source_data CTE (followed by a results_with_locals CTE when the rank
/// carries locally computed columns) feeding a ROW_NUMBER() OVER (PARTITION BY
/// group-by columns ORDER BY rank port DESC|ASC) ranking.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting",
    typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcRankToSnowflakeTranslator : RankTranslatorBase,
    IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// ROW_NUMBER gives 1 to the first row in ORDER BY order, so DESC makes row 1 the largest
    /// rank-port value, which is the top. ASC makes row 1 the smallest, which is the bottom.
    /// </summary>
    private const string TopDirection = "DESC";
    private const string BottomDirection = "ASC";

    /// <summary>
    /// Gets the type name this translator applies to.
    /// </summary>
    public override string TypeNameToApplyTo =>
        typeof(RankTransformationModel).FullName!;

    /// <summary>
    /// The context-less base Translate path is not supported; use the
    /// IEtlIrToSnowflakeContext overload.
    /// </summary>
    protected override ITranslationResult[] Translate(
        RankTransformationModel transformation,
        IEtlIrToDbtContext ctx) =>
        throw new System.NotSupportedException(
            $"{nameof(InfPcRankToSnowflakeTranslator)} is a Snowflake Scripting " +
            "translator; invoke it through the IEtlIrToSnowflakeContext overload.");

    /// <summary>
    /// Translate the rank to a Snowflake SQL CTE, applying AddIssueToElementForId
    /// to the built CTE.
    /// </summary>
    /// <param name="transformation">The rank transformation to translate.</param>
    /// <param name="context">The INF/PC context.</param>
    public virtual SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // A wrong type here means dispatch by TypeNameToApplyTo failed, so the translator fails at
        // once instead of emitting SQL for a different element.
        if (transformation is not RankTransformationModel rank)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcRankToSnowflakeTranslator)} received " +
                $"{transformation.GetType().Name}; dispatch by " +
                $"{nameof(TypeNameToApplyTo)} should prevent this.");
        }

        // The INF/PC context is required because later steps call ResolveFor, TranslateExpression
        // and IssueReporterFor on it; a plain context would leave those steps with nothing to
        // call.
        if (context is not IInfPcEtlIrToSnowflakeContext ctx)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcRankToSnowflakeTranslator)} requires an " +
                $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got " +
                $"{context?.GetType().Name ?? "null"}.");
        }

        var fromCteName = ctx.GetUpstreamCteName(rank);
        // Null and empty names are both rejected, since the source_data CTE has to read from a
        // named relation.
        if (string.IsNullOrEmpty(fromCteName))
        {
            throw new System.InvalidOperationException(
                $"RankTransformation '{rank.Name}' has no upstream CTE; " +
                "cannot build inline SQL.");
        }

        // The resolved predicate goes to the source-data builder together with the upstream CTE
        // name.
        var partitionColumnPredicate = InfPcRouterGroupConditionResolver.ResolveFor(rank, ctx);
        var sourceDataCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            ctx, rank, fromCteName, true, null,
            partitionColumnPredicate, null, null);

        var hasLocalColumns = HasLocalColumns(rank);
        // With local columns present, the ranking SELECT reads results_with_locals, which holds
        // the input columns plus the computed locals. Otherwise it reads source_data directly.
        var rankInputAlias = hasLocalColumns ? "results_with_locals" : SourceDataName;

        var mainSelect = BuildRankingSelect(rank, ctx, rankInputAlias);

        // source_data must come first because results_with_locals selects from it.
        SqlCommonTableExpression[] ctes = hasLocalColumns
            ? new[] { sourceDataCte, BuildResultsWithLocalsCte(rank, ctx) }
            : new[] { sourceDataCte };

        // The WITH statement is wrapped in a CTE under a context-generated name, so the result is
        // a single named relation.
        var finalStatement = Sql.WithCte(mainSelect, null, ctes);
        var cteName = ctx.GenerateCteName(rank);
        var cte = Sql.CommonTableExpression(Sql.SimpleName(cteName), finalStatement, null, null, true);

        // The issue is attached every time, even when the SQL is complete, and names the construct
        // "Rank".
        var cteWithIssue = ctx.AddIssueToElementForId(
            cte,
            rank.Id,
            IssueName.InformaticaPcTransformationNotSupported,
            "Rank");

        return SnowflakeTranslationResult.FromCte(cteWithIssue);
    }

    private static SqlSelect BuildRankingSelect(
        RankTransformationModel rank,
        IInfPcEtlIrToSnowflakeContext ctx,
        string fromCteName)
    {
        var projectionItems = new List<SqlExpr>();

        // The rank index column is skipped here because it is appended last as the ROW_NUMBER
        // expression. Local columns are skipped because they exist only inside
        // results_with_locals. Columns with a non-blank expression are translated; every other
        // column passes through by name.
        foreach (var outputColumn in rank.OutputColumns)
        {
            if (outputColumn.Name == rank.RankIndexColumnName)
            {
                continue;
            }
            if (outputColumn is ColumnExpression { IsLocal: true })
            {
                continue;
            }
            if (outputColumn is ColumnExpression { Expression: { } externalExpr }
                && !string.IsNullOrWhiteSpace(externalExpr))
            {
                var translatedExpr = TranslateWhole(externalExpr, rank, ctx);
                projectionItems.Add(Alias(translatedExpr, outputColumn.Name));
                continue;
            }
            projectionItems.Add(Alias(Sql.SingleNameExpr(outputColumn.Name), outputColumn.Name));
        }

        // The rank index is always the last projected column, whatever its position among the
        // output columns.
        projectionItems.Add(Alias(BuildRowNumberWindow(rank), rank.RankIndexColumnName));

        var fromCte = Sql.TableOrQueryFactor(Sql.SimpleName(fromCteName), null);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { fromCte });
        var qualifyClause = BuildRankQualify(rank);

        var body = Sql.SelectBody(
            null,
            projectionItems.ToArray(),
            new SqlSelectBodyClause[] { fromClause, qualifyClause });

        return Sql.Select(body, null, null, null);
    }

    private static SqlExpr BuildRowNumberWindow(RankTransformationModel rank)
    {
        var orderByDirection = rank.IsTop ? TopDirection : BottomDirection;
        // For example, group-by columns REGION and DEPT, rank port SALES and IsTop true give
        // "ROW_NUMBER() OVER (PARTITION BY REGION, DEPT ORDER BY SALES DESC)". With no group-by
        // columns it is "ROW_NUMBER() OVER (ORDER BY SALES DESC)". The trailing space in the
        // partition text separates it from ORDER BY.
        var partitionClause = rank.GroupByColumns.Count > 0
            ? $"PARTITION BY {string.Join(", ", rank.GroupByColumns.Select(c => c.Name))} "
            : string.Empty;
        // Column and port names are inserted into the text as they are, with no identifier
        // quoting.
        return Verbatim(
            $"ROW_NUMBER() OVER ({partitionClause}ORDER BY {rank.RankPortName} {orderByDirection})");
    }

    private static SqlCommonTableExpression BuildResultsWithLocalsCte(
        RankTransformationModel rank,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        var items = new List<SqlExpr>();

        // Every input column is carried through unchanged, so the ranking SELECT can still see
        // them after the locals are added.
        foreach (var inputColumn in rank.InputColumns)
        {
            items.Add(Alias(Sql.SingleNameExpr(inputColumn.Name), inputColumn.Name));
        }

        // Each local's expression is dereferenced without a null check, so every local column is
        // assumed to carry an expression.
        foreach (var localCol in LocalColumns(rank))
        {
            var translatedExpr = TranslateWhole(localCol.Expression!, rank, ctx);
            items.Add(Alias(translatedExpr, localCol.Name));
        }

        var sourceDataFrom = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), null);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceDataFrom });

        var body = Sql.SelectBody(null, items.ToArray(), new SqlSelectBodyClause[] { fromClause });
        var innerSelect = Sql.Select(body, null, null, null);

        return Sql.CommonTableExpression(
            Sql.SimpleName("results_with_locals"),
            innerSelect,
            null,
            null,
            true);
    }

    /// <summary>
    /// Translates a Rank column expression, falling back to a bare name when
    /// the translation yields nothing.
    /// </summary>
    private static SqlExpr TranslateWhole(
        string expression,
        RankTransformationModel rank,
        IInfPcEtlIrToSnowflakeContext ctx) =>
        ctx.TranslateExpression(expression, rank.OutputColumns, rank.VariableReferences, ctx.IssueReporterFor(rank.Id))
        ?? Sql.SingleNameExpr(expression);

    private static SqlExpr Verbatim(string rawSql) =>
        Sql.LiteralExpr(Sql.Literal(rawSql, LiteralKind.String));

    /// <summary>
    /// The alias name passes through IdentMultipleLines before becoming the AS target.
    /// </summary>
    private static SqlExpr Alias(SqlExpr expr, string aliasName) =>
        Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(aliasName)), aas: true));
}
