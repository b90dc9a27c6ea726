/*
 * Rewrites a BigQuery labels option, written as an array literal of key-value pairs, into a tag
 * option on the converted object.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQLabelsOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "labels";

    /// <summary>
    /// Only a labels value given as an array-literal argument qualifies, and only when
    /// BQDecorations.ShouldTransformLabels allows it for this parent and item.
    /// </summary>
    protected override bool CustomIsApplicable(SqlNameExprValue node, ToSnowContext context)
    {
        return node.Value.Value is SqlArgument argument && argument.Expr is BQArrayLiteralExpr && BQDecorations.ShouldTransformLabels(context.Parent, context.ItemInstance);
    }

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        var arrayLiteralExpr = (BQArrayLiteralExpr)((SqlArgument)node.Value.Value).Expr;
        var listExpr = new ArrayList<SqlNameExprValue>();
        // Elements that are not parenthesized pairs are skipped, so an array with no such elements
        // yields an empty tag list.
        foreach (var item in arrayLiteralExpr.Expressions.OfType<SqlParenthesizedExpr>())
        {
            var label = item.GetLabel();
            // Any single quote still left after RemoveMultipleQuotes is backslash-escaped and the
            // text is then wrapped in double quotes, so a value o'k becomes "o\'k".
            var formatted1 = LiteralEmitterUtils.RemoveMultipleQuotes(label.Item1).Replace("'", "\\'");
            var formatted2 = LiteralEmitterUtils.RemoveMultipleQuotes(label.Item2).Replace("'", "\\'");
            listExpr.Add(Sql.NameExprValue(Sql.SimpleName($"\"{formatted1}\""), true, Sql.SingleNameExpr($"\"{formatted2}\"")));
        }
        return Sf.WithTagOption(listExpr);
    }
}
