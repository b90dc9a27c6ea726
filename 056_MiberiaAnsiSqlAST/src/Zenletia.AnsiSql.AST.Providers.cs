/*
 * Routes each visitor phase for a set of SQL syntax-tree node kinds to the handler of a broader
 * node kind. Every protected virtual method here carries a DelegateRequest attribute naming a
 * number and one VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode). Each method body calls the same-phase method for the broader kind through this,
 * passing the node and context on unchanged. Because the handlers are virtual and the calls go
 * through this, overriding a general handler such as VisitCompound or EnterNodeName in a derived
 * provider changes the behaviour of every specific kind that forwards to it, while overriding a
 * specific handler without calling base cuts the chain for that kind alone. Chains can run more
 * than one step (IdentMultipleLines to Ident to Atom), and no fields are kept, so any shared data
 * travels in the TContext argument.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The phase named in each attribute must match the phase of the handler the body calls; if
        /// they drifted apart, the visitor's request for after-children work would run some other
        /// phase's logic for this node kind.
        /// </summary>
        [DelegateRequest(0, 454, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionModeDiagnosticsSize(SqlTransactionModeDiagnosticsSize node, TContext ctx)
        {
            // Calling through this keeps virtual dispatch, so an override of
            // AfterChildrenTransactionMode in a derived provider also runs for diagnostics-size
            // nodes unless this method itself is overridden.
            this.AfterChildrenTransactionMode(node, ctx);
        }

        /// <summary>
        /// The number 454 tags every handler here for SqlTransactionModeDiagnosticsSize and only
        /// the VisitorRequest value differs, so an edit to the number on one of them should be
        /// carried to its siblings to keep the node kind on one number throughout.
        /// </summary>
        [DelegateRequest(0, 454, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionModeDiagnosticsSize(SqlTransactionModeDiagnosticsSize node, TContext ctx)
        {
            // Node and context pass through untouched, so whatever EnterNodeTransactionMode does
            // with ctx is exactly what happens for this node kind.
            this.EnterNodeTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 454, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionModeDiagnosticsSize(SqlTransactionModeDiagnosticsSize node, TContext ctx)
        {
            // Exit work for diagnostics size is the transaction-mode exit work; to give this kind
            // its own behaviour, override this method and call base only if the shared work is
            // still wanted.
            this.ExitNodeTransactionMode(node, ctx);
        }

        /// <summary>
        /// Isolation-level nodes reach the same TransactionMode handlers as diagnostics-size nodes,
        /// so the two kinds behave alike in every phase until one of them gets its own override.
        /// </summary>
        [DelegateRequest(0,455, VisitorRequest.Visit)]
        protected virtual void VisitTransactionModeIsolationLevel(SqlTransactionModeIsolationLevel node, TContext ctx)
        {
            // Example: a derived provider that overrides VisitTransactionMode to count nodes adds
            // one to its count for each isolation-level node reaching this method, with no change
            // needed here.
            this.VisitTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 455, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionModeIsolationLevel(SqlTransactionModeIsolationLevel node, TContext ctx)
        {
            // If a derived provider overrides only BeforeChildrenTransactionMode, this kind picks
            // up that override for this phase while its other phases keep their current routing.
            this.BeforeChildrenTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 455, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionModeIsolationLevel(SqlTransactionModeIsolationLevel node, TContext ctx)
        {
            this.AfterChildrenTransactionMode(node, ctx);
        }

        /// <summary>
        /// Enter and exit for isolation level route to the EnterNode and ExitNode TransactionMode
        /// pair, matching the routing used for diagnostics size above.
        /// </summary>
        [DelegateRequest(0, 455, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionModeIsolationLevel(SqlTransactionModeIsolationLevel node, TContext ctx)
        {
            this.EnterNodeTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 455, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionModeIsolationLevel(SqlTransactionModeIsolationLevel node, TContext ctx)
        {
            this.ExitNodeTransactionMode(node, ctx);
        }

        /// <summary>
        /// By-target-source nodes route every phase to the Compound handlers, the same ones used
        /// further down for merge when-matched clauses and output clauses.
        /// </summary>
        [DelegateRequest(0,456, VisitorRequest.Visit)]
        protected virtual void VisitByTargetSource(SqlByTargetSource node, TContext ctx)
        {
            // Overriding VisitCompound therefore affects at least three node kinds routed from
            // here at once: by-target-source, merge when-matched clause and output clause.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 456, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenByTargetSource(SqlByTargetSource node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 456, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenByTargetSource(SqlByTargetSource node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// A derived provider that needs by-target-source nodes told apart from other compound
        /// nodes overrides this specific handler, since EnterNodeCompound receives all of them
        /// alike.
        /// </summary>
        [DelegateRequest(0, 456, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeByTargetSource(SqlByTargetSource node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 456, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeByTargetSource(SqlByTargetSource node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Delete, insert and update specifications of a merge all route to the
        /// MergeQuerySpecification handlers, so logic common to the three belongs in those, and
        /// action-specific logic goes in an override of the matching handler here.
        /// </summary>
        [DelegateRequest(0,457, VisitorRequest.Visit)]
        protected virtual void VisitMergeDeleteSpecification(SqlMergeDeleteSpecification node, TContext ctx)
        {
            // Example: overriding VisitMergeQuerySpecification once reaches delete, insert and
            // update specification nodes through this method and its two siblings, unless a
            // subclass overrides one of those three without calling base.
            this.VisitMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 457, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeDeleteSpecification(SqlMergeDeleteSpecification node, TContext ctx)
        {
            this.BeforeChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 457, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeDeleteSpecification(SqlMergeDeleteSpecification node, TContext ctx)
        {
            this.AfterChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 457, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeDeleteSpecification(SqlMergeDeleteSpecification node, TContext ctx)
        {
            this.EnterNodeMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 457, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeDeleteSpecification(SqlMergeDeleteSpecification node, TContext ctx)
        {
            this.ExitNodeMergeQuerySpecification(node, ctx);
        }

        /// <summary>
        /// Default-values and values insert bodies route to the MergeInsertBaseBody handlers, not
        /// to the MergeQuerySpecification handlers used by the insert specification, so handlers
        /// for the specification do not see these body nodes through this routing.
        /// </summary>
        [DelegateRequest(0,458, VisitorRequest.Visit)]
        protected virtual void VisitMergeInsertDefaultValuesBody(SqlMergeInsertDefaultValuesBody node, TContext ctx)
        {
            // Calls VisitMergeInsertBaseBody for the default-values body, so an override of that
            // base handler covers both insert-body kinds at once.
            this.VisitMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 458, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeInsertDefaultValuesBody(SqlMergeInsertDefaultValuesBody node, TContext ctx)
        {
            this.BeforeChildrenMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 458, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeInsertDefaultValuesBody(SqlMergeInsertDefaultValuesBody node, TContext ctx)
        {
            this.AfterChildrenMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 458, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeInsertDefaultValuesBody(SqlMergeInsertDefaultValuesBody node, TContext ctx)
        {
            this.EnterNodeMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 458, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeInsertDefaultValuesBody(SqlMergeInsertDefaultValuesBody node, TContext ctx)
        {
            this.ExitNodeMergeInsertBaseBody(node, ctx);
        }

        /// <summary>
        /// The insert specification shares the MergeQuerySpecification handlers with delete and
        /// update, while its bodies, tagged 458 and 460, go to MergeInsertBaseBody instead.
        /// </summary>
        [DelegateRequest(0,459, VisitorRequest.Visit)]
        protected virtual void VisitMergeInsertSpecification(SqlMergeInsertSpecification node, TContext ctx)
        {
            this.VisitMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 459, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeInsertSpecification(SqlMergeInsertSpecification node, TContext ctx)
        {
            this.BeforeChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 459, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeInsertSpecification(SqlMergeInsertSpecification node, TContext ctx)
        {
            this.AfterChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 459, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeInsertSpecification(SqlMergeInsertSpecification node, TContext ctx)
        {
            this.EnterNodeMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 459, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeInsertSpecification(SqlMergeInsertSpecification node, TContext ctx)
        {
            this.ExitNodeMergeQuerySpecification(node, ctx);
        }

        /// <summary>
        /// Values bodies and default-values bodies run identical code in every phase through this
        /// routing; any difference between them must come from an override of these specific
        /// handlers.
        /// </summary>
        [DelegateRequest(0,460, VisitorRequest.Visit)]
        protected virtual void VisitMergeInsertValuesBody(SqlMergeInsertValuesBody node, TContext ctx)
        {
            this.VisitMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 460, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeInsertValuesBody(SqlMergeInsertValuesBody node, TContext ctx)
        {
            this.BeforeChildrenMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 460, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeInsertValuesBody(SqlMergeInsertValuesBody node, TContext ctx)
        {
            this.AfterChildrenMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 460, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeInsertValuesBody(SqlMergeInsertValuesBody node, TContext ctx)
        {
            this.EnterNodeMergeInsertBaseBody(node, ctx);
        }

        [DelegateRequest(0, 460, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeInsertValuesBody(SqlMergeInsertValuesBody node, TContext ctx)
        {
            this.ExitNodeMergeInsertBaseBody(node, ctx);
        }

        /// <summary>
        /// The merge statement as a whole routes to the DataManipulationLanguage handlers, so work
        /// written for data-manipulation statements in general also runs for a merge statement.
        /// </summary>
        [DelegateRequest(0,461, VisitorRequest.Visit)]
        protected virtual void VisitMergeStatement(SqlMergeStatement node, TContext ctx)
        {
            this.VisitDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(0, 461, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeStatement(SqlMergeStatement node, TContext ctx)
        {
            this.BeforeChildrenDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(0, 461, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeStatement(SqlMergeStatement node, TContext ctx)
        {
            this.AfterChildrenDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(0, 461, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeStatement(SqlMergeStatement node, TContext ctx)
        {
            // Entering a merge statement runs the general data-manipulation enter handler, and its
            // nested specifications and clauses then reach their own, separate handlers as the
            // visitor moves on to them.
            this.EnterNodeDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(0, 461, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeStatement(SqlMergeStatement node, TContext ctx)
        {
            this.ExitNodeDataManipulationLanguage(node, ctx);
        }

        /// <summary>
        /// Name targets and query targets of a merge share the MergeTarget handlers; a subclass
        /// that must tell them apart overrides these specific methods, since the shared handler
        /// receives both kinds.
        /// </summary>
        [DelegateRequest(0,462, VisitorRequest.Visit)]
        protected virtual void VisitMergeTargetName(SqlMergeTargetName node, TContext ctx)
        {
            this.VisitMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 462, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeTargetName(SqlMergeTargetName node, TContext ctx)
        {
            this.BeforeChildrenMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 462, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeTargetName(SqlMergeTargetName node, TContext ctx)
        {
            this.AfterChildrenMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 462, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeTargetName(SqlMergeTargetName node, TContext ctx)
        {
            this.EnterNodeMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 462, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeTargetName(SqlMergeTargetName node, TContext ctx)
        {
            this.ExitNodeMergeTarget(node, ctx);
        }

        [DelegateRequest(0,463, VisitorRequest.Visit)]
        protected virtual void VisitMergeTargetQuery(SqlMergeTargetQuery node, TContext ctx)
        {
            // Same target as the name-target Visit handler above: both end in VisitMergeTarget, so
            // with no specific override the two kinds are handled identically.
            this.VisitMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 463, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeTargetQuery(SqlMergeTargetQuery node, TContext ctx)
        {
            this.BeforeChildrenMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 463, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeTargetQuery(SqlMergeTargetQuery node, TContext ctx)
        {
            this.AfterChildrenMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 463, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeTargetQuery(SqlMergeTargetQuery node, TContext ctx)
        {
            this.EnterNodeMergeTarget(node, ctx);
        }

        [DelegateRequest(0, 463, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeTargetQuery(SqlMergeTargetQuery node, TContext ctx)
        {
            this.ExitNodeMergeTarget(node, ctx);
        }

        /// <summary>
        /// Update specifications join delete and insert on the MergeQuerySpecification handlers,
        /// completing the three merge actions routed there.
        /// </summary>
        [DelegateRequest(0,464, VisitorRequest.Visit)]
        protected virtual void VisitMergeUpdateSpecification(SqlMergeUpdateSpecification node, TContext ctx)
        {
            this.VisitMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 464, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeUpdateSpecification(SqlMergeUpdateSpecification node, TContext ctx)
        {
            this.BeforeChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 464, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeUpdateSpecification(SqlMergeUpdateSpecification node, TContext ctx)
        {
            this.AfterChildrenMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 464, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeUpdateSpecification(SqlMergeUpdateSpecification node, TContext ctx)
        {
            this.EnterNodeMergeQuerySpecification(node, ctx);
        }

        [DelegateRequest(0, 464, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeUpdateSpecification(SqlMergeUpdateSpecification node, TContext ctx)
        {
            this.ExitNodeMergeQuerySpecification(node, ctx);
        }

        /// <summary>
        /// Table-reference sources of a merge route to the MergeUsing handlers in every phase.
        /// </summary>
        [DelegateRequest(0,465, VisitorRequest.Visit)]
        protected virtual void VisitMergeUsingTableReference(SqlMergeUsingTableReference node, TContext ctx)
        {
            this.VisitMergeUsing(node, ctx);
        }

        [DelegateRequest(0, 465, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeUsingTableReference(SqlMergeUsingTableReference node, TContext ctx)
        {
            this.BeforeChildrenMergeUsing(node, ctx);
        }

        [DelegateRequest(0, 465, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeUsingTableReference(SqlMergeUsingTableReference node, TContext ctx)
        {
            this.AfterChildrenMergeUsing(node, ctx);
        }

        [DelegateRequest(0, 465, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeUsingTableReference(SqlMergeUsingTableReference node, TContext ctx)
        {
            this.EnterNodeMergeUsing(node, ctx);
        }

        [DelegateRequest(0, 465, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeUsingTableReference(SqlMergeUsingTableReference node, TContext ctx)
        {
            this.ExitNodeMergeUsing(node, ctx);
        }

        /// <summary>
        /// A when-matched clause routes to the Compound handlers, not to MergeQuerySpecification,
        /// so the clause and the action specifications it may hold reach different general
        /// handlers.
        /// </summary>
        [DelegateRequest(0,466, VisitorRequest.Visit)]
        protected virtual void VisitMergeWhenMatchedClause(SqlMergeWhenMatchedClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 466, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeWhenMatchedClause(SqlMergeWhenMatchedClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 466, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeWhenMatchedClause(SqlMergeWhenMatchedClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 466, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeWhenMatchedClause(SqlMergeWhenMatchedClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 466, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeWhenMatchedClause(SqlMergeWhenMatchedClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Output clauses also route to the Compound handlers, alongside by-target-source and
        /// when-matched clause nodes.
        /// </summary>
        [DelegateRequest(0,467, VisitorRequest.Visit)]
        protected virtual void VisitOutputClause(SqlOutputClause node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 467, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutputClause(SqlOutputClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 467, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutputClause(SqlOutputClause node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 467, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutputClause(SqlOutputClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 467, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutputClause(SqlOutputClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Dot names route to the Name handlers, which also serve name replacements and referenced
        /// names below, so an override of a Name handler reaches all three.
        /// </summary>
        [DelegateRequest(0,468, VisitorRequest.Visit)]
        protected virtual void VisitDotName(SqlDotName node, TContext ctx)
        {
            this.VisitName(node, ctx);
        }

        [DelegateRequest(0, 468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotName(SqlDotName node, TContext ctx)
        {
            this.BeforeChildrenName(node, ctx);
        }

        [DelegateRequest(0, 468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotName(SqlDotName node, TContext ctx)
        {
            this.AfterChildrenName(node, ctx);
        }

        [DelegateRequest(0, 468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotName(SqlDotName node, TContext ctx)
        {
            this.EnterNodeName(node, ctx);
        }

        [DelegateRequest(0, 468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotName(SqlDotName node, TContext ctx)
        {
            this.ExitNodeName(node, ctx);
        }

        /// <summary>
        /// The number jumps here from 468 to 966 and back to 469 in the next group; attribute
        /// values stay with their methods, so their order in the file does not change them.
        /// </summary>
        [DelegateRequest(0,966, VisitorRequest.Visit)]
        protected virtual void VisitIdent(SqlIdent node, TContext ctx)
        {
            // Identifiers end at the Atom handlers, unlike the name kinds above, which end at
            // Name.
            this.VisitAtom(node, ctx);
        }

        [DelegateRequest(0, 966, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdent(SqlIdent node, TContext ctx)
        {
            this.BeforeChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 966, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdent(SqlIdent node, TContext ctx)
        {
            this.AfterChildrenAtom(node, ctx);
        }

        [DelegateRequest(0, 966, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdent(SqlIdent node, TContext ctx)
        {
            this.EnterNodeAtom(node, ctx);
        }

        [DelegateRequest(0, 966, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdent(SqlIdent node, TContext ctx)
        {
            this.ExitNodeAtom(node, ctx);
        }

        /// <summary>
        /// Multiple-lines identifiers forward to the Ident handlers rather than straight to Atom,
        /// making a two-step chain in every phase.
        /// </summary>
        [DelegateRequest(0,967, VisitorRequest.Visit)]
        protected virtual void VisitIdentMultipleLines(SqlIdentMultipleLines node, TContext ctx)
        {
            // Example: with VisitIdent overridden in a subclass, a multiple-lines identifier
            // reaches that override through this call and reaches VisitAtom only if the override
            // calls base; with neither overridden, the call goes on through VisitIdent to
            // VisitAtom.
            this.VisitIdent(node, ctx);
        }

        [DelegateRequest(0, 967, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIdentMultipleLines(SqlIdentMultipleLines node, TContext ctx)
        {
            this.BeforeChildrenIdent(node, ctx);
        }

        [DelegateRequest(0, 967, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIdentMultipleLines(SqlIdentMultipleLines node, TContext ctx)
        {
            this.AfterChildrenIdent(node, ctx);
        }

        [DelegateRequest(0, 967, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIdentMultipleLines(SqlIdentMultipleLines node, TContext ctx)
        {
            // Enter for multiple-lines identifiers goes through EnterNodeIdent and then
            // EnterNodeAtom, so an override at either level takes effect for this kind.
            this.EnterNodeIdent(node, ctx);
        }

        [DelegateRequest(0, 967, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIdentMultipleLines(SqlIdentMultipleLines node, TContext ctx)
        {
            this.ExitNodeIdent(node, ctx);
        }

        /// <summary>
        /// Name replacements route to the Name handlers in every phase, the same as dot names.
        /// </summary>
        [DelegateRequest(0,469, VisitorRequest.Visit)]
        protected virtual void VisitNameReplacement(SqlNameReplacement node, TContext ctx)
        {
            this.VisitName(node, ctx);
        }

        [DelegateRequest(0, 469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameReplacement(SqlNameReplacement node, TContext ctx)
        {
            this.BeforeChildrenName(node, ctx);
        }

        [DelegateRequest(0, 469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameReplacement(SqlNameReplacement node, TContext ctx)
        {
            this.AfterChildrenName(node, ctx);
        }

        [DelegateRequest(0, 469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameReplacement(SqlNameReplacement node, TContext ctx)
        {
            this.EnterNodeName(node, ctx);
        }

        [DelegateRequest(0, 469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameReplacement(SqlNameReplacement node, TContext ctx)
        {
            this.ExitNodeName(node, ctx);
        }

        /// <summary>
        /// Referenced names route to the same Name handlers as dot names and name replacements.
        /// </summary>
        [DelegateRequest(0,470, VisitorRequest.Visit)]
        protected virtual void VisitReferencedName(SqlReferencedName node, TContext ctx)
        {
            this.VisitName(node, ctx);
        }

        [DelegateRequest(0, 470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReferencedName(SqlReferencedName node, TContext ctx)
        {
            this.BeforeChildrenName(node, ctx);
        }

        [DelegateRequest(0, 470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReferencedName(SqlReferencedName node, TContext ctx)
        {
            // Like every handler here this returns nothing, so any result of visiting a referenced
            // name must travel through ctx or through state the called handler changes.
            this.AfterChildrenName(node, ctx);
        }

    }
}
