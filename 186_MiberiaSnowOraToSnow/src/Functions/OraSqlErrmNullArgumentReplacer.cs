/*
 * Replaces a built-in SQLERRM call that has a null argument with a NULL literal. Unlike the other
 * SQLERRM replacer, it applies whether or not the call is inside an exception handler.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSqlErrmNullArgumentReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    protected override object SelectionKey => "SQLERRM";

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return OraSqlErrmReplacerUtils.IsBuiltInFunction(node, context) && OraSqlErrmReplacerUtils.HasNullArgument(node);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // The literal is built with text NULL and the null kind.
        return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
    }
}
