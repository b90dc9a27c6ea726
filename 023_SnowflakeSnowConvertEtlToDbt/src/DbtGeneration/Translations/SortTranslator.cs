/*
 * Turns a Sort transformation into an intermediate dbt query. It first gets a plan from
 * SortPlanBuilder. When the plan keeps the result shape, the sort is removed from the DAG and
 * produces no SQL. Otherwise it selects the projected columns from a CTE over the input. It adds
 * duplicate elimination when that is requested, and flags non-default comparison flags for
 * collation review.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates Sort transformations to CTE-only proposals.
/// Plain bypass sorts do not emit SQL and are rewired in the DAG for downstream CTE references.
/// Distinct sorts emit duplicate elimination.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SortTranslator : BaseGenericTransformationTranslator<SortTransformation>
{
    protected override ITranslationResult[] Translate(SortTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var plan = SortPlanBuilder.BuildPlan(transformation, ctx);
        if (plan.IsResultShapePreserving)
        {
            // Moves the sort's outgoing edges onto its upstream node and remaps downstream
            // references, so those nodes read the upstream CTE directly; the empty result means no
            // model is emitted.
            SortPlanBuilder.BypassInDag(transformation, ctx);
            return [];
        }

        var cte = CreateCteFromInput(
            transformation,
            ctx);

        var projectionColumns = SortPlanBuilder.BuildProjectionColumns(plan);
        // Reads from the CTE named SourceDataName, which CreateCteFromInput defines.
        var fromClause = BaseEtlElementTranslator.Sql.FromClause(
            true,
            new SqlFromElement[] { BaseEtlElementTranslator.Sql.TableOrQueryFactor(BaseEtlElementTranslator.Sql.SimpleName(BaseEtlElementTranslator.Sql.Ident(SourceDataName))) });

        var clauses = new List<SqlSelectBodyClause>
        {
            fromClause
        };
        if (plan.EliminateDuplicates)
        {
            // QUALIFY with ROW_NUMBER keeps one row per group of equal sort-key values, and ORDER
            // BY then orders the rows by the same keys.
            clauses.Add(SortPlanBuilder.BuildQualifyClause(plan));
            clauses.Add(SortPlanBuilder.BuildOrderByClause(plan));
        }

        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(null, projectionColumns, clauses.ToArray());
        var selectStatement = BaseEtlElementTranslator.Sql.Select(selectBody);
        var query = BaseEtlElementTranslator.Sql.WithCte(selectStatement, null, new SqlWithElement[] { cte });

        // The warning is attached to the finished query, so it covers the whole statement.
        if (plan.RequiresComparisonFlagsReview)
        {
            query = ctx.AddIssueToElement(
                query,
                Miberia.Snow.Issues.IssueName.CollationWarning,
                SortPlanBuilder.ComparisonFlagsIssueArgument);
        }

        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(
            null, null, null, null, null, null, null, null, null, null, null, null, false, null, null, null, true);
        // A non-bypassed sort yields exactly one intermediate query, named after the
        // transformation.
        return [new IntermediateQueryForDbt(query, modelName, transformation, metadata)];
    }
}
