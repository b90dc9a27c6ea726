/*
 * Rewrites CHR calls whose first argument carries a USING clause into a plain CHR call that keeps
 * only that argument's expression, dropping the USING part.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraChrFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string Chr = "CHR";
    protected override object SelectionKey => Chr;

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        var firstArgument = node.GetArgumentAt<SqlCompositeArgument>(0);
        // Only the first post argument of a composite first argument is checked. Any other CHR
        // call is not matched.
        var usingExpression = firstArgument?.PostArguments.GetPostArgumentAt<SqlUsingExpression>(0);
        return usingExpression != null;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(node.GetArgumentAt(0).GetExpression())
        };

        var argumentGroup = Sequence.Create<SqlArgumentBase, SqlComma>(arguments, null, false);

        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)Chr),
            Sql.ArgumentList(argumentGroup));
    }
}
