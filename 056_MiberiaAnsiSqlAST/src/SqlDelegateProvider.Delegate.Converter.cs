/*
 * Supplies default handlers for each traversal phase of a set of SQL syntax-tree node classes,
 * where every handler does no work itself and passes the node and context on to the same-phase
 * handler of a broader node kind. Each handler is a protected virtual method tagged with a
 * DelegateRequestAttribute whose VisitorRequest value matches the method's name prefix (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), and all handlers for one node class carry
 * the same pair of numbers. The forwarding lets a subclass override one general handler, such as
 * VisitLiteralExpr or VisitCompound, and have it apply to every specific kind routed to it, while
 * any single kind can still be overridden on its own. Chains can be two steps long: a date literal
 * reaches VisitExpr by way of VisitLiteralExpr. Nothing is stored here, and the TContext value is
 * passed through untouched, so anything that has to be shared between phases or between nodes must
 * travel inside ctx.
 */
namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
        : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// LISTAGG function nodes go straight to the general Expr handlers rather than through
        /// VisitLiteralExpr or VisitCompound, so overriding either of those two leaves this node's
        /// handling unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 418, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitListaggFunction(Miberia.AnsiSql.AST.SqlListaggFunction node, TContext ctx)
        {
            // Hands over the same node and ctx with no work of its own; a subclass override that
            // replaces this method without calling base stops VisitExpr from running for LISTAGG
            // nodes.
            this.VisitExpr(node, ctx);
        }
        /// <summary>
        /// Like the other handlers for this node class, the attribute keeps 0 and 418 and changes
        /// only the request value, which in every method of this file matches the method's name
        /// prefix.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 418, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenListaggFunction(Miberia.AnsiSql.AST.SqlListaggFunction node, TContext ctx)
        {
            // Phases are never mixed by the forwarding: a LISTAGG node in the BeforeChildren phase
            // reaches BeforeChildrenExpr, never the Visit or AfterChildren handler of the broader
            // kind.
            this.BeforeChildrenExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 418, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenListaggFunction(Miberia.AnsiSql.AST.SqlListaggFunction node, TContext ctx)
        {
            // The node keeps its runtime class when passed on, so an override of AfterChildrenExpr
            // can still test for SqlListaggFunction if it needs to do something only for LISTAGG.
            this.AfterChildrenExpr(node, ctx);
        }
        /// <summary>
        /// Entry and exit are forwarded the same way as the three child-related phases, so whatever
        /// the Expr handlers do on entering a node applies to LISTAGG unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 418, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeListaggFunction(Miberia.AnsiSql.AST.SqlListaggFunction node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 418, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeListaggFunction(Miberia.AnsiSql.AST.SqlListaggFunction node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// The LISTAGG overflow clause is handled as a plain compound node; five node classes in
        /// this file send all their phases to the Compound handlers, and this is the first of them.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 419, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitListaggOverflowClause(Miberia.AnsiSql.AST.SqlListaggOverflowClause node, TContext ctx)
        {
            // The call compiles only because SqlListaggOverflowClause converts implicitly to the
            // Compound handler's parameter type; no cast or type test happens, so a null node is
            // passed along as null.
            this.VisitCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 419, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenListaggOverflowClause(Miberia.AnsiSql.AST.SqlListaggOverflowClause node, TContext ctx)
        {
            // Example: overriding only BeforeChildrenCompound changes this phase at once for the
            // overflow clause, the truncate option, the WITH OR WITHOUT COUNT node and both
            // drop-table option nodes, unless one of them is overridden separately.
            this.BeforeChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 419, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenListaggOverflowClause(Miberia.AnsiSql.AST.SqlListaggOverflowClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 419, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeListaggOverflowClause(Miberia.AnsiSql.AST.SqlListaggOverflowClause node, TContext ctx)
        {
            // Returns nothing and takes no decision, so whatever EnterNodeCompound does, including
            // throwing, reaches the caller exactly as if it had been called directly.
            this.EnterNodeCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 419, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeListaggOverflowClause(Miberia.AnsiSql.AST.SqlListaggOverflowClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The truncate option follows the same Compound routing as the overflow clause above but
        /// carries 420 in its attributes; a subclass can treat the two differently only by
        /// overriding these specific methods or by testing the node's class inside the Compound
        /// handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 420, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitListaggOverflowTruncate(Miberia.AnsiSql.AST.SqlListaggOverflowTruncate node, TContext ctx)
        {
            // Visit for a truncate node ends in VisitCompound, so removing this override in a
            // subclass without replacing it brings the shared compound behaviour back for truncate
            // nodes.
            this.VisitCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 420, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenListaggOverflowTruncate(Miberia.AnsiSql.AST.SqlListaggOverflowTruncate node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 420, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenListaggOverflowTruncate(Miberia.AnsiSql.AST.SqlListaggOverflowTruncate node, TContext ctx)
        {
            // Kept in step with the BeforeChildren handler above: both go to Compound, so a
            // subclass that overrides one of them but not the other gets specific behaviour on one
            // side of the children and shared behaviour on the other.
            this.AfterChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 420, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeListaggOverflowTruncate(Miberia.AnsiSql.AST.SqlListaggOverflowTruncate node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 420, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeListaggOverflowTruncate(Miberia.AnsiSql.AST.SqlListaggOverflowTruncate node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The WITH OR WITHOUT COUNT node is also treated as a plain compound node, using 421 for
        /// all five of its attributes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 421, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWithOrWithoutCount(Miberia.AnsiSql.AST.SqlWithOrWithoutCount node, TContext ctx)
        {
            // A single node class stands for both the WITH and the WITHOUT form; nothing here
            // looks at which form the node holds, so telling them apart is left to the Compound
            // handlers or to an override.
            this.VisitCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 421, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithOrWithoutCount(Miberia.AnsiSql.AST.SqlWithOrWithoutCount node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 421, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithOrWithoutCount(Miberia.AnsiSql.AST.SqlWithOrWithoutCount node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 421, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithOrWithoutCount(Miberia.AnsiSql.AST.SqlWithOrWithoutCount node, TContext ctx)
        {
            // Forwards the entry phase unchanged, so for this node class there is nothing in
            // between the traversal and EnterNodeCompound apart from an override.
            this.EnterNodeCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 421, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithOrWithoutCount(Miberia.AnsiSql.AST.SqlWithOrWithoutCount node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Date literals are the first of six literal classes here (date, interval, signed numeric,
        /// time, timestamp and Unicode character string) that go through the LiteralExpr handlers,
        /// which then go on to the Expr handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 422, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDateLiteral(Miberia.AnsiSql.AST.SqlDateLiteral node, TContext ctx)
        {
            // Trace for a date literal in the Visit phase: VisitDateLiteral calls
            // VisitLiteralExpr, which calls VisitExpr; an override at either of the first two
            // steps that skips base ends the chain there.
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 422, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateLiteral(Miberia.AnsiSql.AST.SqlDateLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 422, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateLiteral(Miberia.AnsiSql.AST.SqlDateLiteral node, TContext ctx)
        {
            // Same two-step path as Visit: AfterChildrenDateLiteral to AfterChildrenLiteralExpr to
            // AfterChildrenExpr, with node and ctx unchanged at each step.
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 422, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateLiteral(Miberia.AnsiSql.AST.SqlDateLiteral node, TContext ctx)
        {
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 422, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateLiteral(Miberia.AnsiSql.AST.SqlDateLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// Interval literals share the literal path with dates but use 423, so they can be
        /// overridden on their own without changing how date literals are handled.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 423, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIntervalLiteral(Miberia.AnsiSql.AST.SqlIntervalLiteral node, TContext ctx)
        {
            // Nothing about the interval's contents is inspected here; the node reaches
            // VisitLiteralExpr exactly as it arrived.
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 423, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntervalLiteral(Miberia.AnsiSql.AST.SqlIntervalLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 423, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntervalLiteral(Miberia.AnsiSql.AST.SqlIntervalLiteral node, TContext ctx)
        {
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 423, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntervalLiteral(Miberia.AnsiSql.AST.SqlIntervalLiteral node, TContext ctx)
        {
            // Entry handling for intervals is whatever EnterNodeLiteralExpr does, which in turn
            // defers to EnterNodeExpr unless a subclass changes that link.
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 423, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntervalLiteral(Miberia.AnsiSql.AST.SqlIntervalLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// The shared literal handlers form the middle step: each of the six literal classes that
        /// is not overridden in a subclass arrives here, and each method then defers to the Expr
        /// handler of the same phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 424, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr node, TContext ctx)
        {
            // Because this is the middle link, an override here that omits base.VisitLiteralExpr
            // stops all six literal kinds from reaching VisitExpr, while LISTAGG still reaches it
            // since it skips this level.
            this.VisitExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 424, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr node, TContext ctx)
        {
            // A subclass that wants one piece of code for every literal before its children are
            // handled can override just this method instead of six specific ones.
            this.BeforeChildrenExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 424, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 424, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr node, TContext ctx)
        {
            // Ends the literal chain for the entry phase by handing over to EnterNodeExpr, the
            // same target LISTAGG uses directly.
            this.EnterNodeExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 424, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// Unary plus operator nodes go to the Sign handlers rather than to VisitLiteralExpr or
        /// VisitCompound, so overrides of those two are not reached from this node by the code
        /// here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 425, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPlusOperator(Miberia.AnsiSql.AST.SqlPlusOperator node, TContext ctx)
        {
            // Passes the plus node on as is; no sign value is read or changed in this method.
            this.VisitSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 425, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlusOperator(Miberia.AnsiSql.AST.SqlPlusOperator node, TContext ctx)
        {
            this.BeforeChildrenSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 425, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlusOperator(Miberia.AnsiSql.AST.SqlPlusOperator node, TContext ctx)
        {
            this.AfterChildrenSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 425, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlusOperator(Miberia.AnsiSql.AST.SqlPlusOperator node, TContext ctx)
        {
            this.EnterNodeSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 425, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlusOperator(Miberia.AnsiSql.AST.SqlPlusOperator node, TContext ctx)
        {
            this.ExitNodeSign(node, ctx);
        }
        /// <summary>
        /// Minus is routed exactly like plus, with 426 in place of 425, so code that has to tell
        /// the two apart must override these methods or test the node's class inside the Sign
        /// handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 426, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMinusOperator(Miberia.AnsiSql.AST.SqlMinusOperator node, TContext ctx)
        {
            // Example: a subclass overriding only VisitSign gets the same call for both a plus and
            // a minus node, since both VisitPlusOperator and VisitMinusOperator end there.
            this.VisitSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 426, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinusOperator(Miberia.AnsiSql.AST.SqlMinusOperator node, TContext ctx)
        {
            this.BeforeChildrenSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 426, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinusOperator(Miberia.AnsiSql.AST.SqlMinusOperator node, TContext ctx)
        {
            this.AfterChildrenSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 426, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinusOperator(Miberia.AnsiSql.AST.SqlMinusOperator node, TContext ctx)
        {
            this.EnterNodeSign(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 426, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinusOperator(Miberia.AnsiSql.AST.SqlMinusOperator node, TContext ctx)
        {
            this.ExitNodeSign(node, ctx);
        }
        /// <summary>
        /// A signed numeric literal is handled as a literal, not by the plus and minus Sign
        /// handlers just above, so the sign operator nodes and the signed literal take separate
        /// paths.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 427, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSignedNumericLiteral(Miberia.AnsiSql.AST.SqlSignedNumericLiteral node, TContext ctx)
        {
            // Overriding VisitSign therefore has no effect on a SqlSignedNumericLiteral unless the
            // subclass also changes VisitLiteralExpr or this method.
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 427, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSignedNumericLiteral(Miberia.AnsiSql.AST.SqlSignedNumericLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 427, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSignedNumericLiteral(Miberia.AnsiSql.AST.SqlSignedNumericLiteral node, TContext ctx)
        {
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 427, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSignedNumericLiteral(Miberia.AnsiSql.AST.SqlSignedNumericLiteral node, TContext ctx)
        {
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 427, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSignedNumericLiteral(Miberia.AnsiSql.AST.SqlSignedNumericLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// Time literals take the literal path with 428 in their attributes, parallel to the date
        /// and timestamp handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 428, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeLiteral(Miberia.AnsiSql.AST.SqlTimeLiteral node, TContext ctx)
        {
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 428, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeLiteral(Miberia.AnsiSql.AST.SqlTimeLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 428, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeLiteral(Miberia.AnsiSql.AST.SqlTimeLiteral node, TContext ctx)
        {
            // Forwards to AfterChildrenLiteralExpr, so a subclass changing after-children handling
            // for all literals covers time literals too.
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 428, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeLiteral(Miberia.AnsiSql.AST.SqlTimeLiteral node, TContext ctx)
        {
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 428, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeLiteral(Miberia.AnsiSql.AST.SqlTimeLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// Timestamp literals are routed the same way as time literals, yet under 429, so the two
        /// can be given different handling by overriding one set only.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 429, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimestampLiteral(Miberia.AnsiSql.AST.SqlTimestampLiteral node, TContext ctx)
        {
            // Visit for a timestamp ends at VisitLiteralExpr and from there at VisitExpr, the same
            // two steps as every other literal class in this file.
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 429, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestampLiteral(Miberia.AnsiSql.AST.SqlTimestampLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 429, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestampLiteral(Miberia.AnsiSql.AST.SqlTimestampLiteral node, TContext ctx)
        {
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 429, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestampLiteral(Miberia.AnsiSql.AST.SqlTimestampLiteral node, TContext ctx)
        {
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 429, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestampLiteral(Miberia.AnsiSql.AST.SqlTimestampLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// Unicode character string literals are the last of the six literal classes routed through
        /// the LiteralExpr handlers, all using 430.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 430, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUnicodeCharacterStringLiteral(Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral node, TContext ctx)
        {
            // No string content is looked at here; the node reaches VisitLiteralExpr unchanged.
            this.VisitLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 430, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnicodeCharacterStringLiteral(Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral node, TContext ctx)
        {
            this.BeforeChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 430, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnicodeCharacterStringLiteral(Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral node, TContext ctx)
        {
            this.AfterChildrenLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 430, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnicodeCharacterStringLiteral(Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral node, TContext ctx)
        {
            this.EnterNodeLiteralExpr(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 430, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnicodeCharacterStringLiteral(Miberia.AnsiSql.AST.SqlUnicodeCharacterStringLiteral node, TContext ctx)
        {
            this.ExitNodeLiteralExpr(node, ctx);
        }
        /// <summary>
        /// The FORCE drop-table option is treated as a plain compound node, unlike the CASCADE drop
        /// behaviour further down, which has its own DropBehavior handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 431, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForceDropTableOption(Miberia.AnsiSql.AST.SqlForceDropTableOption node, TContext ctx)
        {
            // Shares VisitCompound with the LISTAGG overflow, truncate and count nodes, so a
            // VisitCompound override meant for drop options also runs for those LISTAGG parts.
            this.VisitCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 431, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForceDropTableOption(Miberia.AnsiSql.AST.SqlForceDropTableOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 431, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForceDropTableOption(Miberia.AnsiSql.AST.SqlForceDropTableOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 431, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForceDropTableOption(Miberia.AnsiSql.AST.SqlForceDropTableOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 431, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForceDropTableOption(Miberia.AnsiSql.AST.SqlForceDropTableOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The PURGE drop-table option is routed exactly like FORCE, using 432, so only these
        /// specific overrides separate the two options.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 432, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPurgeDropTableOption(Miberia.AnsiSql.AST.SqlPurgeDropTableOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 432, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPurgeDropTableOption(Miberia.AnsiSql.AST.SqlPurgeDropTableOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 432, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPurgeDropTableOption(Miberia.AnsiSql.AST.SqlPurgeDropTableOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 432, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePurgeDropTableOption(Miberia.AnsiSql.AST.SqlPurgeDropTableOption node, TContext ctx)
        {
            // Entry for a PURGE option lands in EnterNodeCompound, the same handler that FORCE
            // uses.
            this.EnterNodeCompound(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 432, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePurgeDropTableOption(Miberia.AnsiSql.AST.SqlPurgeDropTableOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// CASCADE drop behaviour is the only class in this file that uses the DropBehavior
        /// handlers, so those handlers are where any code common to drop behaviours belongs.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 433, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCascadeDropBehavior(Miberia.AnsiSql.AST.SqlCascadeDropBehavior node, TContext ctx)
        {
            // Visit goes to VisitDropBehavior, not VisitCompound, so compound-level overrides do
            // not see CASCADE through this method.
            this.VisitDropBehavior(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 433, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCascadeDropBehavior(Miberia.AnsiSql.AST.SqlCascadeDropBehavior node, TContext ctx)
        {
            this.BeforeChildrenDropBehavior(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 433, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCascadeDropBehavior(Miberia.AnsiSql.AST.SqlCascadeDropBehavior node, TContext ctx)
        {
            this.AfterChildrenDropBehavior(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 433, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCascadeDropBehavior(Miberia.AnsiSql.AST.SqlCascadeDropBehavior node, TContext ctx)
        {
            // Entry for CASCADE is forwarded to EnterNodeDropBehavior with node and ctx unchanged.
            this.EnterNodeDropBehavior(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 433, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCascadeDropBehavior(Miberia.AnsiSql.AST.SqlCascadeDropBehavior node, TContext ctx)
        {
            this.ExitNodeDropBehavior(node, ctx);
        }
        /// <summary>
        /// DROP FUNCTION statements go to the DropStatement handlers, which DROP INDEX and DROP
        /// MATERIALIZED VIEW also use, so one override there affects all three.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 434, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropFunction(Miberia.AnsiSql.AST.SqlDropFunction node, TContext ctx)
        {
            // Example: a subclass overriding only VisitDropStatement sees DROP FUNCTION, DROP
            // INDEX and DROP MATERIALIZED VIEW nodes alike, and can tell them apart by their
            // runtime class.
            this.VisitDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 434, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropFunction(Miberia.AnsiSql.AST.SqlDropFunction node, TContext ctx)
        {
            this.BeforeChildrenDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 434, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropFunction(Miberia.AnsiSql.AST.SqlDropFunction node, TContext ctx)
        {
            this.AfterChildrenDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 434, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropFunction(Miberia.AnsiSql.AST.SqlDropFunction node, TContext ctx)
        {
            this.EnterNodeDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 434, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropFunction(Miberia.AnsiSql.AST.SqlDropFunction node, TContext ctx)
        {
            this.ExitNodeDropStatement(node, ctx);
        }
        /// <summary>
        /// DROP INDEX handlers share the DropStatement path with DROP FUNCTION but use 435, so
        /// index drops can be overridden separately.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 435, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropIndex(Miberia.AnsiSql.AST.SqlDropIndex node, TContext ctx)
        {
            this.VisitDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 435, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropIndex(Miberia.AnsiSql.AST.SqlDropIndex node, TContext ctx)
        {
            this.BeforeChildrenDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 435, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropIndex(Miberia.AnsiSql.AST.SqlDropIndex node, TContext ctx)
        {
            // Forwards to AfterChildrenDropStatement, the same target as the other drop statements
            // here.
            this.AfterChildrenDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 435, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropIndex(Miberia.AnsiSql.AST.SqlDropIndex node, TContext ctx)
        {
            this.EnterNodeDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 435, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropIndex(Miberia.AnsiSql.AST.SqlDropIndex node, TContext ctx)
        {
            this.ExitNodeDropStatement(node, ctx);
        }
        /// <summary>
        /// DROP MATERIALIZED VIEW handlers use 436 and, like the other two drop statements, forward
        /// every phase to the matching DropStatement handler.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 436, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDropMaterializedView(Miberia.AnsiSql.AST.SqlDropMaterializedView node, TContext ctx)
        {
            // Visit for a materialized view drop ends in VisitDropStatement with the node passed
            // on unchanged.
            this.VisitDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 436, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMaterializedView(Miberia.AnsiSql.AST.SqlDropMaterializedView node, TContext ctx)
        {
            // Before-children handling for this statement is whatever BeforeChildrenDropStatement
            // does, unless a subclass overrides this method.
            this.BeforeChildrenDropStatement(node, ctx);
        }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 436, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMaterializedView(Miberia.AnsiSql.AST.SqlDropMaterializedView node, TContext ctx)
        {
            // Forwards the after-children phase to AfterChildrenDropStatement, keeping this
            // statement's phase handling in line with DROP FUNCTION and DROP INDEX.
            this.AfterChildrenDropStatement(node, ctx);
        }
    }
}
