using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Handles only the three-argument LOCATE; the two-argument form is covered by a separate rule
    /// with the same key.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdLocateThreeArgumentFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Immediate;
        protected override object SelectionKey => "LOCATE";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return node.ArgumentList.Arguments.Count == 3;
        }
        
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;

            // Clamps the start position to at least 1, so a start of 0 or below searches the whole
            // string.
            var greatest = Sql.FunctionExpr(
                Sql.SingleNameExpr("GREATEST"),
                Sql.ArgumentList(
                    arguments[2],
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(1)))));

            // The search string keeps its place as the first argument; the clamped start position is
            // passed as the third, so the position returned is relative to the full string.
            var argList = Sql.ArgumentList(
                arguments[0],
                arguments[1],
                Sql.Argument(greatest));

            return node.Copy(Sql.SingleNameExpr("CHARINDEX"), argList, ctx);
        }
    }
}
