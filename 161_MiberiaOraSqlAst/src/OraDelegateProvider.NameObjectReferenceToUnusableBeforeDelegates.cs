/*
 * Adapts a set of Oracle node types to the visitor framework by routing each traversal hook to the
 * enclosing OraDelegateProvider. Most nested classes extend AstDelegate for a single node type and
 * keep the provider that built them in a readonly owner field. They override Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode so that each one calls the provider method
 * named after the hook and the node type, passing the same node and context. The delegates keep no
 * other state, so behavior and shared state live in the provider and in TContext. The pivot and
 * Stat delegates cast the node to an ANSI base type before forwarding.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class ModifiedExternalTableDelegate : AstDelegate<OraModifiedExternalTable, TContext>
		{
			/// <summary>
			/// Calls the provider's AfterChildrenModifiedExternalTable with the node and context
			/// exactly as received. The hook returns void, so nothing flows back to the traversal
			/// except side effects on ctx or the node, or a thrown exception.
			/// </summary>
			protected override void AfterChildren(OraModifiedExternalTable node, TContext ctx)
			{
				owner.AfterChildrenModifiedExternalTable(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode each map to their own provider method, so a provider can
			/// override one without affecting the other.
			/// </summary>
			protected override void EnterNode(OraModifiedExternalTable node, TContext ctx)
			{
				owner.EnterNodeModifiedExternalTable(node, ctx);
			}

			protected override void ExitNode(OraModifiedExternalTable node, TContext ctx)
			{
				owner.ExitNodeModifiedExternalTable(node, ctx);
			}
		}

		/// <summary>
		/// Routes each OraNameObjectReference hook to the provider. Because it is private and
		/// nested, only OraDelegateProvider code can create it, and it reaches the provider only
		/// through the owner passed in.
		/// </summary>
		private class NameObjectReferenceDelegate : AstDelegate<OraNameObjectReference, TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and never reassigned. Every hook dereferences it,
			/// so a delegate built with a null owner fails with NullReferenceException on its first
			/// hook call, not at construction.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes unchanged to the AstDelegate base constructor; this class never
			/// reads it.
			/// </summary>
			public NameObjectReferenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// No override here calls its base implementation, so the provider call replaces any
			/// default AstDelegate behavior for these hooks. Exceptions from the provider propagate
			/// out, since nothing catches them.
			/// </summary>
			protected override void Visit(OraNameObjectReference node, TContext ctx)
			{
				owner.VisitNameObjectReference(node, ctx);
			}

			protected override void BeforeChildren(OraNameObjectReference node, TContext ctx)
			{
				// BeforeChildren and AfterChildren are separate provider calls. Work begun in one
				// and finished in the other has to be carried in ctx or in the provider, because
				// this delegate stores nothing between them.
				owner.BeforeChildrenNameObjectReference(node, ctx);
			}

			protected override void AfterChildren(OraNameObjectReference node, TContext ctx)
			{
				owner.AfterChildrenNameObjectReference(node, ctx);
			}

			protected override void EnterNode(OraNameObjectReference node, TContext ctx)
			{
				owner.EnterNodeNameObjectReference(node, ctx);
			}

			/// <summary>
			/// If TContext is a value type, the provider receives a copy, and changes it makes to
			/// that parameter are not seen by later hooks. A reference-type context is passed as
			/// the same reference the hook received.
			/// </summary>
			protected override void ExitNode(OraNameObjectReference node, TContext ctx)
			{
				owner.ExitNodeNameObjectReference(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraOnlyTableReference hooks without a cast, so the provider's
		/// OnlyTableReference methods receive the Oracle node type itself.
		/// </summary>
		private class OnlyTableReferenceDelegate : AstDelegate<OraOnlyTableReference, TContext>
		{
			/// <summary>
			/// This is the only state the delegate holds. With no per-node fields, one instance can
			/// serve many nodes without carrying data from one to the next.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			public OnlyTableReferenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraOnlyTableReference node, TContext ctx)
			{
				// The provider method receives OraOnlyTableReference, the same static type as the
				// hook parameter, so no conversion or overload choice is involved.
				owner.VisitOnlyTableReference(node, ctx);
			}

			protected override void BeforeChildren(OraOnlyTableReference node, TContext ctx)
			{
				owner.BeforeChildrenOnlyTableReference(node, ctx);
			}

			protected override void AfterChildren(OraOnlyTableReference node, TContext ctx)
			{
				owner.AfterChildrenOnlyTableReference(node, ctx);
			}

			protected override void EnterNode(OraOnlyTableReference node, TContext ctx)
			{
				owner.EnterNodeOnlyTableReference(node, ctx);
			}

			protected override void ExitNode(OraOnlyTableReference node, TContext ctx)
			{
				owner.ExitNodeOnlyTableReference(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraPartitionExtensionClause hooks. Changing the name or parameter type of any
		/// provider method called here breaks compilation in this class, which keeps delegate and
		/// provider in step.
		/// </summary>
		private class PartitionExtensionClauseDelegate : AstDelegate<OraPartitionExtensionClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// Takes the provider explicitly because a nested class has no implicit reference to an
			/// instance of its enclosing class.
			/// </summary>
			public PartitionExtensionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraPartitionExtensionClause node, TContext ctx)
			{
				owner.VisitPartitionExtensionClause(node, ctx);
			}

			protected override void BeforeChildren(OraPartitionExtensionClause node, TContext ctx)
			{
				owner.BeforeChildrenPartitionExtensionClause(node, ctx);
			}

			protected override void AfterChildren(OraPartitionExtensionClause node, TContext ctx)
			{
				owner.AfterChildrenPartitionExtensionClause(node, ctx);
			}

			protected override void EnterNode(OraPartitionExtensionClause node, TContext ctx)
			{
				owner.EnterNodePartitionExtensionClause(node, ctx);
			}

			protected override void ExitNode(OraPartitionExtensionClause node, TContext ctx)
			{
				owner.ExitNodePartitionExtensionClause(node, ctx);
			}
		}

		/// <summary>
		/// Unlike most delegates here, it does not pass its node through as is: every hook first
		/// casts the OraPivotOperation to SqlPivotOperation.
		/// </summary>
		private class PivotOperationDelegate : AstDelegate<OraPivotOperation, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public PivotOperationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The cast sets the argument's static type, so overload resolution binds to the
			/// provider method taking SqlPivotOperation. Dropping it could bind the call to another
			/// overload, or fail to compile if none accepts OraPivotOperation.
			/// </summary>
			protected override void Visit(OraPivotOperation node, TContext ctx)
			{
				owner.VisitPivotOperation((SqlPivotOperation)node, ctx);
			}

			/// <summary>
			/// The same cast is applied on every hook. Leaving it off one could split a single
			/// node's hooks across two sets of provider methods.
			/// </summary>
			protected override void BeforeChildren(OraPivotOperation node, TContext ctx)
			{
				owner.BeforeChildrenPivotOperation((SqlPivotOperation)node, ctx);
			}

			protected override void AfterChildren(OraPivotOperation node, TContext ctx)
			{
				owner.AfterChildrenPivotOperation((SqlPivotOperation)node, ctx);
			}

			protected override void EnterNode(OraPivotOperation node, TContext ctx)
			{
				owner.EnterNodePivotOperation((SqlPivotOperation)node, ctx);
			}

			protected override void ExitNode(OraPivotOperation node, TContext ctx)
			{
				owner.ExitNodePivotOperation((SqlPivotOperation)node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPattern hooks. The row pattern node types that follow (clause, define,
		/// definition, measures, pattern, rows per match, term) each have their own delegate and
		/// provider methods, so overriding the RowPattern methods handles none of them.
		/// </summary>
		private class RowPatternDelegate : AstDelegate<OraRowPattern, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPattern node, TContext ctx)
			{
				// Node and context pass straight through with no null check, so a null node
				// reaches the provider as null.
				owner.VisitRowPattern(node, ctx);
			}

			protected override void BeforeChildren(OraRowPattern node, TContext ctx)
			{
				owner.BeforeChildrenRowPattern(node, ctx);
			}

			protected override void AfterChildren(OraRowPattern node, TContext ctx)
			{
				owner.AfterChildrenRowPattern(node, ctx);
			}

			protected override void EnterNode(OraRowPattern node, TContext ctx)
			{
				owner.EnterNodeRowPattern(node, ctx);
			}

			protected override void ExitNode(OraRowPattern node, TContext ctx)
			{
				owner.ExitNodeRowPattern(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraRowPatternClause hooks to the RowPatternClause provider methods. The hook
		/// parameter types match the generic argument given to AstDelegate, as the overrides
		/// require.
		/// </summary>
		private class RowPatternClauseDelegate : AstDelegate<OraRowPatternClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternClause node, TContext ctx)
			{
				owner.VisitRowPatternClause(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternClause node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternClause(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternClause node, TContext ctx)
			{
				owner.AfterChildrenRowPatternClause(node, ctx);
			}

			protected override void EnterNode(OraRowPatternClause node, TContext ctx)
			{
				owner.EnterNodeRowPatternClause(node, ctx);
			}

			protected override void ExitNode(OraRowPatternClause node, TContext ctx)
			{
				owner.ExitNodeRowPatternClause(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternDefine hooks. The separate RowPatternDefinition delegate below
		/// calls provider methods that differ only in the name suffix, so overriding the wrong set
		/// leaves this node's hooks untouched.
		/// </summary>
		private class RowPatternDefineDelegate : AstDelegate<OraRowPatternDefine, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternDefineDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternDefine node, TContext ctx)
			{
				owner.VisitRowPatternDefine(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternDefine node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternDefine(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternDefine node, TContext ctx)
			{
				owner.AfterChildrenRowPatternDefine(node, ctx);
			}

			protected override void EnterNode(OraRowPatternDefine node, TContext ctx)
			{
				owner.EnterNodeRowPatternDefine(node, ctx);
			}

			protected override void ExitNode(OraRowPatternDefine node, TContext ctx)
			{
				owner.ExitNodeRowPatternDefine(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternDefinition hooks to the RowPatternDefinition provider methods,
		/// independently of the RowPatternDefine delegate above.
		/// </summary>
		private class RowPatternDefinitionDelegate : AstDelegate<OraRowPatternDefinition, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternDefinition node, TContext ctx)
			{
				owner.VisitRowPatternDefinition(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternDefinition node, TContext ctx)
			{
				// This calls the Definition provider method, not the Define one. Both sets exist,
				// so a mix-up between the two suffixes still compiles.
				owner.BeforeChildrenRowPatternDefinition(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternDefinition node, TContext ctx)
			{
				owner.AfterChildrenRowPatternDefinition(node, ctx);
			}

			protected override void EnterNode(OraRowPatternDefinition node, TContext ctx)
			{
				owner.EnterNodeRowPatternDefinition(node, ctx);
			}

			protected override void ExitNode(OraRowPatternDefinition node, TContext ctx)
			{
				owner.ExitNodeRowPatternDefinition(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternMeasures hooks. Each override is a single call with no branching,
		/// so the provider method alone decides what the hook does.
		/// </summary>
		private class RowPatternMeasuresDelegate : AstDelegate<OraRowPatternMeasures, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternMeasuresDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternMeasures node, TContext ctx)
			{
				owner.VisitRowPatternMeasures(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternMeasures node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternMeasures(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternMeasures node, TContext ctx)
			{
				owner.AfterChildrenRowPatternMeasures(node, ctx);
			}

			protected override void EnterNode(OraRowPatternMeasures node, TContext ctx)
			{
				owner.EnterNodeRowPatternMeasures(node, ctx);
			}

			protected override void ExitNode(OraRowPatternMeasures node, TContext ctx)
			{
				owner.ExitNodeRowPatternMeasures(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternPattern hooks to the provider methods whose names end in
		/// RowPatternPattern; the doubled word is part of the node type's name.
		/// </summary>
		private class RowPatternPatternDelegate : AstDelegate<OraRowPatternPattern, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternPatternDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternPattern node, TContext ctx)
			{
				owner.VisitRowPatternPattern(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternPattern node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternPattern(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternPattern node, TContext ctx)
			{
				owner.AfterChildrenRowPatternPattern(node, ctx);
			}

			protected override void EnterNode(OraRowPatternPattern node, TContext ctx)
			{
				owner.EnterNodeRowPatternPattern(node, ctx);
			}

			protected override void ExitNode(OraRowPatternPattern node, TContext ctx)
			{
				owner.ExitNodeRowPatternPattern(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternRowsPerMatch hooks to the matching provider methods, passing the
		/// node without conversion.
		/// </summary>
		private class RowPatternRowsPerMatchDelegate : AstDelegate<OraRowPatternRowsPerMatch, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternRowsPerMatchDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternRowsPerMatch node, TContext ctx)
			{
				owner.VisitRowPatternRowsPerMatch(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternRowsPerMatch node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternRowsPerMatch(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternRowsPerMatch node, TContext ctx)
			{
				owner.AfterChildrenRowPatternRowsPerMatch(node, ctx);
			}

			protected override void EnterNode(OraRowPatternRowsPerMatch node, TContext ctx)
			{
				owner.EnterNodeRowPatternRowsPerMatch(node, ctx);
			}

			protected override void ExitNode(OraRowPatternRowsPerMatch node, TContext ctx)
			{
				owner.ExitNodeRowPatternRowsPerMatch(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraRowPatternTerm hooks. Like its siblings it keeps only the owner reference,
		/// so the AstDelegate base and the traversal decide the order in which hooks fire, not this
		/// class.
		/// </summary>
		private class RowPatternTermDelegate : AstDelegate<OraRowPatternTerm, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public RowPatternTermDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraRowPatternTerm node, TContext ctx)
			{
				owner.VisitRowPatternTerm(node, ctx);
			}

			protected override void BeforeChildren(OraRowPatternTerm node, TContext ctx)
			{
				owner.BeforeChildrenRowPatternTerm(node, ctx);
			}

			protected override void AfterChildren(OraRowPatternTerm node, TContext ctx)
			{
				owner.AfterChildrenRowPatternTerm(node, ctx);
			}

			protected override void EnterNode(OraRowPatternTerm node, TContext ctx)
			{
				owner.EnterNodeRowPatternTerm(node, ctx);
			}

			protected override void ExitNode(OraRowPatternTerm node, TContext ctx)
			{
				owner.ExitNodeRowPatternTerm(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraShardsClause hooks to the ShardsClause provider methods with the node and
		/// context unchanged.
		/// </summary>
		private class ShardsClauseDelegate : AstDelegate<OraShardsClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public ShardsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraShardsClause node, TContext ctx)
			{
				owner.VisitShardsClause(node, ctx);
			}

			protected override void BeforeChildren(OraShardsClause node, TContext ctx)
			{
				owner.BeforeChildrenShardsClause(node, ctx);
			}

			protected override void AfterChildren(OraShardsClause node, TContext ctx)
			{
				owner.AfterChildrenShardsClause(node, ctx);
			}

			protected override void EnterNode(OraShardsClause node, TContext ctx)
			{
				owner.EnterNodeShardsClause(node, ctx);
			}

			protected override void ExitNode(OraShardsClause node, TContext ctx)
			{
				owner.ExitNodeShardsClause(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraUnPivotInAsLiteral hooks. Unlike the pivot delegate, it passes the Oracle node
		/// type directly rather than casting to an ANSI type.
		/// </summary>
		private class UnPivotInAsLiteralDelegate : AstDelegate<OraUnPivotInAsLiteral, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public UnPivotInAsLiteralDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraUnPivotInAsLiteral node, TContext ctx)
			{
				owner.VisitUnPivotInAsLiteral(node, ctx);
			}

			protected override void BeforeChildren(OraUnPivotInAsLiteral node, TContext ctx)
			{
				owner.BeforeChildrenUnPivotInAsLiteral(node, ctx);
			}

			protected override void AfterChildren(OraUnPivotInAsLiteral node, TContext ctx)
			{
				owner.AfterChildrenUnPivotInAsLiteral(node, ctx);
			}

			protected override void EnterNode(OraUnPivotInAsLiteral node, TContext ctx)
			{
				owner.EnterNodeUnPivotInAsLiteral(node, ctx);
			}

			protected override void ExitNode(OraUnPivotInAsLiteral node, TContext ctx)
			{
				owner.ExitNodeUnPivotInAsLiteral(node, ctx);
			}
		}

		/// <summary>
		/// Routes OraUnPivotInClauseItem hooks directly to the UnPivotInClauseItem provider
		/// methods, with no cast.
		/// </summary>
		private class UnPivotInClauseItemDelegate : AstDelegate<OraUnPivotInClauseItem, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public UnPivotInClauseItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraUnPivotInClauseItem node, TContext ctx)
			{
				owner.VisitUnPivotInClauseItem(node, ctx);
			}

			protected override void BeforeChildren(OraUnPivotInClauseItem node, TContext ctx)
			{
				owner.BeforeChildrenUnPivotInClauseItem(node, ctx);
			}

			protected override void AfterChildren(OraUnPivotInClauseItem node, TContext ctx)
			{
				owner.AfterChildrenUnPivotInClauseItem(node, ctx);
			}

			protected override void EnterNode(OraUnPivotInClauseItem node, TContext ctx)
			{
				owner.EnterNodeUnPivotInClauseItem(node, ctx);
			}

			protected override void ExitNode(OraUnPivotInClauseItem node, TContext ctx)
			{
				owner.ExitNodeUnPivotInClauseItem(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraOptionalHierarchiesClause hooks to the OptionalHierarchiesClause provider
		/// methods.
		/// </summary>
		private class OptionalHierarchiesClauseDelegate : AstDelegate<OraOptionalHierarchiesClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public OptionalHierarchiesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraOptionalHierarchiesClause node, TContext ctx)
			{
				owner.VisitOptionalHierarchiesClause(node, ctx);
			}

			protected override void BeforeChildren(OraOptionalHierarchiesClause node, TContext ctx)
			{
				owner.BeforeChildrenOptionalHierarchiesClause(node, ctx);
			}

			protected override void AfterChildren(OraOptionalHierarchiesClause node, TContext ctx)
			{
				owner.AfterChildrenOptionalHierarchiesClause(node, ctx);
			}

			protected override void EnterNode(OraOptionalHierarchiesClause node, TContext ctx)
			{
				owner.EnterNodeOptionalHierarchiesClause(node, ctx);
			}

			protected override void ExitNode(OraOptionalHierarchiesClause node, TContext ctx)
			{
				// ExitNode forwards like the other four hooks, so the Optional node types get the
				// full set of provider callbacks.
				owner.ExitNodeOptionalHierarchiesClause(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraOptionalModifiedExternal, a different node type from OraModifiedExternalTable
		/// above. Each has its own delegate and its own provider methods.
		/// </summary>
		private class OptionalModifiedExternalDelegate : AstDelegate<OraOptionalModifiedExternal, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public OptionalModifiedExternalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraOptionalModifiedExternal node, TContext ctx)
			{
				owner.VisitOptionalModifiedExternal(node, ctx);
			}

			protected override void BeforeChildren(OraOptionalModifiedExternal node, TContext ctx)
			{
				owner.BeforeChildrenOptionalModifiedExternal(node, ctx);
			}

			protected override void AfterChildren(OraOptionalModifiedExternal node, TContext ctx)
			{
				owner.AfterChildrenOptionalModifiedExternal(node, ctx);
			}

			protected override void EnterNode(OraOptionalModifiedExternal node, TContext ctx)
			{
				owner.EnterNodeOptionalModifiedExternal(node, ctx);
			}

			protected override void ExitNode(OraOptionalModifiedExternal node, TContext ctx)
			{
				owner.ExitNodeOptionalModifiedExternal(node, ctx);
			}
		}

		/// <summary>
		/// Handles OraOptionalPartitionExtensionClause, which is distinct from
		/// OraPartitionExtensionClause. A provider that needs to react to both must override both
		/// method sets.
		/// </summary>
		private class OptionalPartitionExtensionClauseDelegate : AstDelegate<OraOptionalPartitionExtensionClause, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public OptionalPartitionExtensionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraOptionalPartitionExtensionClause node, TContext ctx)
			{
				owner.VisitOptionalPartitionExtensionClause(node, ctx);
			}

			protected override void BeforeChildren(OraOptionalPartitionExtensionClause node, TContext ctx)
			{
				owner.BeforeChildrenOptionalPartitionExtensionClause(node, ctx);
			}

			protected override void AfterChildren(OraOptionalPartitionExtensionClause node, TContext ctx)
			{
				owner.AfterChildrenOptionalPartitionExtensionClause(node, ctx);
			}

			protected override void EnterNode(OraOptionalPartitionExtensionClause node, TContext ctx)
			{
				owner.EnterNodeOptionalPartitionExtensionClause(node, ctx);
			}

			protected override void ExitNode(OraOptionalPartitionExtensionClause node, TContext ctx)
			{
				owner.ExitNodeOptionalPartitionExtensionClause(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraSetTransactionStatement hooks to the SetTransactionStatement provider
		/// methods.
		/// </summary>
		private class SetTransactionStatementDelegate : AstDelegate<OraSetTransactionStatement, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public SetTransactionStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraSetTransactionStatement node, TContext ctx)
			{
				// Unlike the pivot and Stat delegates, no cast to an ANSI base type happens here,
				// so the call binds to the provider method taking the Oracle type.
				owner.VisitSetTransactionStatement(node, ctx);
			}

			protected override void BeforeChildren(OraSetTransactionStatement node, TContext ctx)
			{
				owner.BeforeChildrenSetTransactionStatement(node, ctx);
			}

			protected override void AfterChildren(OraSetTransactionStatement node, TContext ctx)
			{
				owner.AfterChildrenSetTransactionStatement(node, ctx);
			}

			protected override void EnterNode(OraSetTransactionStatement node, TContext ctx)
			{
				owner.EnterNodeSetTransactionStatement(node, ctx);
			}

			protected override void ExitNode(OraSetTransactionStatement node, TContext ctx)
			{
				owner.ExitNodeSetTransactionStatement(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraSkipLocked hooks. Each delegate from NameObjectReference on repeats this
		/// same five-hook shape, so adding another Oracle node type means copying the pattern and
		/// adding the matching provider methods.
		/// </summary>
		private class SkipLockedDelegate : AstDelegate<OraSkipLocked, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public SkipLockedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraSkipLocked node, TContext ctx)
			{
				owner.VisitSkipLocked(node, ctx);
			}

			protected override void BeforeChildren(OraSkipLocked node, TContext ctx)
			{
				owner.BeforeChildrenSkipLocked(node, ctx);
			}

			protected override void AfterChildren(OraSkipLocked node, TContext ctx)
			{
				owner.AfterChildrenSkipLocked(node, ctx);
			}

			protected override void EnterNode(OraSkipLocked node, TContext ctx)
			{
				owner.EnterNodeSkipLocked(node, ctx);
			}

			protected override void ExitNode(OraSkipLocked node, TContext ctx)
			{
				owner.ExitNodeSkipLocked(node, ctx);
			}
		}

		/// <summary>
		/// Like the pivot delegate, this one casts its OraStat to SqlStat on every hook before
		/// forwarding.
		/// </summary>
		private class StatDelegate : AstDelegate<OraStat, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public StatDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraStat node, TContext ctx)
			{
				// With the node typed as SqlStat, the call binds to the provider's VisitStat
				// overload for SqlStat. Without the cast, a different overload could be chosen.
				owner.VisitStat((SqlStat)node, ctx);
			}

			protected override void BeforeChildren(OraStat node, TContext ctx)
			{
				owner.BeforeChildrenStat((SqlStat)node, ctx);
			}

			protected override void AfterChildren(OraStat node, TContext ctx)
			{
				owner.AfterChildrenStat((SqlStat)node, ctx);
			}

			protected override void EnterNode(OraStat node, TContext ctx)
			{
				// EnterNode casts too, so all five Stat hooks reach provider methods typed on
				// SqlStat.
				owner.EnterNodeStat((SqlStat)node, ctx);
			}

			protected override void ExitNode(OraStat node, TContext ctx)
			{
				owner.ExitNodeStat((SqlStat)node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraSubstitutableAtAllLevels hooks to the SubstitutableAtAllLevels provider
		/// methods without conversion.
		/// </summary>
		private class SubstitutableAtAllLevelsDelegate : AstDelegate<OraSubstitutableAtAllLevels, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public SubstitutableAtAllLevelsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraSubstitutableAtAllLevels node, TContext ctx)
			{
				owner.VisitSubstitutableAtAllLevels(node, ctx);
			}

			protected override void BeforeChildren(OraSubstitutableAtAllLevels node, TContext ctx)
			{
				owner.BeforeChildrenSubstitutableAtAllLevels(node, ctx);
			}

			protected override void AfterChildren(OraSubstitutableAtAllLevels node, TContext ctx)
			{
				owner.AfterChildrenSubstitutableAtAllLevels(node, ctx);
			}

			protected override void EnterNode(OraSubstitutableAtAllLevels node, TContext ctx)
			{
				owner.EnterNodeSubstitutableAtAllLevels(node, ctx);
			}

			protected override void ExitNode(OraSubstitutableAtAllLevels node, TContext ctx)
			{
				owner.ExitNodeSubstitutableAtAllLevels(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraSystemGenerated hooks. The provider call is the whole body, so the delegate
		/// does nothing of its own before or after it.
		/// </summary>
		private class SystemGeneratedDelegate : AstDelegate<OraSystemGenerated, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public SystemGeneratedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraSystemGenerated node, TContext ctx)
			{
				owner.VisitSystemGenerated(node, ctx);
			}

			protected override void BeforeChildren(OraSystemGenerated node, TContext ctx)
			{
				owner.BeforeChildrenSystemGenerated(node, ctx);
			}

			protected override void AfterChildren(OraSystemGenerated node, TContext ctx)
			{
				owner.AfterChildrenSystemGenerated(node, ctx);
			}

			protected override void EnterNode(OraSystemGenerated node, TContext ctx)
			{
				owner.EnterNodeSystemGenerated(node, ctx);
			}

			protected override void ExitNode(OraSystemGenerated node, TContext ctx)
			{
				owner.ExitNodeSystemGenerated(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraDropAllOrReuseStorage hooks to the provider methods named with the
		/// DropAllOrReuseStorage suffix.
		/// </summary>
		private class DropAllOrReuseStorageDelegate : AstDelegate<OraDropAllOrReuseStorage, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public DropAllOrReuseStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraDropAllOrReuseStorage node, TContext ctx)
			{
				owner.VisitDropAllOrReuseStorage(node, ctx);
			}

			protected override void BeforeChildren(OraDropAllOrReuseStorage node, TContext ctx)
			{
				owner.BeforeChildrenDropAllOrReuseStorage(node, ctx);
			}

			protected override void AfterChildren(OraDropAllOrReuseStorage node, TContext ctx)
			{
				owner.AfterChildrenDropAllOrReuseStorage(node, ctx);
			}

			protected override void EnterNode(OraDropAllOrReuseStorage node, TContext ctx)
			{
				owner.EnterNodeDropAllOrReuseStorage(node, ctx);
			}

			protected override void ExitNode(OraDropAllOrReuseStorage node, TContext ctx)
			{
				owner.ExitNodeDropAllOrReuseStorage(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraMaterializedViewLog hooks to the MaterializedViewLog provider methods.
		/// </summary>
		private class MaterializedViewLogDelegate : AstDelegate<OraMaterializedViewLog, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewLogDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				// The owner comes from the provider that constructs the delegate. Because the
				// field is readonly, one delegate always forwards to that same provider.
				this.owner = owner;
			}

			protected override void Visit(OraMaterializedViewLog node, TContext ctx)
			{
				owner.VisitMaterializedViewLog(node, ctx);
			}

			protected override void BeforeChildren(OraMaterializedViewLog node, TContext ctx)
			{
				owner.BeforeChildrenMaterializedViewLog(node, ctx);
			}

			protected override void AfterChildren(OraMaterializedViewLog node, TContext ctx)
			{
				owner.AfterChildrenMaterializedViewLog(node, ctx);
			}

			protected override void EnterNode(OraMaterializedViewLog node, TContext ctx)
			{
				owner.EnterNodeMaterializedViewLog(node, ctx);
			}

			protected override void ExitNode(OraMaterializedViewLog node, TContext ctx)
			{
				owner.ExitNodeMaterializedViewLog(node, ctx);
			}
		}

		/// <summary>
		/// Forwards OraUnusableBefore hooks to the provider. Only provider code can construct it,
		/// and it must supply both the owner and the request.
		/// </summary>
		private class UnusableBeforeDelegate : AstDelegate<OraUnusableBefore, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

			public UnusableBeforeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(OraUnusableBefore node, TContext ctx)
			{
				owner.VisitUnusableBefore(node, ctx);
			}

			protected override void BeforeChildren(OraUnusableBefore node, TContext ctx)
			{
				owner.BeforeChildrenUnusableBefore(node, ctx);
			}

			protected override void AfterChildren(OraUnusableBefore node, TContext ctx)
			{
				// Like every AfterChildren override here, it forwards and returns. The base class,
				// not this delegate, sets any ordering between this call and ExitNode.
				owner.AfterChildrenUnusableBefore(node, ctx);
			}

			protected override void EnterNode(OraUnusableBefore node, TContext ctx)
			{
				owner.EnterNodeUnusableBefore(node, ctx);
			}

			protected override void ExitNode(OraUnusableBefore node, TContext ctx)
			{
				owner.ExitNodeUnusableBefore(node, ctx);
			}
		}
	}
}
