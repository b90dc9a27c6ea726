/*
 * Converts a raw bytes literal into a BASE64_ENCODE call. Its single argument is the literal's raw
 * text, produced by the injected string-literal helper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRawBytesLiteralExprReplacer : SingleReplaceAstDelegate<BQRawBytesLiteralExpr, SqlFunctionExpr, BQToSnowContext>
{
    private readonly IBQStringLiteralUtils BQStringLiteralUtils;

    [ImportingConstructor]
    public BQRawBytesLiteralExprReplacer([Import(AllowDefault = true)] IBQStringLiteralUtils bqStringLiteralUtils)
    {
        BQStringLiteralUtils = bqStringLiteralUtils;
    }

    protected override SqlFunctionExpr NewNode(BQRawBytesLiteralExpr node, BQToSnowContext ctx)
    {
        // Substring(2) skips the two-character prefix, so a literal written rb'..' reaches the
        // helper as '..'. The helper is imported with AllowDefault, so construction succeeds even
        // without an export.
        var rawLiteral = BQStringLiteralUtils.GetRawLiteral(node.LiteralValue.Text.Substring(2));
        SqlArgumentList arguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(rawLiteral))
        });
        return Sql.FunctionExpr(Sql.SingleNameExpr("BASE64_ENCODE"), arguments);
    }
}
