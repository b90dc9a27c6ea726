/*
 * Rewrites CHARACTER calls as LEN calls that keep only the first argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces CHARACTER(x) with LEN(x)
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCharacterFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Target function name, emitted as a plain expression name.
        /// </summary>
        private const string LenFunction = "LEN";

        /// <summary>
        /// Calls are picked by this key alone, since IsApplicable accepts every node it is given.
        /// </summary>
        protected override object SelectionKey
        {
            get { return "CHARACTER"; }
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return true;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // For CHARACTER(a, b), the new list holds only a, which gives LEN(a); any further
            // arguments are dropped.
            SqlEmit emit = SqlEmit.Instance;
            // The single argument list from the parent
            var singleArgument = Sequence.Create<SqlArgumentBase, SqlComma>(
                new List<SqlArgumentBase>() { emit.Argument(node.ArgumentList.Arguments.First) });

            // LEN function
            return emit.FunctionExpr(
                name: CommonUtils.EmitSqlExprName(LenFunction),
                argumentList: emit.ArgumentList(singleArgument));
        }
    }
}
