#pragma warning disable
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

#pragma warning restore

namespace Miberia.Ora.Sql.Ast {
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The second attribute argument, 1268, is shared by every hook for
        /// OraMonitoringNoMonitoringKeyword. Each node type in this class has its own value, one
        /// higher than the type before it. Request value 1 is used on every before-children hook
        /// here.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1268, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraMonitoringNoMonitoringKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenMonitoringNoMonitoringKeyword(OraMonitoringNoMonitoringKeyword node, TContext ctx)
        {
            // The default passes the node to the general keyword hook. An override that skips the
            // base call removes keyword-wide before-children handling for this node type only.
            BeforeChildrenKeyword(node, ctx);
        }         

        
        /// <summary>
        /// Request value 4 is used on every after-children hook in this class.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1268, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraMonitoringNoMonitoringKeyword'.
        /// </summary>
        protected virtual void AfterChildrenMonitoringNoMonitoringKeyword(OraMonitoringNoMonitoringKeyword node, TContext ctx)
        {
            // The default defers to the general keyword hook, so shared after-children behaviour
            // stays in one place.
            AfterChildrenKeyword(node, ctx);
        }


        /// <summary>
        /// Request value 8 is used on every enter-node hook in this class.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1268, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraMonitoringNoMonitoringKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeMonitoringNoMonitoringKeyword(OraMonitoringNoMonitoringKeyword node, TContext ctx)
        {
            // Enter and exit defaults both defer to the keyword hooks. Keep them paired when
            // overriding, so any state that the enter step sets up in ctx is also handled on exit.
            EnterNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Request value 16 is used on every exit-node hook in this class. The request values 1, 2,
        /// 4, 8 and 16 are distinct powers of two, one per hook kind.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1268, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraMonitoringNoMonitoringKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeMonitoringNoMonitoringKeyword(OraMonitoringNoMonitoringKeyword node, TContext ctx)
        {
            // The default mirrors EnterNodeMonitoringNoMonitoringKeyword by calling the
            // keyword-level exit hook.
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// Request value 2 is used on every visit hook in this class. 1269 ties the five
        /// OraMutableImmutableKeyword hooks together. Changing it on one hook alone would split
        /// them from their siblings.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1269, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraMutableImmutableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitMutableImmutableKeyword(OraMutableImmutableKeyword node, TContext ctx)
        {
            // Passing the node as a keyword reaches VisitKeyword without a cast, unlike the
            // operator hooks, which cast to SqlAtom.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1269, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraMutableImmutableKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenMutableImmutableKeyword(OraMutableImmutableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level before-children hook.
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1269, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraMutableImmutableKeyword'.
        /// </summary>
        protected virtual void AfterChildrenMutableImmutableKeyword(OraMutableImmutableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level after-children hook.
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1269, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraMutableImmutableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeMutableImmutableKeyword(OraMutableImmutableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level enter hook. Pair it with the exit hook when
            // overriding.
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1269, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraMutableImmutableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeMutableImmutableKeyword(OraMutableImmutableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level exit hook.
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1270 is shared by all five hooks for OraNoBadDiscardLogfileKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1270, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraNoBadDiscardLogfileKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitNoBadDiscardLogfileKeyword(OraNoBadDiscardLogfileKeyword node, TContext ctx)
        {
            // The default sends the node to the general keyword visit hook.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1270, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraNoBadDiscardLogfileKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenNoBadDiscardLogfileKeyword(OraNoBadDiscardLogfileKeyword node, TContext ctx)
        {
            // Without this call, keyword-wide before-children handling is lost for this node type.
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1270, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraNoBadDiscardLogfileKeyword'.
        /// </summary>
        protected virtual void AfterChildrenNoBadDiscardLogfileKeyword(OraNoBadDiscardLogfileKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level after-children hook.
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1270, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraNoBadDiscardLogfileKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeNoBadDiscardLogfileKeyword(OraNoBadDiscardLogfileKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level enter hook.
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1270, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraNoBadDiscardLogfileKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeNoBadDiscardLogfileKeyword(OraNoBadDiscardLogfileKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level exit hook.
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1271 is shared by all five hooks for OraNonEditionableKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1271, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraNonEditionableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitNonEditionableKeyword(OraNonEditionableKeyword node, TContext ctx)
        {
            // The default sends the node to the general keyword visit hook.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1271, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraNonEditionableKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenNonEditionableKeyword(OraNonEditionableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level before-children hook.
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1271, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraNonEditionableKeyword'.
        /// </summary>
        protected virtual void AfterChildrenNonEditionableKeyword(OraNonEditionableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level after-children hook.
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1271, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraNonEditionableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeNonEditionableKeyword(OraNonEditionableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level enter hook.
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1271, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraNonEditionableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeNonEditionableKeyword(OraNonEditionableKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level exit hook.
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1272 is shared by all five hooks for OraNullifNoNullifDefaultifKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1272, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraNullifNoNullifDefaultifKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitNullifNoNullifDefaultifKeyword(OraNullifNoNullifDefaultifKeyword node, TContext ctx)
        {
            // The default sends the node to the general keyword visit hook.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1272, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraNullifNoNullifDefaultifKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenNullifNoNullifDefaultifKeyword(OraNullifNoNullifDefaultifKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1272, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraNullifNoNullifDefaultifKeyword'.
        /// </summary>
        protected virtual void AfterChildrenNullifNoNullifDefaultifKeyword(OraNullifNoNullifDefaultifKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1272, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraNullifNoNullifDefaultifKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeNullifNoNullifDefaultifKeyword(OraNullifNoNullifDefaultifKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1272, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraNullifNoNullifDefaultifKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeNullifNoNullifDefaultifKeyword(OraNullifNoNullifDefaultifKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1273 is shared by all five hooks for OraObjectNameKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1273, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraObjectNameKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitObjectNameKeyword(OraObjectNameKeyword node, TContext ctx)
        {
            // The default sends the node to the general keyword visit hook.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1273, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraObjectNameKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenObjectNameKeyword(OraObjectNameKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1273, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraObjectNameKeyword'.
        /// </summary>
        protected virtual void AfterChildrenObjectNameKeyword(OraObjectNameKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1273, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraObjectNameKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeObjectNameKeyword(OraObjectNameKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1273, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraObjectNameKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeObjectNameKeyword(OraObjectNameKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1274 is shared by all five hooks for OraOnlyOrWriteKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1274, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraOnlyOrWriteKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitOnlyOrWriteKeyword(OraOnlyOrWriteKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1274, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraOnlyOrWriteKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenOnlyOrWriteKeyword(OraOnlyOrWriteKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1274, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraOnlyOrWriteKeyword'.
        /// </summary>
        protected virtual void AfterChildrenOnlyOrWriteKeyword(OraOnlyOrWriteKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1274, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraOnlyOrWriteKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeOnlyOrWriteKeyword(OraOnlyOrWriteKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1274, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraOnlyOrWriteKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeOnlyOrWriteKeyword(OraOnlyOrWriteKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// All five OraOperator hooks carry the same second attribute argument, 1275, and differ
        /// only in the VisitorRequest value. The method name tells which hook each value requests.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1275, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraOperator'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitOperator(OraOperator node, TContext ctx)
        {
            // OraOperator falls back to the atom hooks rather than the keyword hooks. The explicit
            // cast to SqlAtom picks the SqlAtom overload of VisitAtom, so an override of the
            // general atom hook also sees operators unless this method is overridden.
            VisitAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1275, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraOperator'.
        /// </summary>
        protected virtual void BeforeChildrenOperator(OraOperator node, TContext ctx)
        {
            // The cast routes to the SqlAtom overload, so the atom-level before-children handling
            // applies to operators by default. Overriding this method replaces that default for
            // OraOperator only.
            BeforeChildrenAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1275, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraOperator'.
        /// </summary>
        protected virtual void AfterChildrenOperator(OraOperator node, TContext ctx)
        {
            // The cast routes to the SqlAtom overload, so the atom-level after-children handling
            // applies to operators by default.
            AfterChildrenAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1275, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraOperator'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeOperator(OraOperator node, TContext ctx)
        {
            // The cast selects the SqlAtom overload of EnterNodeAtom. An override that skips the
            // base call leaves out the general atom enter handling for operators.
            EnterNodeAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1275, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraOperator'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeOperator(OraOperator node, TContext ctx)
        {
            // The cast selects the SqlAtom overload of ExitNodeAtom. An override that drops it
            // should also drop the matching enter call, so paired enter and exit work stays
            // balanced.
            ExitNodeAtom((Miberia.AnsiSql.AST.SqlAtom)node, ctx);
        }


        /// <summary>
        /// 1276 is shared by all five hooks for OraOrderClusterKeyword. The sequence continues
        /// after the operator's 1275, so operators and keywords are numbered in one series.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1276, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraOrderClusterKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitOrderClusterKeyword(OraOrderClusterKeyword node, TContext ctx)
        {
            // This returns to keyword dispatch after the atom-based OraOperator hooks above.
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1276, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraOrderClusterKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenOrderClusterKeyword(OraOrderClusterKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1276, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraOrderClusterKeyword'.
        /// </summary>
        protected virtual void AfterChildrenOrderClusterKeyword(OraOrderClusterKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1276, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraOrderClusterKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeOrderClusterKeyword(OraOrderClusterKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1276, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraOrderClusterKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeOrderClusterKeyword(OraOrderClusterKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1277 is shared by all five hooks for OraOverridingOrFinalOrInstantiableKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1277, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraOverridingOrFinalOrInstantiableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitOverridingOrFinalOrInstantiableKeyword(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1277, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraOverridingOrFinalOrInstantiableKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenOverridingOrFinalOrInstantiableKeyword(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1277, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraOverridingOrFinalOrInstantiableKeyword'.
        /// </summary>
        protected virtual void AfterChildrenOverridingOrFinalOrInstantiableKeyword(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1277, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraOverridingOrFinalOrInstantiableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodeOverridingOrFinalOrInstantiableKeyword(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1277, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraOverridingOrFinalOrInstantiableKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodeOverridingOrFinalOrInstantiableKeyword(OraOverridingOrFinalOrInstantiableKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1278 is shared by all five hooks for OraPartitionSubpartitionKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1278, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPartitionSubpartitionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPartitionSubpartitionKeyword(OraPartitionSubpartitionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1278, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPartitionSubpartitionKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPartitionSubpartitionKeyword(OraPartitionSubpartitionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1278, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPartitionSubpartitionKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPartitionSubpartitionKeyword(OraPartitionSubpartitionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1278, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPartitionSubpartitionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePartitionSubpartitionKeyword(OraPartitionSubpartitionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1278, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPartitionSubpartitionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePartitionSubpartitionKeyword(OraPartitionSubpartitionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1279 is shared by all five hooks for OraPartialOrFullKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1279, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPartialOrFullKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPartialOrFullKeyword(OraPartialOrFullKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1279, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPartialOrFullKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPartialOrFullKeyword(OraPartialOrFullKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1279, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPartialOrFullKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPartialOrFullKeyword(OraPartialOrFullKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1279, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPartialOrFullKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePartialOrFullKeyword(OraPartialOrFullKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1279, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPartialOrFullKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePartialOrFullKeyword(OraPartialOrFullKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1280 is shared by all five hooks for OraPhysicalAttributeTypeKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1280, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPhysicalAttributeTypeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPhysicalAttributeTypeKeyword(OraPhysicalAttributeTypeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1280, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPhysicalAttributeTypeKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPhysicalAttributeTypeKeyword(OraPhysicalAttributeTypeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1280, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPhysicalAttributeTypeKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPhysicalAttributeTypeKeyword(OraPhysicalAttributeTypeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1280, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPhysicalAttributeTypeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePhysicalAttributeTypeKeyword(OraPhysicalAttributeTypeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1280, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPhysicalAttributeTypeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePhysicalAttributeTypeKeyword(OraPhysicalAttributeTypeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1281 is shared by all five hooks for OraPlFunctionDescriptionKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1281, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPlFunctionDescriptionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPlFunctionDescriptionKeyword(OraPlFunctionDescriptionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1281, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPlFunctionDescriptionKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPlFunctionDescriptionKeyword(OraPlFunctionDescriptionKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1281, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPlFunctionDescriptionKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPlFunctionDescriptionKeyword(OraPlFunctionDescriptionKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1281, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPlFunctionDescriptionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePlFunctionDescriptionKeyword(OraPlFunctionDescriptionKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1281, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPlFunctionDescriptionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePlFunctionDescriptionKeyword(OraPlFunctionDescriptionKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1282 is shared by all five hooks for OraPrecheckOrNoPrecheckKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1282, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPrecheckOrNoPrecheckKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPrecheckOrNoPrecheckKeyword(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1282, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPrecheckOrNoPrecheckKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPrecheckOrNoPrecheckKeyword(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1282, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPrecheckOrNoPrecheckKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPrecheckOrNoPrecheckKeyword(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1282, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPrecheckOrNoPrecheckKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePrecheckOrNoPrecheckKeyword(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1282, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPrecheckOrNoPrecheckKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePrecheckOrNoPrecheckKeyword(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1283 is shared by all five hooks for OraPreservePurgeKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1283, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPreservePurgeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPreservePurgeKeyword(OraPreservePurgeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1283, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPreservePurgeKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPreservePurgeKeyword(OraPreservePurgeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1283, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPreservePurgeKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPreservePurgeKeyword(OraPreservePurgeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1283, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPreservePurgeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePreservePurgeKeyword(OraPreservePurgeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1283, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPreservePurgeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePreservePurgeKeyword(OraPreservePurgeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1284 is shared by all five hooks for OraPrivilegeKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1284, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraPrivilegeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitPrivilegeKeyword(OraPrivilegeKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1284, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraPrivilegeKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenPrivilegeKeyword(OraPrivilegeKeyword node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }         

        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1284, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]     
        /// <summary>
        /// Does something after doing the children of of node 'OraPrivilegeKeyword'.
        /// </summary>
        protected virtual void AfterChildrenPrivilegeKeyword(OraPrivilegeKeyword node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1284, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]     
        /// <summary>
        /// Visitor to enter node for 'OraPrivilegeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void EnterNodePrivilegeKeyword(OraPrivilegeKeyword node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1284, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]     
        /// <summary>
        /// Visitor to exit node 'OraPrivilegeKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void ExitNodePrivilegeKeyword(OraPrivilegeKeyword node, TContext ctx)
        {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// 1285 is shared by all hooks for OraProcedureOrFunctionKeyword. Only the visit and
        /// before-children hooks for it appear in this part of the class.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1285, Zenletia.Common.Visitor.VisitorRequest.Visit)]     
        /// <summary>
        /// Visitor to Node 'OraProcedureOrFunctionKeyword'.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        /// <param name="ctx"> A given context.</param>
        protected virtual void VisitProcedureOrFunctionKeyword(OraProcedureOrFunctionKeyword node, TContext ctx)
        {
            VisitKeyword(node, ctx);
        }


        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 1285, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]     
        /// <summary>
        /// Does something before doing the children of the node 'OraProcedureOrFunctionKeyword'.
        /// </summary>
        protected virtual void BeforeChildrenProcedureOrFunctionKeyword(OraProcedureOrFunctionKeyword node, TContext ctx)
        {
            // The default defers to the keyword-level before-children hook, as for every other
            // keyword type here.
            BeforeChildrenKeyword(node, ctx);
        }
    }
}
