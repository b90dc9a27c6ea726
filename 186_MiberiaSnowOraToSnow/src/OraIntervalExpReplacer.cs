/*
 * Handles interval literals whose qualifier has a To part, as long as the parent is not a binary
 * operation. Literals whose decoration marks them as qualified are skipped. Inside an insert
 * VALUES constructor, the literal is rebuilt as a target interval literal string from its
 * qualifier, value and sign. Anywhere else, the original node is kept and flagged with
 * NoIntervalEquivalent.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Sustitutes a-day-to-hour Oracle interval to a Snow literal one.
/// </summary>
[Export ("Ora->Snow", typeof (IExtensibleAstDelegate))]
public class OraIntervalExpReplacer : OraSingleReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, OraToSnowContext>
{
    protected override bool IsApplicable (SqlIntervalLiteral node, OraToSnowContext context)
    {
        var intervalQualifier = node.IntervalQualifier.Value;
        // The binary-operation check makes this class and the inside-binary replacer mutually
        // exclusive for the same node.
        if (intervalQualifier != null && intervalQualifier.To.HasValue && context.Parent is not SqlBinaryOperation)
        {
            return !OraDecorations.GetDecorationQualifiedToIntervalLiteral (node, context.ItemInstance);
        }
        return false;
    }

    protected override SqlLiteralExpr NewNode(SqlIntervalLiteral node, OraToSnowContext ctx) 
    {
        SqlLiteralExpr sqlExpr;
        if (ctx.Parent is OraInsertValuesConstructor)
        {
            OraIntervalLiteralUtils.GetMainPartsOfInterval (node, out var curQualifier, out var curValue, out var curSign);

            var literal = OraIntervalLiteralUtils.GenerateSfIntervalLiteral (curQualifier, curValue, curSign);

            var sfLiteral = Sql.Literal (literal);

            sqlExpr = Sql.LiteralExpr (sfLiteral);
        }
        else 
        {
            // The node is returned as is, so only the EWI decoration changes.
            sqlExpr = node;            
            EwiProcessor.AddEwiDecoration(sqlExpr, ctx, IssueName.NoIntervalEquivalent, default, string.Empty);
        }

        return sqlExpr;
    }
}
