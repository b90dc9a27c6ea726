/*
 * Defines, inside the abstract generic SQL provider, one private nested adapter class per SQL
 * syntax node type, from sequence generator data type options through using items. Most adapters
 * derive from AstDelegate for their node type, keep a readonly reference to the provider that
 * built them, and pass the visitor request they were constructed with to the base constructor.
 * Their overrides of Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode do no work of
 * their own. Each one calls the provider method named by the hook name followed by the node name,
 * passing the node and context unchanged. Node-specific behavior therefore lives entirely in the
 * provider's methods, and these classes only route calls to them.
 */
namespace Miberia.AnsiSql.AST;


using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


[DelegateProviderRoot(0, 992)]
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	#region SequenceGeneratorDataTypeOptionDelegate
	private partial class SequenceGeneratorDataTypeOptionDelegate : AstDelegate<SqlSequenceGeneratorDataTypeOption, TContext>
	{
		/// <summary>
		/// Passes the data type option node and context straight to the owner's
		/// ExitNodeSequenceGeneratorDataTypeOption, checking neither for null, so everything that
		/// happens on exit for this node type is decided by that provider method.
		/// </summary>
		protected override void ExitNode(SqlSequenceGeneratorDataTypeOption node, TContext ctx)
		{
			this.owner.ExitNodeSequenceGeneratorDataTypeOption(node, ctx);
		}
	}
	#endregion


	#region SetBasicSequenceGeneratorOptionDelegate
	/// <summary>
	/// Adapter for SqlSetBasicSequenceGeneratorOption nodes. Because it is a private class nested
	/// in the generic provider, it shares the provider's TContext and can be constructed only from
	/// code inside SqlDelegateProvider&lt;TContext&gt;.
	/// </summary>
	private class SetBasicSequenceGeneratorOptionDelegate : AstDelegate<SqlSetBasicSequenceGeneratorOption, TContext>
	{
		/// <summary>
		/// Set once in the constructor and readonly afterwards, so each adapter stays bound to the
		/// one provider that created it. Every hook below dereferences it, so a null owner makes
		/// the first hook call throw NullReferenceException rather than failing at construction.
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// The request goes only to the AstDelegate base constructor; this class keeps no copy of
		/// it and reads nothing from it.
		/// </summary>
		public SetBasicSequenceGeneratorOptionDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Node and ctx pass through untouched. Since ctx is passed by value, if TContext is a
		/// struct, changes the owner method makes to its copy are not seen by whoever called this
		/// hook.
		/// </summary>
		protected override void Visit(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
		{
			this.owner.VisitSetBasicSequenceGeneratorOption(node, ctx);
		}

		/// <summary>
		/// BeforeChildren and AfterChildren differ only in which owner method they reach. When each
		/// runs relative to the node's children is decided by the code that calls these overrides,
		/// not by anything in this class.
		/// </summary>
		protected override void BeforeChildren(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
		{
			this.owner.BeforeChildrenSetBasicSequenceGeneratorOption(node, ctx);
		}

		protected override void AfterChildren(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
		{
			this.owner.AfterChildrenSetBasicSequenceGeneratorOption(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode map one to one onto the owner's EnterNode and ExitNode methods
		/// for this node type. No hook here calls another, so changing one provider method leaves
		/// the other four hooks unaffected.
		/// </summary>
		protected override void EnterNode(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
		{
			this.owner.EnterNodeSetBasicSequenceGeneratorOption(node, ctx);
		}

		protected override void ExitNode(SqlSetBasicSequenceGeneratorOption node, TContext ctx)
		{
			this.owner.ExitNodeSetBasicSequenceGeneratorOption(node, ctx);
		}
	}
	#endregion


	#region SetFunctionDelegate
	/// <summary>
	/// Adapter for SqlSetFunction nodes with the same shape as the one above: a readonly owner, a
	/// request handed to the base, and five pass-through hooks whose targets end in SetFunction.
	/// </summary>
	private class SetFunctionDelegate : AstDelegate<SqlSetFunction, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SetFunctionDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Example: visiting a SqlSetFunction node with context c runs owner.VisitSetFunction(node,
		/// c) and nothing else. Because every hook returns void, any result the provider computes
		/// has to be kept in c or in the provider itself.
		/// </summary>
		protected override void Visit(SqlSetFunction node, TContext ctx)
		{
			this.owner.VisitSetFunction(node, ctx);
		}

		protected override void BeforeChildren(SqlSetFunction node, TContext ctx)
		{
			this.owner.BeforeChildrenSetFunction(node, ctx);
		}

		protected override void AfterChildren(SqlSetFunction node, TContext ctx)
		{
			this.owner.AfterChildrenSetFunction(node, ctx);
		}

		protected override void EnterNode(SqlSetFunction node, TContext ctx)
		{
			this.owner.EnterNodeSetFunction(node, ctx);
		}

		protected override void ExitNode(SqlSetFunction node, TContext ctx)
		{
			this.owner.ExitNodeSetFunction(node, ctx);
		}
	}
	#endregion


	#region SetIdentityColumnGenerationClauseDelegate
	/// <summary>
	/// Routes SqlSetIdentityColumnGenerationClause nodes to the provider. Each call names its
	/// target method directly, so renaming a provider method means renaming the matching call in
	/// this class.
	/// </summary>
	private class SetIdentityColumnGenerationClauseDelegate : AstDelegate<SqlSetIdentityColumnGenerationClause, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SetIdentityColumnGenerationClauseDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// No try or catch surrounds the call, so an exception thrown by
		/// VisitSetIdentityColumnGenerationClause leaves this override unchanged and reaches its
		/// caller.
		/// </summary>
		protected override void Visit(SqlSetIdentityColumnGenerationClause node, TContext ctx)
		{
			this.owner.VisitSetIdentityColumnGenerationClause(node, ctx);
		}

		protected override void BeforeChildren(SqlSetIdentityColumnGenerationClause node, TContext ctx)
		{
			this.owner.BeforeChildrenSetIdentityColumnGenerationClause(node, ctx);
		}

		protected override void AfterChildren(SqlSetIdentityColumnGenerationClause node, TContext ctx)
		{
			this.owner.AfterChildrenSetIdentityColumnGenerationClause(node, ctx);
		}

		protected override void EnterNode(SqlSetIdentityColumnGenerationClause node, TContext ctx)
		{
			this.owner.EnterNodeSetIdentityColumnGenerationClause(node, ctx);
		}

		protected override void ExitNode(SqlSetIdentityColumnGenerationClause node, TContext ctx)
		{
			this.owner.ExitNodeSetIdentityColumnGenerationClause(node, ctx);
		}
	}
	#endregion


	#region SetOperationDelegate
	/// <summary>
	/// Adapter for SqlSetOperation nodes. It adds no filtering, so every node of this type that
	/// reaches a hook is forwarded, including any whose parts are empty.
	/// </summary>
	private class SetOperationDelegate : AstDelegate<SqlSetOperation, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SetOperationDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Example: for a SqlSetOperation node n and context c, this runs
		/// owner.VisitSetOperation(n, c). The provider method sees exactly the reference this
		/// override received.
		/// </summary>
		protected override void Visit(SqlSetOperation node, TContext ctx)
		{
			this.owner.VisitSetOperation(node, ctx);
		}

		protected override void BeforeChildren(SqlSetOperation node, TContext ctx)
		{
			this.owner.BeforeChildrenSetOperation(node, ctx);
		}

		protected override void AfterChildren(SqlSetOperation node, TContext ctx)
		{
			this.owner.AfterChildrenSetOperation(node, ctx);
		}

		protected override void EnterNode(SqlSetOperation node, TContext ctx)
		{
			this.owner.EnterNodeSetOperation(node, ctx);
		}

		protected override void ExitNode(SqlSetOperation node, TContext ctx)
		{
			this.owner.ExitNodeSetOperation(node, ctx);
		}
	}
	#endregion


	#region SetOperationPartDelegate
	/// <summary>
	/// Adapter for SqlSetOperationPart nodes. Its hooks target the SetOperationPart methods, not
	/// the SetOperation ones, even though the two node types sit next to each other.
	/// </summary>
	private class SetOperationPartDelegate : AstDelegate<SqlSetOperationPart, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SetOperationPartDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitSetOperationPart. The part is handled on its own, and nothing here
		/// looks at or passes along the enclosing set operation.
		/// </summary>
		protected override void Visit(SqlSetOperationPart node, TContext ctx)
		{
			this.owner.VisitSetOperationPart(node, ctx);
		}

		protected override void BeforeChildren(SqlSetOperationPart node, TContext ctx)
		{
			this.owner.BeforeChildrenSetOperationPart(node, ctx);
		}

		protected override void AfterChildren(SqlSetOperationPart node, TContext ctx)
		{
			this.owner.AfterChildrenSetOperationPart(node, ctx);
		}

		protected override void EnterNode(SqlSetOperationPart node, TContext ctx)
		{
			this.owner.EnterNodeSetOperationPart(node, ctx);
		}

		protected override void ExitNode(SqlSetOperationPart node, TContext ctx)
		{
			this.owner.ExitNodeSetOperationPart(node, ctx);
		}
	}
	#endregion


	#region SimpleValueSpecificationHostParameterNameDelegate
	/// <summary>
	/// Adapter for SqlSimpleValueSpecificationHostParameterName nodes. It is one of four simple
	/// value specification adapters in this group, and each of them targets its own set of provider
	/// methods.
	/// </summary>
	private class SimpleValueSpecificationHostParameterNameDelegate : AstDelegate<SqlSimpleValueSpecificationHostParameterName, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SimpleValueSpecificationHostParameterNameDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The host parameter name node reaches VisitSimpleValueSpecificationHostParameterName as
		/// received. No name text is read or checked here.
		/// </summary>
		protected override void Visit(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
		{
			this.owner.VisitSimpleValueSpecificationHostParameterName(node, ctx);
		}

		protected override void BeforeChildren(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
		{
			this.owner.BeforeChildrenSimpleValueSpecificationHostParameterName(node, ctx);
		}

		protected override void AfterChildren(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
		{
			this.owner.AfterChildrenSimpleValueSpecificationHostParameterName(node, ctx);
		}

		protected override void EnterNode(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
		{
			this.owner.EnterNodeSimpleValueSpecificationHostParameterName(node, ctx);
		}

		protected override void ExitNode(SqlSimpleValueSpecificationHostParameterName node, TContext ctx)
		{
			this.owner.ExitNodeSimpleValueSpecificationHostParameterName(node, ctx);
		}
	}
	#endregion


	#region SimpleValueSpecificationKeywordDelegate
	/// <summary>
	/// Adapter for SqlSimpleValueSpecificationKeyword nodes, forwarding each of the five hooks to
	/// the matching SimpleValueSpecificationKeyword method on the owner.
	/// </summary>
	private class SimpleValueSpecificationKeywordDelegate : AstDelegate<SqlSimpleValueSpecificationKeyword, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SimpleValueSpecificationKeywordDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The keyword node is passed through unexamined, so any handling that depends on the
		/// particular keyword has to happen in VisitSimpleValueSpecificationKeyword.
		/// </summary>
		protected override void Visit(SqlSimpleValueSpecificationKeyword node, TContext ctx)
		{
			this.owner.VisitSimpleValueSpecificationKeyword(node, ctx);
		}

		protected override void BeforeChildren(SqlSimpleValueSpecificationKeyword node, TContext ctx)
		{
			this.owner.BeforeChildrenSimpleValueSpecificationKeyword(node, ctx);
		}

		protected override void AfterChildren(SqlSimpleValueSpecificationKeyword node, TContext ctx)
		{
			this.owner.AfterChildrenSimpleValueSpecificationKeyword(node, ctx);
		}

		protected override void EnterNode(SqlSimpleValueSpecificationKeyword node, TContext ctx)
		{
			this.owner.EnterNodeSimpleValueSpecificationKeyword(node, ctx);
		}

		protected override void ExitNode(SqlSimpleValueSpecificationKeyword node, TContext ctx)
		{
			this.owner.ExitNodeSimpleValueSpecificationKeyword(node, ctx);
		}
	}
	#endregion


	#region SimpleValueSpecificationLiteralDelegate
	/// <summary>
	/// Adapter for SqlSimpleValueSpecificationLiteral nodes. Like its neighbors, it stores only the
	/// owner reference and keeps no per-node state between hooks.
	/// </summary>
	private class SimpleValueSpecificationLiteralDelegate : AstDelegate<SqlSimpleValueSpecificationLiteral, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SimpleValueSpecificationLiteralDelegate(SqlDelegateProvider<TContext> owner
			, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Since the adapter keeps no state, any state built in
		/// VisitSimpleValueSpecificationLiteral that later hooks on the same node need has to live
		/// in ctx or in the provider.
		/// </summary>
		protected override void Visit(SqlSimpleValueSpecificationLiteral node, TContext ctx)
		{
			this.owner.VisitSimpleValueSpecificationLiteral(node, ctx);
		}

		protected override void BeforeChildren(SqlSimpleValueSpecificationLiteral node, TContext ctx)
		{
			this.owner.BeforeChildrenSimpleValueSpecificationLiteral(node, ctx);
		}

		protected override void AfterChildren(SqlSimpleValueSpecificationLiteral node, TContext ctx)
		{
			this.owner.AfterChildrenSimpleValueSpecificationLiteral(node, ctx);
		}

		protected override void EnterNode(SqlSimpleValueSpecificationLiteral node, TContext ctx)
		{
			this.owner.EnterNodeSimpleValueSpecificationLiteral(node, ctx);
		}

		protected override void ExitNode(SqlSimpleValueSpecificationLiteral node, TContext ctx)
		{
			this.owner.ExitNodeSimpleValueSpecificationLiteral(node, ctx);
		}
	}
	#endregion


	#region SimpleValueSpecificationNameDelegate
	/// <summary>
	/// Adapter for SqlSimpleValueSpecificationName nodes. Its constructor is written on one line,
	/// but it behaves exactly like the two-line constructors above.
	/// </summary>
	private class SimpleValueSpecificationNameDelegate : AstDelegate<SqlSimpleValueSpecificationName, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SimpleValueSpecificationNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitSimpleValueSpecificationName, not to the host parameter name variant,
		/// which is a separate node type with its own adapter.
		/// </summary>
		protected override void Visit(SqlSimpleValueSpecificationName node, TContext ctx)
		{
			this.owner.VisitSimpleValueSpecificationName(node, ctx);
		}

		protected override void BeforeChildren(SqlSimpleValueSpecificationName node, TContext ctx)
		{
			this.owner.BeforeChildrenSimpleValueSpecificationName(node, ctx);
		}

		protected override void AfterChildren(SqlSimpleValueSpecificationName node, TContext ctx)
		{
			this.owner.AfterChildrenSimpleValueSpecificationName(node, ctx);
		}

		protected override void EnterNode(SqlSimpleValueSpecificationName node, TContext ctx)
		{
			this.owner.EnterNodeSimpleValueSpecificationName(node, ctx);
		}

		protected override void ExitNode(SqlSimpleValueSpecificationName node, TContext ctx)
		{
			this.owner.ExitNodeSimpleValueSpecificationName(node, ctx);
		}
	}
	#endregion


	#region SingleDateTimeFieldDelegate
	/// <summary>
	/// Adapter for SqlSingleDateTimeField nodes, routing each hook to the owner method whose name
	/// ends in SingleDateTimeField.
	/// </summary>
	private class SingleDateTimeFieldDelegate : AstDelegate<SqlSingleDateTimeField, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SingleDateTimeFieldDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The field node passes through as is. No date or time value is read, converted or
		/// range-checked here.
		/// </summary>
		protected override void Visit(SqlSingleDateTimeField node, TContext ctx)
		{
			this.owner.VisitSingleDateTimeField(node, ctx);
		}

		protected override void BeforeChildren(SqlSingleDateTimeField node, TContext ctx)
		{
			this.owner.BeforeChildrenSingleDateTimeField(node, ctx);
		}

		protected override void AfterChildren(SqlSingleDateTimeField node, TContext ctx)
		{
			this.owner.AfterChildrenSingleDateTimeField(node, ctx);
		}

		protected override void EnterNode(SqlSingleDateTimeField node, TContext ctx)
		{
			this.owner.EnterNodeSingleDateTimeField(node, ctx);
		}

		protected override void ExitNode(SqlSingleDateTimeField node, TContext ctx)
		{
			this.owner.ExitNodeSingleDateTimeField(node, ctx);
		}
	}
	#endregion


	#region SpecificNameDelegate
	/// <summary>
	/// Adapter for SqlSpecificName nodes. Its fields, constructor and five forwarding hooks follow
	/// the same pattern as every other full adapter in this group.
	/// </summary>
	private class SpecificNameDelegate : AstDelegate<SqlSpecificName, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public SpecificNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Example: for a SqlSpecificName node s, Visit calls owner.VisitSpecificName(s, ctx) once
		/// and returns as soon as that call returns.
		/// </summary>
		protected override void Visit(SqlSpecificName node, TContext ctx)
		{
			this.owner.VisitSpecificName(node, ctx);
		}

		protected override void BeforeChildren(SqlSpecificName node, TContext ctx)
		{
			this.owner.BeforeChildrenSpecificName(node, ctx);
		}

		protected override void AfterChildren(SqlSpecificName node, TContext ctx)
		{
			this.owner.AfterChildrenSpecificName(node, ctx);
		}

		protected override void EnterNode(SqlSpecificName node, TContext ctx)
		{
			this.owner.EnterNodeSpecificName(node, ctx);
		}

		protected override void ExitNode(SqlSpecificName node, TContext ctx)
		{
			this.owner.ExitNodeSpecificName(node, ctx);
		}
	}
	#endregion


	#region StatementNameDelegate
	/// <summary>
	/// Adapter for SqlStatementName nodes. It forwards to the StatementName family of provider
	/// methods, which are separate from the StatementVariable ones used below.
	/// </summary>
	private class StatementNameDelegate : AstDelegate<SqlStatementName, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public StatementNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Passes the statement name node through unchanged; no lookup or resolution of the name
		/// happens in this class.
		/// </summary>
		protected override void Visit(SqlStatementName node, TContext ctx)
		{
			this.owner.VisitStatementName(node, ctx);
		}

		protected override void BeforeChildren(SqlStatementName node, TContext ctx)
		{
			this.owner.BeforeChildrenStatementName(node, ctx);
		}

		protected override void AfterChildren(SqlStatementName node, TContext ctx)
		{
			this.owner.AfterChildrenStatementName(node, ctx);
		}

		protected override void EnterNode(SqlStatementName node, TContext ctx)
		{
			this.owner.EnterNodeStatementName(node, ctx);
		}

		protected override void ExitNode(SqlStatementName node, TContext ctx)
		{
			this.owner.ExitNodeStatementName(node, ctx);
		}
	}
	#endregion


	#region StatementVariableDelegate
	/// <summary>
	/// Adapter for SqlStatementVariable nodes. It holds only the owner and forwards each hook to
	/// the owner method ending in StatementVariable.
	/// </summary>
	private class StatementVariableDelegate : AstDelegate<SqlStatementVariable, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public StatementVariableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The variable node and context go straight to VisitStatementVariable, so any scoping or
		/// binding work has to be done by that provider method.
		/// </summary>
		protected override void Visit(SqlStatementVariable node, TContext ctx)
		{
			this.owner.VisitStatementVariable(node, ctx);
		}

		protected override void BeforeChildren(SqlStatementVariable node, TContext ctx)
		{
			this.owner.BeforeChildrenStatementVariable(node, ctx);
		}

		protected override void AfterChildren(SqlStatementVariable node, TContext ctx)
		{
			this.owner.AfterChildrenStatementVariable(node, ctx);
		}

		protected override void EnterNode(SqlStatementVariable node, TContext ctx)
		{
			this.owner.EnterNodeStatementVariable(node, ctx);
		}

		protected override void ExitNode(SqlStatementVariable node, TContext ctx)
		{
			this.owner.ExitNodeStatementVariable(node, ctx);
		}
	}
	#endregion


	#region StatementWithTerminationDelegate
	/// <summary>
	/// Adapter for SqlStatementWithTermination nodes. Each hook forwards to the
	/// StatementWithTermination method of the same name, and the node is not split or unwrapped
	/// first.
	/// </summary>
	private class StatementWithTerminationDelegate : AstDelegate<SqlStatementWithTermination, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public StatementWithTerminationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The terminated statement arrives at VisitStatementWithTermination as a whole. Separating
		/// the statement from its termination is left to the provider.
		/// </summary>
		protected override void Visit(SqlStatementWithTermination node, TContext ctx)
		{
			this.owner.VisitStatementWithTermination(node, ctx);
		}

		protected override void BeforeChildren(SqlStatementWithTermination node, TContext ctx)
		{
			this.owner.BeforeChildrenStatementWithTermination(node, ctx);
		}

		protected override void AfterChildren(SqlStatementWithTermination node, TContext ctx)
		{
			this.owner.AfterChildrenStatementWithTermination(node, ctx);
		}

		protected override void EnterNode(SqlStatementWithTermination node, TContext ctx)
		{
			this.owner.EnterNodeStatementWithTermination(node, ctx);
		}

		protected override void ExitNode(SqlStatementWithTermination node, TContext ctx)
		{
			this.owner.ExitNodeStatementWithTermination(node, ctx);
		}
	}
	#endregion


	#region TableSampleClauseDelegate
	/// <summary>
	/// Adapter for SqlTableSampleClause nodes, routing all five hooks to the owner's
	/// TableSampleClause methods.
	/// </summary>
	private class TableSampleClauseDelegate : AstDelegate<SqlTableSampleClause, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TableSampleClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// No sampling values are read or validated here; VisitTableSampleClause receives the
		/// clause node exactly as this override got it.
		/// </summary>
		protected override void Visit(SqlTableSampleClause node, TContext ctx)
		{
			this.owner.VisitTableSampleClause(node, ctx);
		}

		protected override void BeforeChildren(SqlTableSampleClause node, TContext ctx)
		{
			this.owner.BeforeChildrenTableSampleClause(node, ctx);
		}

		protected override void AfterChildren(SqlTableSampleClause node, TContext ctx)
		{
			this.owner.AfterChildrenTableSampleClause(node, ctx);
		}

		protected override void EnterNode(SqlTableSampleClause node, TContext ctx)
		{
			this.owner.EnterNodeTableSampleClause(node, ctx);
		}

		protected override void ExitNode(SqlTableSampleClause node, TContext ctx)
		{
			this.owner.ExitNodeTableSampleClause(node, ctx);
		}
	}
	#endregion


	#region TableValuedFunctionCallDelegate
	/// <summary>
	/// Adapter for SqlTableValuedFunctionCall nodes. It forwards the call node itself and does not
	/// visit the call's arguments separately.
	/// </summary>
	private class TableValuedFunctionCallDelegate : AstDelegate<SqlTableValuedFunctionCall, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TableValuedFunctionCallDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards the function call node to VisitTableValuedFunctionCall with the same context,
		/// adding no steps before or after the call.
		/// </summary>
		protected override void Visit(SqlTableValuedFunctionCall node, TContext ctx)
		{
			this.owner.VisitTableValuedFunctionCall(node, ctx);
		}

		protected override void BeforeChildren(SqlTableValuedFunctionCall node, TContext ctx)
		{
			this.owner.BeforeChildrenTableValuedFunctionCall(node, ctx);
		}

		protected override void AfterChildren(SqlTableValuedFunctionCall node, TContext ctx)
		{
			this.owner.AfterChildrenTableValuedFunctionCall(node, ctx);
		}

		protected override void EnterNode(SqlTableValuedFunctionCall node, TContext ctx)
		{
			this.owner.EnterNodeTableValuedFunctionCall(node, ctx);
		}

		protected override void ExitNode(SqlTableValuedFunctionCall node, TContext ctx)
		{
			this.owner.ExitNodeTableValuedFunctionCall(node, ctx);
		}
	}
	#endregion


	#region TemporaryStartOptionDelegate
	/// <summary>
	/// Adapter for SqlTemporaryStartOption nodes. Like every adapter here, it does nothing when no
	/// hook is invoked and has no cleanup of its own.
	/// </summary>
	private class TemporaryStartOptionDelegate : AstDelegate<SqlTemporaryStartOption, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TemporaryStartOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Passes the start option node to VisitTemporaryStartOption unchanged; the option's
		/// contents are never inspected in this class.
		/// </summary>
		protected override void Visit(SqlTemporaryStartOption node, TContext ctx)
		{
			this.owner.VisitTemporaryStartOption(node, ctx);
		}

		protected override void BeforeChildren(SqlTemporaryStartOption node, TContext ctx)
		{
			this.owner.BeforeChildrenTemporaryStartOption(node, ctx);
		}

		protected override void AfterChildren(SqlTemporaryStartOption node, TContext ctx)
		{
			this.owner.AfterChildrenTemporaryStartOption(node, ctx);
		}

		protected override void EnterNode(SqlTemporaryStartOption node, TContext ctx)
		{
			this.owner.EnterNodeTemporaryStartOption(node, ctx);
		}

		protected override void ExitNode(SqlTemporaryStartOption node, TContext ctx)
		{
			this.owner.ExitNodeTemporaryStartOption(node, ctx);
		}
	}
	#endregion


	#region ToConnectionTargetDelegate
	/// <summary>
	/// Adapter for SqlToConnectionTarget nodes, mapping each hook onto the owner method formed from
	/// the hook name plus ToConnectionTarget.
	/// </summary>
	private class ToConnectionTargetDelegate : AstDelegate<SqlToConnectionTarget, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public ToConnectionTargetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitToConnectionTarget. Any connection target details are left for the
		/// provider method to read from the node.
		/// </summary>
		protected override void Visit(SqlToConnectionTarget node, TContext ctx)
		{
			this.owner.VisitToConnectionTarget(node, ctx);
		}

		protected override void BeforeChildren(SqlToConnectionTarget node, TContext ctx)
		{
			this.owner.BeforeChildrenToConnectionTarget(node, ctx);
		}

		protected override void AfterChildren(SqlToConnectionTarget node, TContext ctx)
		{
			this.owner.AfterChildrenToConnectionTarget(node, ctx);
		}

		protected override void EnterNode(SqlToConnectionTarget node, TContext ctx)
		{
			this.owner.EnterNodeToConnectionTarget(node, ctx);
		}

		protected override void ExitNode(SqlToConnectionTarget node, TContext ctx)
		{
			this.owner.ExitNodeToConnectionTarget(node, ctx);
		}
	}
	#endregion


	#region TruncateTableStatementDelegate
	/// <summary>
	/// Adapter for SqlTruncateTableStatement nodes. It only routes calls, so nothing in this class
	/// acts on a table.
	/// </summary>
	private class TruncateTableStatementDelegate : AstDelegate<SqlTruncateTableStatement, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public TruncateTableStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Example: a truncate statement node t visited with context c results in exactly one call,
		/// owner.VisitTruncateTableStatement(t, c).
		/// </summary>
		protected override void Visit(SqlTruncateTableStatement node, TContext ctx)
		{
			this.owner.VisitTruncateTableStatement(node, ctx);
		}

		protected override void BeforeChildren(SqlTruncateTableStatement node, TContext ctx)
		{
			this.owner.BeforeChildrenTruncateTableStatement(node, ctx);
		}

		protected override void AfterChildren(SqlTruncateTableStatement node, TContext ctx)
		{
			this.owner.AfterChildrenTruncateTableStatement(node, ctx);
		}

		protected override void EnterNode(SqlTruncateTableStatement node, TContext ctx)
		{
			this.owner.EnterNodeTruncateTableStatement(node, ctx);
		}

		protected override void ExitNode(SqlTruncateTableStatement node, TContext ctx)
		{
			this.owner.ExitNodeTruncateTableStatement(node, ctx);
		}
	}
	#endregion


	#region UnboundedFollowingDelegate
	/// <summary>
	/// Adapter for SqlUnboundedFollowing nodes. These are kept apart from SqlUnboundedPreceding,
	/// which has its own adapter and its own provider methods.
	/// </summary>
	private class UnboundedFollowingDelegate : AstDelegate<SqlUnboundedFollowing, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UnboundedFollowingDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitUnboundedFollowing. Because the node is passed through untouched,
		/// nothing here depends on what the node contains.
		/// </summary>
		protected override void Visit(SqlUnboundedFollowing node, TContext ctx)
		{
			this.owner.VisitUnboundedFollowing(node, ctx);
		}

		protected override void BeforeChildren(SqlUnboundedFollowing node, TContext ctx)
		{
			this.owner.BeforeChildrenUnboundedFollowing(node, ctx);
		}

		protected override void AfterChildren(SqlUnboundedFollowing node, TContext ctx)
		{
			this.owner.AfterChildrenUnboundedFollowing(node, ctx);
		}

		protected override void EnterNode(SqlUnboundedFollowing node, TContext ctx)
		{
			this.owner.EnterNodeUnboundedFollowing(node, ctx);
		}

		protected override void ExitNode(SqlUnboundedFollowing node, TContext ctx)
		{
			this.owner.ExitNodeUnboundedFollowing(node, ctx);
		}
	}
	#endregion


	#region UnboundedPrecedingDelegate
	/// <summary>
	/// Adapter for SqlUnboundedPreceding nodes, forwarding each hook to the UnboundedPreceding
	/// variant of the owner's methods.
	/// </summary>
	private class UnboundedPrecedingDelegate : AstDelegate<SqlUnboundedPreceding, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UnboundedPrecedingDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Passes the node to VisitUnboundedPreceding; swapping this target with the following
		/// variant would route preceding bounds to the wrong handler.
		/// </summary>
		protected override void Visit(SqlUnboundedPreceding node, TContext ctx)
		{
			this.owner.VisitUnboundedPreceding(node, ctx);
		}

		protected override void BeforeChildren(SqlUnboundedPreceding node, TContext ctx)
		{
			this.owner.BeforeChildrenUnboundedPreceding(node, ctx);
		}

		protected override void AfterChildren(SqlUnboundedPreceding node, TContext ctx)
		{
			this.owner.AfterChildrenUnboundedPreceding(node, ctx);
		}

		protected override void EnterNode(SqlUnboundedPreceding node, TContext ctx)
		{
			this.owner.EnterNodeUnboundedPreceding(node, ctx);
		}

		protected override void ExitNode(SqlUnboundedPreceding node, TContext ctx)
		{
			this.owner.ExitNodeUnboundedPreceding(node, ctx);
		}
	}
	#endregion


	#region UnicodeEscapeSpecifierDelegate
	/// <summary>
	/// Adapter for SqlUnicodeEscapeSpecifier nodes. It forwards all five hooks without reading the
	/// escape character held by the node.
	/// </summary>
	private class UnicodeEscapeSpecifierDelegate : AstDelegate<SqlUnicodeEscapeSpecifier, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UnicodeEscapeSpecifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// No escape text is decoded or checked here; VisitUnicodeEscapeSpecifier receives the node
		/// as is.
		/// </summary>
		protected override void Visit(SqlUnicodeEscapeSpecifier node, TContext ctx)
		{
			this.owner.VisitUnicodeEscapeSpecifier(node, ctx);
		}

		protected override void BeforeChildren(SqlUnicodeEscapeSpecifier node, TContext ctx)
		{
			this.owner.BeforeChildrenUnicodeEscapeSpecifier(node, ctx);
		}

		protected override void AfterChildren(SqlUnicodeEscapeSpecifier node, TContext ctx)
		{
			this.owner.AfterChildrenUnicodeEscapeSpecifier(node, ctx);
		}

		protected override void EnterNode(SqlUnicodeEscapeSpecifier node, TContext ctx)
		{
			this.owner.EnterNodeUnicodeEscapeSpecifier(node, ctx);
		}

		protected override void ExitNode(SqlUnicodeEscapeSpecifier node, TContext ctx)
		{
			this.owner.ExitNodeUnicodeEscapeSpecifier(node, ctx);
		}
	}
	#endregion


	#region UniqueDelegate
	/// <summary>
	/// Adapter for SqlUnique nodes, routing each hook to the owner method whose name ends in
	/// Unique.
	/// </summary>
	private class UniqueDelegate : AstDelegate<SqlUnique, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UniqueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitUnique with the same node and context and adds no steps of its own.
		/// </summary>
		protected override void Visit(SqlUnique node, TContext ctx)
		{
			this.owner.VisitUnique(node, ctx);
		}

		protected override void BeforeChildren(SqlUnique node, TContext ctx)
		{
			this.owner.BeforeChildrenUnique(node, ctx);
		}

		protected override void AfterChildren(SqlUnique node, TContext ctx)
		{
			this.owner.AfterChildrenUnique(node, ctx);
		}

		protected override void EnterNode(SqlUnique node, TContext ctx)
		{
			this.owner.EnterNodeUnique(node, ctx);
		}

		protected override void ExitNode(SqlUnique node, TContext ctx)
		{
			this.owner.ExitNodeUnique(node, ctx);
		}
	}
	#endregion


	#region UpdatabilityClauseDelegate
	/// <summary>
	/// Adapter for SqlUpdatabilityClause nodes. Each of its five hooks reaches the
	/// UpdatabilityClause method of the same hook name on the owner.
	/// </summary>
	private class UpdatabilityClauseDelegate : AstDelegate<SqlUpdatabilityClause, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UpdatabilityClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The clause node passes through unexamined, so the provider method decides how the
		/// updatability clause is interpreted.
		/// </summary>
		protected override void Visit(SqlUpdatabilityClause node, TContext ctx)
		{
			this.owner.VisitUpdatabilityClause(node, ctx);
		}

		protected override void BeforeChildren(SqlUpdatabilityClause node, TContext ctx)
		{
			this.owner.BeforeChildrenUpdatabilityClause(node, ctx);
		}

		protected override void AfterChildren(SqlUpdatabilityClause node, TContext ctx)
		{
			this.owner.AfterChildrenUpdatabilityClause(node, ctx);
		}

		protected override void EnterNode(SqlUpdatabilityClause node, TContext ctx)
		{
			this.owner.EnterNodeUpdatabilityClause(node, ctx);
		}

		protected override void ExitNode(SqlUpdatabilityClause node, TContext ctx)
		{
			this.owner.ExitNodeUpdatabilityClause(node, ctx);
		}
	}
	#endregion


	#region UpdateOfColumnNameDelegate
	/// <summary>
	/// Adapter for SqlUpdateOfColumnName nodes. It forwards each column name node individually, as
	/// it arrives at a hook.
	/// </summary>
	private class UpdateOfColumnNameDelegate : AstDelegate<SqlUpdateOfColumnName, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UpdateOfColumnNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitUpdateOfColumnName. Column names are not resolved or deduplicated here,
		/// so a repeated name reaches the provider again each time.
		/// </summary>
		protected override void Visit(SqlUpdateOfColumnName node, TContext ctx)
		{
			this.owner.VisitUpdateOfColumnName(node, ctx);
		}

		protected override void BeforeChildren(SqlUpdateOfColumnName node, TContext ctx)
		{
			this.owner.BeforeChildrenUpdateOfColumnName(node, ctx);
		}

		protected override void AfterChildren(SqlUpdateOfColumnName node, TContext ctx)
		{
			this.owner.AfterChildrenUpdateOfColumnName(node, ctx);
		}

		protected override void EnterNode(SqlUpdateOfColumnName node, TContext ctx)
		{
			this.owner.EnterNodeUpdateOfColumnName(node, ctx);
		}

		protected override void ExitNode(SqlUpdateOfColumnName node, TContext ctx)
		{
			this.owner.ExitNodeUpdateOfColumnName(node, ctx);
		}
	}
	#endregion


	#region UsingDelegate
	/// <summary>
	/// Adapter for SqlUsing nodes. Its targets are the Using methods, which are separate from the
	/// UsingItem methods used by the next adapter.
	/// </summary>
	private class UsingDelegate : AstDelegate<SqlUsing, TContext>
	{
		private readonly SqlDelegateProvider<TContext> owner;

		public UsingDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Example: a SqlUsing node u visited with context c runs owner.VisitUsing(u, c); the items
		/// under u reach the provider through their own adapter, not through this call.
		/// </summary>
		protected override void Visit(SqlUsing node, TContext ctx)
		{
			this.owner.VisitUsing(node, ctx);
		}

		protected override void BeforeChildren(SqlUsing node, TContext ctx)
		{
			this.owner.BeforeChildrenUsing(node, ctx);
		}

		protected override void AfterChildren(SqlUsing node, TContext ctx)
		{
			this.owner.AfterChildrenUsing(node, ctx);
		}

		protected override void EnterNode(SqlUsing node, TContext ctx)
		{
			this.owner.EnterNodeUsing(node, ctx);
		}

		protected override void ExitNode(SqlUsing node, TContext ctx)
		{
			this.owner.ExitNodeUsing(node, ctx);
		}
	}
	#endregion


	#region UsingItemDelegate
	private partial class UsingItemDelegate : AstDelegate<SqlUsingItem, TContext>
	{
		/// <summary>
		/// Readonly and assigned once in the constructor, like the other adapters' owner fields.
		/// The hooks below dereference it, so a null provider throws on the first hook call.
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		public UsingItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards each SqlUsingItem node to VisitUsingItem with the context unchanged, one call
		/// per node.
		/// </summary>
		protected override void Visit(SqlUsingItem node, TContext ctx)
		{
			this.owner.VisitUsingItem(node, ctx);
		}

		/// <summary>
		/// Forwards to BeforeChildrenUsingItem. As with the other adapters, no return value comes
		/// back, so results have to be kept in ctx or in the provider.
		/// </summary>
		protected override void BeforeChildren(SqlUsingItem node, TContext ctx)
		{
			this.owner.BeforeChildrenUsingItem(node, ctx);
		}
	}
	#endregion

}
