/*
 * Turns an expression transformation into a CTE that selects its output columns from the upstream
 * CTE. Computed columns go through the context's expression translator and are aliased to their
 * sanitized names. Plain columns pass through, and are renamed from their table reference when it
 * differs. A missing upstream CTE, a local column or an untranslatable expression turns the whole
 * element into an unsupported stub.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class ExpressionToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    public override string TypeNameToApplyTo => typeof(ExpressionTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context)
    {
        if (transformation is not ExpressionTransformation expression)
            return UnsupportedStub(transformation, context);

        // The upstream CTE is the FROM source, so without it there is nothing to select from.
        var upstreamCteName = context.GetUpstreamCteName(transformation);

        if (string.IsNullOrEmpty(upstreamCteName))
        {
            context.Logger.LogWarning("Expression {Name} has no upstream CTE; emitting unsupported stub", transformation.Name);
            return UnsupportedStub(transformation, context);
        }

        var cteName = context.GenerateCteName(transformation);

        var selectItems = new List<SqlExpr>();

        // The select list keeps OutputColumns order. The first column that fails aborts the whole
        // transformation instead of emitting a partial projection.
        foreach (var outputCol in expression.OutputColumns)
        {
            var selectItem = TranslateColumn(outputCol, context, expression);
            if (selectItem is null)
            {
                context.Logger.LogWarning(
                    "Failed to translate column {Column} in Expression {Name}; emitting unsupported stub",
                    outputCol.Name, transformation.Name);
                return UnsupportedStub(transformation, context);
            }

            selectItems.Add(selectItem);
        }

        var from = CreateCteReference(upstreamCteName);
        var selectQuery = CreateSimpleSelect(selectItems, from);

        var cte = CreateCte(cteName, selectQuery);
        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Returns null for local columns and for expressions that fail to translate, and Translate
    /// turns either case into a stub.
    /// </summary>
    private SqlExpr? TranslateColumn(
        Column outputCol,
        IEtlIrToSnowflakeContext context,
        ExpressionTransformation transformation)
    {
        var sanitizedName = EtlNameUtilities.SanitizeIdentifier(outputCol.Name, true);

        if (outputCol is ColumnExpression colExpr
            && !string.IsNullOrEmpty(colExpr.Expression))
        {
            // A local column with an expression returns null, which makes the caller stub the
            // entire transformation.
            if (colExpr.IsLocal)
                return null;

            // All of the transformation's output columns are passed as the column context, and the
            // other two arguments are null.
            var translated = context.TranslateExpression(
                colExpr.Expression,
                transformation.OutputColumns,
                null,
                null);

            if (translated is null)
                return null;

            return Sql.ExprAlias(translated, Sql.AsClause(Sql.SimpleName(sanitizedName), true));
        }

        var expr = Sql.SingleNameExpr(sanitizedName);

        // When the source reference differs from the name, the reference is aliased to the name,
        // i.e. reference AS name.
        if (!string.IsNullOrEmpty(outputCol.TableColumnReference)
            && outputCol.TableColumnReference != outputCol.Name)
        {
            // The comparison above uses the raw names. Sanitizing is applied only afterwards,
            // separately to the source and to the alias.
            var sanitizedSource = EtlNameUtilities.SanitizeIdentifier(outputCol.TableColumnReference, true);
            return Sql.ExprAlias(Sql.SingleNameExpr(sanitizedSource), Sql.AsClause(Sql.SimpleName(sanitizedName), true));
        }

        // With no reference, or a reference equal to the name, the sanitized name is selected
        // bare.
        return expr;
    }
}
