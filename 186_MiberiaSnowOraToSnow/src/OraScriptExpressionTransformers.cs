/*
 * Transforms cursor attribute reads, cursor FOR loops and cursor names into JavaScript. Each
 * transformer works on children that have already been transformed and arrive in postfixResult,
 * and picks them out by position or by JavaScript node type. An attribute read becomes a
 * no-argument method call on the cursor object, with the attribute name in upper case. A FOR loop
 * over a cursor becomes three statements: the load call run once, a while loop driven by NEXT that
 * refreshes the record variable on each pass, and a CLOSE call. The name transformer supplies the
 * JSSingleAccess nodes that the loop transformer matches by type.
 */
using System;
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
    public class OraCursorNumericPropertyAccessTransformer : OraBaseTransformAstDelegate<OraPlNamedCursorPercentNumeric, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool Transform(OraPlNamedCursorPercentNumeric node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // postfixResult[0] is the cursor expression that has already been transformed.
            var cursor = (JSExpr)postfixResult[0];
            // The member name is the Rowcount token text in upper case, so cur%rowcount becomes
            // cur.ROWCOUNT().
            var cursorAccess = Js.ExprMemberAccess(cursor, (JSIdent)node.Rowcount.Text.ToUpper());
            result = Js.Call(cursorAccess, Js.ArgList(null));

            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorBooleanPropertyAccessTransformer
        : OraBaseTransformAstDelegate<OraPlNamedCursorPercentBoolean, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        [ImportingConstructor]
        public OraCursorBooleanPropertyAccessTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool Transform(OraPlNamedCursorPercentBoolean node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            var cursor = (JSExpr)postfixResult[0];
            // The attribute keyword becomes the method name, so cur%found becomes cur.FOUND().
            var methodName = node.Keyword.Text.ToUpperInvariant();
            var cursorAccess = Js.ExprMemberAccess(cursor, (JSIdent)methodName);
            result = Js.Call(cursorAccess, Js.ArgList(null));
            // Unlike the numeric transformer, this one records an interpolated-expression
            // decoration that links the source node to the generated call.
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraExplicitPlCursorForLoopTransformer
        : OraScopeTransformAstDelegate<OraPlCursorForLoop, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraExplicitPlCursorForLoopTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        /// The delegate only accepts loops whose CursorOrSelect holds its first alternative, and
        /// declines every other loop.
        /// </summary>
        protected override bool IsApplicable(OraPlCursorForLoop delegator, OraToJsContext context)
        {
            var isApplicable = delegator.CursorOrSelect.HasValue1;
            return isApplicable;
        }

        protected override bool Transform(OraPlCursorForLoop node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound[] result)
        {

            // Children are sorted by node type. A single access is the record variable, a call is
            // the cursor load, and every other statement joins the loop body in source order. If a
            // single access or a call appears more than once, the last one wins.
            JSCall? cursorLoadCall = null;
            JSSingleAccess? recordVariableName = null;
            List<JSStat> loopStatements = new List<JSStat>();
            for (int i = 0; i < postfixResult.Count; i++)
            {
                switch (postfixResult[i])
                {
                    case JSSingleAccess temp:
                        recordVariableName = temp;
                        break;
                    case JSCall temp:
                        cursorLoadCall = temp;
                        break;
                    case JSStat temp:
                        loopStatements.Add(temp);
                        break;
                    default:break;
                }
            }

            // The load call is emitted as a plain statement and runs once, before the loop
            // condition first calls NEXT.
            var cursorFirstLoad = Js.ExpressionStat(cursorLoadCall);
            // The cursor name is taken from the load call itself. Its method must be a member
            // access whose owner is a JSSingleAccess, so cur.OPEN() gives cur.
            var cursorName = (JSSingleAccess)((JSExprMemberAccess)cursorLoadCall.Method).OwnerExpr;

            // Comments are copied rather than moved, and are attached to the generated while
            // statement.
            var declarationComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.LeaveInOriginal);

            context.HelpersManager.AddHelperGenerator<OraToJsContext>(ProcedureConstants.CursorConst,
                OraCursorHelperGenerator.Instance.GetCursorHelper);

            // The three statements are emitted in the order load, while, CLOSE, so the cursor is
            // loaded before NEXT is first called and closed after the loop exits.
            var whileStat = CreateJsWhile(node, context, recordVariableName.Name, cursorName, loopStatements).AddOriginalComments(declarationComments);
            var cursorClose = Js.ExprMemberAccess(cursorName, (JSIdent)"CLOSE");
            var cursorCloseCall = Js.ExpressionStat(Js.Call(cursorClose));

            context.PreserveEwisDecoration(recordVariableName, whileStat);
            result = new ICompound[] { cursorFirstLoad, whileStat, cursorCloseCall };
            return true;
        }

        private JSWhile CreateJsWhile(OraPlCursorForLoop node, OraToJsContext ctx, JSIdent recordVariableName, JSSingleAccess cursorName, List<JSStat> loopStatements)
        {
            // The loop runs for as long as cur.NEXT() returns a truthy value.
            var condition = Js.Call(Js.ExprMemberAccess(cursorName, (JSIdent)"next".ToUpper()));

            // The update statement is inserted at index 0 so the record variable is refreshed
            // before any original body statement runs. This changes the caller's list.
            loopStatements.Insert(0, OraCursorHelperGenerator.Instance.CreateUpdateCurrentStatement(recordVariableName, cursorName.Name));
            var whileBody = Js.Block((Zenletia.Common.AST.Sequence<JSStat>)loopStatements);
            var whileStat = Js.While(condition, whileBody);
            return AddPerformanceComments(node, ctx, whileStat);
        }

        private JSWhile AddPerformanceComments(OraPlCursorForLoop node, OraToJsContext ctx, JSWhile whileStat)
        {
            var comments = new List<string>();
            // The performance-review comments come from the loop's own statements. Each one is
            // added as a leading comment, and whileStat takes the returned node each time.
            OraToJsCommentUtils.AddPerformanceReviewComments(node, ctx, comments, node.Loop.Statements);
            foreach (var comment in comments)
            {
                whileStat = whileStat.AddCommentInPosition(CommentPos.Leading, comment);
            }
            return whileStat;
        }
    }

    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorNameTransformer
        : OraBaseTransformAstDelegate<SqlName, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        /// <summary>
        /// If the transformation fails, the name falls back to the placeholder access ERRORNAME.
        /// </summary>
        protected override ICompound DefaultValue => Js.SingleAccess((JSIdent)"ERRORNAME");

        [ImportingConstructor]
        public OraCursorNameTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        /// Only names whose parent is one of these four cursor nodes are handled. SQL names
        /// anywhere else are left to other delegates.
        /// </summary>
        protected override bool IsApplicable(SqlName delegator, OraToJsContext context)
        {
            var isApplicable = context.Parent is OraPlNameParameters ||
                               context.Parent is OraPlCursorForLoop ||
                               context.Parent is OraPlNamedCursorPercentBoolean ||
                               context.Parent is OraPlCursorNameParameters;
            return isApplicable;
        }


        protected override bool Transform(SqlName node, ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // The name goes through the procedural identifier converter and is wrapped as a single
            // access, which is the node type the loop transformer looks for.
            var sqlName = JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter, node, context);
            result = Js.SingleAccess(sqlName);
            return true;
        }
    }
}
