/*
 * Chooses the Snowflake routine body for an Oracle routine body. Applicability follows the same
 * function-retargeting rule as the procedure body replacer, but looks only at the direct parent.
 * NewNode keeps nested procedure bodies and C declarations as they are. It replaces a Java
 * declaration with a body that returns a fixed message and carries an issue, and wraps any other
 * source body as a Snowflake routine body.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSRoutineBodyReplacer : OraToSSSingleReplaceAstDelegate<OraPlRoutineBody, SqlRoutineBody, OraToSnowContext>
    {
        /// <summary>
        /// Returned as a string literal by the body that replaces a Java external callout.
        /// </summary>
        private const string ExternalCalloutNotSupportedMessage = "Call external programs is not supported";

        protected override bool CustomIsApplicable(OraPlRoutineBody node, OraToSnowContext ctx)
        {
            // Only the direct parent is checked, unlike the ancestor search in the procedure body
            // replacer.
            var oraFunctionDefinition = ctx.Parent as OraPlFunctionDefinition;
            if (oraFunctionDefinition == null)
            {
                return true;
            }

            string functionKey = OraUdfTransformationService.GetFunctionDefinitionKey(oraFunctionDefinition, ctx.GetImplicitHierarchyName());
            return (UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                    ctx.UserDefinedFunctionTargetTransformation,
                    functionKey,
                    out var transformation)
                && (transformation == FunctionTargetTransformation.ToSsProcedure
                    || transformation == FunctionTargetTransformation.ToSqlTableFunction))
                || ctx.IsInsidePackageOwnerLookupFunction;

        }

        protected override SqlRoutineBody NewNode(OraPlRoutineBody node, OraToSnowContext ctx)
        {
            // Checked first, so a nested procedure's source body is returned even when it is a
            // Java declaration.
            if (ctx.IsNestedProcedure)
            {
                return node.SourceBody;
            }
            if (node.SourceBody is OraPlJavaDeclaration)
            {
                return BuildExternalJavaCalloutRoutineBody(ctx);
            }
            if (node.SourceBody is OraPlCDeclaration)
            {
                return node;
            }

            // The as-cast gives null when the source body is not a double-dollar body.
            return Sf.RoutineBody(node.SourceBody as Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody);
        }

        private SqlRoutineBody BuildExternalJavaCalloutRoutineBody(OraToSnowContext ctx)
        {
            ISqlStatement[] statements = new SqlStat[]
                       {
                           Sf.Stat(
                               Sql.ReturnStatement(Sql.LiteralExpr(ExternalCalloutNotSupportedMessage)),
                               semicolon: true)
                       };

            var routineBody = Sf.RoutineBody(Sf.DoubleDollarSignBody(statements));
            // The issue is attached as a leading decoration on the routine body, not on the return
            // statement.
            EwiProcessor.AddEwiDecoration(routineBody, ctx, Issues.IssueName.ExternalCalloutNotSupported, CommentPos.Leading);
            return routineBody;
        }
    }
}
