/*
 * Connects the visitor framework's per-node-type callback base, AstDelegate, to one
 * SyDelegateProvider instance, with one private nested class per syntax node type, each deriving
 * from AstDelegate with that node type and the provider's TContext. Every class keeps a reference
 * to the provider that built it and hands the request to the base constructor. Its overridden
 * hooks do no work of their own: each passes the node and context unchanged to the provider method
 * named after the hook followed by the node type without its Sy prefix. All behaviour therefore
 * lives in the provider, and the delegates only route calls to it. When, how often and in what
 * order the hooks fire is decided by the base class, and the provider methods see the calls in
 * that same order. Most classes override all five hooks, but CreateVariableDelegate at the end
 * overrides two.
 */
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast;
public partial class SyDelegateProvider<TContext>
{
	/// <summary>
	/// Routes SyLockTypeKeyword nodes to the provider. As a nested type of the generic provider it
	/// shares the provider's TContext, so each hook receives the context type the provider's
	/// methods take, with no cast or conversion in between. Like every delegate here, it holds no
	/// per-node state beyond the owner reference.
	/// </summary>
	private class LockTypeKeywordDelegate : AstDelegate<SyLockTypeKeyword, TContext>
	{
		/// <summary>
		/// Set once in the constructor and readonly afterwards, so every hook of this instance
		/// reaches the same provider. A null owner is not checked here; it would surface as a
		/// NullReferenceException on the first forwarded hook.
		/// </summary>
		private readonly SyDelegateProvider<TContext> owner;

		/// <summary>
		/// The request goes straight to the AstDelegate base and is not kept by this class. The
		/// global:: prefix makes VisitorRequest resolve from the root namespace, so a type of the
		/// same name nearer in scope cannot be picked up instead.
		/// </summary>
		public LockTypeKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			// Stores the provider so that the hooks below can call its methods. Because this class
			// is nested inside the provider, the language would let it reach those methods even if
			// they were private.
			this.owner = owner;
		}

		/// <summary>
		/// Forwards the node and context exactly as received. For a SyLockTypeKeyword node this
		/// ends in owner.VisitLockTypeKeyword(node, ctx), and whatever that method does or throws
		/// becomes the outcome of this hook.
		/// </summary>
		protected override void Visit(SyLockTypeKeyword node, TContext ctx)
		{
			owner.VisitLockTypeKeyword(node, ctx);
		}

		/// <summary>
		/// The remaining hooks follow the same naming rule: BeforeChildren maps to
		/// BeforeChildrenLockTypeKeyword, and so on. Because the calls are direct, renaming a
		/// provider method without changing this call stops the code from compiling, rather than
		/// silently skipping the hook.
		/// </summary>
		protected override void BeforeChildren(SyLockTypeKeyword node, TContext ctx)
		{
			owner.BeforeChildrenLockTypeKeyword(node, ctx);
		}

