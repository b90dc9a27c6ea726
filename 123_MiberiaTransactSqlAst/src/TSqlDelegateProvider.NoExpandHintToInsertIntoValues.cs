namespace Miberia.Transact.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A base class used to create AST traversals.
    /// </summary>
    [DelegateProviderRoot(1, 609)]
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        #region TSqlNoExpandHint Methods

        /// <summary>
        /// Delegate called when the TableHint is exited.
        /// </summary>
        /// <param name="node">The TableHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 325, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoExpandHint(TSqlNoExpandHint node, TContext ctx)
        {
            // The NoExpandHint Exit hook defaults to the general TableHint Exit hook. Overriding
            // ExitNodeTableHint therefore also covers this hint.
            this.ExitNodeTableHint(node, ctx);
        }

        #endregion
        #region TSqlNoExpandValue Methods

        /// <summary>
        /// Delegate called when the Compound is visited.
        /// </summary>
        /// <param name="node">The Compound being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 326, VisitorRequest.Visit)]
        protected virtual void VisitNoExpandValue(TSqlNoExpandValue node, TContext ctx)
        {
            // A NoExpandValue is routed to the Compound hooks, not to the TableHint hooks that the
            // NoExpandHint uses. Overriding a TableHint hook will not see these nodes.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The Compound being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 326, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoExpandValue(TSqlNoExpandValue node, TContext ctx)
        {
            // The node is forwarded as a Compound. Overriding BeforeChildrenCompound affects this
            // node unless this method is overridden too.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 326, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoExpandValue(TSqlNoExpandValue node, TContext ctx)
        {
            // The node falls back to the Compound AfterChildren hook. A subclass that overrides
            // only this method stops that fallback for this node kind.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called when the Compound is entered.
        /// </summary>
        /// <param name="node">The Compound being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 326, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoExpandValue(TSqlNoExpandValue node, TContext ctx)
        {
            // Entering this node defaults to the Compound Enter hook.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called when the Compound is exited.
        /// </summary>
        /// <param name="node">The Compound being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 326, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoExpandValue(TSqlNoExpandValue node, TContext ctx)
        {
            // Exiting this node defaults to the Compound Exit hook.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion
        #region TSqlStandAloneTableHint Methods

        /// <summary>
        /// Delegate called when the TableHint is visited.
        /// </summary>
        /// <param name="node">The TableHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 327, VisitorRequest.Visit)]
        protected virtual void VisitStandAloneTableHint(TSqlStandAloneTableHint node, TContext ctx)
        {
            // A StandAloneTableHint is treated as a plain TableHint by default. A subclass only
            // needs to override this method to handle the kind differently.
            this.VisitTableHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The TableHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 327, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStandAloneTableHint(TSqlStandAloneTableHint node, TContext ctx)
        {
            // The node falls back to the TableHint BeforeChildren hook.
            this.BeforeChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 327, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStandAloneTableHint(TSqlStandAloneTableHint node, TContext ctx)
        {
            // The node falls back to the TableHint AfterChildren hook.
            this.AfterChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the TableHint is entered.
        /// </summary>
        /// <param name="node">The TableHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 327, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStandAloneTableHint(TSqlStandAloneTableHint node, TContext ctx)
        {
            // The node falls back to the TableHint Enter hook.
            this.EnterNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the TableHint is exited.
        /// </summary>
        /// <param name="node">The TableHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 327, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStandAloneTableHint(TSqlStandAloneTableHint node, TContext ctx)
        {
            // The node falls back to the TableHint Exit hook.
            this.ExitNodeTableHint(node, ctx);
        }

        #endregion
        #region TSqlGroupHint Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 328, VisitorRequest.Visit)]
        protected virtual void VisitGroupHint(TSqlGroupHint node, TContext ctx)
        {
            // A group hint is handled as a generic QueryHint unless this method is overridden. The
            // same applies to every QueryHint kind in this class.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 328, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupHint(TSqlGroupHint node, TContext ctx)
        {
            // The node defaults to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 328, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupHint(TSqlGroupHint node, TContext ctx)
        {
            // The node defaults to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 328, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupHint(TSqlGroupHint node, TContext ctx)
        {
            // The node defaults to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 328, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupHint(TSqlGroupHint node, TContext ctx)
        {
            // The node defaults to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlNameExprQueryHint Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 329, VisitorRequest.Visit)]
        protected virtual void VisitNameExprQueryHint(TSqlNameExprQueryHint node, TContext ctx)
        {
            // A NameExprQueryHint is forwarded to VisitQueryHint. One override there handles all
            // hint kinds that keep this default.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 329, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameExprQueryHint(TSqlNameExprQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 329, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameExprQueryHint(TSqlNameExprQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 329, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameExprQueryHint(TSqlNameExprQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 329, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameExprQueryHint(TSqlNameExprQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlOptimizeForQueryHint Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 330, VisitorRequest.Visit)]
        protected virtual void VisitOptimizeForQueryHint(TSqlOptimizeForQueryHint node, TContext ctx)
        {
            // The OPTIMIZE FOR hint itself is a QueryHint. Its per-value children are routed to
            // the OptimizeForValue hooks instead, by the Unknown and Variable overloads.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 330, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeForQueryHint(TSqlOptimizeForQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 330, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeForQueryHint(TSqlOptimizeForQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 330, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeForQueryHint(TSqlOptimizeForQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 330, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeForQueryHint(TSqlOptimizeForQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlOptimizeForUnknown Methods

        /// <summary>
        /// Delegate called when the OptimizeForValue is visited.
        /// </summary>
        /// <param name="node">The OptimizeForValue being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 331, VisitorRequest.Visit)]
        protected virtual void VisitOptimizeForUnknown(TSqlOptimizeForUnknown node, TContext ctx)
        {
            // Both OptimizeForUnknown and OptimizeForVariable fall back to the OptimizeForValue
            // hooks. Overriding one OptimizeForValue hook covers both kinds.
            this.VisitOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The OptimizeForValue being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 331, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeForUnknown(TSqlOptimizeForUnknown node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue BeforeChildren hook.
            this.BeforeChildrenOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 331, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeForUnknown(TSqlOptimizeForUnknown node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue AfterChildren hook.
            this.AfterChildrenOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called when the OptimizeForValue is entered.
        /// </summary>
        /// <param name="node">The OptimizeForValue being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 331, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeForUnknown(TSqlOptimizeForUnknown node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue Enter hook.
            this.EnterNodeOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called when the OptimizeForValue is exited.
        /// </summary>
        /// <param name="node">The OptimizeForValue being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 331, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeForUnknown(TSqlOptimizeForUnknown node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue Exit hook.
            this.ExitNodeOptimizeForValue(node, ctx);
        }

        #endregion
        #region TSqlOptimizeForVariable Methods

        /// <summary>
        /// Delegate called when the OptimizeForValue is visited.
        /// </summary>
        /// <param name="node">The OptimizeForValue being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 332, VisitorRequest.Visit)]
        protected virtual void VisitOptimizeForVariable(TSqlOptimizeForVariable node, TContext ctx)
        {
            // The node shares the OptimizeForValue Visit default with OptimizeForUnknown.
            this.VisitOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The OptimizeForValue being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 332, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeForVariable(TSqlOptimizeForVariable node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue BeforeChildren hook.
            this.BeforeChildrenOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 332, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeForVariable(TSqlOptimizeForVariable node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue AfterChildren hook.
            this.AfterChildrenOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called when the OptimizeForValue is entered.
        /// </summary>
        /// <param name="node">The OptimizeForValue being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 332, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeForVariable(TSqlOptimizeForVariable node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue Enter hook.
            this.EnterNodeOptimizeForValue(node, ctx);
        }

        /// <summary>
        /// Delegate called when the OptimizeForValue is exited.
        /// </summary>
        /// <param name="node">The OptimizeForValue being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 332, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeForVariable(TSqlOptimizeForVariable node, TContext ctx)
        {
            // The node forwards to the OptimizeForValue Exit hook.
            this.ExitNodeOptimizeForValue(node, ctx);
        }

        #endregion
        #region TSqlOptimizeForVariableItem Methods

        /// <summary>
        /// Delegate called when the Compound is visited.
        /// </summary>
        /// <param name="node">The Compound being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 333, VisitorRequest.Visit)]
        protected virtual void VisitOptimizeForVariableItem(TSqlOptimizeForVariableItem node, TContext ctx)
        {
            // A variable item is routed to the Compound hooks, not to the OptimizeForValue ones.
            // An override of VisitOptimizeForValue does not reach it.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The Compound being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 333, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimizeForVariableItem(TSqlOptimizeForVariableItem node, TContext ctx)
        {
            // The node forwards to the Compound BeforeChildren hook.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimizeForVariableItem(TSqlOptimizeForVariableItem node, TContext ctx)
        {
            // The node forwards to the Compound AfterChildren hook.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called when the Compound is entered.
        /// </summary>
        /// <param name="node">The Compound being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimizeForVariableItem(TSqlOptimizeForVariableItem node, TContext ctx)
        {
            // The node forwards to the Compound Enter hook.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Delegate called when the Compound is exited.
        /// </summary>
        /// <param name="node">The Compound being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimizeForVariableItem(TSqlOptimizeForVariableItem node, TContext ctx)
        {
            // The node forwards to the Compound Exit hook.
            this.ExitNodeCompound(node, ctx);
        }

        #endregion
        #region TSqlTableQueryHint Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 334, VisitorRequest.Visit)]
        protected virtual void VisitTableQueryHint(TSqlTableQueryHint node, TContext ctx)
        {
            // A TableQueryHint is a QueryHint, not a TableHint. Overrides of the TableHint hooks
            // do not see it.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableQueryHint(TSqlTableQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableQueryHint(TSqlTableQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableQueryHint(TSqlTableQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableQueryHint(TSqlTableQueryHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlUnionJoinHint Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 335, VisitorRequest.Visit)]
        protected virtual void VisitUnionJoinHint(TSqlUnionJoinHint node, TContext ctx)
        {
            // A UnionJoinHint defaults to the generic QueryHint Visit hook.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnionJoinHint(TSqlUnionJoinHint node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnionJoinHint(TSqlUnionJoinHint node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnionJoinHint(TSqlUnionJoinHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnionJoinHint(TSqlUnionJoinHint node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlUseHintName Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 336, VisitorRequest.Visit)]
        protected virtual void VisitUseHintName(TSqlUseHintName node, TContext ctx)
        {
            // A UseHintName defaults to the generic QueryHint Visit hook.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUseHintName(TSqlUseHintName node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUseHintName(TSqlUseHintName node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUseHintName(TSqlUseHintName node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUseHintName(TSqlUseHintName node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlUsePlanN Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 337, VisitorRequest.Visit)]
        protected virtual void VisitUsePlanN(TSqlUsePlanN node, TContext ctx)
        {
            // A UsePlanN defaults to the generic QueryHint Visit hook.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsePlanN(TSqlUsePlanN node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsePlanN(TSqlUsePlanN node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsePlanN(TSqlUsePlanN node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsePlanN(TSqlUsePlanN node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlQueryHintOption Methods

        /// <summary>
        /// Delegate called when the QueryHint is visited.
        /// </summary>
        /// <param name="node">The QueryHint being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 338, VisitorRequest.Visit)]
        protected virtual void VisitQueryHintOption(TSqlQueryHintOption node, TContext ctx)
        {
            // A QueryHintOption defaults to the generic QueryHint Visit hook.
            this.VisitQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The QueryHint being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 338, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryHintOption(TSqlQueryHintOption node, TContext ctx)
        {
            // The node forwards to the QueryHint BeforeChildren hook.
            this.BeforeChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 338, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryHintOption(TSqlQueryHintOption node, TContext ctx)
        {
            // The node forwards to the QueryHint AfterChildren hook.
            this.AfterChildrenQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is entered.
        /// </summary>
        /// <param name="node">The QueryHint being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 338, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryHintOption(TSqlQueryHintOption node, TContext ctx)
        {
            // The node forwards to the QueryHint Enter hook.
            this.EnterNodeQueryHint(node, ctx);
        }

        /// <summary>
        /// Delegate called when the QueryHint is exited.
        /// </summary>
        /// <param name="node">The QueryHint being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 338, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryHintOption(TSqlQueryHintOption node, TContext ctx)
        {
            // The node forwards to the QueryHint Exit hook.
            this.ExitNodeQueryHint(node, ctx);
        }

        #endregion
        #region TSqlInsertBodyStatement Methods

        /// <summary>
        /// Delegate called when the InsertStatementBody is visited.
        /// </summary>
        /// <param name="node">The InsertStatementBody being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 339, VisitorRequest.Visit)]
        protected virtual void VisitInsertBodyStatement(TSqlInsertBodyStatement node, TContext ctx)
        {
            // A T-SQL insert body falls back to the base-dialect InsertStatementBody hooks.
            // Conversions written for the base dialect therefore still apply unless this method is
            // overridden.
            this.VisitInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The InsertStatementBody being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 339, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertBodyStatement(TSqlInsertBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertStatementBody BeforeChildren hook.
            this.BeforeChildrenInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 339, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertBodyStatement(TSqlInsertBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertStatementBody AfterChildren hook.
            this.AfterChildrenInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertStatementBody is entered.
        /// </summary>
        /// <param name="node">The InsertStatementBody being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 339, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertBodyStatement(TSqlInsertBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertStatementBody Enter hook.
            this.EnterNodeInsertStatementBody(node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertStatementBody is exited.
        /// </summary>
        /// <param name="node">The InsertStatementBody being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 339, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertBodyStatement(TSqlInsertBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertStatementBody Exit hook.
            this.ExitNodeInsertStatementBody(node, ctx);
        }

        #endregion
        #region TSqlInsertIntoBodyStatement Methods

        /// <summary>
        /// Delegate called when the InsertIntoBody is visited.
        /// </summary>
        /// <param name="node">The InsertIntoBody being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 340, VisitorRequest.Visit)]
        protected virtual void VisitInsertIntoBodyStatement(TSqlInsertIntoBodyStatement node, TContext ctx)
        {
            // An insert-into body falls back to the base-dialect InsertIntoBody hooks, not to
            // InsertStatementBody.
            this.VisitInsertIntoBody(node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The InsertIntoBody being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 340, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertIntoBodyStatement(TSqlInsertIntoBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertIntoBody BeforeChildren hook.
            this.BeforeChildrenInsertIntoBody(node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 340, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertIntoBodyStatement(TSqlInsertIntoBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertIntoBody AfterChildren hook.
            this.AfterChildrenInsertIntoBody(node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertIntoBody is entered.
        /// </summary>
        /// <param name="node">The InsertIntoBody being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 340, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertIntoBodyStatement(TSqlInsertIntoBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertIntoBody Enter hook.
            this.EnterNodeInsertIntoBody(node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertIntoBody is exited.
        /// </summary>
        /// <param name="node">The InsertIntoBody being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 340, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertIntoBodyStatement(TSqlInsertIntoBodyStatement node, TContext ctx)
        {
            // The node forwards to the InsertIntoBody Exit hook.
            this.ExitNodeInsertIntoBody(node, ctx);
        }

        #endregion
        #region TSqlInsertIntoExecute Methods

        /// <summary>
        /// Delegate called when the InsertIntoValues is visited.
        /// </summary>
        /// <param name="node">The InsertIntoValues being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 341, VisitorRequest.Visit)]
        protected virtual void VisitInsertIntoExecute(TSqlInsertIntoExecute node, TContext ctx)
        {
            // The explicit cast fixes the target to the SqlInsertIntoValues overload. If the node
            // type also converts to a more specific overload, such as TSqlInsertIntoValues, the
            // cast stops the call from going there. This keeps the default routing in line with
            // the documented base kind.
            this.VisitInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The InsertIntoValues being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 341, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertIntoExecute(TSqlInsertIntoExecute node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues pins overload resolution to the base-dialect hook.
            // It does not go through any T-SQL-specific InsertIntoValues overload.
            this.BeforeChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 341, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertIntoExecute(TSqlInsertIntoExecute node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues binds this to the base-dialect AfterChildren hook. A
            // subclass override of that hook therefore also sees execute-style inserts.
            this.AfterChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertIntoValues is entered.
        /// </summary>
        /// <param name="node">The InsertIntoValues being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 341, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertIntoExecute(TSqlInsertIntoExecute node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues routes the Enter hook to the base-dialect overload,
            // not to another overload of the same name.
            this.EnterNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertIntoValues is exited.
        /// </summary>
        /// <param name="node">The InsertIntoValues being exited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertIntoExecute(TSqlInsertIntoExecute node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues binds this to the base-dialect Exit hook, so
            // overload resolution does not pick a T-SQL overload.
            this.ExitNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        #endregion
        #region TSqlInsertIntoValues Methods

        /// <summary>
        /// Delegate called when the InsertIntoValues is visited.
        /// </summary>
        /// <param name="node">The InsertIntoValues being visited.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 342, VisitorRequest.Visit)]
        protected virtual void VisitInsertIntoValues(TSqlInsertIntoValues node, TContext ctx)
        {
            // The cast matters. Without it, overload resolution would pick this same
            // TSqlInsertIntoValues overload as the best match, and the method would call itself
            // until the stack overflowed. Casting to SqlInsertIntoValues binds the call to the
            // base-dialect hook.
            this.VisitInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called before going deeper in the node subtree.
        /// </summary>
        /// <param name="node">The InsertIntoValues being entered again.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertIntoValues(TSqlInsertIntoValues node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues keeps this call from resolving back to this overload
            // and recursing without end. It hands the node to the base-dialect BeforeChildren
            // hook.
            this.BeforeChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called after visiting all the childs.
        /// </summary>
        /// <param name="node">The node to be visited alfter childs.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertIntoValues(TSqlInsertIntoValues node, TContext ctx)
        {
            // Without the cast, this call would pick the more specific TSqlInsertIntoValues
            // overload, which is this method. The cast sends it to the SqlInsertIntoValues hook
            // instead.
            this.AfterChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// Delegate called when the InsertIntoValues is entered.
        /// </summary>
        /// <param name="node">The InsertIntoValues being entered.</param>
        /// <param name="ctx">Context being passed as the traversal is done.</param>
        [DelegateRequest(1, 342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertIntoValues(TSqlInsertIntoValues node, TContext ctx)
        {
            // The cast to SqlInsertIntoValues is what stops this method from calling itself.
            // Removing it turns the default into unbounded recursion.
            this.EnterNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        #endregion
    }
}
