/*
 * Supplies overridable handlers for SQL syntax-tree traversal phases for grant nodes, grouping
 * elements, hierarchical query clauses, IF/ELSE statement parts and an insert column list. Every
 * method takes a node and a caller-supplied context and returns nothing. Each one only passes both
 * arguments, unchanged, to the handler of the same phase for a broader node category: Compound,
 * GroupingElement, HierarchicalQueryClauseItem, SelectBodyClause or Stat. A subclass can therefore
 * override one broad handler to affect many node types at once, or override one specific handler
 * to change a single type. Each method carries a DelegateRequest attribute naming its phase, and
 * the methods for one node type share the same second attribute argument.
 */
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;

    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Tagged for the BeforeChildren phase of SqlReferencesGrant. The body forwards to the
        /// Compound handler, so shared Compound behaviour reaches this node type without any code
        /// of its own here.
        /// </summary>
        [DelegateRequest(0, 363, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenReferencesGrant(SqlReferencesGrant node, TContext ctx) 
        {
            // An override that leaves out this call skips the Compound-level BeforeChildren work
            // for references grants only. The other grant types still reach that work through
            // their own handlers.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren counterpart of the handler above. It forwards to the Compound handler in
        /// the same way, with the node and the context unchanged.
        /// </summary>
        [DelegateRequest(0, 363, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenReferencesGrant(SqlReferencesGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode phase for SqlReferencesGrant. A subclass that wants to act on every grant kind
        /// in this file can override EnterNodeCompound once instead of overriding each grant
        /// handler.
        /// </summary>
        [DelegateRequest(0, 363, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeReferencesGrant(SqlReferencesGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode phase for SqlReferencesGrant, forwarded to the Compound handler like the other
        /// phases of this type.
        /// </summary>
        [DelegateRequest(0, 363, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeReferencesGrant(SqlReferencesGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The SqlSelectGrant handlers begin here. All five phases share one second attribute
        /// argument, and each forwards to the Compound handler of the matching phase.
        /// </summary>
        [DelegateRequest(0, 364, VisitorRequest.Visit)

        ]
        protected virtual void VisitSelectGrant(SqlSelectGrant node, TContext ctx)
        {
            // Visit maps to VisitCompound, so a select grant visited by a provider that overrides
            // nothing behaves exactly like any other compound node.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 364, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenSelectGrant(SqlSelectGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 364, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenSelectGrant(SqlSelectGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// For example, overriding EnterNodeCompound in a subclass also changes this path, because
        /// EnterNodeSelectGrant reaches it. That stops only if EnterNodeSelectGrant is itself
        /// overridden without a base call.
        /// </summary>
        [DelegateRequest(0, 364, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeSelectGrant(SqlSelectGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for select grants. It pairs with the EnterNode handler above, and both end at
        /// the Compound handlers.
        /// </summary>
        [DelegateRequest(0, 364, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeSelectGrant(SqlSelectGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlTableGrant handlers follow the same five-phase pattern as the grant types above. Each
        /// one forwards to the Compound handler of its phase.
        /// </summary>
        [DelegateRequest(0, 365, VisitorRequest.Visit)

        ]
        protected virtual void VisitTableGrant(SqlTableGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for table grants. Overriding only this method changes table grants
        /// without affecting select, trigger, update, user or view grants.
        /// </summary>
        [DelegateRequest(0, 365, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenTableGrant(SqlTableGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 365, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenTableGrant(SqlTableGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for table grants. Calling the base method from an override keeps the
        /// Compound-level EnterNode work running for this node type.
        /// </summary>
        [DelegateRequest(0, 365, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeTableGrant(SqlTableGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 365, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeTableGrant(SqlTableGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlTriggerGrant handlers route every phase to the Compound handlers, so trigger grants
        /// get the same default handling as the other grant kinds.
        /// </summary>
        [DelegateRequest(0, 366, VisitorRequest.Visit)

        ]
        protected virtual void VisitTriggerGrant(SqlTriggerGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 366, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenTriggerGrant(SqlTriggerGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 366, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenTriggerGrant(SqlTriggerGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for trigger grants. The node is passed to EnterNodeCompound as the same
        /// object, so a Compound handler can still test its concrete type if it needs to.
        /// </summary>
        [DelegateRequest(0, 366, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeTriggerGrant(SqlTriggerGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 366, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeTriggerGrant(SqlTriggerGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlUpdateGrant handlers, again one per phase, each forwarding to the Compound handler of
        /// that phase.
        /// </summary>
        [DelegateRequest(0, 367, VisitorRequest.Visit)

        ]
        protected virtual void VisitUpdateGrant(SqlUpdateGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 367, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenUpdateGrant(SqlUpdateGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for update grants. An override that needs both its own work and the shared
        /// Compound work should call this base method.
        /// </summary>
        [DelegateRequest(0, 367, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenUpdateGrant(SqlUpdateGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 367, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeUpdateGrant(SqlUpdateGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 367, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeUpdateGrant(SqlUpdateGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlUserGrant handlers use the same Compound forwarding. Overriding one of them affects
        /// user grants alone.
        /// </summary>
        [DelegateRequest(0, 368, VisitorRequest.Visit)

        ]
        protected virtual void VisitUserGrant(SqlUserGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 368, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenUserGrant(SqlUserGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 368, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenUserGrant(SqlUserGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode for user grants. It goes straight to EnterNodeCompound, with no intermediate
        /// grant-level handler in between.
        /// </summary>
        [DelegateRequest(0, 368, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeUserGrant(SqlUserGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 368, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeUserGrant(SqlUserGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlViewGrant is the last grant type in this file. Like the others, it adds no behaviour
        /// of its own and only routes each phase to the Compound handlers.
        /// </summary>
        [DelegateRequest(0, 369, VisitorRequest.Visit)

        ]
        protected virtual void VisitViewGrant(SqlViewGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 369, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenViewGrant(SqlViewGrant node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 369, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenViewGrant(SqlViewGrant node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 369, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeViewGrant(SqlViewGrant node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitNode for view grants, closing the grant group. None of the grant handlers read or
        /// change the context themselves.
        /// </summary>
        [DelegateRequest(0, 369, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeViewGrant(SqlViewGrant node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Grouping nodes forward to the GroupingElement handlers rather than Compound. An override
        /// of a GroupingElement handler therefore covers the empty grouping set, grouping
        /// expressions and grouping sets together.
        /// </summary>
        [DelegateRequest(0, 370, VisitorRequest.Visit)

        ]
        protected virtual void VisitEmptyGroupingSet(SqlEmptyGroupingSet node, TContext ctx)
        {
            // An empty grouping set takes the same path as the other grouping elements. Any
            // special treatment for it has to come from overriding this method.
            this.VisitGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 370, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenEmptyGroupingSet(SqlEmptyGroupingSet node, TContext ctx) 
        {
            this.BeforeChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 370, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenEmptyGroupingSet(SqlEmptyGroupingSet node, TContext ctx) 
        {
            this.AfterChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 370, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeEmptyGroupingSet(SqlEmptyGroupingSet node, TContext ctx) 
        {
            this.EnterNodeGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 370, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeEmptyGroupingSet(SqlEmptyGroupingSet node, TContext ctx) 
        {
            this.ExitNodeGroupingElement(node, ctx);
        }

        /// <summary>
        /// SqlGroupingExpr handlers, each forwarding to the GroupingElement handler of the same
        /// phase.
        /// </summary>
        [DelegateRequest(0, 371, VisitorRequest.Visit)

        ]
        protected virtual void VisitGroupingExpr(SqlGroupingExpr node, TContext ctx)
        {
            this.VisitGroupingElement(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for grouping expressions. Overriding here affects only this grouping
        /// kind, leaving empty grouping sets and grouping sets on the shared path.
        /// </summary>
        [DelegateRequest(0, 371, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenGroupingExpr(SqlGroupingExpr node, TContext ctx) 
        {
            this.BeforeChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 371, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenGroupingExpr(SqlGroupingExpr node, TContext ctx) 
        {
            this.AfterChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 371, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeGroupingExpr(SqlGroupingExpr node, TContext ctx) 
        {
            this.EnterNodeGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 371, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeGroupingExpr(SqlGroupingExpr node, TContext ctx) 
        {
            this.ExitNodeGroupingElement(node, ctx);
        }

        /// <summary>
        /// SqlGroupingSets handlers complete the grouping group, with the same GroupingElement
        /// forwarding as the two types above.
        /// </summary>
        [DelegateRequest(0, 372, VisitorRequest.Visit)

        ]
        protected virtual void VisitGroupingSets(SqlGroupingSets node, TContext ctx)
        {
            this.VisitGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 372, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenGroupingSets(SqlGroupingSets node, TContext ctx) 
        {
            this.BeforeChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 372, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenGroupingSets(SqlGroupingSets node, TContext ctx) 
        {
            this.AfterChildrenGroupingElement(node, ctx);
        }

        [DelegateRequest(0, 372, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeGroupingSets(SqlGroupingSets node, TContext ctx) 
        {
            this.EnterNodeGroupingElement(node, ctx);
        }

        /// <summary>
        /// ExitNode for grouping sets. Overriding ExitNodeGroupingElement reaches this node type
        /// through this call.
        /// </summary>
        [DelegateRequest(0, 372, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeGroupingSets(SqlGroupingSets node, TContext ctx) 
        {
            this.ExitNodeGroupingElement(node, ctx);
        }

        /// <summary>
        /// SqlConnectBy and SqlStartWith both forward to the HierarchicalQueryClauseItem handlers.
        /// This gives the two clause items one shared point of customisation per phase.
        /// </summary>
        [DelegateRequest(0, 373, VisitorRequest.Visit)

        ]
        protected virtual void VisitConnectBy(SqlConnectBy node, TContext ctx)
        {
            this.VisitHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 373, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenConnectBy(SqlConnectBy node, TContext ctx) 
        {
            this.BeforeChildrenHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 373, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenConnectBy(SqlConnectBy node, TContext ctx) 
        {
            this.AfterChildrenHierarchicalQueryClauseItem(node, ctx);
        }

        /// <summary>
        /// EnterNode for connect-by items. An override here runs for SqlConnectBy only, while
        /// start-with items keep the shared item handler.
        /// </summary>
        [DelegateRequest(0, 373, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeConnectBy(SqlConnectBy node, TContext ctx) 
        {
            this.EnterNodeHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 373, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeConnectBy(SqlConnectBy node, TContext ctx) 
        {
            this.ExitNodeHierarchicalQueryClauseItem(node, ctx);
        }

        /// <summary>
        /// The enclosing hierarchical query clause goes up one level differently from its items: it
        /// forwards to the SelectBodyClause handlers. Overriding a HierarchicalQueryClauseItem
        /// handler therefore does not affect this node.
        /// </summary>
        [DelegateRequest(0, 374, VisitorRequest.Visit)

        ]
        protected virtual void VisitHierarchicalQueryClause(SqlHierarchicalQueryClause node, TContext ctx)
        {
            this.VisitSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 374, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenHierarchicalQueryClause(SqlHierarchicalQueryClause node, TContext ctx) 
        {
            this.BeforeChildrenSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 374, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenHierarchicalQueryClause(SqlHierarchicalQueryClause node, TContext ctx) 
        {
            this.AfterChildrenSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// EnterNode for the hierarchical query clause. The SelectBodyClause handler it calls is
        /// where shared handling for this kind of clause can be placed.
        /// </summary>
        [DelegateRequest(0, 374, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeHierarchicalQueryClause(SqlHierarchicalQueryClause node, TContext ctx) 
        {
            this.EnterNodeSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 374, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeHierarchicalQueryClause(SqlHierarchicalQueryClause node, TContext ctx) 
        {
            this.ExitNodeSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// SqlStartWith handlers, forwarding each phase to the HierarchicalQueryClauseItem handler
        /// exactly like the connect-by handlers above.
        /// </summary>
        [DelegateRequest(0, 375, VisitorRequest.Visit)

        ]
        protected virtual void VisitStartWith(SqlStartWith node, TContext ctx)
        {
            this.VisitHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 375, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenStartWith(SqlStartWith node, TContext ctx) 
        {
            this.BeforeChildrenHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 375, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenStartWith(SqlStartWith node, TContext ctx) 
        {
            this.AfterChildrenHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 375, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeStartWith(SqlStartWith node, TContext ctx) 
        {
            this.EnterNodeHierarchicalQueryClauseItem(node, ctx);
        }

        [DelegateRequest(0, 375, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeStartWith(SqlStartWith node, TContext ctx) 
        {
            this.ExitNodeHierarchicalQueryClauseItem(node, ctx);
        }

        /// <summary>
        /// SqlBaseIf forwards each phase to the Stat handlers, so the if node takes part in
        /// whatever generic statement handling a subclass defines there.
        /// </summary>
        [DelegateRequest(0, 376, VisitorRequest.Visit)

        ]
        protected virtual void VisitBaseIf(SqlBaseIf node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateRequest(0, 376, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenBaseIf(SqlBaseIf node, TContext ctx) 
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 376, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenBaseIf(SqlBaseIf node, TContext ctx) 
        {
            this.AfterChildrenStat(node, ctx);
        }

        /// <summary>
        /// EnterNode for the base if node. Any node type whose handler forwards here, such as
        /// SqlIfStatement below, also ends up at EnterNodeStat.
        /// </summary>
        [DelegateRequest(0, 376, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeBaseIf(SqlBaseIf node, TContext ctx) 
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateRequest(0, 376, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeBaseIf(SqlBaseIf node, TContext ctx) 
        {
            this.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Unlike SqlBaseIf, the else branch forwards to Compound, not Stat. Stat-level overrides
        /// therefore do not reach SqlElse nodes through this chain.
        /// </summary>
        [DelegateRequest(0, 377, VisitorRequest.Visit)

        ]
        protected virtual void VisitElse(SqlElse node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 377, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenElse(SqlElse node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 377, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenElse(SqlElse node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 377, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeElse(SqlElse node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 377, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeElse(SqlElse node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlElseIf handlers also go to the Compound handlers. An else-if branch is handled like
        /// an else branch unless one of these methods is overridden.
        /// </summary>
        [DelegateRequest(0, 378, VisitorRequest.Visit)

        ]
        protected virtual void VisitElseIf(SqlElseIf node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 378, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenElseIf(SqlElseIf node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 378, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenElseIf(SqlElseIf node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 378, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeElseIf(SqlElseIf node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 378, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeElseIf(SqlElseIf node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlElseIfStartDefinition handlers, one per phase, each forwarding to the Compound
        /// handler.
        /// </summary>
        [DelegateRequest(0, 379, VisitorRequest.Visit)

        ]
        protected virtual void VisitElseIfStartDefinition(SqlElseIfStartDefinition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 379, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenElseIfStartDefinition(SqlElseIfStartDefinition node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 379, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenElseIfStartDefinition(SqlElseIfStartDefinition node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 379, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeElseIfStartDefinition(SqlElseIfStartDefinition node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 379, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeElseIfStartDefinition(SqlElseIfStartDefinition node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlElsIfStartDefinition has its own attribute argument, separate from the ElseIf start
        /// definition above, though both forward to the same Compound handlers. Either one can be
        /// overridden without touching the other.
        /// </summary>
        [DelegateRequest(0, 380, VisitorRequest.Visit)

        ]
        protected virtual void VisitElsIfStartDefinition(SqlElsIfStartDefinition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 380, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenElsIfStartDefinition(SqlElsIfStartDefinition node, TContext ctx) 
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 380, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenElsIfStartDefinition(SqlElsIfStartDefinition node, TContext ctx) 
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 380, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeElsIfStartDefinition(SqlElsIfStartDefinition node, TContext ctx) 
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 380, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeElsIfStartDefinition(SqlElsIfStartDefinition node, TContext ctx) 
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// This is a two-step chain: SqlIfStatement forwards to the BaseIf handler, which in turn
        /// forwards to Stat. For example, VisitIfStatement calls VisitBaseIf, which calls
        /// VisitStat, so an override at any of the three levels changes how an IF statement is
        /// visited.
        /// </summary>
        [DelegateRequest(0, 381, VisitorRequest.Visit)

        ]
        protected virtual void VisitIfStatement(SqlIfStatement node, TContext ctx)
        {
            this.VisitBaseIf(node, ctx);
        }

        [DelegateRequest(0, 381, VisitorRequest.BeforeChildren)

        ]
        protected virtual void BeforeChildrenIfStatement(SqlIfStatement node, TContext ctx) 
        {
            this.BeforeChildrenBaseIf(node, ctx);
        }

        [DelegateRequest(0, 381, VisitorRequest.AfterChildren)

        ]
        protected virtual void AfterChildrenIfStatement(SqlIfStatement node, TContext ctx) 
        {
            this.AfterChildrenBaseIf(node, ctx);
        }

        /// <summary>
        /// An override of EnterNodeBaseIf that leaves out its base call stops IF statements from
        /// reaching EnterNodeStat, even though EnterNodeIfStatement itself is untouched.
        /// </summary>
        [DelegateRequest(0, 381, VisitorRequest.EnterNode)

        ]
        protected virtual void EnterNodeIfStatement(SqlIfStatement node, TContext ctx) 
        {
            this.EnterNodeBaseIf(node, ctx);
        }

        /// <summary>
        /// ExitNode for IF statements follows the same two-step chain, through ExitNodeBaseIf and
        /// then ExitNodeStat.
        /// </summary>
        [DelegateRequest(0, 381, VisitorRequest.ExitNode)

        ]
        protected virtual void ExitNodeIfStatement(SqlIfStatement node, TContext ctx) 
        {
            this.ExitNodeBaseIf(node, ctx);
        }

        /// <summary>
        /// Only the Visit phase for SqlInsertColumnList appears in this file. It forwards to
        /// VisitCompound, the same way the grant handlers do.
        /// </summary>
        [DelegateRequest(0, 382, VisitorRequest.Visit)

        ]
        protected virtual void VisitInsertColumnList(SqlInsertColumnList node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

    }
}
