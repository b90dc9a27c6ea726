/*
 * Routes visitor hooks for Pg AST node types into methods of the enclosing PgDelegateProvider.
 * Each nested private delegate extends AstDelegate for one node type and keeps a reference to the
 * provider instance that built it. The delegates whose bodies appear here override Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode, and each override calls the owner method
 * named by that hook plus the node kind, passing node and ctx through. The AstDelegate base
 * decides when each hook fires; the delegates add only the owner link. Some delegates convert the
 * node to a Sql-prefixed type first, so an owner method written for that type handles it.
 */
namespace Miberia.Pg.Sql.Ast {
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Binds PgAlterAggregate nodes to the owner. Each of the five overrides calls the owner
        /// method whose name joins the hook name with AlterAggregate, passing the same node and
        /// ctx. All per-node work therefore lives on the provider, and changing how this node is
        /// handled means changing those owner methods, not this class. Being private and nested,
        /// the delegate can only be constructed by code inside PgDelegateProvider.
        /// </summary>
        private class AlterAggregateDelegate : AstDelegate<PgAlterAggregate, TContext>
        {
            /// <summary>
            /// Provider instance whose AlterAggregate methods receive every hook. It is readonly
            /// and assigned only in the constructor, so a delegate stays tied to one provider for
            /// its whole life. As a nested type, this class may call members of
            /// PgDelegateProvider&lt;TContext&gt; at any access level, so those owner methods need
            /// not be public.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base unchanged and is never read by this class.
            /// owner is not checked for null; a null owner only shows up as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public AlterAggregateDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The hooks return void, so anything the owner method works out must be carried
            /// through ctx or through the owner's own state.
            /// </summary>
            protected override void Visit(PgAlterAggregate node, TContext ctx)
            {
                this.owner.VisitAlterAggregate(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren reach separate owner methods, so work placed around
            /// a node's children can go into either one without touching this delegate.
            /// </summary>
            protected override void BeforeChildren(PgAlterAggregate node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterAggregate(node, ctx);
            }
            protected override void AfterChildren(PgAlterAggregate node, TContext ctx)
            {
                this.owner.AfterChildrenAlterAggregate(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode form a further pair, each forwarded to its own owner method
            /// in the same way. When each of the five hooks is invoked, and in what order, is set
            /// by the base class and not by this delegate.
            /// </summary>
            protected override void EnterNode (PgAlterAggregate node, TContext ctx)
            {
                this.owner.EnterNodeAlterAggregate(node, ctx);
            }
            protected override void ExitNode (PgAlterAggregate node, TContext ctx)
            {
                this.owner.ExitNodeAlterAggregate(node, ctx);
            }
            
        }
        
        /// <summary>
        /// Same forwarding pattern for PgAlterMaterializedView nodes. The node keeps its own static
        /// type in every call, so the owner's AlterMaterializedView methods bind on
        /// PgAlterMaterializedView or a type it converts to implicitly, with no explicit conversion
        /// in between.
        /// </summary>
        private class AlterMaterializedViewDelegate : AstDelegate<PgAlterMaterializedView, TContext>
        {
            /// <summary>
            /// Owner link for the AlterMaterializedView hooks, readonly and assigned once in the
            /// constructor, like the owner field of every delegate here.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public AlterMaterializedViewDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterMaterializedView node, TContext ctx)
            {
                this.owner.VisitAlterMaterializedView(node, ctx);
            }
            protected override void BeforeChildren(PgAlterMaterializedView node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterMaterializedView(node, ctx);
            }
            protected override void AfterChildren(PgAlterMaterializedView node, TContext ctx)
            {
                this.owner.AfterChildrenAlterMaterializedView(node, ctx);
            }
            protected override void EnterNode (PgAlterMaterializedView node, TContext ctx)
            {
                this.owner.EnterNodeAlterMaterializedView(node, ctx);
            }
            protected override void ExitNode (PgAlterMaterializedView node, TContext ctx)
            {
                this.owner.ExitNodeAlterMaterializedView(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the five hooks for PgAlterViewTablespaceStatement to the owner's
        /// AlterViewTablespaceStatement methods. No cast is applied, so the owner receives the node
        /// with its own static type.
        /// </summary>
        private class AlterViewTablespaceStatementDelegate : AstDelegate<PgAlterViewTablespaceStatement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterViewTablespaceStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterViewTablespaceStatement node, TContext ctx)
            {
                this.owner.VisitAlterViewTablespaceStatement(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewTablespaceStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterViewTablespaceStatement(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewTablespaceStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterViewTablespaceStatement(node, ctx);
            }
            protected override void EnterNode (PgAlterViewTablespaceStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterViewTablespaceStatement(node, ctx);
            }
            protected override void ExitNode (PgAlterViewTablespaceStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterViewTablespaceStatement(node, ctx);
            }
            
        }

        /// <summary>
        /// Unlike the delegates above, each hook here converts the PgAlterRoutineStatement to
        /// SqlAlterRoutineStatement before calling. Because the argument's static type is then
        /// SqlAlterRoutineStatement, the call binds to the owner method declared for that type.
        /// Handling written for SqlAlterRoutineStatement therefore also runs for this Pg node.
        /// </summary>
        private class AlterRoutineStatementDelegate : AstDelegate<PgAlterRoutineStatement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterRoutineStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterRoutineStatement node, TContext ctx)
            {
                // The same conversion is repeated in all five hooks, not only in Visit, so every
                // owner call for this node agrees on the argument type. Changing one call without
                // the others would split the hooks across methods with different parameter types.
                this.owner.VisitAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
            }
            protected override void BeforeChildren(PgAlterRoutineStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
            }
            protected override void AfterChildren(PgAlterRoutineStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
            }
            protected override void EnterNode (PgAlterRoutineStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
            }
            protected override void ExitNode (PgAlterRoutineStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
            }
            
        }

        /// <summary>
        /// No conversion here: PgAlterSchemaStatement is passed as it is to the owner's
        /// AlterSchemaStatement methods, so only owner methods accepting this type or one it
        /// converts to implicitly can bind.
        /// </summary>
        private class AlterSchemaStatementDelegate : AstDelegate<PgAlterSchemaStatement, TContext>
        {
            /// <summary>
            /// Owner link for the schema hooks; set once by the constructor and never reassigned.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public AlterSchemaStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterSchemaStatement node, TContext ctx)
            {
                this.owner.VisitAlterSchemaStatement(node, ctx);
            }
            protected override void BeforeChildren(PgAlterSchemaStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterSchemaStatement(node, ctx);
            }
            protected override void AfterChildren(PgAlterSchemaStatement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterSchemaStatement(node, ctx);
            }
            protected override void EnterNode (PgAlterSchemaStatement node, TContext ctx)
            {
                this.owner.EnterNodeAlterSchemaStatement(node, ctx);
            }
            protected override void ExitNode (PgAlterSchemaStatement node, TContext ctx)
            {
                this.owner.ExitNodeAlterSchemaStatement(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards every hook for PgAddColumnTableConstraint to the owner method of the same hook
        /// name with the AddColumnTableConstraint suffix. The node type is kept, so those owner
        /// methods see the Pg-specific node directly.
        /// </summary>
        private class AddColumnTableConstraintDelegate : AstDelegate<PgAddColumnTableConstraint, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AddColumnTableConstraintDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAddColumnTableConstraint node, TContext ctx)
            {
                this.owner.VisitAddColumnTableConstraint(node, ctx);
            }
            protected override void BeforeChildren(PgAddColumnTableConstraint node, TContext ctx)
            {
                this.owner.BeforeChildrenAddColumnTableConstraint(node, ctx);
            }
            protected override void AfterChildren(PgAddColumnTableConstraint node, TContext ctx)
            {
                this.owner.AfterChildrenAddColumnTableConstraint(node, ctx);
            }
            protected override void EnterNode (PgAddColumnTableConstraint node, TContext ctx)
            {
                this.owner.EnterNodeAddColumnTableConstraint(node, ctx);
            }
            protected override void ExitNode (PgAddColumnTableConstraint node, TContext ctx)
            {
                this.owner.ExitNodeAddColumnTableConstraint(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards every hook for PgAddTableConstraintUsingIndex to the owner's
        /// AddTableConstraintUsingIndex methods, with node and ctx passed through and no
        /// conversion.
        /// </summary>
        private class AddTableConstraintUsingIndexDelegate : AstDelegate<PgAddTableConstraintUsingIndex, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AddTableConstraintUsingIndexDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAddTableConstraintUsingIndex node, TContext ctx)
            {
                this.owner.VisitAddTableConstraintUsingIndex(node, ctx);
            }
            protected override void BeforeChildren(PgAddTableConstraintUsingIndex node, TContext ctx)
            {
                this.owner.BeforeChildrenAddTableConstraintUsingIndex(node, ctx);
            }
            protected override void AfterChildren(PgAddTableConstraintUsingIndex node, TContext ctx)
            {
                this.owner.AfterChildrenAddTableConstraintUsingIndex(node, ctx);
            }
            protected override void EnterNode (PgAddTableConstraintUsingIndex node, TContext ctx)
            {
                this.owner.EnterNodeAddTableConstraintUsingIndex(node, ctx);
            }
            protected override void ExitNode (PgAddTableConstraintUsingIndex node, TContext ctx)
            {
                this.owner.ExitNodeAddTableConstraintUsingIndex(node, ctx);
            }
            
        }

        /// <summary>
        /// Converts each PgAddTableElement to SqlAddTableElement before the call, in all five
        /// hooks. The owner's AddTableElement overloads are chosen by that Sql type, so one handler
        /// written for SqlAddTableElement also covers this Pg node. The plain add-constraint
        /// delegates above do not convert their nodes, so they bind on their own Pg types.
        /// </summary>
        private class AddTableElementDelegate : AstDelegate<PgAddTableElement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AddTableElementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAddTableElement node, TContext ctx)
            {
                // Conversion to SqlAddTableElement fixes which overload the call binds to,
                // whatever other AddTableElement overloads the owner declares.
                this.owner.VisitAddTableElement((SqlAddTableElement)node, ctx);
            }
            protected override void BeforeChildren(PgAddTableElement node, TContext ctx)
            {
                this.owner.BeforeChildrenAddTableElement((SqlAddTableElement)node, ctx);
            }
            protected override void AfterChildren(PgAddTableElement node, TContext ctx)
            {
                this.owner.AfterChildrenAddTableElement((SqlAddTableElement)node, ctx);
            }
            protected override void EnterNode (PgAddTableElement node, TContext ctx)
            {
                this.owner.EnterNodeAddTableElement((SqlAddTableElement)node, ctx);
            }
            protected override void ExitNode (PgAddTableElement node, TContext ctx)
            {
                this.owner.ExitNodeAddTableElement((SqlAddTableElement)node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterColumnAddGenerated to the owner's AlterColumnAddGenerated
        /// methods, passing the node with its own type.
        /// </summary>
        private class AlterColumnAddGeneratedDelegate : AstDelegate<PgAlterColumnAddGenerated, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnAddGeneratedDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnAddGenerated node, TContext ctx)
            {
                this.owner.VisitAlterColumnAddGenerated(node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnAddGenerated node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnAddGenerated(node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnAddGenerated node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnAddGenerated(node, ctx);
            }
            protected override void EnterNode (PgAlterColumnAddGenerated node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnAddGenerated(node, ctx);
            }
            protected override void ExitNode (PgAlterColumnAddGenerated node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnAddGenerated(node, ctx);
            }
            
        }

        /// <summary>
        /// Each hook converts PgAlterColumnDataTypeClause to SqlAlterColumnDataTypeClause first, so
        /// the owner method chosen is the one declared for the Sql type. The other alter-column
        /// delegates in this class pass their nodes without a conversion.
        /// </summary>
        private class AlterColumnDataTypeClauseDelegate : AstDelegate<PgAlterColumnDataTypeClause, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnDataTypeClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnDataTypeClause node, TContext ctx)
            {
                // Same conversion in every hook of this delegate, keeping all five owner calls on
                // one parameter type.
                this.owner.VisitAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnDataTypeClause node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnDataTypeClause node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
            }
            protected override void EnterNode (PgAlterColumnDataTypeClause node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
            }
            protected override void ExitNode (PgAlterColumnDataTypeClause node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterColumnSetCompression to the owner's
        /// AlterColumnSetCompression methods; node and ctx pass through with no conversion.
        /// </summary>
        private class AlterColumnSetCompressionDelegate : AstDelegate<PgAlterColumnSetCompression, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnSetCompressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnSetCompression node, TContext ctx)
            {
                this.owner.VisitAlterColumnSetCompression(node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnSetCompression node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnSetCompression(node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnSetCompression node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnSetCompression(node, ctx);
            }
            protected override void EnterNode (PgAlterColumnSetCompression node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnSetCompression(node, ctx);
            }
            protected override void ExitNode (PgAlterColumnSetCompression node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnSetCompression(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterColumnSetResetAttribute to the owner's
        /// AlterColumnSetResetAttribute methods, one owner method per hook, with the node passed
        /// with its own type.
        /// </summary>
        private class AlterColumnSetResetAttributeDelegate : AstDelegate<PgAlterColumnSetResetAttribute, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnSetResetAttributeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnSetResetAttribute node, TContext ctx)
            {
                this.owner.VisitAlterColumnSetResetAttribute(node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnSetResetAttribute node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnSetResetAttribute(node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnSetResetAttribute node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnSetResetAttribute(node, ctx);
            }
            protected override void EnterNode (PgAlterColumnSetResetAttribute node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnSetResetAttribute(node, ctx);
            }
            protected override void ExitNode (PgAlterColumnSetResetAttribute node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnSetResetAttribute(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterColumnSetStatistics to the owner's
        /// AlterColumnSetStatistics methods. The delegate performs no checks on the node, so any
        /// validation has to happen in those owner methods.
        /// </summary>
        private class AlterColumnSetStatisticsDelegate : AstDelegate<PgAlterColumnSetStatistics, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnSetStatisticsDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnSetStatistics node, TContext ctx)
            {
                this.owner.VisitAlterColumnSetStatistics(node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnSetStatistics node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnSetStatistics(node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnSetStatistics node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnSetStatistics(node, ctx);
            }
            protected override void EnterNode (PgAlterColumnSetStatistics node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnSetStatistics(node, ctx);
            }
            protected override void ExitNode (PgAlterColumnSetStatistics node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnSetStatistics(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterColumnSetStorage to the owner's AlterColumnSetStorage
        /// methods, with no conversion and no state beyond the owner link.
        /// </summary>
        private class AlterColumnSetStorageDelegate : AstDelegate<PgAlterColumnSetStorage, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterColumnSetStorageDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterColumnSetStorage node, TContext ctx)
            {
                this.owner.VisitAlterColumnSetStorage(node, ctx);
            }
            protected override void BeforeChildren(PgAlterColumnSetStorage node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterColumnSetStorage(node, ctx);
            }
            protected override void AfterChildren(PgAlterColumnSetStorage node, TContext ctx)
            {
                this.owner.AfterChildrenAlterColumnSetStorage(node, ctx);
            }
            protected override void EnterNode (PgAlterColumnSetStorage node, TContext ctx)
            {
                this.owner.EnterNodeAlterColumnSetStorage(node, ctx);
            }
            protected override void ExitNode (PgAlterColumnSetStorage node, TContext ctx)
            {
                this.owner.ExitNodeAlterColumnSetStorage(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableAccessMethod to the owner's AlterTableAccessMethod
        /// methods; node and ctx reach the owner exactly as the base hands them in.
        /// </summary>
        private class AlterTableAccessMethodDelegate : AstDelegate<PgAlterTableAccessMethod, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableAccessMethodDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableAccessMethod node, TContext ctx)
            {
                this.owner.VisitAlterTableAccessMethod(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableAccessMethod node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableAccessMethod(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableAccessMethod node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableAccessMethod(node, ctx);
            }
            protected override void EnterNode (PgAlterTableAccessMethod node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableAccessMethod(node, ctx);
            }
            protected override void ExitNode (PgAlterTableAccessMethod node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableAccessMethod(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableActionElement to the owner's AlterTableActionElement
        /// methods. This is a separate delegate from the more specific alter-table delegates in
        /// this class, so each of those node types reaches its own owner methods through its own
        /// delegate.
        /// </summary>
        private class AlterTableActionElementDelegate : AstDelegate<PgAlterTableActionElement, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableActionElementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableActionElement node, TContext ctx)
            {
                this.owner.VisitAlterTableActionElement(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableActionElement node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableActionElement(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableActionElement node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableActionElement(node, ctx);
            }
            protected override void EnterNode (PgAlterTableActionElement node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableActionElement(node, ctx);
            }
            protected override void ExitNode (PgAlterTableActionElement node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableActionElement(node, ctx);
            }
            
        }

        /// <summary>
        /// Each hook converts PgAlterTableAttachPartition to SqlAlterTableAttachPartition first, so
        /// the owner method bound is the one declared for the Sql type. The detach delegate below
        /// passes its node without a conversion, so attach and detach reach owner methods with
        /// different parameter types.
        /// </summary>
        private class AlterTableAttachPartitionDelegate : AstDelegate<PgAlterTableAttachPartition, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableAttachPartitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableAttachPartition node, TContext ctx)
            {
                // Conversion appears in all five hooks, so Visit and the child and node hooks all
                // reach owner methods for the same Sql type.
                this.owner.VisitAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
            }
            protected override void AfterChildren(PgAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
            }
            protected override void EnterNode (PgAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
            }
            protected override void ExitNode (PgAlterTableAttachPartition node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableAttachPartition((SqlAlterTableAttachPartition)node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableClusterOnIndex to the owner's
        /// AlterTableClusterOnIndex methods, passing the node with its own type.
        /// </summary>
        private class AlterTableClusterOnIndexDelegate : AstDelegate<PgAlterTableClusterOnIndex, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableClusterOnIndexDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableClusterOnIndex node, TContext ctx)
            {
                this.owner.VisitAlterTableClusterOnIndex(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableClusterOnIndex node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableClusterOnIndex(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableClusterOnIndex node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableClusterOnIndex(node, ctx);
            }
            protected override void EnterNode (PgAlterTableClusterOnIndex node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableClusterOnIndex(node, ctx);
            }
            protected override void ExitNode (PgAlterTableClusterOnIndex node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableClusterOnIndex(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableDetachPartition to the owner's
        /// AlterTableDetachPartition methods without any conversion, unlike the attach delegate
        /// above.
        /// </summary>
        private class AlterTableDetachPartitionDelegate : AstDelegate<PgAlterTableDetachPartition, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableDetachPartitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.VisitAlterTableDetachPartition(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDetachPartition(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDetachPartition(node, ctx);
            }
            protected override void EnterNode (PgAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDetachPartition(node, ctx);
            }
            protected override void ExitNode (PgAlterTableDetachPartition node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDetachPartition(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableEnableDisableRowLevel to the owner's
        /// AlterTableEnableDisableRowLevel methods, one owner method per hook.
        /// </summary>
        private class AlterTableEnableDisableRowLevelDelegate : AstDelegate<PgAlterTableEnableDisableRowLevel, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableEnableDisableRowLevelDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableEnableDisableRowLevel node, TContext ctx)
            {
                this.owner.VisitAlterTableEnableDisableRowLevel(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableEnableDisableRowLevel node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableEnableDisableRowLevel(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableEnableDisableRowLevel node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableEnableDisableRowLevel(node, ctx);
            }
            protected override void EnterNode (PgAlterTableEnableDisableRowLevel node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableEnableDisableRowLevel(node, ctx);
            }
            protected override void ExitNode (PgAlterTableEnableDisableRowLevel node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableEnableDisableRowLevel(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableEnableDisableRule to the owner's
        /// AlterTableEnableDisableRule methods; node and ctx pass straight through.
        /// </summary>
        private class AlterTableEnableDisableRuleDelegate : AstDelegate<PgAlterTableEnableDisableRule, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableEnableDisableRuleDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableEnableDisableRule node, TContext ctx)
            {
                this.owner.VisitAlterTableEnableDisableRule(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableEnableDisableRule node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableEnableDisableRule(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableEnableDisableRule node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableEnableDisableRule(node, ctx);
            }
            protected override void EnterNode (PgAlterTableEnableDisableRule node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableEnableDisableRule(node, ctx);
            }
            protected override void ExitNode (PgAlterTableEnableDisableRule node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableEnableDisableRule(node, ctx);
            }
            
        }

        /// <summary>
        /// Forwards the hooks for PgAlterTableEnableDisableTrigger to the owner's
        /// AlterTableEnableDisableTrigger methods, passing the node with its own type.
        /// </summary>
        private class AlterTableEnableDisableTriggerDelegate : AstDelegate<PgAlterTableEnableDisableTrigger, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableEnableDisableTriggerDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableEnableDisableTrigger node, TContext ctx)
            {
                this.owner.VisitAlterTableEnableDisableTrigger(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableEnableDisableTrigger node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableEnableDisableTrigger(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableEnableDisableTrigger node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableEnableDisableTrigger(node, ctx);
            }
            protected override void EnterNode (PgAlterTableEnableDisableTrigger node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableEnableDisableTrigger(node, ctx);
            }
            protected override void ExitNode (PgAlterTableEnableDisableTrigger node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableEnableDisableTrigger(node, ctx);
            }
            
        }

        /// <summary>
        /// Separate from the trigger delegate above, with its own owner methods carrying the
        /// TriggerValue suffix. The two node types therefore never share a handler through these
        /// delegates, and changing one does not affect the other.
        /// </summary>
        private class AlterTableEnableDisableTriggerValueDelegate : AstDelegate<PgAlterTableEnableDisableTriggerValue, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public AlterTableEnableDisableTriggerValueDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
            {
                this.owner.VisitAlterTableEnableDisableTriggerValue(node, ctx);
            }
            protected override void BeforeChildren(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableEnableDisableTriggerValue(node, ctx);
            }
            protected override void AfterChildren(PgAlterTableEnableDisableTriggerValue node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableEnableDisableTriggerValue(node, ctx);
            }
            protected override void EnterNode (PgAlterTableEnableDisableTriggerValue node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableEnableDisableTriggerValue(node, ctx);
            }
            protected override void ExitNode (PgAlterTableEnableDisableTriggerValue node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableEnableDisableTriggerValue(node, ctx);
            }
            
        }

        private partial class AlterTableForceRowLevelDelegate : AstDelegate<PgAlterTableForceRowLevel, TContext>
        {
            /// <summary>
            /// Owner link for PgAlterTableForceRowLevel nodes. Being readonly, it can only be
            /// assigned in a constructor or field initializer of this class, which may sit in any
            /// part of the partial class.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
        }
    }
}
