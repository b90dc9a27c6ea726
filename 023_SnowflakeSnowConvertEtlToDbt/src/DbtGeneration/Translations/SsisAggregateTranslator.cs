/*
 * Translates an SSIS aggregate transformation into one intermediate dbt query. The
 * transformation's input becomes a CTE, and the aggregate SELECT reads FROM SourceDataName. The
 * model name is taken from the context. Comparison flags that differ from the default are attached
 * to the query as an issue instead of being translated.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SsisAggregateTranslator : BaseGenericTransformationTranslator<SsisAggregateTransformation>
    {
        protected override ITranslationResult[] Translate(
            SsisAggregateTransformation transformation,
            IEtlIrToDbtContext ctx
        )
        {
            var columns = transformation.AggregateColumns;
            // A null or empty column list produces no artifact at all, not an empty query.
            if (columns == null || columns.Count == 0)
            {
                return Array.Empty<ITranslationResult>();
            }

            // The CTE is built from the input first, and the WITH then wraps the aggregate SELECT,
            // whose FROM names SourceDataName.
            var cte = CreateCteFromInput(transformation, ctx);
            var body = SsisAggregatePlanBuilder.BuildSelect(columns, SourceDataName);
            var query = Sql.WithCte(body, cTEs: new SqlWithElement[] { cte });
            if (transformation.HasNonDefaultComparisonFlags)
            {
                // The aggregate comparison flags are not modelled by the native DBT path.
                query = ctx.AddIssueToElement(
                    query,
                    SnowConvert.Constants.Issues.UnknownEtlElement,
                    SsisAggregatePlanBuilder.ComparisonFlagsIssueArgument
                );
            }

            var model = ctx.GetModelName(transformation);
            return new ITranslationResult[]
            {
                new IntermediateQueryForDbt(
                    query,
                    model,
                    transformation,
                    new DbtArtifactMetadata()
                ),
            };
        }
    }
}
