/*
 * Routes visitor callbacks for a group of script AST node types to the hooks of broader node
 * categories, so each type gets its category's behavior by default. Every method here takes a node
 * and a context and carries a DelegateRequest attribute naming one VisitorRequest kind. Each one
 * calls the hook of the same kind for a more general category, such as Stat, StatWithPoint,
 * Compound, Keyword, Layout, Unit, MLBeginOption or MLNotifyMode, passing both arguments
 * unchanged. Because every hook is protected virtual, a derived provider can override one node
 * type's hook and leave its siblings alone, or override a category hook to change every type that
 * forwards to it.
 */
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;

using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Script.Ast
{
    using System.Collections.Immutable;

    /// <summary>
    /// Depends on <see cref="TdDelegateProvider{TContext}"/>
    /// </summary>
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {

        #region TdsMLHighOrMediumKeyword

        /// <summary>
        /// The only hook declared here for TdsMLHighOrMediumKeyword is ExitNode. It sends the node
        /// to the keyword-level exit hook, which is also where TdsMLMsgKeyword's exit hook goes
        /// further down.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 493, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLHighOrMediumKeyword(TdsMLHighOrMediumKeyword node, TContext ctx)
        {
            // The node is passed with its static type TdsMLHighOrMediumKeyword, so this call
            // compiles only if that type converts to the parameter type of an ExitNodeKeyword
            // overload.
            this.ExitNodeKeyword(node, ctx);
        }

        #endregion TdsMLHighOrMediumKeyword

        #region TdsMLImport

        /// <summary>
        /// TdsMLImport has no behavior of its own here, because all five of its hooks forward to
        /// the Stat hooks. An override of VisitStat or its siblings therefore reaches import nodes
        /// too, unless the matching hook below is overridden first.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 255, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLImport(TdsMLImport node, TContext ctx)
        {
            // When VisitMLImport runs, it calls VisitStat with the same node and ctx and returns
            // nothing. An override that drops this call skips the statement-level visit for
            // imports only, and other Stat-forwarding types are unaffected.
            this.VisitStat(node, ctx);
        }

        /// <summary>
        /// Shares the attribute's numeric pair with the other four TdsMLImport hooks. Only the
        /// VisitorRequest kind changes between them, and the same holds for every node type in this
        /// class.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 255, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLImport(TdsMLImport node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        /// <summary>
        /// Sends the after-children callback to the statement category, the same target as the
        /// BeforeChildren hook above.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 255, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLImport(TdsMLImport node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// Neither node nor ctx is checked here. A null node reaches EnterNodeStat exactly as
        /// received, so any null handling is decided by that hook.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 255, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLImport(TdsMLImport node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        /// <summary>
        /// Completes the set of five TdsMLImport hooks. All of them route to Stat, so imports and
        /// the other Stat-forwarding types stay indistinguishable unless a derived class overrides
        /// one of these.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 255, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLImport(TdsMLImport node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLImport

        #region TdsMLLayout

        /// <summary>
        /// TdsMLLayout is the only type in this class that forwards to the Layout category.
        /// Overriding the Layout hooks changes layout nodes without affecting any of the
        /// statement-style types around it.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 256, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLayout(TdsMLLayout node, TContext ctx)
        {
            // Calls VisitLayout with the node unchanged. Overriding VisitMLLayout and calling base
            // keeps the layout-level visit, while not calling base replaces it for this type
            // alone.
            this.VisitLayout(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 256, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLayout(TdsMLLayout node, TContext ctx)
        {
            // The before-children step for layout nodes goes to the Layout category, not to Stat
            // as it does for most types in this class.
            this.BeforeChildrenLayout(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 256, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLayout(TdsMLLayout node, TContext ctx)
        {
            // Forwards the after-children step for layout nodes to the Layout category.
            this.AfterChildrenLayout(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 256, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLayout(TdsMLLayout node, TContext ctx)
        {
            // Entry for a layout node goes through EnterNodeLayout, keeping all five TdsMLLayout
            // hooks on the same category.
            this.EnterNodeLayout(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 256, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLayout(TdsMLLayout node, TContext ctx)
        {
            // Forwards the exit step for layout nodes to ExitNodeLayout.
            this.ExitNodeLayout(node, ctx);
        }

        #endregion TdsMLLayout

        #region TdsMLLeadingOrTrailing

        /// <summary>
        /// TdsMLLeadingOrTrailing is routed like TdsMLImport, to the Stat hooks for every request
        /// kind. Code that needs to tell the two apart must override one of their specific hooks,
        /// because the category hooks receive both.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 257, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLeadingOrTrailing(TdsMLLeadingOrTrailing node, TContext ctx)
        {
            // Forwards the visit to VisitStat with the node and context as received.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 257, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLeadingOrTrailing(TdsMLLeadingOrTrailing node, TContext ctx)
        {
            // The before-children step for this node goes to the statement category.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 257, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLeadingOrTrailing(TdsMLLeadingOrTrailing node, TContext ctx)
        {
            // The after-children step goes to the statement category as well.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 257, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLeadingOrTrailing(TdsMLLeadingOrTrailing node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeStat; this hook adds nothing of its own.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 257, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLeadingOrTrailing(TdsMLLeadingOrTrailing node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLLeadingOrTrailing

        #region TdsMLLogData

        /// <summary>
        /// TdsMLLogData is one of three types here routed to StatWithPoint, together with
        /// TdsMLLogMech and TdsMLPauseAcquisition. Changes made in the StatWithPoint hooks reach
        /// all three at once.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 258, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLogData(TdsMLLogData node, TContext ctx)
        {
            // Forwards to VisitStatWithPoint, not VisitStat. Statement-level overrides therefore
            // reach this node only if the StatWithPoint chain itself leads to them.
            this.VisitStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 258, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLogData(TdsMLLogData node, TContext ctx)
        {
            // The before-children step for this node goes to the StatWithPoint category.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 258, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLogData(TdsMLLogData node, TContext ctx)
        {
            // The after-children step for this node goes to the StatWithPoint category.
            this.AfterChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 258, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLogData(TdsMLLogData node, TContext ctx)
        {
            // Entry for a TdsMLLogData node goes to EnterNodeStatWithPoint.
            this.EnterNodeStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 258, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLogData(TdsMLLogData node, TContext ctx)
        {
            // Exit for a TdsMLLogData node goes to ExitNodeStatWithPoint.
            this.ExitNodeStatWithPoint(node, ctx);
        }

        #endregion TdsMLLogData

        #region TdsMLLogMech

        /// <summary>
        /// TdsMLLogMech follows exactly the same StatWithPoint routing as TdsMLLogData. A different
        /// behavior for one of them belongs in an override of its own hook here.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 259, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLogMech(TdsMLLogMech node, TContext ctx)
        {
            // Calls VisitStatWithPoint with the unchanged node and ctx.
            this.VisitStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 259, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLogMech(TdsMLLogMech node, TContext ctx)
        {
            // Forwards the before-children step to the StatWithPoint category.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 259, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLogMech(TdsMLLogMech node, TContext ctx)
        {
            // Forwards the after-children step to the StatWithPoint category.
            this.AfterChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 259, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLogMech(TdsMLLogMech node, TContext ctx)
        {
            // Forwards entry to EnterNodeStatWithPoint.
            this.EnterNodeStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 259, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLogMech(TdsMLLogMech node, TContext ctx)
        {
            // Forwards exit to ExitNodeStatWithPoint.
            this.ExitNodeStatWithPoint(node, ctx);
        }

        #endregion TdsMLLogMech

        #region TdsMLLogOff

        /// <summary>
        /// TdsMLLogOff is a plain statement for visiting purposes: its five hooks go to the Stat
        /// hooks, like TdsMLLogOn and TdsMLLogTable below.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 260, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLogOff(TdsMLLogOff node, TContext ctx)
        {
            // Calls VisitStat with the same node and context. No work happens before or after the
            // call.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 260, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLogOff(TdsMLLogOff node, TContext ctx)
        {
            // Forwards the before-children step for a TdsMLLogOff node to the statement category.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 260, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLogOff(TdsMLLogOff node, TContext ctx)
        {
            // Forwards the after-children step for a TdsMLLogOff node to the statement category.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 260, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLogOff(TdsMLLogOff node, TContext ctx)
        {
            // Entry for a TdsMLLogOff node goes to EnterNodeStat.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 260, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLogOff(TdsMLLogOff node, TContext ctx)
        {
            // Exit for a TdsMLLogOff node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLLogOff

        #region TdsMLLogOn

        /// <summary>
        /// TdsMLLogOn gets the same Stat routing as TdsMLLogOff. Overriding VisitStat alone
        /// therefore cannot treat the two differently, so a separate behavior must go into one of
        /// these hooks.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 261, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLogOn(TdsMLLogOn node, TContext ctx)
        {
            // Forwards the visit to the statement category with the same node and context.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 261, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLogOn(TdsMLLogOn node, TContext ctx)
        {
            // Forwards the before-children step to BeforeChildrenStat.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 261, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLogOn(TdsMLLogOn node, TContext ctx)
        {
            // Forwards the after-children step to AfterChildrenStat.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 261, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLogOn(TdsMLLogOn node, TContext ctx)
        {
            // Entry for a TdsMLLogOn node goes to EnterNodeStat.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 261, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLogOn(TdsMLLogOn node, TContext ctx)
        {
            // Exit for a TdsMLLogOn node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLLogOn

        #region TdsMLLogTable

        /// <summary>
        /// TdsMLLogTable is routed to Stat for every request kind, unlike TdsMLLogData and
        /// TdsMLLogMech, which go to StatWithPoint.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 262, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLLogTable(TdsMLLogTable node, TContext ctx)
        {
            // Forwards the visit to VisitStat with the node and context unchanged.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 262, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLLogTable(TdsMLLogTable node, TContext ctx)
        {
            // Forwards the before-children step to the statement category.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 262, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLLogTable(TdsMLLogTable node, TContext ctx)
        {
            // Forwards the after-children step to the statement category.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 262, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLLogTable(TdsMLLogTable node, TContext ctx)
        {
            // Entry for a TdsMLLogTable node goes to EnterNodeStat.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 262, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLLogTable(TdsMLLogTable node, TContext ctx)
        {
            // Exit for a TdsMLLogTable node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLLogTable

        #region TdsMLMsg

        /// <summary>
        /// TdsMLMsg forwards to the Compound category, as does TdsMLQueue below. Overrides of the
        /// Compound hooks therefore apply to both types.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 263, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLMsg(TdsMLMsg node, TContext ctx)
        {
            // Calls VisitCompound with the same node and context, so the compound-level visit
            // logic decides what happens next for this node.
            this.VisitCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 263, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLMsg(TdsMLMsg node, TContext ctx)
        {
            // Sends the before-children step to the Compound category, not to Stat.
            this.BeforeChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 263, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLMsg(TdsMLMsg node, TContext ctx)
        {
            // Sends the after-children step to the Compound category.
            this.AfterChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 263, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLMsg(TdsMLMsg node, TContext ctx)
        {
            // Entry for a TdsMLMsg node goes to EnterNodeCompound.
            this.EnterNodeCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 263, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLMsg(TdsMLMsg node, TContext ctx)
        {
            // Exit for a TdsMLMsg node goes to ExitNodeCompound.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion TdsMLMsg

        #region TdsMLMsgKeyword

        /// <summary>
        /// TdsMLMsgKeyword forwards all five request kinds to the Keyword hooks. The keyword exit
        /// hook is therefore shared with TdsMLHighOrMediumKeyword at the top of this class.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 494, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLMsgKeyword(TdsMLMsgKeyword node, TContext ctx)
        {
            // Forwards the visit to VisitKeyword with the node and context as received.
            this.VisitKeyword(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 494, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLMsgKeyword(TdsMLMsgKeyword node, TContext ctx)
        {
            // Sends the before-children step to the Keyword category.
            this.BeforeChildrenKeyword(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 494, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLMsgKeyword(TdsMLMsgKeyword node, TContext ctx)
        {
            // Sends the after-children step to the Keyword category.
            this.AfterChildrenKeyword(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 494, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLMsgKeyword(TdsMLMsgKeyword node, TContext ctx)
        {
            // Entry for a keyword node goes to EnterNodeKeyword.
            this.EnterNodeKeyword(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 494, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLMsgKeyword(TdsMLMsgKeyword node, TContext ctx)
        {
            // Sends the exit step to ExitNodeKeyword. An override of ExitNodeKeyword affects this
            // node and TdsMLHighOrMediumKeyword alike.
            this.ExitNodeKeyword(node, ctx);
        }

        #endregion TdsMLMsgKeyword

        #region TdsMLNotify

        /// <summary>
        /// TdsMLNotify forwards to another script-specific hook, MLBeginOption, not to a general
        /// category. A notify node therefore passes through whatever the MLBeginOption hooks do,
        /// including their own forwarding.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 264, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLNotify(TdsMLNotify node, TContext ctx)
        {
            // Calls VisitMLBeginOption, so an override of VisitMLBeginOption in a derived provider
            // also changes how notify nodes are visited.
            this.VisitMLBeginOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 264, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLNotify(TdsMLNotify node, TContext ctx)
        {
            // Sends the before-children step to the MLBeginOption hook.
            this.BeforeChildrenMLBeginOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 264, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLNotify(TdsMLNotify node, TContext ctx)
        {
            // Sends the after-children step to the MLBeginOption hook.
            this.AfterChildrenMLBeginOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 264, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLNotify(TdsMLNotify node, TContext ctx)
        {
            // Entry for a notify node goes to EnterNodeMLBeginOption.
            this.EnterNodeMLBeginOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 264, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLNotify(TdsMLNotify node, TContext ctx)
        {
            // Exit for a notify node goes to ExitNodeMLBeginOption.
            this.ExitNodeMLBeginOption(node, ctx);
        }

        #endregion TdsMLNotify

        #region TdsMLNotifyHighOrMedium

        /// <summary>
        /// TdsMLNotifyHighOrMedium and TdsMLNotifyLow both forward to the MLNotifyMode hooks.
        /// Behavior common to both belongs in those hooks, and a difference between them belongs in
        /// an override of one of these.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 265, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLNotifyHighOrMedium(TdsMLNotifyHighOrMedium node, TContext ctx)
        {
            // Calls VisitMLNotifyMode with the node unchanged, the same target as VisitMLNotifyLow
            // below.
            this.VisitMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 265, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLNotifyHighOrMedium(TdsMLNotifyHighOrMedium node, TContext ctx)
        {
            // Sends the before-children step to the MLNotifyMode hook.
            this.BeforeChildrenMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 265, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLNotifyHighOrMedium(TdsMLNotifyHighOrMedium node, TContext ctx)
        {
            // Sends the after-children step to the MLNotifyMode hook.
            this.AfterChildrenMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 265, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLNotifyHighOrMedium(TdsMLNotifyHighOrMedium node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeMLNotifyMode.
            this.EnterNodeMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 265, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLNotifyHighOrMedium(TdsMLNotifyHighOrMedium node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeMLNotifyMode.
            this.ExitNodeMLNotifyMode(node, ctx);
        }

        #endregion TdsMLNotifyHighOrMedium

        #region TdsMLNotifyLow

        /// <summary>
        /// TdsMLNotifyLow is routed exactly like TdsMLNotifyHighOrMedium. The MLNotifyMode hooks
        /// receive both and would need the node's runtime type to tell them apart.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 266, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLNotifyLow(TdsMLNotifyLow node, TContext ctx)
        {
            // Forwards the visit to VisitMLNotifyMode with the same node and context.
            this.VisitMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 266, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLNotifyLow(TdsMLNotifyLow node, TContext ctx)
        {
            // Sends the before-children step to the MLNotifyMode hook.
            this.BeforeChildrenMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 266, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLNotifyLow(TdsMLNotifyLow node, TContext ctx)
        {
            // Sends the after-children step to the MLNotifyMode hook.
            this.AfterChildrenMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 266, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLNotifyLow(TdsMLNotifyLow node, TContext ctx)
        {
            // Entry for a TdsMLNotifyLow node goes to EnterNodeMLNotifyMode.
            this.EnterNodeMLNotifyMode(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 266, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLNotifyLow(TdsMLNotifyLow node, TContext ctx)
        {
            // Exit for a TdsMLNotifyLow node goes to ExitNodeMLNotifyMode.
            this.ExitNodeMLNotifyMode(node, ctx);
        }

        #endregion TdsMLNotifyLow

        #region TdsMLNullIfExpression

        /// <summary>
        /// Although its name ends in Expression, TdsMLNullIfExpression is routed to the Stat hooks
        /// for every request kind, not to any expression category.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 267, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLNullIfExpression(TdsMLNullIfExpression node, TContext ctx)
        {
            // Forwards the visit to VisitStat with the node and context unchanged.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 267, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLNullIfExpression(TdsMLNullIfExpression node, TContext ctx)
        {
            // Sends the before-children step to the statement category.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 267, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLNullIfExpression(TdsMLNullIfExpression node, TContext ctx)
        {
            // Sends the after-children step to the statement category.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 267, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLNullIfExpression(TdsMLNullIfExpression node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeStat.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 267, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLNullIfExpression(TdsMLNullIfExpression node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLNullIfExpression

        #region TdsMLNullsOrBlanks

        /// <summary>
        /// TdsMLNullsOrBlanks is another Stat-forwarding type. Each of its five hooks calls the
        /// Stat hook of the same request kind.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 268, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLNullsOrBlanks(TdsMLNullsOrBlanks node, TContext ctx)
        {
            // Calls VisitStat with the node and context as received.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 268, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLNullsOrBlanks(TdsMLNullsOrBlanks node, TContext ctx)
        {
            // Sends the before-children step to BeforeChildrenStat.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 268, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLNullsOrBlanks(TdsMLNullsOrBlanks node, TContext ctx)
        {
            // Sends the after-children step to AfterChildrenStat.
            this.AfterChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 268, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLNullsOrBlanks(TdsMLNullsOrBlanks node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeStat.
            this.EnterNodeStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 268, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLNullsOrBlanks(TdsMLNullsOrBlanks node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeStat.
            this.ExitNodeStat(node, ctx);
        }

        #endregion TdsMLNullsOrBlanks

        #region TdsMloadUnit

        /// <summary>
        /// TdsMloadUnit is the only type in this class that forwards to the Unit category. Changes
        /// to the Unit hooks reach it without touching any statement handling here.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 269, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMloadUnit(TdsMloadUnit node, TContext ctx)
        {
            // Forwards the visit to VisitUnit. An override of VisitMloadUnit that calls base keeps
            // the unit-level work, while one that does not call base replaces it.
            this.VisitUnit(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 269, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMloadUnit(TdsMloadUnit node, TContext ctx)
        {
            // Sends the before-children step to the Unit category.
            this.BeforeChildrenUnit(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 269, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMloadUnit(TdsMloadUnit node, TContext ctx)
        {
            // Sends the after-children step to the Unit category.
            this.AfterChildrenUnit(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 269, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMloadUnit(TdsMloadUnit node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeUnit.
            this.EnterNodeUnit(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 269, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMloadUnit(TdsMloadUnit node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeUnit.
            this.ExitNodeUnit(node, ctx);
        }

        #endregion TdsMloadUnit

        #region TdsMLPauseAcquisition

        /// <summary>
        /// TdsMLPauseAcquisition is the third StatWithPoint-forwarding type, with the same routing
        /// as TdsMLLogData and TdsMLLogMech.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 270, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLPauseAcquisition(TdsMLPauseAcquisition node, TContext ctx)
        {
            // Calls VisitStatWithPoint with the unchanged node and ctx.
            this.VisitStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 270, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLPauseAcquisition(TdsMLPauseAcquisition node, TContext ctx)
        {
            // Sends the before-children step to the StatWithPoint category.
            this.BeforeChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 270, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLPauseAcquisition(TdsMLPauseAcquisition node, TContext ctx)
        {
            // Sends the after-children step to the StatWithPoint category.
            this.AfterChildrenStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 270, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLPauseAcquisition(TdsMLPauseAcquisition node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeStatWithPoint.
            this.EnterNodeStatWithPoint(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 270, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLPauseAcquisition(TdsMLPauseAcquisition node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeStatWithPoint.
            this.ExitNodeStatWithPoint(node, ctx);
        }

        #endregion TdsMLPauseAcquisition

        #region TdsMLQueue

        /// <summary>
        /// TdsMLQueue shares the Compound routing of TdsMLMsg, so the Compound hooks see both node
        /// types.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 271, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLQueue(TdsMLQueue node, TContext ctx)
        {
            // Forwards the visit to VisitCompound with the node and context as received.
            this.VisitCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 271, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLQueue(TdsMLQueue node, TContext ctx)
        {
            // Sends the before-children step to the Compound category.
            this.BeforeChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 271, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLQueue(TdsMLQueue node, TContext ctx)
        {
            // Sends the after-children step to the Compound category.
            this.AfterChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 271, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMLQueue(TdsMLQueue node, TContext ctx)
        {
            // Entry for this node goes to EnterNodeCompound.
            this.EnterNodeCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 271, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMLQueue(TdsMLQueue node, TContext ctx)
        {
            // Exit for this node goes to ExitNodeCompound.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion TdsMLQueue

        #region TdsMLQuit

        /// <summary>
        /// The hooks declared here for TdsMLQuit cover Visit, BeforeChildren and AfterChildren, and
        /// each forwards to the Stat hook of the same kind.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 272, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitMLQuit(TdsMLQuit node, TContext ctx)
        {
            // Forwards the visit to VisitStat with the node and context unchanged.
            this.VisitStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 272, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMLQuit(TdsMLQuit node, TContext ctx)
        {
            // Sends the before-children step to the statement category.
            this.BeforeChildrenStat(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 272, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMLQuit(TdsMLQuit node, TContext ctx)
        {
            // Sends the after-children step to AfterChildrenStat. This is the last hook in this
            // part of the class.
            this.AfterChildrenStat(node, ctx);
        }

        #endregion TdsMLQuit
    }
}
