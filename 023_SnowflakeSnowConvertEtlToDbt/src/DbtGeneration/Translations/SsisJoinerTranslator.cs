/*
 * Turns an SSIS Merge Join into a dbt intermediate model whose body is a SELECT over the join's
 * left and right inputs. Translate builds a join plan from the transformation and its incoming
 * entities; if planning fails, it logs a warning and emits nothing. Otherwise the plan's
 * projection columns feed the base class's select builder. The ON-condition and FROM-clause
 * overrides keep no shared state and rebuild the plan from the two inputs they are given.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translator for the SSIS Joiner transformation that handles SSIS-specific join semantics.
///
/// Builds the join from the SSIS Merge Join plan: the projected columns, the ON condition
/// and the FROM clause over the left and right inputs.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisJoinerTranslator : BaseJoinerTranslator<SsisJoinerTransformation>
{
    protected override ITranslationResult[] Translate(
        SsisJoinerTransformation transformation,
        IEtlIrToDbtContext context)
    {
        var inputTransformations = context.GetIncomingEntities(transformation);
        // A successful call that still yields a null plan counts as a failure too.
        if (!SsisMergeJoinPlanBuilder.TryBuildJoinPlan(transformation, inputTransformations, out var plan) || plan is null)
        {
            context.Logger.LogWarning(
                "Merge Join {Name} has incomplete or inconsistent metadata",
                transformation.Name);
            // An empty result means this joiner produces no model, and no exception is raised.
            return Array.Empty<ITranslationResult>();
        }

        var body = BuildSelectStatement(
            transformation,
            plan.LeftTransformation,
            plan.RightTransformation,
            SsisMergeJoinPlanBuilder.BuildProjectionColumns(plan),
            context);

        // Every body that gets built is tagged with the merge-join issue, so generated models
        // carry the not-fully-supported marker.
        body = context.AddIssueToElement<SqlSelectBody>(body, IssueName.MERGE_JOIN_NOT_FULLY_SUPPORTED_YET);

        var selectStatement = Sql.Select(body);
        var metadata = new DbtArtifactMetadata();
        var intermediateModel = new IntermediateQueryForDbt(
            selectStatement,
            context.GetModelName(transformation),
            transformation,
            metadata);

        return [intermediateModel];
    }

    protected override SqlExpr BuildOnJoinCondition(
        SsisJoinerTransformation transformation,
        Transformation leftTransformation,
        Transformation rightTransformation,
        IEtlIrToDbtContext ctx)
    {
        // This override receives no plan, so it rebuilds one from just the left and right inputs.
        // A failure here throws rather than logging as Translate does.
        var plan = RequirePlan(transformation, leftTransformation, rightTransformation);
        return SsisMergeJoinPlanBuilder.BuildJoinCondition(plan);
    }

    protected override SqlFromClause GenerateFromClause(
        Transformation leftTransformation,
        Transformation rightTransformation,
        SqlExpr joinCondition,
        IEtlIrToDbtContext ctx,
        SsisJoinerTransformation joinerTransformation)
    {
        var plan = RequirePlan(joinerTransformation, leftTransformation, rightTransformation);
        // Both table references use aliases from the same plan that produced the join condition,
        // so the condition and the FROM clause agree on their names.
        return SsisMergeJoinPlanBuilder.BuildFromClause(
            plan,
            CreateInputRef(ctx, plan.LeftTransformation, joinerTransformation, plan.LeftAlias),
            CreateInputRef(ctx, plan.RightTransformation, joinerTransformation, plan.RightAlias),
            joinCondition);
    }

    /// <summary>
    /// Builds the join plan and throws InvalidOperationException if the plan can't be built or is
    /// null.
    /// </summary>
    private static SsisMergeJoinPlan RequirePlan(
        SsisJoinerTransformation transformation,
        Transformation leftTransformation,
        Transformation rightTransformation)
    {
        if (!SsisMergeJoinPlanBuilder.TryBuildJoinPlan(
                transformation,
                [leftTransformation, rightTransformation],
                out var plan) || plan is null)
        {
            throw new InvalidOperationException(
                $"Merge Join {transformation.Name} has incomplete or inconsistent metadata.");
        }

        return plan;
    }

    /// <summary>
    /// Resolves the input's model name relative to the joiner and looks up its model kind, then
    /// wraps both in an aliased table reference.
    /// </summary>
    private static SqlTableFactor CreateInputRef(
        IEtlIrToDbtContext context,
        Transformation input,
        SsisJoinerTransformation joiner,
        string alias)
        => CreateTableRef(
            context.GetSourceModelNameForRelation(input, joiner),
            context.GetReferencedModelKind(input),
            context,
            alias);
}
