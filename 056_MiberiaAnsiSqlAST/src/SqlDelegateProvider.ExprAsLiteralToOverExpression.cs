/*
 * Supplies default handlers for a run of SQL syntax-tree node kinds, one virtual method per
 * visitor phase, each tagged with a DelegateRequest attribute. The attribute's number is shared by
 * every handler of one node kind, and its VisitorRequest value names the phase. No handler here
 * does work of its own: each one passes the node and the context, unchanged, to the same-phase
 * handler of a more general kind, such as Expr, ExprAliasBase, ExprName, Predicate, Compound or
 * GeneralSetFunction. A derived provider can change a whole family by overriding the general
 * handler, or change one kind by overriding that kind's handler. An override that does not call
 * base stops the forwarding for that kind and phase. The context is the only state carried along,
 * and these methods only hand it on.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Kind 237 forwards to the ExprAliasBase handlers rather than the Expr ones. An override
        /// of an ExprAliasBase phase in a derived provider therefore also runs for SqlExprAsLiteral
        /// nodes. The language lets the call compile only because SqlExprAsLiteral is assignable to
        /// that handler's node parameter.
        /// </summary>
        [DelegateRequest(237, VisitorRequest.Visit)]
        protected virtual void VisitExprAsLiteral(SqlExprAsLiteral node, TContext ctx) { this.VisitExprAliasBase(node, ctx); }
        [DelegateRequest(237, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprAsLiteral(SqlExprAsLiteral node, TContext ctx) { this.BeforeChildrenExprAliasBase(node, ctx); }
        /// <summary>
        /// The after-children default mirrors the before-children one, so a derived class that
        /// pairs setup and teardown in the ExprAliasBase handlers gets the same pairing for this
        /// kind without writing anything new.
        /// </summary>
        [DelegateRequest(237, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprAsLiteral(SqlExprAsLiteral node, TContext ctx) { this.AfterChildrenExprAliasBase(node, ctx); }
        [DelegateRequest(237, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAsLiteral(SqlExprAsLiteral node, TContext ctx) { this.EnterNodeExprAliasBase(node, ctx); }
        /// <summary>
        /// Overriding just this exit handler, without calling base, means ExitNodeExprAliasBase no
        /// longer runs for SqlExprAsLiteral nodes, while the other four phases still reach the
        /// alias-base handlers.
        /// </summary>
        [DelegateRequest(237, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAsLiteral(SqlExprAsLiteral node, TContext ctx) { this.ExitNodeExprAliasBase(node, ctx); }

        /// <summary>
        /// Kind 238 goes straight to the Expr handlers, one hop. Any Expr-phase override written in
        /// a derived provider therefore applies to SqlExprByQuery unless this method is itself
        /// overridden.
        /// </summary>
        [DelegateRequest(238, VisitorRequest.Visit)]
        protected virtual void VisitExprByQuery(SqlExprByQuery node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(238, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprByQuery(SqlExprByQuery node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(238, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprByQuery(SqlExprByQuery node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        /// <summary>
        /// The enter-node phase forwards like the others. Keep the target phase matched, EnterNode
        /// to EnterNodeExpr, because sending a phase to a different phase's handler would run the
        /// general logic at the wrong point of the walk.
        /// </summary>
        [DelegateRequest(238, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprByQuery(SqlExprByQuery node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(238, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprByQuery(SqlExprByQuery node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// Kind 239 follows the same one-hop pattern to the Expr handlers. A derived class that
        /// needs collation-specific behaviour overrides these methods and can still call base to
        /// keep the generic Expr handling.
        /// </summary>
        [DelegateRequest(239, VisitorRequest.Visit)]
        protected virtual void VisitExprCollate(SqlExprCollate node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(239, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprCollate(SqlExprCollate node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(239, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprCollate(SqlExprCollate node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(239, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprCollate(SqlExprCollate node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        /// <summary>
        /// Closing phase for kind 239. It ends in ExitNodeExpr, so whatever that handler does on
        /// leaving an expression also happens here.
        /// </summary>
        [DelegateRequest(239, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprCollate(SqlExprCollate node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        ///  SQL Expression: :Outer Join Signal
        /// </summary>
        [DelegateRequest(240, VisitorRequest.Visit)]
        protected virtual void VisitExprOuterJoin(SqlExprOuterJoin node, TContext ctx){this.VisitExpr(node, ctx);}
        /// <summary>
        /// The remaining four phases of kind 240 each forward to the matching Expr phase, the same
        /// way as the Visit handler documented above.
        /// </summary>
        [DelegateRequest(240, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprOuterJoin(SqlExprOuterJoin node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(240, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprOuterJoin(SqlExprOuterJoin node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(240, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprOuterJoin(SqlExprOuterJoin node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(240, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprOuterJoin(SqlExprOuterJoin node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// Kind 241 uses the same Expr forwarding. Overriding VisitExpr alone therefore changes how
        /// SqlExprS nodes are visited.
        /// </summary>
        [DelegateRequest(241, VisitorRequest.Visit)]
        protected virtual void VisitExprS(SqlExprS node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(241, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprS(SqlExprS node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(241, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprS(SqlExprS node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(241, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprS(SqlExprS node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        /// <summary>
        /// The exit default passes ctx on as received. If a derived override replaces it without
        /// calling base, any cleanup ExitNodeExpr does for this kind is skipped.
        /// </summary>
        [DelegateRequest(241, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprS(SqlExprS node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// XQuery: AGG_FUN
        /// </summary>
        [DelegateRequest(242, VisitorRequest.Visit)]
        protected virtual void VisitGeneralSetFunction(SqlGeneralSetFunction node, TContext ctx) { this.VisitExpr(node, ctx); }
        /// <summary>
        /// Kind 242 forwards to Expr, but kind 243 forwards to these handlers. An override placed
        /// here therefore covers both SqlGeneralSetFunction and SqlGeneralSetFunctionAnsi nodes.
        /// </summary>
        [DelegateRequest(242, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneralSetFunction(SqlGeneralSetFunction node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(242, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneralSetFunction(SqlGeneralSetFunction node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(242, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneralSetFunction(SqlGeneralSetFunction node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(242, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneralSetFunction(SqlGeneralSetFunction node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// XQuery: GENERAL_SET_FN_ANSI
        /// </summary>
        [DelegateRequest(243, VisitorRequest.Visit)]
        protected virtual void VisitGeneralSetFunctionAnsi(SqlGeneralSetFunctionAnsi node, TContext ctx) { this.VisitGeneralSetFunction(node, ctx); }
        /// <summary>
        /// Kind 243 is the one two-step chain in this group. For example, a before-children call
        /// for an SqlGeneralSetFunctionAnsi node runs BeforeChildrenGeneralSetFunctionAnsi, then
        /// BeforeChildrenGeneralSetFunction, then BeforeChildrenExpr, three calls deep, unless a
        /// derived class overrides one of the first two.
        /// </summary>
        [DelegateRequest(243, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneralSetFunctionAnsi(SqlGeneralSetFunctionAnsi node, TContext ctx) { this.BeforeChildrenGeneralSetFunction(node, ctx); }
        [DelegateRequest(243, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneralSetFunctionAnsi(SqlGeneralSetFunctionAnsi node, TContext ctx) { this.AfterChildrenGeneralSetFunction(node, ctx); }
        [DelegateRequest(243, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneralSetFunctionAnsi(SqlGeneralSetFunctionAnsi node, TContext ctx) { this.EnterNodeGeneralSetFunction(node, ctx); }
        /// <summary>
        /// An override of ExitNodeGeneralSetFunction applies here too, because this default calls
        /// the virtual method, which dispatches to the most derived override.
        /// </summary>
        [DelegateRequest(243, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneralSetFunctionAnsi(SqlGeneralSetFunctionAnsi node, TContext ctx) { this.ExitNodeGeneralSetFunction(node, ctx); }

        /// <summary>
        /// Kind 244 forwards each phase to the Expr handlers with node and ctx unchanged.
        /// </summary>
        [DelegateRequest(244, VisitorRequest.Visit)]
        protected virtual void VisitInterpolationExpr(SqlInterpolationExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(244, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterpolationExpr(SqlInterpolationExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(244, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterpolationExpr(SqlInterpolationExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(244, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterpolationExpr(SqlInterpolationExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(244, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterpolationExpr(SqlInterpolationExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// Kind 245 uses the same one-hop Expr forwarding. A derived provider wanting
        /// interval-specific handling overrides these and chooses whether to call base.
        /// </summary>
        [DelegateRequest(245, VisitorRequest.Visit)]
        protected virtual void VisitIntervalExpr(SqlIntervalExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(245, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntervalExpr(SqlIntervalExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(245, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntervalExpr(SqlIntervalExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(245, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntervalExpr(SqlIntervalExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(245, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntervalExpr(SqlIntervalExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// Kind 246 forwards to the Predicate handlers, not Expr. Whether predicate handling in
        /// turn reaches the Expr handlers depends on those Predicate methods.
        /// </summary>
        [DelegateRequest(246, VisitorRequest.Visit)]
        protected virtual void VisitIsTrueFalsePredicate(SqlIsTrueFalsePredicate node, TContext ctx) { this.VisitPredicate(node, ctx); }
        [DelegateRequest(246, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsTrueFalsePredicate(SqlIsTrueFalsePredicate node, TContext ctx) { this.BeforeChildrenPredicate(node, ctx); }
        [DelegateRequest(246, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsTrueFalsePredicate(SqlIsTrueFalsePredicate node, TContext ctx) { this.AfterChildrenPredicate(node, ctx); }
        /// <summary>
        /// Enter phase for kind 246, matched to EnterNodePredicate, so any entry logic shared by
        /// all predicates also applies to this one.
        /// </summary>
        [DelegateRequest(246, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsTrueFalsePredicate(SqlIsTrueFalsePredicate node, TContext ctx) { this.EnterNodePredicate(node, ctx); }
        [DelegateRequest(246, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsTrueFalsePredicate(SqlIsTrueFalsePredicate node, TContext ctx) { this.ExitNodePredicate(node, ctx); }

        /// <summary>
        /// SQL Expression: Access to a member
        /// </summary>
        [DelegateRequest(247, VisitorRequest.Visit)]
        protected virtual void VisitMemberAccessExpr(SqlMemberAccessExpr node, TContext ctx) { this.VisitExprName(node, ctx); }
        /// <summary>
        /// Kind 247's phases go to the ExprName handlers. Member access is therefore treated like
        /// other named expressions unless one of these methods is overridden.
        /// </summary>
        [DelegateRequest(247, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMemberAccessExpr(SqlMemberAccessExpr node, TContext ctx) { this.BeforeChildrenExprName(node, ctx); }
        [DelegateRequest(247, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMemberAccessExpr(SqlMemberAccessExpr node, TContext ctx) { this.AfterChildrenExprName(node, ctx); }
        [DelegateRequest(247, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMemberAccessExpr(SqlMemberAccessExpr node, TContext ctx) { this.EnterNodeExprName(node, ctx); }
        [DelegateRequest(247, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMemberAccessExpr(SqlMemberAccessExpr node, TContext ctx) { this.ExitNodeExprName(node, ctx); }

        /// <summary>
        /// Kind 248 forwards each phase to the Expr handlers, like most kinds in this group.
        /// </summary>
        [DelegateRequest(248, VisitorRequest.Visit)]
        protected virtual void VisitMultiSetExpression(SqlMultiSetExpression node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(248, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMultiSetExpression(SqlMultiSetExpression node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(248, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMultiSetExpression(SqlMultiSetExpression node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(248, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMultiSetExpression(SqlMultiSetExpression node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(248, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMultiSetExpression(SqlMultiSetExpression node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// SQL Expression: Unlike traditional Identifiers, NameReplacement can replace its equivalent Name with fixed content.
        /// </summary>
        [DelegateRequest(249, VisitorRequest.Visit)]
        protected virtual void VisitNameReplacementExpr(SqlNameReplacementExpr node, TContext ctx) { this.VisitExprName(node, ctx); }
        /// <summary>
        /// Kind 249 shares the ExprName target with kind 247, so a single override of an ExprName
        /// phase affects both SqlMemberAccessExpr and SqlNameReplacementExpr nodes.
        /// </summary>
        [DelegateRequest(249, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameReplacementExpr(SqlNameReplacementExpr node, TContext ctx) { this.BeforeChildrenExprName(node, ctx); }
        [DelegateRequest(249, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameReplacementExpr(SqlNameReplacementExpr node, TContext ctx) { this.AfterChildrenExprName(node, ctx); }
        [DelegateRequest(249, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameReplacementExpr(SqlNameReplacementExpr node, TContext ctx) { this.EnterNodeExprName(node, ctx); }
        [DelegateRequest(249, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameReplacementExpr(SqlNameReplacementExpr node, TContext ctx) { this.ExitNodeExprName(node, ctx); }

        /// <summary>
        /// Kind 250 forwards to the Expr handlers, one hop, for all five phases.
        /// </summary>
        [DelegateRequest(250, VisitorRequest.Visit)]
        protected virtual void VisitNewExpr(SqlNewExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        [DelegateRequest(250, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNewExpr(SqlNewExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(250, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNewExpr(SqlNewExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(250, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNewExpr(SqlNewExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(250, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNewExpr(SqlNewExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }
        /// <summary>
        /// XQuery: NEXT VALUE Expression (Ansi 2016)
        /// </summary>
        [DelegateRequest(251, VisitorRequest.Visit)]
        protected virtual void VisitNextValueExpr(SqlNextValueExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        /// <summary>
        /// For kind 251, only the Visit handler carries a summary. These remaining phases forward
        /// to the Expr phase of the same name.
        /// </summary>
        [DelegateRequest(251, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNextValueExpr(SqlNextValueExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(251, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNextValueExpr(SqlNextValueExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(251, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNextValueExpr(SqlNextValueExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(251, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNextValueExpr(SqlNextValueExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// SQL Expression: An unicode literal value. "Text", prefixed with N.
        /// </summary>
        [DelegateRequest(252, VisitorRequest.Visit)]
        protected virtual void VisitNLiteralExpr(SqlNLiteralExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        /// <summary>
        /// Kind 252 does not route through any separate literal handler. Each phase goes straight
        /// to Expr, so general expression overrides are what apply to SqlNLiteralExpr nodes.
        /// </summary>
        [DelegateRequest(252, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNLiteralExpr(SqlNLiteralExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(252, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNLiteralExpr(SqlNLiteralExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(252, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNLiteralExpr(SqlNLiteralExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(252, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNLiteralExpr(SqlNLiteralExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// SQL Expression: On|Off Option
        /// </summary>
        [DelegateRequest(253, VisitorRequest.Visit)]
        protected virtual void VisitOnOffExpr(SqlOnOffExpr node, TContext ctx) { this.VisitExpr(node, ctx); }
        /// <summary>
        /// Kind 253 forwards every phase to Expr in the same way as kind 252.
        /// </summary>
        [DelegateRequest(253, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffExpr(SqlOnOffExpr node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(253, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffExpr(SqlOnOffExpr node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(253, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffExpr(SqlOnOffExpr node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(253, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffExpr(SqlOnOffExpr node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// SQL Expression
        /// </summary>
        [DelegateRequest(254, VisitorRequest.Visit)]
        protected virtual void VisitExprOut(SqlExprOut node, TContext ctx) { this.VisitExpr(node, ctx); }
        /// <summary>
        /// Kind 254's defaults keep the plain Expr forwarding. Overriding any one phase here leaves
        /// the other phases on their Expr defaults.
        /// </summary>
        [DelegateRequest(254, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprOut(SqlExprOut node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }
        [DelegateRequest(254, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprOut(SqlExprOut node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }
        [DelegateRequest(254, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprOut(SqlExprOut node, TContext ctx) { this.EnterNodeExpr(node, ctx); }
        [DelegateRequest(254, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprOut(SqlExprOut node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// SQL Expression: Represents OVER ([PARTITION BY...] [ORDER BY...] [ROW BETWEEN...]))
        /// </summary>
        [DelegateRequest(255, VisitorRequest.Visit)]
        protected virtual void VisitOverExpression(SqlOverExpression node, TContext ctx) { this.VisitCompound(node, ctx); }
        /// <summary>
        /// Kind 255 forwards to the Compound handlers instead of Expr. Overrides of those Compound
        /// phases are what these defaults reach for SqlOverExpression nodes.
        /// </summary>
        [DelegateRequest(255, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverExpression(SqlOverExpression node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(255, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverExpression(SqlOverExpression node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// The enter-node default for kind 255 passes node and ctx to EnterNodeCompound, matching
        /// the Compound target of the other phases of this kind.
        /// </summary>
        [DelegateRequest(255, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverExpression(SqlOverExpression node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
    }
}
