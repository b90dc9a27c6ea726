namespace Miberia.Transact.Sql.Ast
{
using static Zenletia.Common.Tools.DelegateProviderBase;
    public abstract partial class TSqlDelegateProvider<TContext>
        : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Visit a parse tree produced by the TSqlExprAlias VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 308, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprAlias(TSqlExprAlias node, TContext ctx)
        {
            // Every handler here forwards to the general SQL handler for the node's base type, so
            // a subclass that overrides only the general handler still sees these nodes. Override
            // the handler in this class to treat the dialect node apart from the general one. The
            // explicit cast ties the call to the handler for SqlExprAliasBase rather than to any
            // more specific overload.
            this.EnterNodeExprAliasBase((Miberia.AnsiSql.AST.SqlExprAliasBase)node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlExprAlias VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 308, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprAlias(TSqlExprAlias node, TContext ctx)
        {
            // Exit of an alias reaches the same general alias handler as the other alias phases,
            // so a subclass that overrides ExitNodeExprAliasBase also affects dialect aliases
            // unless it overrides this method as well.
            this.ExitNodeExprAliasBase(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlQualifiedNameExpr VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 309, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitQualifiedNameExpr(TSqlQualifiedNameExpr node, TContext ctx)
        {
            // The five handlers for one node type carry the same second DelegateRequest number and
            // differ only in the request kind, so that number goes with the node type. A new
            // handler for this type has to reuse it.
            this.VisitQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlQualifiedNameExpr VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 309, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQualifiedNameExpr(TSqlQualifiedNameExpr node, TContext ctx)
        {
            // The cast to SqlQualifiedNameExprBase keeps the call on the qualified-name base
            // handler, so it is shared with the general qualified names.
            this.BeforeChildrenQualifiedNameExprBase((Miberia.AnsiSql.AST.SqlQualifiedNameExprBase)node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlQualifiedNameExpr VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 309, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQualifiedNameExpr(TSqlQualifiedNameExpr node, TContext ctx)
        {
            // Children are already visited at this point. Work that needs the converted parts
            // belongs here rather than in BeforeChildren.
            this.AfterChildrenQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlQualifiedNameExpr VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 309, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQualifiedNameExpr(TSqlQualifiedNameExpr node, TContext ctx)
        {
            // Enter for a qualified name goes to the general base handler, the same as every other
            // phase of this node type.
            this.EnterNodeQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlQualifiedNameExpr VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 309, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQualifiedNameExpr(TSqlQualifiedNameExpr node, TContext ctx)
        {
            // Exit for a qualified name goes to the general base handler, so an override of that
            // handler also covers dialect qualified names.
            this.ExitNodeQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSingleNameExpr VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 310, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleNameExpr(TSqlSingleNameExpr node, TContext ctx)
        {
            // A single dialect name goes to the general name handler for SqlExprName, not to the
            // qualified-name handlers. Code that must see every name has to handle both paths.
            this.VisitExprName(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSingleNameExpr VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 310, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleNameExpr(TSqlSingleNameExpr node, TContext ctx)
        {
            // Same routing as the Visit handler for this node type: the general SqlExprName
            // handler.
            this.BeforeChildrenExprName(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSingleNameExpr VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 310, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleNameExpr(TSqlSingleNameExpr node, TContext ctx)
        {
            // Forwards to the general SqlExprName handler after the children of the single name.
            this.AfterChildrenExprName(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSingleNameExpr VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 310, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleNameExpr(TSqlSingleNameExpr node, TContext ctx)
        {
            // Enter for a single name reaches the general SqlExprName handler.
            this.EnterNodeExprName(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSingleNameExpr VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 310, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleNameExpr(TSqlSingleNameExpr node, TContext ctx)
        {
            // Exit for a single name reaches the general SqlExprName handler.
            this.ExitNodeExprName(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactor VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 311, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDmlTableFactor(TSqlDmlTableFactor node, TContext ctx)
        {
            // A DML table factor is treated as a general SqlTableFactor, so overrides of the
            // table-factor handlers also apply to the targets of dialect DML statements.
            this.VisitTableFactor(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactor VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 311, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDmlTableFactor(TSqlDmlTableFactor node, TContext ctx)
        {
            // Forwards to the general table-factor handler before the children are visited.
            this.BeforeChildrenTableFactor(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactor VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 311, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDmlTableFactor(TSqlDmlTableFactor node, TContext ctx)
        {
            // Forwards to the general table-factor handler after the children are visited.
            this.AfterChildrenTableFactor(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactor VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 311, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDmlTableFactor(TSqlDmlTableFactor node, TContext ctx)
        {
            // Enter for a DML table factor goes to the general table-factor handler.
            this.EnterNodeTableFactor(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactor VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 311, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDmlTableFactor(TSqlDmlTableFactor node, TContext ctx)
        {
            // Exit for a DML table factor goes to the general table-factor handler.
            this.ExitNodeTableFactor(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactorSource VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 312, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDmlTableFactorSource(TSqlDmlTableFactorSource node, TContext ctx)
        {
            // No dedicated general handler exists for this node, so it falls through to the
            // Compound handler. An override of VisitCompound reaches this node and every other
            // node routed the same way. The node is passed without a cast because the base
            // parameter type accepts it directly.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactorSource VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 312, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDmlTableFactorSource(TSqlDmlTableFactorSource node, TContext ctx)
        {
            // Falls through to the Compound handler, the same as the other phases of this node.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactorSource VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 312, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDmlTableFactorSource(TSqlDmlTableFactorSource node, TContext ctx)
        {
            // Falls through to the Compound handler after the children are visited.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactorSource VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 312, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDmlTableFactorSource(TSqlDmlTableFactorSource node, TContext ctx)
        {
            // Enter for this node falls through to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDmlTableFactorSource VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 312, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDmlTableFactorSource(TSqlDmlTableFactorSource node, TContext ctx)
        {
            // Exit for this node falls through to the Compound handler.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTableSampleClause VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 313, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableSampleClause(TSqlTableSampleClause node, TContext ctx)
        {
            // A table sample clause has no general SQL counterpart here and falls through to the
            // Compound handler. Override this method to treat it separately.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTableSampleClause VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 313, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableSampleClause(TSqlTableSampleClause node, TContext ctx)
        {
            // Falls through to the Compound handler before the children are visited.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTableSampleClause VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 313, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableSampleClause(TSqlTableSampleClause node, TContext ctx)
        {
            // Falls through to the Compound handler after the children are visited.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTableSampleClause VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 313, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableSampleClause(TSqlTableSampleClause node, TContext ctx)
        {
            // Enter for a table sample clause falls through to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTableSampleClause VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 313, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableSampleClause(TSqlTableSampleClause node, TContext ctx)
        {
            // Exit for a table sample clause falls through to the Compound handler.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlConnectSqlPermission VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 314, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitConnectSqlPermission(TSqlConnectSqlPermission node, TContext ctx)
        {
            // All dialect permission keywords here (connect, single keyword, take ownership, view
            // change tracking, view definition) share the PermissionKeywordValue handler. Code
            // that must tell them apart has to override the per-type handlers in this class.
            this.VisitPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlConnectSqlPermission VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 314, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectSqlPermission(TSqlConnectSqlPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler before the children are visited.
            this.BeforeChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlConnectSqlPermission VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 314, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectSqlPermission(TSqlConnectSqlPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler after the children are visited.
            this.AfterChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlConnectSqlPermission VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 314, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectSqlPermission(TSqlConnectSqlPermission node, TContext ctx)
        {
            // Enter for this permission reaches the shared permission-keyword handler.
            this.EnterNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlConnectSqlPermission VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 314, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectSqlPermission(TSqlConnectSqlPermission node, TContext ctx)
        {
            // Exit for this permission reaches the shared permission-keyword handler.
            this.ExitNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDenyStatement VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 315, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitDenyStatement(TSqlDenyStatement node, TContext ctx)
        {
            // A DENY statement reaches the same SqlDataControlPrivileges handler as the general
            // privilege statements. An override there that assumes a general statement also
            // receives DENY nodes unless this method is overridden.
            this.VisitDataControlPrivileges(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDenyStatement VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 315, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDenyStatement(TSqlDenyStatement node, TContext ctx)
        {
            // The cast keeps DENY on the data-control-privileges handler before the children are
            // visited.
            this.BeforeChildrenDataControlPrivileges((Miberia.AnsiSql.AST.SqlDataControlPrivileges)node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDenyStatement VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 315, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDenyStatement(TSqlDenyStatement node, TContext ctx)
        {
            // DENY reaches the data-control-privileges handler after the children are visited.
            this.AfterChildrenDataControlPrivileges(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDenyStatement VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 315, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDenyStatement(TSqlDenyStatement node, TContext ctx)
        {
            // Enter for DENY goes to the data-control-privileges handler.
            this.EnterNodeDataControlPrivileges(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlDenyStatement VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 315, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDenyStatement(TSqlDenyStatement node, TContext ctx)
        {
            // Exit for DENY goes to the data-control-privileges handler.
            this.ExitNodeDataControlPrivileges(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlObjectNamePrivileges VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 316, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitObjectNamePrivileges(TSqlObjectNamePrivileges node, TContext ctx)
        {
            // Object-name privileges fall through to the Compound handler, because no dedicated
            // general handler is called for them.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlObjectNamePrivileges VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 316, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectNamePrivileges(TSqlObjectNamePrivileges node, TContext ctx)
        {
            // Falls through to the Compound handler before the children are visited.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlObjectNamePrivileges VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 316, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectNamePrivileges(TSqlObjectNamePrivileges node, TContext ctx)
        {
            // Falls through to the Compound handler after the children are visited.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlObjectNamePrivileges VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 316, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectNamePrivileges(TSqlObjectNamePrivileges node, TContext ctx)
        {
            // Enter for object-name privileges falls through to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlObjectNamePrivileges VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 316, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectNamePrivileges(TSqlObjectNamePrivileges node, TContext ctx)
        {
            // Exit for object-name privileges falls through to the Compound handler.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlPermissionValue VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 317, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPermissionValue(TSqlPermissionValue node, TContext ctx)
        {
            // A permission value goes to the Compound handler, not to the permission-keyword
            // handler used by the individual keyword nodes.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlPermissionValue VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 317, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPermissionValue(TSqlPermissionValue node, TContext ctx)
        {
            // Falls through to the Compound handler before the children are visited.
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlPermissionValue VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 317, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPermissionValue(TSqlPermissionValue node, TContext ctx)
        {
            // Falls through to the Compound handler after the children are visited.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlPermissionValue VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 317, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePermissionValue(TSqlPermissionValue node, TContext ctx)
        {
            // Enter for a permission value falls through to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlPermissionValue VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 317, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePermissionValue(TSqlPermissionValue node, TContext ctx)
        {
            // Exit for a permission value falls through to the Compound handler.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSinglePermissionKeyword VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 318, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSinglePermissionKeyword(TSqlSinglePermissionKeyword node, TContext ctx)
        {
            // A single permission keyword shares the permission-keyword handler with the named
            // permissions above.
            this.VisitPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSinglePermissionKeyword VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 318, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSinglePermissionKeyword(TSqlSinglePermissionKeyword node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler before the children are visited.
            this.BeforeChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSinglePermissionKeyword VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 318, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSinglePermissionKeyword(TSqlSinglePermissionKeyword node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler after the children are visited.
            this.AfterChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSinglePermissionKeyword VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 318, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSinglePermissionKeyword(TSqlSinglePermissionKeyword node, TContext ctx)
        {
            // Enter for a single permission keyword reaches the shared permission-keyword handler.
            this.EnterNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlSinglePermissionKeyword VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 318, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSinglePermissionKeyword(TSqlSinglePermissionKeyword node, TContext ctx)
        {
            // Exit for a single permission keyword reaches the shared permission-keyword handler.
            this.ExitNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTakeOwnerShipPermission VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 319, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTakeOwnerShipPermission(TSqlTakeOwnerShipPermission node, TContext ctx)
        {
            // Take-ownership permission is handled as a plain permission keyword.
            this.VisitPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTakeOwnerShipPermission VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 319, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTakeOwnerShipPermission(TSqlTakeOwnerShipPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler before the children are visited.
            this.BeforeChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTakeOwnerShipPermission VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 319, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTakeOwnerShipPermission(TSqlTakeOwnerShipPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler after the children are visited.
            this.AfterChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTakeOwnerShipPermission VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 319, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTakeOwnerShipPermission(TSqlTakeOwnerShipPermission node, TContext ctx)
        {
            // Enter for take-ownership permission reaches the shared permission-keyword handler.
            this.EnterNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlTakeOwnerShipPermission VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 319, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTakeOwnerShipPermission(TSqlTakeOwnerShipPermission node, TContext ctx)
        {
            // Exit for take-ownership permission reaches the shared permission-keyword handler.
            this.ExitNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewChangeTrackingPermission VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 320, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewChangeTrackingPermission(TSqlViewChangeTrackingPermission node, TContext ctx)
        {
            // View-change-tracking permission is handled as a plain permission keyword.
            this.VisitPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewChangeTrackingPermission VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 320, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewChangeTrackingPermission(TSqlViewChangeTrackingPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler before the children are visited.
            this.BeforeChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewChangeTrackingPermission VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 320, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewChangeTrackingPermission(TSqlViewChangeTrackingPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler after the children are visited.
            this.AfterChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewChangeTrackingPermission VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 320, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewChangeTrackingPermission(TSqlViewChangeTrackingPermission node, TContext ctx)
        {
            // Enter for view-change-tracking permission reaches the shared permission-keyword
            // handler.
            this.EnterNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewChangeTrackingPermission VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 320, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewChangeTrackingPermission(TSqlViewChangeTrackingPermission node, TContext ctx)
        {
            // Exit for view-change-tracking permission reaches the shared permission-keyword
            // handler.
            this.ExitNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewDefinitionPermission VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 321, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewDefinitionPermission(TSqlViewDefinitionPermission node, TContext ctx)
        {
            // View-definition permission is handled as a plain permission keyword.
            this.VisitPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewDefinitionPermission VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 321, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewDefinitionPermission(TSqlViewDefinitionPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler before the children are visited.
            this.BeforeChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewDefinitionPermission VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 321, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewDefinitionPermission(TSqlViewDefinitionPermission node, TContext ctx)
        {
            // Forwards to the shared permission-keyword handler after the children are visited.
            this.AfterChildrenPermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewDefinitionPermission VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 321, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewDefinitionPermission(TSqlViewDefinitionPermission node, TContext ctx)
        {
            // Enter for view-definition permission reaches the shared permission-keyword handler.
            this.EnterNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlViewDefinitionPermission VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 321, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewDefinitionPermission(TSqlViewDefinitionPermission node, TContext ctx)
        {
            // Exit for view-definition permission reaches the shared permission-keyword handler.
            this.ExitNodePermissionKeywordValue(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlForceSeekHint VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 322, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForceSeekHint(TSqlForceSeekHint node, TContext ctx)
        {
            // All dialect table hints here (force seek, index, name expression, no expand) share
            // the general TableHint handler. An override of TableHint sees each of them unless the
            // per-hint handler is overridden.
            this.VisitTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlForceSeekHint VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 322, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForceSeekHint(TSqlForceSeekHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler before the children are visited.
            this.BeforeChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlForceSeekHint VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 322, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForceSeekHint(TSqlForceSeekHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler after the children are visited.
            this.AfterChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlForceSeekHint VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 322, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForceSeekHint(TSqlForceSeekHint node, TContext ctx)
        {
            // Enter for a force-seek hint reaches the general table-hint handler.
            this.EnterNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlForceSeekHint VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 322, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForceSeekHint(TSqlForceSeekHint node, TContext ctx)
        {
            // Exit for a force-seek hint reaches the general table-hint handler.
            this.ExitNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlIndexHint VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 323, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIndexHint(TSqlIndexHint node, TContext ctx)
        {
            // An index hint is treated as a general table hint, so any index-specific handling has
            // to override this method.
            this.VisitTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlIndexHint VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 323, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexHint(TSqlIndexHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler before the children are visited.
            this.BeforeChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlIndexHint VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 323, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexHint(TSqlIndexHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler after the children are visited.
            this.AfterChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlIndexHint VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 323, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexHint(TSqlIndexHint node, TContext ctx)
        {
            // Enter for an index hint reaches the general table-hint handler.
            this.EnterNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlIndexHint VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 323, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexHint(TSqlIndexHint node, TContext ctx)
        {
            // Exit for an index hint reaches the general table-hint handler.
            this.ExitNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNameExprTableHint VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 324, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNameExprTableHint(TSqlNameExprTableHint node, TContext ctx)
        {
            // A hint given as a name expression still goes to the general table-hint handler, not
            // to the name handlers.
            this.VisitTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNameExprTableHint VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 324, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameExprTableHint(TSqlNameExprTableHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler before the children are visited.
            this.BeforeChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNameExprTableHint VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 324, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameExprTableHint(TSqlNameExprTableHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler after the children are visited.
            this.AfterChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNameExprTableHint VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 324, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameExprTableHint(TSqlNameExprTableHint node, TContext ctx)
        {
            // Enter for a name-expression hint reaches the general table-hint handler.
            this.EnterNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNameExprTableHint VisitorRequest.Exit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 324, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameExprTableHint(TSqlNameExprTableHint node, TContext ctx)
        {
            // Exit for a name-expression hint reaches the general table-hint handler.
            this.ExitNodeTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNoExpandHint VisitorRequest.Visit.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 325, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNoExpandHint(TSqlNoExpandHint node, TContext ctx)
        {
            // A no-expand hint is routed to the general table-hint handler.
            this.VisitTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNoExpandHint VisitorRequest.BeforeChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 325, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoExpandHint(TSqlNoExpandHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler before the children are visited.
            this.BeforeChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNoExpandHint VisitorRequest.AfterChildren.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 325, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoExpandHint(TSqlNoExpandHint node, TContext ctx)
        {
            // Forwards to the general table-hint handler after the children are visited.
            this.AfterChildrenTableHint(node, ctx);
        }

        /// <summary>
        /// Visit a parse tree produced by the TSqlNoExpandHint VisitorRequest.Enter.
        /// </summary>
        /// <param name="node">The parse tree.</param>
        /// <param name="ctx">The context.</param>
        [DelegateRequest(1, 325, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoExpandHint(TSqlNoExpandHint node, TContext ctx)
        {
            // Enter for a no-expand hint reaches the general table-hint handler.
            this.EnterNodeTableHint(node, ctx);
        }
    }
}
