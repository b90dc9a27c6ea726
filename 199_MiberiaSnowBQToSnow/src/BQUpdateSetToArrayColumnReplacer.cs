/*
 * Rewrites the value side of a SET column = value assignment in an UPDATE, wrapping it in the
 * if-null validation from BQArrayTransformationUtils when that helper says the target column needs
 * it. DEFAULT assignments, and equalities whose parent is not a SET element, are left unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQUpdateSetToArrayColumnReplacer : SingleReplaceAstDelegate<SqlEql, SqlEql, BQToSnowContext>
{
    protected override bool IsApplicable(SqlEql node, BQToSnowContext context)
    {
      return context.Parent is SqlUpdateSetExprElement && 
      node.Right is not SqlDefaultKeywordExpr && 
      BQArrayTransformationUtils.HasToAddIfNullValidation(node.Left, context.SymbolResolver);
    }

    protected override SqlEql NewNode(SqlEql node, BQToSnowContext ctx)
    {
        SqlFunctionExpr ifNullRight = BQArrayTransformationUtils.AddIfNullValidation(node.Right);

        return Sql.Eql(
            node.Left,
            ifNullRight);
    }
}
