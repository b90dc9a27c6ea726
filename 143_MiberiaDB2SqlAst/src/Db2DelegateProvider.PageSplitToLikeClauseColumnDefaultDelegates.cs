/*
 * Routes the traversal hooks for a set of DB2 AST node types back to the one Db2DelegateProvider
 * that created each delegate. Each nested delegate is tied to a single node type through the first
 * generic argument of AstDelegate. It keeps its provider in a read-only field and hands the
 * VisitorRequest to the base constructor unchanged. Each of its hook overrides only calls the
 * provider method named by the hook followed by the node type name without the Db2 prefix, passing
 * the node and context through as received. AstDelegate decides when and in what order the hooks
 * run. The provider's per-node methods are the only place these delegates send work, and the
 * delegates keep no other state.
 */
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>  {
		/// <summary>
		/// Binds Db2PageSplit nodes to the provider. The generic argument makes the base hand over
		/// nodes already typed as Db2PageSplit, so the forwarding calls below need no cast or type
		/// test.
		/// </summary>
		private class PageSplitDelegate : Zenletia.Common.Tools.AstDelegate<Db2PageSplit, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned, and every hook reaches the
            /// provider through it. The constructor does not check for null, so a null owner only
            /// surfaces as a NullReferenceException on the first hook call.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base unchanged. The only thing this constructor adds is the
            /// link back to the provider.
            /// </summary>
            public PageSplitDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// How the target name is formed: hook Visit plus type Db2PageSplit with Db2 dropped
            /// gives VisitPageSplit. The other four hooks follow the same rule, giving
            /// BeforeChildrenPageSplit, AfterChildrenPageSplit, EnterNodePageSplit and
            /// ExitNodePageSplit.
            /// </summary>
            protected override void Visit(Db2PageSplit node, TContext ctx)
            {
                owner.VisitPageSplit(node, ctx);
            }

            protected override void BeforeChildren(Db2PageSplit node, TContext ctx)
            {
                owner.BeforeChildrenPageSplit(node, ctx);
            }

            protected override void AfterChildren(Db2PageSplit node, TContext ctx)
            {
                owner.AfterChildrenPageSplit(node, ctx);
            }

            protected override void EnterNode(Db2PageSplit node, TContext ctx)
            {
                owner.EnterNodePageSplit(node, ctx);
            }

            /// <summary>
            /// Maps to ExitNodePageSplit. The delegate keeps no record of which nodes were entered,
            /// so any pairing of enter and exit work has to be tracked by the provider or in ctx.
            /// </summary>
            protected override void ExitNode(Db2PageSplit node, TContext ctx)
            {
                owner.ExitNodePageSplit(node, ctx);
            }
        }
		/// <summary>
		/// Being nested inside the provider lets this class call provider members even if they are
		/// private or protected. A delegate declared outside the provider could not do that.
		/// </summary>
		private class PartitionByIndexElementDelegate : Zenletia.Common.Tools.AstDelegate<Db2PartitionByIndexElement, TContext>
        {
            /// <summary>
            /// Holding the provider here keeps it reachable for as long as this delegate instance
            /// is alive.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            public PartitionByIndexElementDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is passed through exactly as received. The delegate keeps no context of its own,
            /// so any state needed across hooks must live in ctx or on the provider.
            /// </summary>
            protected override void Visit(Db2PartitionByIndexElement node, TContext ctx)
            {
                owner.VisitPartitionByIndexElement(node, ctx);
            }

            protected override void BeforeChildren(Db2PartitionByIndexElement node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByIndexElement(node, ctx);
            }

            protected override void AfterChildren(Db2PartitionByIndexElement node, TContext ctx)
            {
                owner.AfterChildrenPartitionByIndexElement(node, ctx);
            }

            protected override void EnterNode(Db2PartitionByIndexElement node, TContext ctx)
            {
                owner.EnterNodePartitionByIndexElement(node, ctx);
            }

            protected override void ExitNode(Db2PartitionByIndexElement node, TContext ctx)
            {
                owner.ExitNodePartitionByIndexElement(node, ctx);
            }
        }
		/// <summary>
		/// Has the same shape as the element delegate above but is typed to
		/// Db2PartitionByIndexOption. Each class must call the methods with its own suffix, or
		/// option nodes would be handed to the element methods.
		/// </summary>
		private class PartitionByIndexOptionDelegate : Zenletia.Common.Tools.AstDelegate<Db2PartitionByIndexOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public PartitionByIndexOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2PartitionByIndexOption node, TContext ctx)
            {
                owner.VisitPartitionByIndexOption(node, ctx);
            }

            /// <summary>
            /// Maps to BeforeChildrenPartitionByIndexOption. If that provider method is renamed,
            /// this line has to change with it, because the call is bound by name at compile time.
            /// </summary>
            protected override void BeforeChildren(Db2PartitionByIndexOption node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByIndexOption(node, ctx);
            }

            protected override void AfterChildren(Db2PartitionByIndexOption node, TContext ctx)
            {
                // Maps to AfterChildrenPartitionByIndexOption, and it keeps the same node and ctx
                // that BeforeChildren received for this node.
                owner.AfterChildrenPartitionByIndexOption(node, ctx);
            }

            protected override void EnterNode(Db2PartitionByIndexOption node, TContext ctx)
            {
                owner.EnterNodePartitionByIndexOption(node, ctx);
            }

            protected override void ExitNode(Db2PartitionByIndexOption node, TContext ctx)
            {
                owner.ExitNodePartitionByIndexOption(node, ctx);
            }
        }
		/// <summary>
		/// Forwards the hooks for Db2Partitioned nodes to the provider's Partitioned methods.
		/// </summary>
		private class PartitionedDelegate : Zenletia.Common.Tools.AstDelegate<Db2Partitioned, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public PartitionedDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override is protected, so only AstDelegate and classes derived from it can call
            /// it. Outside code cannot call it directly.
            /// </summary>
            protected override void Visit(Db2Partitioned node, TContext ctx)
            {
                owner.VisitPartitioned(node, ctx);
            }

            protected override void BeforeChildren(Db2Partitioned node, TContext ctx)
            {
                owner.BeforeChildrenPartitioned(node, ctx);
            }

            protected override void AfterChildren(Db2Partitioned node, TContext ctx)
            {
                owner.AfterChildrenPartitioned(node, ctx);
            }

            protected override void EnterNode(Db2Partitioned node, TContext ctx)
            {
                owner.EnterNodePartitioned(node, ctx);
            }

            protected override void ExitNode(Db2Partitioned node, TContext ctx)
            {
                owner.ExitNodePartitioned(node, ctx);
            }
        }
		/// <summary>
		/// Delegate for Db2PiecesizeInteger; the name is used as it stands for the method suffix
		/// PiecesizeInteger.
		/// </summary>
		private class PiecesizeIntegerDelegate : Zenletia.Common.Tools.AstDelegate<Db2PiecesizeInteger, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public PiecesizeIntegerDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing is returned and no exception is caught. Whatever VisitPiecesizeInteger
            /// throws goes straight back to whoever called this hook.
            /// </summary>
            protected override void Visit(Db2PiecesizeInteger node, TContext ctx)
            {
                owner.VisitPiecesizeInteger(node, ctx);
            }

            protected override void BeforeChildren(Db2PiecesizeInteger node, TContext ctx)
            {
                owner.BeforeChildrenPiecesizeInteger(node, ctx);
            }

            protected override void AfterChildren(Db2PiecesizeInteger node, TContext ctx)
            {
                owner.AfterChildrenPiecesizeInteger(node, ctx);
            }

            protected override void EnterNode(Db2PiecesizeInteger node, TContext ctx)
            {
                owner.EnterNodePiecesizeInteger(node, ctx);
            }

            protected override void ExitNode(Db2PiecesizeInteger node, TContext ctx)
            {
                owner.ExitNodePiecesizeInteger(node, ctx);
            }
        }
		/// <summary>
		/// Db2Priqty maps to the suffix Priqty, so, for example, the EnterNode hook below calls
		/// EnterNodePriqty.
		/// </summary>
		private class PriqtyDelegate : Zenletia.Common.Tools.AstDelegate<Db2Priqty, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public PriqtyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2Priqty node, TContext ctx)
            {
                owner.VisitPriqty(node, ctx);
            }

            protected override void BeforeChildren(Db2Priqty node, TContext ctx)
            {
                owner.BeforeChildrenPriqty(node, ctx);
            }

            protected override void AfterChildren(Db2Priqty node, TContext ctx)
            {
                owner.AfterChildrenPriqty(node, ctx);
            }

            /// <summary>
            /// Calls EnterNodePriqty with the same node and ctx, and does no filtering, so every
            /// Db2Priqty node the base delivers reaches the provider.
            /// </summary>
            protected override void EnterNode(Db2Priqty node, TContext ctx)
            {
                owner.EnterNodePriqty(node, ctx);
            }

            protected override void ExitNode(Db2Priqty node, TContext ctx)
            {
                owner.ExitNodePriqty(node, ctx);
            }
        }
		/// <summary>
		/// A private nested type can only be created from inside Db2DelegateProvider. That lets the
		/// provider decide which owner each RandomOption delegate gets.
		/// </summary>
		private class RandomOptionDelegate : Zenletia.Common.Tools.AstDelegate<Db2RandomOption, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor runs with the request before owner is assigned in the body. If
            /// the base ever called a hook during construction, owner would still be null at that
            /// point.
            /// </summary>
            public RandomOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2RandomOption node, TContext ctx)
            {
                owner.VisitRandomOption(node, ctx);
            }

            protected override void BeforeChildren(Db2RandomOption node, TContext ctx)
            {
                owner.BeforeChildrenRandomOption(node, ctx);
            }

            protected override void AfterChildren(Db2RandomOption node, TContext ctx)
            {
                owner.AfterChildrenRandomOption(node, ctx);
            }

            protected override void EnterNode(Db2RandomOption node, TContext ctx)
            {
                owner.EnterNodeRandomOption(node, ctx);
            }

            protected override void ExitNode(Db2RandomOption node, TContext ctx)
            {
                owner.ExitNodeRandomOption(node, ctx);
            }
        }
		private class ReverseScansDelegate : Zenletia.Common.Tools.AstDelegate<Db2ReverseScans, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public ReverseScansDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each of the five hooks maps to exactly one provider method, and none skips or
            /// reorders anything. The sequence of calls the provider sees is the sequence the base
            /// produces.
            /// </summary>
            protected override void Visit(Db2ReverseScans node, TContext ctx)
            {
                owner.VisitReverseScans(node, ctx);
            }

            protected override void BeforeChildren(Db2ReverseScans node, TContext ctx)
            {
                owner.BeforeChildrenReverseScans(node, ctx);
            }

            protected override void AfterChildren(Db2ReverseScans node, TContext ctx)
            {
                owner.AfterChildrenReverseScans(node, ctx);
            }

            protected override void EnterNode(Db2ReverseScans node, TContext ctx)
            {
                owner.EnterNodeReverseScans(node, ctx);
            }

            protected override void ExitNode(Db2ReverseScans node, TContext ctx)
            {
                owner.ExitNodeReverseScans(node, ctx);
            }
        }
		/// <summary>
		/// Delegate for Db2Secqty, with the suffix Secqty used as it stands.
		/// </summary>
		private class SecqtyDelegate : Zenletia.Common.Tools.AstDelegate<Db2Secqty, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public SecqtyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// TContext is the outer class's own type parameter, so a provider closed over one
            /// context type gets delegates over that same type. ctx therefore needs no conversion
            /// on its way through.
            /// </summary>
            protected override void Visit(Db2Secqty node, TContext ctx)
            {
                owner.VisitSecqty(node, ctx);
            }

            protected override void BeforeChildren(Db2Secqty node, TContext ctx)
            {
                owner.BeforeChildrenSecqty(node, ctx);
            }

            protected override void AfterChildren(Db2Secqty node, TContext ctx)
            {
                owner.AfterChildrenSecqty(node, ctx);
            }

            protected override void EnterNode(Db2Secqty node, TContext ctx)
            {
                owner.EnterNodeSecqty(node, ctx);
            }

            protected override void ExitNode(Db2Secqty node, TContext ctx)
            {
                owner.ExitNodeSecqty(node, ctx);
            }
        }
		/// <summary>
		/// Forwards the hooks for Db2SpecificationOnly nodes to the provider's SpecificationOnly
		/// methods.
		/// </summary>
		private class SpecificationOnlyDelegate : Zenletia.Common.Tools.AstDelegate<Db2SpecificationOnly, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public SpecificationOnlyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No field other than owner is touched. One delegate instance can therefore forward
            /// hooks for any number of Db2SpecificationOnly nodes without carrying data from one
            /// node to the next.
            /// </summary>
            protected override void Visit(Db2SpecificationOnly node, TContext ctx)
            {
                owner.VisitSpecificationOnly(node, ctx);
            }

            protected override void BeforeChildren(Db2SpecificationOnly node, TContext ctx)
            {
                owner.BeforeChildrenSpecificationOnly(node, ctx);
            }

            protected override void AfterChildren(Db2SpecificationOnly node, TContext ctx)
            {
                owner.AfterChildrenSpecificationOnly(node, ctx);
            }

            protected override void EnterNode(Db2SpecificationOnly node, TContext ctx)
            {
                owner.EnterNodeSpecificationOnly(node, ctx);
            }

            protected override void ExitNode(Db2SpecificationOnly node, TContext ctx)
            {
                owner.ExitNodeSpecificationOnly(node, ctx);
            }
        }
		/// <summary>
		/// Db2UsingSpecification and Db2UsingStogroup below are separate node types with separate
		/// delegates. Each class's calls must keep their own suffix so the two never share provider
		/// methods.
		/// </summary>
		private class UsingSpecificationDelegate : Zenletia.Common.Tools.AstDelegate<Db2UsingSpecification, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public UsingSpecificationDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UsingSpecification node, TContext ctx)
            {
                owner.VisitUsingSpecification(node, ctx);
            }

            protected override void BeforeChildren(Db2UsingSpecification node, TContext ctx)
            {
                owner.BeforeChildrenUsingSpecification(node, ctx);
            }

            protected override void AfterChildren(Db2UsingSpecification node, TContext ctx)
            {
                owner.AfterChildrenUsingSpecification(node, ctx);
            }

            protected override void EnterNode(Db2UsingSpecification node, TContext ctx)
            {
                owner.EnterNodeUsingSpecification(node, ctx);
            }

            protected override void ExitNode(Db2UsingSpecification node, TContext ctx)
            {
                owner.ExitNodeUsingSpecification(node, ctx);
            }
        }
		/// <summary>
		/// Delegate for Db2UsingStogroup. A node of this type reaches only the UsingStogroup
		/// methods through this class.
		/// </summary>
		private class UsingStogroupDelegate : Zenletia.Common.Tools.AstDelegate<Db2UsingStogroup, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public UsingStogroupDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2UsingStogroup node, TContext ctx)
            {
                owner.VisitUsingStogroup(node, ctx);
            }

            protected override void BeforeChildren(Db2UsingStogroup node, TContext ctx)
            {
                owner.BeforeChildrenUsingStogroup(node, ctx);
            }

            /// <summary>
            /// Maps to AfterChildrenUsingStogroup, the counterpart of the BeforeChildren call
            /// above.
            /// </summary>
            protected override void AfterChildren(Db2UsingStogroup node, TContext ctx)
            {
                owner.AfterChildrenUsingStogroup(node, ctx);
            }

            protected override void EnterNode(Db2UsingStogroup node, TContext ctx)
            {
                owner.EnterNodeUsingStogroup(node, ctx);
            }

            protected override void ExitNode(Db2UsingStogroup node, TContext ctx)
            {
                owner.ExitNodeUsingStogroup(node, ctx);
            }
        }
		/// <summary>
		/// Forwards the hooks for Db2VcatCatalogName nodes, with the suffix VcatCatalogName used as
		/// it stands.
		/// </summary>
		private class VcatCatalogNameDelegate : Zenletia.Common.Tools.AstDelegate<Db2VcatCatalogName, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public VcatCatalogNameDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2VcatCatalogName node, TContext ctx)
            {
                owner.VisitVcatCatalogName(node, ctx);
            }

            protected override void BeforeChildren(Db2VcatCatalogName node, TContext ctx)
            {
                owner.BeforeChildrenVcatCatalogName(node, ctx);
            }

            protected override void AfterChildren(Db2VcatCatalogName node, TContext ctx)
            {
                owner.AfterChildrenVcatCatalogName(node, ctx);
            }

            protected override void EnterNode(Db2VcatCatalogName node, TContext ctx)
            {
                owner.EnterNodeVcatCatalogName(node, ctx);
            }

            /// <summary>
            /// Maps to ExitNodeVcatCatalogName.
            /// </summary>
            protected override void ExitNode(Db2VcatCatalogName node, TContext ctx)
            {
                owner.ExitNodeVcatCatalogName(node, ctx);
            }
        }
        #region ANONYMOUS DELEGATES

		/// <summary>
		/// The delegates from here on follow the same forwarding pattern, each typed to one Db2
		/// clause or option node. For this one, ExitNode, for example, reaches
		/// ExitNodeAsGeneratedExpressionClause.
		/// </summary>
		private class AsGeneratedExpressionClauseDelegate : Zenletia.Common.Tools.AstDelegate<Db2AsGeneratedExpressionClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public AsGeneratedExpressionClauseDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            /// <summary>
            /// Forwards to VisitAsGeneratedExpressionClause with no extra steps before or after the
            /// call.
            /// </summary>
            protected override void Visit(Db2AsGeneratedExpressionClause node, TContext ctx)
            {
                owner.VisitAsGeneratedExpressionClause(node, ctx);
            }

            protected override void BeforeChildren(Db2AsGeneratedExpressionClause node, TContext ctx)
            {
                owner.BeforeChildrenAsGeneratedExpressionClause(node, ctx);
            }

            protected override void AfterChildren(Db2AsGeneratedExpressionClause node, TContext ctx)
            {
                owner.AfterChildrenAsGeneratedExpressionClause(node, ctx);
            }

            protected override void EnterNode(Db2AsGeneratedExpressionClause node, TContext ctx)
            {
                owner.EnterNodeAsGeneratedExpressionClause(node, ctx);
            }

            protected override void ExitNode(Db2AsGeneratedExpressionClause node, TContext ctx)
            {
                owner.ExitNodeAsGeneratedExpressionClause(node, ctx);
            }
		}
		/// <summary>
		/// Db2AsRowChangeTimestampClause and the Db2AsRowTransactionStartIdClause delegate below
		/// have names that differ only after AsRow. Each must keep its own suffix or one clause's
		/// hooks would land in the other's methods.
		/// </summary>
		private class AsRowChangeTimestampClauseDelegate : Zenletia.Common.Tools.AstDelegate<Db2AsRowChangeTimestampClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public AsRowChangeTimestampClauseDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2AsRowChangeTimestampClause node, TContext ctx)
            {
                owner.VisitAsRowChangeTimestampClause(node, ctx);
            }

            protected override void BeforeChildren(Db2AsRowChangeTimestampClause node, TContext ctx)
            {
                owner.BeforeChildrenAsRowChangeTimestampClause(node, ctx);
            }

            protected override void AfterChildren(Db2AsRowChangeTimestampClause node, TContext ctx)
            {
                owner.AfterChildrenAsRowChangeTimestampClause(node, ctx);
            }

            protected override void EnterNode(Db2AsRowChangeTimestampClause node, TContext ctx)
            {
                owner.EnterNodeAsRowChangeTimestampClause(node, ctx);
            }

            protected override void ExitNode(Db2AsRowChangeTimestampClause node, TContext ctx)
            {
                owner.ExitNodeAsRowChangeTimestampClause(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2AsRowTransactionStartIdClause to the provider's
		/// AsRowTransactionStartIdClause methods.
		/// </summary>
		private class AsRowTransactionStartIdClauseDelegate : Zenletia.Common.Tools.AstDelegate<Db2AsRowTransactionStartIdClause, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public AsRowTransactionStartIdClauseDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2AsRowTransactionStartIdClause node, TContext ctx)
            {
                owner.VisitAsRowTransactionStartIdClause(node, ctx);
            }

            protected override void BeforeChildren(Db2AsRowTransactionStartIdClause node, TContext ctx)
            {
                owner.BeforeChildrenAsRowTransactionStartIdClause(node, ctx);
            }

            protected override void AfterChildren(Db2AsRowTransactionStartIdClause node, TContext ctx)
            {
                owner.AfterChildrenAsRowTransactionStartIdClause(node, ctx);
            }

            /// <summary>
            /// Maps to EnterNodeAsRowTransactionStartIdClause.
            /// </summary>
            protected override void EnterNode(Db2AsRowTransactionStartIdClause node, TContext ctx)
            {
                owner.EnterNodeAsRowTransactionStartIdClause(node, ctx);
            }

            protected override void ExitNode(Db2AsRowTransactionStartIdClause node, TContext ctx)
            {
                owner.ExitNodeAsRowTransactionStartIdClause(node, ctx);
            }
		}
		/// <summary>
		/// This is the first of five ColumnOption delegates, each typed to a different
		/// Db2ColumnOption node. Here the hook AfterChildren, for example, maps to
		/// AfterChildrenColumnOptionCompressSystem.
		/// </summary>
		private class ColumnOptionCompressSystemDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnOptionCompressSystem, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnOptionCompressSystemDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnOptionCompressSystem node, TContext ctx)
            {
                owner.VisitColumnOptionCompressSystem(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnOptionCompressSystem node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionCompressSystem(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnOptionCompressSystem node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionCompressSystem(node, ctx);
            }

            protected override void EnterNode(Db2ColumnOptionCompressSystem node, TContext ctx)
            {
                owner.EnterNodeColumnOptionCompressSystem(node, ctx);
            }

            protected override void ExitNode(Db2ColumnOptionCompressSystem node, TContext ctx)
            {
                owner.ExitNodeColumnOptionCompressSystem(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2ColumnOptionHidden, using the suffix ColumnOptionHidden.
		/// </summary>
		private class ColumnOptionHiddenDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnOptionHidden, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnOptionHiddenDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnOptionHidden node, TContext ctx)
            {
                owner.VisitColumnOptionHidden(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnOptionHidden node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionHidden(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnOptionHidden node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionHidden(node, ctx);
            }

            protected override void EnterNode(Db2ColumnOptionHidden node, TContext ctx)
            {
                owner.EnterNodeColumnOptionHidden(node, ctx);
            }

            protected override void ExitNode(Db2ColumnOptionHidden node, TContext ctx)
            {
                owner.ExitNodeColumnOptionHidden(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2ColumnOptionInlineLength, using the suffix
		/// ColumnOptionInlineLength.
		/// </summary>
		private class ColumnOptionInlineLengthDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnOptionInlineLength, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnOptionInlineLengthDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnOptionInlineLength node, TContext ctx)
            {
                owner.VisitColumnOptionInlineLength(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnOptionInlineLength node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionInlineLength(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnOptionInlineLength node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionInlineLength(node, ctx);
            }

            protected override void EnterNode(Db2ColumnOptionInlineLength node, TContext ctx)
            {
                owner.EnterNodeColumnOptionInlineLength(node, ctx);
            }

            protected override void ExitNode(Db2ColumnOptionInlineLength node, TContext ctx)
            {
                owner.ExitNodeColumnOptionInlineLength(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2ColumnOptionScope to the provider's ColumnOptionScope methods.
		/// </summary>
		private class ColumnOptionScopeDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnOptionScope, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnOptionScopeDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnOptionScope node, TContext ctx)
            {
                owner.VisitColumnOptionScope(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnOptionScope node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionScope(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnOptionScope node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionScope(node, ctx);
            }

            protected override void EnterNode(Db2ColumnOptionScope node, TContext ctx)
            {
                owner.EnterNodeColumnOptionScope(node, ctx);
            }

            protected override void ExitNode(Db2ColumnOptionScope node, TContext ctx)
            {
                owner.ExitNodeColumnOptionScope(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2ColumnOptionSecuredWith to the provider's
		/// ColumnOptionSecuredWith methods.
		/// </summary>
		private class ColumnOptionSecuredWithDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnOptionSecuredWith, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnOptionSecuredWithDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnOptionSecuredWith node, TContext ctx)
            {
                owner.VisitColumnOptionSecuredWith(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnOptionSecuredWith node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionSecuredWith(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnOptionSecuredWith node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionSecuredWith(node, ctx);
            }

            protected override void EnterNode(Db2ColumnOptionSecuredWith node, TContext ctx)
            {
                owner.EnterNodeColumnOptionSecuredWith(node, ctx);
            }

            protected override void ExitNode(Db2ColumnOptionSecuredWith node, TContext ctx)
            {
                owner.ExitNodeColumnOptionSecuredWith(node, ctx);
            }
		}
		/// <summary>
		/// Db2DefaultOption is a different type from Db2LikeClauseColumnDefaultOption further down.
		/// Its hooks go only to the DefaultOption methods.
		/// </summary>
		private class DefaultOptionDelegate : Zenletia.Common.Tools.AstDelegate<Db2DefaultOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public DefaultOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2DefaultOption node, TContext ctx)
            {
                owner.VisitDefaultOption(node, ctx);
            }

            protected override void BeforeChildren(Db2DefaultOption node, TContext ctx)
            {
                owner.BeforeChildrenDefaultOption(node, ctx);
            }

            protected override void AfterChildren(Db2DefaultOption node, TContext ctx)
            {
                owner.AfterChildrenDefaultOption(node, ctx);
            }

            protected override void EnterNode(Db2DefaultOption node, TContext ctx)
            {
                owner.EnterNodeDefaultOption(node, ctx);
            }

            protected override void ExitNode(Db2DefaultOption node, TContext ctx)
            {
                owner.ExitNodeDefaultOption(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2EnableDisableQueryOptimization. The node type is the only
		/// input used to pick the target method, so nothing inside the node changes which provider
		/// method runs.
		/// </summary>
		private class EnableDisableQueryOptimizationDelegate : Zenletia.Common.Tools.AstDelegate<Db2EnableDisableQueryOptimization, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public EnableDisableQueryOptimizationDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2EnableDisableQueryOptimization node, TContext ctx)
            {
                owner.VisitEnableDisableQueryOptimization(node, ctx);
            }

            protected override void BeforeChildren(Db2EnableDisableQueryOptimization node, TContext ctx)
            {
                owner.BeforeChildrenEnableDisableQueryOptimization(node, ctx);
            }

            protected override void AfterChildren(Db2EnableDisableQueryOptimization node, TContext ctx)
            {
                owner.AfterChildrenEnableDisableQueryOptimization(node, ctx);
            }

            protected override void EnterNode(Db2EnableDisableQueryOptimization node, TContext ctx)
            {
                owner.EnterNodeEnableDisableQueryOptimization(node, ctx);
            }

            protected override void ExitNode(Db2EnableDisableQueryOptimization node, TContext ctx)
            {
                owner.ExitNodeEnableDisableQueryOptimization(node, ctx);
            }
		}
		/// <summary>
		/// Db2EnforcedTrusted and Db2TrustedKeyword below are separate node types. Each delegate is
		/// bound to exactly one of them.
		/// </summary>
		private class EnforcedTrustedDelegate : Zenletia.Common.Tools.AstDelegate<Db2EnforcedTrusted, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public EnforcedTrustedDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2EnforcedTrusted node, TContext ctx)
            {
                owner.VisitEnforcedTrusted(node, ctx);
            }

            protected override void BeforeChildren(Db2EnforcedTrusted node, TContext ctx)
            {
                owner.BeforeChildrenEnforcedTrusted(node, ctx);
            }

            protected override void AfterChildren(Db2EnforcedTrusted node, TContext ctx)
            {
                owner.AfterChildrenEnforcedTrusted(node, ctx);
            }

            protected override void EnterNode(Db2EnforcedTrusted node, TContext ctx)
            {
                owner.EnterNodeEnforcedTrusted(node, ctx);
            }

            protected override void ExitNode(Db2EnforcedTrusted node, TContext ctx)
            {
                owner.ExitNodeEnforcedTrusted(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2LobOption to the provider's LobOption methods.
		/// </summary>
		private class LobOptionDelegate : Zenletia.Common.Tools.AstDelegate<Db2LobOption, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public LobOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2LobOption node, TContext ctx)
            {
                owner.VisitLobOption(node, ctx);
            }

            protected override void BeforeChildren(Db2LobOption node, TContext ctx)
            {
                owner.BeforeChildrenLobOption(node, ctx);
            }

            protected override void AfterChildren(Db2LobOption node, TContext ctx)
            {
                owner.AfterChildrenLobOption(node, ctx);
            }

            protected override void EnterNode(Db2LobOption node, TContext ctx)
            {
                owner.EnterNodeLobOption(node, ctx);
            }

            protected override void ExitNode(Db2LobOption node, TContext ctx)
            {
                owner.ExitNodeLobOption(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2TrustedKeyword to the provider's TrustedKeyword methods.
		/// </summary>
		private class TrustedKeywordDelegate : Zenletia.Common.Tools.AstDelegate<Db2TrustedKeyword, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public TrustedKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2TrustedKeyword node, TContext ctx)
            {
                owner.VisitTrustedKeyword(node, ctx);
            }

            protected override void BeforeChildren(Db2TrustedKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTrustedKeyword(node, ctx);
            }

            protected override void AfterChildren(Db2TrustedKeyword node, TContext ctx)
            {
                owner.AfterChildrenTrustedKeyword(node, ctx);
            }

            protected override void EnterNode(Db2TrustedKeyword node, TContext ctx)
            {
                owner.EnterNodeTrustedKeyword(node, ctx);
            }

            protected override void ExitNode(Db2TrustedKeyword node, TContext ctx)
            {
                owner.ExitNodeTrustedKeyword(node, ctx);
            }
		}
		/// <summary>
		/// Forwards the hooks for Db2ColumnAttributes, so that BeforeChildrenColumnAttributes and
		/// AfterChildrenColumnAttributes bracket whatever the base does for the node's children.
		/// </summary>
		private class ColumnAttributesDelegate : Zenletia.Common.Tools.AstDelegate<Db2ColumnAttributes, TContext>
		{
			private readonly Db2DelegateProvider<TContext> owner;

			public ColumnAttributesDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
            protected override void Visit(Db2ColumnAttributes node, TContext ctx)
            {
                owner.VisitColumnAttributes(node, ctx);
            }

            protected override void BeforeChildren(Db2ColumnAttributes node, TContext ctx)
            {
                owner.BeforeChildrenColumnAttributes(node, ctx);
            }

            protected override void AfterChildren(Db2ColumnAttributes node, TContext ctx)
            {
                owner.AfterChildrenColumnAttributes(node, ctx);
            }

            protected override void EnterNode(Db2ColumnAttributes node, TContext ctx)
            {
                owner.EnterNodeColumnAttributes(node, ctx);
            }

            protected override void ExitNode(Db2ColumnAttributes node, TContext ctx)
            {
                owner.ExitNodeColumnAttributes(node, ctx);
            }
		}
		private partial class LikeClauseColumnDefaultOptionDelegate : Zenletia.Common.Tools.AstDelegate<Db2LikeClauseColumnDefaultOption, TContext>
		{
			/// <summary>
			/// Stored the same way as in the other delegates. This declaration overrides none of
			/// the five hooks, though, so no member here reads owner.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;

			/// <summary>
			/// Follows the same contract as the other constructors: the request goes to the base
			/// first, then owner is assigned, with no null check on either.
			/// </summary>
			public LikeClauseColumnDefaultOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
		}

        #endregion
    }
}
