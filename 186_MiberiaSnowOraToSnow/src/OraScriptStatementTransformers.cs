/*
 * Generates JavaScript for opening a cursor, for USING bind lists inside OPEN FOR, and for cursor
 * parameter declarations. Each transformer collects its children, already transformed, from
 * postfixResult by node type. An open becomes a call to the cursor's OPEN method, with an object
 * holding a binds array when arguments are present. A USING clause becomes an array of its
 * expressions. A cursor parameter becomes an assignment when it has a default, and otherwise just
 * its name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorPlNameParametersTransformer
        : OraBaseTransformAstDelegate<OraPlNameParameters, OraToJsContext>
    {

        /// <summary>
        /// If the transformation fails, the result is the placeholder call ERRORNAME.ERRORMETHOD().
        /// </summary>
        protected override ICompound DefaultValue => Js.Call(Js.ExprMemberAccess(Js.SingleAccess((JSIdent)"ERRORNAME"), (JSIdent)"ERRORMETHOD"), Js.ArgList(null));

        protected override bool Transform(OraPlNameParameters node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // Comments are copied and left on the original node, then attached to the generated
            // OPEN call.
            var nodeCommentsCopy = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.LeaveInOriginal);
            // The name starts as the default expression, so a member access can still be built
            // when no single-access child is found.
            JSExpr cursorName = JSDefaults.DefaultExpression;
            JSArgList bindParameters = null;
            for (int i = 0; i < postfixResult.Count; i++)
            {
                switch (postfixResult[i])
                {
                    case JSSingleAccess temp:
                        cursorName = temp;
                        break;
                    case JSArgList temp:
                        bindParameters = temp;
                        break;
                    default:
                        break;
                }
            }

            var cursorOpenMethod = Js.ExprMemberAccess(cursorName, (JSIdent)"OPEN");

            var mainCommands = Js.ArgList(null);
            // With no argument list, the call is cur.OPEN(). Arguments (a, 5) produce
            // cur.OPEN({binds: [a, 5]}).
            if (bindParameters != null)
            {
                mainCommands = Js.ArgList(new[]{
                (JSExpr)Js.ObjectLiteral(
                    Js.NameValuePropertyAssignment(
                        Js.PropertyName("binds"),
                        Js.ArrayLiteral(bindParameters.Arguments)
                        )
                )});
            }

            result = Js.Call(cursorOpenMethod, mainCommands).AddOriginalComments(nodeCommentsCopy);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorUsingClauseTransformer
        : OraBaseTransformAstDelegate<SqlUsing, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.ArrayLiteral(null);

        protected override bool IsApplicable(SqlUsing delegator, OraToJsContext context)
        {
            // Only USING clauses that are direct children of an OPEN FOR statement are handled.
            var isApplicable = context.Parent is OraPlOpenForStatement;
            return isApplicable;
        }

        protected override bool Transform(SqlUsing node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            var bindParameters = new List<JSExpr>();
            // Every child is cast to JSExpr, so a child that is not an expression throws. Source
            // order is kept, so bind positions line up with the placeholders.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                bindParameters.Add((JSExpr)postfixResult[i]);
            }

            result = Js.ArrayLiteral(bindParameters);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorParameterTransformer
        : OraBaseTransformAstDelegate<OraPlParameterDeclaration, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool IsApplicable(OraPlParameterDeclaration delegator, OraToJsContext context)
        {
            // Only parameters declared inside a cursor parameter sequence are handled.
            var isApplicable = context.Parent is OraPlCursorParameterSeq;
            return isApplicable;
        }

        protected override bool Transform(OraPlParameterDeclaration node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            JSExpr cursorName = JSDefaults.DefaultExpression;
            JSVarInit valueAssignament = null;
            for (int i = 0; i < postfixResult.Count; i++)
            {
                switch (postfixResult[i])
                {
                    case JSSingleAccess temp:
                        cursorName = temp;
                        break;
                    case JSVarInit temp:
                        valueAssignament = temp;
                        break;
                    default: break;
                }
            }
            // A default such as p NUMBER := 1 becomes the assignment p = 1. Without a default,
            // only the name p is returned.
            result = valueAssignament!= null
                ? Js.Assign(cursorName, AsgOperator.Assign, valueAssignament.Expr)
                : cursorName;
            return true;
        }
    }
}
