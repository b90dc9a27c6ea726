namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>Implements visits to SizeClauseKeyword nodes in pre-order</summary>
        /// <param name="node">The target SizeClauseKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1303, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSizeClauseKeyword(OraSizeClauseKeyword node, TContext ctx)
        {
            // Every hook here forwards to the shared keyword step for its visitor request. A
            // derived visitor can change all keyword kinds at once by overriding
            // BeforeChildrenKeyword, or change one kind by overriding this method.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SizeClauseKeyword nodes in post-order</summary>
        /// <param name="node">The target SizeClauseKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1303, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSizeClauseKeyword(OraSizeClauseKeyword node, TContext ctx)
        {
            // The post-order counterpart of BeforeChildrenKeyword. Work the pre-order step puts in
            // the context is expected to be closed here, so override both or neither.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SizeClauseKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target SizeClauseKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1303, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSizeClauseKeyword(OraSizeClauseKeyword node, TContext ctx)
        {
            // The DelegateRequest attribute above ties this method to the node kind and request.
            // Its parameter type must stay the node class for that kind, or the delegate cannot be
            // bound.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to SizeClauseKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target SizeClauseKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1303, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSizeClauseKeyword(OraSizeClauseKeyword node, TContext ctx)
        {
            // Exit pairs with EnterNodeKeyword. Keep both on the same handling so the context
            // stays balanced.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to SortOrNoSortKeyword node</summary>
        /// <param name="node">The target SortOrNoSortKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1304, VisitorRequest.Visit)]
        protected virtual void VisitSortOrNoSortKeyword(OraSortOrNoSortKeyword node, TContext ctx)
        {
            // The Visit request hands on to the generic keyword visit. This kind has no behaviour
            // of its own unless a derived visitor overrides it.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to SortOrNoSortKeyword nodes in pre-order</summary>
        /// <param name="node">The target SortOrNoSortKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1304, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSortOrNoSortKeyword(OraSortOrNoSortKeyword node, TContext ctx)
        {
            // Forwards to the shared pre-order keyword step, so SortOrNoSortKeyword behaves like
            // any other keyword.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SortOrNoSortKeyword nodes in post-order</summary>
        /// <param name="node">The target SortOrNoSortKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1304, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSortOrNoSortKeyword(OraSortOrNoSortKeyword node, TContext ctx)
        {
            // Pairs with BeforeChildrenKeyword for this kind.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SortOrNoSortKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target SortOrNoSortKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1304, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSortOrNoSortKeyword(OraSortOrNoSortKeyword node, TContext ctx)
        {
            // Forwards to the shared enter step. Overriding here affects only SortOrNoSortKeyword.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to SortOrNoSortKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target SortOrNoSortKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1304, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSortOrNoSortKeyword(OraSortOrNoSortKeyword node, TContext ctx)
        {
            // Pairs with the enter step above. Keep both on the same handling.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to SpatialTypesKeyword node</summary>
        /// <param name="node">The target SpatialTypesKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1305, VisitorRequest.Visit)]
        protected virtual void VisitSpatialTypesKeyword(OraSpatialTypesKeyword node, TContext ctx)
        {
            // The generic keyword visit. Override it here for handling specific to
            // SpatialTypesKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to SpatialTypesKeyword nodes in pre-order</summary>
        /// <param name="node">The target SpatialTypesKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1305, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSpatialTypesKeyword(OraSpatialTypesKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SpatialTypesKeyword nodes in post-order</summary>
        /// <param name="node">The target SpatialTypesKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1305, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSpatialTypesKeyword(OraSpatialTypesKeyword node, TContext ctx)
        {
            // Shared post-order keyword step. It pairs with the pre-order step above.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SpatialTypesKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target SpatialTypesKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1305, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSpatialTypesKeyword(OraSpatialTypesKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to SpatialTypesKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target SpatialTypesKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1305, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSpatialTypesKeyword(OraSpatialTypesKeyword node, TContext ctx)
        {
            // Shared exit step. It pairs with the enter step above.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to SqlPercentKeyword node</summary>
        /// <param name="node">The target SqlPercentKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1306, VisitorRequest.Visit)]
        protected virtual void VisitSqlPercentKeyword(OraSqlPercentKeyword node, TContext ctx)
        {
            // The generic keyword visit. The node type and the DelegateRequest kind must name the
            // same keyword, or the binding fails.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to SqlPercentKeyword nodes in pre-order</summary>
        /// <param name="node">The target SqlPercentKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1306, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSqlPercentKeyword(OraSqlPercentKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SqlPercentKeyword nodes in post-order</summary>
        /// <param name="node">The target SqlPercentKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1306, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSqlPercentKeyword(OraSqlPercentKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to SqlPercentKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target SqlPercentKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1306, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSqlPercentKeyword(OraSqlPercentKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to SqlPercentKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target SqlPercentKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1306, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSqlPercentKeyword(OraSqlPercentKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to StrictLaxKeyword node</summary>
        /// <param name="node">The target StrictLaxKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1307, VisitorRequest.Visit)]
        protected virtual void VisitStrictLaxKeyword(OraStrictLaxKeyword node, TContext ctx)
        {
            // The generic keyword visit for StrictLaxKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to StrictLaxKeyword nodes in pre-order</summary>
        /// <param name="node">The target StrictLaxKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1307, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStrictLaxKeyword(OraStrictLaxKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to StrictLaxKeyword nodes in post-order</summary>
        /// <param name="node">The target StrictLaxKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1307, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStrictLaxKeyword(OraStrictLaxKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to StrictLaxKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target StrictLaxKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1307, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStrictLaxKeyword(OraStrictLaxKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to StrictLaxKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target StrictLaxKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1307, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStrictLaxKeyword(OraStrictLaxKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to TableScopeKeyword node</summary>
        /// <param name="node">The target TableScopeKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1308, VisitorRequest.Visit)]
        protected virtual void VisitTableScopeKeyword(OraTableScopeKeyword node, TContext ctx)
        {
            // The generic keyword visit for TableScopeKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to TableScopeKeyword nodes in pre-order</summary>
        /// <param name="node">The target TableScopeKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1308, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableScopeKeyword(OraTableScopeKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TableScopeKeyword nodes in post-order</summary>
        /// <param name="node">The target TableScopeKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1308, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableScopeKeyword(OraTableScopeKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TableScopeKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target TableScopeKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1308, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableScopeKeyword(OraTableScopeKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to TableScopeKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target TableScopeKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1308, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableScopeKeyword(OraTableScopeKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to TdoStructKeyword node</summary>
        /// <param name="node">The target TdoStructKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1309, VisitorRequest.Visit)]
        protected virtual void VisitTdoStructKeyword(OraTdoStructKeyword node, TContext ctx)
        {
            // The generic keyword visit. TdoStructKeyword is used as it stands.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to TdoStructKeyword nodes in pre-order</summary>
        /// <param name="node">The target TdoStructKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1309, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTdoStructKeyword(OraTdoStructKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TdoStructKeyword nodes in post-order</summary>
        /// <param name="node">The target TdoStructKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1309, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTdoStructKeyword(OraTdoStructKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TdoStructKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target TdoStructKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1309, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTdoStructKeyword(OraTdoStructKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to TdoStructKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target TdoStructKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1309, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTdoStructKeyword(OraTdoStructKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to TimezoneAbbrRegionKeyword node</summary>
        /// <param name="node">The target TimezoneAbbrRegionKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1310, VisitorRequest.Visit)]
        protected virtual void VisitTimezoneAbbrRegionKeyword(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            // The generic keyword visit for TimezoneAbbrRegionKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to TimezoneAbbrRegionKeyword nodes in pre-order</summary>
        /// <param name="node">The target TimezoneAbbrRegionKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1310, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimezoneAbbrRegionKeyword(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TimezoneAbbrRegionKeyword nodes in post-order</summary>
        /// <param name="node">The target TimezoneAbbrRegionKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1310, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimezoneAbbrRegionKeyword(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TimezoneAbbrRegionKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target TimezoneAbbrRegionKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1310, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimezoneAbbrRegionKeyword(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to TimezoneAbbrRegionKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target TimezoneAbbrRegionKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1310, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimezoneAbbrRegionKeyword(OraTimezoneAbbrRegionKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to ToTimestampKeyword node</summary>
        /// <param name="node">The target ToTimestampKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1311, VisitorRequest.Visit)]
        protected virtual void VisitToTimestampKeyword(OraToTimestampKeyword node, TContext ctx)
        {
            // The generic keyword visit. Despite the name, this is keyword handling, not
            // function-call handling.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to ToTimestampKeyword nodes in pre-order</summary>
        /// <param name="node">The target ToTimestampKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1311, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenToTimestampKeyword(OraToTimestampKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ToTimestampKeyword nodes in post-order</summary>
        /// <param name="node">The target ToTimestampKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1311, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenToTimestampKeyword(OraToTimestampKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ToTimestampKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target ToTimestampKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1311, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeToTimestampKeyword(OraToTimestampKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to ToTimestampKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target ToTimestampKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1311, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeToTimestampKeyword(OraToTimestampKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to TrimSpecKeyword node</summary>
        /// <param name="node">The target TrimSpecKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1312, VisitorRequest.Visit)]
        protected virtual void VisitTrimSpecKeyword(OraTrimSpecKeyword node, TContext ctx)
        {
            // The generic keyword visit for TrimSpecKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to TrimSpecKeyword nodes in pre-order</summary>
        /// <param name="node">The target TrimSpecKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1312, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimSpecKeyword(OraTrimSpecKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TrimSpecKeyword nodes in post-order</summary>
        /// <param name="node">The target TrimSpecKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1312, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimSpecKeyword(OraTrimSpecKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to TrimSpecKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target TrimSpecKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1312, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimSpecKeyword(OraTrimSpecKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to TrimSpecKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target TrimSpecKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1312, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimSpecKeyword(OraTrimSpecKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to TypeAliasKeyword node</summary>
        /// <param name="node">The target TypeAliasKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1313, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(OraTypeAliasKeyword node, TContext ctx)
        {
            // TypeAliasKeyword does not use the generic keyword handling that every other kind in
            // this file uses; it hands on to the type-alias steps. Overriding VisitKeyword will
            // not change how this node is visited.
            this.VisitTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Implements visits to TypeAliasKeyword nodes in pre-order</summary>
        /// <param name="node">The target TypeAliasKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1313, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(OraTypeAliasKeyword node, TContext ctx)
        {
            // The pre-order step also goes to the type-alias handling, not BeforeChildrenKeyword.
            // Keep all five TypeAliasKeyword steps on the same path so a derived visitor sees
            // matching handling before and after the children.
            this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Implements visits to TypeAliasKeyword nodes in post-order</summary>
        /// <param name="node">The target TypeAliasKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1313, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(OraTypeAliasKeyword node, TContext ctx)
        {
            // The post-order step pairs with BeforeChildrenTypeAliasKeywordBase. Anything set up
            // there in the context is expected to be closed here, so send both steps to the same
            // handling.
            this.AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Implements visits to TypeAliasKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target TypeAliasKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1313, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(OraTypeAliasKeyword node, TContext ctx)
        {
            // Entering a TypeAliasKeyword goes to the type-alias handling. Switching only this
            // step to EnterNodeKeyword would leave it out of step with
            // ExitNodeTypeAliasKeywordBase.
            this.EnterNodeTypeAliasKeywordBase(node, ctx);
        }

        /// <summary>Implements visits to TypeAliasKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target TypeAliasKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1313, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(OraTypeAliasKeyword node, TContext ctx)
        {
            // The exit step closes what EnterNodeTypeAliasKeywordBase opened. Redirecting one
            // without the other would leave entry and exit handling mismatched.
            this.ExitNodeTypeAliasKeywordBase(node, ctx);
        }


        /// <summary>Implements visits to UniqueBitmapMultivalueKeyword node</summary>
        /// <param name="node">The target UniqueBitmapMultivalueKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1314, VisitorRequest.Visit)]
        protected virtual void VisitUniqueBitmapMultivalueKeyword(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            // Back to the generic keyword handling, unlike the TypeAliasKeyword group above.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to UniqueBitmapMultivalueKeyword nodes in pre-order</summary>
        /// <param name="node">The target UniqueBitmapMultivalueKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1314, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUniqueBitmapMultivalueKeyword(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UniqueBitmapMultivalueKeyword nodes in post-order</summary>
        /// <param name="node">The target UniqueBitmapMultivalueKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1314, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUniqueBitmapMultivalueKeyword(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UniqueBitmapMultivalueKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target UniqueBitmapMultivalueKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1314, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUniqueBitmapMultivalueKeyword(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to UniqueBitmapMultivalueKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target UniqueBitmapMultivalueKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1314, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUniqueBitmapMultivalueKeyword(OraUniqueBitmapMultivalueKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to UnitKindKeyword node</summary>
        /// <param name="node">The target UnitKindKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1315, VisitorRequest.Visit)]
        protected virtual void VisitUnitKindKeyword(OraUnitKindKeyword node, TContext ctx)
        {
            // The generic keyword visit for UnitKindKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to UnitKindKeyword nodes in pre-order</summary>
        /// <param name="node">The target UnitKindKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1315, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnitKindKeyword(OraUnitKindKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UnitKindKeyword nodes in post-order</summary>
        /// <param name="node">The target UnitKindKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1315, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnitKindKeyword(OraUnitKindKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UnitKindKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target UnitKindKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1315, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnitKindKeyword(OraUnitKindKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to UnitKindKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target UnitKindKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1315, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnitKindKeyword(OraUnitKindKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to UpdatedAllKeyword node</summary>
        /// <param name="node">The target UpdatedAllKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1316, VisitorRequest.Visit)]
        protected virtual void VisitUpdatedAllKeyword(OraUpdatedAllKeyword node, TContext ctx)
        {
            // The generic keyword visit for UpdatedAllKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to UpdatedAllKeyword nodes in pre-order</summary>
        /// <param name="node">The target UpdatedAllKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1316, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdatedAllKeyword(OraUpdatedAllKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UpdatedAllKeyword nodes in post-order</summary>
        /// <param name="node">The target UpdatedAllKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1316, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdatedAllKeyword(OraUpdatedAllKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UpdatedAllKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target UpdatedAllKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1316, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdatedAllKeyword(OraUpdatedAllKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to UpdatedAllKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target UpdatedAllKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1316, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdatedAllKeyword(OraUpdatedAllKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to UsableUnusableKeyword node</summary>
        /// <param name="node">The target UsableUnusableKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1317, VisitorRequest.Visit)]
        protected virtual void VisitUsableUnusableKeyword(OraUsableUnusableKeyword node, TContext ctx)
        {
            // The generic keyword visit for UsableUnusableKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to UsableUnusableKeyword nodes in pre-order</summary>
        /// <param name="node">The target UsableUnusableKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1317, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsableUnusableKeyword(OraUsableUnusableKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UsableUnusableKeyword nodes in post-order</summary>
        /// <param name="node">The target UsableUnusableKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1317, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsableUnusableKeyword(OraUsableUnusableKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to UsableUnusableKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target UsableUnusableKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1317, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsableUnusableKeyword(OraUsableUnusableKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to UsableUnusableKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target UsableUnusableKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1317, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsableUnusableKeyword(OraUsableUnusableKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to ValidateNoValidateKeyword node</summary>
        /// <param name="node">The target ValidateNoValidateKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1318, VisitorRequest.Visit)]
        protected virtual void VisitValidateNoValidateKeyword(OraValidateNoValidateKeyword node, TContext ctx)
        {
            // The generic keyword visit for ValidateNoValidateKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValidateNoValidateKeyword nodes in pre-order</summary>
        /// <param name="node">The target ValidateNoValidateKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1318, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValidateNoValidateKeyword(OraValidateNoValidateKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValidateNoValidateKeyword nodes in post-order</summary>
        /// <param name="node">The target ValidateNoValidateKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1318, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValidateNoValidateKeyword(OraValidateNoValidateKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValidateNoValidateKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target ValidateNoValidateKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1318, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValidateNoValidateKeyword(OraValidateNoValidateKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValidateNoValidateKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target ValidateNoValidateKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1318, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValidateNoValidateKeyword(OraValidateNoValidateKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to ValueOrIsKeyword node</summary>
        /// <param name="node">The target ValueOrIsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1319, VisitorRequest.Visit)]
        protected virtual void VisitValueOrIsKeyword(OraValueOrIsKeyword node, TContext ctx)
        {
            // The generic keyword visit for ValueOrIsKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValueOrIsKeyword nodes in pre-order</summary>
        /// <param name="node">The target ValueOrIsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1319, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValueOrIsKeyword(OraValueOrIsKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValueOrIsKeyword nodes in post-order</summary>
        /// <param name="node">The target ValueOrIsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1319, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValueOrIsKeyword(OraValueOrIsKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValueOrIsKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target ValueOrIsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1319, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValueOrIsKeyword(OraValueOrIsKeyword node, TContext ctx)
        {
            // Shared enter step.
            this.EnterNodeKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValueOrIsKeyword nodes when visitor exits node</summary>
        /// <param name="node">The target ValueOrIsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1319, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValueOrIsKeyword(OraValueOrIsKeyword node, TContext ctx)
        {
            // Shared exit step.
            this.ExitNodeKeyword(node, ctx);
        }


        /// <summary>Implements visits to ValuesIndicesPairsKeyword node</summary>
        /// <param name="node">The target ValuesIndicesPairsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1320, VisitorRequest.Visit)]
        protected virtual void VisitValuesIndicesPairsKeyword(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            // The generic keyword visit for ValuesIndicesPairsKeyword.
            this.VisitKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValuesIndicesPairsKeyword nodes in pre-order</summary>
        /// <param name="node">The target ValuesIndicesPairsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1320, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValuesIndicesPairsKeyword(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            // Shared pre-order keyword step.
            this.BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValuesIndicesPairsKeyword nodes in post-order</summary>
        /// <param name="node">The target ValuesIndicesPairsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1320, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValuesIndicesPairsKeyword(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            // Shared post-order keyword step.
            this.AfterChildrenKeyword(node, ctx);
        }

        /// <summary>Implements visits to ValuesIndicesPairsKeyword nodes when visitor enters node</summary>
        /// <param name="node">The target ValuesIndicesPairsKeyword node being visited.</param>
        /// <param name="ctx">The current context of the visitor implementing this provider.</param>
        [DelegateRequest(1, 1320, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValuesIndicesPairsKeyword(OraValuesIndicesPairsKeyword node, TContext ctx)
        {
            // Shared enter step. Whatever it puts in the context is expected to be closed by the
            // matching exit handling.
            this.EnterNodeKeyword(node, ctx);
        }
    }
}
