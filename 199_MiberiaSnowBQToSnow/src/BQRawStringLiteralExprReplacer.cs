/*
 * Converts a raw string literal into a plain literal expression holding its raw text, produced by
 * the injected string-literal helper.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRawStringLiteralExprReplacer : SingleReplaceAstDelegate<BQRawStringLiteralExpr, SqlLiteralExpr, BQToSnowContext>
{
    private readonly IBQStringLiteralUtils BQStringLiteralUtils;

    [ImportingConstructor]
    public BQRawStringLiteralExprReplacer([Import(AllowDefault = true)] IBQStringLiteralUtils bqStringLiteralUtils)
    {
        BQStringLiteralUtils = bqStringLiteralUtils;
    }

    protected override SqlLiteralExpr NewNode(BQRawStringLiteralExpr node, BQToSnowContext ctx)
    {
        // Substring(1) drops the one-character raw prefix, so r'a\n' reaches the helper as 'a\n'.
        return Sql.LiteralExpr(BQStringLiteralUtils.GetRawLiteral(node.LiteralValue.Text.Substring(1)));
    }
}
