/*
 * Turns an SSIS aggregate transformation into a single Snowflake CTE. The CTE's SELECT is built by
 * SsisAggregatePlanBuilder and reads from the upstream element's CTE. Any shape the builder cannot
 * reproduce goes to the unsupported stub helper instead. Comparison flags that differ from the
 * default still produce the CTE, with an issue attached.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates a Microsoft.Aggregate transformation into a Snowflake SQL CTE.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisAggregateToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public string TypeNameToApplyTo => typeof(SsisAggregateTransformation).FullName!;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not SsisAggregateTransformation agg)
            return SsisUnsupportedSqlHelper.Generate(transformation, context);

        // Only a single-output aggregate is translated, and it needs at least one aggregate
        // column, all reproducible by the plan builder; two outputs or an empty column list, for
        // example, become a stub.
        if (agg.OutputCount > 1
            || agg.AggregateColumns.Count == 0
            || !SsisAggregatePlanBuilder.IsReproducible(agg.AggregateColumns))
            return SsisUnsupportedSqlHelper.Generate(agg, context);

        // A null or empty upstream name leaves nothing to select from, so the stub is returned.
        var inputCteName = context.GetUpstreamCteName(agg);
        if (string.IsNullOrEmpty(inputCteName))
            return SsisUnsupportedSqlHelper.Generate(agg, context);

        var cteName = context.GenerateCteName(agg);
        var selectSql = SsisAggregatePlanBuilder.BuildSelect(agg.AggregateColumns, inputCteName);

        var cteSql = Sql.CommonTableExpression(Sql.SimpleName(cteName), selectSql, null, null, true);
        if (agg.HasNonDefaultComparisonFlags)
        {
            // Surfaced as an issue rather than fatal.
            cteSql = context.AddIssueToElementForId(cteSql, agg.Id,
                IssueName.SSISTransformationAttributeNotSupported,
                "Microsoft.Aggregate AggregationComparisonFlags");
        }

        return SnowflakeTranslationResult.FromCte(cteSql);
    }
}
