/*
 * Turns a transformation with no real translation into a CTE that selects NULL for each of its
 * output columns. The result keeps the downstream column layout, so later steps can still
 * reference those columns. The CTE is tagged with the transformation's not-converted issue, and
 * the transformation is recorded as NotSupported in the assessment report.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an unsupported transformation to a <c>SELECT</c> of NULL literals that mirror
/// the output columns, projected from the upstream CTE.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class UnsupportedToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(UnsupportedTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not UnsupportedTransformation unsupported)
        {
            return UnsupportedStub(transformation, context);
        }

        // The CTE name comes from the context, keyed by transformation id, so later lookups of
        // this transformation resolve to the same name.
        var cteName = context.GenerateCteName(transformation);
        var nullColumns = BuildNullColumns(unsupported);

        // With no output columns, a single NULL aliased unsupported_placeholder keeps the SELECT
        // list non-empty.
        if (nullColumns.Length == 0)
        {
            nullColumns = new SqlExpr[] { Sql.ExprAlias(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), Sql.AsClause(Sql.SimpleName("unsupported_placeholder"), aas: true)) };
        }

        var upstreamCteName = context.GetUpstreamCteName(transformation);
        SqlSelect nullSelect;
        // With an upstream CTE the NULLs are selected FROM it; with none, such as a source node,
        // the SELECT has no FROM clause.
        if (upstreamCteName is not null)
        {
            var cteReference = CreateCteReference(upstreamCteName);
            nullSelect = CreateSimpleSelect(nullColumns, cteReference);
        }
        else
        {
            var selectBody = Sql.SelectBody(null, nullColumns);
            nullSelect = Sql.Select(selectBody);
        }

        var cte = CreateCte(cteName, nullSelect);

        // The issue code and arguments come from the transformation itself and are attached to the
        // CTE for its id.
        cte = context.AddIssueToElementForId(cte, transformation.Id,
            unsupported.IssueCodeForNotConverted,
            unsupported.IssueArgs.ToArray());

        context.AssessmentReportsServiceForContainer.RegisterStatus(transformation.Id, EtlReplatformStatus.NotSupported);

        return SnowflakeTranslationResult.FromCte(cte);
    }

    private static SqlExpr[] BuildNullColumns(UnsupportedTransformation transformation)
    {
        // Each output column becomes NULL AS its sanitized name; for example, a column "Total"
        // yields NULL AS the sanitized form of Total.
        return transformation.OutputColumns.Select(col =>
            (SqlExpr)Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.AsClause(
                    Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name)),
                    aas: true)))
            .ToArray();
    }
}
