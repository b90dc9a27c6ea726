/*
 * Replaces a DB2 CURRENT special register with a call to a Snowflake function that takes no
 * arguments. ObtainSpecialRegisterFunction picks the function name from the register keyword. For
 * ROLE only, it also sets a flag through its ref parameter, so NewNode adds a
 * SpecialRegisterMayNotMap issue on the line before the call.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.DB2.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DefaultAdvancedFunctionReplacer : SingleReplaceAstDelegate<Db2CurrentSpecialRegister,SqlExpr,Db2ToSnowContext> {

        protected override SqlExpr NewNode(Db2CurrentSpecialRegister node, Db2ToSnowContext ctx) {
            var commentNeeded = false;
            var functionName = ObtainSpecialRegisterFunction(node, ref commentNeeded);

            var result = Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName)

            , null);

            if (commentNeeded) {
                // The argument names the target function in the issue message, so CURRENT ROLE
                // becomes CURRENT_ROLE() with this comment above it.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SpecialRegisterMayNotMap, CommentPos.LineBefore, "CURRENT_ROLE");
            }

            return result;
        }


        private string ObtainSpecialRegisterFunction(Db2CurrentSpecialRegister node, ref bool commentNeeded) {

            var functionName = string.Empty;

            // Only the ROLE, SCHEMA and USER keywords have a case here; any other keyword leaves
            // functionName as it was initialized.
            switch (node.CurrentSpecialRegisterValue.Kind) {
                case Keyword.Role:
                    functionName = "CURRENT_ROLE";
                    commentNeeded = true;
                    break;
                case Keyword.Schema:
                    functionName = "CURRENT_SCHEMA";
                    break;
                case Keyword.User:
                    functionName = "CURRENT_USER";
                    break;
            }

            return functionName;
        }

    }
}
