using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{

public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
	private partial class CascadedLocalKeywordDelegate : AstDelegate<GPCascadedLocalKeyword, TContext>
	{
		/// <summary>
		/// This adapter forwards only the after-children, enter and exit events. A provider
		/// override of any other handler for this node kind is not reached through these members.
		/// </summary>
		protected override void AfterChildren(GPCascadedLocalKeyword node, TContext ctx) => this.owner.AfterChildrenCascadedLocalKeyword(node, ctx);
		protected override void EnterNode(GPCascadedLocalKeyword node, TContext ctx) => this.owner.EnterNodeCascadedLocalKeyword(node, ctx);
		protected override void ExitNode(GPCascadedLocalKeyword node, TContext ctx) => this.owner.ExitNodeCascadedLocalKeyword(node, ctx);
	}

	private partial class ExclusiveOrInclusiveKeywordDelegate : AstDelegate<GPExclusiveOrInclusiveKeyword, TContext>
	{
		/// <summary>
		/// The provider that receives every event for this node kind. Each handler runs on the
		/// provider instance, so a subclass that overrides one handler changes it for every node of
		/// this kind. It is readonly so a delegate never switches providers partway through a walk.
		/// </summary>
		private readonly GPDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to the base AstDelegate, and this adapter keeps no state of its own
		/// beyond the owner. Pass a non-null owner: every handler below dereferences it with no
		/// check, so a null owner only fails later, on the first event for this node kind.
		/// </summary>
		public ExclusiveOrInclusiveKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// Visit goes straight to the provider's handler for this exact node type. The adapter adds
		/// no filtering or fallback, so whatever the provider's handler does (including nothing) is
		/// the whole behaviour.
		/// </summary>
		protected override void Visit(GPExclusiveOrInclusiveKeyword node, TContext ctx) => this.owner.VisitExclusiveOrInclusiveKeyword(node, ctx);
		/// <summary>
		/// BeforeChildren is forwarded separately from EnterNode. A handler can then act once the
		/// node itself is entered but before the walker reaches its children, for example to push
		/// scope onto ctx.
		/// </summary>
		protected override void BeforeChildren(GPExclusiveOrInclusiveKeyword node, TContext ctx) => this.owner.BeforeChildrenExclusiveOrInclusiveKeyword(node, ctx);
		/// <summary>
		/// AfterChildren mirrors BeforeChildren. State pushed onto ctx in BeforeChildren should be
		/// popped here, so the context is balanced again before ExitNode runs for this node.
		/// </summary>
		protected override void AfterChildren(GPExclusiveOrInclusiveKeyword node, TContext ctx) => this.owner.AfterChildrenExclusiveOrInclusiveKeyword(node, ctx);
		/// <summary>
		/// EnterNode and ExitNode are routed to their own handlers, never merged with Visit. A
		/// provider can therefore track nesting depth or open and close per-node state
		/// independently of the visit logic.
		/// </summary>
		protected override void EnterNode(GPExclusiveOrInclusiveKeyword node, TContext ctx) => this.owner.EnterNodeExclusiveOrInclusiveKeyword(node, ctx);
		/// <summary>
		/// ExitNode is the last event forwarded for a node. Cleanup that must see the finished
		/// children belongs in this handler rather than in Visit.
		/// </summary>
		protected override void ExitNode(GPExclusiveOrInclusiveKeyword node, TContext ctx) => this.owner.ExitNodeExclusiveOrInclusiveKeyword(node, ctx);
	}

	private partial class ExecuteOptionKeywordDelegate : AstDelegate<GPExecuteOptionKeyword, TContext>
	{
		/// <summary>
		/// Same shape as every adapter here: one owner reference, set once in the constructor, with
		/// each walker event mapped one-to-one onto a provider method named by event plus node
		/// kind.
		/// </summary>
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteOptionKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPExecuteOptionKeyword node, TContext ctx) => this.owner.VisitExecuteOptionKeyword(node, ctx);
		protected override void BeforeChildren(GPExecuteOptionKeyword node, TContext ctx) => this.owner.BeforeChildrenExecuteOptionKeyword(node, ctx);
		protected override void AfterChildren(GPExecuteOptionKeyword node, TContext ctx) => this.owner.AfterChildrenExecuteOptionKeyword(node, ctx);
		protected override void EnterNode(GPExecuteOptionKeyword node, TContext ctx) => this.owner.EnterNodeExecuteOptionKeyword(node, ctx);
		protected override void ExitNode(GPExecuteOptionKeyword node, TContext ctx) => this.owner.ExitNodeExecuteOptionKeyword(node, ctx);
	}

	private partial class FormatOptionsKeywordDelegate : AstDelegate<GPFormatOptionsKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public FormatOptionsKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPFormatOptionsKeyword node, TContext ctx) => this.owner.VisitFormatOptionsKeyword(node, ctx);
		protected override void BeforeChildren(GPFormatOptionsKeyword node, TContext ctx) => this.owner.BeforeChildrenFormatOptionsKeyword(node, ctx);
		protected override void AfterChildren(GPFormatOptionsKeyword node, TContext ctx) => this.owner.AfterChildrenFormatOptionsKeyword(node, ctx);
		protected override void EnterNode(GPFormatOptionsKeyword node, TContext ctx) => this.owner.EnterNodeFormatOptionsKeyword(node, ctx);
		protected override void ExitNode(GPFormatOptionsKeyword node, TContext ctx) => this.owner.ExitNodeFormatOptionsKeyword(node, ctx);
	}

	private partial class GroupQueueKeywordDelegate : AstDelegate<GPGroupQueueKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public GroupQueueKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPGroupQueueKeyword node, TContext ctx) => this.owner.VisitGroupQueueKeyword(node, ctx);
		protected override void BeforeChildren(GPGroupQueueKeyword node, TContext ctx) => this.owner.BeforeChildrenGroupQueueKeyword(node, ctx);
		protected override void AfterChildren(GPGroupQueueKeyword node, TContext ctx) => this.owner.AfterChildrenGroupQueueKeyword(node, ctx);
		protected override void EnterNode(GPGroupQueueKeyword node, TContext ctx) => this.owner.EnterNodeGroupQueueKeyword(node, ctx);
		protected override void ExitNode(GPGroupQueueKeyword node, TContext ctx) => this.owner.ExitNodeGroupQueueKeyword(node, ctx);
	}

	private partial class KeywordDelegate : AstDelegate<GPKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public KeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// GPKeyword has its own adapter and handler set, separate from the more specific keyword
		/// node types above and below. Work placed in VisitKeyword is not run for those types
		/// through these adapters.
		/// </summary>
		protected override void Visit(GPKeyword node, TContext ctx) => this.owner.VisitKeyword(node, ctx);
		protected override void BeforeChildren(GPKeyword node, TContext ctx) => this.owner.BeforeChildrenKeyword(node, ctx);
		protected override void AfterChildren(GPKeyword node, TContext ctx) => this.owner.AfterChildrenKeyword(node, ctx);
		protected override void EnterNode(GPKeyword node, TContext ctx) => this.owner.EnterNodeKeyword(node, ctx);
		protected override void ExitNode(GPKeyword node, TContext ctx) => this.owner.ExitNodeKeyword(node, ctx);
	}

	private partial class ListOrRangeKeywordDelegate : AstDelegate<GPListOrRangeKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ListOrRangeKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPListOrRangeKeyword node, TContext ctx) => this.owner.VisitListOrRangeKeyword(node, ctx);
		protected override void BeforeChildren(GPListOrRangeKeyword node, TContext ctx) => this.owner.BeforeChildrenListOrRangeKeyword(node, ctx);
		protected override void AfterChildren(GPListOrRangeKeyword node, TContext ctx) => this.owner.AfterChildrenListOrRangeKeyword(node, ctx);
		protected override void EnterNode(GPListOrRangeKeyword node, TContext ctx) => this.owner.EnterNodeListOrRangeKeyword(node, ctx);
		protected override void ExitNode(GPListOrRangeKeyword node, TContext ctx) => this.owner.ExitNodeListOrRangeKeyword(node, ctx);
	}

	private partial class LogOptionsKeywordDelegate : AstDelegate<GPLogOptionsKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public LogOptionsKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPLogOptionsKeyword node, TContext ctx) => this.owner.VisitLogOptionsKeyword(node, ctx);
		protected override void BeforeChildren(GPLogOptionsKeyword node, TContext ctx) => this.owner.BeforeChildrenLogOptionsKeyword(node, ctx);
		protected override void AfterChildren(GPLogOptionsKeyword node, TContext ctx) => this.owner.AfterChildrenLogOptionsKeyword(node, ctx);
		protected override void EnterNode(GPLogOptionsKeyword node, TContext ctx) => this.owner.EnterNodeLogOptionsKeyword(node, ctx);
		protected override void ExitNode(GPLogOptionsKeyword node, TContext ctx) => this.owner.ExitNodeLogOptionsKeyword(node, ctx);
	}

	private partial class OperatorDelegate : AstDelegate<GPOperator, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public OperatorDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// Operators are routed like keywords. Any operator-specific handling has to live in the
		/// provider's Operator handlers, because this adapter passes the node and context through
		/// unchanged.
		/// </summary>
		protected override void Visit(GPOperator node, TContext ctx) => this.owner.VisitOperator(node, ctx);
		protected override void BeforeChildren(GPOperator node, TContext ctx) => this.owner.BeforeChildrenOperator(node, ctx);
		protected override void AfterChildren(GPOperator node, TContext ctx) => this.owner.AfterChildrenOperator(node, ctx);
		protected override void EnterNode(GPOperator node, TContext ctx) => this.owner.EnterNodeOperator(node, ctx);
		protected override void ExitNode(GPOperator node, TContext ctx) => this.owner.ExitNodeOperator(node, ctx);
	}

	private partial class PartitionOrSubpartitionKeywordDelegate : AstDelegate<GPPartitionOrSubpartitionKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public PartitionOrSubpartitionKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPPartitionOrSubpartitionKeyword node, TContext ctx) => this.owner.VisitPartitionOrSubpartitionKeyword(node, ctx);
		protected override void BeforeChildren(GPPartitionOrSubpartitionKeyword node, TContext ctx) => this.owner.BeforeChildrenPartitionOrSubpartitionKeyword(node, ctx);
		protected override void AfterChildren(GPPartitionOrSubpartitionKeyword node, TContext ctx) => this.owner.AfterChildrenPartitionOrSubpartitionKeyword(node, ctx);
		protected override void EnterNode(GPPartitionOrSubpartitionKeyword node, TContext ctx) => this.owner.EnterNodePartitionOrSubpartitionKeyword(node, ctx);
		protected override void ExitNode(GPPartitionOrSubpartitionKeyword node, TContext ctx) => this.owner.ExitNodePartitionOrSubpartitionKeyword(node, ctx);
	}

	private partial class PunctuatorDelegate : AstDelegate<GPPunctuator, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public PunctuatorDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// Punctuator nodes get the full set of five events like any other kind. A provider that
		/// does not care about punctuation can leave these handlers as they are without affecting
		/// the walk of other nodes.
		/// </summary>
		protected override void Visit(GPPunctuator node, TContext ctx) => this.owner.VisitPunctuator(node, ctx);
		protected override void BeforeChildren(GPPunctuator node, TContext ctx) => this.owner.BeforeChildrenPunctuator(node, ctx);
		protected override void AfterChildren(GPPunctuator node, TContext ctx) => this.owner.AfterChildrenPunctuator(node, ctx);
		protected override void EnterNode(GPPunctuator node, TContext ctx) => this.owner.EnterNodePunctuator(node, ctx);
		protected override void ExitNode(GPPunctuator node, TContext ctx) => this.owner.ExitNodePunctuator(node, ctx);
	}

	private partial class RandomlyOrReplicatedKeywordDelegate : AstDelegate<GPRandomlyOrReplicatedKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public RandomlyOrReplicatedKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPRandomlyOrReplicatedKeyword node, TContext ctx) => this.owner.VisitRandomlyOrReplicatedKeyword(node, ctx);
		protected override void BeforeChildren(GPRandomlyOrReplicatedKeyword node, TContext ctx) => this.owner.BeforeChildrenRandomlyOrReplicatedKeyword(node, ctx);
		protected override void AfterChildren(GPRandomlyOrReplicatedKeyword node, TContext ctx) => this.owner.AfterChildrenRandomlyOrReplicatedKeyword(node, ctx);
		protected override void EnterNode(GPRandomlyOrReplicatedKeyword node, TContext ctx) => this.owner.EnterNodeRandomlyOrReplicatedKeyword(node, ctx);
		protected override void ExitNode(GPRandomlyOrReplicatedKeyword node, TContext ctx) => this.owner.ExitNodeRandomlyOrReplicatedKeyword(node, ctx);
	}

	private partial class ReadableWritableKeywordDelegate : AstDelegate<GPReadableWritableKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ReadableWritableKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPReadableWritableKeyword node, TContext ctx) => this.owner.VisitReadableWritableKeyword(node, ctx);
		protected override void BeforeChildren(GPReadableWritableKeyword node, TContext ctx) => this.owner.BeforeChildrenReadableWritableKeyword(node, ctx);
		protected override void AfterChildren(GPReadableWritableKeyword node, TContext ctx) => this.owner.AfterChildrenReadableWritableKeyword(node, ctx);
		protected override void EnterNode(GPReadableWritableKeyword node, TContext ctx) => this.owner.EnterNodeReadableWritableKeyword(node, ctx);
		protected override void ExitNode(GPReadableWritableKeyword node, TContext ctx) => this.owner.ExitNodeReadableWritableKeyword(node, ctx);
	}

	private partial class StartOrEndKeywordDelegate : AstDelegate<GPStartOrEndKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public StartOrEndKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPStartOrEndKeyword node, TContext ctx) => this.owner.VisitStartOrEndKeyword(node, ctx);
		protected override void BeforeChildren(GPStartOrEndKeyword node, TContext ctx) => this.owner.BeforeChildrenStartOrEndKeyword(node, ctx);
		protected override void AfterChildren(GPStartOrEndKeyword node, TContext ctx) => this.owner.AfterChildrenStartOrEndKeyword(node, ctx);
		protected override void EnterNode(GPStartOrEndKeyword node, TContext ctx) => this.owner.EnterNodeStartOrEndKeyword(node, ctx);
		protected override void ExitNode(GPStartOrEndKeyword node, TContext ctx) => this.owner.ExitNodeStartOrEndKeyword(node, ctx);
	}

	private partial class WithWithoutKeywordDelegate : AstDelegate<GPWithWithoutKeyword, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public WithWithoutKeywordDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPWithWithoutKeyword node, TContext ctx) => this.owner.VisitWithWithoutKeyword(node, ctx);
		protected override void BeforeChildren(GPWithWithoutKeyword node, TContext ctx) => this.owner.BeforeChildrenWithWithoutKeyword(node, ctx);
		protected override void AfterChildren(GPWithWithoutKeyword node, TContext ctx) => this.owner.AfterChildrenWithWithoutKeyword(node, ctx);
		protected override void EnterNode(GPWithWithoutKeyword node, TContext ctx) => this.owner.EnterNodeWithWithoutKeyword(node, ctx);
		protected override void ExitNode(GPWithWithoutKeyword node, TContext ctx) => this.owner.ExitNodeWithWithoutKeyword(node, ctx);
	}

	private partial class CommentOnResourceDelegate : AstDelegate<GPCommentOnResource, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public CommentOnResourceDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// Statement-level nodes such as this one use the same five-event routing as the keyword
		/// tokens. The walker's ordering of enter, before-children, after-children and exit
		/// therefore applies uniformly across token and clause nodes.
		/// </summary>
		protected override void Visit(GPCommentOnResource node, TContext ctx) => this.owner.VisitCommentOnResource(node, ctx);
		protected override void BeforeChildren(GPCommentOnResource node, TContext ctx) => this.owner.BeforeChildrenCommentOnResource(node, ctx);
		protected override void AfterChildren(GPCommentOnResource node, TContext ctx) => this.owner.AfterChildrenCommentOnResource(node, ctx);
		protected override void EnterNode(GPCommentOnResource node, TContext ctx) => this.owner.EnterNodeCommentOnResource(node, ctx);
		protected override void ExitNode(GPCommentOnResource node, TContext ctx) => this.owner.ExitNodeCommentOnResource(node, ctx);
	}

	private partial class CopyWithIgnoreExternalDelegate : AstDelegate<GPCopyWithIgnoreExternal, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public CopyWithIgnoreExternalDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPCopyWithIgnoreExternal node, TContext ctx) => this.owner.VisitCopyWithIgnoreExternal(node, ctx);
		protected override void BeforeChildren(GPCopyWithIgnoreExternal node, TContext ctx) => this.owner.BeforeChildrenCopyWithIgnoreExternal(node, ctx);
		protected override void AfterChildren(GPCopyWithIgnoreExternal node, TContext ctx) => this.owner.AfterChildrenCopyWithIgnoreExternal(node, ctx);
		protected override void EnterNode(GPCopyWithIgnoreExternal node, TContext ctx) => this.owner.EnterNodeCopyWithIgnoreExternal(node, ctx);
		protected override void ExitNode(GPCopyWithIgnoreExternal node, TContext ctx) => this.owner.ExitNodeCopyWithIgnoreExternal(node, ctx);
	}

	private partial class CopyWithOidsDelegate : AstDelegate<GPCopyWithOids, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public CopyWithOidsDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPCopyWithOids node, TContext ctx) => this.owner.VisitCopyWithOids(node, ctx);
		protected override void BeforeChildren(GPCopyWithOids node, TContext ctx) => this.owner.BeforeChildrenCopyWithOids(node, ctx);
		protected override void AfterChildren(GPCopyWithOids node, TContext ctx) => this.owner.AfterChildrenCopyWithOids(node, ctx);
		protected override void EnterNode(GPCopyWithOids node, TContext ctx) => this.owner.EnterNodeCopyWithOids(node, ctx);
		protected override void ExitNode(GPCopyWithOids node, TContext ctx) => this.owner.ExitNodeCopyWithOids(node, ctx);
	}

	private partial class CopyNewLineOptionDelegate : AstDelegate<GPCopyNewLineOption, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public CopyNewLineOptionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPCopyNewLineOption node, TContext ctx) => this.owner.VisitCopyNewLineOption(node, ctx);
		protected override void BeforeChildren(GPCopyNewLineOption node, TContext ctx) => this.owner.BeforeChildrenCopyNewLineOption(node, ctx);
		protected override void AfterChildren(GPCopyNewLineOption node, TContext ctx) => this.owner.AfterChildrenCopyNewLineOption(node, ctx);
		protected override void EnterNode(GPCopyNewLineOption node, TContext ctx) => this.owner.EnterNodeCopyNewLineOption(node, ctx);
		protected override void ExitNode(GPCopyNewLineOption node, TContext ctx) => this.owner.ExitNodeCopyNewLineOption(node, ctx);
	}

	private partial class CopyOnSegmentOptionDelegate : AstDelegate<GPCopyOnSegmentOption, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public CopyOnSegmentOptionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// The ctx instance is the same object for every event of a walk. Handlers share state
		/// through it, and the adapter never copies or replaces it between calls.
		/// </summary>
		protected override void Visit(GPCopyOnSegmentOption node, TContext ctx) => this.owner.VisitCopyOnSegmentOption(node, ctx);
		protected override void BeforeChildren(GPCopyOnSegmentOption node, TContext ctx) => this.owner.BeforeChildrenCopyOnSegmentOption(node, ctx);
		protected override void AfterChildren(GPCopyOnSegmentOption node, TContext ctx) => this.owner.AfterChildrenCopyOnSegmentOption(node, ctx);
		protected override void EnterNode(GPCopyOnSegmentOption node, TContext ctx) => this.owner.EnterNodeCopyOnSegmentOption(node, ctx);
		protected override void ExitNode(GPCopyOnSegmentOption node, TContext ctx) => this.owner.ExitNodeCopyOnSegmentOption(node, ctx);
	}

	private partial class DescribeFunctionDelegate : AstDelegate<GPDescribeFunction, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public DescribeFunctionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPDescribeFunction node, TContext ctx) => this.owner.VisitDescribeFunction(node, ctx);
		protected override void BeforeChildren(GPDescribeFunction node, TContext ctx) => this.owner.BeforeChildrenDescribeFunction(node, ctx);
		protected override void AfterChildren(GPDescribeFunction node, TContext ctx) => this.owner.AfterChildrenDescribeFunction(node, ctx);
		protected override void EnterNode(GPDescribeFunction node, TContext ctx) => this.owner.EnterNodeDescribeFunction(node, ctx);
		protected override void ExitNode(GPDescribeFunction node, TContext ctx) => this.owner.ExitNodeDescribeFunction(node, ctx);
	}

	private partial class ExecuteOnAllSegmentsDelegate : AstDelegate<GPExecuteOnAllSegments, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteOnAllSegmentsDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPExecuteOnAllSegments node, TContext ctx) => this.owner.VisitExecuteOnAllSegments(node, ctx);
		protected override void BeforeChildren(GPExecuteOnAllSegments node, TContext ctx) => this.owner.BeforeChildrenExecuteOnAllSegments(node, ctx);
		protected override void AfterChildren(GPExecuteOnAllSegments node, TContext ctx) => this.owner.AfterChildrenExecuteOnAllSegments(node, ctx);
		protected override void EnterNode(GPExecuteOnAllSegments node, TContext ctx) => this.owner.EnterNodeExecuteOnAllSegments(node, ctx);
		protected override void ExitNode(GPExecuteOnAllSegments node, TContext ctx) => this.owner.ExitNodeExecuteOnAllSegments(node, ctx);
	}

	private partial class ExecuteOnOptionsDelegate : AstDelegate<GPExecuteOnOptions, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteOnOptionsDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPExecuteOnOptions node, TContext ctx) => this.owner.VisitExecuteOnOptions(node, ctx);
		protected override void BeforeChildren(GPExecuteOnOptions node, TContext ctx) => this.owner.BeforeChildrenExecuteOnOptions(node, ctx);
		protected override void AfterChildren(GPExecuteOnOptions node, TContext ctx) => this.owner.AfterChildrenExecuteOnOptions(node, ctx);
		protected override void EnterNode(GPExecuteOnOptions node, TContext ctx) => this.owner.EnterNodeExecuteOnOptions(node, ctx);
		protected override void ExitNode(GPExecuteOnOptions node, TContext ctx) => this.owner.ExitNodeExecuteOnOptions(node, ctx);
	}

	private partial class WithDescribeFunctionClauseDelegate : AstDelegate<GPWithDescribeFunctionClause, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public WithDescribeFunctionClauseDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPWithDescribeFunctionClause node, TContext ctx) => this.owner.VisitWithDescribeFunctionClause(node, ctx);
		protected override void BeforeChildren(GPWithDescribeFunctionClause node, TContext ctx) => this.owner.BeforeChildrenWithDescribeFunctionClause(node, ctx);
		protected override void AfterChildren(GPWithDescribeFunctionClause node, TContext ctx) => this.owner.AfterChildrenWithDescribeFunctionClause(node, ctx);
		protected override void EnterNode(GPWithDescribeFunctionClause node, TContext ctx) => this.owner.EnterNodeWithDescribeFunctionClause(node, ctx);
		protected override void ExitNode(GPWithDescribeFunctionClause node, TContext ctx) => this.owner.ExitNodeWithDescribeFunctionClause(node, ctx);
	}

	private partial class ExecuteLocationAllDelegate : AstDelegate<GPExecuteLocationAll, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteLocationAllDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		/// <summary>
		/// Each location variant (all, host, master) has a distinct node type and adapter. A
		/// provider must override the handlers for each variant it cares about; handling one does
		/// not cover the others.
		/// </summary>
		protected override void Visit(GPExecuteLocationAll node, TContext ctx) => this.owner.VisitExecuteLocationAll(node, ctx);
		protected override void BeforeChildren(GPExecuteLocationAll node, TContext ctx) => this.owner.BeforeChildrenExecuteLocationAll(node, ctx);
		protected override void AfterChildren(GPExecuteLocationAll node, TContext ctx) => this.owner.AfterChildrenExecuteLocationAll(node, ctx);
		protected override void EnterNode(GPExecuteLocationAll node, TContext ctx) => this.owner.EnterNodeExecuteLocationAll(node, ctx);
		protected override void ExitNode(GPExecuteLocationAll node, TContext ctx) => this.owner.ExitNodeExecuteLocationAll(node, ctx);
	}

	private partial class ExecuteLocationHostDelegate : AstDelegate<GPExecuteLocationHost, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteLocationHostDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPExecuteLocationHost node, TContext ctx) => this.owner.VisitExecuteLocationHost(node, ctx);
		protected override void BeforeChildren(GPExecuteLocationHost node, TContext ctx) => this.owner.BeforeChildrenExecuteLocationHost(node, ctx);
		protected override void AfterChildren(GPExecuteLocationHost node, TContext ctx) => this.owner.AfterChildrenExecuteLocationHost(node, ctx);
		protected override void EnterNode(GPExecuteLocationHost node, TContext ctx) => this.owner.EnterNodeExecuteLocationHost(node, ctx);
		protected override void ExitNode(GPExecuteLocationHost node, TContext ctx) => this.owner.ExitNodeExecuteLocationHost(node, ctx);
	}

	private partial class ExecuteLocationMasterDelegate : AstDelegate<GPExecuteLocationMaster, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		public ExecuteLocationMasterDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
		protected override void Visit(GPExecuteLocationMaster node, TContext ctx) => this.owner.VisitExecuteLocationMaster(node, ctx);
		protected override void BeforeChildren(GPExecuteLocationMaster node, TContext ctx) => this.owner.BeforeChildrenExecuteLocationMaster(node, ctx);
		protected override void AfterChildren(GPExecuteLocationMaster node, TContext ctx) => this.owner.AfterChildrenExecuteLocationMaster(node, ctx);
		protected override void EnterNode(GPExecuteLocationMaster node, TContext ctx) => this.owner.EnterNodeExecuteLocationMaster(node, ctx);
		protected override void ExitNode(GPExecuteLocationMaster node, TContext ctx) => this.owner.ExitNodeExecuteLocationMaster(node, ctx);
	}

	private partial class ExecuteLocationNumberSegmentsDelegate : AstDelegate<GPExecuteLocationNumberSegments, TContext>
	{
		private readonly GPDelegateProvider<TContext> owner;
		/// <summary>
		/// The request is handed to the base class exactly as in the other adapters, and the owner
		/// is kept for handler calls on this node kind.
		/// </summary>
		public ExecuteLocationNumberSegmentsDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
	}

}
}
