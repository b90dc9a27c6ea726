/*
 * Gives each of a set of syntax-tree node types its own small delegate class for the visitor
 * framework. Every delegate derives from AstDelegate for exactly one node type and keeps a
 * reference to the TdsDelegateProvider that built it. It passes each of its five hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) to the provider method whose name joins the
 * hook name and the node type name. The node and context go through unchanged, and no delegate
 * stores anything beyond its owner, so any state the hooks read or change lives on the owner or
 * inside ctx. The AstDelegate base, built from a VisitorRequest, decides when each hook runs.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using static Zenletia.Common.Tools.DelegateProviderBase;

	using Miberia.T12Data.Sql.Ast;
	
	public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
	{
		
		/// <summary>
		/// Binds TdsTptGenericOperatorSpecification nodes to the provider. Because the class is
		/// private and nested, only TdsDelegateProvider code can create it. TContext is the
		/// provider's own type parameter, so the ctx each hook receives has the exact type the
		/// owner's methods expect.
		/// </summary>
		private class TptGenericOperatorSpecificationDelegate : AstDelegate<TdsTptGenericOperatorSpecification, TContext>
		{
			/// <summary>
			/// The provider that every hook calls. It is readonly, so it stays fixed for the
			/// delegate's lifetime. No override checks it for null, so a delegate built with a null
			/// owner throws NullReferenceException on its first hook call rather than at
			/// construction.
			/// </summary>
			readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base unchanged before the body runs. The only
			/// thing this class adds is the owner reference.
			/// </summary>
			public TptGenericOperatorSpecificationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Sends the visit of one TdsTptGenericOperatorSpecification to the owner with the same
			/// node and ctx objects. The method returns nothing, so any outcome has to be recorded
			/// in ctx or on the owner.
			/// </summary>
			protected override void Visit(TdsTptGenericOperatorSpecification node, TContext ctx)
			{
				owner.VisitTptGenericOperatorSpecification(node, ctx);
			}

			/// <summary>
			/// The five overrides differ only in which owner method they call. If the matching
			/// owner method is renamed or its parameters change, this class must be updated in step
			/// or it no longer compiles.
			/// </summary>
			protected override void BeforeChildren(TdsTptGenericOperatorSpecification node, TContext ctx)
			{
				owner.BeforeChildrenTptGenericOperatorSpecification(node, ctx);
			}

			/// <summary>
			/// Mirrors BeforeChildren for the point after the children, handing over the same node
			/// and context.
			/// </summary>
			protected override void AfterChildren(TdsTptGenericOperatorSpecification node, TContext ctx)
			{
				owner.AfterChildrenTptGenericOperatorSpecification(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode are separate hooks from Visit. The base class chooses when
			/// each one fires; this class only makes sure each reaches its namesake on the owner.
			/// </summary>
			protected override void EnterNode(TdsTptGenericOperatorSpecification node, TContext ctx)
			{
				owner.EnterNodeTptGenericOperatorSpecification(node, ctx);
			}

			/// <summary>
			/// Completes the set of five, so the owner sees every hook for this node type.
			/// </summary>
			protected override void ExitNode(TdsTptGenericOperatorSpecification node, TContext ctx)
			{
				owner.ExitNodeTptGenericOperatorSpecification(node, ctx);
			}
		}

		/// <summary>
		/// Relays the hooks for TdsTptInsertTableName nodes. It follows the same pattern: one
		/// readonly owner and five one-line forwards.
		/// </summary>
		private class TptInsertTableNameDelegate : AstDelegate<TdsTptInsertTableName, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// Keeps the owner so each later hook call can reach the provider's InsertTableName
			/// methods.
			/// </summary>
			public TptInsertTableNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node passes by reference, so changes the owner makes to it are seen by whatever
			/// walks the tree next.
			/// </summary>
			protected override void Visit(TdsTptInsertTableName node, TContext ctx)
			{
				owner.VisitTptInsertTableName(node, ctx);
			}

			protected override void BeforeChildren(TdsTptInsertTableName node, TContext ctx)
			{
				owner.BeforeChildrenTptInsertTableName(node, ctx);
			}

			protected override void AfterChildren(TdsTptInsertTableName node, TContext ctx)
			{
				owner.AfterChildrenTptInsertTableName(node, ctx);
			}

			protected override void EnterNode(TdsTptInsertTableName node, TContext ctx)
			{
				owner.EnterNodeTptInsertTableName(node, ctx);
			}

			protected override void ExitNode(TdsTptInsertTableName node, TContext ctx)
			{
				owner.ExitNodeTptInsertTableName(node, ctx);
			}
		}

		/// <summary>
		/// Relays every hook for TdsTptMarkIgnore nodes to the owner methods ending in
		/// TptMarkIgnore. The delegate decides nothing on its own.
		/// </summary>
		private class TptMarkIgnoreDelegate : AstDelegate<TdsTptMarkIgnore, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptMarkIgnoreDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Only forwards. Whatever a TdsTptMarkIgnore visit should do is decided entirely by
			/// VisitTptMarkIgnore on the owner.
			/// </summary>
			protected override void Visit(TdsTptMarkIgnore node, TContext ctx)
			{
				owner.VisitTptMarkIgnore(node, ctx);
			}

			protected override void BeforeChildren(TdsTptMarkIgnore node, TContext ctx)
			{
				owner.BeforeChildrenTptMarkIgnore(node, ctx);
			}

			protected override void AfterChildren(TdsTptMarkIgnore node, TContext ctx)
			{
				owner.AfterChildrenTptMarkIgnore(node, ctx);
			}

			protected override void EnterNode(TdsTptMarkIgnore node, TContext ctx)
			{
				owner.EnterNodeTptMarkIgnore(node, ctx);
			}

			protected override void ExitNode(TdsTptMarkIgnore node, TContext ctx)
			{
				owner.ExitNodeTptMarkIgnore(node, ctx);
			}
		}

		/// <summary>
		/// Connects TdsTptMetadata nodes to the owner's Metadata hook methods, keeping no state
		/// other than the owner reference.
		/// </summary>
		private class TptMetadataDelegate : AstDelegate<TdsTptMetadata, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptMetadataDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visited TdsTptMetadata and its context straight to VisitTptMetadata.
			/// </summary>
			protected override void Visit(TdsTptMetadata node, TContext ctx)
			{
				owner.VisitTptMetadata(node, ctx);
			}

			protected override void BeforeChildren(TdsTptMetadata node, TContext ctx)
			{
				owner.BeforeChildrenTptMetadata(node, ctx);
			}

			protected override void AfterChildren(TdsTptMetadata node, TContext ctx)
			{
				owner.AfterChildrenTptMetadata(node, ctx);
			}

			protected override void EnterNode(TdsTptMetadata node, TContext ctx)
			{
				owner.EnterNodeTptMetadata(node, ctx);
			}

			protected override void ExitNode(TdsTptMetadata node, TContext ctx)
			{
				owner.ExitNodeTptMetadata(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptMetadataOrUsingExtension. This node type has its own delegate
		/// class, separate from the TdsTptMetadata one, and calls its own set of owner methods.
		/// </summary>
		private class TptMetadataOrUsingExtensionDelegate : AstDelegate<TdsTptMetadataOrUsingExtension, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptMetadataOrUsingExtensionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitTptMetadataOrUsingExtension, passing node and ctx through
			/// unchanged.
			/// </summary>
			protected override void Visit(TdsTptMetadataOrUsingExtension node, TContext ctx)
			{
				owner.VisitTptMetadataOrUsingExtension(node, ctx);
			}

			protected override void BeforeChildren(TdsTptMetadataOrUsingExtension node, TContext ctx)
			{
				owner.BeforeChildrenTptMetadataOrUsingExtension(node, ctx);
			}

			protected override void AfterChildren(TdsTptMetadataOrUsingExtension node, TContext ctx)
			{
				owner.AfterChildrenTptMetadataOrUsingExtension(node, ctx);
			}

			protected override void EnterNode(TdsTptMetadataOrUsingExtension node, TContext ctx)
			{
				owner.EnterNodeTptMetadataOrUsingExtension(node, ctx);
			}

			protected override void ExitNode(TdsTptMetadataOrUsingExtension node, TContext ctx)
			{
				owner.ExitNodeTptMetadataOrUsingExtension(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptNullDatatype nodes. Each hook reaches the owner method of the same
		/// hook name followed by TptNullDatatype.
		/// </summary>
		private class TptNullDatatypeDelegate : AstDelegate<TdsTptNullDatatype, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptNullDatatypeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A visit of this node type runs only the owner's VisitTptNullDatatype; nothing else
			/// happens here.
			/// </summary>
			protected override void Visit(TdsTptNullDatatype node, TContext ctx)
			{
				owner.VisitTptNullDatatype(node, ctx);
			}

			protected override void BeforeChildren(TdsTptNullDatatype node, TContext ctx)
			{
				owner.BeforeChildrenTptNullDatatype(node, ctx);
			}

			protected override void AfterChildren(TdsTptNullDatatype node, TContext ctx)
			{
				owner.AfterChildrenTptNullDatatype(node, ctx);
			}

			protected override void EnterNode(TdsTptNullDatatype node, TContext ctx)
			{
				owner.EnterNodeTptNullDatatype(node, ctx);
			}

			protected override void ExitNode(TdsTptNullDatatype node, TContext ctx)
			{
				owner.ExitNodeTptNullDatatype(node, ctx);
			}
		}

		/// <summary>
		/// Relays the five hooks for TdsTptNullPredicate nodes to the owner.
		/// </summary>
		private class TptNullPredicateDelegate : AstDelegate<TdsTptNullPredicate, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptNullPredicateDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Hands the TdsTptNullPredicate node and ctx to VisitTptNullPredicate.
			/// </summary>
			protected override void Visit(TdsTptNullPredicate node, TContext ctx)
			{
				owner.VisitTptNullPredicate(node, ctx);
			}

			protected override void BeforeChildren(TdsTptNullPredicate node, TContext ctx)
			{
				owner.BeforeChildrenTptNullPredicate(node, ctx);
			}

			protected override void AfterChildren(TdsTptNullPredicate node, TContext ctx)
			{
				owner.AfterChildrenTptNullPredicate(node, ctx);
			}

			protected override void EnterNode(TdsTptNullPredicate node, TContext ctx)
			{
				owner.EnterNodeTptNullPredicate(node, ctx);
			}

			protected override void ExitNode(TdsTptNullPredicate node, TContext ctx)
			{
				owner.ExitNodeTptNullPredicate(node, ctx);
			}
		}

		/// <summary>
		/// Connects TdsTptNumericValueExpression nodes to the provider's hook methods for that
		/// type.
		/// </summary>
		private class TptNumericValueExpressionDelegate : AstDelegate<TdsTptNumericValueExpression, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptNumericValueExpressionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit. Any value the owner works out for the expression has to travel
			/// through ctx or the owner, since nothing is returned.
			/// </summary>
			protected override void Visit(TdsTptNumericValueExpression node, TContext ctx)
			{
				owner.VisitTptNumericValueExpression(node, ctx);
			}

			protected override void BeforeChildren(TdsTptNumericValueExpression node, TContext ctx)
			{
				owner.BeforeChildrenTptNumericValueExpression(node, ctx);
			}

			protected override void AfterChildren(TdsTptNumericValueExpression node, TContext ctx)
			{
				owner.AfterChildrenTptNumericValueExpression(node, ctx);
			}

			protected override void EnterNode(TdsTptNumericValueExpression node, TContext ctx)
			{
				owner.EnterNodeTptNumericValueExpression(node, ctx);
			}

			protected override void ExitNode(TdsTptNumericValueExpression node, TContext ctx)
			{
				owner.ExitNodeTptNumericValueExpression(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptOfOperator. The owner reference is set once in the constructor and
		/// read by all five hooks.
		/// </summary>
		private class TptOfOperatorDelegate : AstDelegate<TdsTptOfOperator, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptOfOperatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visit to VisitTptOfOperator.
			/// </summary>
			protected override void Visit(TdsTptOfOperator node, TContext ctx)
			{
				owner.VisitTptOfOperator(node, ctx);
			}

			protected override void BeforeChildren(TdsTptOfOperator node, TContext ctx)
			{
				owner.BeforeChildrenTptOfOperator(node, ctx);
			}

			protected override void AfterChildren(TdsTptOfOperator node, TContext ctx)
			{
				owner.AfterChildrenTptOfOperator(node, ctx);
			}

			protected override void EnterNode(TdsTptOfOperator node, TContext ctx)
			{
				owner.EnterNodeTptOfOperator(node, ctx);
			}

			protected override void ExitNode(TdsTptOfOperator node, TContext ctx)
			{
				owner.ExitNodeTptOfOperator(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptOperatorSpecification. Because the generic argument is the node
		/// type, this class handles only nodes of that type.
		/// </summary>
		private class TptOperatorSpecificationDelegate : AstDelegate<TdsTptOperatorSpecification, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptOperatorSpecificationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitTptOperatorSpecification with the same node and context.
			/// </summary>
			protected override void Visit(TdsTptOperatorSpecification node, TContext ctx)
			{
				owner.VisitTptOperatorSpecification(node, ctx);
			}

			protected override void BeforeChildren(TdsTptOperatorSpecification node, TContext ctx)
			{
				owner.BeforeChildrenTptOperatorSpecification(node, ctx);
			}

			protected override void AfterChildren(TdsTptOperatorSpecification node, TContext ctx)
			{
				owner.AfterChildrenTptOperatorSpecification(node, ctx);
			}

			protected override void EnterNode(TdsTptOperatorSpecification node, TContext ctx)
			{
				owner.EnterNodeTptOperatorSpecification(node, ctx);
			}

			protected override void ExitNode(TdsTptOperatorSpecification node, TContext ctx)
			{
				owner.ExitNodeTptOperatorSpecification(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptOperatorTypeWithSchema nodes, relaying to the matching
		/// OperatorTypeWithSchema methods on the owner.
		/// </summary>
		private class TptOperatorTypeWithSchemaDelegate : AstDelegate<TdsTptOperatorTypeWithSchema, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptOperatorTypeWithSchemaDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node and ctx reach VisitTptOperatorTypeWithSchema unchanged.
			/// </summary>
			protected override void Visit(TdsTptOperatorTypeWithSchema node, TContext ctx)
			{
				owner.VisitTptOperatorTypeWithSchema(node, ctx);
			}

			protected override void BeforeChildren(TdsTptOperatorTypeWithSchema node, TContext ctx)
			{
				owner.BeforeChildrenTptOperatorTypeWithSchema(node, ctx);
			}

			protected override void AfterChildren(TdsTptOperatorTypeWithSchema node, TContext ctx)
			{
				owner.AfterChildrenTptOperatorTypeWithSchema(node, ctx);
			}

			protected override void EnterNode(TdsTptOperatorTypeWithSchema node, TContext ctx)
			{
				owner.EnterNodeTptOperatorTypeWithSchema(node, ctx);
			}

			protected override void ExitNode(TdsTptOperatorTypeWithSchema node, TContext ctx)
			{
				owner.ExitNodeTptOperatorTypeWithSchema(node, ctx);
			}
		}

		/// <summary>
		/// Connects TdsTptOsCommand nodes to the owner. Like every delegate here, it contains no
		/// logic beyond the forwarding call.
		/// </summary>
		private class TptOsCommandDelegate : AstDelegate<TdsTptOsCommand, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptOsCommandDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Relays the visit of a TdsTptOsCommand node to VisitTptOsCommand.
			/// </summary>
			protected override void Visit(TdsTptOsCommand node, TContext ctx)
			{
				owner.VisitTptOsCommand(node, ctx);
			}

			protected override void BeforeChildren(TdsTptOsCommand node, TContext ctx)
			{
				owner.BeforeChildrenTptOsCommand(node, ctx);
			}

			protected override void AfterChildren(TdsTptOsCommand node, TContext ctx)
			{
				owner.AfterChildrenTptOsCommand(node, ctx);
			}

			protected override void EnterNode(TdsTptOsCommand node, TContext ctx)
			{
				owner.EnterNodeTptOsCommand(node, ctx);
			}

			protected override void ExitNode(TdsTptOsCommand node, TContext ctx)
			{
				owner.ExitNodeTptOsCommand(node, ctx);
			}
		}

		/// <summary>
		/// Relays the five hooks for TdsTptOutputSchemaSpec nodes to the provider.
		/// </summary>
		private class TptOutputSchemaSpecDelegate : AstDelegate<TdsTptOutputSchemaSpec, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptOutputSchemaSpecDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitTptOutputSchemaSpec.
			/// </summary>
			protected override void Visit(TdsTptOutputSchemaSpec node, TContext ctx)
			{
				owner.VisitTptOutputSchemaSpec(node, ctx);
			}

			protected override void BeforeChildren(TdsTptOutputSchemaSpec node, TContext ctx)
			{
				owner.BeforeChildrenTptOutputSchemaSpec(node, ctx);
			}

			protected override void AfterChildren(TdsTptOutputSchemaSpec node, TContext ctx)
			{
				owner.AfterChildrenTptOutputSchemaSpec(node, ctx);
			}

			protected override void EnterNode(TdsTptOutputSchemaSpec node, TContext ctx)
			{
				owner.EnterNodeTptOutputSchemaSpec(node, ctx);
			}

			protected override void ExitNode(TdsTptOutputSchemaSpec node, TContext ctx)
			{
				owner.ExitNodeTptOutputSchemaSpec(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptParenthesizedDelimitedTableName. Each hook goes to the owner method
		/// with the same long suffix.
		/// </summary>
		private class TptParenthesizedDelimitedTableNameDelegate : AstDelegate<TdsTptParenthesizedDelimitedTableName, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptParenthesizedDelimitedTableNameDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visit through to VisitTptParenthesizedDelimitedTableName.
			/// </summary>
			protected override void Visit(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
			{
				owner.VisitTptParenthesizedDelimitedTableName(node, ctx);
			}

			protected override void BeforeChildren(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
			{
				owner.BeforeChildrenTptParenthesizedDelimitedTableName(node, ctx);
			}

			protected override void AfterChildren(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
			{
				owner.AfterChildrenTptParenthesizedDelimitedTableName(node, ctx);
			}

			protected override void EnterNode(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
			{
				owner.EnterNodeTptParenthesizedDelimitedTableName(node, ctx);
			}

			protected override void ExitNode(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
			{
				owner.ExitNodeTptParenthesizedDelimitedTableName(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptParenthesizedValueExpression nodes. The owner sees them through
		/// methods separate from those used for TdsTptNumericValueExpression.
		/// </summary>
		private class TptParenthesizedValueExpressionDelegate : AstDelegate<TdsTptParenthesizedValueExpression, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptParenthesizedValueExpressionDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitTptParenthesizedValueExpression with node and ctx as received.
			/// </summary>
			protected override void Visit(TdsTptParenthesizedValueExpression node, TContext ctx)
			{
				owner.VisitTptParenthesizedValueExpression(node, ctx);
			}

			protected override void BeforeChildren(TdsTptParenthesizedValueExpression node, TContext ctx)
			{
				owner.BeforeChildrenTptParenthesizedValueExpression(node, ctx);
			}

			protected override void AfterChildren(TdsTptParenthesizedValueExpression node, TContext ctx)
			{
				owner.AfterChildrenTptParenthesizedValueExpression(node, ctx);
			}

			protected override void EnterNode(TdsTptParenthesizedValueExpression node, TContext ctx)
			{
				owner.EnterNodeTptParenthesizedValueExpression(node, ctx);
			}

			protected override void ExitNode(TdsTptParenthesizedValueExpression node, TContext ctx)
			{
				owner.ExitNodeTptParenthesizedValueExpression(node, ctx);
			}
		}

		private partial class TptFactorDelegate : AstDelegate<TdsTptFactor, TContext>
		{
			/// <summary>
			/// TptFactorDelegate is declared partial. Here it overrides only ExitNode, which sends
			/// the exit of a TdsTptFactor node to ExitNodeTptFactor on the owner with the same node
			/// and context.
			/// </summary>
			protected override void ExitNode(TdsTptFactor node, TContext ctx)
			{
				owner.ExitNodeTptFactor(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptFactorWithSign. It is separate from the TdsTptFactor delegate, so the
		/// owner handles factor nodes with and without a sign through different method sets.
		/// </summary>
		private class TptFactorWithSignDelegate : AstDelegate<TdsTptFactorWithSign, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFactorWithSignDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Relays the visit to VisitTptFactorWithSign.
			/// </summary>
			protected override void Visit(TdsTptFactorWithSign node, TContext ctx)
			{
				owner.VisitTptFactorWithSign(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFactorWithSign node, TContext ctx)
			{
				owner.BeforeChildrenTptFactorWithSign(node, ctx);
			}

			protected override void AfterChildren(TdsTptFactorWithSign node, TContext ctx)
			{
				owner.AfterChildrenTptFactorWithSign(node, ctx);
			}

			protected override void EnterNode(TdsTptFactorWithSign node, TContext ctx)
			{
				owner.EnterNodeTptFactorWithSign(node, ctx);
			}

			protected override void ExitNode(TdsTptFactorWithSign node, TContext ctx)
			{
				owner.ExitNodeTptFactorWithSign(node, ctx);
			}
		}

		/// <summary>
		/// Connects TdsTptFastExportOutmod nodes to the owner's FastExportOutmod hook methods.
		/// </summary>
		private class TptFastExportOutmodDelegate : AstDelegate<TdsTptFastExportOutmod, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFastExportOutmodDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit of this node type to VisitTptFastExportOutmod.
			/// </summary>
			protected override void Visit(TdsTptFastExportOutmod node, TContext ctx)
			{
				owner.VisitTptFastExportOutmod(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFastExportOutmod node, TContext ctx)
			{
				owner.BeforeChildrenTptFastExportOutmod(node, ctx);
			}

			protected override void AfterChildren(TdsTptFastExportOutmod node, TContext ctx)
			{
				owner.AfterChildrenTptFastExportOutmod(node, ctx);
			}

			protected override void EnterNode(TdsTptFastExportOutmod node, TContext ctx)
			{
				owner.EnterNodeTptFastExportOutmod(node, ctx);
			}

			protected override void ExitNode(TdsTptFastExportOutmod node, TContext ctx)
			{
				owner.ExitNodeTptFastExportOutmod(node, ctx);
			}
		}

		/// <summary>
		/// Relays the hooks for TdsTptFastloadInmod nodes, one call per hook to the owner.
		/// </summary>
		private class TptFastloadInmodDelegate : AstDelegate<TdsTptFastloadInmod, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFastloadInmodDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Hands the node and ctx to VisitTptFastloadInmod.
			/// </summary>
			protected override void Visit(TdsTptFastloadInmod node, TContext ctx)
			{
				owner.VisitTptFastloadInmod(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFastloadInmod node, TContext ctx)
			{
				owner.BeforeChildrenTptFastloadInmod(node, ctx);
			}

			protected override void AfterChildren(TdsTptFastloadInmod node, TContext ctx)
			{
				owner.AfterChildrenTptFastloadInmod(node, ctx);
			}

			protected override void EnterNode(TdsTptFastloadInmod node, TContext ctx)
			{
				owner.EnterNodeTptFastloadInmod(node, ctx);
			}

			protected override void ExitNode(TdsTptFastloadInmod node, TContext ctx)
			{
				owner.ExitNodeTptFastloadInmod(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptFilterInputOutput, relaying to the owner methods with the
		/// FilterInputOutput suffix.
		/// </summary>
		private class TptFilterInputOutputDelegate : AstDelegate<TdsTptFilterInputOutput, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFilterInputOutputDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit unchanged to VisitTptFilterInputOutput.
			/// </summary>
			protected override void Visit(TdsTptFilterInputOutput node, TContext ctx)
			{
				owner.VisitTptFilterInputOutput(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFilterInputOutput node, TContext ctx)
			{
				owner.BeforeChildrenTptFilterInputOutput(node, ctx);
			}

			protected override void AfterChildren(TdsTptFilterInputOutput node, TContext ctx)
			{
				owner.AfterChildrenTptFilterInputOutput(node, ctx);
			}

			protected override void EnterNode(TdsTptFilterInputOutput node, TContext ctx)
			{
				owner.EnterNodeTptFilterInputOutput(node, ctx);
			}

			protected override void ExitNode(TdsTptFilterInputOutput node, TContext ctx)
			{
				owner.ExitNodeTptFilterInputOutput(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptFromSelect nodes. TdsTptFromTable and TdsTptFromTableOrSelect
		/// each have their own delegate below.
		/// </summary>
		private class TptFromSelectDelegate : AstDelegate<TdsTptFromSelect, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFromSelectDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Sends the visit to VisitTptFromSelect.
			/// </summary>
			protected override void Visit(TdsTptFromSelect node, TContext ctx)
			{
				owner.VisitTptFromSelect(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFromSelect node, TContext ctx)
			{
				owner.BeforeChildrenTptFromSelect(node, ctx);
			}

			protected override void AfterChildren(TdsTptFromSelect node, TContext ctx)
			{
				owner.AfterChildrenTptFromSelect(node, ctx);
			}

			protected override void EnterNode(TdsTptFromSelect node, TContext ctx)
			{
				owner.EnterNodeTptFromSelect(node, ctx);
			}

			protected override void ExitNode(TdsTptFromSelect node, TContext ctx)
			{
				owner.ExitNodeTptFromSelect(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptFromTable nodes, kept separate from the FromSelect and
		/// FromTableOrSelect delegates.
		/// </summary>
		private class TptFromTableDelegate : AstDelegate<TdsTptFromTable, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFromTableDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitTptFromTable.
			/// </summary>
			protected override void Visit(TdsTptFromTable node, TContext ctx)
			{
				owner.VisitTptFromTable(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFromTable node, TContext ctx)
			{
				owner.BeforeChildrenTptFromTable(node, ctx);
			}

			protected override void AfterChildren(TdsTptFromTable node, TContext ctx)
			{
				owner.AfterChildrenTptFromTable(node, ctx);
			}

			protected override void EnterNode(TdsTptFromTable node, TContext ctx)
			{
				owner.EnterNodeTptFromTable(node, ctx);
			}

			protected override void ExitNode(TdsTptFromTable node, TContext ctx)
			{
				owner.ExitNodeTptFromTable(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptFromTableOrSelect. Even though its name spans the two forms, it
		/// calls only its own FromTableOrSelect owner methods, not those of the other two
		/// delegates.
		/// </summary>
		private class TptFromTableOrSelectDelegate : AstDelegate<TdsTptFromTableOrSelect, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptFromTableOrSelectDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visit to VisitTptFromTableOrSelect.
			/// </summary>
			protected override void Visit(TdsTptFromTableOrSelect node, TContext ctx)
			{
				owner.VisitTptFromTableOrSelect(node, ctx);
			}

			protected override void BeforeChildren(TdsTptFromTableOrSelect node, TContext ctx)
			{
				owner.BeforeChildrenTptFromTableOrSelect(node, ctx);
			}

			protected override void AfterChildren(TdsTptFromTableOrSelect node, TContext ctx)
			{
				owner.AfterChildrenTptFromTableOrSelect(node, ctx);
			}

			protected override void EnterNode(TdsTptFromTableOrSelect node, TContext ctx)
			{
				owner.EnterNodeTptFromTableOrSelect(node, ctx);
			}

			protected override void ExitNode(TdsTptFromTableOrSelect node, TContext ctx)
			{
				owner.ExitNodeTptFromTableOrSelect(node, ctx);
			}
		}

		/// <summary>
		/// Connects TdsTptInsertFor nodes to the owner, separate from the TdsTptInsertTableName
		/// delegate above.
		/// </summary>
		private class TptInsertForDelegate : AstDelegate<TdsTptInsertFor, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptInsertForDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitTptInsertFor.
			/// </summary>
			protected override void Visit(TdsTptInsertFor node, TContext ctx)
			{
				owner.VisitTptInsertFor(node, ctx);
			}

			protected override void BeforeChildren(TdsTptInsertFor node, TContext ctx)
			{
				owner.BeforeChildrenTptInsertFor(node, ctx);
			}

			protected override void AfterChildren(TdsTptInsertFor node, TContext ctx)
			{
				owner.AfterChildrenTptInsertFor(node, ctx);
			}

			protected override void EnterNode(TdsTptInsertFor node, TContext ctx)
			{
				owner.EnterNodeTptInsertFor(node, ctx);
			}

			protected override void ExitNode(TdsTptInsertFor node, TContext ctx)
			{
				owner.ExitNodeTptInsertFor(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptIntegerAttributeDeclaration nodes, relaying all five hooks.
		/// </summary>
		private class TptIntegerAttributeDeclarationDelegate : AstDelegate<TdsTptIntegerAttributeDeclaration, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptIntegerAttributeDeclarationDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Relays the visit to VisitTptIntegerAttributeDeclaration.
			/// </summary>
			protected override void Visit(TdsTptIntegerAttributeDeclaration node, TContext ctx)
			{
				owner.VisitTptIntegerAttributeDeclaration(node, ctx);
			}

			protected override void BeforeChildren(TdsTptIntegerAttributeDeclaration node, TContext ctx)
			{
				owner.BeforeChildrenTptIntegerAttributeDeclaration(node, ctx);
			}

			protected override void AfterChildren(TdsTptIntegerAttributeDeclaration node, TContext ctx)
			{
				owner.AfterChildrenTptIntegerAttributeDeclaration(node, ctx);
			}

			protected override void EnterNode(TdsTptIntegerAttributeDeclaration node, TContext ctx)
			{
				owner.EnterNodeTptIntegerAttributeDeclaration(node, ctx);
			}

			protected override void ExitNode(TdsTptIntegerAttributeDeclaration node, TContext ctx)
			{
				owner.ExitNodeTptIntegerAttributeDeclaration(node, ctx);
			}
		}

		/// <summary>
		/// Relays hooks for TdsTptMacroCharsetOrDeffered. The owner methods carry the same
		/// spelling, so the two names must stay identical for the calls to resolve.
		/// </summary>
		private class TptMacroCharsetOrDefferedDelegate : AstDelegate<TdsTptMacroCharsetOrDeffered, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptMacroCharsetOrDefferedDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the visit to VisitTptMacroCharsetOrDeffered.
			/// </summary>
			protected override void Visit(TdsTptMacroCharsetOrDeffered node, TContext ctx)
			{
				owner.VisitTptMacroCharsetOrDeffered(node, ctx);
			}

			protected override void BeforeChildren(TdsTptMacroCharsetOrDeffered node, TContext ctx)
			{
				owner.BeforeChildrenTptMacroCharsetOrDeffered(node, ctx);
			}

			protected override void AfterChildren(TdsTptMacroCharsetOrDeffered node, TContext ctx)
			{
				owner.AfterChildrenTptMacroCharsetOrDeffered(node, ctx);
			}

			protected override void EnterNode(TdsTptMacroCharsetOrDeffered node, TContext ctx)
			{
				owner.EnterNodeTptMacroCharsetOrDeffered(node, ctx);
			}

			protected override void ExitNode(TdsTptMacroCharsetOrDeffered node, TContext ctx)
			{
				owner.ExitNodeTptMacroCharsetOrDeffered(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for TdsTptMultiloadInmod nodes, built the same way as the FastloadInmod and
		/// FastExportOutmod delegates but calling its own owner methods.
		/// </summary>
		private class TptMultiloadInmodDelegate : AstDelegate<TdsTptMultiloadInmod, TContext>
		{
			readonly TdsDelegateProvider<TContext> owner;

			public TptMultiloadInmodDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the visit of a TdsTptMultiloadInmod node to VisitTptMultiloadInmod.
			/// </summary>
			protected override void Visit(TdsTptMultiloadInmod node, TContext ctx)
			{
				owner.VisitTptMultiloadInmod(node, ctx);
			}

			protected override void BeforeChildren(TdsTptMultiloadInmod node, TContext ctx)
			{
				owner.BeforeChildrenTptMultiloadInmod(node, ctx);
			}

			protected override void AfterChildren(TdsTptMultiloadInmod node, TContext ctx)
			{
				owner.AfterChildrenTptMultiloadInmod(node, ctx);
			}

			protected override void EnterNode(TdsTptMultiloadInmod node, TContext ctx)
			{
				owner.EnterNodeTptMultiloadInmod(node, ctx);
			}

			/// <summary>
			/// The last hook of the last delegate. As in every class here, exit goes only to the
			/// owner's ExitNode method for this node type.
			/// </summary>
			protected override void ExitNode(TdsTptMultiloadInmod node, TContext ctx)
			{
				owner.ExitNodeTptMultiloadInmod(node, ctx);
			}
		}
	}
}
