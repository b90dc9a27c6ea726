/*
 * Rewrites Oracle SYS_CONTEXT calls into Snowflake context functions. NewNode reads the first
 * argument's text. For 'USERENV', the second argument is looked up in functionMaps and the mapped
 * function is emitted; 'ISDBA' becomes IS_ROLE_IN_SESSION with a DBA literal. For
 * 'SYS_SESSION_ROLES', the second argument is passed to IS_ROLE_IN_SESSION. Any other namespace or
 * unmapped parameter leaves the call unchanged, attaches an unsupported-argument EWI and sets the
 * original node's migration status to Transformation.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSysContextFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string SysContext = "SYS_CONTEXT";
        /// <summary>
        /// These constants include the single quotes because they are compared against the
        /// argument's literal text, quotes included.
        /// </summary>
        private const string UserENV = "'USERENV'";
        private const string SysSessionRole = "'SYS_SESSION_ROLES'";
        private const string IsDBA = "'ISDBA'";
        private const string Sid = "'SID'";
        private const string Dba = "DBA";
        private const string IsRoleInSession = "IS_ROLE_IN_SESSION";

        /// <summary>
        /// Keys are quoted literal texts compared case-insensitively, so 'sid' and 'SID' both
        /// match. Both 'SID' and 'SESSIONID' map to CURRENT_SESSION.
        /// </summary>
        private static Dictionary<string, string> functionMaps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            //https://docs.oracle.com/cd/B19306_01/server.102/b14200/functions162.htm
            { "'CURRENT_SCHEMA'", "CURRENT_SCHEMA" },
            { "'CURRENT_USER'", "CURRENT_USER" },
            { "'DB_NAME'", "CURRENT_DATABASE" },
            { "'SERVICE_NAME'", "CURRENT_CLIENT" },
            { "'SESSIONID'", "CURRENT_SESSION" },
            { "'SID'", "CURRENT_SESSION" },
            { "'ISDBA'", "IS_ROLE_IN_SESSION" },
            { "'AUTHENTICATED_IDENTITY'", "CURRENT_USER" },
            { "'SESSION_USER'", "CURRENT_USER" }
        };

        private static SqlEmit sqlEmit = SqlEmit.Instance;

        private readonly IOraToSnowFunctionUtils OraToSnowFunctionUtils;

        protected override object SelectionKey => SysContext;

        [ImportingConstructor]
        public OraSysContextFunctionReplacer(
            [Import(AllowDefault = true)] IOraToSnowFunctionUtils oraToSnowFunctionUtils)
        {
            this.OraToSnowFunctionUtils = oraToSnowFunctionUtils;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return node.GetFunctionName().Equals(SysContext, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Only a regular argument's expression is rendered to text. That text is compared with
            // the quoted namespace constants.
            var parameterToReplace = OraToSnowFunctionUtils.GetExprText(node.ArgumentList.Arguments[0].ToRegularArgument()?.Expr);

            var newFunctionMultipleArgument = parameterToReplace switch
            {
                _ when string.Equals(parameterToReplace, UserENV, StringComparison.OrdinalIgnoreCase) => BuildFunctionForUserENV(ctx, node),
                _ when string.Equals(parameterToReplace, SysSessionRole, StringComparison.OrdinalIgnoreCase) => BuildFunctionForSysSession(node),
                _ => AddParameterNotSupportedWarning(parameterToReplace, node, ctx),
            };

            return newFunctionMultipleArgument;
        }

        private SqlFunctionExpr BuildFunctionForUserENV(OraToSnowContext ctx, SqlFunctionExpr node)
        {
            // The second argument is expected to be a plain literal; any other expression is
            // reported as unsupported using its text.
            var argumentExpr = (node.ArgumentList.Arguments[1] as SqlArgument)?.Expr;
            // A literal contributes its raw text with quotes, which matches the map keys. Other
            // expressions fall back to their rendered text, so the EWI can cite them.
            var literalExpr = (argumentExpr as SqlLiteralExpr)?.Literal.Text ?? OraToSnowFunctionUtils.GetExprText(argumentExpr);
            if (functionMaps.ContainsKey(literalExpr))
            {
                // Only 'ISDBA' gets an argument. Every other mapped parameter is emitted with a
                // null argument list.
                var argument = string.Equals(literalExpr, IsDBA, StringComparison.OrdinalIgnoreCase)
                    ? CreateFunctionArgument(sqlEmit.Argument(sqlEmit.LiteralExpr(Dba)))
                    : null;

                return sqlEmit.FunctionExpr(sqlEmit.SingleNameExpr(sqlEmit.Ident(functionMaps[literalExpr])), argument);
            }

            return AddParameterNotSupportedWarning(literalExpr, node, ctx);
        }

        private SqlFunctionExpr BuildFunctionForSysSession(SqlFunctionExpr node)
        {
            // The caller's second argument, the role name, is reused as the single argument.
            var argument = CreateFunctionArgument(node.ArgumentList.Arguments[1]);
            return sqlEmit.FunctionExpr(sqlEmit.SingleNameExpr(sqlEmit.Ident(IsRoleInSession)), argument);
        }

        private SqlArgumentList CreateFunctionArgument(SqlArgumentBase argument)
        {
            // Wraps one argument in a comma sequence with no separators, giving a one-element
            // argument list.
            var sufix = Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>() { argument }, null, false);
            return sqlEmit.ArgumentList(sufix);
        }

        private SqlFunctionExpr AddParameterNotSupportedWarning(string ewiArgument, SqlFunctionExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedSysContextArgument, CommentPos.Left, ewiArgument);
            // The status is recorded on the context's original node, not on the node being
            // rewritten.
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            return node;
        }
    }
}
