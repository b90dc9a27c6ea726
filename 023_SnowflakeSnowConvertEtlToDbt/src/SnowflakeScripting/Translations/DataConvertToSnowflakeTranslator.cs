/*
 * Turns a data-conversion transformation into a CTE that selects from its upstream CTE. Input
 * columns not overwritten by a conversion are passed through first. Each conversion then follows
 * as a converted value aliased to its target name. Conversions with untranslated dispositions get
 * issue markers attached. If the element has the wrong type or no upstream CTE, an unsupported
 * stub is returned instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Exported through MEF, so the translator is found by discovery rather than by direct
/// construction.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class DataConvertToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo =>
        typeof(DataConversionTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context
    )
    {
        if (transformation is not DataConversionTransformation dcTransformation)
        {
            return UnsupportedStub(transformation, context);
        }

        string upstreamCteName = context.GetUpstreamCteName(transformation);

        // Without an upstream CTE there is no FROM source to select from.
        if (upstreamCteName == null)
        {
            return UnsupportedStub(transformation, context);
        }

        string cteName = context.GenerateCteName(transformation);

        // Names are matched case-insensitively. An input column named "amount" is therefore
        // dropped when a conversion targets "Amount", so the output never holds both.
        var convertedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var colConv in dcTransformation.ColumnConversions)
        {
            // The target name takes priority over Name, the same fallback used for the alias
            // below.
            string cn = colConv.TargetName ?? colConv.Name;
            if (!string.IsNullOrEmpty(cn))
            {
                convertedNames.Add(cn);
            }
        }

        var columnExpressions = new List<SqlExpr>();

        foreach (var inputCol in dcTransformation.InputColumns)
        {
            if (!convertedNames.Contains(inputCol.Name))
            {
                columnExpressions.Add(Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(inputCol.Name)));
            }
        }

        foreach (var conv in dcTransformation.ColumnConversions)
        {
            string sourceName = EtlNameUtilities.SanitizeIdentifier(conv.SourceName ?? conv.Name);

            // A factory is passed rather than a built node, so BuildValue receives the
            // source-column reference through a callback.
            SqlExpr valueExpr = DataConvertDispositionRules.BuildValue(conv, () => Sql.SingleNameExpr(sourceName), false);

            string aliasName = EtlNameUtilities.SanitizeIdentifier(conv.TargetName ?? conv.Name);
            SqlExpr expr = Sql.ExprAlias(
                valueExpr,
                Sql.AsClause(Sql.SimpleName(aliasName), true)
            );

            foreach (var disposition in DataConvertDispositionRules.GetUntranslatedDispositions(conv))
            {
                // Each untranslated disposition wraps the current expression again, so several
                // issues stack on one aliased column.
                expr = context.AddIssueToElementForId(expr, dcTransformation.Id,
                    IssueName.SSISDataConversionUntranslated,
                    disposition.Kind.ToString().ToUpperInvariant(), disposition.Disposition, aliasName);
            }

            columnExpressions.Add(expr);
        }

        // The upstream CTE name is used unqualified and without an alias.
        var fromSource = CreateCteReference(upstreamCteName);

        SqlSelect selectStatement = CreateSimpleSelect(columnExpressions, fromSource);

        SqlCommonTableExpression cte = CreateCte(cteName, selectStatement);

        return SnowflakeTranslationResult.FromCte(cte);
    }
}
