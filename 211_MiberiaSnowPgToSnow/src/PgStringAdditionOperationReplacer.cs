/*
 * Converts a + whose operands both resolve to the string type into a Snowflake concatenation, for
 * the four exported dialect pairs.
 */
using System;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
	[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgStringAdditionOperationReplacer : SingleReplaceAstDelegate<SqlPlus, SqlConcatenation, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlPlus node, PgToSnowContext context)
        {
            // Each operand's type is resolved by the type solver, which looks up names through the
            // symbol resolver. If either side is not String, as in a string plus a number, the +
            // is left as it is.
            var leftType = context.TypeSolver.GetType(node.Left, key => context.SymbolResolver.GetSymbol(key));
            var rightType = context.TypeSolver.GetType(node.Right, key => context.SymbolResolver.GetSymbol(key));
            return leftType == SqlType.String && rightType == SqlType.String;
        }

        protected override SqlConcatenation NewNode(SqlPlus node, PgToSnowContext ctx)
        {
            // The original operand nodes are reused in their left-to-right order.
            return Sql.Concatenation(node.Left, node.Right);
        }
    }
}
