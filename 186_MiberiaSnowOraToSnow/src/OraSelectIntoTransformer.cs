/*
 * Converts an Oracle SELECT ... INTO into a JavaScript assignment. The target array receives the
 * result of an executed Snowflake query with the INTO clause removed. If the select body uses a
 * flagged built-in view or table, an empty statement with a non-accessible-object EWI is emitted
 * instead. Otherwise the INTO targets are excluded from binding, the node is transformed to
 * Snowflake and stripped of INTO, and an exec helper wraps it with bindings and INTO variables.
 * Any INTO text the helper returns becomes a comment above the result.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.OraToSnow
{
    [System.ComponentModel.Composition.Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSelectIntoTransformer : OraBaseTransformAstDelegate<SqlSelect, OraToJsContext>
    {
        public override PriorityLevel SCPriority =>
            PriorityLevel.VeryLow;

        protected override ICompound DefaultValue =>
            JSDefaults.DefaultStatement;

        /// <summary>
        /// Only selects whose body has an INTO clause are handled; plain selects are left to other
        /// transformers.
        /// </summary>
        protected override bool IsApplicable(SqlSelect delegator, OraToJsContext context) =>
            delegator.SelectBody.IntoClause != null;

        protected override bool Transform(SqlSelect node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var invalidTableOrViewUsedFullName = node.SelectBody.GetDecorationUsedBuiltInViewOrTable(context.ItemInstance);
            // A non-empty name means the decoration found an inaccessible object, so conversion
            // stops here and no binding or exec code is generated.
            if (!string.IsNullOrEmpty(invalidTableOrViewUsedFullName))
            {
                result = ToJsCommentUtils.GenerateEmptyStatWithEwi(
                        node,
                        IssueName.NonAccesibleDatabaseObject,
                        context,
                        invalidTableOrViewUsedFullName);
                return true;
            }

            JSArrayLiteral toResult = null;
            // Every array literal in the postfix results overwrites the previous one, so the last
            // one becomes the assignment target. If there is none, the target passed to Js.Assign
            // stays null.
            for (var i = 0; i < postfixResult.Count; i++)
            {
                var postfix = postfixResult[i];

                if (postfix is JSArrayLiteral postfixArray)
                {
                    toResult = postfixArray;
                }
            }

            // The comments are copied before the node is transformed, so they can go both to the
            // exec helper and onto the final statement.
            var intoClauseComments = node.CopyNodeComments();
            // This runs before TransformNodeToSnow, so the INTO targets are marked before the
            // embedded Snowflake conversion handles bindings.
            IgnoreBindingsFromIntoClause(node.SelectBody.IntoClause, context);

            var convertedSelect = OraProceduralTransformationUtils.CreateSelectWithoutInto(
                (SqlSelect)OraToSnowTransformationUtils.TransformNodeToSnow(node, context, 
                    out var embeddedContext));

            // Besides the exec call, the helper returns the INTO text through intoStatement, which
            // may be null or empty.
            var jsSnowExec = OraExecHelperGenerator.Instance.GetExecWithBindingsAndIntoVariables(
                convertedSelect,
                node,
                embeddedContext,
                out var intoStatement,
                intoClauseComments);
            var callAssign = Js.Assign(toResult, AsgOperator.Assign, jsSnowExec);

            result = Js.ExpressionStat(callAssign, semicolon: false)
                       .AddOriginalComments(intoClauseComments);

            if (!string.IsNullOrEmpty(intoStatement))
            {
                result = result.AddCommentInPosition(CommentPos.Above, intoStatement);
            }

            return true;
        }

        /// <summary>
        /// Only arguments of type SqlArgument have their expression ignored as a binding; other
        /// entries in the INTO list are passed over.
        /// </summary>
        private void IgnoreBindingsFromIntoClause(SqlInto intoClause, OraToJsContext ctx)
        {
            foreach (var intoArgument in intoClause.Arguments)
            {
                if (intoArgument is SqlArgument argument)
                {
                    OraBindingManager.Instance.IgnoreSingleAccessBinding(argument.Expr, ctx.ItemInstance);
                }
            }
        }
    }
}
