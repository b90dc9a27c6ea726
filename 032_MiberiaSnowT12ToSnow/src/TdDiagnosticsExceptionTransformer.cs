/*
 * Turns a diagnostics statement whose first item reads MESSAGE_TEXT into an assignment of
 * MESSAGE_TEXT to the named variable, keeping the statement's comments. IsApplicable checks that
 * shape, so Transform takes the first item without further tests.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdDiagnosticsExceptionTransformer : TdBaseTransformAstDelegate<SqlGetDiagnosticsStatement, T12ToJsTransformerContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override bool IsApplicable(SqlGetDiagnosticsStatement delegator, T12ToJsTransformerContext context)
        {
            var sqlGetDiagnosticsException = delegator.DiagnosticsInformation.FirstOrDefault() as SqlGetDiagnosticsException;

            // Only the first diagnostics item is inspected; if it is not a
            // SqlGetDiagnosticsException, the statement does not apply.
            return sqlGetDiagnosticsException != null && IsMessageText(sqlGetDiagnosticsException.InformationItem);
        }

        protected override void Transform(SqlGetDiagnosticsStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var sqlGetDiagnosticsException = node.DiagnosticsInformation.First() as SqlGetDiagnosticsException;
            // All comments, embedded ones included, are cut from the node and reattached to the
            // emitted assignment.
            var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

            // For an item written msg = MESSAGE_TEXT, this yields msg = MESSAGE_TEXT in the
            // output.
            var varAccess = Js.SingleAccess(Js.Ident(GetVarName(sqlGetDiagnosticsException)));
            var messageText = Js.SingleAccess(Js.Ident("MESSAGE_TEXT"));
            var asgExpr = Js.Assign(varAccess, AsgOperator.Assign, messageText).AddOriginalComments(comments);
            target.Add(Js.ExpressionStat(asgExpr, true));
        }

        private bool IsMessageText(SqlInformationItem item)
        {
            // The comparison ignores case, so message_text also matches.
            return item.Right.GetName().Equals("MESSAGE_TEXT", StringComparison.OrdinalIgnoreCase);
        }

        private string GetVarName(SqlGetDiagnosticsException diagnosticsException)
        {
            return ((diagnosticsException.InformationItem.Left as SqlSimpleValueSpecificationName)
                                     .ParameterReference.GetName());
        }
    }
}
