/*
 * Replaces a TRYCAST(expression AS type) call with a TRY_CAST node, taking both the expression and
 * the target type from its first argument.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTryCastFunctionReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SfTryCastFunction, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => "TRYCAST";

        /// <summary>
        /// The first argument must be a composite argument whose first post-argument is the AS data
        /// type clause. Its expression becomes Instring and the clause's data type becomes Type.
        /// </summary>
        protected override SfTryCastFunction NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlCompositeArgument firstArgument = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node, 0);
            TdAsDataType asDataType = FunctionArgumentUtils.GetPostArgumentAt<TdAsDataType>(firstArgument.PostArguments, 0);
            var result = new SfTryCastFunction.Builder(null)
            {
                Instring = FunctionArgumentUtils.GetExpression(firstArgument),
                Type = asDataType.DataType,
            }.Build();

            return result;
        }
    }
}
