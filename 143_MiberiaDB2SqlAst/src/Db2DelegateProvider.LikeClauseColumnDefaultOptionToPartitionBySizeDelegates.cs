/*
 * Connects the generic AstDelegate hooks to Db2DelegateProvider for a set of DB2 syntax node
 * types, with one nested delegate class per node type. Each delegate keeps a reference to its
 * provider. When one of its overridden hooks runs for a node, it calls the provider method named
 * by joining the hook name and the node type, and passes the node and context on as received. No
 * delegate returns a value or holds any state of its own, so behaviour for these nodes lives in
 * the provider's methods and travels through TContext. When each hook fires is decided by
 * AstDelegate, not here.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

using System.Collections.Immutable;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class LikeClauseColumnDefaultOptionDelegate : AstDelegate< Db2LikeClauseColumnDefaultOption, TContext >
        {
			/// <summary>
			/// Visit for a Db2LikeClauseColumnDefaultOption node is relayed with no check or
			/// filtering. The provider method sees exactly the node and context the base passes in,
			/// so any decision to skip the node has to be made in the provider.
			/// </summary>
			protected override void Visit(Db2LikeClauseColumnDefaultOption node, TContext ctx)
			{
				owner.VisitLikeClauseColumnDefaultOption(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren are relayed as a pair to matching provider methods.
			/// This class keeps nothing between the two calls, so work started in one and finished
			/// in the other must keep its state in the provider or in ctx.
			/// </summary>
			protected override void BeforeChildren(Db2LikeClauseColumnDefaultOption node, TContext ctx)
			{
				owner.BeforeChildrenLikeClauseColumnDefaultOption(node, ctx);
			}

			protected override void AfterChildren(Db2LikeClauseColumnDefaultOption node, TContext ctx)
			{
				owner.AfterChildrenLikeClauseColumnDefaultOption(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode follow the same relay pattern, so all five hooks for this
			/// node type end up in provider methods whose names end in
			/// LikeClauseColumnDefaultOption.
			/// </summary>
			protected override void EnterNode(Db2LikeClauseColumnDefaultOption node, TContext ctx)
			{
				owner.EnterNodeLikeClauseColumnDefaultOption(node, ctx);
			}

			protected override void ExitNode(Db2LikeClauseColumnDefaultOption node, TContext ctx)
			{
				owner.ExitNodeLikeClauseColumnDefaultOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for Db2LikeClauseIdentityOption nodes, with the shape used throughout this
		/// file: a provider reference fixed at construction and one-line overrides that forward
		/// each hook.
		/// </summary>
		private class LikeClauseIdentityOptionDelegate : AstDelegate< Db2LikeClauseIdentityOption, TContext >
        {
			/// <summary>
			/// Readonly, so a delegate stays tied to the provider it was built with, and that
			/// provider is where every hook call of this class ends up.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base and is not kept here. The owner argument is
			/// stored without a null check, so passing null is not caught at construction and
			/// instead throws NullReferenceException on the first hook call.
			/// </summary>
			public LikeClauseIdentityOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
			this.owner = owner;
			}
			
			/// <summary>
			/// Node and context pass through unchanged and nothing is returned, so any result of
			/// visiting an identity option has to be carried by ctx or recorded by the provider.
			/// </summary>
			protected override void Visit(Db2LikeClauseIdentityOption node, TContext ctx)
			{
				owner.VisitLikeClauseIdentityOption(node, ctx);
			}

			protected override void BeforeChildren(Db2LikeClauseIdentityOption node, TContext ctx)
			{
				owner.BeforeChildrenLikeClauseIdentityOption(node, ctx);
			}

			protected override void AfterChildren(Db2LikeClauseIdentityOption node, TContext ctx)
			{
				owner.AfterChildrenLikeClauseIdentityOption(node, ctx);
			}

			protected override void EnterNode(Db2LikeClauseIdentityOption node, TContext ctx)
			{
				// These hooks reach the provider's IdentityOption methods, never the
				// ColumnDefaultOption ones, even though both node types share the LikeClause
				// prefix.
				owner.EnterNodeLikeClauseIdentityOption(node, ctx);
			}

			protected override void ExitNode(Db2LikeClauseIdentityOption node, TContext ctx)
			{
				owner.ExitNodeLikeClauseIdentityOption(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2AppendOption nodes. The class adds no behaviour of its own, so
		/// changing what happens for append options means changing or overriding the provider's
		/// AppendOption methods rather than editing this relay.
		/// </summary>
		private class AppendOptionDelegate : AstDelegate< Db2AppendOption, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			/// <summary>
			/// Nothing here makes the provider reference exclusive. One provider instance can back
			/// delegates for many node types, and all of them then share whatever state that
			/// provider holds.
			/// </summary>
			public AppendOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2AppendOption node, TContext ctx)
			{
				owner.VisitAppendOption(node, ctx);
			}

			protected override void BeforeChildren(Db2AppendOption node, TContext ctx)
			{
				owner.BeforeChildrenAppendOption(node, ctx);
			}

			protected override void AfterChildren(Db2AppendOption node, TContext ctx)
			{
				owner.AfterChildrenAppendOption(node, ctx);
			}

			protected override void EnterNode(Db2AppendOption node, TContext ctx)
			{
				owner.EnterNodeAppendOption(node, ctx);
			}

			protected override void ExitNode(Db2AppendOption node, TContext ctx)
			{
				owner.ExitNodeAppendOption(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2BoundarySpec nodes. Db2BoundarySpec and Db2EndingAt have separate
		/// delegates, so their hooks go to separate provider method groups, and neither delegate
		/// calls the other's methods.
		/// </summary>
		private class BoundarySpecDelegate : AstDelegate< Db2BoundarySpec, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public BoundarySpecDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The target method is fixed by this class, not by the runtime type of the node, so
			/// every node handled by this delegate lands in VisitBoundarySpec.
			/// </summary>
			protected override void Visit(Db2BoundarySpec node, TContext ctx)
			{
				owner.VisitBoundarySpec(node, ctx);
			}

			protected override void BeforeChildren(Db2BoundarySpec node, TContext ctx)
			{
				owner.BeforeChildrenBoundarySpec(node, ctx);
			}

			protected override void AfterChildren(Db2BoundarySpec node, TContext ctx)
			{
				owner.AfterChildrenBoundarySpec(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode go to methods distinct from Visit, so a provider can react to
			/// them separately. The order in which the traversal calls these hooks is set by
			/// AstDelegate.
			/// </summary>
			protected override void EnterNode(Db2BoundarySpec node, TContext ctx)
			{
				owner.EnterNodeBoundarySpec(node, ctx);
			}

			protected override void ExitNode(Db2BoundarySpec node, TContext ctx)
			{
				owner.ExitNodeBoundarySpec(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2CcsidAsciiUnicode nodes to the provider's CcsidAsciiUnicode methods.
		/// </summary>
		private class CcsidAsciiUnicodeDelegate : AstDelegate< Db2CcsidAsciiUnicode, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public CcsidAsciiUnicodeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// There is no condition or early return before the call. A provider that wants to
			/// ignore some of these nodes must make that check inside VisitCcsidAsciiUnicode.
			/// </summary>
			protected override void Visit(Db2CcsidAsciiUnicode node, TContext ctx)
			{
				owner.VisitCcsidAsciiUnicode(node, ctx);
			}

			protected override void BeforeChildren(Db2CcsidAsciiUnicode node, TContext ctx)
			{
				owner.BeforeChildrenCcsidAsciiUnicode(node, ctx);
			}

			protected override void AfterChildren(Db2CcsidAsciiUnicode node, TContext ctx)
			{
				owner.AfterChildrenCcsidAsciiUnicode(node, ctx);
			}

			protected override void EnterNode(Db2CcsidAsciiUnicode node, TContext ctx)
			{
				owner.EnterNodeCcsidAsciiUnicode(node, ctx);
			}

			protected override void ExitNode(Db2CcsidAsciiUnicode node, TContext ctx)
			{
				owner.ExitNodeCcsidAsciiUnicode(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2CompressClause nodes. ctx is passed on as received, so provider
		/// methods for compress clauses work with the same context value the traversal handed to
		/// this delegate.
		/// </summary>
		private class CompressClauseDelegate : AstDelegate< Db2CompressClause, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public CompressClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2CompressClause node, TContext ctx)
			{
				owner.VisitCompressClause(node, ctx);
			}

			protected override void BeforeChildren(Db2CompressClause node, TContext ctx)
			{
				owner.BeforeChildrenCompressClause(node, ctx);
			}

			protected override void AfterChildren(Db2CompressClause node, TContext ctx)
			{
				owner.AfterChildrenCompressClause(node, ctx);
			}

			protected override void EnterNode(Db2CompressClause node, TContext ctx)
			{
				owner.EnterNodeCompressClause(node, ctx);
			}

			protected override void ExitNode(Db2CompressClause node, TContext ctx)
			{
				owner.ExitNodeCompressClause(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2CreateTableOptionsClause nodes. The clause type and
		/// Db2CreateTableOptionsElement each have their own delegate, so provider code for the
		/// whole clause and for a single element lives in two separate method groups.
		/// </summary>
		private class CreateTableOptionsClauseDelegate : AstDelegate< Db2CreateTableOptionsClause, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public CreateTableOptionsClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2CreateTableOptionsClause node, TContext ctx)
			{
				owner.VisitCreateTableOptionsClause(node, ctx);
			}

			protected override void BeforeChildren(Db2CreateTableOptionsClause node, TContext ctx)
			{
				owner.BeforeChildrenCreateTableOptionsClause(node, ctx);
			}

			protected override void AfterChildren(Db2CreateTableOptionsClause node, TContext ctx)
			{
				owner.AfterChildrenCreateTableOptionsClause(node, ctx);
			}

			/// <summary>
			/// Each hook targets a method named after both the hook and the node type. Renaming a
			/// provider method for create-table options therefore also means changing its call site
			/// here.
			/// </summary>
			protected override void EnterNode(Db2CreateTableOptionsClause node, TContext ctx)
			{
				owner.EnterNodeCreateTableOptionsClause(node, ctx);
			}

			protected override void ExitNode(Db2CreateTableOptionsClause node, TContext ctx)
			{
				owner.ExitNodeCreateTableOptionsClause(node, ctx);
			}
		}
		/// <summary>
		/// Relay for Db2CreateTableOptionsElement nodes, the element-level counterpart of the
		/// delegate above. An element's hooks go only to the provider's CreateTableOptionsElement
		/// methods.
		/// </summary>
		private class CreateTableOptionsElementDelegate : AstDelegate< Db2CreateTableOptionsElement, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public CreateTableOptionsElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2CreateTableOptionsElement node, TContext ctx)
			{
				owner.VisitCreateTableOptionsElement(node, ctx);
			}

			protected override void BeforeChildren(Db2CreateTableOptionsElement node, TContext ctx)
			{
				owner.BeforeChildrenCreateTableOptionsElement(node, ctx);
			}

			protected override void AfterChildren(Db2CreateTableOptionsElement node, TContext ctx)
			{
				owner.AfterChildrenCreateTableOptionsElement(node, ctx);
			}

			protected override void EnterNode(Db2CreateTableOptionsElement node, TContext ctx)
			{
				owner.EnterNodeCreateTableOptionsElement(node, ctx);
			}

			protected override void ExitNode(Db2CreateTableOptionsElement node, TContext ctx)
			{
				owner.ExitNodeCreateTableOptionsElement(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2CurrentSpecialRegister nodes. It is separate from the
		/// DateTimeSpecialRegister delegate further down, so the two register node types never
		/// share a provider method.
		/// </summary>
		private class CurrentSpecialRegisterDelegate : AstDelegate< Db2CurrentSpecialRegister, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public CurrentSpecialRegisterDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2CurrentSpecialRegister node, TContext ctx)
			{
				owner.VisitCurrentSpecialRegister(node, ctx);
			}

			protected override void BeforeChildren(Db2CurrentSpecialRegister node, TContext ctx)
			{
				owner.BeforeChildrenCurrentSpecialRegister(node, ctx);
			}

			protected override void AfterChildren(Db2CurrentSpecialRegister node, TContext ctx)
			{
				owner.AfterChildrenCurrentSpecialRegister(node, ctx);
			}

			protected override void EnterNode(Db2CurrentSpecialRegister node, TContext ctx)
			{
				owner.EnterNodeCurrentSpecialRegister(node, ctx);
			}

			protected override void ExitNode(Db2CurrentSpecialRegister node, TContext ctx)
			{
				owner.ExitNodeCurrentSpecialRegister(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DataCapture nodes to the provider's DataCapture methods. Like the
		/// others, it holds no state besides the provider reference.
		/// </summary>
		private class DataCaptureDelegate : AstDelegate< Db2DataCapture, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DataCaptureDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DataCapture node, TContext ctx)
			{
				owner.VisitDataCapture(node, ctx);
			}

			protected override void BeforeChildren(Db2DataCapture node, TContext ctx)
			{
				owner.BeforeChildrenDataCapture(node, ctx);
			}

			protected override void AfterChildren(Db2DataCapture node, TContext ctx)
			{
				owner.AfterChildrenDataCapture(node, ctx);
			}

			protected override void EnterNode(Db2DataCapture node, TContext ctx)
			{
				owner.EnterNodeDataCapture(node, ctx);
			}

			protected override void ExitNode(Db2DataCapture node, TContext ctx)
			{
				owner.ExitNodeDataCapture(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DateTimeSpecialRegister nodes and is kept apart from the
		/// CurrentSpecialRegister delegate above.
		/// </summary>
		private class DateTimeSpecialRegisterDelegate : AstDelegate< Db2DateTimeSpecialRegister, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DateTimeSpecialRegisterDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DateTimeSpecialRegister node, TContext ctx)
			{
				owner.VisitDateTimeSpecialRegister(node, ctx);
			}

			protected override void BeforeChildren(Db2DateTimeSpecialRegister node, TContext ctx)
			{
				owner.BeforeChildrenDateTimeSpecialRegister(node, ctx);
			}

			protected override void AfterChildren(Db2DateTimeSpecialRegister node, TContext ctx)
			{
				owner.AfterChildrenDateTimeSpecialRegister(node, ctx);
			}

			protected override void EnterNode(Db2DateTimeSpecialRegister node, TContext ctx)
			{
				owner.EnterNodeDateTimeSpecialRegister(node, ctx);
			}

			protected override void ExitNode(Db2DateTimeSpecialRegister node, TContext ctx)
			{
				owner.ExitNodeDateTimeSpecialRegister(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DimensionsClause nodes. Db2DimensionsClauseElement has its own
		/// delegate below, so clause-level and element-level handling stay in different provider
		/// methods.
		/// </summary>
		private class DimensionsClauseDelegate : AstDelegate< Db2DimensionsClause, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DimensionsClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DimensionsClause node, TContext ctx)
			{
				owner.VisitDimensionsClause(node, ctx);
			}

			protected override void BeforeChildren(Db2DimensionsClause node, TContext ctx)
			{
				owner.BeforeChildrenDimensionsClause(node, ctx);
			}

			protected override void AfterChildren(Db2DimensionsClause node, TContext ctx)
			{
				owner.AfterChildrenDimensionsClause(node, ctx);
			}

			protected override void EnterNode(Db2DimensionsClause node, TContext ctx)
			{
				owner.EnterNodeDimensionsClause(node, ctx);
			}

			protected override void ExitNode(Db2DimensionsClause node, TContext ctx)
			{
				owner.ExitNodeDimensionsClause(node, ctx);
			}
		}
		/// <summary>
		/// Relay for Db2DimensionsClauseElement nodes, which reach only the provider's
		/// DimensionsClauseElement methods.
		/// </summary>
		private class DimensionsClauseElementDelegate : AstDelegate< Db2DimensionsClauseElement, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DimensionsClauseElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DimensionsClauseElement node, TContext ctx)
			{
				owner.VisitDimensionsClauseElement(node, ctx);
			}

			protected override void BeforeChildren(Db2DimensionsClauseElement node, TContext ctx)
			{
				owner.BeforeChildrenDimensionsClauseElement(node, ctx);
			}

			protected override void AfterChildren(Db2DimensionsClauseElement node, TContext ctx)
			{
				owner.AfterChildrenDimensionsClauseElement(node, ctx);
			}

			protected override void EnterNode(Db2DimensionsClauseElement node, TContext ctx)
			{
				owner.EnterNodeDimensionsClauseElement(node, ctx);
			}

			protected override void ExitNode(Db2DimensionsClauseElement node, TContext ctx)
			{
				owner.ExitNodeDimensionsClauseElement(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DistributeByOn nodes to the provider's DistributeByOn methods.
		/// </summary>
		private class DistributeByOnDelegate : AstDelegate< Db2DistributeByOn, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DistributeByOnDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DistributeByOn node, TContext ctx)
			{
				owner.VisitDistributeByOn(node, ctx);
			}

			protected override void BeforeChildren(Db2DistributeByOn node, TContext ctx)
			{
				owner.BeforeChildrenDistributeByOn(node, ctx);
			}

			protected override void AfterChildren(Db2DistributeByOn node, TContext ctx)
			{
				owner.AfterChildrenDistributeByOn(node, ctx);
			}

			protected override void EnterNode(Db2DistributeByOn node, TContext ctx)
			{
				owner.EnterNodeDistributeByOn(node, ctx);
			}

			protected override void ExitNode(Db2DistributeByOn node, TContext ctx)
			{
				owner.ExitNodeDistributeByOn(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DistributionClause nodes. The column-name and keyword node types
		/// each have their own delegate right after this one, so the provider gets separate calls
		/// for nodes of those types.
		/// </summary>
		private class DistributionClauseDelegate : AstDelegate< Db2DistributionClause, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DistributionClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DistributionClause node, TContext ctx)
			{
				owner.VisitDistributionClause(node, ctx);
			}

			protected override void BeforeChildren(Db2DistributionClause node, TContext ctx)
			{
				owner.BeforeChildrenDistributionClause(node, ctx);
			}

			protected override void AfterChildren(Db2DistributionClause node, TContext ctx)
			{
				owner.AfterChildrenDistributionClause(node, ctx);
			}

			protected override void EnterNode(Db2DistributionClause node, TContext ctx)
			{
				owner.EnterNodeDistributionClause(node, ctx);
			}

			protected override void ExitNode(Db2DistributionClause node, TContext ctx)
			{
				owner.ExitNodeDistributionClause(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DistributionClauseColumnName nodes to the provider's
		/// DistributionClauseColumnName methods.
		/// </summary>
		private class DistributionClauseColumnNameDelegate : AstDelegate< Db2DistributionClauseColumnName, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DistributionClauseColumnNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DistributionClauseColumnName node, TContext ctx)
			{
				owner.VisitDistributionClauseColumnName(node, ctx);
			}

			protected override void BeforeChildren(Db2DistributionClauseColumnName node, TContext ctx)
			{
				owner.BeforeChildrenDistributionClauseColumnName(node, ctx);
			}

			protected override void AfterChildren(Db2DistributionClauseColumnName node, TContext ctx)
			{
				owner.AfterChildrenDistributionClauseColumnName(node, ctx);
			}

			protected override void EnterNode(Db2DistributionClauseColumnName node, TContext ctx)
			{
				owner.EnterNodeDistributionClauseColumnName(node, ctx);
			}

			protected override void ExitNode(Db2DistributionClauseColumnName node, TContext ctx)
			{
				owner.ExitNodeDistributionClauseColumnName(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2DistributionClauseKeyword nodes to the provider's
		/// DistributionClauseKeyword methods.
		/// </summary>
		private class DistributionClauseKeywordDelegate : AstDelegate< Db2DistributionClauseKeyword, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public DistributionClauseKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2DistributionClauseKeyword node, TContext ctx)
			{
				owner.VisitDistributionClauseKeyword(node, ctx);
			}

			protected override void BeforeChildren(Db2DistributionClauseKeyword node, TContext ctx)
			{
				owner.BeforeChildrenDistributionClauseKeyword(node, ctx);
			}

			protected override void AfterChildren(Db2DistributionClauseKeyword node, TContext ctx)
			{
				owner.AfterChildrenDistributionClauseKeyword(node, ctx);
			}

			protected override void EnterNode(Db2DistributionClauseKeyword node, TContext ctx)
			{
				owner.EnterNodeDistributionClauseKeyword(node, ctx);
			}

			protected override void ExitNode(Db2DistributionClauseKeyword node, TContext ctx)
			{
				owner.ExitNodeDistributionClauseKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2EndingAt nodes to the provider's EndingAt methods, which are
		/// separate from the BoundarySpec methods.
		/// </summary>
		private class EndingAtDelegate : AstDelegate< Db2EndingAt, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public EndingAtDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2EndingAt node, TContext ctx)
			{
				owner.VisitEndingAt(node, ctx);
			}

			protected override void BeforeChildren(Db2EndingAt node, TContext ctx)
			{
				owner.BeforeChildrenEndingAt(node, ctx);
			}

			protected override void AfterChildren(Db2EndingAt node, TContext ctx)
			{
				owner.AfterChildrenEndingAt(node, ctx);
			}

			protected override void EnterNode(Db2EndingAt node, TContext ctx)
			{
				owner.EnterNodeEndingAt(node, ctx);
			}

			protected override void ExitNode(Db2EndingAt node, TContext ctx)
			{
				owner.ExitNodeEndingAt(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2NotLoggedInitially nodes to the provider's NotLoggedInitially
		/// methods.
		/// </summary>
		private class NotLoggedInitiallyDelegate : AstDelegate< Db2NotLoggedInitially, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public NotLoggedInitiallyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2NotLoggedInitially node, TContext ctx)
			{
				owner.VisitNotLoggedInitially(node, ctx);
			}

			protected override void BeforeChildren(Db2NotLoggedInitially node, TContext ctx)
			{
				owner.BeforeChildrenNotLoggedInitially(node, ctx);
			}

			protected override void AfterChildren(Db2NotLoggedInitially node, TContext ctx)
			{
				owner.AfterChildrenNotLoggedInitially(node, ctx);
			}

			protected override void EnterNode(Db2NotLoggedInitially node, TContext ctx)
			{
				owner.EnterNodeNotLoggedInitially(node, ctx);
			}

			protected override void ExitNode(Db2NotLoggedInitially node, TContext ctx)
			{
				owner.ExitNodeNotLoggedInitially(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OnRollback nodes to the provider's OnRollback methods.
		/// </summary>
		private class OnRollbackDelegate : AstDelegate< Db2OnRollback, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OnRollbackDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OnRollback node, TContext ctx)
			{
				owner.VisitOnRollback(node, ctx);
			}

			protected override void BeforeChildren(Db2OnRollback node, TContext ctx)
			{
				owner.BeforeChildrenOnRollback(node, ctx);
			}

			protected override void AfterChildren(Db2OnRollback node, TContext ctx)
			{
				owner.AfterChildrenOnRollback(node, ctx);
			}

			protected override void EnterNode(Db2OnRollback node, TContext ctx)
			{
				owner.EnterNodeOnRollback(node, ctx);
			}

			protected override void ExitNode(Db2OnRollback node, TContext ctx)
			{
				owner.ExitNodeOnRollback(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OrganizeBy nodes. The DimensionsClause, InsertTime, KeySequence and
		/// RowColumn forms below each have a delegate of their own, and none of them calls the
		/// OrganizeBy methods. A change meant for every form therefore has to be made in each
		/// provider method group.
		/// </summary>
		private class OrganizeByDelegate : AstDelegate< Db2OrganizeBy, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OrganizeByDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OrganizeBy node, TContext ctx)
			{
				owner.VisitOrganizeBy(node, ctx);
			}

			protected override void BeforeChildren(Db2OrganizeBy node, TContext ctx)
			{
				owner.BeforeChildrenOrganizeBy(node, ctx);
			}

			protected override void AfterChildren(Db2OrganizeBy node, TContext ctx)
			{
				owner.AfterChildrenOrganizeBy(node, ctx);
			}

			protected override void EnterNode(Db2OrganizeBy node, TContext ctx)
			{
				owner.EnterNodeOrganizeBy(node, ctx);
			}

			protected override void ExitNode(Db2OrganizeBy node, TContext ctx)
			{
				owner.ExitNodeOrganizeBy(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OrganizeByDimensionsClause nodes to the provider's
		/// OrganizeByDimensionsClause methods, not to the DimensionsClause ones, even though the
		/// names overlap.
		/// </summary>
		private class OrganizeByDimensionsClauseDelegate : AstDelegate< Db2OrganizeByDimensionsClause, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OrganizeByDimensionsClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OrganizeByDimensionsClause node, TContext ctx)
			{
				owner.VisitOrganizeByDimensionsClause(node, ctx);
			}

			protected override void BeforeChildren(Db2OrganizeByDimensionsClause node, TContext ctx)
			{
				owner.BeforeChildrenOrganizeByDimensionsClause(node, ctx);
			}

			protected override void AfterChildren(Db2OrganizeByDimensionsClause node, TContext ctx)
			{
				owner.AfterChildrenOrganizeByDimensionsClause(node, ctx);
			}

			protected override void EnterNode(Db2OrganizeByDimensionsClause node, TContext ctx)
			{
				owner.EnterNodeOrganizeByDimensionsClause(node, ctx);
			}

			protected override void ExitNode(Db2OrganizeByDimensionsClause node, TContext ctx)
			{
				owner.ExitNodeOrganizeByDimensionsClause(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OrganizeByInsertTime nodes to the provider's OrganizeByInsertTime
		/// methods.
		/// </summary>
		private class OrganizeByInsertTimeDelegate : AstDelegate< Db2OrganizeByInsertTime, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OrganizeByInsertTimeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OrganizeByInsertTime node, TContext ctx)
			{
				owner.VisitOrganizeByInsertTime(node, ctx);
			}

			protected override void BeforeChildren(Db2OrganizeByInsertTime node, TContext ctx)
			{
				owner.BeforeChildrenOrganizeByInsertTime(node, ctx);
			}

			protected override void AfterChildren(Db2OrganizeByInsertTime node, TContext ctx)
			{
				owner.AfterChildrenOrganizeByInsertTime(node, ctx);
			}

			protected override void EnterNode(Db2OrganizeByInsertTime node, TContext ctx)
			{
				owner.EnterNodeOrganizeByInsertTime(node, ctx);
			}

			protected override void ExitNode(Db2OrganizeByInsertTime node, TContext ctx)
			{
				owner.ExitNodeOrganizeByInsertTime(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OrganizeByKeySequence nodes to the provider's OrganizeByKeySequence
		/// methods.
		/// </summary>
		private class OrganizeByKeySequenceDelegate : AstDelegate< Db2OrganizeByKeySequence, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OrganizeByKeySequenceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OrganizeByKeySequence node, TContext ctx)
			{
				owner.VisitOrganizeByKeySequence(node, ctx);
			}

			protected override void BeforeChildren(Db2OrganizeByKeySequence node, TContext ctx)
			{
				owner.BeforeChildrenOrganizeByKeySequence(node, ctx);
			}

			protected override void AfterChildren(Db2OrganizeByKeySequence node, TContext ctx)
			{
				owner.AfterChildrenOrganizeByKeySequence(node, ctx);
			}

			protected override void EnterNode(Db2OrganizeByKeySequence node, TContext ctx)
			{
				owner.EnterNodeOrganizeByKeySequence(node, ctx);
			}

			protected override void ExitNode(Db2OrganizeByKeySequence node, TContext ctx)
			{
				owner.ExitNodeOrganizeByKeySequence(node, ctx);
			}
		}
		/// <summary>
		/// Relays hooks for Db2OrganizeByRowColumn nodes to the provider's OrganizeByRowColumn
		/// methods.
		/// </summary>
		private class OrganizeByRowColumnDelegate : AstDelegate< Db2OrganizeByRowColumn, TContext >
        {
			private readonly Db2DelegateProvider<TContext> owner;

			public OrganizeByRowColumnDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2OrganizeByRowColumn node, TContext ctx)
			{
				owner.VisitOrganizeByRowColumn(node, ctx);
			}

			protected override void BeforeChildren(Db2OrganizeByRowColumn node, TContext ctx)
			{
				owner.BeforeChildrenOrganizeByRowColumn(node, ctx);
			}

			protected override void AfterChildren(Db2OrganizeByRowColumn node, TContext ctx)
			{
				owner.AfterChildrenOrganizeByRowColumn(node, ctx);
			}

			protected override void EnterNode(Db2OrganizeByRowColumn node, TContext ctx)
			{
				owner.EnterNodeOrganizeByRowColumn(node, ctx);
			}

			protected override void ExitNode(Db2OrganizeByRowColumn node, TContext ctx)
			{
				owner.ExitNodeOrganizeByRowColumn(node, ctx);
			}
		}
		private partial class PartitionBySizeDelegate : AstDelegate< Db2PartitionBySize, TContext >
        {
			/// <summary>
			/// Provider reference for the PartitionBySize hooks, set once by the constructor below.
			/// </summary>
			private readonly Db2DelegateProvider<TContext> owner;

			/// <summary>
			/// Built like the other delegates: the request goes to the base and the provider is
			/// stored as given, with no null check.
			/// </summary>
			public PartitionBySizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(Db2PartitionBySize node, TContext ctx)
			{
				owner.VisitPartitionBySize(node, ctx);
			}

			protected override void BeforeChildren(Db2PartitionBySize node, TContext ctx)
			{
				owner.BeforeChildrenPartitionBySize(node, ctx);
			}

			/// <summary>
			/// This class overrides Visit, BeforeChildren and AfterChildren but not EnterNode or
			/// ExitNode. Through this code, those two hooks do not reach any PartitionBySize method
			/// of the provider.
			/// </summary>
			protected override void AfterChildren(Db2PartitionBySize node, TContext ctx)
			{
				owner.AfterChildrenPartitionBySize(node, ctx);
			}
		}
	}
}
