/*
 * Turns a one-argument DECFLOAT call into an explicit cast of that argument to NUMBER.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DecfloatFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, Db2ToSnowContext>
    {
        private const string DecfloatFunctionName = "DECFLOAT";

        /// <summary>
        /// The unqualified name is matched case-insensitively, and calls with zero or several
        /// arguments are left alone, so DECFLOAT(x, 34) is not rewritten.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, Db2ToSnowContext context)
        {
            return FunctionArgumentUtils.GetFunctionName(node, NameFormat.OnlyName)
                .Equals(DecfloatFunctionName, StringComparison.OrdinalIgnoreCase)
                && node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, Db2ToSnowContext ctx)
        {
            // First is present because IsApplicable required exactly one argument.
            var firstArgExpr = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
            var dataType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER));

            return Sql.ExplicitCast(firstArgExpr, dataType);
        }
    }
}
