/*
 * Turns an SSIS Sort component into a CTE that reads the upstream CTE. It adds a QUALIFY clause
 * when the plan drops duplicate rows, and an ORDER BY clause when the plan has sort keys. The plan
 * from SortPlanBuilder drives the projection, both optional clauses and which review issues are
 * attached to the CTE. A transformation of another type, or one with no upstream CTE, becomes the
 * unsupported stub instead.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisSortToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// Shared SQL AST builder used for every node this translator emits.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public string TypeNameToApplyTo => typeof(SortTransformation).FullName;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        // Anything that is not a SortTransformation becomes the unsupported stub rather than
        // raising an error.
        if (transformation is not SortTransformation sort)
        {
            return SsisUnsupportedSqlHelper.Generate(transformation, context);
        }

        // A null or empty name leaves no relation to select from, so the sort cannot be expressed.
        var upstreamCteName = context.GetUpstreamCteName(sort);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            context.Logger.LogWarning("Sort {Name} has no upstream CTE; emitting unsupported stub", sort.Name);
            return SsisUnsupportedSqlHelper.Generate(transformation, context);
        }

        var plan = SortPlanBuilder.BuildPlan(sort, context);
        var cteName = context.GenerateCteName(sort);
        // Clauses are listed as FROM, then QUALIFY, then ORDER BY, which is the order Snowflake
        // requires when all three are present.
        var clauses = new List<SqlSelectBodyClause>
        {
            Sql.FromClause(
                true,
                new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) },
                default)
        };

        if (plan.DeduplicatesRows)
        {
            clauses.Add(SortPlanBuilder.BuildQualifyClause(plan));
        }

        if (plan.SortKeys.Count > 0)
        {
            clauses.Add(SortPlanBuilder.BuildOrderByClause(plan));
        }

        var selectBody = Sql.SelectBody(
            null,
            SortPlanBuilder.BuildProjectionColumns(plan),
            clauses.ToArray());
        var query = Sql.Select(selectBody);
        var cte = Sql.CommonTableExpression(Sql.SimpleName(cteName), query);
        // Each call's result replaces cte, so when both flags are set the CTE carries both issues.
        if (plan.RequiresComparisonFlagsReview)
        {
            cte = context.AddIssueToElementForId(cte, sort.Id, IssueName.Tran_SortGenerated, "Microsoft.Sort NewComparisonFlags");
        }

        if (plan.RequiresDedupSurvivorReview)
        {
            cte = context.AddIssueToElementForId(cte, sort.Id, IssueName.DedupCompanionReviewRequired);
        }

        return SnowflakeTranslationResult.FromCte(cte);
    }
}
