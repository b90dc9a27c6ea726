/*
 * Rewrites a SqlDiv node whose operator text is MOD, in any letter case, into a call of the same
 * name, so a MOD b becomes MOD(a, b). The left operand stays first as the dividend. Other SqlDiv
 * operators are not selected.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.ReplaceState;

namespace Miberia.Snow.OraToSnow.Operators
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraModOperatorReplacer : OraSingleReplaceAstDelegate<SqlDiv, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlDiv node, OraToSnowContext context) =>
            node.Operator.Text.Equals("MOD", StringComparison.OrdinalIgnoreCase);

        protected override SqlExpr NewNode(SqlDiv node, OraToSnowContext ctx)
        {
            List<SqlArgumentBase> args = [Sql.Argument(node.Left), Sql.Argument(node.Right)];
            return Sql.FunctionExpr(
                    Sql.SingleNameExpr(
                        Sql.Ident("MOD")),
                    Sql.ArgumentList(args)
                );
        }
    }
}
