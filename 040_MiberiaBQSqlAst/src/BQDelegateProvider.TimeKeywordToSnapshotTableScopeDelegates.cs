/*
 * Routes visitor callbacks for a range of BQ syntax-tree node types to methods on the enclosing
 * provider. The node types run from keyword nodes through cast, collation, function,
 * materialized-view and snapshot-table nodes. Each nested delegate derives from AstDelegate for
 * exactly one node type. Most of them keep the provider they were built with in a readonly owner
 * field and hand the VisitorRequest to their base. Their Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode overrides each call the provider method named after the hook and the node
 * type, passing the same node and context. The delegates hold no state beyond that reference, so
 * any bookkeeping during a walk lives in the provider or in TContext, and the order of the hooks
 * is set by the AstDelegate base.
 */
namespace Miberia.BQ.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


[DelegateProviderBase.DelegateProviderRoot(1, 101)]
public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	#region Nested class TimeKeywordDelegate

	partial class TimeKeywordDelegate : AstDelegate<BQTimeKeyword, TContext>
	{
		/// <summary>
		/// Hands the time-keyword node and context straight to the provider's
		/// BeforeChildrenTimeKeyword. Nothing is checked or transformed here, so changing how this
		/// node type is handled means changing the provider method, not this override.
		/// </summary>
		protected override void BeforeChildren(BQTimeKeyword node, TContext ctx)
		{
			owner.BeforeChildrenTimeKeyword(node, ctx);
		}

		/// <summary>
		/// Counterpart of BeforeChildren: it forwards to AfterChildrenTimeKeyword with the same
		/// node and the same ctx argument this delegate received, so the provider sees one
		/// consistent pair of calls for the node.
		/// </summary>
		protected override void AfterChildren(BQTimeKeyword node, TContext ctx)
		{
			owner.AfterChildrenTimeKeyword(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode for time keywords are forwarded one-to-one like the other hooks.
		/// Every call goes through owner, so all time-keyword events that reach this delegate end
		/// up in that one provider instance.
		/// </summary>
		protected override void EnterNode(BQTimeKeyword node, TContext ctx)
		{
			owner.EnterNodeTimeKeyword(node, ctx);
		}

		protected override void ExitNode(BQTimeKeyword node, TContext ctx)
		{
			owner.ExitNodeTimeKeyword(node, ctx);
		}
	}
	#endregion

	#region Nested class TruncOptionKeywordDelegate

	/// <summary>
	/// Delegate for BQTruncOptionKeyword nodes and the shape repeated by the delegates below. It
	/// has a readonly owner and a constructor that passes the VisitorRequest to AstDelegate. Its
	/// five overrides each call exactly one provider method, named by the hook followed by the node
	/// type without its BQ prefix.
	/// </summary>
	class TruncOptionKeywordDelegate : AstDelegate<BQTruncOptionKeyword, TContext>
	{
		/// <summary>
		/// Assigned once in the constructor and never reassigned, so a delegate instance stays tied
		/// to one provider for its whole life. It is not checked for null, so a null owner would
		/// surface as a NullReferenceException at the first forwarded callback rather than at
		/// construction.
		/// </summary>
		private readonly BQDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to the AstDelegate base unchanged, and this class never reads it.
		/// Because the base constructor runs first, owner is still unassigned while AstDelegate's
		/// constructor executes.
		/// </summary>
		public TruncOptionKeywordDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Visit returns void, as every hook here does. Any result of handling a trunc-option
		/// keyword therefore has to be recorded by VisitTruncOptionKeyword in the provider or in
		/// ctx.
		/// </summary>
		protected override void Visit(BQTruncOptionKeyword node, TContext ctx)
		{
			owner.VisitTruncOptionKeyword(node, ctx);
		}

		protected override void BeforeChildren(BQTruncOptionKeyword node, TContext ctx)
		{
			owner.BeforeChildrenTruncOptionKeyword(node, ctx);
		}

		protected override void AfterChildren(BQTruncOptionKeyword node, TContext ctx)
		{
			owner.AfterChildrenTruncOptionKeyword(node, ctx);
		}

		protected override void EnterNode(BQTruncOptionKeyword node, TContext ctx)
		{
			owner.EnterNodeTruncOptionKeyword(node, ctx);
		}

		protected override void ExitNode(BQTruncOptionKeyword node, TContext ctx)
		{
			owner.ExitNodeTruncOptionKeyword(node, ctx);
		}
	}
	#endregion

	#region Nested class TypeAliasKeywordDelegate

	/// <summary>
	/// Same forwarding shape for BQTypeAliasKeyword nodes. The delegate has no branch of its own,
	/// so all special handling of type-alias keywords belongs in the provider's TypeAliasKeyword
	/// methods it calls.
	/// </summary>
	class TypeAliasKeywordDelegate : AstDelegate<BQTypeAliasKeyword, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public TypeAliasKeywordDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The generic argument fixes the parameter type, so the node arrives already typed as
		/// BQTypeAliasKeyword and is passed on without a cast.
		/// </summary>
		protected override void Visit(BQTypeAliasKeyword node, TContext ctx)
		{
			owner.VisitTypeAliasKeyword(node, ctx);
		}

		protected override void BeforeChildren(BQTypeAliasKeyword node, TContext ctx)
		{
			owner.BeforeChildrenTypeAliasKeyword(node, ctx);
		}

		protected override void AfterChildren(BQTypeAliasKeyword node, TContext ctx)
		{
			owner.AfterChildrenTypeAliasKeyword(node, ctx);
		}

		protected override void EnterNode(BQTypeAliasKeyword node, TContext ctx)
		{
			owner.EnterNodeTypeAliasKeyword(node, ctx);
		}

		protected override void ExitNode(BQTypeAliasKeyword node, TContext ctx)
		{
			owner.ExitNodeTypeAliasKeyword(node, ctx);
		}
	}
	#endregion

	#region Nested class CastWithFormatDelegate

	/// <summary>
	/// Binds BQCastWithFormat nodes to the provider's CastWithFormat methods. This node type has
	/// its own delegate, separate from the one for BQSafeCast further down, so the two cast forms
	/// reach disjoint sets of provider methods.
	/// </summary>
	class CastWithFormatDelegate : AstDelegate<BQCastWithFormat, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public CastWithFormatDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// For example, a BQCastWithFormat node given to Visit reaches VisitCastWithFormat as the
		/// same object, with ctx passed alongside unchanged.
		/// </summary>
		protected override void Visit(BQCastWithFormat node, TContext ctx)
		{
			owner.VisitCastWithFormat(node, ctx);
		}

		protected override void BeforeChildren(BQCastWithFormat node, TContext ctx)
		{
			owner.BeforeChildrenCastWithFormat(node, ctx);
		}

		protected override void AfterChildren(BQCastWithFormat node, TContext ctx)
		{
			owner.AfterChildrenCastWithFormat(node, ctx);
		}

		protected override void EnterNode(BQCastWithFormat node, TContext ctx)
		{
			owner.EnterNodeCastWithFormat(node, ctx);
		}

		protected override void ExitNode(BQCastWithFormat node, TContext ctx)
		{
			owner.ExitNodeCastWithFormat(node, ctx);
		}
	}
	#endregion

	#region Nested class CollateDelegate

	/// <summary>
	/// Routes the five hooks for BQCollate nodes to the provider's Collate methods.
	/// </summary>
	class CollateDelegate : AstDelegate<BQCollate, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public CollateDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Visit here calls VisitCollate only. It does not call VisitDefaultCollate, even though
		/// both node types concern collation.
		/// </summary>
		protected override void Visit(BQCollate node, TContext ctx)
		{
			owner.VisitCollate(node, ctx);
		}

		protected override void BeforeChildren(BQCollate node, TContext ctx)
		{
			owner.BeforeChildrenCollate(node, ctx);
		}

		protected override void AfterChildren(BQCollate node, TContext ctx)
		{
			owner.AfterChildrenCollate(node, ctx);
		}

		protected override void EnterNode(BQCollate node, TContext ctx)
		{
			owner.EnterNodeCollate(node, ctx);
		}

		protected override void ExitNode(BQCollate node, TContext ctx)
		{
			owner.ExitNodeCollate(node, ctx);
		}
	}
	#endregion

	#region Nested class ColumnDefinitionListDelegate

	/// <summary>
	/// Routes the five hooks for BQColumnDefinitionList nodes to the provider's
	/// ColumnDefinitionList methods, passing node and ctx through untouched.
	/// </summary>
	class ColumnDefinitionListDelegate : AstDelegate<BQColumnDefinitionList, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public ColumnDefinitionListDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQColumnDefinitionList node, TContext ctx)
		{
			owner.VisitColumnDefinitionList(node, ctx);
		}

		protected override void BeforeChildren(BQColumnDefinitionList node, TContext ctx)
		{
			owner.BeforeChildrenColumnDefinitionList(node, ctx);
		}

		protected override void AfterChildren(BQColumnDefinitionList node, TContext ctx)
		{
			owner.AfterChildrenColumnDefinitionList(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode are separate overrides from BeforeChildren and AfterChildren. The
		/// provider therefore receives four distinct phase calls for a column definition list, plus
		/// Visit, and can act in any of them.
		/// </summary>
		protected override void EnterNode(BQColumnDefinitionList node, TContext ctx)
		{
			owner.EnterNodeColumnDefinitionList(node, ctx);
		}

		protected override void ExitNode(BQColumnDefinitionList node, TContext ctx)
		{
			owner.ExitNodeColumnDefinitionList(node, ctx);
		}
	}
	#endregion

	#region Nested class ConstraintNameDefinitionDelegate

	/// <summary>
	/// Forwards BQConstraintNameDefinition hooks to the provider's ConstraintNameDefinition
	/// methods. Like its siblings, it keeps only the owner reference.
	/// </summary>
	class ConstraintNameDefinitionDelegate : AstDelegate<BQConstraintNameDefinition, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public ConstraintNameDefinitionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQConstraintNameDefinition node, TContext ctx)
		{
			owner.VisitConstraintNameDefinition(node, ctx);
		}

		protected override void BeforeChildren(BQConstraintNameDefinition node, TContext ctx)
		{
			owner.BeforeChildrenConstraintNameDefinition(node, ctx);
		}

		protected override void AfterChildren(BQConstraintNameDefinition node, TContext ctx)
		{
			owner.AfterChildrenConstraintNameDefinition(node, ctx);
		}

		protected override void EnterNode(BQConstraintNameDefinition node, TContext ctx)
		{
			owner.EnterNodeConstraintNameDefinition(node, ctx);
		}

		protected override void ExitNode(BQConstraintNameDefinition node, TContext ctx)
		{
			owner.ExitNodeConstraintNameDefinition(node, ctx);
		}
	}
	#endregion

	#region Nested class DefaultCollateDelegate

	/// <summary>
	/// Kept apart from CollateDelegate because it is bound to a different node type,
	/// BQDefaultCollate. Its calls go to the DefaultCollate methods, so handling of one collation
	/// form does not affect the other.
	/// </summary>
	class DefaultCollateDelegate : AstDelegate<BQDefaultCollate, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public DefaultCollateDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQDefaultCollate node, TContext ctx)
		{
			owner.VisitDefaultCollate(node, ctx);
		}

		protected override void BeforeChildren(BQDefaultCollate node, TContext ctx)
		{
			owner.BeforeChildrenDefaultCollate(node, ctx);
		}

		protected override void AfterChildren(BQDefaultCollate node, TContext ctx)
		{
			owner.AfterChildrenDefaultCollate(node, ctx);
		}

		protected override void EnterNode(BQDefaultCollate node, TContext ctx)
		{
			owner.EnterNodeDefaultCollate(node, ctx);
		}

		protected override void ExitNode(BQDefaultCollate node, TContext ctx)
		{
			owner.ExitNodeDefaultCollate(node, ctx);
		}
	}
	#endregion

	#region Nested class ExceptionConditionDelegate

	/// <summary>
	/// Forwards the hooks of BQExceptionCondition nodes to the provider's ExceptionCondition
	/// methods, one call per hook.
	/// </summary>
	class ExceptionConditionDelegate : AstDelegate<BQExceptionCondition, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public ExceptionConditionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQExceptionCondition node, TContext ctx)
		{
			owner.VisitExceptionCondition(node, ctx);
		}

		protected override void BeforeChildren(BQExceptionCondition node, TContext ctx)
		{
			owner.BeforeChildrenExceptionCondition(node, ctx);
		}

		protected override void AfterChildren(BQExceptionCondition node, TContext ctx)
		{
			owner.AfterChildrenExceptionCondition(node, ctx);
		}

		protected override void EnterNode(BQExceptionCondition node, TContext ctx)
		{
			owner.EnterNodeExceptionCondition(node, ctx);
		}

		protected override void ExitNode(BQExceptionCondition node, TContext ctx)
		{
			owner.ExitNodeExceptionCondition(node, ctx);
		}
	}
	#endregion

	#region Nested class OptionsDelegate

	/// <summary>
	/// Delegate for BQOptions nodes. Its five overrides each pass the node and ctx to the matching
	/// Options method on owner.
	/// </summary>
	class OptionsDelegate : AstDelegate<BQOptions, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public OptionsDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Visit forwards to VisitOptions.
		/// </summary>
		protected override void Visit(BQOptions node, TContext ctx)
		{
			owner.VisitOptions(node, ctx);
		}

		protected override void BeforeChildren(BQOptions node, TContext ctx)
		{
			owner.BeforeChildrenOptions(node, ctx);
		}

		protected override void AfterChildren(BQOptions node, TContext ctx)
		{
			owner.AfterChildrenOptions(node, ctx);
		}

		protected override void EnterNode(BQOptions node, TContext ctx)
		{
			owner.EnterNodeOptions(node, ctx);
		}

		protected override void ExitNode(BQOptions node, TContext ctx)
		{
			owner.ExitNodeOptions(node, ctx);
		}
	}
	#endregion

	#region Nested class PythonLanguageDelegate

	/// <summary>
	/// Delegate for BQPythonLanguage nodes. BQSpecificLanguage has its own delegate below, and each
	/// calls only the provider methods carrying its own node-type name.
	/// </summary>
	class PythonLanguageDelegate : AstDelegate<BQPythonLanguage, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public PythonLanguageDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQPythonLanguage node, TContext ctx)
		{
			owner.VisitPythonLanguage(node, ctx);
		}

		protected override void BeforeChildren(BQPythonLanguage node, TContext ctx)
		{
			owner.BeforeChildrenPythonLanguage(node, ctx);
		}

		protected override void AfterChildren(BQPythonLanguage node, TContext ctx)
		{
			owner.AfterChildrenPythonLanguage(node, ctx);
		}

		protected override void EnterNode(BQPythonLanguage node, TContext ctx)
		{
			owner.EnterNodePythonLanguage(node, ctx);
		}

		protected override void ExitNode(BQPythonLanguage node, TContext ctx)
		{
			owner.ExitNodePythonLanguage(node, ctx);
		}
	}
	#endregion

	#region Nested class SafeCastDelegate

	/// <summary>
	/// Binds BQSafeCast nodes to the provider's SafeCast methods. It is separate from
	/// CastWithFormatDelegate because the generic argument ties each delegate to exactly one node
	/// type.
	/// </summary>
	class SafeCastDelegate : AstDelegate<BQSafeCast, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public SafeCastDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The node is passed as BQSafeCast, so VisitSafeCast can use its members without a type
		/// test.
		/// </summary>
		protected override void Visit(BQSafeCast node, TContext ctx)
		{
			owner.VisitSafeCast(node, ctx);
		}

		protected override void BeforeChildren(BQSafeCast node, TContext ctx)
		{
			owner.BeforeChildrenSafeCast(node, ctx);
		}

		protected override void AfterChildren(BQSafeCast node, TContext ctx)
		{
			owner.AfterChildrenSafeCast(node, ctx);
		}

		protected override void EnterNode(BQSafeCast node, TContext ctx)
		{
			owner.EnterNodeSafeCast(node, ctx);
		}

		protected override void ExitNode(BQSafeCast node, TContext ctx)
		{
			owner.ExitNodeSafeCast(node, ctx);
		}
	}
	#endregion

	#region Nested class SetLocalVariableDelegate

	/// <summary>
	/// Forwards BQSetLocalVariable hooks to the provider's SetLocalVariable methods.
	/// </summary>
	class SetLocalVariableDelegate : AstDelegate<BQSetLocalVariable, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public SetLocalVariableDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// ctx reaches VisitSetLocalVariable as received. If TContext is a value type, the provider
		/// gets a copy, so changes it makes to that copy do not flow back through this call.
		/// </summary>
		protected override void Visit(BQSetLocalVariable node, TContext ctx)
		{
			owner.VisitSetLocalVariable(node, ctx);
		}

		protected override void BeforeChildren(BQSetLocalVariable node, TContext ctx)
		{
			owner.BeforeChildrenSetLocalVariable(node, ctx);
		}

		protected override void AfterChildren(BQSetLocalVariable node, TContext ctx)
		{
			owner.AfterChildrenSetLocalVariable(node, ctx);
		}

		protected override void EnterNode(BQSetLocalVariable node, TContext ctx)
		{
			owner.EnterNodeSetLocalVariable(node, ctx);
		}

		protected override void ExitNode(BQSetLocalVariable node, TContext ctx)
		{
			owner.ExitNodeSetLocalVariable(node, ctx);
		}
	}
	#endregion

	#region Nested class SpecificLanguageDelegate

	/// <summary>
	/// Delegate for BQSpecificLanguage nodes, the sibling of PythonLanguageDelegate. The two share
	/// no provider method.
	/// </summary>
	class SpecificLanguageDelegate : AstDelegate<BQSpecificLanguage, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public SpecificLanguageDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQSpecificLanguage node, TContext ctx)
		{
			owner.VisitSpecificLanguage(node, ctx);
		}

		protected override void BeforeChildren(BQSpecificLanguage node, TContext ctx)
		{
			owner.BeforeChildrenSpecificLanguage(node, ctx);
		}

		protected override void AfterChildren(BQSpecificLanguage node, TContext ctx)
		{
			owner.AfterChildrenSpecificLanguage(node, ctx);
		}

		protected override void EnterNode(BQSpecificLanguage node, TContext ctx)
		{
			owner.EnterNodeSpecificLanguage(node, ctx);
		}

		protected override void ExitNode(BQSpecificLanguage node, TContext ctx)
		{
			owner.ExitNodeSpecificLanguage(node, ctx);
		}
	}
	#endregion

	#region Nested class StatDelegate

	/// <summary>
	/// Forwards the hooks of BQStat nodes to the provider's Stat methods in the same
	/// one-call-per-hook pattern.
	/// </summary>
	class StatDelegate : AstDelegate<BQStat, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public StatDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQStat node, TContext ctx)
		{
			owner.VisitStat(node, ctx);
		}

		protected override void BeforeChildren(BQStat node, TContext ctx)
		{
			owner.BeforeChildrenStat(node, ctx);
		}

		protected override void AfterChildren(BQStat node, TContext ctx)
		{
			owner.AfterChildrenStat(node, ctx);
		}

		protected override void EnterNode(BQStat node, TContext ctx)
		{
			owner.EnterNodeStat(node, ctx);
		}

		protected override void ExitNode(BQStat node, TContext ctx)
		{
			owner.ExitNodeStat(node, ctx);
		}
	}
	#endregion

	#region Nested class SystemVariableNameDelegate

	/// <summary>
	/// Delegate for BQSystemVariableName nodes. Every hook forwards to the provider's
	/// SystemVariableName method of the same phase.
	/// </summary>
	class SystemVariableNameDelegate : AstDelegate<BQSystemVariableName, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public SystemVariableNameDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQSystemVariableName node, TContext ctx)
		{
			owner.VisitSystemVariableName(node, ctx);
		}

		protected override void BeforeChildren(BQSystemVariableName node, TContext ctx)
		{
			owner.BeforeChildrenSystemVariableName(node, ctx);
		}

		protected override void AfterChildren(BQSystemVariableName node, TContext ctx)
		{
			owner.AfterChildrenSystemVariableName(node, ctx);
		}

		protected override void EnterNode(BQSystemVariableName node, TContext ctx)
		{
			owner.EnterNodeSystemVariableName(node, ctx);
		}

		protected override void ExitNode(BQSystemVariableName node, TContext ctx)
		{
			owner.ExitNodeSystemVariableName(node, ctx);
		}
	}
	#endregion

	#region Nested class AggregateParameterDeclarationDelegate

	/// <summary>
	/// Routes BQAggregateParameterDeclaration hooks to the provider's AggregateParameterDeclaration
	/// methods.
	/// </summary>
	class AggregateParameterDeclarationDelegate : AstDelegate<BQAggregateParameterDeclaration, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public AggregateParameterDeclarationDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQAggregateParameterDeclaration node, TContext ctx)
		{
			owner.VisitAggregateParameterDeclaration(node, ctx);
		}

		protected override void BeforeChildren(BQAggregateParameterDeclaration node, TContext ctx)
		{
			owner.BeforeChildrenAggregateParameterDeclaration(node, ctx);
		}

		protected override void AfterChildren(BQAggregateParameterDeclaration node, TContext ctx)
		{
			owner.AfterChildrenAggregateParameterDeclaration(node, ctx);
		}

		protected override void EnterNode(BQAggregateParameterDeclaration node, TContext ctx)
		{
			owner.EnterNodeAggregateParameterDeclaration(node, ctx);
		}

		protected override void ExitNode(BQAggregateParameterDeclaration node, TContext ctx)
		{
			owner.ExitNodeAggregateParameterDeclaration(node, ctx);
		}
	}
	#endregion

	#region Nested class AggregateStartOptionDelegate

	/// <summary>
	/// Delegate for BQAggregateStartOption nodes. It follows the same pattern as
	/// TableStartOptionDelegate below but calls a different set of provider methods.
	/// </summary>
	class AggregateStartOptionDelegate : AstDelegate<BQAggregateStartOption, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public AggregateStartOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQAggregateStartOption node, TContext ctx)
		{
			owner.VisitAggregateStartOption(node, ctx);
		}

		protected override void BeforeChildren(BQAggregateStartOption node, TContext ctx)
		{
			owner.BeforeChildrenAggregateStartOption(node, ctx);
		}

		protected override void AfterChildren(BQAggregateStartOption node, TContext ctx)
		{
			owner.AfterChildrenAggregateStartOption(node, ctx);
		}

		protected override void EnterNode(BQAggregateStartOption node, TContext ctx)
		{
			owner.EnterNodeAggregateStartOption(node, ctx);
		}

		protected override void ExitNode(BQAggregateStartOption node, TContext ctx)
		{
			owner.ExitNodeAggregateStartOption(node, ctx);
		}
	}
	#endregion

	#region Nested class ConnectionClauseDelegate

	/// <summary>
	/// Forwards BQConnectionClause hooks to the provider's ConnectionClause methods.
	/// </summary>
	class ConnectionClauseDelegate : AstDelegate<BQConnectionClause, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public ConnectionClauseDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQConnectionClause node, TContext ctx)
		{
			owner.VisitConnectionClause(node, ctx);
		}

		protected override void BeforeChildren(BQConnectionClause node, TContext ctx)
		{
			owner.BeforeChildrenConnectionClause(node, ctx);
		}

		protected override void AfterChildren(BQConnectionClause node, TContext ctx)
		{
			owner.AfterChildrenConnectionClause(node, ctx);
		}

		protected override void EnterNode(BQConnectionClause node, TContext ctx)
		{
			owner.EnterNodeConnectionClause(node, ctx);
		}

		protected override void ExitNode(BQConnectionClause node, TContext ctx)
		{
			owner.ExitNodeConnectionClause(node, ctx);
		}
	}
	#endregion

	#region Nested class CreateFunctionDelegate

	/// <summary>
	/// Delegate for BQCreateFunction nodes. The delegates for BQRemoteFunction, BQReturnsTable and
	/// BQRoutineBodyExpr follow. Each handles only its own node type, so a walk over a function
	/// definition reaches several delegates, one per node kind it meets.
	/// </summary>
	class CreateFunctionDelegate : AstDelegate<BQCreateFunction, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public CreateFunctionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Visit passes the create-function node to VisitCreateFunction. Whatever happens to its
		/// child nodes is decided outside this override.
		/// </summary>
		protected override void Visit(BQCreateFunction node, TContext ctx)
		{
			owner.VisitCreateFunction(node, ctx);
		}

		protected override void BeforeChildren(BQCreateFunction node, TContext ctx)
		{
			owner.BeforeChildrenCreateFunction(node, ctx);
		}

		protected override void AfterChildren(BQCreateFunction node, TContext ctx)
		{
			owner.AfterChildrenCreateFunction(node, ctx);
		}

		protected override void EnterNode(BQCreateFunction node, TContext ctx)
		{
			owner.EnterNodeCreateFunction(node, ctx);
		}

		protected override void ExitNode(BQCreateFunction node, TContext ctx)
		{
			owner.ExitNodeCreateFunction(node, ctx);
		}
	}
	#endregion

	#region Nested class RemoteFunctionDelegate

	/// <summary>
	/// Forwards BQRemoteFunction hooks to the provider's RemoteFunction methods.
	/// </summary>
	class RemoteFunctionDelegate : AstDelegate<BQRemoteFunction, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public RemoteFunctionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQRemoteFunction node, TContext ctx)
		{
			owner.VisitRemoteFunction(node, ctx);
		}

		protected override void BeforeChildren(BQRemoteFunction node, TContext ctx)
		{
			owner.BeforeChildrenRemoteFunction(node, ctx);
		}

		protected override void AfterChildren(BQRemoteFunction node, TContext ctx)
		{
			owner.AfterChildrenRemoteFunction(node, ctx);
		}

		protected override void EnterNode(BQRemoteFunction node, TContext ctx)
		{
			owner.EnterNodeRemoteFunction(node, ctx);
		}

		protected override void ExitNode(BQRemoteFunction node, TContext ctx)
		{
			owner.ExitNodeRemoteFunction(node, ctx);
		}
	}
	#endregion

	#region Nested class ReturnsTableDelegate

	/// <summary>
	/// Delegate for BQReturnsTable nodes, forwarding to the provider's ReturnsTable methods.
	/// </summary>
	class ReturnsTableDelegate : AstDelegate<BQReturnsTable, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public ReturnsTableDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQReturnsTable node, TContext ctx)
		{
			owner.VisitReturnsTable(node, ctx);
		}

		protected override void BeforeChildren(BQReturnsTable node, TContext ctx)
		{
			owner.BeforeChildrenReturnsTable(node, ctx);
		}

		protected override void AfterChildren(BQReturnsTable node, TContext ctx)
		{
			owner.AfterChildrenReturnsTable(node, ctx);
		}

		protected override void EnterNode(BQReturnsTable node, TContext ctx)
		{
			owner.EnterNodeReturnsTable(node, ctx);
		}

		protected override void ExitNode(BQReturnsTable node, TContext ctx)
		{
			owner.ExitNodeReturnsTable(node, ctx);
		}
	}
	#endregion

	#region Nested class RoutineBodyExprDelegate

	/// <summary>
	/// Delegate for BQRoutineBodyExpr nodes, forwarding each hook to the provider's RoutineBodyExpr
	/// method of the same phase.
	/// </summary>
	class RoutineBodyExprDelegate : AstDelegate<BQRoutineBodyExpr, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public RoutineBodyExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQRoutineBodyExpr node, TContext ctx)
		{
			owner.VisitRoutineBodyExpr(node, ctx);
		}

		protected override void BeforeChildren(BQRoutineBodyExpr node, TContext ctx)
		{
			owner.BeforeChildrenRoutineBodyExpr(node, ctx);
		}

		protected override void AfterChildren(BQRoutineBodyExpr node, TContext ctx)
		{
			owner.AfterChildrenRoutineBodyExpr(node, ctx);
		}

		protected override void EnterNode(BQRoutineBodyExpr node, TContext ctx)
		{
			owner.EnterNodeRoutineBodyExpr(node, ctx);
		}

		protected override void ExitNode(BQRoutineBodyExpr node, TContext ctx)
		{
			owner.ExitNodeRoutineBodyExpr(node, ctx);
		}
	}
	#endregion

	#region Nested class TableStartOptionDelegate

	/// <summary>
	/// Forwards BQTableStartOption hooks to the provider's TableStartOption methods, in parallel
	/// with AggregateStartOptionDelegate.
	/// </summary>
	class TableStartOptionDelegate : AstDelegate<BQTableStartOption, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public TableStartOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQTableStartOption node, TContext ctx)
		{
			owner.VisitTableStartOption(node, ctx);
		}

		protected override void BeforeChildren(BQTableStartOption node, TContext ctx)
		{
			owner.BeforeChildrenTableStartOption(node, ctx);
		}

		protected override void AfterChildren(BQTableStartOption node, TContext ctx)
		{
			owner.AfterChildrenTableStartOption(node, ctx);
		}

		protected override void EnterNode(BQTableStartOption node, TContext ctx)
		{
			owner.EnterNodeTableStartOption(node, ctx);
		}

		protected override void ExitNode(BQTableStartOption node, TContext ctx)
		{
			owner.ExitNodeTableStartOption(node, ctx);
		}
	}
	#endregion

	#region Nested class MaterializedViewClusterByDelegate

	/// <summary>
	/// Delegate for BQMaterializedViewClusterBy nodes. The partition-by clause has its own delegate
	/// next, so the two clauses reach distinct provider methods.
	/// </summary>
	class MaterializedViewClusterByDelegate : AstDelegate<BQMaterializedViewClusterBy, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public MaterializedViewClusterByDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQMaterializedViewClusterBy node, TContext ctx)
		{
			owner.VisitMaterializedViewClusterBy(node, ctx);
		}

		protected override void BeforeChildren(BQMaterializedViewClusterBy node, TContext ctx)
		{
			owner.BeforeChildrenMaterializedViewClusterBy(node, ctx);
		}

		protected override void AfterChildren(BQMaterializedViewClusterBy node, TContext ctx)
		{
			owner.AfterChildrenMaterializedViewClusterBy(node, ctx);
		}

		protected override void EnterNode(BQMaterializedViewClusterBy node, TContext ctx)
		{
			owner.EnterNodeMaterializedViewClusterBy(node, ctx);
		}

		protected override void ExitNode(BQMaterializedViewClusterBy node, TContext ctx)
		{
			owner.ExitNodeMaterializedViewClusterBy(node, ctx);
		}
	}
	#endregion

	#region Nested class MaterializedViewPartitionByDelegate

	/// <summary>
	/// Forwards BQMaterializedViewPartitionBy hooks to the provider's MaterializedViewPartitionBy
	/// methods.
	/// </summary>
	class MaterializedViewPartitionByDelegate : AstDelegate<BQMaterializedViewPartitionBy, TContext>
	{
		private readonly BQDelegateProvider<TContext> owner;
		public MaterializedViewPartitionByDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(BQMaterializedViewPartitionBy node, TContext ctx)
		{
			owner.VisitMaterializedViewPartitionBy(node, ctx);
		}

		protected override void BeforeChildren(BQMaterializedViewPartitionBy node, TContext ctx)
		{
			owner.BeforeChildrenMaterializedViewPartitionBy(node, ctx);
		}

		protected override void AfterChildren(BQMaterializedViewPartitionBy node, TContext ctx)
		{
			owner.AfterChildrenMaterializedViewPartitionBy(node, ctx);
		}

		protected override void EnterNode(BQMaterializedViewPartitionBy node, TContext ctx)
		{
			owner.EnterNodeMaterializedViewPartitionBy(node, ctx);
		}

		protected override void ExitNode(BQMaterializedViewPartitionBy node, TContext ctx)
		{
			owner.ExitNodeMaterializedViewPartitionBy(node, ctx);
		}
	}
	#endregion

	#region Nested class SnapshotTableScopeDelegate

	partial class SnapshotTableScopeDelegate : AstDelegate<BQSnapshotTableScope, TContext>
	{
		/// <summary>
		/// Holds the provider for BQSnapshotTableScope nodes. As in the other delegates, it is set
		/// once by the constructor and not checked for null.
		/// </summary>
		private readonly BQDelegateProvider<TContext> owner;
		/// <summary>
		/// The constructor follows the same pattern as the other delegates: the request goes to
		/// AstDelegate, then owner is stored. No hook override appears in this declaration.
		/// </summary>
		public SnapshotTableScopeDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

	}
	#endregion

}