		protected override void AfterChildren(SyLockTypeKeyword node, TContext ctx)
		{
			owner.AfterChildrenLockTypeKeyword(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode are hooks separate from BeforeChildren and AfterChildren, and
		/// each is forwarded to its own provider method. A provider can therefore react differently
		/// to each of them, at whatever points the base class invokes them.
		/// </summary>
		protected override void EnterNode(SyLockTypeKeyword node, TContext ctx)
		{
			owner.EnterNodeLockTypeKeyword(node, ctx);
		}

		protected override void ExitNode(SyLockTypeKeyword node, TContext ctx)
		{
			owner.ExitNodeLockTypeKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Applies the same routing to SyMessageLogTypeKeyword. For example, AfterChildren ends in
	/// owner.AfterChildrenMessageLogTypeKeyword(node, ctx), with node and ctx untouched.
	/// </summary>
	private class MessageLogTypeKeywordDelegate : AstDelegate<SyMessageLogTypeKeyword, TContext>
	{
		/// <summary>
		/// Plays the same role as in every other delegate here: the single provider that all five
		/// hooks of this class call.
		/// </summary>
		private readonly SyDelegateProvider<TContext> owner;

		public MessageLogTypeKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyMessageLogTypeKeyword node, TContext ctx)
		{
			owner.VisitMessageLogTypeKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyMessageLogTypeKeyword node, TContext ctx)
		{
			owner.BeforeChildrenMessageLogTypeKeyword(node, ctx);
		}

		protected override void AfterChildren(SyMessageLogTypeKeyword node, TContext ctx)
		{
			owner.AfterChildrenMessageLogTypeKeyword(node, ctx);
		}

		protected override void EnterNode(SyMessageLogTypeKeyword node, TContext ctx)
		{
			owner.EnterNodeMessageLogTypeKeyword(node, ctx);
		}

		protected override void ExitNode(SyMessageLogTypeKeyword node, TContext ctx)
		{
			owner.ExitNodeMessageLogTypeKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyMessageTypeKeyword nodes. Its name differs from the previous class only by the Log
	/// part, but the node types differ, so a call crossed between the MessageType and
	/// MessageLogType provider methods would not compile.
	/// </summary>
	private class MessageTypeKeywordDelegate : AstDelegate<SyMessageTypeKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public MessageTypeKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyMessageTypeKeyword node, TContext ctx)
		{
			owner.VisitMessageTypeKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyMessageTypeKeyword node, TContext ctx)
		{
			owner.BeforeChildrenMessageTypeKeyword(node, ctx);
		}

		protected override void AfterChildren(SyMessageTypeKeyword node, TContext ctx)
		{
			owner.AfterChildrenMessageTypeKeyword(node, ctx);
		}

		protected override void EnterNode(SyMessageTypeKeyword node, TContext ctx)
		{
			owner.EnterNodeMessageTypeKeyword(node, ctx);
		}

		protected override void ExitNode(SyMessageTypeKeyword node, TContext ctx)
		{
			owner.ExitNodeMessageTypeKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyObjectNameKeyword nodes. This type is distinct from SyObjectName, which
	/// ObjectNameDelegate handles further down, and each reaches its own set of provider methods.
	/// </summary>
	private class ObjectNameKeywordDelegate : AstDelegate<SyObjectNameKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public ObjectNameKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyObjectNameKeyword node, TContext ctx)
		{
			owner.VisitObjectNameKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyObjectNameKeyword node, TContext ctx)
		{
			owner.BeforeChildrenObjectNameKeyword(node, ctx);
		}

		protected override void AfterChildren(SyObjectNameKeyword node, TContext ctx)
		{
			owner.AfterChildrenObjectNameKeyword(node, ctx);
		}

		protected override void EnterNode(SyObjectNameKeyword node, TContext ctx)
		{
			owner.EnterNodeObjectNameKeyword(node, ctx);
		}

		protected override void ExitNode(SyObjectNameKeyword node, TContext ctx)
		{
			owner.ExitNodeObjectNameKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyOperator nodes. Visit calls owner.VisitOperator and EnterNode calls
	/// owner.EnterNodeOperator, with the node and context passed through unchanged.
	/// </summary>
	private class OperatorDelegate : AstDelegate<SyOperator, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public OperatorDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyOperator node, TContext ctx)
		{
			owner.VisitOperator(node, ctx);
		}

		protected override void BeforeChildren(SyOperator node, TContext ctx)
		{
			owner.BeforeChildrenOperator(node, ctx);
		}

		protected override void AfterChildren(SyOperator node, TContext ctx)
		{
			owner.AfterChildrenOperator(node, ctx);
		}

		protected override void EnterNode(SyOperator node, TContext ctx)
		{
			owner.EnterNodeOperator(node, ctx);
		}

		protected override void ExitNode(SyOperator node, TContext ctx)
		{
			owner.ExitNodeOperator(node, ctx);
		}
	}
	/// <summary>
	/// Handles SyPartitionSubpartitionKeyword nodes. SyPartitionSubpartitionOption has its own
	/// delegate below, so the keyword node type and the option node type go to different provider
	/// methods.
	/// </summary>
	private class PartitionSubpartitionKeywordDelegate : AstDelegate<SyPartitionSubpartitionKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public PartitionSubpartitionKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyPartitionSubpartitionKeyword node, TContext ctx)
		{
			owner.VisitPartitionSubpartitionKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyPartitionSubpartitionKeyword node, TContext ctx)
		{
			owner.BeforeChildrenPartitionSubpartitionKeyword(node, ctx);
		}

		protected override void AfterChildren(SyPartitionSubpartitionKeyword node, TContext ctx)
		{
			owner.AfterChildrenPartitionSubpartitionKeyword(node, ctx);
		}

		protected override void EnterNode(SyPartitionSubpartitionKeyword node, TContext ctx)
		{
			owner.EnterNodePartitionSubpartitionKeyword(node, ctx);
		}

		protected override void ExitNode(SyPartitionSubpartitionKeyword node, TContext ctx)
		{
			owner.ExitNodePartitionSubpartitionKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyPunctuator nodes. Like the other delegates it adds no filtering or condition, so
	/// each hook the base class runs for a punctuator node results in exactly one call on the
	/// provider.
	/// </summary>
	private class PunctuatorDelegate : AstDelegate<SyPunctuator, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public PunctuatorDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyPunctuator node, TContext ctx)
		{
			owner.VisitPunctuator(node, ctx);
		}

		protected override void BeforeChildren(SyPunctuator node, TContext ctx)
		{
			owner.BeforeChildrenPunctuator(node, ctx);
		}

		protected override void AfterChildren(SyPunctuator node, TContext ctx)
		{
			owner.AfterChildrenPunctuator(node, ctx);
		}

		protected override void EnterNode(SyPunctuator node, TContext ctx)
		{
			owner.EnterNodePunctuator(node, ctx);
		}

		protected override void ExitNode(SyPunctuator node, TContext ctx)
		{
			owner.ExitNodePunctuator(node, ctx);
		}
	}
	/// <summary>
	/// Sends SyStripModeKeyword nodes to the StripModeKeyword family of provider methods, for
	/// example ExitNode to owner.ExitNodeStripModeKeyword.
	/// </summary>
	private class StripModeKeywordDelegate : AstDelegate<SyStripModeKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public StripModeKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyStripModeKeyword node, TContext ctx)
		{
			owner.VisitStripModeKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyStripModeKeyword node, TContext ctx)
		{
			owner.BeforeChildrenStripModeKeyword(node, ctx);
		}

		protected override void AfterChildren(SyStripModeKeyword node, TContext ctx)
		{
			owner.AfterChildrenStripModeKeyword(node, ctx);
		}

		protected override void EnterNode(SyStripModeKeyword node, TContext ctx)
		{
			owner.EnterNodeStripModeKeyword(node, ctx);
		}

		protected override void ExitNode(SyStripModeKeyword node, TContext ctx)
		{
			owner.ExitNodeStripModeKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyTextBcpKeyword nodes. The method suffix keeps the node type's casing as it stands,
	/// so Visit targets VisitTextBcpKeyword.
	/// </summary>
	private class TextBcpKeywordDelegate : AstDelegate<SyTextBcpKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public TextBcpKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyTextBcpKeyword node, TContext ctx)
		{
			owner.VisitTextBcpKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyTextBcpKeyword node, TContext ctx)
		{
			owner.BeforeChildrenTextBcpKeyword(node, ctx);
		}

		protected override void AfterChildren(SyTextBcpKeyword node, TContext ctx)
		{
			owner.AfterChildrenTextBcpKeyword(node, ctx);
		}

		protected override void EnterNode(SyTextBcpKeyword node, TContext ctx)
		{
			owner.EnterNodeTextBcpKeyword(node, ctx);
		}

		protected override void ExitNode(SyTextBcpKeyword node, TContext ctx)
		{
			owner.ExitNodeTextBcpKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyTypeAliasKeyword nodes to the TypeAliasKeyword provider methods, one call per hook.
	/// </summary>
	private class TypeAliasKeywordDelegate : AstDelegate<SyTypeAliasKeyword, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public TypeAliasKeywordDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyTypeAliasKeyword node, TContext ctx)
		{
			owner.VisitTypeAliasKeyword(node, ctx);
		}

		protected override void BeforeChildren(SyTypeAliasKeyword node, TContext ctx)
		{
			owner.BeforeChildrenTypeAliasKeyword(node, ctx);
		}

		protected override void AfterChildren(SyTypeAliasKeyword node, TContext ctx)
		{
			owner.AfterChildrenTypeAliasKeyword(node, ctx);
		}

		protected override void EnterNode(SyTypeAliasKeyword node, TContext ctx)
		{
			owner.EnterNodeTypeAliasKeyword(node, ctx);
		}

		protected override void ExitNode(SyTypeAliasKeyword node, TContext ctx)
		{
			owner.ExitNodeTypeAliasKeyword(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyObjectName nodes, which are not the same type as SyObjectNameKeyword above. A
	/// change to one delegate does not affect the other.
	/// </summary>
	private class ObjectNameDelegate : AstDelegate<SyObjectName, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public ObjectNameDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyObjectName node, TContext ctx)
		{
			owner.VisitObjectName(node, ctx);
		}

		protected override void BeforeChildren(SyObjectName node, TContext ctx)
		{
			owner.BeforeChildrenObjectName(node, ctx);
		}

		protected override void AfterChildren(SyObjectName node, TContext ctx)
		{
			owner.AfterChildrenObjectName(node, ctx);
		}

		protected override void EnterNode(SyObjectName node, TContext ctx)
		{
			owner.EnterNodeObjectName(node, ctx);
		}

		protected override void ExitNode(SyObjectName node, TContext ctx)
		{
			owner.ExitNodeObjectName(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyAtLocation nodes. For example, BeforeChildren ends in
	/// owner.BeforeChildrenAtLocation(node, ctx).
	/// </summary>
	private class AtLocationDelegate : AstDelegate<SyAtLocation, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public AtLocationDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyAtLocation node, TContext ctx)
		{
			owner.VisitAtLocation(node, ctx);
		}

		protected override void BeforeChildren(SyAtLocation node, TContext ctx)
		{
			owner.BeforeChildrenAtLocation(node, ctx);
		}

		protected override void AfterChildren(SyAtLocation node, TContext ctx)
		{
			owner.AfterChildrenAtLocation(node, ctx);
		}

		protected override void EnterNode(SyAtLocation node, TContext ctx)
		{
			owner.EnterNodeAtLocation(node, ctx);
		}

		protected override void ExitNode(SyAtLocation node, TContext ctx)
		{
			owner.ExitNodeAtLocation(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyCompositePartitioningScheme nodes. The hash and range partitioning schemes have
	/// separate delegates below, so each scheme type reaches its own group of provider methods.
	/// </summary>
	private class CompositePartitioningSchemeDelegate : AstDelegate<SyCompositePartitioningScheme, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public CompositePartitioningSchemeDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyCompositePartitioningScheme node, TContext ctx)
		{
			owner.VisitCompositePartitioningScheme(node, ctx);
		}

		protected override void BeforeChildren(SyCompositePartitioningScheme node, TContext ctx)
		{
			owner.BeforeChildrenCompositePartitioningScheme(node, ctx);
		}

		protected override void AfterChildren(SyCompositePartitioningScheme node, TContext ctx)
		{
			owner.AfterChildrenCompositePartitioningScheme(node, ctx);
		}

		protected override void EnterNode(SyCompositePartitioningScheme node, TContext ctx)
		{
			owner.EnterNodeCompositePartitioningScheme(node, ctx);
		}

		protected override void ExitNode(SyCompositePartitioningScheme node, TContext ctx)
		{
			owner.ExitNodeCompositePartitioningScheme(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyCurrent nodes. Three delegates here share the Current prefix, and each is bound to
	/// its exact node type through the AstDelegate type argument, so each calls only its own
	/// provider methods.
	/// </summary>
	private class CurrentDelegate : AstDelegate<SyCurrent, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public CurrentDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyCurrent node, TContext ctx)
		{
			owner.VisitCurrent(node, ctx);
		}

		protected override void BeforeChildren(SyCurrent node, TContext ctx)
		{
			owner.BeforeChildrenCurrent(node, ctx);
		}

		protected override void AfterChildren(SyCurrent node, TContext ctx)
		{
			owner.AfterChildrenCurrent(node, ctx);
		}

		protected override void EnterNode(SyCurrent node, TContext ctx)
		{
			owner.EnterNodeCurrent(node, ctx);
		}

		protected override void ExitNode(SyCurrent node, TContext ctx)
		{
			owner.ExitNodeCurrent(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyCurrentRemoteUser nodes to the CurrentRemoteUser provider methods.
	/// </summary>
	private class CurrentRemoteUserDelegate : AstDelegate<SyCurrentRemoteUser, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public CurrentRemoteUserDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyCurrentRemoteUser node, TContext ctx)
		{
			owner.VisitCurrentRemoteUser(node, ctx);
		}

		protected override void BeforeChildren(SyCurrentRemoteUser node, TContext ctx)
		{
			owner.BeforeChildrenCurrentRemoteUser(node, ctx);
		}

		protected override void AfterChildren(SyCurrentRemoteUser node, TContext ctx)
		{
			owner.AfterChildrenCurrentRemoteUser(node, ctx);
		}

		protected override void EnterNode(SyCurrentRemoteUser node, TContext ctx)
		{
			owner.EnterNodeCurrentRemoteUser(node, ctx);
		}

		protected override void ExitNode(SyCurrentRemoteUser node, TContext ctx)
		{
			owner.ExitNodeCurrentRemoteUser(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyCurrentTimestamp nodes. For example, EnterNode calls
	/// owner.EnterNodeCurrentTimestamp(node, ctx).
	/// </summary>
	private class CurrentTimestampDelegate : AstDelegate<SyCurrentTimestamp, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public CurrentTimestampDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyCurrentTimestamp node, TContext ctx)
		{
			owner.VisitCurrentTimestamp(node, ctx);
		}

		protected override void BeforeChildren(SyCurrentTimestamp node, TContext ctx)
		{
			owner.BeforeChildrenCurrentTimestamp(node, ctx);
		}

		protected override void AfterChildren(SyCurrentTimestamp node, TContext ctx)
		{
			owner.AfterChildrenCurrentTimestamp(node, ctx);
		}

		protected override void EnterNode(SyCurrentTimestamp node, TContext ctx)
		{
			owner.EnterNodeCurrentTimestamp(node, ctx);
		}

		protected override void ExitNode(SyCurrentTimestamp node, TContext ctx)
		{
			owner.ExitNodeCurrentTimestamp(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyHashPartitioningScheme nodes to the HashPartitioningScheme provider methods.
	/// </summary>
	private class HashPartitioningSchemeDelegate : AstDelegate<SyHashPartitioningScheme, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public HashPartitioningSchemeDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyHashPartitioningScheme node, TContext ctx)
		{
			owner.VisitHashPartitioningScheme(node, ctx);
		}

		protected override void BeforeChildren(SyHashPartitioningScheme node, TContext ctx)
		{
			owner.BeforeChildrenHashPartitioningScheme(node, ctx);
		}

		protected override void AfterChildren(SyHashPartitioningScheme node, TContext ctx)
		{
			owner.AfterChildrenHashPartitioningScheme(node, ctx);
		}

		protected override void EnterNode(SyHashPartitioningScheme node, TContext ctx)
		{
			owner.EnterNodeHashPartitioningScheme(node, ctx);
		}

		protected override void ExitNode(SyHashPartitioningScheme node, TContext ctx)
		{
			owner.ExitNodeHashPartitioningScheme(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyInDbSpace nodes. The suffix InDbSpace is taken unchanged from the node type name.
	/// </summary>
	private class InDbSpaceDelegate : AstDelegate<SyInDbSpace, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public InDbSpaceDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyInDbSpace node, TContext ctx)
		{
			owner.VisitInDbSpace(node, ctx);
		}

		protected override void BeforeChildren(SyInDbSpace node, TContext ctx)
		{
			owner.BeforeChildrenInDbSpace(node, ctx);
		}

		protected override void AfterChildren(SyInDbSpace node, TContext ctx)
		{
			owner.AfterChildrenInDbSpace(node, ctx);
		}

		protected override void EnterNode(SyInDbSpace node, TContext ctx)
		{
			owner.EnterNodeInDbSpace(node, ctx);
		}

		protected override void ExitNode(SyInDbSpace node, TContext ctx)
		{
			owner.ExitNodeInDbSpace(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyIqUniqueConstraint nodes to the IqUniqueConstraint methods, keeping the node type's
	/// casing in each method name.
	/// </summary>
	private class IqUniqueConstraintDelegate : AstDelegate<SyIqUniqueConstraint, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public IqUniqueConstraintDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyIqUniqueConstraint node, TContext ctx)
		{
			owner.VisitIqUniqueConstraint(node, ctx);
		}

		protected override void BeforeChildren(SyIqUniqueConstraint node, TContext ctx)
		{
			owner.BeforeChildrenIqUniqueConstraint(node, ctx);
		}

		protected override void AfterChildren(SyIqUniqueConstraint node, TContext ctx)
		{
			owner.AfterChildrenIqUniqueConstraint(node, ctx);
		}

		protected override void EnterNode(SyIqUniqueConstraint node, TContext ctx)
		{
			owner.EnterNodeIqUniqueConstraint(node, ctx);
		}

		protected override void ExitNode(SyIqUniqueConstraint node, TContext ctx)
		{
			owner.ExitNodeIqUniqueConstraint(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyLastUser nodes. For example, AfterChildren ends in
	/// owner.AfterChildrenLastUser(node, ctx).
	/// </summary>
	private class LastUserDelegate : AstDelegate<SyLastUser, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public LastUserDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyLastUser node, TContext ctx)
		{
			owner.VisitLastUser(node, ctx);
		}

		protected override void BeforeChildren(SyLastUser node, TContext ctx)
		{
			owner.BeforeChildrenLastUser(node, ctx);
		}

		protected override void AfterChildren(SyLastUser node, TContext ctx)
		{
			owner.AfterChildrenLastUser(node, ctx);
		}

		protected override void EnterNode(SyLastUser node, TContext ctx)
		{
			owner.EnterNodeLastUser(node, ctx);
		}

		protected override void ExitNode(SyLastUser node, TContext ctx)
		{
			owner.ExitNodeLastUser(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyLock nodes. This type is separate from SyLockTypeKeyword at the top of the file,
	/// and its hooks call the Lock methods, not the LockTypeKeyword methods.
	/// </summary>
	private class LockDelegate : AstDelegate<SyLock, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public LockDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyLock node, TContext ctx)
		{
			owner.VisitLock(node, ctx);
		}

		protected override void BeforeChildren(SyLock node, TContext ctx)
		{
			owner.BeforeChildrenLock(node, ctx);
		}

		protected override void AfterChildren(SyLock node, TContext ctx)
		{
			owner.AfterChildrenLock(node, ctx);
		}

		protected override void EnterNode(SyLock node, TContext ctx)
		{
			owner.EnterNodeLock(node, ctx);
		}

		protected override void ExitNode(SyLock node, TContext ctx)
		{
			owner.ExitNodeLock(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyPartitionBy nodes to the PartitionBy family of provider methods.
	/// </summary>
	private class PartitionByDelegate : AstDelegate<SyPartitionBy, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public PartitionByDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyPartitionBy node, TContext ctx)
		{
			owner.VisitPartitionBy(node, ctx);
		}

		protected override void BeforeChildren(SyPartitionBy node, TContext ctx)
		{
			owner.BeforeChildrenPartitionBy(node, ctx);
		}

		protected override void AfterChildren(SyPartitionBy node, TContext ctx)
		{
			owner.AfterChildrenPartitionBy(node, ctx);
		}

		protected override void EnterNode(SyPartitionBy node, TContext ctx)
		{
			owner.EnterNodePartitionBy(node, ctx);
		}

		protected override void ExitNode(SyPartitionBy node, TContext ctx)
		{
			owner.ExitNodePartitionBy(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyPartitionSubpartitionOption nodes. These are the option counterpart of the keyword
	/// delegate above, with provider methods of their own.
	/// </summary>
	private class PartitionSubpartitionOptionDelegate : AstDelegate<SyPartitionSubpartitionOption, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public PartitionSubpartitionOptionDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyPartitionSubpartitionOption node, TContext ctx)
		{
			owner.VisitPartitionSubpartitionOption(node, ctx);
		}

		protected override void BeforeChildren(SyPartitionSubpartitionOption node, TContext ctx)
		{
			owner.BeforeChildrenPartitionSubpartitionOption(node, ctx);
		}

		protected override void AfterChildren(SyPartitionSubpartitionOption node, TContext ctx)
		{
			owner.AfterChildrenPartitionSubpartitionOption(node, ctx);
		}

		protected override void EnterNode(SyPartitionSubpartitionOption node, TContext ctx)
		{
			owner.EnterNodePartitionSubpartitionOption(node, ctx);
		}

		protected override void ExitNode(SyPartitionSubpartitionOption node, TContext ctx)
		{
			owner.ExitNodePartitionSubpartitionOption(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyPartitionElement nodes, one provider call per hook.
	/// </summary>
	private class PartitionElementDelegate : AstDelegate<SyPartitionElement, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public PartitionElementDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyPartitionElement node, TContext ctx)
		{
			owner.VisitPartitionElement(node, ctx);
		}

		protected override void BeforeChildren(SyPartitionElement node, TContext ctx)
		{
			owner.BeforeChildrenPartitionElement(node, ctx);
		}

		protected override void AfterChildren(SyPartitionElement node, TContext ctx)
		{
			owner.AfterChildrenPartitionElement(node, ctx);
		}

		protected override void EnterNode(SyPartitionElement node, TContext ctx)
		{
			owner.EnterNodePartitionElement(node, ctx);
		}

		protected override void ExitNode(SyPartitionElement node, TContext ctx)
		{
			owner.ExitNodePartitionElement(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyRangePartitionDeclaration nodes. Note the spelling Partition here against
	/// Partitioning in the next class; the two names differ and must stay matched to their own
	/// provider methods.
	/// </summary>
	private class RangePartitionDeclarationDelegate : AstDelegate<SyRangePartitionDeclaration, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public RangePartitionDeclarationDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyRangePartitionDeclaration node, TContext ctx)
		{
			owner.VisitRangePartitionDeclaration(node, ctx);
		}

		protected override void BeforeChildren(SyRangePartitionDeclaration node, TContext ctx)
		{
			owner.BeforeChildrenRangePartitionDeclaration(node, ctx);
		}

		protected override void AfterChildren(SyRangePartitionDeclaration node, TContext ctx)
		{
			owner.AfterChildrenRangePartitionDeclaration(node, ctx);
		}

		protected override void EnterNode(SyRangePartitionDeclaration node, TContext ctx)
		{
			owner.EnterNodeRangePartitionDeclaration(node, ctx);
		}

		protected override void ExitNode(SyRangePartitionDeclaration node, TContext ctx)
		{
			owner.ExitNodeRangePartitionDeclaration(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyRangePartitioningScheme nodes to the RangePartitioningScheme provider methods.
	/// </summary>
	private class RangePartitioningSchemeDelegate : AstDelegate<SyRangePartitioningScheme, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public RangePartitioningSchemeDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyRangePartitioningScheme node, TContext ctx)
		{
			owner.VisitRangePartitioningScheme(node, ctx);
		}

		protected override void BeforeChildren(SyRangePartitioningScheme node, TContext ctx)
		{
			owner.BeforeChildrenRangePartitioningScheme(node, ctx);
		}

		protected override void AfterChildren(SyRangePartitioningScheme node, TContext ctx)
		{
			owner.AfterChildrenRangePartitioningScheme(node, ctx);
		}

		protected override void EnterNode(SyRangePartitioningScheme node, TContext ctx)
		{
			owner.EnterNodeRangePartitioningScheme(node, ctx);
		}

		protected override void ExitNode(SyRangePartitioningScheme node, TContext ctx)
		{
			owner.ExitNodeRangePartitioningScheme(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyRLV nodes. The suffix RLV is used exactly as in the node type name, so for example
	/// Visit calls owner.VisitRLV.
	/// </summary>
	private class RLVDelegate : AstDelegate<SyRLV, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public RLVDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyRLV node, TContext ctx)
		{
			owner.VisitRLV(node, ctx);
		}

		protected override void BeforeChildren(SyRLV node, TContext ctx)
		{
			owner.BeforeChildrenRLV(node, ctx);
		}

		protected override void AfterChildren(SyRLV node, TContext ctx)
		{
			owner.AfterChildrenRLV(node, ctx);
		}

		protected override void EnterNode(SyRLV node, TContext ctx)
		{
			owner.EnterNodeRLV(node, ctx);
		}

		protected override void ExitNode(SyRLV node, TContext ctx)
		{
			owner.ExitNodeRLV(node, ctx);
		}
	}
	/// <summary>
	/// Routes SyWithTableOption nodes. For example, ExitNode ends in
	/// owner.ExitNodeWithTableOption(node, ctx).
	/// </summary>
	private class WithTableOptionDelegate : AstDelegate<SyWithTableOption, TContext>
	{
		private readonly SyDelegateProvider<TContext> owner;

		public WithTableOptionDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(SyWithTableOption node, TContext ctx)
		{
			owner.VisitWithTableOption(node, ctx);
		}

		protected override void BeforeChildren(SyWithTableOption node, TContext ctx)
		{
			owner.BeforeChildrenWithTableOption(node, ctx);
		}

		protected override void AfterChildren(SyWithTableOption node, TContext ctx)
		{
			owner.AfterChildrenWithTableOption(node, ctx);
		}

		protected override void EnterNode(SyWithTableOption node, TContext ctx)
		{
			owner.EnterNodeWithTableOption(node, ctx);
		}

		protected override void ExitNode(SyWithTableOption node, TContext ctx)
		{
			owner.ExitNodeWithTableOption(node, ctx);
		}
	}
	private partial class CreateVariableDelegate : AstDelegate<SyCreateVariable, TContext>
	{
		/// <summary>
		/// Routes SyCreateVariable nodes, as the other delegates do for their types. This class is
		/// declared partial, and unlike the others, this declaration overrides only Visit and
		/// BeforeChildren. This code therefore does not forward AfterChildren, EnterNode or
		/// ExitNode to the provider.
		/// </summary>
		private readonly SyDelegateProvider<TContext> owner;

		/// <summary>
		/// Has the same shape as every other constructor here: the request goes to the base class
		/// and the provider is kept for the two hooks below.
		/// </summary>
		public CreateVariableDelegate(SyDelegateProvider<TContext> owner, global::Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to owner.VisitCreateVariable(node, ctx) with the node and context unchanged.
		/// </summary>
		protected override void Visit(SyCreateVariable node, TContext ctx)
		{
			owner.VisitCreateVariable(node, ctx);
		}

		/// <summary>
		/// Forwards to owner.BeforeChildrenCreateVariable(node, ctx). This is the last hook that
		/// this declaration connects to the provider.
		/// </summary>
		protected override void BeforeChildren(SyCreateVariable node, TContext ctx)
		{
			owner.BeforeChildrenCreateVariable(node, ctx);
		}

	}
}
