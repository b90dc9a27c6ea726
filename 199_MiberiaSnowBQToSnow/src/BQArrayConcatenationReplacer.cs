/*
 * Turns a concatenation into ARRAY_CAT(left, right) when the symbol resolver types either operand
 * as an array; other concatenations are left untouched.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQArrayConcatenationReplacer : SingleReplaceAstDelegate<SqlConcatenation, SqlFunctionExpr, BQToSnowContext>
{
    protected override bool IsApplicable(SqlConcatenation node, BQToSnowContext context)
    {
        // One array side is enough, so a non-array operand is passed to ARRAY_CAT as it is.
        return BQArrayTransformationUtils.IsArrayType(node.Left, context.SymbolResolver) || BQArrayTransformationUtils.IsArrayType(node.Right, context.SymbolResolver);
    }

    protected override SqlFunctionExpr NewNode(SqlConcatenation node, BQToSnowContext ctx)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(node.Left),
            Sql.Argument(node.Right)
        };

        // The operands keep their left-right order as the two arguments.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("ARRAY_CAT")),
            Sql.ArgumentList(arguments)
        );
    }
}
