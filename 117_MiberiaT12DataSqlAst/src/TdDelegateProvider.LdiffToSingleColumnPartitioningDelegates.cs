/*
 * Routes tree-walk hook calls for one group of node types to methods on the enclosing provider.
 * Each nested private class binds one node type to AstDelegate and keeps the provider that built
 * it. Each hook override passes the node and the context straight to the provider method whose
 * name is the hook name followed by the node name. The context is handed on unchanged, so any
 * state that must survive between hooks has to live in that context or in the provider itself. Two
 * delegates convert their node to an Sql type before forwarding, and the last delegate forwards
 * three hooks instead of five.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Abstract class for each defined Delegate in the proyect Miberia.T12Data.Sql.Ast 
/// </summary>
/// <typeparam name="TContext"></typeparam>
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	#region Delegates of classes defined in TdElements.cs
	//Delegate class of TdLdiffKeyword
	private class LdiffKeywordDelegate : AstDelegate<TdLdiffKeyword, TContext>
	{
		/// <summary>
		/// The provider that receives every forwarded hook. It is readonly, so one delegate talks
		/// to exactly one provider for its whole life. A null owner is not rejected here; it would
		/// throw NullReferenceException at the first hook call instead.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes only to the AstDelegate base constructor and is not kept in this class.
		/// The owner is stored so that hooks reach the provider instance that created this
		/// delegate.
		/// </summary>
		public LdiffKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdLdiffKeyword node,TContext ctx)
		{
			// A nested class may call private and protected members of its enclosing class, so the
			// provider's target method does not have to be public for this call to compile.
			owner.VisitLdiffKeyword(node,ctx);
		}
		protected override void BeforeChildren(TdLdiffKeyword node,TContext ctx)
		{
			// The node and context reach the provider unchanged. Any state the provider builds
			// while handling this node must go into ctx or into the provider for later hooks to
			// see it.
			owner.BeforeChildrenLdiffKeyword(node,ctx);
		}
		protected override void AfterChildren(TdLdiffKeyword node,TContext ctx)
		{
			owner.AfterChildrenLdiffKeyword(node,ctx);
		}
		protected override void EnterNode(TdLdiffKeyword node,TContext ctx)
		{
			owner.EnterNodeLdiffKeyword(node,ctx);
		}
		protected override void ExitNode(TdLdiffKeyword node,TContext ctx)
		{
			owner.ExitNodeLdiffKeyword(node,ctx);
		}
	}

	//Delegate class of TdRenameAsKeyword
	private class RenameAsKeywordDelegate : AstDelegate<TdRenameAsKeyword, TContext>
	{
		/// <summary>
		/// Same role as in every delegate here: this is the single forwarding target, set once by
		/// the constructor below.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		/// <summary>
		/// Built by the provider, which passes itself as owner. The class is private, so only code
		/// inside TdDelegateProvider can create it.
		/// </summary>
		public RenameAsKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdRenameAsKeyword node,TContext ctx)
		{
			// Names follow one pattern: hook name plus node name. For example, the EnterNode hook
			// of this class calls EnterNodeRenameAsKeyword, and the ExitNode hook calls
			// ExitNodeRenameAsKeyword.
			owner.VisitRenameAsKeyword(node,ctx);
		}
		protected override void BeforeChildren(TdRenameAsKeyword node,TContext ctx)
		{
			owner.BeforeChildrenRenameAsKeyword(node,ctx);
		}
		protected override void AfterChildren(TdRenameAsKeyword node,TContext ctx)
		{
			owner.AfterChildrenRenameAsKeyword(node,ctx);
		}
		protected override void EnterNode(TdRenameAsKeyword node,TContext ctx)
		{
			owner.EnterNodeRenameAsKeyword(node,ctx);
		}
		protected override void ExitNode(TdRenameAsKeyword node,TContext ctx)
		{
			owner.ExitNodeRenameAsKeyword(node,ctx);
		}
	}

	//Delegate class of TdRenameToKeyword
	private class RenameToKeywordDelegate : AstDelegate<TdRenameToKeyword, TContext>
	{
		/// <summary>
		/// The owner is typed as the generic provider with the same TContext, so the ctx passed to
		/// every hook matches the provider's own context type without any conversion.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RenameToKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The delegate adds no logic of its own. Whatever this node does during a walk is decided
		/// entirely by the provider's VisitRenameToKeyword.
		/// </summary>
		protected override void Visit(TdRenameToKeyword node,TContext ctx)
		{
			owner.VisitRenameToKeyword(node,ctx);
		}
		protected override void BeforeChildren(TdRenameToKeyword node,TContext ctx)
		{
			owner.BeforeChildrenRenameToKeyword(node,ctx);
		}
		protected override void AfterChildren(TdRenameToKeyword node,TContext ctx)
		{
			owner.AfterChildrenRenameToKeyword(node,ctx);
		}
		protected override void EnterNode(TdRenameToKeyword node,TContext ctx)
		{
			owner.EnterNodeRenameToKeyword(node,ctx);
		}
		protected override void ExitNode(TdRenameToKeyword node,TContext ctx)
		{
			owner.ExitNodeRenameToKeyword(node,ctx);
		}
	}

	//Delegate class of TdRenameMacro
	private class RenameMacroDelegate : AstDelegate<TdRenameMacro, TContext>
	{
		/// <summary>
		/// Holding the owner ties this delegate to one provider instance; a second provider needs
		/// its own delegate to route hooks to itself.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RenameMacroDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Each override only forwards. If the provider method throws, the exception passes
		/// straight out through this hook because nothing here catches it.
		/// </summary>
		protected override void Visit(TdRenameMacro node,TContext ctx)
		{
			owner.VisitRenameMacro(node,ctx);
		}
		protected override void BeforeChildren(TdRenameMacro node,TContext ctx)
		{
			owner.BeforeChildrenRenameMacro(node,ctx);
		}
		protected override void AfterChildren(TdRenameMacro node,TContext ctx)
		{
			owner.AfterChildrenRenameMacro(node,ctx);
		}
		protected override void EnterNode(TdRenameMacro node,TContext ctx)
		{
			owner.EnterNodeRenameMacro(node,ctx);
		}
		protected override void ExitNode(TdRenameMacro node,TContext ctx)
		{
			owner.ExitNodeRenameMacro(node,ctx);
		}
	}

	//Delegate class of TdRenameTable
	private class RenameTableDelegate : AstDelegate<TdRenameTable, TContext>
	{
		/// <summary>
		/// Set only in the constructor and never reassigned, so the hooks below always reach the
		/// same provider.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RenameTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdRenameTable node,TContext ctx)
		{
			// The node's own type, TdRenameTable, is passed through without conversion, so the
			// call binds to the provider overload for that exact type.
			owner.VisitRenameTable(node,ctx);
		}
		protected override void BeforeChildren(TdRenameTable node,TContext ctx)
		{
			owner.BeforeChildrenRenameTable(node,ctx);
		}
		protected override void AfterChildren(TdRenameTable node,TContext ctx)
		{
			owner.AfterChildrenRenameTable(node,ctx);
		}
		protected override void EnterNode(TdRenameTable node,TContext ctx)
		{
			owner.EnterNodeRenameTable(node,ctx);
		}
		protected override void ExitNode(TdRenameTable node,TContext ctx)
		{
			owner.ExitNodeRenameTable(node,ctx);
		}
	}

	//Delegate class of TdRenameView
	private class RenameViewDelegate : AstDelegate<TdRenameView, TContext>
	{
		/// <summary>
		/// Forwarding target for every TdRenameView hook.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RenameViewDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdRenameView node,TContext ctx)
		{
			owner.VisitRenameView(node,ctx);
		}
		protected override void BeforeChildren(TdRenameView node,TContext ctx)
		{
			owner.BeforeChildrenRenameView(node,ctx);
		}
		protected override void AfterChildren(TdRenameView node,TContext ctx)
		{
			owner.AfterChildrenRenameView(node,ctx);
		}
		protected override void EnterNode(TdRenameView node,TContext ctx)
		{
			// EnterNode and ExitNode forward to separately named provider methods, so a provider
			// can react to either one without also handling Visit or the children hooks.
			owner.EnterNodeRenameView(node,ctx);
		}
		protected override void ExitNode(TdRenameView node,TContext ctx)
		{
			owner.ExitNodeRenameView(node,ctx);
		}
	}

	//Delegate class of TdReplaceMacroStart
	private class ReplaceMacroStartDelegate : AstDelegate<TdReplaceMacroStart, TContext>
	{
		/// <summary>
		/// The provider instance that handles TdReplaceMacroStart nodes for this delegate.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ReplaceMacroStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdReplaceMacroStart node,TContext ctx)
		{
			// The ctx argument is the same object the walk supplied. A provider that changes it
			// here affects what later hooks for this node and other nodes receive.
			owner.VisitReplaceMacroStart(node,ctx);
		}
		protected override void BeforeChildren(TdReplaceMacroStart node,TContext ctx)
		{
			owner.BeforeChildrenReplaceMacroStart(node,ctx);
		}
		protected override void AfterChildren(TdReplaceMacroStart node,TContext ctx)
		{
			owner.AfterChildrenReplaceMacroStart(node,ctx);
		}
		protected override void EnterNode(TdReplaceMacroStart node,TContext ctx)
		{
			owner.EnterNodeReplaceMacroStart(node,ctx);
		}
		protected override void ExitNode(TdReplaceMacroStart node,TContext ctx)
		{
			owner.ExitNodeReplaceMacroStart(node,ctx);
		}
	}

	//Delegate class of TdReplaceProcedureStart
	private class ReplaceProcedureStartDelegate : AstDelegate<TdReplaceProcedureStart, TContext>
	{
		/// <summary>
		/// Readonly reference to the creating provider; every one of the five overrides below uses
		/// it.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ReplaceProcedureStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdReplaceProcedureStart node,TContext ctx)
		{
			// Pure forwarding: the provider method that matches this hook and node name does all
			// the work.
			owner.VisitReplaceProcedureStart(node,ctx);
		}
		protected override void BeforeChildren(TdReplaceProcedureStart node,TContext ctx)
		{
			owner.BeforeChildrenReplaceProcedureStart(node,ctx);
		}
		protected override void AfterChildren(TdReplaceProcedureStart node,TContext ctx)
		{
			owner.AfterChildrenReplaceProcedureStart(node,ctx);
		}
		protected override void EnterNode(TdReplaceProcedureStart node,TContext ctx)
		{
			owner.EnterNodeReplaceProcedureStart(node,ctx);
		}
		protected override void ExitNode(TdReplaceProcedureStart node,TContext ctx)
		{
			owner.ExitNodeReplaceProcedureStart(node,ctx);
		}
	}

	//Delegate class of TdReturningSequence
	private class ReturningSequenceDelegate : AstDelegate<TdReturningSequence, TContext>
	{
		/// <summary>
		/// The provider that handles TdReturningSequence nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ReturningSequenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdReturningSequence node,TContext ctx)
		{
			owner.VisitReturningSequence(node,ctx);
		}
		protected override void BeforeChildren(TdReturningSequence node,TContext ctx)
		{
			owner.BeforeChildrenReturningSequence(node,ctx);
		}
		protected override void AfterChildren(TdReturningSequence node,TContext ctx)
		{
			owner.AfterChildrenReturningSequence(node,ctx);
		}
		protected override void EnterNode(TdReturningSequence node,TContext ctx)
		{
			// A provider that needs work done both before and after a node can split it between
			// EnterNodeReturningSequence and ExitNodeReturningSequence. Matching the two calls up
			// is the provider's job.
			owner.EnterNodeReturningSequence(node,ctx);
		}
		protected override void ExitNode(TdReturningSequence node,TContext ctx)
		{
			owner.ExitNodeReturningSequence(node,ctx);
		}
	}

	//Delegate class of TdReturnsDataType
	private class ReturnsDataTypeDelegate : AstDelegate<TdReturnsDataType, TContext>
	{
		/// <summary>
		/// The target provider. Unlike most delegates here, this one does not pass its node at its
		/// own type.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ReturnsDataTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdReturnsDataType node,TContext ctx)
		{
			// The node is cast to SqlReturnsDataType before the call. That makes the compiler bind
			// to the provider method that accepts SqlReturnsDataType, not to one named after
			// TdReturnsDataType. The same cast appears in all five hooks of this class.
			owner.VisitReturnsDataType((SqlReturnsDataType)node,ctx);
		}
		protected override void BeforeChildren(TdReturnsDataType node,TContext ctx)
		{
			// This hook also casts, so the children hooks reach the SqlReturnsDataType methods of
			// the provider. This keeps all five hooks for this node on the same set of provider
			// methods.
			owner.BeforeChildrenReturnsDataType((SqlReturnsDataType)node,ctx);
		}
		protected override void AfterChildren(TdReturnsDataType node,TContext ctx)
		{
			owner.AfterChildrenReturnsDataType((SqlReturnsDataType)node,ctx);
		}
		protected override void EnterNode(TdReturnsDataType node,TContext ctx)
		{
			owner.EnterNodeReturnsDataType((SqlReturnsDataType)node,ctx);
		}
		protected override void ExitNode(TdReturnsDataType node,TContext ctx)
		{
			owner.ExitNodeReturnsDataType((SqlReturnsDataType)node,ctx);
		}
	}

	//Delegate class of TdReturnsStyleClause
	private class ReturnsStyleClauseDelegate : AstDelegate<TdReturnsStyleClause, TContext>
	{
		/// <summary>
		/// Forwarding target for TdReturnsStyleClause hooks.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ReturnsStyleClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdReturnsStyleClause node,TContext ctx)
		{
			// Passes the node at its own type, TdReturnsStyleClause, with no cast, unlike the
			// ReturnsDataType delegate just above.
			owner.VisitReturnsStyleClause(node,ctx);
		}
		protected override void BeforeChildren(TdReturnsStyleClause node,TContext ctx)
		{
			owner.BeforeChildrenReturnsStyleClause(node,ctx);
		}
		protected override void AfterChildren(TdReturnsStyleClause node,TContext ctx)
		{
			owner.AfterChildrenReturnsStyleClause(node,ctx);
		}
		protected override void EnterNode(TdReturnsStyleClause node,TContext ctx)
		{
			owner.EnterNodeReturnsStyleClause(node,ctx);
		}
		protected override void ExitNode(TdReturnsStyleClause node,TContext ctx)
		{
			owner.ExitNodeReturnsStyleClause(node,ctx);
		}
	}

	//Delegate class of TdRollBackLiteral
	private class RollBackLiteralDelegate : AstDelegate<TdRollBackLiteral, TContext>
	{
		/// <summary>
		/// Fixed link to the creating provider; the delegate holds no other state.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RollBackLiteralDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdRollBackLiteral node,TContext ctx)
		{
			// The provider's VisitRollBackLiteral receives the literal node directly; this class
			// neither reads nor changes the node.
			owner.VisitRollBackLiteral(node,ctx);
		}
		protected override void BeforeChildren(TdRollBackLiteral node,TContext ctx)
		{
			owner.BeforeChildrenRollBackLiteral(node,ctx);
		}
		protected override void AfterChildren(TdRollBackLiteral node,TContext ctx)
		{
			owner.AfterChildrenRollBackLiteral(node,ctx);
		}
		protected override void EnterNode(TdRollBackLiteral node,TContext ctx)
		{
			owner.EnterNodeRollBackLiteral(node,ctx);
		}
		protected override void ExitNode(TdRollBackLiteral node,TContext ctx)
		{
			owner.ExitNodeRollBackLiteral(node,ctx);
		}
	}

	//Delegate class of TdRowKeyword
	private class RowKeywordDelegate : AstDelegate<TdRowKeyword, TContext>
	{
		/// <summary>
		/// The provider that receives TdRowKeyword hooks.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public RowKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdRowKeyword node,TContext ctx)
		{
			// Every hook of this class passes the same node and ctx pair it was given, so the
			// provider sees one consistent node across all five calls.
			owner.VisitRowKeyword(node,ctx);
		}
		protected override void BeforeChildren(TdRowKeyword node,TContext ctx)
		{
			owner.BeforeChildrenRowKeyword(node,ctx);
		}
		protected override void AfterChildren(TdRowKeyword node,TContext ctx)
		{
			owner.AfterChildrenRowKeyword(node,ctx);
		}
		protected override void EnterNode(TdRowKeyword node,TContext ctx)
		{
			owner.EnterNodeRowKeyword(node,ctx);
		}
		protected override void ExitNode(TdRowKeyword node,TContext ctx)
		{
			owner.ExitNodeRowKeyword(node,ctx);
		}
	}

	//Delegate class of TdSampleClause
	private class SampleClauseDelegate : AstDelegate<TdSampleClause, TContext>
	{
		/// <summary>
		/// The provider instance that all TdSampleClause hooks are routed to.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SampleClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSampleClause node,TContext ctx)
		{
			owner.VisitSampleClause(node,ctx);
		}
		protected override void BeforeChildren(TdSampleClause node,TContext ctx)
		{
			// BeforeChildren and AfterChildren go to separate provider methods, so the provider
			// can act around this clause's child nodes as well as on entry and exit.
			owner.BeforeChildrenSampleClause(node,ctx);
		}
		protected override void AfterChildren(TdSampleClause node,TContext ctx)
		{
			owner.AfterChildrenSampleClause(node,ctx);
		}
		protected override void EnterNode(TdSampleClause node,TContext ctx)
		{
			owner.EnterNodeSampleClause(node,ctx);
		}
		protected override void ExitNode(TdSampleClause node,TContext ctx)
		{
			owner.ExitNodeSampleClause(node,ctx);
		}
	}

	//Delegate class of TdSampleSequence
	private class SampleSequenceDelegate : AstDelegate<TdSampleSequence, TContext>
	{
		/// <summary>
		/// The target provider for TdSampleSequence nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SampleSequenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSampleSequence node,TContext ctx)
		{
			owner.VisitSampleSequence(node,ctx);
		}
		protected override void BeforeChildren(TdSampleSequence node,TContext ctx)
		{
			owner.BeforeChildrenSampleSequence(node,ctx);
		}
		protected override void AfterChildren(TdSampleSequence node,TContext ctx)
		{
			owner.AfterChildrenSampleSequence(node,ctx);
		}
		protected override void EnterNode(TdSampleSequence node,TContext ctx)
		{
			owner.EnterNodeSampleSequence(node,ctx);
		}
		protected override void ExitNode(TdSampleSequence node,TContext ctx)
		{
			owner.ExitNodeSampleSequence(node,ctx);
		}
	}

	//Delegate class of TdSampleWhen
	private class SampleWhenDelegate : AstDelegate<TdSampleWhen, TContext>
	{
		/// <summary>
		/// The target provider for TdSampleWhen nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SampleWhenDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSampleWhen node,TContext ctx)
		{
			// No checks are made on node or ctx here. Any validation, including of null values, is
			// up to the provider method.
			owner.VisitSampleWhen(node,ctx);
		}
		protected override void BeforeChildren(TdSampleWhen node,TContext ctx)
		{
			owner.BeforeChildrenSampleWhen(node,ctx);
		}
		protected override void AfterChildren(TdSampleWhen node,TContext ctx)
		{
			owner.AfterChildrenSampleWhen(node,ctx);
		}
		protected override void EnterNode(TdSampleWhen node,TContext ctx)
		{
			owner.EnterNodeSampleWhen(node,ctx);
		}
		protected override void ExitNode(TdSampleWhen node,TContext ctx)
		{
			owner.ExitNodeSampleWhen(node,ctx);
		}
	}

	//Delegate class of TdSchemaProperty
	private class SchemaPropertyDelegate : AstDelegate<TdSchemaProperty, TContext>
	{
		/// <summary>
		/// The target provider for TdSchemaProperty nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SchemaPropertyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSchemaProperty node,TContext ctx)
		{
			owner.VisitSchemaProperty(node,ctx);
		}
		protected override void BeforeChildren(TdSchemaProperty node,TContext ctx)
		{
			owner.BeforeChildrenSchemaProperty(node,ctx);
		}
		protected override void AfterChildren(TdSchemaProperty node,TContext ctx)
		{
			owner.AfterChildrenSchemaProperty(node,ctx);
		}
		protected override void EnterNode(TdSchemaProperty node,TContext ctx)
		{
			owner.EnterNodeSchemaProperty(node,ctx);
		}
		protected override void ExitNode(TdSchemaProperty node,TContext ctx)
		{
			owner.ExitNodeSchemaProperty(node,ctx);
		}
	}

	//Delegate class of TdSchemaWith
	private class SchemaWithDelegate : AstDelegate<TdSchemaWith, TContext>
	{
		/// <summary>
		/// The target provider for TdSchemaWith nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SchemaWithDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSchemaWith node,TContext ctx)
		{
			owner.VisitSchemaWith(node,ctx);
		}
		protected override void BeforeChildren(TdSchemaWith node,TContext ctx)
		{
			owner.BeforeChildrenSchemaWith(node,ctx);
		}
		protected override void AfterChildren(TdSchemaWith node,TContext ctx)
		{
			owner.AfterChildrenSchemaWith(node,ctx);
		}
		protected override void EnterNode(TdSchemaWith node,TContext ctx)
		{
			owner.EnterNodeSchemaWith(node,ctx);
		}
		protected override void ExitNode(TdSchemaWith node,TContext ctx)
		{
			owner.ExitNodeSchemaWith(node,ctx);
		}
	}

	//Delegate class of TdSelectBody
	private class SelectBodyDelegate : AstDelegate<TdSelectBody, TContext>
	{
		/// <summary>
		/// The target provider. Like the ReturnsDataType delegate, this one converts its node
		/// before forwarding.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SelectBodyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSelectBody node,TContext ctx)
		{
			// The TdSelectBody node is cast to SqlSelectBody, so the compiler binds this call to
			// the provider method that accepts SqlSelectBody. All five hooks in this class cast in
			// the same way, so none of them reaches a TdSelectBody overload.
			owner.VisitSelectBody((SqlSelectBody)node,ctx);
		}
		protected override void BeforeChildren(TdSelectBody node,TContext ctx)
		{
			owner.BeforeChildrenSelectBody((SqlSelectBody)node,ctx);
		}
		protected override void AfterChildren(TdSelectBody node,TContext ctx)
		{
			owner.AfterChildrenSelectBody((SqlSelectBody)node,ctx);
		}
		protected override void EnterNode(TdSelectBody node,TContext ctx)
		{
			owner.EnterNodeSelectBody((SqlSelectBody)node,ctx);
		}
		protected override void ExitNode(TdSelectBody node,TContext ctx)
		{
			owner.ExitNodeSelectBody((SqlSelectBody)node,ctx);
		}
	}

	//Delegate class of TdSelectConsume
	private class SelectConsumeDelegate : AstDelegate<TdSelectConsume, TContext>
	{
		/// <summary>
		/// The target provider for TdSelectConsume nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SelectConsumeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSelectConsume node,TContext ctx)
		{
			owner.VisitSelectConsume(node,ctx);
		}
		protected override void BeforeChildren(TdSelectConsume node,TContext ctx)
		{
			owner.BeforeChildrenSelectConsume(node,ctx);
		}
		protected override void AfterChildren(TdSelectConsume node,TContext ctx)
		{
			owner.AfterChildrenSelectConsume(node,ctx);
		}
		protected override void EnterNode(TdSelectConsume node,TContext ctx)
		{
			owner.EnterNodeSelectConsume(node,ctx);
		}
		protected override void ExitNode(TdSelectConsume node,TContext ctx)
		{
			owner.ExitNodeSelectConsume(node,ctx);
		}
	}

	//Delegate class of TdServerCharacterSet
	private class ServerCharacterSetDelegate : AstDelegate<TdServerCharacterSet, TContext>
	{
		/// <summary>
		/// The target provider for TdServerCharacterSet nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ServerCharacterSetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdServerCharacterSet node,TContext ctx)
		{
			owner.VisitServerCharacterSet(node,ctx);
		}
		protected override void BeforeChildren(TdServerCharacterSet node,TContext ctx)
		{
			owner.BeforeChildrenServerCharacterSet(node,ctx);
		}
		protected override void AfterChildren(TdServerCharacterSet node,TContext ctx)
		{
			owner.AfterChildrenServerCharacterSet(node,ctx);
		}
		protected override void EnterNode(TdServerCharacterSet node,TContext ctx)
		{
			owner.EnterNodeServerCharacterSet(node,ctx);
		}
		protected override void ExitNode(TdServerCharacterSet node,TContext ctx)
		{
			owner.ExitNodeServerCharacterSet(node,ctx);
		}
	}

	//Delegate class of TdServerCharacterSetKeyword
	private class ServerCharacterSetKeywordDelegate : AstDelegate<TdServerCharacterSetKeyword, TContext>
	{
		/// <summary>
		/// The target provider for TdServerCharacterSetKeyword nodes. This is a separate node type
		/// from TdServerCharacterSet above, with its own set of provider methods.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ServerCharacterSetKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdServerCharacterSetKeyword node,TContext ctx)
		{
			owner.VisitServerCharacterSetKeyword(node,ctx);
		}
		protected override void BeforeChildren(TdServerCharacterSetKeyword node,TContext ctx)
		{
			owner.BeforeChildrenServerCharacterSetKeyword(node,ctx);
		}
		protected override void AfterChildren(TdServerCharacterSetKeyword node,TContext ctx)
		{
			owner.AfterChildrenServerCharacterSetKeyword(node,ctx);
		}
		protected override void EnterNode(TdServerCharacterSetKeyword node,TContext ctx)
		{
			owner.EnterNodeServerCharacterSetKeyword(node,ctx);
		}
		protected override void ExitNode(TdServerCharacterSetKeyword node,TContext ctx)
		{
			owner.ExitNodeServerCharacterSetKeyword(node,ctx);
		}
	}

	//Delegate class of TdSetQuantifierUnique
	private class SetQuantifierUniqueDelegate : AstDelegate<TdSetQuantifierUnique, TContext>
	{
		/// <summary>
		/// The target provider for TdSetQuantifierUnique nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SetQuantifierUniqueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSetQuantifierUnique node,TContext ctx)
		{
			owner.VisitSetQuantifierUnique(node,ctx);
		}
		protected override void BeforeChildren(TdSetQuantifierUnique node,TContext ctx)
		{
			owner.BeforeChildrenSetQuantifierUnique(node,ctx);
		}
		protected override void AfterChildren(TdSetQuantifierUnique node,TContext ctx)
		{
			owner.AfterChildrenSetQuantifierUnique(node,ctx);
		}
		protected override void EnterNode(TdSetQuantifierUnique node,TContext ctx)
		{
			owner.EnterNodeSetQuantifierUnique(node,ctx);
		}
		protected override void ExitNode(TdSetQuantifierUnique node,TContext ctx)
		{
			owner.ExitNodeSetQuantifierUnique(node,ctx);
		}
	}

	//Delegate class of TdSetVariablesDotName
	private class SetVariablesDotNameDelegate : AstDelegate<TdSetVariablesDotName, TContext>
	{
		/// <summary>
		/// The target provider for TdSetVariablesDotName nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public SetVariablesDotNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSetVariablesDotName node,TContext ctx)
		{
			owner.VisitSetVariablesDotName(node,ctx);
		}
		protected override void BeforeChildren(TdSetVariablesDotName node,TContext ctx)
		{
			owner.BeforeChildrenSetVariablesDotName(node,ctx);
		}
		protected override void AfterChildren(TdSetVariablesDotName node,TContext ctx)
		{
			owner.AfterChildrenSetVariablesDotName(node,ctx);
		}
		protected override void EnterNode(TdSetVariablesDotName node,TContext ctx)
		{
			owner.EnterNodeSetVariablesDotName(node,ctx);
		}
		protected override void ExitNode(TdSetVariablesDotName node,TContext ctx)
		{
			owner.ExitNodeSetVariablesDotName(node,ctx);
		}
	}

	//Delegate class of TdShowMap
	private class ShowMapDelegate : AstDelegate<TdShowMap, TContext>
	{
		/// <summary>
		/// The target provider for TdShowMap nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ShowMapDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdShowMap node,TContext ctx)
		{
			owner.VisitShowMap(node,ctx);
		}
		protected override void BeforeChildren(TdShowMap node,TContext ctx)
		{
			owner.BeforeChildrenShowMap(node,ctx);
		}
		protected override void AfterChildren(TdShowMap node,TContext ctx)
		{
			owner.AfterChildrenShowMap(node,ctx);
		}
		protected override void EnterNode(TdShowMap node,TContext ctx)
		{
			owner.EnterNodeShowMap(node,ctx);
		}
		protected override void ExitNode(TdShowMap node,TContext ctx)
		{
			owner.ExitNodeShowMap(node,ctx);
		}
	}

	//Delegate class of TdShowStatement
	private class ShowStatementDelegate : AstDelegate<TdShowStatement, TContext>
	{
		/// <summary>
		/// The target provider for TdShowStatement nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ShowStatementDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdShowStatement node,TContext ctx)
		{
			owner.VisitShowStatement(node,ctx);
		}
		protected override void BeforeChildren(TdShowStatement node,TContext ctx)
		{
			owner.BeforeChildrenShowStatement(node,ctx);
		}
		protected override void AfterChildren(TdShowStatement node,TContext ctx)
		{
			owner.AfterChildrenShowStatement(node,ctx);
		}
		protected override void EnterNode(TdShowStatement node,TContext ctx)
		{
			owner.EnterNodeShowStatement(node,ctx);
		}
		protected override void ExitNode(TdShowStatement node,TContext ctx)
		{
			owner.ExitNodeShowStatement(node,ctx);
		}
	}

	//Delegate class of TdShowTable
	private class ShowTableDelegate : AstDelegate<TdShowTable, TContext>
	{
		/// <summary>
		/// The target provider for TdShowTable nodes.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		public ShowTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdShowTable node,TContext ctx)
		{
			owner.VisitShowTable(node,ctx);
		}
		protected override void BeforeChildren(TdShowTable node,TContext ctx)
		{
			owner.BeforeChildrenShowTable(node,ctx);
		}
		protected override void AfterChildren(TdShowTable node,TContext ctx)
		{
			owner.AfterChildrenShowTable(node,ctx);
		}
		protected override void EnterNode(TdShowTable node,TContext ctx)
		{
			owner.EnterNodeShowTable(node,ctx);
		}
		protected override void ExitNode(TdShowTable node,TContext ctx)
		{
			owner.ExitNodeShowTable(node,ctx);
		}
	}

	//Delegate class of TdSingleColumnPartitioning
	private partial class SingleColumnPartitioningDelegate : AstDelegate<TdSingleColumnPartitioning, TContext>
	{
		/// <summary>
		/// The target provider for TdSingleColumnPartitioning nodes. Out of the five hooks the
		/// other delegates forward, this declaration forwards three: Visit, BeforeChildren and
		/// AfterChildren.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		/// <summary>
		/// The constructor follows the same pattern as the others: the request goes to AstDelegate,
		/// and the provider is kept as owner.
		/// </summary>
		public SingleColumnPartitioningDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TdSingleColumnPartitioning node,TContext ctx)
		{
			// Forwards the node at its own type, with no cast.
			owner.VisitSingleColumnPartitioning(node,ctx);
		}
		protected override void BeforeChildren(TdSingleColumnPartitioning node,TContext ctx)
		{
			owner.BeforeChildrenSingleColumnPartitioning(node,ctx);
		}
		protected override void AfterChildren(TdSingleColumnPartitioning node,TContext ctx)
		{
			// Last of the three forwarded hooks. The EnterNode and ExitNode overrides are not part
			// of this declaration.
			owner.AfterChildrenSingleColumnPartitioning(node,ctx);
		}
	}
	#endregion
}
