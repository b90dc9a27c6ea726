/*
 * Translates an SSIS merge join into a CTE that joins the CTEs of its two upstream elements.
 * Translate collects the join's inputs from the pipeline graph and lets SsisMergeJoinPlanBuilder
 * choose the left and right inputs and their aliases. It then resolves their CTE names through the
 * context and builds the SELECT from the plan. If the element is not a joiner, the plan cannot be
 * built or either CTE name is blank, it returns FallbackToDbt instead of a CTE. Every CTE it does
 * return carries the artificial sender id issue.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisMergeJoinToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(SsisJoinerTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not SsisJoinerTransformation mergeJoin)
            return SnowflakeTranslationResult.FallbackToDbt();

        // The inputs are the From elements of every edge that ends at this join. Null elements are
        // dropped, and Distinct keeps an element once even when several edges start from it.
        var incomingtransformations = context.DagPipeline.Edges
            .Where(edge => edge.To?.Element == mergeJoin)
            .Select(edge => edge.From?.Element)
            .Where(element => element is not null)
            .Select(element => element!)
            .Distinct()
            .ToList();

        if (!SsisMergeJoinPlanBuilder.TryBuildJoinPlan(
                mergeJoin,
                incomingtransformations,
                out var joinPlan)
            || joinPlan is null)
        {
            context.Logger.LogWarning("Merge Join {Name} has incomplete or inconsistent metadata; emitting unsupported stub", mergeJoin.Name);
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var leftCteName = context.GetCteName(joinPlan.LeftTransformation.Id);
        var rightCteName = context.GetCteName(joinPlan.RightTransformation.Id);

        // Both sides need a resolved CTE name, because the join refers to each side by that name.
        if (string.IsNullOrWhiteSpace(leftCteName) || string.IsNullOrWhiteSpace(rightCteName))
        {
            context.Logger.LogWarning("Merge Join {Name} could not resolve both upstream CTEs; emitting unsupported stub", mergeJoin.Name);
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var leftFactor = BuildCteReference(leftCteName, joinPlan.LeftAlias);
        var rightFactor = BuildCteReference(rightCteName, joinPlan.RightAlias);

        var selectSql = Sql.Select(SsisMergeJoinPlanBuilder.BuildJoinSelect(joinPlan, leftFactor, rightFactor));

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(context.GenerateCteName(mergeJoin)),
            selectSql,
            null,
            null,
            true);

        cte = context.AddIssueToElementForId(cte, mergeJoin.Id, IssueName.SsisMergeJoinArtificialSenderIdRenamed);

        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Builds a FROM item of the form cteName AS alias.
    /// </summary>
    private static SqlTableFactor BuildCteReference(string cteName, string alias)
    {
        var factor = Sql.TableOrQueryFactor(
            Sql.SimpleName(cteName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(true, Sql.SimpleName(alias)) });

        return factor;
    }
}
