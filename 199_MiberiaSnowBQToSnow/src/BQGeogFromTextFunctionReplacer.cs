/*
 * Rewrites ST_GEOGFROMTEXT calls in one of three ways. Inside an insert statement, the call
 * becomes its bare first argument with a removed-attributes note. Elsewhere, a call with extra
 * arguments is cut down to its first argument and flagged. A single-argument call is returned as
 * is.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQGeogFromTextFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    protected override object SelectionKey => "ST_GEOGFROMTEXT";

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        SqlExpr expr;
        SqlArgumentBase firstArg = node.ArgumentList.Arguments.First!;

        // The insert check runs before the argument count check. So inside an insert, even a
        // multi-argument call is reduced to its first argument and reported as removed attributes,
        // not removed arguments.
        if (ctx.GetParents().HasOfType<SqlInsertStatement>(ctx))
        {
            expr = Sql.Argument(firstArg);
            EwiProcessor.AddEwiDecoration(expr, ctx, IssueName.FunctionAttributesRemoved,
                Zenletia.Common.AST.CommentPos.Right, "ST_GEOGFROMTEXT");
        }
        else if (node.ArgumentList.Arguments.Count > 1)
        {
            // A null name with a new one-item list keeps the function and drops the rest, e.g.
            // ST_GEOGFROMTEXT(w, TRUE) becomes ST_GEOGFROMTEXT(w).
            SqlFunctionExpr newNode = node.Copy(null,
                Sql.ArgumentList([firstArg]));
            expr = newNode;
            EwiProcessor.AddEwiDecoration(expr!, ctx, IssueName.UnsupportedFunctionArgumentsRemoved,
                Zenletia.Common.AST.CommentPos.Right);
        }
        else
        {
            expr = node;
        }

        return expr;
    }
}
