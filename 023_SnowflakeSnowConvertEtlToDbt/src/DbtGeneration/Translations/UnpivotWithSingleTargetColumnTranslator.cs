/*
 * Translates a single-target-column unpivot into one intermediate dbt query. A plan built from the
 * transformation drives an unpivot query that reads the transformation's input through a CTE. The
 * query is registered under the context's model name.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates UnpivotWithSingleTargetColumn transformation from SSIS to dbt
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class UnpivotWithSingleTargetColumnTranslator
    : BaseGenericTransformationTranslator<UnpivotWithSingleTargetColumn>
{
    protected override ITranslationResult[] Translate(
        UnpivotWithSingleTargetColumn transformation,
        IEtlIrToDbtContext ctx)
    {
        // The plan is built first because BuildQuery consumes it. The query reads its input by
        // SourceDataName, and the WITH below attaches cteFromInput as its only CTE.
        var plan = SsisUnpivotPlanBuilder.BuildPlan(transformation);

        var cteFromInput = CreateCteFromInput(transformation, ctx);
        var unpivotQuery = SsisUnpivotPlanBuilder.BuildQuery(plan, SourceDataName);
        var selectWithCte = Sql.WithCte(unpivotQuery, cTEs: new SqlWithElement[] { cteFromInput });

        var modelName = ctx.GetModelName(transformation);
        return new ITranslationResult[] {
            new IntermediateQueryForDbt(selectWithCte, modelName, transformation, new DbtArtifactMetadata())
        };
    }
}
