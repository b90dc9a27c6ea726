/*
 * Replaces a typed JSON literal, such as JSON '{"a":1}', with a PARSE_JSON call that takes the
 * same literal.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.BQ.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQJsonLiteralReplacer : SingleReplaceAstDelegate<BQLiteralDataTypeExpression, SqlFunctionExpr, BQToSnowContext>
{
    private const string JsonType = "JSON";

    protected override bool IsApplicable(BQLiteralDataTypeExpression node, BQToSnowContext context)
    {
        // The type name is compared without regard to case, so json '...' also qualifies, while
        // other typed literals are left as they are.
        return node.DataType.GetTypeName().Equals(JsonType, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFunctionExpr NewNode(BQLiteralDataTypeExpression node, BQToSnowContext ctx)
    {
        SqlEmit sqlEmitter = Sql;
        var argExpression = Sql.SingleNameExpr("PARSE_JSON");
        var argumentList = Sql.ArgumentList(
            Sql.Argument(Sql.LiteralExpr(node.Literal))
        );
        return sqlEmitter.FunctionExpr(argExpression, argumentList);
    }
}
