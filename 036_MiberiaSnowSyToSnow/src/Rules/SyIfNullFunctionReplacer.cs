/*
 * Rewrites IFNULL calls into IFF, turning the first argument into an IS NOT NULL test and keeping
 * the remaining arguments after it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.SyToSnow.Rules;

/// <summary>
/// Implements translation rule for IFNULL function
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class SyIfNullFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
{
    private const string Iff = "IFF";
    protected override object SelectionKey => "IFNULL";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
    {
        var argsBuilder = node.ArgumentList.Arguments.ToBuilder();
        argsBuilder[0] = Sql.Argument(
            Sql.NullPredicate(argsBuilder[0], Sql.NullPredicateIsNotNull())
        );
        // A two-argument call gains NULL as a third argument, so IFNULL(a, b) becomes IFF(a IS NOT
        // NULL, b, NULL).
        if (argsBuilder.Count == 2)
        {
            argsBuilder.Add(Sql.Argument(Sql.SingleNameExpr("NULL")));
        }

        // Copying keeps the node's other parts while swapping in the new name and arguments.
        return node.Copy(
            Sql.SingleNameExpr(Iff),
            Sql.ArgumentList(argsBuilder.Build()),
            ctx
        );
    }
}
