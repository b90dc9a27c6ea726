/*
 * Turns a Sorter transformation into a Snowflake Scripting statement that fills a temp table from
 * an inline query. The Snowflake-context Translate validates the transformation and context types
 * and finds the upstream CTE. It builds a source-data CTE, filtered by any router group condition,
 * and selects the sorter's output columns from it. Distinct, dedup-qualify and order-by pieces
 * come from the base class. The CTE is then inlined, the query is wrapped in a temp-table
 * statement, and issues are attached. The dbt-context overload always throws.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>Snowflake Scripting translator for Sorter transformations.</summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcSorterToSnowflakeTranslator : InfPcSorterTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    protected override ITranslationResult[] Translate(
        InfPcSorterTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // The inherited dbt-context entry point cannot produce output here. Calls must go through
        // the IEtlIrToSnowflakeContext overload below.
        throw new System.NotSupportedException(
            $"{nameof(InfPcSorterToSnowflakeTranslator)} is a Snowflake Scripting translator; "
            + $"invoke it through the {nameof(IEtlIrToSnowflakeContext)} overload.");
    }

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Any other transformation type means dispatch went wrong, so it fails loudly instead of
        // returning an empty result.
        if (transformation is not InfPcSorterTransformation pcSorter)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcSorterToSnowflakeTranslator)} received {transformation.GetType().Name}; "
                + $"dispatch by TypeNameToApplyTo should prevent this.");
        }

        if (context is not IInfPcEtlIrToSnowflakeContext pcCtx)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcSorterToSnowflakeTranslator)} requires an "
                + $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");
        }

        string upstreamCteName = pcCtx.GetUpstreamCteName(pcSorter);
        // Without an upstream CTE the select has no source, so translation stops with the sorter's
        // name in the message.
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new System.InvalidOperationException(
                $"Sorter '{pcSorter.Name}' has no upstream CTE; cannot build inline SQL.");
        }

        // A router group condition resolved for this sorter becomes the WHERE filter of the
        // source-data CTE.
        SqlExpr groupCondition = InfPcRouterGroupConditionResolver.ResolveFor(pcSorter, pcCtx);
        SqlCommonTableExpression sourceCte = EtlSourceDataCteBuilder.BuildSourceDataCte(
            pcCtx,
            pcSorter,
            upstreamCteName,
            aliasWithInputColumnNames: true,
            whereCondition: groupCondition);

        // Each output column is sanitized once. The same text serves as both the selected name and
        // its alias, so keyword-named columns are wrapped identically on both sides.
        SqlExpr[] selectList = pcSorter.OutputColumns
            .Select(column =>
            {
                string columnName = EtlNameUtilities.SanitizeIdentifier(
                    column.Name,
                    wrapIfKeyword: true);

                return Sql.ExprAlias(
                    Sql.SingleNameExpr(Sql.IdentMultipleLines(columnName)),
                    Sql.AsClause(Sql.SimpleName(columnName), true));
            })
            .ToArray();

        // The FROM names SourceDataName, which the source CTE must match. Null clauses are
        // filtered out, so QUALIFY and ORDER BY appear only when their builders return one.
        SqlSelect innerSelect = Sql.Select(
            Sql.SelectBody(
                BuildDistinctStartOptions(pcSorter),
                selectList,
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        true,
                        new SqlFromElement[]
                        {
                            Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName)),
                        }),
                    BuildCaseInsensitiveDedupQualify(pcSorter),
                    BuildOrderByClauseOrNull(pcSorter),
                }.Where(clause => clause != null).ToArray()));

        // The SELECT is first wrapped in a WITH holding the source CTE. It then goes to the
        // pass-through inliner, which may fold that CTE into the query.
        SqlQuery innerQuery = EtlSourceDataCteInliner.InlinePassThroughSourceData(
            Sql.WithCte(innerSelect, null, new SqlWithElement[] { sourceCte }));

        // The temp table is named with the source-qualifier convention from the sorter name. The
        // same name is returned with the statement so later steps can read from it.
        string tempTableName = InfPcInlineNamingConventions.TempTableForSourceQualifier(
            pcSorter.Name);
        ISqlStatement emitted = InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            tempTableName,
            innerQuery);

        // Transaction-scoped sorters still produce SQL, but the statement carries an
        // unsupported-feature issue for this element.
        if (pcSorter.HasTransactionScope)
        {
            emitted = pcCtx.AddIssueToElementForId(
                emitted,
                pcSorter.Id,
                IssueName.Etl_QUERY_QS_UNSUPPORTED_NORVEVEX,
                InfPcSorterTranslatorBase.SorterTransactionScopeArg);
        }

        // A separate issue is attached whenever the base class flags case-insensitive survivor
        // handling for this sorter.
        if (InfPcSorterTranslatorBase.NeedsCaseInsensitiveSurvivorNorvevex(pcSorter))
        {
            emitted = pcCtx.AddIssueToElementForId(
                emitted,
                pcSorter.Id,
                IssueName.Etl_SORTER_CASE_INSENSITIVE_SURVIVOR_NORVEVEX);
        }

        return SnowflakeTranslationResult.FromTempTableStatement(emitted, tempTableName);
    }
}
