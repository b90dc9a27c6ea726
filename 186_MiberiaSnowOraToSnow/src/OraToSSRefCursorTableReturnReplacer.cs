/*
 * Rewrites RETURN of a REF CURSOR variable, when it is decorated as a table return, into RETURN
 * TABLE(<variable with its result-set suffix>). The node's shape is checked in CustomIsApplicable,
 * and the decoration lookup uses the item instance.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSRefCursorTableReturnReplacer : OraToSSSingleReplaceAstDelegate<SqlReturnStatement, SqlStat, OraToSnowContext>
    {
        private readonly IOraCursorVariableUtils CursorVariableUtils;

        [ImportingConstructor]
        public OraToSSRefCursorTableReturnReplacer(IOraCursorVariableUtils cursorVariableUtils)
        {
            CursorVariableUtils = cursorVariableUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool CustomIsApplicable(SqlReturnStatement node, OraToSnowContext context)
        {
            // A null node or a return value that is not a single name expression is rejected
            // before the decoration is consulted.
            if (node?.ReturnValue is not { Value: SqlExprName })
                return false;
            return OraDecorations.IsRefCursorTableReturn(node, context.ItemInstance);
        }

        protected override SqlStat NewNode(SqlReturnStatement node, OraToSnowContext ctx)
        {
            // The name is read from the context's original node, not the node passed in. If that
            // original is not a RETURN of a name, the node is returned unchanged.
            if (ctx.OriginalNode is not SqlReturnStatement { ReturnValue.Value: SqlExprName exprName })
                return node;

            string variableName = exprName.GetName();
            // For a variable C, the single positional argument is the name C with the result-set
            // suffix added, giving TABLE(<suffixed C>).
            var posArgs = new List<SqlArgumentBase>(1)
            {
                Sql.Argument(Sql.SingleNameExpr(CursorVariableUtils.AddResultsetSuffix(variableName)))
            };

            return node.Copy(returnValue: Sql.FunctionExpr(Sql.SingleNameExpr("TABLE"), Sql.ArgumentList(posArgs)), ctx);
        }
    }
}
