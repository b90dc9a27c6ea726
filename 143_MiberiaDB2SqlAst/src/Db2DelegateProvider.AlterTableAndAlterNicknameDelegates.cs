/*
 * Nested delegate classes that connect a generic AST traversal to the enclosing
 * Db2DelegateProvider, one class per DB2 node type for ALTER TABLE clauses, attach options and
 * ALTER NICKNAME clauses. Each class derives from AstDelegate<TNode, TContext>, passes its
 * VisitorRequest to that base, and keeps the provider as a readonly owner. When the traversal
 * calls Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode for a node of its type, the
 * delegate calls the owner method named after that phase and node type. It passes the node and the
 * context through unchanged. All real handling therefore lives in the owner's per-node methods,
 * and per-traversal data travels in ctx.
 */
#nullable disable

namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.AnsiSql.AST;

    using SnowFlake.Common.Script.Ast;

    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class AlterTableCompressDelegate : AstDelegate<Db2AlterTableCompress, TContext>
        {
            /// <inheritdoc />
            protected override void AfterChildren(Db2AlterTableCompress node, TContext ctx)
            {
                // Hands the compress node to the owner after its children. The override returns
                // nothing, so whatever the owner's hook produces has to be kept in ctx or in the
                // owner itself.
                this.owner.AfterChildrenAlterTableCompress(node, ctx);
            }

            /// <inheritdoc />
            protected override void EnterNode(Db2AlterTableCompress node, TContext ctx)
            {
                // EnterNode for compress nodes goes straight to the owner. To change how these
                // nodes are entered, edit the owner's EnterNodeAlterTableCompress rather than this
                // delegate.
                this.owner.EnterNodeAlterTableCompress(node, ctx);
            }

            /// <inheritdoc />
            protected override void ExitNode(Db2AlterTableCompress node, TContext ctx)
            {
                // The owner method name is always "phase name + node suffix", as here with
                // ExitNodeAlterTableCompress. New forwarders in this file must keep that naming so
                // they reach the matching owner method.
                this.owner.ExitNodeAlterTableCompress(node, ctx);
            }
        }

        /// <summary>
        /// Binds Db2AlterTableDataCapture nodes to the owner's five DataCapture methods. The
        /// generic argument fixes the node type, so each override already receives a typed node and
        /// needs no cast.
        /// </summary>
        private class AlterTableDataCaptureDelegate : AstDelegate<Db2AlterTableDataCapture, TContext>
        {
            /// <summary>
            /// Provider whose methods receive every callback. It is readonly, so a delegate stays
            /// tied for its whole life to the provider that built it.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base untouched, and the delegate does not read
            /// it again. The owner is stored without a null check, so a null owner would only show
            /// up as a NullReferenceException on the first forwarded callback.
            /// </summary>
            public AlterTableDataCaptureDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the node and context as they are and adds no work of its own. Which
            /// phases fire for a node, and in what order, is decided by the caller of these
            /// overrides, not by this class.
            /// </summary>
            protected override void Visit(Db2AlterTableDataCapture node, TContext ctx)
            {
                // The data-capture node is passed on with no conversion. The owner method
                // therefore has to accept Db2AlterTableDataCapture or a type it converts to
                // implicitly.
                this.owner.VisitAlterTableDataCapture(node, ctx);
            }

            /// <inheritdoc />
            protected override void BeforeChildren(Db2AlterTableDataCapture node, TContext ctx)
            {
                // BeforeChildren forwarding lets the owner act before the node's children are
                // handled, for example to push state into ctx that the children will read.
                this.owner.BeforeChildrenAlterTableDataCapture(node, ctx);
            }

            /// <inheritdoc />
            protected override void AfterChildren(Db2AlterTableDataCapture node, TContext ctx)
            {
                // AfterChildren forwarding is where the owner can use results that the children
                // left in ctx. The delegate itself keeps nothing between the two calls.
                this.owner.AfterChildrenAlterTableDataCapture(node, ctx);
            }

            /// <inheritdoc />
            protected override void EnterNode(Db2AlterTableDataCapture node, TContext ctx)
            {
                // EnterNode is forwarded the same way as the other phases. None of these
                // forwarders skips a call, so every phase reaching this delegate reaches the
                // owner.
                this.owner.EnterNodeAlterTableDataCapture(node, ctx);
            }

            /// <inheritdoc />
            protected override void ExitNode(Db2AlterTableDataCapture node, TContext ctx)
            {
                // ExitNode is the last of the five forwarders here. Any cleanup of context state
                // started on entry belongs in the owner's ExitNodeAlterTableDataCapture.
                this.owner.ExitNodeAlterTableDataCapture(node, ctx);
            }
        }

        /// <summary>
        /// Unlike the other delegates in this file, this one converts each node to
        /// SqlAlterTableDetachPartition before forwarding. The owner methods it calls take that
        /// type from Miberia.AnsiSql.AST, not the DB2 node type.
        /// </summary>
        private class AlterTableDetachPartitionDelegate : AstDelegate<Db2AlterTableDetachPartition, TContext>
        {
            /// <summary>
            /// Owner provider used by all five forwarders below. It is set once in the constructor
            /// and never replaced.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as the other delegates: the request goes to the base and the owner
            /// is stored for later forwarding.
            /// </summary>
            public AlterTableDetachPartitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit applies the explicit conversion to SqlAlterTableDetachPartition. The
            /// Db2AlterTableDetachPartition node therefore takes the owner's
            /// VisitAlterTableDetachPartition path that is written for that type.
            /// </summary>
            protected override void Visit(Db2AlterTableDetachPartition node, TContext ctx)
            {
                // The cast only changes the static type used to pick the owner method. The context
                // argument is passed as is.
                this.owner.VisitAlterTableDetachPartition((SqlAlterTableDetachPartition)node, ctx);
            }

            /// <inheritdoc />
            protected override void BeforeChildren(Db2AlterTableDetachPartition node, TContext ctx)
            {
                // The same conversion is repeated in every phase. A new phase added to this
                // delegate must cast the same way to call the owner methods typed on
                // SqlAlterTableDetachPartition.
                this.owner.BeforeChildrenAlterTableDetachPartition((SqlAlterTableDetachPartition)node, ctx);
            }

            /// <inheritdoc />
            protected override void AfterChildren(Db2AlterTableDetachPartition node, TContext ctx)
            {
                // AfterChildren for detach-partition nodes also goes through the converted type.
                // Owner code must not rely on receiving the DB2-specific type here.
                this.owner.AfterChildrenAlterTableDetachPartition((SqlAlterTableDetachPartition)node, ctx);
            }

            /// <inheritdoc />
            protected override void EnterNode(Db2AlterTableDetachPartition node, TContext ctx)
            {
                // EnterNode forwards the converted node. As elsewhere, nothing is returned, and
                // effects happen only in the owner or in ctx.
                this.owner.EnterNodeAlterTableDetachPartition((SqlAlterTableDetachPartition)node, ctx);
            }

            /// <inheritdoc />
            protected override void ExitNode(Db2AlterTableDetachPartition node, TContext ctx)
            {
                // ExitNode completes the detach-partition forwarding with the same cast as the
                // other four phases.
                this.owner.ExitNodeAlterTableDetachPartition((SqlAlterTableDetachPartition)node, ctx);
            }
        }

        #region AlterTable Remaining Delegates

        /// <summary>
        /// Forwards Db2AlterTableDropConstraintName nodes to the owner's DropConstraintName
        /// methods, one call per phase. The node is passed without conversion.
        /// </summary>
        private class AlterTableDropConstraintNameDelegate : AstDelegate<Db2AlterTableDropConstraintName, TContext>
        {
            /// <summary>
            /// Readonly owner reference. It is the only field declared in this delegate.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider whose DropConstraintName methods will run for every callback
            /// this delegate gets.
            /// </summary>
            public AlterTableDropConstraintNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the drop-constraint-name node to the owner unchanged. These overrides
            /// carry no inheritdoc tags, but they still override the same AstDelegate phases as the
            /// documented ones above.
            /// </summary>
            protected override void Visit(Db2AlterTableDropConstraintName node, TContext ctx)
            {
                this.owner.VisitAlterTableDropConstraintName(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropConstraintName node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropConstraintName(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropConstraintName node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropConstraintName(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropConstraintName node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropConstraintName(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropConstraintName node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropConstraintName(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropDistribution. It has the same five-phase forwarding shape
        /// as its neighbours, and only the owner method names and the node type differ.
        /// </summary>
        private class AlterTableDropDistributionDelegate : AstDelegate<Db2AlterTableDropDistribution, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// The request is consumed by the AstDelegate base constructor; the provider is kept
            /// for forwarding.
            /// </summary>
            public AlterTableDropDistributionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Drop-distribution nodes reach the owner's VisitAlterTableDropDistribution with their
            /// own type.
            /// </summary>
            protected override void Visit(Db2AlterTableDropDistribution node, TContext ctx)
            {
                this.owner.VisitAlterTableDropDistribution(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropDistribution node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropDistribution(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropDistribution node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropDistribution(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropDistribution node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropDistribution(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropDistribution node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropDistribution(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropForeignKey. Each phase calls the owner method whose name
        /// ends in AlterTableDropForeignKey.
        /// </summary>
        private class AlterTableDropForeignKeyDelegate : AstDelegate<Db2AlterTableDropForeignKey, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropForeignKeyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the foreign-key drop node. The delegate makes no check on the node,
            /// so a null node is passed to the owner as is.
            /// </summary>
            protected override void Visit(Db2AlterTableDropForeignKey node, TContext ctx)
            {
                this.owner.VisitAlterTableDropForeignKey(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropForeignKey node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropForeignKey(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropForeignKey node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropForeignKey(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropForeignKey node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropForeignKey(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropForeignKey node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropForeignKey(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropPeriod. It forwards all five phases to the owner's
        /// DropPeriod methods.
        /// </summary>
        private class AlterTableDropPeriodDelegate : AstDelegate<Db2AlterTableDropPeriod, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropPeriodDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the drop-period node and context to the owner's Visit method. No state is
            /// kept between phases.
            /// </summary>
            protected override void Visit(Db2AlterTableDropPeriod node, TContext ctx)
            {
                this.owner.VisitAlterTableDropPeriod(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropPeriod node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropPeriod(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropPeriod node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropPeriod(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropPeriod node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropPeriod(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropPeriod node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropPeriod(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropPrimaryKey. Forwarding is one-to-one: each override calls
        /// exactly one owner method.
        /// </summary>
        private class AlterTableDropPrimaryKeyDelegate : AstDelegate<Db2AlterTableDropPrimaryKey, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropPrimaryKeyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The primary-key drop node goes to VisitAlterTableDropPrimaryKey unchanged.
            /// </summary>
            protected override void Visit(Db2AlterTableDropPrimaryKey node, TContext ctx)
            {
                this.owner.VisitAlterTableDropPrimaryKey(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropPrimaryKey node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropPrimaryKey(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropPrimaryKey node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropPrimaryKey(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropPrimaryKey node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropPrimaryKey(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropPrimaryKey node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropPrimaryKey(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropQuery. It has the same owner field, constructor and five
        /// forwarders as the other drop delegates.
        /// </summary>
        private class AlterTableDropQueryDelegate : AstDelegate<Db2AlterTableDropQuery, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropQueryDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the drop-query node. Results must come back through ctx, because the
            /// override returns void.
            /// </summary>
            protected override void Visit(Db2AlterTableDropQuery node, TContext ctx)
            {
                this.owner.VisitAlterTableDropQuery(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropQuery node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropQuery(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropQuery node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropQuery(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropQuery node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropQuery(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropQuery node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropQuery(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropRestrict. Its owner methods carry the
        /// AlterTableDropRestrict suffix.
        /// </summary>
        private class AlterTableDropRestrictDelegate : AstDelegate<Db2AlterTableDropRestrict, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropRestrictDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the drop-restrict node to the owner's Visit method without conversion.
            /// </summary>
            protected override void Visit(Db2AlterTableDropRestrict node, TContext ctx)
            {
                this.owner.VisitAlterTableDropRestrict(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropRestrict node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropRestrict(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropRestrict node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropRestrict(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropRestrict node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropRestrict(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropRestrict node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropRestrict(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropSecurityPolicy. It forwards each phase to the matching
        /// owner method.
        /// </summary>
        private class AlterTableDropSecurityPolicyDelegate : AstDelegate<Db2AlterTableDropSecurityPolicy, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropSecurityPolicyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hands the security-policy drop node to the owner. The node type in the
            /// override must match the generic argument of the base class.
            /// </summary>
            protected override void Visit(Db2AlterTableDropSecurityPolicy node, TContext ctx)
            {
                this.owner.VisitAlterTableDropSecurityPolicy(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropSecurityPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropSecurityPolicy(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropSecurityPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropSecurityPolicy(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropSecurityPolicy node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropSecurityPolicy(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropSecurityPolicy node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropSecurityPolicy(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableDropVersioning. It maps all five phases to the owner's
        /// DropVersioning methods.
        /// </summary>
        private class AlterTableDropVersioningDelegate : AstDelegate<Db2AlterTableDropVersioning, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableDropVersioningDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the drop-versioning node to VisitAlterTableDropVersioning.
            /// </summary>
            protected override void Visit(Db2AlterTableDropVersioning node, TContext ctx)
            {
                this.owner.VisitAlterTableDropVersioning(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableDropVersioning node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableDropVersioning(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableDropVersioning node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableDropVersioning(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableDropVersioning node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableDropVersioning(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableDropVersioning node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableDropVersioning(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableLocksize. Its owner methods use the Locksize spelling exactly
        /// as written here.
        /// </summary>
        private class AlterTableLocksizeDelegate : AstDelegate<Db2AlterTableLocksize, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableLocksizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit sends the locksize node to the owner with the same context it received.
            /// </summary>
            protected override void Visit(Db2AlterTableLocksize node, TContext ctx)
            {
                this.owner.VisitAlterTableLocksize(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableLocksize node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableLocksize(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableLocksize node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableLocksize(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableLocksize node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableLocksize(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableLocksize node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableLocksize(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableLogIndex. It has the same five-phase forwarding as the rest of
        /// the ALTER TABLE delegates.
        /// </summary>
        private class AlterTableLogIndexDelegate : AstDelegate<Db2AlterTableLogIndex, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableLogIndexDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The log-index node reaches VisitAlterTableLogIndex unchanged.
            /// </summary>
            protected override void Visit(Db2AlterTableLogIndex node, TContext ctx)
            {
                this.owner.VisitAlterTableLogIndex(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableLogIndex node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableLogIndex(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableLogIndex node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableLogIndex(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableLogIndex node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableLogIndex(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableLogIndex node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableLogIndex(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTablePctfree. It forwards every phase to the owner's Pctfree
        /// methods.
        /// </summary>
        private class AlterTablePctfreeDelegate : AstDelegate<Db2AlterTablePctfree, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTablePctfreeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the pctfree node to the owner; any value the node carries is read by
            /// the owner, not here.
            /// </summary>
            protected override void Visit(Db2AlterTablePctfree node, TContext ctx)
            {
                this.owner.VisitAlterTablePctfree(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTablePctfree node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTablePctfree(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTablePctfree node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTablePctfree(node, ctx);
            }
            protected override void EnterNode(Db2AlterTablePctfree node, TContext ctx)
            {
                this.owner.EnterNodeAlterTablePctfree(node, ctx);
            }
            protected override void ExitNode(Db2AlterTablePctfree node, TContext ctx)
            {
                this.owner.ExitNodeAlterTablePctfree(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableValueCompression. Its owner methods end in
        /// AlterTableValueCompression.
        /// </summary>
        private class AlterTableValueCompressionDelegate : AstDelegate<Db2AlterTableValueCompression, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableValueCompressionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the value-compression node's Visit to the owner.
            /// </summary>
            protected override void Visit(Db2AlterTableValueCompression node, TContext ctx)
            {
                this.owner.VisitAlterTableValueCompression(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableValueCompression node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableValueCompression(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableValueCompression node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableValueCompression(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableValueCompression node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableValueCompression(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableValueCompression node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableValueCompression(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterTableVolatile, the last of the ALTER TABLE delegates in this file,
        /// with the same forwarding shape.
        /// </summary>
        private class AlterTableVolatileDelegate : AstDelegate<Db2AlterTableVolatile, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterTableVolatileDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hands the volatile node to VisitAlterTableVolatile unchanged.
            /// </summary>
            protected override void Visit(Db2AlterTableVolatile node, TContext ctx)
            {
                this.owner.VisitAlterTableVolatile(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterTableVolatile node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterTableVolatile(node, ctx);
            }
            protected override void AfterChildren(Db2AlterTableVolatile node, TContext ctx)
            {
                this.owner.AfterChildrenAlterTableVolatile(node, ctx);
            }
            protected override void EnterNode(Db2AlterTableVolatile node, TContext ctx)
            {
                this.owner.EnterNodeAlterTableVolatile(node, ctx);
            }
            protected override void ExitNode(Db2AlterTableVolatile node, TContext ctx)
            {
                this.owner.ExitNodeAlterTableVolatile(node, ctx);
            }
        }

        #endregion

        // Attach
        private class AttachOptionDelegate : AstDelegate<Db2AttachOption, TContext>
        {
            /// <summary>
            /// Owner for the attach-option delegate. Attach options follow the same
            /// one-call-per-phase forwarding as the ALTER TABLE delegates.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            public AttachOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Db2AttachOption nodes go to the owner's VisitAttachOption with no cast.
            /// </summary>
            protected override void Visit(Db2AttachOption node, TContext ctx)
            {
                this.owner.VisitAttachOption(node, ctx);
            }
            protected override void BeforeChildren(Db2AttachOption node, TContext ctx)
            {
                this.owner.BeforeChildrenAttachOption(node, ctx);
            }
            protected override void AfterChildren(Db2AttachOption node, TContext ctx)
            {
                this.owner.AfterChildrenAttachOption(node, ctx);
            }
            protected override void EnterNode(Db2AttachOption node, TContext ctx)
            {
                this.owner.EnterNodeAttachOption(node, ctx);
            }
            protected override void ExitNode(Db2AttachOption node, TContext ctx)
            {
                this.owner.ExitNodeAttachOption(node, ctx);
            }
        }

        // Alter Nickname
        private class AlterNicknameLocalNameClauseDelegate : AstDelegate<Db2AlterNicknameLocalNameClause, TContext>
        {
            /// <summary>
            /// Owner for the delegate that forwards Db2AlterNicknameLocalNameClause nodes, the
            /// first of the ALTER NICKNAME delegates.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameLocalNameClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the local-name clause to the owner's VisitAlterNicknameLocalNameClause.
            /// </summary>
            protected override void Visit(Db2AlterNicknameLocalNameClause node, TContext ctx)
            {
                this.owner.VisitAlterNicknameLocalNameClause(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameLocalNameClause node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameLocalNameClause(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameLocalNameClause node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameLocalNameClause(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameLocalNameClause node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameLocalNameClause(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameLocalNameClause node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameLocalNameClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameLocalTypeClause. Each phase calls the owner method with the
        /// AlterNicknameLocalTypeClause suffix.
        /// </summary>
        private class AlterNicknameLocalTypeClauseDelegate : AstDelegate<Db2AlterNicknameLocalTypeClause, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameLocalTypeClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the local-type clause to the owner unchanged.
            /// </summary>
            protected override void Visit(Db2AlterNicknameLocalTypeClause node, TContext ctx)
            {
                this.owner.VisitAlterNicknameLocalTypeClause(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameLocalTypeClause node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameLocalTypeClause(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameLocalTypeClause node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameLocalTypeClause(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameLocalTypeClause node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameLocalTypeClause(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameLocalTypeClause node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameLocalTypeClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameAddConstraint. It uses the same five-phase forwarding as
        /// the other nickname clauses.
        /// </summary>
        private class AlterNicknameAddConstraintDelegate : AstDelegate<Db2AlterNicknameAddConstraint, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameAddConstraintDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The add-constraint node goes to VisitAlterNicknameAddConstraint with its own type.
            /// </summary>
            protected override void Visit(Db2AlterNicknameAddConstraint node, TContext ctx)
            {
                this.owner.VisitAlterNicknameAddConstraint(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameAddConstraint node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameAddConstraint(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameAddConstraint node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameAddConstraint(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameAddConstraint node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameAddConstraint(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameAddConstraint node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameAddConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameAllowDisallowCaching. One node type covers both forms, so
        /// any distinction between them is made by the owner reading the node.
        /// </summary>
        private class AlterNicknameAllowDisallowCachingDelegate : AstDelegate<Db2AlterNicknameAllowDisallowCaching, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameAllowDisallowCachingDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the caching node without inspecting it.
            /// </summary>
            protected override void Visit(Db2AlterNicknameAllowDisallowCaching node, TContext ctx)
            {
                this.owner.VisitAlterNicknameAllowDisallowCaching(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameAllowDisallowCaching node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameAllowDisallowCaching(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameAllowDisallowCaching node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameAllowDisallowCaching(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameAllowDisallowCaching node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameAllowDisallowCaching(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameAllowDisallowCaching node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameAllowDisallowCaching(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameAlterColumn. It forwards every phase to the owner's
        /// AlterColumn methods.
        /// </summary>
        private class AlterNicknameAlterColumnDelegate : AstDelegate<Db2AlterNicknameAlterColumn, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameAlterColumnDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the alter-column node to the owner's Visit method.
            /// </summary>
            protected override void Visit(Db2AlterNicknameAlterColumn node, TContext ctx)
            {
                this.owner.VisitAlterNicknameAlterColumn(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameAlterColumn node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameAlterColumn(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameAlterColumn node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameAlterColumn(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameAlterColumn node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameAlterColumn(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameAlterColumn node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameAlterColumn(node, ctx);
            }
        }

        /// <summary>
        /// This delegate, its node type and its owner methods all use the NickName casing. Code
        /// that calls or adds these methods must match that spelling, not the Nickname form used by
        /// its neighbours.
        /// </summary>
        private class AlterNickNameAlterConstraintDelegate : AstDelegate<Db2AlterNickNameAlterConstraint, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNickNameAlterConstraintDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitAlterNickNameAlterConstraint, with the capital N used
            /// throughout this delegate.
            /// </summary>
            protected override void Visit(Db2AlterNickNameAlterConstraint node, TContext ctx)
            {
                this.owner.VisitAlterNickNameAlterConstraint(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNickNameAlterConstraint node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNickNameAlterConstraint(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNickNameAlterConstraint node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNickNameAlterConstraint(node, ctx);
            }
            protected override void EnterNode(Db2AlterNickNameAlterConstraint node, TContext ctx)
            {
                this.owner.EnterNodeAlterNickNameAlterConstraint(node, ctx);
            }
            protected override void ExitNode(Db2AlterNickNameAlterConstraint node, TContext ctx)
            {
                this.owner.ExitNodeAlterNickNameAlterConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for Db2AlterNicknameDrop. It maps the five phases to the owner's
        /// AlterNicknameDrop methods.
        /// </summary>
        private class AlterNicknameDropDelegate : AstDelegate<Db2AlterNicknameDrop, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public AlterNicknameDropDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The nickname drop node reaches the owner's Visit method unchanged.
            /// </summary>
            protected override void Visit(Db2AlterNicknameDrop node, TContext ctx)
            {
                this.owner.VisitAlterNicknameDrop(node, ctx);
            }
            protected override void BeforeChildren(Db2AlterNicknameDrop node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterNicknameDrop(node, ctx);
            }
            protected override void AfterChildren(Db2AlterNicknameDrop node, TContext ctx)
            {
                this.owner.AfterChildrenAlterNicknameDrop(node, ctx);
            }
            protected override void EnterNode(Db2AlterNicknameDrop node, TContext ctx)
            {
                this.owner.EnterNodeAlterNicknameDrop(node, ctx);
            }
            protected override void ExitNode(Db2AlterNicknameDrop node, TContext ctx)
            {
                this.owner.ExitNodeAlterNicknameDrop(node, ctx);
            }
        }

        private partial class AlterNicknameStatementDelegate : AstDelegate<Db2AlterNicknameStatement, TContext>
        {
            /// <summary>
            /// Owner reference for the nickname statement delegate, held the same way as in every
            /// other delegate here.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to the AstDelegate base and keeps the provider, so forwarding
            /// overrides on this delegate can reach the owner's statement methods.
            /// </summary>
            public AlterNicknameStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // The owner is assigned once. Because the field is readonly, it cannot be changed
                // after construction.
                this.owner = owner;
            }
        }
    }
}
