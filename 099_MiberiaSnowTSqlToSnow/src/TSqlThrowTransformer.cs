/*
 * Turns a T-SQL THROW statement into a JavaScript throw of an object literal. Transform cuts the
 * statement's comments, builds the literal through GetObjectLiteral, reattaches the comments to
 * the throw and adds it to the target slot. With arguments, the first and third become numbers or
 * variable accesses for code and state, and the second becomes a string or variable access for
 * message. A bare THROW yields an empty object literal.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// MEF exports this class as an IExtensibleAstDelegate under the "TSql-&gt;Javascript"
    /// contract, the same contract the truncate transformer uses.
    /// </summary>
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlThrowTransformer : TSqlBaseTransformer<TSqlThrowStatement, TSqlToJSContext>
    {
        /// <summary>
        /// Maps SQL variable names to JavaScript identifiers for both literal helpers.
        /// </summary>
        private readonly IProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

        /// <summary>
        /// MEF calls this constructor and supplies the provider from the composition container.
        /// </summary>
        [ImportingConstructor]
        public TSqlThrowTransformer(IProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        protected override void Transform(TSqlThrowStatement node, IBuilderSlot target, TSqlToJSContext ctx)
        {

            // The node is passed by ref, so later steps work on the node as CutNodeComments leaves
            // it. The cut comments go back onto the generated throw.
            var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var objectLiteral = GetObjectLiteral(node, ctx);
            var generatedCode = Js.Throw(objectLiteral).AddOriginalComments(comments);

            TargetUtils.Add(target, generatedCode);
        }

        private JSExpr GetObjectLiteral(TSqlThrowStatement node, TSqlToJSContext ctx)
        {
            var js = JSEmit.Instance;
            // For THROW 50001, @msg, 1, code is 50001 from int.Parse, message accesses whatever
            // identifier the provider maps @msg to, and state is 1.
            if (node.ExprSequence.Any<SqlExpr>())
            {
                JSExpr propertyCode = GetExprFromIntegerLiteral(node.ExprSequence, 0, ctx);
                JSExpr propertyMessage = GetExprFromStringLiteral(node.ExprSequence, 1, ctx);
                JSExpr propertyState = GetExprFromIntegerLiteral(node.ExprSequence, 2, ctx);

                var codeAssignment = js.NameValuePropertyAssignment("code", propertyCode);
                var messageAssignment = js.NameValuePropertyAssignment("message", propertyMessage);
                var stateAssignment = js.NameValuePropertyAssignment("state", propertyState);
                return js.ObjectLiteral(codeAssignment, messageAssignment, stateAssignment);
            }
            // A THROW with no arguments throws an empty object literal.
            return js.ObjectLiteral(null);
        }

        private JSExpr GetExprFromIntegerLiteral(Sequence<SqlExpr, SqlComma> exprSequence, int position, TSqlToJSContext ctx)
        {
            // Any expression that is neither a literal nor a name returns null, and that null
            // becomes the property's value.
            switch (exprSequence[position])
            {
                case SqlLiteralExpr literal:
                    return JSEmit.Instance.SimpleLiteralExpr(int.Parse(literal.Literal.Text));
                case SqlExprName nameExp:
                    return JSEmit.Instance.SingleAccess((JSIdent)ProcedureVariableTransformationProvider.TransformName(nameExp, ctx));
                default:
                    return null;
            }
        }

        private JSExpr GetExprFromStringLiteral(Sequence<SqlExpr, SqlComma> exprSequence, int position, TSqlToJSContext ctx)
        {
            switch (exprSequence[position])
            {
                // The leading N and the surrounding single quotes are trimmed, so N'Oops' gives
                // Oops. A plain literal keeps its text as written.
                case SqlNLiteralExpr literal:
                    return Js.SimpleLiteralExpr(literal.LiteralValue.Text.TrimStart('N').Trim('\''));
                case SqlLiteralExpr literal:
                    return Js.SimpleLiteralExpr(literal.Literal.Text);
                case SqlExprName nameExp:
                    return Js.SingleAccess((JSIdent)ProcedureVariableTransformationProvider.TransformName(nameExp, ctx));
                default:
                    return null;
            }
        }
    }
}
