/*
 * Turns an unpivot transformation with several target columns into one intermediate dbt query: a
 * plan is built from the transformation, the input becomes a CTE, and the plan's query is placed
 * under a WITH clause holding that CTE.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class UnpivotWithMultipleTargetColumnsTranslator : BaseGenericTransformationTranslator<UnpivotWithMultipleTargetColumns>
{
    protected override ITranslationResult[] Translate(UnpivotWithMultipleTargetColumns transformation, IEtlIrToDbtContext ctx)
    {
        var unpivotPlan = SsisUnpivotPlanBuilder.BuildPlan(transformation);
        var initialCte = CreateCteFromInput(transformation, ctx);
        // The plan's query reads from SourceDataName, and the input CTE is the only entry in the
        // WITH clause.
        var unpivotNotQuery = Sql.WithCte(SsisUnpivotPlanBuilder.BuildQuery(unpivotPlan, SourceDataName), cTEs: (SqlWithElement[])[initialCte]);
        var modelName = ctx.GetModelName(transformation);

        return
        [
            new IntermediateQueryForDbt(unpivotNotQuery, modelName, transformation, new DbtArtifactMetadata())
        ];
    }
}
