/*
 * Adapts the enclosing provider to a set of AST node types for field definitions, field lists,
 * loader transforms, LOB-file and start-of definitions, compression, data type specs and datapump
 * access parameters. Each nested class derives from AstDelegate closed over one node type and the
 * shared TContext, keeps a reference to the provider that built it, and turns each hook override
 * into a call on that provider. The target method is named after the hook plus the node name, and
 * the node and context pass through unchanged. The adapters hold no state beyond that reference,
 * so anything a traversal accumulates lives in the provider or in the TContext threaded through
 * every call. When and in what order hooks fire is decided by the AstDelegate base, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{

		/// <summary>
		/// Adapter for OraFieldDefinitionAll. It adds no logic: every hook the base invokes ends in
		/// the matching provider method with the same node and context. To change behaviour for
		/// this node type, look at the provider's FieldDefinitionAll methods, not at this class.
		/// </summary>
		private sealed class FieldDefinitionAllDelegate : AstDelegate<OraFieldDefinitionAll, TContext>
		{
			/// <summary>
			/// Back-reference to the provider that receives every forwarded call. It is readonly
			/// and assigned once in the constructor, so a delegate stays bound to the same provider
			/// for its whole life.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base unchanged, and the base constructor runs
			/// before owner is assigned. No null check is made here, so a null owner surfaces only
			/// as a NullReferenceException at the first forwarded hook, not at construction.
			/// </summary>
			public FieldDefinitionAllDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			/// <summary>
			/// The parameter is already typed as OraFieldDefinitionAll, so the provider method
			/// receives the concrete node without any cast in this class.
			/// </summary>
			protected override void Visit(OraFieldDefinitionAll node, TContext ctx)
			{
				owner.VisitFieldDefinitionAll(node, ctx);
			}

			/// <summary>
			/// Forwards the before-children hook. Whatever the provider does here happens under the
			/// same ctx instance that later reaches the child nodes' delegates.
			/// </summary>
			protected override void BeforeChildren(OraFieldDefinitionAll node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionAll(node, ctx);
			}

			/// <summary>
			/// Counterpart of BeforeChildren. The provider's AfterChildrenFieldDefinitionAll sees
			/// the ctx as the children left it, which is where results gathered from children can
			/// be read back.
			/// </summary>
			protected override void AfterChildren(OraFieldDefinitionAll node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionAll(node, ctx);
			}

			/// <summary>
			/// Forwards node entry. Together with ExitNode it gives the provider a bracket around
			/// this node, distinct from the before/after-children pair.
			/// </summary>
			protected override void EnterNode(OraFieldDefinitionAll node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionAll(node, ctx);
			}

			/// <summary>
			/// Closes the bracket opened by EnterNode; the node and ctx are the same objects the
			/// entry hook received.
			/// </summary>
			protected override void ExitNode(OraFieldDefinitionAll node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionAll(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitions, built like the FieldDefinitionAll adapter. Each of its
		/// five overrides makes exactly one call on owner, so the provider's FieldDefinitions
		/// methods fully determine what happens at this node.
		/// </summary>
		private sealed class FieldDefinitionsDelegate : AstDelegate<OraFieldDefinitions, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// Binds this adapter to one provider; the VisitorRequest is not inspected here, only
			/// handed to the base.
			/// </summary>
			public FieldDefinitionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitions node, TContext ctx)
			{
				owner.VisitFieldDefinitions(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitions node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitions(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitions node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitions(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitions node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitions(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitions node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitions(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionCsv. No condition guards any of its calls: each hook the
		/// base runs reaches the corresponding provider method with the node and context unchanged.
		/// </summary>
		private sealed class FieldDefinitionCsvDelegate : AstDelegate<OraFieldDefinitionCsv, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionCsvDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionCsv node, TContext ctx)
			{
				owner.VisitFieldDefinitionCsv(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionCsv node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionCsv(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionCsv node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionCsv(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionCsv node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionCsv(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionCsv node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionCsv(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionDateFormat. It forwards Visit, BeforeChildren,
		/// AfterChildren, EnterNode and ExitNode one-to-one to the provider methods ending in
		/// FieldDefinitionDateFormat.
		/// </summary>
		private sealed class FieldDefinitionDateFormatDelegate : AstDelegate<OraFieldDefinitionDateFormat, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionDateFormatDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionDateFormat node, TContext ctx)
			{
				owner.VisitFieldDefinitionDateFormat(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionDateFormat node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionDateFormat(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionDateFormat node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionDateFormat(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionDateFormat node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionDateFormat(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionDateFormat node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionDateFormat(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionDelimSpec. The node parameter is the concrete type, so
		/// provider methods can read its members directly; the adapter itself reads nothing from
		/// the node.
		/// </summary>
		private sealed class FieldDefinitionDelimSpecDelegate : AstDelegate<OraFieldDefinitionDelimSpec, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionDelimSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionDelimSpec node, TContext ctx)
			{
				owner.VisitFieldDefinitionDelimSpec(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionDelimSpec node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionDelimSpec(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionDelimSpec node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionDelimSpec(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionDelimSpec node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionDelimSpec(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionDelimSpec node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionDelimSpec(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionIgnoreChars. Like its siblings it is private and sealed,
		/// so only the provider can create it and no subclass can alter the forwarding.
		/// </summary>
		private sealed class FieldDefinitionIgnoreCharsDelegate : AstDelegate<OraFieldDefinitionIgnoreChars, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionIgnoreCharsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionIgnoreChars node, TContext ctx)
			{
				owner.VisitFieldDefinitionIgnoreChars(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionIgnoreChars node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionIgnoreChars(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionIgnoreChars node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionIgnoreChars(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionIgnoreChars node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionIgnoreChars(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionIgnoreChars node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionIgnoreChars(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionMissing, forwarding each of the five hooks to the
		/// provider's FieldDefinitionMissing methods with no added work before or after the call.
		/// </summary>
		private sealed class FieldDefinitionMissingDelegate : AstDelegate<OraFieldDefinitionMissing, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionMissingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionMissing node, TContext ctx)
			{
				owner.VisitFieldDefinitionMissing(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionMissing node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionMissing(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionMissing node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionMissing(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionMissing node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionMissing(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionMissing node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionMissing(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionNullif. Exceptions thrown by the provider methods are not
		/// caught here, so they propagate to whatever invoked the hook.
		/// </summary>
		private sealed class FieldDefinitionNullifDelegate : AstDelegate<OraFieldDefinitionNullif, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionNullifDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionNullif node, TContext ctx)
			{
				owner.VisitFieldDefinitionNullif(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionNullif node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionNullif(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionNullif node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionNullif(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionNullif node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionNullif(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionNullif node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionNullif(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionReject. The five forwarding calls carry the node and ctx
		/// as received; nothing is substituted or wrapped on the way to the provider.
		/// </summary>
		private sealed class FieldDefinitionRejectDelegate : AstDelegate<OraFieldDefinitionReject, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionRejectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionReject node, TContext ctx)
			{
				owner.VisitFieldDefinitionReject(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionReject node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionReject(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionReject node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionReject(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionReject node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionReject(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionReject node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionReject(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldDefinitionTrimSpec, mapping each hook onto the provider method with
		/// the same hook prefix and the FieldDefinitionTrimSpec suffix.
		/// </summary>
		private sealed class FieldDefinitionTrimSpecDelegate : AstDelegate<OraFieldDefinitionTrimSpec, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldDefinitionTrimSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldDefinitionTrimSpec node, TContext ctx)
			{
				owner.VisitFieldDefinitionTrimSpec(node, ctx);
			}

			protected override void BeforeChildren(OraFieldDefinitionTrimSpec node, TContext ctx)
			{
				owner.BeforeChildrenFieldDefinitionTrimSpec(node, ctx);
			}

			protected override void AfterChildren(OraFieldDefinitionTrimSpec node, TContext ctx)
			{
				owner.AfterChildrenFieldDefinitionTrimSpec(node, ctx);
			}

			protected override void EnterNode(OraFieldDefinitionTrimSpec node, TContext ctx)
			{
				owner.EnterNodeFieldDefinitionTrimSpec(node, ctx);
			}

			protected override void ExitNode(OraFieldDefinitionTrimSpec node, TContext ctx)
			{
				owner.ExitNodeFieldDefinitionTrimSpec(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldList. Since the adapter keeps no per-node state, one instance can
		/// serve any number of OraFieldList nodes; each call depends only on its arguments and
		/// owner.
		/// </summary>
		private sealed class FieldListDelegate : AstDelegate<OraFieldList, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldList node, TContext ctx)
			{
				owner.VisitFieldList(node, ctx);
			}

			protected override void BeforeChildren(OraFieldList node, TContext ctx)
			{
				owner.BeforeChildrenFieldList(node, ctx);
			}

			protected override void AfterChildren(OraFieldList node, TContext ctx)
			{
				owner.AfterChildrenFieldList(node, ctx);
			}

			protected override void EnterNode(OraFieldList node, TContext ctx)
			{
				owner.EnterNodeFieldList(node, ctx);
			}

			protected override void ExitNode(OraFieldList node, TContext ctx)
			{
				owner.ExitNodeFieldList(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldListItem. Its before-children and after-children calls are where a
		/// provider can act around the item's child nodes, since both receive the same ctx.
		/// </summary>
		private sealed class FieldListItemDelegate : AstDelegate<OraFieldListItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldListItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldListItem node, TContext ctx)
			{
				owner.VisitFieldListItem(node, ctx);
			}

			protected override void BeforeChildren(OraFieldListItem node, TContext ctx)
			{
				owner.BeforeChildrenFieldListItem(node, ctx);
			}

			protected override void AfterChildren(OraFieldListItem node, TContext ctx)
			{
				owner.AfterChildrenFieldListItem(node, ctx);
			}

			protected override void EnterNode(OraFieldListItem node, TContext ctx)
			{
				owner.EnterNodeFieldListItem(node, ctx);
			}

			protected override void ExitNode(OraFieldListItem node, TContext ctx)
			{
				owner.ExitNodeFieldListItem(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldListPosSpec, forwarding all five hooks to the provider's
		/// FieldListPosSpec methods without reading or changing the node.
		/// </summary>
		private sealed class FieldListPosSpecDelegate : AstDelegate<OraFieldListPosSpec, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldListPosSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldListPosSpec node, TContext ctx)
			{
				owner.VisitFieldListPosSpec(node, ctx);
			}

			protected override void BeforeChildren(OraFieldListPosSpec node, TContext ctx)
			{
				owner.BeforeChildrenFieldListPosSpec(node, ctx);
			}

			protected override void AfterChildren(OraFieldListPosSpec node, TContext ctx)
			{
				owner.AfterChildrenFieldListPosSpec(node, ctx);
			}

			protected override void EnterNode(OraFieldListPosSpec node, TContext ctx)
			{
				owner.EnterNodeFieldListPosSpec(node, ctx);
			}

			protected override void ExitNode(OraFieldListPosSpec node, TContext ctx)
			{
				owner.ExitNodeFieldListPosSpec(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldOrConstantDefinition. A single node type covers both variants at
		/// this level, so any distinction between them falls to the provider methods that receive
		/// the node.
		/// </summary>
		private sealed class FieldOrConstantDefinitionDelegate : AstDelegate<OraFieldOrConstantDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldOrConstantDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldOrConstantDefinition node, TContext ctx)
			{
				owner.VisitFieldOrConstantDefinition(node, ctx);
			}

			protected override void BeforeChildren(OraFieldOrConstantDefinition node, TContext ctx)
			{
				owner.BeforeChildrenFieldOrConstantDefinition(node, ctx);
			}

			protected override void AfterChildren(OraFieldOrConstantDefinition node, TContext ctx)
			{
				owner.AfterChildrenFieldOrConstantDefinition(node, ctx);
			}

			protected override void EnterNode(OraFieldOrConstantDefinition node, TContext ctx)
			{
				owner.EnterNodeFieldOrConstantDefinition(node, ctx);
			}

			protected override void ExitNode(OraFieldOrConstantDefinition node, TContext ctx)
			{
				owner.ExitNodeFieldOrConstantDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFieldRangeCondition. Each override is one statement calling owner, so its
		/// hooks cost no more than the provider methods they reach.
		/// </summary>
		private sealed class FieldRangeConditionDelegate : AstDelegate<OraFieldRangeCondition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FieldRangeConditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFieldRangeCondition node, TContext ctx)
			{
				owner.VisitFieldRangeCondition(node, ctx);
			}

			protected override void BeforeChildren(OraFieldRangeCondition node, TContext ctx)
			{
				owner.BeforeChildrenFieldRangeCondition(node, ctx);
			}

			protected override void AfterChildren(OraFieldRangeCondition node, TContext ctx)
			{
				owner.AfterChildrenFieldRangeCondition(node, ctx);
			}

			protected override void EnterNode(OraFieldRangeCondition node, TContext ctx)
			{
				owner.EnterNodeFieldRangeCondition(node, ctx);
			}

			protected override void ExitNode(OraFieldRangeCondition node, TContext ctx)
			{
				owner.ExitNodeFieldRangeCondition(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraFromDirectoryClause, passing Visit, BeforeChildren, AfterChildren,
		/// EnterNode and ExitNode straight to the provider's FromDirectoryClause methods.
		/// </summary>
		private sealed class FromDirectoryClauseDelegate : AstDelegate<OraFromDirectoryClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public FromDirectoryClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraFromDirectoryClause node, TContext ctx)
			{
				owner.VisitFromDirectoryClause(node, ctx);
			}

			protected override void BeforeChildren(OraFromDirectoryClause node, TContext ctx)
			{
				owner.BeforeChildrenFromDirectoryClause(node, ctx);
			}

			protected override void AfterChildren(OraFromDirectoryClause node, TContext ctx)
			{
				owner.AfterChildrenFromDirectoryClause(node, ctx);
			}

			protected override void EnterNode(OraFromDirectoryClause node, TContext ctx)
			{
				owner.EnterNodeFromDirectoryClause(node, ctx);
			}

			protected override void ExitNode(OraFromDirectoryClause node, TContext ctx)
			{
				owner.ExitNodeFromDirectoryClause(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraInitSpec. The owner reference is fixed at construction, so every InitSpec
		/// hook handled by this instance reaches the same provider.
		/// </summary>
		private sealed class InitSpecDelegate : AstDelegate<OraInitSpec, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public InitSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraInitSpec node, TContext ctx)
			{
				owner.VisitInitSpec(node, ctx);
			}

			protected override void BeforeChildren(OraInitSpec node, TContext ctx)
			{
				owner.BeforeChildrenInitSpec(node, ctx);
			}

			protected override void AfterChildren(OraInitSpec node, TContext ctx)
			{
				owner.AfterChildrenInitSpec(node, ctx);
			}

			protected override void EnterNode(OraInitSpec node, TContext ctx)
			{
				owner.EnterNodeInitSpec(node, ctx);
			}

			protected override void ExitNode(OraInitSpec node, TContext ctx)
			{
				owner.ExitNodeInitSpec(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraLLSClause, forwarding each hook to the provider method named with the
		/// LLSClause suffix and the same hook prefix.
		/// </summary>
		private sealed class LLSClauseDelegate : AstDelegate<OraLLSClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public LLSClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraLLSClause node, TContext ctx)
			{
				owner.VisitLLSClause(node, ctx);
			}

			protected override void BeforeChildren(OraLLSClause node, TContext ctx)
			{
				owner.BeforeChildrenLLSClause(node, ctx);
			}

			protected override void AfterChildren(OraLLSClause node, TContext ctx)
			{
				owner.AfterChildrenLLSClause(node, ctx);
			}

			protected override void EnterNode(OraLLSClause node, TContext ctx)
			{
				owner.EnterNodeLLSClause(node, ctx);
			}

			protected override void ExitNode(OraLLSClause node, TContext ctx)
			{
				owner.ExitNodeLLSClause(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraLoaderTransform. OraLoaderTransformNull has its own adapter below, so
		/// each of the two node types reaches its own set of provider methods.
		/// </summary>
		private sealed class LoaderTransformDelegate : AstDelegate<OraLoaderTransform, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public LoaderTransformDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraLoaderTransform node, TContext ctx)
			{
				owner.VisitLoaderTransform(node, ctx);
			}

			protected override void BeforeChildren(OraLoaderTransform node, TContext ctx)
			{
				owner.BeforeChildrenLoaderTransform(node, ctx);
			}

			protected override void AfterChildren(OraLoaderTransform node, TContext ctx)
			{
				owner.AfterChildrenLoaderTransform(node, ctx);
			}

			protected override void EnterNode(OraLoaderTransform node, TContext ctx)
			{
				owner.EnterNodeLoaderTransform(node, ctx);
			}

			protected override void ExitNode(OraLoaderTransform node, TContext ctx)
			{
				owner.ExitNodeLoaderTransform(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraLoaderTransformNull, routing its hooks to the provider's
		/// LoaderTransformNull methods rather than the LoaderTransform ones.
		/// </summary>
		private sealed class LoaderTransformNullDelegate : AstDelegate<OraLoaderTransformNull, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public LoaderTransformNullDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraLoaderTransformNull node, TContext ctx)
			{
				owner.VisitLoaderTransformNull(node, ctx);
			}

			protected override void BeforeChildren(OraLoaderTransformNull node, TContext ctx)
			{
				owner.BeforeChildrenLoaderTransformNull(node, ctx);
			}

			protected override void AfterChildren(OraLoaderTransformNull node, TContext ctx)
			{
				owner.AfterChildrenLoaderTransformNull(node, ctx);
			}

			protected override void EnterNode(OraLoaderTransformNull node, TContext ctx)
			{
				owner.EnterNodeLoaderTransformNull(node, ctx);
			}

			protected override void ExitNode(OraLoaderTransformNull node, TContext ctx)
			{
				owner.ExitNodeLoaderTransformNull(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraLobfileDefinition; all five hooks forward the node and context unchanged
		/// to the matching provider methods.
		/// </summary>
		private sealed class LobfileDefinitionDelegate : AstDelegate<OraLobfileDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public LobfileDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraLobfileDefinition node, TContext ctx)
			{
				owner.VisitLobfileDefinition(node, ctx);
			}

			protected override void BeforeChildren(OraLobfileDefinition node, TContext ctx)
			{
				owner.BeforeChildrenLobfileDefinition(node, ctx);
			}

			protected override void AfterChildren(OraLobfileDefinition node, TContext ctx)
			{
				owner.AfterChildrenLobfileDefinition(node, ctx);
			}

			protected override void EnterNode(OraLobfileDefinition node, TContext ctx)
			{
				owner.EnterNodeLobfileDefinition(node, ctx);
			}

			protected override void ExitNode(OraLobfileDefinition node, TContext ctx)
			{
				owner.ExitNodeLobfileDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraPosSpecIncrement. Like every adapter here, it does nothing between
		/// receiving a hook and calling the provider, so ordering between hooks is set entirely by
		/// the AstDelegate base.
		/// </summary>
		private sealed class PosSpecIncrementDelegate : AstDelegate<OraPosSpecIncrement, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public PosSpecIncrementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraPosSpecIncrement node, TContext ctx)
			{
				owner.VisitPosSpecIncrement(node, ctx);
			}

			protected override void BeforeChildren(OraPosSpecIncrement node, TContext ctx)
			{
				owner.BeforeChildrenPosSpecIncrement(node, ctx);
			}

			protected override void AfterChildren(OraPosSpecIncrement node, TContext ctx)
			{
				owner.AfterChildrenPosSpecIncrement(node, ctx);
			}

			protected override void EnterNode(OraPosSpecIncrement node, TContext ctx)
			{
				owner.EnterNodePosSpecIncrement(node, ctx);
			}

			protected override void ExitNode(OraPosSpecIncrement node, TContext ctx)
			{
				owner.ExitNodePosSpecIncrement(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraRejectLimitValueAsFieldListIem. Type and provider method names use the
		/// spelling as declared, so renaming the node type means renaming this adapter's five
		/// forwarding targets too.
		/// </summary>
		private sealed class RejectLimitValueAsFieldListIemDelegate : AstDelegate<OraRejectLimitValueAsFieldListIem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public RejectLimitValueAsFieldListIemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraRejectLimitValueAsFieldListIem node, TContext ctx)
			{
				owner.VisitRejectLimitValueAsFieldListIem(node, ctx);
			}

			protected override void BeforeChildren(OraRejectLimitValueAsFieldListIem node, TContext ctx)
			{
				owner.BeforeChildrenRejectLimitValueAsFieldListIem(node, ctx);
			}

			protected override void AfterChildren(OraRejectLimitValueAsFieldListIem node, TContext ctx)
			{
				owner.AfterChildrenRejectLimitValueAsFieldListIem(node, ctx);
			}

			protected override void EnterNode(OraRejectLimitValueAsFieldListIem node, TContext ctx)
			{
				owner.EnterNodeRejectLimitValueAsFieldListIem(node, ctx);
			}

			protected override void ExitNode(OraRejectLimitValueAsFieldListIem node, TContext ctx)
			{
				owner.ExitNodeRejectLimitValueAsFieldListIem(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraStartofDefinition, forwarding each hook one-to-one to the provider's
		/// StartofDefinition methods.
		/// </summary>
		private sealed class StartofDefinitionDelegate : AstDelegate<OraStartofDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public StartofDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraStartofDefinition node, TContext ctx)
			{
				owner.VisitStartofDefinition(node, ctx);
			}

			protected override void BeforeChildren(OraStartofDefinition node, TContext ctx)
			{
				owner.BeforeChildrenStartofDefinition(node, ctx);
			}

			protected override void AfterChildren(OraStartofDefinition node, TContext ctx)
			{
				owner.AfterChildrenStartofDefinition(node, ctx);
			}

			protected override void EnterNode(OraStartofDefinition node, TContext ctx)
			{
				owner.EnterNodeStartofDefinition(node, ctx);
			}

			protected override void ExitNode(OraStartofDefinition node, TContext ctx)
			{
				owner.ExitNodeStartofDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCompatibleLatestOption. The ctx passed on is the very object the hook
		/// received, so changes the provider makes to it are seen by later hooks on other nodes.
		/// </summary>
		private sealed class CompatibleLatestOptionDelegate : AstDelegate<OraCompatibleLatestOption, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public CompatibleLatestOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraCompatibleLatestOption node, TContext ctx)
			{
				owner.VisitCompatibleLatestOption(node, ctx);
			}

			protected override void BeforeChildren(OraCompatibleLatestOption node, TContext ctx)
			{
				owner.BeforeChildrenCompatibleLatestOption(node, ctx);
			}

			protected override void AfterChildren(OraCompatibleLatestOption node, TContext ctx)
			{
				owner.AfterChildrenCompatibleLatestOption(node, ctx);
			}

			protected override void EnterNode(OraCompatibleLatestOption node, TContext ctx)
			{
				owner.EnterNodeCompatibleLatestOption(node, ctx);
			}

			protected override void ExitNode(OraCompatibleLatestOption node, TContext ctx)
			{
				owner.ExitNodeCompatibleLatestOption(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for OraCompressionClause, forwarding all five hooks to the provider's
		/// CompressionClause methods with no checks on node or ctx.
		/// </summary>
		private sealed class CompressionClauseDelegate : AstDelegate<OraCompressionClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			public CompressionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			protected override void Visit(OraCompressionClause node, TContext ctx)
			{
				owner.VisitCompressionClause(node, ctx);
			}

			protected override void BeforeChildren(OraCompressionClause node, TContext ctx)
			{
				owner.BeforeChildrenCompressionClause(node, ctx);
			}

			protected override void AfterChildren(OraCompressionClause node, TContext ctx)
			{
				owner.AfterChildrenCompressionClause(node, ctx);
			}

			protected override void EnterNode(OraCompressionClause node, TContext ctx)
			{
				owner.EnterNodeCompressionClause(node, ctx);
			}

			protected override void ExitNode(OraCompressionClause node, TContext ctx)
			{
				owner.ExitNodeCompressionClause(node, ctx);
			}
		}
		private sealed partial class DataTypeSpecDelegate : AstDelegate<OraDataTypeSpec, TContext>
		{
			/// <summary>
			/// Hands the OraDataTypeSpec node and context to the provider's EnterNodeDataTypeSpec,
			/// through the same owner reference the other hooks of this partial class use.
			/// </summary>
			protected override void EnterNode(OraDataTypeSpec node, TContext ctx)
			{
				owner.EnterNodeDataTypeSpec(node, ctx);
			}

			/// <summary>
			/// Closes the entry/exit bracket for OraDataTypeSpec by calling ExitNodeDataTypeSpec
			/// with the node and ctx the entry hook also received.
			/// </summary>
			protected override void ExitNode(OraDataTypeSpec node, TContext ctx)
			{
				owner.ExitNodeDataTypeSpec(node, ctx);
			}
		}
		private sealed partial class DatapumpAccessParameterDelegate : AstDelegate<OraDatapumpAccessParameter, TContext>
		{
			/// <summary>
			/// Provider reference for the datapump access-parameter adapter; readonly, so it cannot
			/// be rebound after construction.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// Passes the request to the AstDelegate base and binds the provider; as elsewhere, a
			/// null owner is only detected when a hook first dereferences it.
			/// </summary>
			public DatapumpAccessParameterDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

			/// <summary>
			/// Forwards Visit for OraDatapumpAccessParameter to the provider with the node already
			/// in its concrete type.
			/// </summary>
			protected override void Visit(OraDatapumpAccessParameter node, TContext ctx)
			{
				owner.VisitDatapumpAccessParameter(node, ctx);
			}

			/// <summary>
			/// The provider's BeforeChildrenDatapumpAccessParameter receives the ctx that the
			/// children's delegates will then see.
			/// </summary>
			protected override void BeforeChildren(OraDatapumpAccessParameter node, TContext ctx)
			{
				owner.BeforeChildrenDatapumpAccessParameter(node, ctx);
			}

			/// <summary>
			/// Ends the children bracket for this node; the provider reads back from ctx whatever
			/// the children's hooks left there.
			/// </summary>
			protected override void AfterChildren(OraDatapumpAccessParameter node, TContext ctx)
			{
				owner.AfterChildrenDatapumpAccessParameter(node, ctx);
			}

		}
	}
}
