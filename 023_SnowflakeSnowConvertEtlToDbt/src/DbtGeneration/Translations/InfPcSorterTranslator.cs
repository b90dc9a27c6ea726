using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcSorterTranslator : InfPcSorterTranslatorBase
{
    private const string SortedCteName = "sorted";

    /// <inheritdoc />
    protected override ITranslationResult[] Translate(
        InfPcSorterTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // CTE 1: Wrap the upstream source as this sorter's SourceData.
        var sourceDataCte = CreateCteFromInput(transformation, ctx);

        // Build the sorted SELECT: source / DISTINCT list / optional QUALIFY.
        var sortedSelect = BuildSortedSelect(transformation);

        // CTE 2: "sorted" holding the sort output.
        var sortedCte = Sql.CommonTableExpression(
            Sql.SimpleName(SortedCteName),
            sortedSelect, aas: true);

        // Final SELECT: SELECT * FROM sorted.
        var selectClause = Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SortedCteName))]);
        // ORDER BY goes on the outer SELECT because row order inside a CTE is not kept by the
        // final query.
        var orderByClauseOrNull = BuildOrderByClauseOrNull(transformation);
        var bodyClauses = new List<SqlSelectBodyClause> { selectClause };
        if (orderByClauseOrNull != null)
        {
            bodyClauses.Add(orderByClauseOrNull);
        }

        // The outer SELECT always projects `*`, so the output columns are whatever the sorted CTE
        // yields.
        var selectBody = Sql.SelectBody(
            columns: [Sql.SingleNameExpr(Sql.Ident("*"))],
            selectBodyClauses: [.. bodyClauses]);
        var finalSelect = Sql.Select(selectBody);

        // SourceData must come before sorted, since the sorted CTE reads from SourceData by name.
        var finalWithCte = Sql.WithCte(finalSelect, null, [sourceDataCte, sortedCte]);
        // Both issues may be attached; each call returns a new element that replaces finalWithCte.
        if (transformation.HasTransactionScope)
        {
            // Sorter inside a TransactionScope: the issue is attached on the synthetic WITH CTE.
            finalWithCte = ctx.AddIssueToElement(finalWithCte, EtlIssues.ElementHasTransactionScope,
                SorterTransactionScopeArg);
        }

        if (NeedsCaseInsensitiveSurvivorNorvevex(transformation))
        {
            // The QUALIFY-based dedup on a case-sensitive tie-breaker may pick a different row
            // when ties differ only in case. Attached to the synthetic WITH CTE as well.
            finalWithCte = ctx.AddIssueToElement(finalWithCte, EtlIssues.CaseSensitiveSurvivorTie);
        }

        var modelName = ctx.GetModelName(transformation);
        // The model is always materialized as a table.
        var metadata = new DbtArtifactMetadata(Materialization: DbtModelMaterialization.Table);
        return [
            new IntermediateQueryForDbt(
                SqlQueryAst: finalWithCte,
                TransformationName: modelName,
                Transformation: transformation,
                Metadata: metadata)
        ];
    }

    private static SqlSelect BuildSortedSelect(InfPcSorterTransformation transformation)
    {
        var startWithDistinctOrNull = BuildDistinctStartOptions(transformation);
        var qualifyOrNull = BuildCaseInsensitiveDedupQualify(transformation);
        // With Distinct, only the output columns are listed, so DISTINCT compares just those
        // columns; otherwise `*` passes every column through.
        var selectList = transformation.Distinct
            ? transformation.OutputColumns.Select(col => Sql.SingleNameExpr(Sql.Ident(col.Name))).ToArray()
            : [Sql.SingleNameExpr(Sql.Ident("*"))];

        var fromSource = Sql.FromClause(true, [Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName))]);
        // QUALIFY is added only when the case-insensitive dedup applies, and it must follow FROM.
        SqlSelectBodyClause[] bodyClauses = qualifyOrNull == null
            ? [fromSource]
            : [fromSource, qualifyOrNull];

        var selectBody = Sql.SelectBody(
            startWithDistinctOrNull,
            selectList,
            bodyClauses);
        return Sql.Select(selectBody);
    }
}
