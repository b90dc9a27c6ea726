/*
 * Supplies default visitor hooks for a set of JavaScript syntax-tree node kinds: member access,
 * super, switch and its labels, template literals and their pieces, this, throw,
 * try/catch/finally, typeof, and the four increment/decrement forms. Each hook is a protected
 * virtual method tagged with a DelegateRequest attribute whose VisitorRequest value names the
 * phase it serves: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Every hook does
 * one thing: it passes the same node and context to the hook of the same phase for a broader
 * category (Expr, Stat, Compound, SwitchLabel, InterpolatedContent, Atom or OperatorUnaryExpr). A
 * subclass can therefore override one category hook to handle a whole family of kinds, or override
 * one specific hook to handle a single kind. The context object is never inspected or replaced
 * here; it flows through unchanged, so any state a subclass keeps in it is shared across all
 * phases.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
    public abstract partial class JSDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// JSSingleAccess hooks route to the expression category, so an override of
        /// AfterChildrenExpr also runs for single-access nodes unless a subclass overrides this
        /// method and does not call base.
        /// </summary>
        [DelegateRequest(0, 69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleAccess(JSSingleAccess node, TContext ctx) => AfterChildrenExpr(node, ctx);

        /// <summary>
        /// The phase in the attribute and the phase in the method name match on every hook here,
        /// and each hook forwards to the category hook of that same phase; the phases are never
        /// crossed, so EnterNode work never lands in an ExitNode handler.
        /// </summary>
        [DelegateRequest(0, 69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleAccess(JSSingleAccess node, TContext ctx) => EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleAccess(JSSingleAccess node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// JSSuper is treated as a plain expression: all five of its hooks fall through to the Expr
        /// hooks. From here on, every node kind in this class has all five phases, and all hooks
        /// for one kind share the same second attribute argument.
        /// </summary>
        [DelegateRequest(0, 70, VisitorRequest.Visit)]
        protected virtual void VisitSuper(JSSuper node, TContext ctx) => VisitExpr(node, ctx);

        /// <summary>
        /// For example, when BeforeChildrenSuper is called with a super node, it calls
        /// BeforeChildrenExpr with that node and the same ctx. A subclass that overrides
        /// BeforeChildrenSuper and skips base stops BeforeChildrenExpr from running for super nodes
        /// only; other expressions are unaffected.
        /// </summary>
        [DelegateRequest(0, 70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSuper(JSSuper node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSuper(JSSuper node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSuper(JSSuper node, TContext ctx) => EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSuper(JSSuper node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// JSSwitch forwards to the statement category rather than to Expr, so overriding VisitStat
        /// reaches switch, throw and try nodes in this class but none of the expression kinds.
        /// </summary>
        [DelegateRequest(0, 71, VisitorRequest.Visit)]
        protected virtual void VisitSwitch(JSSwitch node, TContext ctx) => VisitStat(node, ctx);

        [DelegateRequest(0, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSwitch(JSSwitch node, TContext ctx) => BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSwitch(JSSwitch node, TContext ctx) => AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSwitch(JSSwitch node, TContext ctx) => EnterNodeStat(node, ctx);

        [DelegateRequest(0, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSwitch(JSSwitch node, TContext ctx) => ExitNodeStat(node, ctx);

        /// <summary>
        /// JSSwitchSection routes to the Compound hooks, the same category that JSCatch and
        /// JSFinally use, so one override of VisitCompound or its sibling phases covers all three
        /// kinds.
        /// </summary>
        [DelegateRequest(0, 72, VisitorRequest.Visit)]
        protected virtual void VisitSwitchSection(JSSwitchSection node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(0, 72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSwitchSection(JSSwitchSection node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSwitchSection(JSSwitchSection node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSwitchSection(JSSwitchSection node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSwitchSection(JSSwitchSection node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// JSCase and JSDefaultCase both fall through to the SwitchLabel hooks. That lets a
        /// subclass handle both label kinds with a single override, or tell them apart by
        /// overriding only VisitCase or only VisitDefaultCase.
        /// </summary>
        [DelegateRequest(0, 73, VisitorRequest.Visit)]
        protected virtual void VisitCase(JSCase node, TContext ctx) => VisitSwitchLabel(node, ctx);

        [DelegateRequest(0, 73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCase(JSCase node, TContext ctx) => BeforeChildrenSwitchLabel(node, ctx);

        [DelegateRequest(0, 73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCase(JSCase node, TContext ctx) => AfterChildrenSwitchLabel(node, ctx);

        [DelegateRequest(0, 73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCase(JSCase node, TContext ctx) => EnterNodeSwitchLabel(node, ctx);

        [DelegateRequest(0, 73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCase(JSCase node, TContext ctx) => ExitNodeSwitchLabel(node, ctx);

        /// <summary>
        /// The hooks for the default label mirror those for JSCase phase by phase, so any change to
        /// how one label kind is routed has to be made in both groups if the two are meant to stay
        /// handled alike.
        /// </summary>
        [DelegateRequest(0, 74, VisitorRequest.Visit)]
        protected virtual void VisitDefaultCase(JSDefaultCase node, TContext ctx) => VisitSwitchLabel(node, ctx);

        [DelegateRequest(0, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultCase(JSDefaultCase node, TContext ctx) => BeforeChildrenSwitchLabel(node, ctx);

        [DelegateRequest(0, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultCase(JSDefaultCase node, TContext ctx) => AfterChildrenSwitchLabel(node, ctx);

        [DelegateRequest(0, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultCase(JSDefaultCase node, TContext ctx) => EnterNodeSwitchLabel(node, ctx);

        [DelegateRequest(0, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultCase(JSDefaultCase node, TContext ctx) => ExitNodeSwitchLabel(node, ctx);

        /// <summary>
        /// JSTemplateLiteral itself is an expression and reaches the Expr hooks, while
        /// JSInterpolatedText and JSInterpolatedExpression below use a separate category.
        /// </summary>
        [DelegateRequest(0, 75, VisitorRequest.Visit)]
        protected virtual void VisitTemplateLiteral(JSTemplateLiteral node, TContext ctx) => VisitExpr(node, ctx);

        [DelegateRequest(0, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateLiteral(JSTemplateLiteral node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateLiteral(JSTemplateLiteral node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateLiteral(JSTemplateLiteral node, TContext ctx) => EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateLiteral(JSTemplateLiteral node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// Both interpolated kinds forward to InterpolatedContent rather than Expr. As a result, an
        /// override of VisitExpr is not reached through this route for JSInterpolatedExpression,
        /// even though its name suggests an expression.
        /// </summary>
        [DelegateRequest(0, 76, VisitorRequest.Visit)]
        protected virtual void VisitInterpolatedText(JSInterpolatedText node, TContext ctx) => VisitInterpolatedContent(node, ctx);

        [DelegateRequest(0, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolatedText(JSInterpolatedText node, TContext ctx) => BeforeChildrenInterpolatedContent(node, ctx);

        [DelegateRequest(0, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolatedText(JSInterpolatedText node, TContext ctx) => AfterChildrenInterpolatedContent(node, ctx);

        [DelegateRequest(0, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolatedText(JSInterpolatedText node, TContext ctx) => EnterNodeInterpolatedContent(node, ctx);

        [DelegateRequest(0, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolatedText(JSInterpolatedText node, TContext ctx) => ExitNodeInterpolatedContent(node, ctx);

        /// <summary>
        /// To treat interpolated expressions like other expressions, a subclass must override these
        /// five hooks, or the InterpolatedContent hooks, and route them itself.
        /// </summary>
        [DelegateRequest(0, 77, VisitorRequest.Visit)]
        protected virtual void VisitInterpolatedExpression(JSInterpolatedExpression node, TContext ctx) => VisitInterpolatedContent(node, ctx);

        [DelegateRequest(0, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolatedExpression(JSInterpolatedExpression node, TContext ctx) => BeforeChildrenInterpolatedContent(node, ctx);

        [DelegateRequest(0, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolatedExpression(JSInterpolatedExpression node, TContext ctx) => AfterChildrenInterpolatedContent(node, ctx);

        [DelegateRequest(0, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolatedExpression(JSInterpolatedExpression node, TContext ctx) => EnterNodeInterpolatedContent(node, ctx);

        [DelegateRequest(0, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolatedExpression(JSInterpolatedExpression node, TContext ctx) => ExitNodeInterpolatedContent(node, ctx);

        /// <summary>
        /// JSTemplateText is the only kind in this class routed to the Atom hooks. Overriding the
        /// InterpolatedContent hooks therefore does not reach template text nodes through this
        /// route.
        /// </summary>
        [DelegateRequest(0, 110, VisitorRequest.Visit)]
        protected virtual void VisitTemplateText(JSTemplateText node, TContext ctx) => VisitAtom(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTemplateText(JSTemplateText node, TContext ctx) => BeforeChildrenAtom(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTemplateText(JSTemplateText node, TContext ctx) => AfterChildrenAtom(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTemplateText(JSTemplateText node, TContext ctx) => EnterNodeAtom(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTemplateText(JSTemplateText node, TContext ctx) => ExitNodeAtom(node, ctx);

        /// <summary>
        /// JSThis, like JSSuper, goes straight to the Expr hooks with no intermediate category.
        /// </summary>
        [DelegateRequest(0, 78, VisitorRequest.Visit)]
        protected virtual void VisitThis(JSThis node, TContext ctx) => VisitExpr(node, ctx);

        [DelegateRequest(0, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenThis(JSThis node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenThis(JSThis node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeThis(JSThis node, TContext ctx) => EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeThis(JSThis node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// JSThrow forwards to the statement category. For example, ExitNodeThrow calls
        /// ExitNodeStat with the same node and ctx.
        /// </summary>
        [DelegateRequest(0, 79, VisitorRequest.Visit)]
        protected virtual void VisitThrow(JSThrow node, TContext ctx) => VisitStat(node, ctx);

        [DelegateRequest(0, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenThrow(JSThrow node, TContext ctx) => BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenThrow(JSThrow node, TContext ctx) => AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeThrow(JSThrow node, TContext ctx) => EnterNodeStat(node, ctx);

        [DelegateRequest(0, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeThrow(JSThrow node, TContext ctx) => ExitNodeStat(node, ctx);

        /// <summary>
        /// JSTry also routes to Stat. Its catch and finally kinds below use Compound instead, so
        /// overriding only the Stat hooks touches the try node but not its catch or finally nodes.
        /// </summary>
        [DelegateRequest(0, 80, VisitorRequest.Visit)]
        protected virtual void VisitTry(JSTry node, TContext ctx) => VisitStat(node, ctx);

        [DelegateRequest(0, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTry(JSTry node, TContext ctx) => BeforeChildrenStat(node, ctx);

        [DelegateRequest(0, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTry(JSTry node, TContext ctx) => AfterChildrenStat(node, ctx);

        [DelegateRequest(0, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTry(JSTry node, TContext ctx) => EnterNodeStat(node, ctx);

        [DelegateRequest(0, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTry(JSTry node, TContext ctx) => ExitNodeStat(node, ctx);

        /// <summary>
        /// JSCatch shares the Compound category with JSSwitchSection and JSFinally.
        /// </summary>
        [DelegateRequest(0, 81, VisitorRequest.Visit)]
        protected virtual void VisitCatch(JSCatch node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(0, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCatch(JSCatch node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCatch(JSCatch node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCatch(JSCatch node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCatch(JSCatch node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// JSFinally forwards to Compound exactly as JSCatch does; overriding one of the two kinds
        /// leaves the other on the shared default.
        /// </summary>
        [DelegateRequest(0, 82, VisitorRequest.Visit)]
        protected virtual void VisitFinally(JSFinally node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(0, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFinally(JSFinally node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFinally(JSFinally node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFinally(JSFinally node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFinally(JSFinally node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// JSTypeOf forwards directly to Expr, not to OperatorUnaryExpr like the increment and
        /// decrement kinds that follow. An override of the OperatorUnaryExpr hooks therefore does
        /// not reach typeof nodes through this route.
        /// </summary>
        [DelegateRequest(0, 83, VisitorRequest.Visit)]
        protected virtual void VisitTypeOf(JSTypeOf node, TContext ctx) => VisitExpr(node, ctx);

        [DelegateRequest(0, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeOf(JSTypeOf node, TContext ctx) => BeforeChildrenExpr(node, ctx);

        [DelegateRequest(0, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeOf(JSTypeOf node, TContext ctx) => AfterChildrenExpr(node, ctx);

        [DelegateRequest(0, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeOf(JSTypeOf node, TContext ctx) => EnterNodeExpr(node, ctx);

        [DelegateRequest(0, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeOf(JSTypeOf node, TContext ctx) => ExitNodeExpr(node, ctx);

        /// <summary>
        /// JSInc, JSDec, JSPreDec and JSPreInc all forward to the OperatorUnaryExpr hooks, so
        /// prefix and postfix forms share one default path. A subclass that needs to tell them
        /// apart has to override the kind-specific hooks.
        /// </summary>
        [DelegateRequest(0, 84, VisitorRequest.Visit)]
        protected virtual void VisitInc(JSInc node, TContext ctx) => VisitOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInc(JSInc node, TContext ctx) => BeforeChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInc(JSInc node, TContext ctx) => AfterChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInc(JSInc node, TContext ctx) => EnterNodeOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInc(JSInc node, TContext ctx) => ExitNodeOperatorUnaryExpr(node, ctx);

        /// <summary>
        /// JSDec follows the same routing as JSInc, phase for phase.
        /// </summary>
        [DelegateRequest(0, 85, VisitorRequest.Visit)]
        protected virtual void VisitDec(JSDec node, TContext ctx) => VisitOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDec(JSDec node, TContext ctx) => BeforeChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDec(JSDec node, TContext ctx) => AfterChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDec(JSDec node, TContext ctx) => EnterNodeOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDec(JSDec node, TContext ctx) => ExitNodeOperatorUnaryExpr(node, ctx);

        /// <summary>
        /// Prefix decrement uses the same category hooks as the postfix forms; the node type is the
        /// only thing that differs.
        /// </summary>
        [DelegateRequest(0, 86, VisitorRequest.Visit)]
        protected virtual void VisitPreDec(JSPreDec node, TContext ctx) => VisitOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPreDec(JSPreDec node, TContext ctx) => BeforeChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPreDec(JSPreDec node, TContext ctx) => AfterChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePreDec(JSPreDec node, TContext ctx) => EnterNodeOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePreDec(JSPreDec node, TContext ctx) => ExitNodeOperatorUnaryExpr(node, ctx);

        /// <summary>
        /// The JSPreInc group is declared after JSPreDec, so declaration order here does not follow
        /// the prefix/postfix or increment/decrement pairing.
        /// </summary>
        [DelegateRequest(0, 87, VisitorRequest.Visit)]
        protected virtual void VisitPreInc(JSPreInc node, TContext ctx) => VisitOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPreInc(JSPreInc node, TContext ctx) => BeforeChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPreInc(JSPreInc node, TContext ctx) => AfterChildrenOperatorUnaryExpr(node, ctx);

        [DelegateRequest(0, 87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePreInc(JSPreInc node, TContext ctx) => EnterNodeOperatorUnaryExpr(node, ctx);

        /// <summary>
        /// Like every hook in this class, this one returns nothing and adds no work of its own
        /// beyond forwarding to the category hook.
        /// </summary>
        [DelegateRequest(0, 87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePreInc(JSPreInc node, TContext ctx) => ExitNodeOperatorUnaryExpr(node, ctx);
    }
}
