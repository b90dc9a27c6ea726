/*
 * Replaces string literals marked as empty strings of JSON or variant type with a TO_VARIANT('')
 * call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Delegate in charge of the replacement of marked empty string that represent a variant with a TO_VARIANT call
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
public class TSqlEmptyStringAsVariantReplacer : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Options;

    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
    {
        var literalDatatype = TSqlDecorations.IsMarkedAsDataTypeEmptyString(node, context.ItemInstance);
        // Null when the literal carries no empty-string marker, so unmarked literals are never
        // rewritten.
        var literalType = literalDatatype?.Value;
        return literalType is not null
               && (literalType == SqlType.Json || literalType == SqlType.VariantType);
    }

    protected override SqlExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        // Builds a fresh empty-string argument instead of reusing the matched node, so the result
        // is always TO_VARIANT('') whatever the literal's text.
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TO_VARIANT"),
            Sql.ArgumentList(
                new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty))) }));
    }
}
