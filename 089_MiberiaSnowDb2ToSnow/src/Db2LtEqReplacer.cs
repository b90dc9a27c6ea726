/*
 * Normalizes both DB2 less-than-or-equal variants, Db2LtEqC and Db2LtEqB, into the common Sql.LtEq
 * node, keeping the left and right operands and the alias value.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2LtEqReplacer : SingleReplaceAstDelegate<Db2EvaluationOperation, SqlExpr, Db2ToSnowContext>
    {
        protected override bool IsApplicable(Db2EvaluationOperation node, Db2ToSnowContext context)
        {
            // Other evaluation operations pass through here untouched.
            return node is Db2LtEqC || node is Db2LtEqB;
        }

        protected override SqlExpr NewNode(Db2EvaluationOperation node, Db2ToSnowContext ctx)
        {
            return Sql.LtEq(node.Left, node.Right, node.Alias.Value);
        }
    }
}
