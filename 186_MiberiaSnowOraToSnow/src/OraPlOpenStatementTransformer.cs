using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.JavaScript.AST;

using OraJS = Miberia.Snow.OraToSnow.OraToJsContext;
using JS = Zenletia.JavaScript.AST.JSEmitExt;

using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlOpenStatementTransformer
        : OraBaseTransformAstDelegate<OraPlOpenStatement, OraJS>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool Transform(OraPlOpenStatement node, ref PostfixResult postfixResult,
           OraToJsContext context, out ICompound result)
        {
            // Comments are copied from the node and its children before it is replaced, so they
            // can be reattached to the emitted statement at the end.
            Dictionary<CommentPos, List<IComment>> originalComments =
                CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.SearchOnChildren, default, default);
            JSArgList arguments = null;
            JSSingleAccess cursorNameExpr = null;

            // Children are matched by type only; if several children share a type, the last one
            // wins, and cursorNameExpr stays null when no JSSingleAccess child is present.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                switch (postfixResult[i])
                {
                    case JSSingleAccess singleAccess:
                        cursorNameExpr = singleAccess;
                        break;
                    case JSArgList argList:
                        arguments = argList;
                        break;
                }
            }

            // A null arguments makes the comparison false, so it takes the else branch. For
            // example, OPEN c(1, 'x') becomes c.OPEN({ binds: [1, 'x'] }), while OPEN c and OPEN
            // c() both become c.OPEN().
            if (arguments?.Arguments.Count > 0)
            {
                JSArrayLiteral arrayLiteral = Js.ArrayLiteral(arguments.Arguments);
                JSNameValuePropertyAssignment bindAssignment = Js.NameValuePropertyAssignment(JS.PropertyName(Js, "binds"), arrayLiteral);
                arguments = JS.ArgList(Js, JS.ObjectLiteral(Js, bindAssignment));
            }
            else
            {
                arguments = Js.ArgList(default);
            }

            JSExprMemberAccess openAccess = Js.ExprMemberAccess(cursorNameExpr, "OPEN");

            JSCall openCall = Js.Call(openAccess, arguments);
            JSExpressionStat exprCall = Js.ExpressionStat(openCall, semicolon: true);

            result = exprCall.AddOriginalComments(originalComments);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraExceptionHandlerSectionTransformer
        : OraBaseTransformAstDelegate<SqlExceptionHandlerSection, OraJS>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)10;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        protected override bool Transform(SqlExceptionHandlerSection node, ref PostfixResult postfixResult,
           OraToJsContext context, out ICompound result)
        {
            // Two comment sets are kept: those of the whole section including children, and those
            // attached to the DeclareOrException atom. Both are added back onto the switch.
            Dictionary<CommentPos, List<IComment>> nodeComments =
                node.CopyNodeComments(EmbeddedCommentsBehavior.SearchOnChildren);
            Dictionary<CommentPos, List<IComment>> exceptionHandlerComments =
                CommentUtils.ExtractAtomComments(node.DeclareOrException);

            // The switch discriminant is error.name, so each section produced by a handler child
            // is matched against the error's name.
            JSExprMemberAccess code = Js.ExprMemberAccess(Js.SingleAccess("error"), "name");
            List<JSSwitchSection> switchSections = new();

            for (int i = 0; i < postfixResult.Count; i++)
            {
                // Every child result is cast directly, so any child that did not become a
                // JSSwitchSection throws InvalidCastException here.
                switchSections.Add((JSSwitchSection)postfixResult[i]);
            }

            // Without a WHEN OTHERS handler, a default section that rethrows is appended, so
            // errors no handler names propagate instead of being silently swallowed by the switch.
            if (!ErrorHandlerHasOthers(node.ExceptionHandlers))
            {
                switchSections.Add(CreateDefaultCase());
            }

            result = Js.Switch(code, switchSections)
                .AddOriginalComments(nodeComments)
                .AddOriginalComments(exceptionHandlerComments);

            // This runs after the switch is built, so exceptions recorded for this procedure are
            // not visible to later procedures.
            context.OraExceptions.ClearProcedureExceptions();
            return true;
        }

        private JSSwitchSection CreateDefaultCase()
        {
            // Builds the section "default: { throw error; break; }".
            List<JSSwitchLabel> cases = new()
            {
                Js.DefaultCase()
            };
            List<JSStat> block = new()
            {
                JS.Block(
                    Js,
                    Js.Throw(Js.SingleAccess("error")),
                    Js.Break()
                )
            };
            return Js.SwitchSection(cases, block);
        }

        private bool ErrorHandlerHasOthers(Sequence<SqlExceptionHandler> exceptionHandlers)
        {
            // True when any condition of any handler has type OTHERS, compared case-insensitively;
            // for example, WHEN NO_DATA_FOUND OR others counts.
            return exceptionHandlers.Any(handler =>
            {
                return handler.Condition.Any(condition =>
                {
                    return condition.GetConditionType().Equals("OTHERS", StringComparison.OrdinalIgnoreCase);
                });
            });
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlExceptionDeclarationTransformer
        : OraBaseTransformAstDelegate<OraPlExceptionDeclaration, OraJS>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(OraPlExceptionDeclaration node, OraJS ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraPlExceptionDeclaration node, ref PostfixResult postfixResult,
            OraJS context, out ICompound result)
        {
            context.OraExceptions.InsertValueInProcedureExceptions(
                node.ExceptionName.GetName(NameFormat.Friendly), "-6512");

            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.ExceptionCanOnlyBeUsedInPLSQLCode, context);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlPragmaExceptionInitTransformer
        : OraBaseTransformAstDelegate<OraPlPragmaExceptionInit, OraJS>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(OraPlPragmaExceptionInit node, OraJS ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraPlPragmaExceptionInit node, ref PostfixResult postfixResult,
            OraJS context, out ICompound result)
        {
            string errorCode;
            bool isNegativeErrorCode = node.ErrorCode is SqlSignedNumericLiteral { Sign.HasValue: true,
                Sign.Value: SqlMinusOperator };

            errorCode = node.ErrorCode.Literal.Text;
            errorCode = isNegativeErrorCode ? "-" + errorCode : errorCode;

            context.OraExceptions.UpdateCodeForException(node.ExceptionName
                                                             .GetName(NameFormat.Friendly), errorCode);

            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.ExceptionPragmaInitIsNotSupported, context);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlRaiseStatementTransformer
        : OraBaseTransformAstDelegate<SqlRaise, OraJS>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(SqlRaise node, OraJS ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(SqlRaise node, ref PostfixResult postfixResult,
            OraJS context, out ICompound result)
        {
            // A bare RAISE with no exception name becomes a rethrow of error.
            if (!node.Options.Any())
            {
                result = Js.Throw(Js.SingleAccess("error"));

                return true;
            }

            // The exception name is upper-cased and then used both for the lookup and as the
            // emitted name. Element 0 of the data must parse as an int, or int.Parse throws. For
            // example, a name whose data is ["-20001", m] becomes RAISE(-20001, 'MY_ERR', 'm').
            string name = ((SqlName)(object)node.Options.First).GetName(NameFormat.Friendly).ToUpper();
            string[] exceptionData = context.OraExceptions.GetDataForException(name);

            JSArgList args = JS.ArgList(Js, Js.Literal(int.Parse(exceptionData[0])),
                Js.Literal(name, QuoteType.SingleQuote),
                Js.Literal(exceptionData[1], QuoteType.SingleQuote));
            JSCall raise = Js.Call(Js.SingleAccess("RAISE"), args);

            result = Js.ExpressionStat(raise, semicolon: true);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraRaiseApplicationErrorTransformer
        : OraBaseTransformAstDelegate<OraPlProcedureCall, OraJS>
    {
        private const string ProcedureName = "raise_application_error";
        private readonly JSEmit js = JSEmit.Instance;

        public override PriorityLevel SCPriority => (PriorityLevel)10;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(OraPlProcedureCall delegator, OraToJsContext context)
        {
            // Matches only calls to raise_application_error, compared case-insensitively, with at
            // least two arguments, all of which convert to regular arguments. Other procedure
            // calls are left to other delegates.
            if (delegator.Name.GetName(NameFormat.Friendly).Equals(ProcedureName, StringComparison.OrdinalIgnoreCase) &&
                delegator.ParameterList.Value.Arguments.Count >= 2 &&
                delegator.ParameterList.Value.Arguments.All(argument => argument.ToRegularArgument() is not null))
            {
                return true;
            }

            return false;
        }

        protected override bool Transform(OraPlProcedureCall node, ref PostfixResult postfixResult,
            OraToJsContext context, out ICompound result)
        {
            Sequence<SqlArgumentBase, SqlComma> parameters = node.ParameterList.Value.Arguments;

            JSArgList postfixArgList = null;

            // Only the last JSArgList child is kept. Its first two entries are the transformed
            // code and message.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                if (postfixResult[i] is JSArgList argList)
                {
                    postfixArgList = argList;
                }
            }

            List<JSExpr> newArguments = new()
            {
                postfixArgList.Arguments[0],
                postfixArgList.Arguments[1]
            };

            // When the code maps to a recorded exception name, that name is inserted at index 1,
            // between the code and the message. For example, raise_application_error(-20001,
            // 'msg') with a name found gives RAISE(-20001, 'MY_ERR', 'msg'); without one it gives
            // RAISE(-20001, 'msg').
            AddNameParameterToRaiseCall(parameters[0], newArguments, context);

            JSCall raise = Js.Call(Js.SingleAccess("RAISE"), Js.ArgList(newArguments));
            JSExpressionStat exprStat = Js.ExpressionStat(raise, semicolon: true);

            // The optional third argument is never emitted. Unless it is the literal FALSE, a
            // leading ParameterIsNotSupported issue quoting its printed text is attached to the
            // statement.
            if (postfixArgList.Arguments.Count >= 3 &&
                !ParameterIsFalseLiteral(parameters[2].ToRegularArgument()))
            {
                string prettyPrint = CommonUtils.PrettyPrint(parameters[2], context.CurrentFileLocator);
                EwiProcessor?.AddEwiDecoration(exprStat, node, context, IssueName.ParameterIsNotSupported, CommentPos.Leading, prettyPrint);
            }

            result = exprStat;
            return true;
        }

        private void AddNameParameterToRaiseCall(
            SqlArgumentBase sqlArgument, List<JSExpr> newArguments, OraToJsContext ctx)
        {
            string exceptionName = ctx.OraExceptions.GetExceptionNameForCode(this.GetCodeFromArgument(sqlArgument));

            if (!string.IsNullOrEmpty(exceptionName))
            {
                newArguments.Insert(1, js.Literal(exceptionName, QuoteType.SingleQuote));
            }
        }

        private bool ParameterIsFalseLiteral(SqlArgument sqlArgument)
        {
            if (sqlArgument.Expr is SqlLiteralExpr sqlLiteral)
            {
                // The literal text is compared with false.ToString(), which is "False", ignoring
                // case, so FALSE and false both match. Any non-literal expression returns false
                // and therefore gets the issue marker.
                return sqlLiteral.Literal.Text.Equals(false.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        private string GetCodeFromArgument(SqlArgumentBase codeArgumentBase)
        {
            // Only a unary negate wrapping a literal yields text, namely the inner literal's text.
            // Any other argument shape returns null, which is then passed to
            // GetExceptionNameForCode.
            return (((codeArgumentBase.ToRegularArgument().Expr as SqlNegate) as SqlUnaryExpr)?.Expr as SqlLiteralExpr)?.Literal.Text;
        }
    }
}
