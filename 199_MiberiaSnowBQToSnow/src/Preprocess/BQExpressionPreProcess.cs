/*
 * Handles condition expressions whose direct parent is a WHILE, IF, ELSEIF or REPEAT body.
 * EnterNodeLogic clears the shared SessionVariableInCondition flag. The Visit override decorates
 * the expression as using a session variable when it sits in such a position and the flag is set.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQExpressionPreProcess : BaseSearchAstDelegate<SqlExpr, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlExpr node, BQToSnowPreProcessContext ctx)
        {
            var parentNode = ctx.Parent;
            // Only the direct parent is checked, so sub-expressions nested deeper inside a
            // condition do not qualify.
            return parentNode is SqlWhile or SqlBaseIf or SqlElseIf or SqlRepeatBody;
        }

        protected override void EnterNodeLogic(SqlExpr node, BQToSnowPreProcessContext ctx)
        {
            ctx.SessionVariableInCondition = false;
        }

        protected override void Visit(SqlExpr node, BQToSnowPreProcessContext ctx)
        {
            if (IsApplicable(node, ctx) && ctx.SessionVariableInCondition)
                BQDecorations.SetDecorationUsesSessionVariable(node, ctx.ItemInstance);
        }
    }
}
