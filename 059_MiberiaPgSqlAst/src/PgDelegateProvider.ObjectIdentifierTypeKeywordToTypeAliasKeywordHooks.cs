using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Base class for delegate providers in the Miberia.Pg.Sql.Ast package.
    /// It inherits from the corresponding base class in Miberia.AnsiSql.AST,
    /// but is intended to provide additional functionality specific to this
    /// package.
    /// </summary>
    /// <remarks>
    /// Current provider does not implement all the methods defined in the
    /// <see cref="SqlDelegateProvider{TContext}" />. You can override the virtual methods in this provider
    /// and add only those methods you need for extending the package.
    /// </remarks>
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>Invoked when class PgMaxvalueOrMinvalueKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgMaxvalueOrMinvalueKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(402, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
        {
            // All five hooks for a node class share one DelegateRequest id and differ only in the
            // VisitorRequest stage. This AfterChildren hook passes the node on unchanged to the
            // general keyword hook. An override that does not call it, or base, turns off general
            // keyword handling for this stage only.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgMaxvalueOrMinvalueKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgMaxvalueOrMinvalueKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(402, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
        {
            // EnterNode passes the node on unchanged to the general Keyword hook. Skipping the
            // call in an override leaves the matching ExitNode call without a partner.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgMaxvalueOrMinvalueKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgMaxvalueOrMinvalueKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(402, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxvalueOrMinvalueKeyword(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
        {
            // ExitNode goes to the Keyword hook and pairs with the EnterNode hook above for id
            // 402.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgObjectIdentifierTypeKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgObjectIdentifierTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(403, VisitorRequest.Visit)]
        protected virtual void VisitObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeyword node, TContext ctx)
        {
            // Visit for PgObjectIdentifierTypeKeyword goes to the Keyword hook. The node is passed
            // as it is, so the general hook sees it through its keyword base type.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgObjectIdentifierTypeKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgObjectIdentifierTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(403, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeyword node, TContext ctx)
        {
            // BeforeChildren for id 403 goes to the Keyword hook, like the other stages of this
            // class.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgObjectIdentifierTypeKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgObjectIdentifierTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(403, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeyword node, TContext ctx)
        {
            // AfterChildren for id 403 goes to the Keyword hook and pairs with BeforeChildren.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgObjectIdentifierTypeKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgObjectIdentifierTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(403, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeyword node, TContext ctx)
        {
            // EnterNode for id 403 goes to the Keyword hook. Keep it on the same path as the
            // ExitNode hook.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgObjectIdentifierTypeKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgObjectIdentifierTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(403, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectIdentifierTypeKeyword(PgObjectIdentifierTypeKeyword node, TContext ctx)
        {
            // ExitNode for id 403 goes to the Keyword hook and matches EnterNode.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgOperator is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOperator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(404, VisitorRequest.Visit)]
        protected virtual void VisitOperator(PgOperator node, TContext ctx)
        {
            // PgOperator is passed to the Atom hook, not the Keyword hook. Keyword-level handling
            // in the general provider never sees operators unless an override routes them there.
            this.VisitAtom(node, ctx);
        }

        /// <summary>Invoked when class PgOperator is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOperator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(404, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(PgOperator node, TContext ctx)
        {
            // For PgOperator, BeforeChildren goes to the Atom hook, like the other stages of id
            // 404. An override that drops this call hides operators from any general atom
            // handling.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>Invoked when class PgOperator is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOperator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(404, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(PgOperator node, TContext ctx)
        {
            // AfterChildren for PgOperator goes to the Atom hook. Keep it paired with
            // BeforeChildren above so atom-level handling is balanced around the children.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>Invoked when class PgOperator is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOperator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(404, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(PgOperator node, TContext ctx)
        {
            // EnterNode for PgOperator goes to the Atom hook. Changing this path without changing
            // ExitNode leaves the atom-level enter and exit unmatched.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>Invoked when class PgOperator is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOperator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(404, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(PgOperator node, TContext ctx)
        {
            // ExitNode for PgOperator goes to the Atom hook and matches the EnterNode hook above.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>Invoked when class PgOwnerToKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOwnerToKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(405, VisitorRequest.Visit)]
        protected virtual void VisitOwnerToKeyword(PgOwnerToKeyword node, TContext ctx)
        {
            // All five stages of PgOwnerToKeyword go to the matching Keyword hooks. An override of
            // one stage leaves the other four on the default path.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgOwnerToKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOwnerToKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(405, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOwnerToKeyword(PgOwnerToKeyword node, TContext ctx)
        {
            // BeforeChildren for id 405 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgOwnerToKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOwnerToKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(405, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOwnerToKeyword(PgOwnerToKeyword node, TContext ctx)
        {
            // AfterChildren for id 405 goes to the Keyword hook and pairs with BeforeChildren.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgOwnerToKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOwnerToKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(405, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOwnerToKeyword(PgOwnerToKeyword node, TContext ctx)
        {
            // EnterNode for id 405 goes to the Keyword hook. It pairs with ExitNode below.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgOwnerToKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgOwnerToKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(405, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOwnerToKeyword(PgOwnerToKeyword node, TContext ctx)
        {
            // ExitNode for id 405 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgParallelKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgParallelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(406, VisitorRequest.Visit)]
        protected virtual void VisitParallelKeyword(PgParallelKeyword node, TContext ctx)
        {
            // PgParallelKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgParallelKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgParallelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(406, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParallelKeyword(PgParallelKeyword node, TContext ctx)
        {
            // BeforeChildren for id 406 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgParallelKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgParallelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(406, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParallelKeyword(PgParallelKeyword node, TContext ctx)
        {
            // AfterChildren for id 406 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgParallelKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgParallelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(406, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParallelKeyword(PgParallelKeyword node, TContext ctx)
        {
            // EnterNode for id 406 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgParallelKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgParallelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(406, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParallelKeyword(PgParallelKeyword node, TContext ctx)
        {
            // ExitNode for id 406 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPredicateKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPredicateKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(407, VisitorRequest.Visit)]
        protected virtual void VisitPredicateKeyword(PgPredicateKeyword node, TContext ctx)
        {
            // PgPredicateKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPredicateKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPredicateKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(407, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPredicateKeyword(PgPredicateKeyword node, TContext ctx)
        {
            // BeforeChildren for id 407 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPredicateKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPredicateKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(407, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPredicateKeyword(PgPredicateKeyword node, TContext ctx)
        {
            // AfterChildren for id 407 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPredicateKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPredicateKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(407, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePredicateKeyword(PgPredicateKeyword node, TContext ctx)
        {
            // EnterNode for id 407 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPredicateKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPredicateKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(407, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePredicateKeyword(PgPredicateKeyword node, TContext ctx)
        {
            // ExitNode for id 407 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPseudoTypeKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPseudoTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(408, VisitorRequest.Visit)]
        protected virtual void VisitPseudoTypeKeyword(PgPseudoTypeKeyword node, TContext ctx)
        {
            // PgPseudoTypeKeyword goes to the Keyword hook, not to a type alias hook. Only
            // PgTypeAliasKeyword takes that path in this file.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPseudoTypeKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPseudoTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(408, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPseudoTypeKeyword(PgPseudoTypeKeyword node, TContext ctx)
        {
            // BeforeChildren for id 408 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPseudoTypeKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPseudoTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(408, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPseudoTypeKeyword(PgPseudoTypeKeyword node, TContext ctx)
        {
            // AfterChildren for id 408 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPseudoTypeKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPseudoTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(408, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePseudoTypeKeyword(PgPseudoTypeKeyword node, TContext ctx)
        {
            // EnterNode for id 408 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPseudoTypeKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPseudoTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(408, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePseudoTypeKeyword(PgPseudoTypeKeyword node, TContext ctx)
        {
            // ExitNode for id 408 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgPunctuator is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPunctuator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(409, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(PgPunctuator node, TContext ctx)
        {
            // PgPunctuator, like PgOperator, goes to the Atom hook rather than the Keyword hook.
            // Handling written for keywords does not reach punctuators.
            this.VisitAtom(node, ctx);
        }

        /// <summary>Invoked when class PgPunctuator is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPunctuator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(409, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(PgPunctuator node, TContext ctx)
        {
            // BeforeChildren for PgPunctuator goes to the Atom hook, like the other stages of id
            // 409.
            this.BeforeChildrenAtom(node, ctx);
        }

        /// <summary>Invoked when class PgPunctuator is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPunctuator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(409, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(PgPunctuator node, TContext ctx)
        {
            // AfterChildren for PgPunctuator goes to the Atom hook and pairs with the
            // BeforeChildren call above.
            this.AfterChildrenAtom(node, ctx);
        }

        /// <summary>Invoked when class PgPunctuator is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPunctuator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(409, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(PgPunctuator node, TContext ctx)
        {
            // EnterNode for PgPunctuator goes to the Atom hook. Keep it on the same path as the
            // ExitNode hook below.
            this.EnterNodeAtom(node, ctx);
        }

        /// <summary>Invoked when class PgPunctuator is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgPunctuator"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(409, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(PgPunctuator node, TContext ctx)
        {
            // ExitNode for PgPunctuator goes to the Atom hook and matches EnterNode.
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>Invoked when class PgRaiseLevelKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRaiseLevelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(410, VisitorRequest.Visit)]
        protected virtual void VisitRaiseLevelKeyword(PgRaiseLevelKeyword node, TContext ctx)
        {
            // PgRaiseLevelKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRaiseLevelKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRaiseLevelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(410, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRaiseLevelKeyword(PgRaiseLevelKeyword node, TContext ctx)
        {
            // BeforeChildren for id 410 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRaiseLevelKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRaiseLevelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(410, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRaiseLevelKeyword(PgRaiseLevelKeyword node, TContext ctx)
        {
            // AfterChildren for id 410 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRaiseLevelKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRaiseLevelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(410, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRaiseLevelKeyword(PgRaiseLevelKeyword node, TContext ctx)
        {
            // EnterNode for id 410 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRaiseLevelKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRaiseLevelKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(410, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRaiseLevelKeyword(PgRaiseLevelKeyword node, TContext ctx)
        {
            // ExitNode for id 410 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRangeOrListOrHashKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRangeOrListOrHashKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(411, VisitorRequest.Visit)]
        protected virtual void VisitRangeOrListOrHashKeyword(PgRangeOrListOrHashKeyword node, TContext ctx)
        {
            // PgRangeOrListOrHashKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRangeOrListOrHashKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRangeOrListOrHashKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(411, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangeOrListOrHashKeyword(PgRangeOrListOrHashKeyword node, TContext ctx)
        {
            // BeforeChildren for id 411 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRangeOrListOrHashKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRangeOrListOrHashKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(411, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangeOrListOrHashKeyword(PgRangeOrListOrHashKeyword node, TContext ctx)
        {
            // AfterChildren for id 411 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRangeOrListOrHashKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRangeOrListOrHashKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(411, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangeOrListOrHashKeyword(PgRangeOrListOrHashKeyword node, TContext ctx)
        {
            // EnterNode for id 411 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRangeOrListOrHashKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRangeOrListOrHashKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(411, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangeOrListOrHashKeyword(PgRangeOrListOrHashKeyword node, TContext ctx)
        {
            // ExitNode for id 411 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReferenceKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReferenceKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(412, VisitorRequest.Visit)]
        protected virtual void VisitReferenceKeyword(PgReferenceKeyword node, TContext ctx)
        {
            // PgReferenceKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReferenceKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReferenceKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(412, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferenceKeyword(PgReferenceKeyword node, TContext ctx)
        {
            // BeforeChildren for id 412 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReferenceKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReferenceKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(412, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferenceKeyword(PgReferenceKeyword node, TContext ctx)
        {
            // AfterChildren for id 412 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReferenceKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReferenceKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(412, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReferenceKeyword(PgReferenceKeyword node, TContext ctx)
        {
            // EnterNode for id 412 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReferenceKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReferenceKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(412, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReferenceKeyword(PgReferenceKeyword node, TContext ctx)
        {
            // ExitNode for id 412 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReplicaAlwaysKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReplicaAlwaysKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(413, VisitorRequest.Visit)]
        protected virtual void VisitReplicaAlwaysKeyword(PgReplicaAlwaysKeyword node, TContext ctx)
        {
            // PgReplicaAlwaysKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReplicaAlwaysKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReplicaAlwaysKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(413, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReplicaAlwaysKeyword(PgReplicaAlwaysKeyword node, TContext ctx)
        {
            // BeforeChildren for id 413 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReplicaAlwaysKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReplicaAlwaysKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(413, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReplicaAlwaysKeyword(PgReplicaAlwaysKeyword node, TContext ctx)
        {
            // AfterChildren for id 413 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReplicaAlwaysKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReplicaAlwaysKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(413, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReplicaAlwaysKeyword(PgReplicaAlwaysKeyword node, TContext ctx)
        {
            // EnterNode for id 413 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgReplicaAlwaysKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgReplicaAlwaysKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(413, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReplicaAlwaysKeyword(PgReplicaAlwaysKeyword node, TContext ctx)
        {
            // ExitNode for id 413 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRoleSpecificationKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRoleSpecificationKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(414, VisitorRequest.Visit)]
        protected virtual void VisitRoleSpecificationKeyword(PgRoleSpecificationKeyword node, TContext ctx)
        {
            // PgRoleSpecificationKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRoleSpecificationKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRoleSpecificationKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(414, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoleSpecificationKeyword(PgRoleSpecificationKeyword node, TContext ctx)
        {
            // BeforeChildren for id 414 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRoleSpecificationKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRoleSpecificationKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(414, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoleSpecificationKeyword(PgRoleSpecificationKeyword node, TContext ctx)
        {
            // AfterChildren for id 414 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRoleSpecificationKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRoleSpecificationKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(414, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoleSpecificationKeyword(PgRoleSpecificationKeyword node, TContext ctx)
        {
            // EnterNode for id 414 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRoleSpecificationKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRoleSpecificationKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(414, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoleSpecificationKeyword(PgRoleSpecificationKeyword node, TContext ctx)
        {
            // ExitNode for id 414 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRowTypeOrTypeKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRowTypeOrTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(415, VisitorRequest.Visit)]
        protected virtual void VisitRowTypeOrTypeKeyword(PgRowTypeOrTypeKeyword node, TContext ctx)
        {
            // PgRowTypeOrTypeKeyword goes to the Keyword hook, not to the TypeAliasKeywordBase
            // hook.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRowTypeOrTypeKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRowTypeOrTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(415, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowTypeOrTypeKeyword(PgRowTypeOrTypeKeyword node, TContext ctx)
        {
            // BeforeChildren for id 415 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRowTypeOrTypeKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRowTypeOrTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(415, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowTypeOrTypeKeyword(PgRowTypeOrTypeKeyword node, TContext ctx)
        {
            // AfterChildren for id 415 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRowTypeOrTypeKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRowTypeOrTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(415, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowTypeOrTypeKeyword(PgRowTypeOrTypeKeyword node, TContext ctx)
        {
            // EnterNode for id 415 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgRowTypeOrTypeKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgRowTypeOrTypeKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(415, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowTypeOrTypeKeyword(PgRowTypeOrTypeKeyword node, TContext ctx)
        {
            // ExitNode for id 415 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSelectIntoKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSelectIntoKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(416, VisitorRequest.Visit)]
        protected virtual void VisitSelectIntoKeyword(PgSelectIntoKeyword node, TContext ctx)
        {
            // PgSelectIntoKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSelectIntoKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSelectIntoKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(416, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectIntoKeyword(PgSelectIntoKeyword node, TContext ctx)
        {
            // BeforeChildren for id 416 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSelectIntoKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSelectIntoKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(416, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectIntoKeyword(PgSelectIntoKeyword node, TContext ctx)
        {
            // AfterChildren for id 416 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSelectIntoKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSelectIntoKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(416, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectIntoKeyword(PgSelectIntoKeyword node, TContext ctx)
        {
            // EnterNode for id 416 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSelectIntoKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSelectIntoKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(416, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectIntoKeyword(PgSelectIntoKeyword node, TContext ctx)
        {
            // ExitNode for id 416 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetResetKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetResetKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(417, VisitorRequest.Visit)]
        protected virtual void VisitSetResetKeyword(PgSetResetKeyword node, TContext ctx)
        {
            // PgSetResetKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetResetKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetResetKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(417, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetResetKeyword(PgSetResetKeyword node, TContext ctx)
        {
            // BeforeChildren for id 417 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetResetKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetResetKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(417, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetResetKeyword(PgSetResetKeyword node, TContext ctx)
        {
            // AfterChildren for id 417 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetResetKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetResetKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(417, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetResetKeyword(PgSetResetKeyword node, TContext ctx)
        {
            // EnterNode for id 417 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetResetKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetResetKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(417, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetResetKeyword(PgSetResetKeyword node, TContext ctx)
        {
            // ExitNode for id 417 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetStorageKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetStorageKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(418, VisitorRequest.Visit)]
        protected virtual void VisitSetStorageKeyword(PgSetStorageKeyword node, TContext ctx)
        {
            // PgSetStorageKeyword is handled as a plain keyword at every stage.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetStorageKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetStorageKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(418, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetStorageKeyword(PgSetStorageKeyword node, TContext ctx)
        {
            // BeforeChildren for id 418 goes to the Keyword hook.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetStorageKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetStorageKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(418, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetStorageKeyword(PgSetStorageKeyword node, TContext ctx)
        {
            // AfterChildren for id 418 goes to the Keyword hook.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetStorageKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetStorageKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(418, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetStorageKeyword(PgSetStorageKeyword node, TContext ctx)
        {
            // EnterNode for id 418 goes to the Keyword hook and pairs with ExitNode.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgSetStorageKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgSetStorageKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(418, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetStorageKeyword(PgSetStorageKeyword node, TContext ctx)
        {
            // ExitNode for id 418 goes to the Keyword hook.
            this.ExitNodeKeyword(node, ctx);
        }

        /// <summary>Invoked when class PgTypeAliasKeyword is Visit.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgTypeAliasKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(419, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(PgTypeAliasKeyword node, TContext ctx)
        {
            // PgTypeAliasKeyword goes to the TypeAliasKeywordBase hook rather than the plain
            // Keyword hook. Any handling in the TypeAliasKeywordBase hooks applies here before any
            // general keyword handling they may pass on to. An override that skips this call also
            // skips that chain.
            this.VisitTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Invoked when class PgTypeAliasKeyword is BeforeChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgTypeAliasKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(419, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(PgTypeAliasKeyword node, TContext ctx)
        {
            // The BeforeChildren stage for type alias keywords also goes to the
            // TypeAliasKeywordBase hook, matching the Visit hook above. Sending one stage to the
            // Keyword hook and another to the base hook would give the same node two different
            // handling paths.
            this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Invoked when class PgTypeAliasKeyword is AfterChildren.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgTypeAliasKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(419, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(PgTypeAliasKeyword node, TContext ctx)
        {
            // The AfterChildren stage goes to the TypeAliasKeywordBase hook like the other stages
            // for id 419. An override that replaces this call must do everything the base hook
            // does for this stage itself.
            this.AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Invoked when class PgTypeAliasKeyword is EnterNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgTypeAliasKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(419, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(PgTypeAliasKeyword node, TContext ctx)
        {
            // EnterNode for type alias keywords goes to the TypeAliasKeywordBase hook. Work begun
            // here is ended in the matching ExitNode hook below, so both should stay on the same
            // path.
            this.EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Invoked when class PgTypeAliasKeyword is ExitNode.</summary>
        /// <param name="node">Represents a instance of class <see cref="PgTypeAliasKeyword"/>.</param>
        /// <param name="ctx"></param>
        [DelegateRequest(419, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(PgTypeAliasKeyword node, TContext ctx)
        {
            // ExitNode closes the id 419 group and goes to the TypeAliasKeywordBase hook. Keep it
            // on the same path as EnterNode so anything the base hook opens on entry is closed on
            // exit.
            this.ExitNodeTypeAliasKeywordBase(node, ctx);
        }
    }
}
