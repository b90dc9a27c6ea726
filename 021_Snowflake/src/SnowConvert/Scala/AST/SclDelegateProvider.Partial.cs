/*
 * Supplies default hooks for a range of Scala syntax node kinds, and each hook forwards its node
 * and context to the hook of the same phase for a broader node kind. That way, a visitor that
 * dispatches on the concrete node type still lands in the general handler unless a subclass steps
 * in. Every hook carries a DelegateRequest attribute that names the visitor phase it serves
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) and a second number that all hooks
 * of one node kind share and no other kind uses. Chains can run several levels deep, as when
 * postfix-match nodes reach the Expr1 hooks through the postfix-expression hooks. No hook keeps
 * state of its own; anything shared travels in the TContext argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Import statements fall back to the generic block-statement hooks. Each of the three
        /// import hooks maps onto the BlockStat hook of the same phase, one to one. An override in
        /// a subclass that still wants this fallback has to call the base method, or the general
        /// BlockStat logic is skipped for imports in that phase.
        /// </summary>
        [DelegateRequest(0, 99, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockStatImport(SclBlockStatImport node, TContext ctx) => AfterChildrenBlockStat(node, ctx);

        /// <summary>
        /// The phase is kept when forwarding: EnterNode goes to EnterNodeBlockStat, not to a Visit
        /// or AfterChildren hook. Crossing phases would run the general logic at the wrong point of
        /// the walk.
        /// </summary>
        [DelegateRequest(0, 99, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockStatImport(SclBlockStatImport node, TContext ctx) => EnterNodeBlockStat(node, ctx);

        /// <summary>
        /// Same pattern for leaving the node; the import node is handed on unchanged, with no null
        /// check, so whatever the visitor passed in reaches the BlockStat hook as is.
        /// </summary>
        [DelegateRequest(0, 99, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockStatImport(SclBlockStatImport node, TContext ctx) => ExitNodeBlockStat(node, ctx);

        /// <summary>
        /// Template definitions that appear as block statements share the BlockStat fallback with
        /// imports. An override of VisitBlockStat therefore changes how both kinds are visited,
        /// unless a kind's own hook here is overridden too.
        /// </summary>
        [DelegateRequest(0, 100, VisitorRequest.Visit)]
        protected virtual void VisitBlockStatTmplDef(SclBlockStatTmplDef node, TContext ctx) => VisitBlockStat(node, ctx);

        /// <summary>
        /// The call compiles only because an SclBlockStatTmplDef is accepted where the BlockStat
        /// hook expects its parameter. If that type relationship changes, every forwarding line for
        /// this kind stops compiling.
        /// </summary>
        [DelegateRequest(0, 100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBlockStatTmplDef(SclBlockStatTmplDef node, TContext ctx) => BeforeChildrenBlockStat(node, ctx);

        /// <summary>
        /// After-children work for a template definition is, by default, exactly the general
        /// block-statement after-children work.
        /// </summary>
        [DelegateRequest(0, 100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBlockStatTmplDef(SclBlockStatTmplDef node, TContext ctx) => AfterChildrenBlockStat(node, ctx);

        [DelegateRequest(0, 100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBlockStatTmplDef(SclBlockStatTmplDef node, TContext ctx) => EnterNodeBlockStat(node, ctx);

        /// <summary>
        /// Exit is the last of the five template-definition hooks; overriding only this one leaves
        /// Visit, BeforeChildren, AfterChildren and EnterNode on the BlockStat path.
        /// </summary>
        [DelegateRequest(0, 100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBlockStatTmplDef(SclBlockStatTmplDef node, TContext ctx) => ExitNodeBlockStat(node, ctx);

        /// <summary>
        /// Dotted-identifier tails have no more specific parent here and drop straight to the
        /// Compound hooks, the same fallback the else clause uses further down. Overriding
        /// VisitCompound therefore affects both of these kinds at once.
        /// </summary>
        [DelegateRequest(0, 101, VisitorRequest.Visit)]
        protected virtual void VisitDotIdTail(SclDotIdTail node, TContext ctx) => VisitCompound(node, ctx);

        /// <summary>
        /// Before-children is forwarded one to one like the other phases, so the Compound hook sees
        /// the tail node before any of its children are visited.
        /// </summary>
        [DelegateRequest(0, 101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotIdTail(SclDotIdTail node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotIdTail(SclDotIdTail node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotIdTail(SclDotIdTail node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotIdTail(SclDotIdTail node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Argument-expression tails forward to the DotIdTailExpr hooks, a different target from
        /// the DotIdTail hooks above despite the similar names. Changing one family's handler does
        /// not redirect the other through these lines.
        /// </summary>
        [DelegateRequest(0, 102, VisitorRequest.Visit)]
        protected virtual void VisitDotIdTailExprArgumentExpr(SclDotIdTailExprArgumentExpr node, TContext ctx) => VisitDotIdTailExpr(node, ctx);

        /// <summary>
        /// Each phase here again maps to the same phase of the DotIdTailExpr hooks; the second
        /// attribute number, 102, is shared by all five argument-expression hooks.
        /// </summary>
        [DelegateRequest(0, 102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotIdTailExprArgumentExpr(SclDotIdTailExprArgumentExpr node, TContext ctx) => BeforeChildrenDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotIdTailExprArgumentExpr(SclDotIdTailExprArgumentExpr node, TContext ctx) => AfterChildrenDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotIdTailExprArgumentExpr(SclDotIdTailExprArgumentExpr node, TContext ctx) => EnterNodeDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotIdTailExprArgumentExpr(SclDotIdTailExprArgumentExpr node, TContext ctx) => ExitNodeDotIdTailExpr(node, ctx);

        /// <summary>
        /// Dot-id tail expressions join argument-expression tails on the DotIdTailExpr hooks, so an
        /// override there covers both forms unless one of them is specialized through its own hook.
        /// </summary>
        [DelegateRequest(0, 103, VisitorRequest.Visit)]
        protected virtual void VisitDotIdTailExprDotId(SclDotIdTailExprDotId node, TContext ctx) => VisitDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotIdTailExprDotId(SclDotIdTailExprDotId node, TContext ctx) => BeforeChildrenDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotIdTailExprDotId(SclDotIdTailExprDotId node, TContext ctx) => AfterChildrenDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotIdTailExprDotId(SclDotIdTailExprDotId node, TContext ctx) => EnterNodeDotIdTailExpr(node, ctx);

        [DelegateRequest(0, 103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotIdTailExprDotId(SclDotIdTailExprDotId node, TContext ctx) => ExitNodeDotIdTailExpr(node, ctx);

        /// <summary>
        /// The brace form of an enumerator clause falls back to the EnumeratorClause hooks. The
        /// parenthesized form below does the same, so the general hook sees both spellings alike.
        /// </summary>
        [DelegateRequest(0, 104, VisitorRequest.Visit)]
        protected virtual void VisitEnumeratorClauseBrace(SclEnumeratorClauseBrace node, TContext ctx) => VisitEnumeratorClause(node, ctx);

        [DelegateRequest(0, 104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnumeratorClauseBrace(SclEnumeratorClauseBrace node, TContext ctx) => BeforeChildrenEnumeratorClause(node, ctx);

        [DelegateRequest(0, 104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnumeratorClauseBrace(SclEnumeratorClauseBrace node, TContext ctx) => AfterChildrenEnumeratorClause(node, ctx);

        [DelegateRequest(0, 104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnumeratorClauseBrace(SclEnumeratorClauseBrace node, TContext ctx) => EnterNodeEnumeratorClause(node, ctx);

        [DelegateRequest(0, 104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnumeratorClauseBrace(SclEnumeratorClauseBrace node, TContext ctx) => ExitNodeEnumeratorClause(node, ctx);

        /// <summary>
        /// The parenthesized enumerator clause mirrors the brace form phase for phase. To treat the
        /// two forms differently, override the hook for one of them and leave the other on the
        /// shared path.
        /// </summary>
        [DelegateRequest(0, 105, VisitorRequest.Visit)]
        protected virtual void VisitEnumeratorClausePar(SclEnumeratorClausePar node, TContext ctx) => VisitEnumeratorClause(node, ctx);

        [DelegateRequest(0, 105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnumeratorClausePar(SclEnumeratorClausePar node, TContext ctx) => BeforeChildrenEnumeratorClause(node, ctx);

        [DelegateRequest(0, 105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnumeratorClausePar(SclEnumeratorClausePar node, TContext ctx) => AfterChildrenEnumeratorClause(node, ctx);

        [DelegateRequest(0, 105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnumeratorClausePar(SclEnumeratorClausePar node, TContext ctx) => EnterNodeEnumeratorClause(node, ctx);

        [DelegateRequest(0, 105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnumeratorClausePar(SclEnumeratorClausePar node, TContext ctx) => ExitNodeEnumeratorClause(node, ctx);

        /// <summary>
        /// For expressions fall back to the Expr1 hooks. So do the if, argument-assign, do,
        /// identifier-assign, return, throw and while expressions below, and, one step removed, the
        /// postfix forms. An override of VisitExpr1 thus reaches every one of these kinds that has
        /// no override of its own.
        /// </summary>
        [DelegateRequest(0, 106, VisitorRequest.Visit)]
        protected virtual void VisitForExpr1(SclForExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForExpr1(SclForExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForExpr1(SclForExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForExpr1(SclForExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForExpr1(SclForExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// The else clause forwards to Compound, not to Expr1, so Expr1 overrides never run for it
        /// through these hooks.
        /// </summary>
        [DelegateRequest(0, 107, VisitorRequest.Visit)]
        protected virtual void VisitElseClause(SclElseClause node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(0, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElseClause(SclElseClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(0, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElseClause(SclElseClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(0, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElseClause(SclElseClause node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(0, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElseClause(SclElseClause node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// If expressions take the plain Expr1 route; the else clause above is a separate node kind
        /// with its own, different fallback.
        /// </summary>
        [DelegateRequest(0, 108, VisitorRequest.Visit)]
        protected virtual void VisitIfExpr1(SclIfExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIfExpr1(SclIfExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIfExpr1(SclIfExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIfExpr1(SclIfExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIfExpr1(SclIfExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Ascriptions are two steps from Expr1. A Visit for an SclExpr1PostfixAscription runs
        /// VisitExpr1PostfixAscription, then VisitExpr1PostfixExpr, then VisitExpr1, and an
        /// override at any of those three levels intercepts it.
        /// </summary>
        [DelegateRequest(0, 109, VisitorRequest.Visit)]
        protected virtual void VisitExpr1PostfixAscription(SclExpr1PostfixAscription node, TContext ctx) => VisitExpr1PostfixExpr(node, ctx);

        /// <summary>
        /// Before-children follows the same two-step chain, through BeforeChildrenExpr1PostfixExpr
        /// to BeforeChildrenExpr1, so the phase is preserved at each level.
        /// </summary>
        [DelegateRequest(0, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr1PostfixAscription(SclExpr1PostfixAscription node, TContext ctx) => BeforeChildrenExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr1PostfixAscription(SclExpr1PostfixAscription node, TContext ctx) => AfterChildrenExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr1PostfixAscription(SclExpr1PostfixAscription node, TContext ctx) => EnterNodeExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr1PostfixAscription(SclExpr1PostfixAscription node, TContext ctx) => ExitNodeExpr1PostfixExpr(node, ctx);

        /// <summary>
        /// This is the middle link for ascription and match nodes. An override of
        /// VisitExpr1PostfixExpr catches plain postfix expressions, ascriptions and matches
        /// together; an override that skips the base call cuts all three off from VisitExpr1.
        /// </summary>
        [DelegateRequest(0, 110, VisitorRequest.Visit)]
        protected virtual void VisitExpr1PostfixExpr(SclExpr1PostfixExpr node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr1PostfixExpr(SclExpr1PostfixExpr node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr1PostfixExpr(SclExpr1PostfixExpr node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr1PostfixExpr(SclExpr1PostfixExpr node, TContext ctx) => EnterNodeExpr1(node, ctx);

        /// <summary>
        /// Leaving a plain postfix expression ends in ExitNodeExpr1, the same place leaving an
        /// ascription or a match ends, because both route through this hook.
        /// </summary>
        [DelegateRequest(0, 110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr1PostfixExpr(SclExpr1PostfixExpr node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Match expressions reuse the postfix-expression chain just like ascriptions. For example,
        /// EnterNode on a match node calls EnterNodeExpr1PostfixMatch, then
        /// EnterNodeExpr1PostfixExpr, then EnterNodeExpr1.
        /// </summary>
        [DelegateRequest(0, 111, VisitorRequest.Visit)]
        protected virtual void VisitExpr1PostfixMatch(SclExpr1PostfixMatch node, TContext ctx) => VisitExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpr1PostfixMatch(SclExpr1PostfixMatch node, TContext ctx) => BeforeChildrenExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpr1PostfixMatch(SclExpr1PostfixMatch node, TContext ctx) => AfterChildrenExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpr1PostfixMatch(SclExpr1PostfixMatch node, TContext ctx) => EnterNodeExpr1PostfixExpr(node, ctx);

        [DelegateRequest(0, 111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpr1PostfixMatch(SclExpr1PostfixMatch node, TContext ctx) => ExitNodeExpr1PostfixExpr(node, ctx);

        /// <summary>
        /// Argument assignments go straight to Expr1 with no intermediate level, so only the Expr1
        /// hooks or this kind's own hooks can change how they are handled.
        /// </summary>
        [DelegateRequest(0, 112, VisitorRequest.Visit)]
        protected virtual void VisitArgAssignExpr1(SclArgAssignExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgAssignExpr1(SclArgAssignExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgAssignExpr1(SclArgAssignExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgAssignExpr1(SclArgAssignExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgAssignExpr1(SclArgAssignExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Do expressions take the direct Expr1 route, phase for phase.
        /// </summary>
        [DelegateRequest(0, 113, VisitorRequest.Visit)]
        protected virtual void VisitDoExpr1(SclDoExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoExpr1(SclDoExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoExpr1(SclDoExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoExpr1(SclDoExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoExpr1(SclDoExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Identifier assignments forward directly to Expr1, separate from argument assignments,
        /// which lets a subclass handle the two assignment kinds differently by overriding only one
        /// of them.
        /// </summary>
        [DelegateRequest(0, 114, VisitorRequest.Visit)]
        protected virtual void VisitIdAssignExpr1(SclIdAssignExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdAssignExpr1(SclIdAssignExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdAssignExpr1(SclIdAssignExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdAssignExpr1(SclIdAssignExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdAssignExpr1(SclIdAssignExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Return expressions forward directly to Expr1; the node is passed on as received, and
        /// nothing here inspects its children.
        /// </summary>
        [DelegateRequest(0, 115, VisitorRequest.Visit)]
        protected virtual void VisitReturnExpr1(SclReturnExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnExpr1(SclReturnExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnExpr1(SclReturnExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnExpr1(SclReturnExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnExpr1(SclReturnExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// Throw expressions share the Expr1 fallback as well, so code that treats all Expr1 nodes
        /// alike applies to them unless these hooks are overridden.
        /// </summary>
        [DelegateRequest(0, 116, VisitorRequest.Visit)]
        protected virtual void VisitThrowExpr1(SclThrowExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenThrowExpr1(SclThrowExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenThrowExpr1(SclThrowExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        [DelegateRequest(0, 116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeThrowExpr1(SclThrowExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);

        [DelegateRequest(0, 116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeThrowExpr1(SclThrowExpr1 node, TContext ctx) => ExitNodeExpr1(node, ctx);

        /// <summary>
        /// While expressions are the last Expr1 kind here and forward phase for phase, carrying the
        /// attribute number 117 on each of their hooks.
        /// </summary>
        [DelegateRequest(0, 117, VisitorRequest.Visit)]
        protected virtual void VisitWhileExpr1(SclWhileExpr1 node, TContext ctx) => VisitExpr1(node, ctx);

        [DelegateRequest(0, 117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWhileExpr1(SclWhileExpr1 node, TContext ctx) => BeforeChildrenExpr1(node, ctx);

        [DelegateRequest(0, 117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWhileExpr1(SclWhileExpr1 node, TContext ctx) => AfterChildrenExpr1(node, ctx);

        /// <summary>
        /// Entering a while expression ends in EnterNodeExpr1; overriding this hook alone leaves
        /// the other while-expression phases on the shared Expr1 path.
        /// </summary>
        [DelegateRequest(0, 117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWhileExpr1(SclWhileExpr1 node, TContext ctx) => EnterNodeExpr1(node, ctx);
    }
}
