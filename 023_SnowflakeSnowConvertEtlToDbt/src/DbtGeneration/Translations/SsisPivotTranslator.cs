/*
 * Translates an SSIS Pivot transformation into a single intermediate dbt query. The query has a
 * CTE over the input, a SELECT list built from the pivot column plan, and a GROUP BY over the
 * passthrough and set-key columns. If the plan is empty or the pivot key name is missing, an EWI
 * is registered and no result is returned. Otherwise the query is tagged with issues and wrapped
 * with its model name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// The MEF export registers this class under the translator interface so composition can find it.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisPivotTranslator : BaseGenericTransformationTranslator<SsisPivotTransformation>
{
    protected override ITranslationResult[] Translate(SsisPivotTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var pivotColumns = transformation.PivotColumns;

        // Without a column plan or a pivot key the model cannot be generated: report it and skip.
        if (pivotColumns == null || pivotColumns.Count == 0 || string.IsNullOrEmpty(transformation.PivotKeyColumnName))
        {
            ctx.AssessmentReportsServiceForContainer.RegisterEwi(ctx.GetModelName(transformation), EtlIssues.PivotDynamicNotGenerated, "Microsoft.Pivot");
            return Array.Empty<ITranslationResult>();
        }

        // Ensure the input CTE is materialised (same pattern as Sort / Aggregate).
        var inputCte = CreateCteFromInput(transformation, ctx);

        // The select list comes entirely from the column plan plus the pivot key name.
        var selectColumns = SsisPivotPlanBuilder.BuildDbtSelectColumns(pivotColumns, transformation.PivotKeyColumnName, ctx);

        // FROM "{{ ref('<input>') }}"
        var sourceTable = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));
        var fromClause = Sql.FromClause(true, [sourceTable]);

        // GROUP BY the non-aggregated columns
        var groupByOrdinals = pivotColumns
            .Where(c => c.Role is PivotColumnRole.Passthrough or PivotColumnRole.SetKey)
            .ToList();

        var bodyClauses = new List<SqlSelectBodyClause> { fromClause };
        // When the plan has no Passthrough or SetKey columns, no GROUP BY is emitted.
        if (groupByOrdinals.Count > 0)
        {
            bodyClauses.Add(SsisPivotPlanBuilder.BuildDbtGroupByClause(groupByOrdinals));
        }

        var selectBody = Sql.SelectBody(null, selectColumns, bodyClauses.ToArray());
        var select = Sql.Select(selectBody);

        // Attach the input CTE to CompoundSelect
        var query = Sql.WithCte(select, null, (SqlWithElement[])[inputCte]);

        if (transformation.PassThroughUnmatchedPivotKeys)
        {
            query = ctx.AddIssueToElement(query, EtlIssues.PivotPassThroughUnmatchedKeys);
        }

        // This issue is attached unconditionally, after the optional unmatched-keys issue, so both
        // can appear on one query.
        query = ctx.AddIssueToElement(query, EtlIssues.PivotToDbtNotSupported);

        var modelName = ctx.GetModelName(transformation);

        var metadata = new DbtArtifactMetadata();

        var queryForDbt = new IntermediateQueryForDbt(query, modelName, transformation, metadata);

        // Each valid pivot yields exactly one result.
        return new ITranslationResult[] { queryForDbt };
    }
}
