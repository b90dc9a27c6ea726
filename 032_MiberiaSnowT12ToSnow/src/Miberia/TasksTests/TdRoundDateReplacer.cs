/*
 * Rewrites a ROUND call on a date into a call to PUBLIC.ROUND_DATE_UDF with the same arguments.
 * When no argument is a plain literal, the format 'DD' is appended. The UDF is registered with the
 * context's UDF manager when one exists.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.TasksTests
{
    /// <summary>
    /// Replaces ROUND(Date, Format) with PUBLIC.ROUND_DATE_UDF(Date, Format).
    /// When no argument is a literal, 'DD' is added as the format.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRoundDateReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;
        public TdRoundDateReplacer()
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.Avg;

        private const string FunctionName = "ROUND_DATE_UDF";
        private const string PublicFunctionName = "PUBLIC.ROUND_DATE_UDF";
        private const string DayOfMonth = "DD";

        protected override object SelectionKey => "ROUND";

        /// <summary>
        /// Matches a single name equal to "round" in any case, and only when CheckDateInExpression
        /// accepts the arguments.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return node.Name is SqlSingleNameExpr nodeName && TdToSnowTransformationUtilities.CheckDateInExpression(node.ArgumentList) &&
                nodeName.GetName(NameFormat.Undefined).Equals("round", StringComparison.OrdinalIgnoreCase);

        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Compares the exact runtime type with SqlLiteralExpr, so literal subclasses do not
            // count. ROUND(d, 'MM') keeps its arguments, while ROUND(d) becomes ROUND_DATE_UDF(d,
            // 'DD').
            bool containsDate = CheckExprItems(node.ArgumentList);
            var argumentList = node.ArgumentList;
            if (!containsDate)
                argumentList = AddDefaultValue(node.ArgumentList);

            // Without a UDF manager nothing is registered, but the UDF call is still emitted.
            ctx.UdfManager?.AddUDF(FunctionName, ctx);

            return SqlEmit.FunctionExpr(
                    SqlEmit.SingleNameExpr(PublicFunctionName), argumentList);
        }

        private bool CheckExprItems(SqlArgumentList argumentList)
        {
            bool findDateValue = argumentList.Arguments.Any(x => ((SqlArgument)x).Expr.GetType() == typeof(SqlLiteralExpr));
            return findDateValue;
        }

        /// <summary>
        /// Builds a new argument list with 'DD' at the end, leaving the original list unchanged.
        /// </summary>
        private SqlArgumentList AddDefaultValue(SqlArgumentList argumentList)
        {
            var argumentList2 = argumentList.Arguments.ToList();

            argumentList2.Add(
                SqlEmit.Argument(SqlEmit.LiteralExpr(SqlEmit.Literal(DayOfMonth))));

            return SqlEmit.ArgumentList(argumentList2);
        }
    }
}
