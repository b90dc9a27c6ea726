/*
 * Connects a tree walk over Oracle PL/SQL syntax nodes to the enclosing OraDelegateProvider. Each
 * nested class is an AstDelegate bound to one node type and to the provider's TContext. It is
 * built from an owner provider and a VisitorRequest, passes the request to its base, and forwards
 * each of its five hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) to the owner
 * method named by the hook plus the node type without its Ora prefix. The delegate bodies hold
 * only the owner reference, so any state shared between hooks lives in the owner or in the context
 * object passed along.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	private partial class PlExponentExprDelegate : Zenletia.Common.Tools.AstDelegate<OraPlExponentExpr, TContext>
	{
		/// <summary>
		/// Keeps the provider that receives every exponent-expression hook and passes the request
		/// to the AstDelegate base without reading it. The owner is not checked for null, so a null
		/// owner shows up as a NullReferenceException at the first hook call, not here.
		/// </summary>
		public PlExponentExprDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// The base is typed to OraPlExponentExpr, so the node arrives already typed and is
		/// forwarded with no cast or filter; the same context instance goes through so the owner
		/// can read and write walk state.
		/// </summary>
		protected override void Visit(OraPlExponentExpr node, TContext ctx)
		{
			owner.VisitPlExponentExpr(node, ctx);
		}
		/// <summary>
		/// BeforeChildren and AfterChildren are kept apart so the owner can act on each side of the
		/// child walk, for example opening state before the exponent's operands and closing it
		/// after.
		/// </summary>
		protected override void BeforeChildren(OraPlExponentExpr node, TContext ctx)
		{
			owner.BeforeChildrenPlExponentExpr(node, ctx);
		}
		protected override void AfterChildren(OraPlExponentExpr node, TContext ctx)
		{
			owner.AfterChildrenPlExponentExpr(node, ctx);
		}
		/// <summary>
		/// EnterNode and ExitNode are a second pair of hooks separate from the children pair; which
		/// of them runs when is decided by the AstDelegate base, and this class only forwards.
		/// </summary>
		protected override void EnterNode(OraPlExponentExpr node, TContext ctx)
		{
			owner.EnterNodePlExponentExpr(node, ctx);
		}
		protected override void ExitNode(OraPlExponentExpr node, TContext ctx)
		{
			owner.ExitNodePlExponentExpr(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlNamedCursorPercentBoolean nodes. Because it is nested in
	/// OraDelegateProvider&lt;TContext&gt;, it can call the owner's private and protected members,
	/// so the matching owner hooks do not have to be public.
	/// </summary>
	private class PlNamedCursorPercentBooleanDelegate : Zenletia.Common.Tools.AstDelegate<OraPlNamedCursorPercentBoolean, TContext>
	{
		/// <summary>
		/// Assigned only in the constructor and readonly, so a delegate stays tied to the provider
		/// that built it for its whole life.
		/// </summary>
		private readonly OraDelegateProvider<TContext> owner;
		public PlNamedCursorPercentBooleanDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// Renaming any owner method such as VisitPlNamedCursorPercentBoolean means changing this
		/// call too; the name pairing is the only link between hook and handler.
		/// </summary>
		protected override void Visit(OraPlNamedCursorPercentBoolean node, TContext ctx)
		{
			owner.VisitPlNamedCursorPercentBoolean(node, ctx);
		}
		protected override void BeforeChildren(OraPlNamedCursorPercentBoolean node, TContext ctx)
		{
			owner.BeforeChildrenPlNamedCursorPercentBoolean(node, ctx);
		}
		protected override void AfterChildren(OraPlNamedCursorPercentBoolean node, TContext ctx)
		{
			owner.AfterChildrenPlNamedCursorPercentBoolean(node, ctx);
		}
		protected override void EnterNode(OraPlNamedCursorPercentBoolean node, TContext ctx)
		{
			owner.EnterNodePlNamedCursorPercentBoolean(node, ctx);
		}
		protected override void ExitNode(OraPlNamedCursorPercentBoolean node, TContext ctx)
		{
			owner.ExitNodePlNamedCursorPercentBoolean(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlNamedCursorPercentNumeric. It has the same shape as the boolean
	/// cursor-attribute delegate above, but its node type and owner methods are separate, so each
	/// can be handled on its own.
	/// </summary>
	private class PlNamedCursorPercentNumericDelegate : Zenletia.Common.Tools.AstDelegate<OraPlNamedCursorPercentNumeric, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to the base unchanged; this class adds nothing beyond remembering the
		/// owner.
		/// </summary>
		public PlNamedCursorPercentNumericDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlNamedCursorPercentNumeric node, TContext ctx)
		{
			owner.VisitPlNamedCursorPercentNumeric(node, ctx);
		}
		protected override void BeforeChildren(OraPlNamedCursorPercentNumeric node, TContext ctx)
		{
			owner.BeforeChildrenPlNamedCursorPercentNumeric(node, ctx);
		}
		protected override void AfterChildren(OraPlNamedCursorPercentNumeric node, TContext ctx)
		{
			owner.AfterChildrenPlNamedCursorPercentNumeric(node, ctx);
		}
		protected override void EnterNode(OraPlNamedCursorPercentNumeric node, TContext ctx)
		{
			owner.EnterNodePlNamedCursorPercentNumeric(node, ctx);
		}
		protected override void ExitNode(OraPlNamedCursorPercentNumeric node, TContext ctx)
		{
			owner.ExitNodePlNamedCursorPercentNumeric(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlPlaceHolderExpr. The placeholder delegate further down handles
	/// OraPlPlaceHolder, a different type, and calls a different owner method set.
	/// </summary>
	private class PlPlaceHolderExprDelegate : Zenletia.Common.Tools.AstDelegate<OraPlPlaceHolderExpr, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlPlaceHolderExprDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// Node and context are passed through as received; no null check on node is made here, so
		/// any handling of a null node falls to the owner method.
		/// </summary>
		protected override void Visit(OraPlPlaceHolderExpr node, TContext ctx)
		{
			owner.VisitPlPlaceHolderExpr(node, ctx);
		}
		protected override void BeforeChildren(OraPlPlaceHolderExpr node, TContext ctx)
		{
			owner.BeforeChildrenPlPlaceHolderExpr(node, ctx);
		}
		protected override void AfterChildren(OraPlPlaceHolderExpr node, TContext ctx)
		{
			owner.AfterChildrenPlPlaceHolderExpr(node, ctx);
		}
		protected override void EnterNode(OraPlPlaceHolderExpr node, TContext ctx)
		{
			owner.EnterNodePlPlaceHolderExpr(node, ctx);
		}
		protected override void ExitNode(OraPlPlaceHolderExpr node, TContext ctx)
		{
			owner.ExitNodePlPlaceHolderExpr(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlSqlPercentBoolean, paired with the numeric variant below. Each is bound to
	/// its own node type through the AstDelegate generic argument.
	/// </summary>
	private class PlSqlPercentBooleanDelegate : Zenletia.Common.Tools.AstDelegate<OraPlSqlPercentBoolean, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlSqlPercentBooleanDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// Each of the five overrides calls exactly one owner method and returns nothing, so
		/// results can only be passed back through the owner or the context.
		/// </summary>
		protected override void Visit(OraPlSqlPercentBoolean node, TContext ctx)
		{
			owner.VisitPlSqlPercentBoolean(node, ctx);
		}
		protected override void BeforeChildren(OraPlSqlPercentBoolean node, TContext ctx)
		{
			owner.BeforeChildrenPlSqlPercentBoolean(node, ctx);
		}
		protected override void AfterChildren(OraPlSqlPercentBoolean node, TContext ctx)
		{
			owner.AfterChildrenPlSqlPercentBoolean(node, ctx);
		}
		protected override void EnterNode(OraPlSqlPercentBoolean node, TContext ctx)
		{
			owner.EnterNodePlSqlPercentBoolean(node, ctx);
		}
		protected override void ExitNode(OraPlSqlPercentBoolean node, TContext ctx)
		{
			owner.ExitNodePlSqlPercentBoolean(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlSqlPercentNumeric nodes by forwarding every hook to the owner's
	/// SqlPercentNumeric-named methods.
	/// </summary>
	private class PlSqlPercentNumericDelegate : Zenletia.Common.Tools.AstDelegate<OraPlSqlPercentNumeric, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlSqlPercentNumericDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlSqlPercentNumeric node, TContext ctx)
		{
			owner.VisitPlSqlPercentNumeric(node, ctx);
		}
		protected override void BeforeChildren(OraPlSqlPercentNumeric node, TContext ctx)
		{
			owner.BeforeChildrenPlSqlPercentNumeric(node, ctx);
		}
		protected override void AfterChildren(OraPlSqlPercentNumeric node, TContext ctx)
		{
			owner.AfterChildrenPlSqlPercentNumeric(node, ctx);
		}
		protected override void EnterNode(OraPlSqlPercentNumeric node, TContext ctx)
		{
			owner.EnterNodePlSqlPercentNumeric(node, ctx);
		}
		protected override void ExitNode(OraPlSqlPercentNumeric node, TContext ctx)
		{
			owner.ExitNodePlSqlPercentNumeric(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlExpressionTarget. Like the others it keeps no per-node data, so one
	/// instance can serve every node of this type in a walk as long as the owner methods do the
	/// same.
	/// </summary>
	private class PlExpressionTargetDelegate : Zenletia.Common.Tools.AstDelegate<OraPlExpressionTarget, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlExpressionTargetDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// The owner's VisitPlExpressionTarget sees the node together with the caller's context;
		/// any change it makes to the context is seen by later hooks on the same walk.
		/// </summary>
		protected override void Visit(OraPlExpressionTarget node, TContext ctx)
		{
			owner.VisitPlExpressionTarget(node, ctx);
		}
		protected override void BeforeChildren(OraPlExpressionTarget node, TContext ctx)
		{
			owner.BeforeChildrenPlExpressionTarget(node, ctx);
		}
		protected override void AfterChildren(OraPlExpressionTarget node, TContext ctx)
		{
			owner.AfterChildrenPlExpressionTarget(node, ctx);
		}
		protected override void EnterNode(OraPlExpressionTarget node, TContext ctx)
		{
			owner.EnterNodePlExpressionTarget(node, ctx);
		}
		protected override void ExitNode(OraPlExpressionTarget node, TContext ctx)
		{
			owner.ExitNodePlExpressionTarget(node, ctx);
		}
	}
	/// <summary>
	/// Routes hooks for OraPlForAllStatement to the owner. Statement nodes have child nodes, so the
	/// before/after children hooks are where the owner can bracket the walk over the statement's
	/// parts.
	/// </summary>
	private class PlForAllStatementDelegate : Zenletia.Common.Tools.AstDelegate<OraPlForAllStatement, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlForAllStatementDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlForAllStatement node, TContext ctx)
		{
			owner.VisitPlForAllStatement(node, ctx);
		}
		/// <summary>
		/// Runs the owner's BeforeChildrenPlForAllStatement; the AfterChildren counterpart below is
		/// where state set here can be undone.
		/// </summary>
		protected override void BeforeChildren(OraPlForAllStatement node, TContext ctx)
		{
			owner.BeforeChildrenPlForAllStatement(node, ctx);
		}
		protected override void AfterChildren(OraPlForAllStatement node, TContext ctx)
		{
			owner.AfterChildrenPlForAllStatement(node, ctx);
		}
		protected override void EnterNode(OraPlForAllStatement node, TContext ctx)
		{
			owner.EnterNodePlForAllStatement(node, ctx);
		}
		protected override void ExitNode(OraPlForAllStatement node, TContext ctx)
		{
			owner.ExitNodePlForAllStatement(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlForLoopStatement, kept separate from the FORALL delegate so the two
	/// statement kinds reach distinct owner methods.
	/// </summary>
	private class PlForLoopStatementDelegate : Zenletia.Common.Tools.AstDelegate<OraPlForLoopStatement, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlForLoopStatementDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlForLoopStatement node, TContext ctx)
		{
			owner.VisitPlForLoopStatement(node, ctx);
		}
		protected override void BeforeChildren(OraPlForLoopStatement node, TContext ctx)
		{
			owner.BeforeChildrenPlForLoopStatement(node, ctx);
		}
		protected override void AfterChildren(OraPlForLoopStatement node, TContext ctx)
		{
			owner.AfterChildrenPlForLoopStatement(node, ctx);
		}
		/// <summary>
		/// EnterNode goes to EnterNodePlForLoopStatement; the owner decides what entering means,
		/// and nothing is tracked here.
		/// </summary>
		protected override void EnterNode(OraPlForLoopStatement node, TContext ctx)
		{
			owner.EnterNodePlForLoopStatement(node, ctx);
		}
		protected override void ExitNode(OraPlForLoopStatement node, TContext ctx)
		{
			owner.ExitNodePlForLoopStatement(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlFunctionDeclaration. Declaration, definition, description item and
	/// heading each have their own delegate and owner method set.
	/// </summary>
	private class PlFunctionDeclarationDelegate : Zenletia.Common.Tools.AstDelegate<OraPlFunctionDeclaration, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlFunctionDeclarationDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlFunctionDeclaration node, TContext ctx)
		{
			owner.VisitPlFunctionDeclaration(node, ctx);
		}
		protected override void BeforeChildren(OraPlFunctionDeclaration node, TContext ctx)
		{
			owner.BeforeChildrenPlFunctionDeclaration(node, ctx);
		}
		protected override void AfterChildren(OraPlFunctionDeclaration node, TContext ctx)
		{
			owner.AfterChildrenPlFunctionDeclaration(node, ctx);
		}
		protected override void EnterNode(OraPlFunctionDeclaration node, TContext ctx)
		{
			owner.EnterNodePlFunctionDeclaration(node, ctx);
		}
		protected override void ExitNode(OraPlFunctionDeclaration node, TContext ctx)
		{
			owner.ExitNodePlFunctionDeclaration(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlFunctionDefinition; it is distinct from the declaration delegate above
	/// even though both relate to functions, so their owner handlers can differ.
	/// </summary>
	private class PlFunctionDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<OraPlFunctionDefinition, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlFunctionDefinitionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlFunctionDefinition node, TContext ctx)
		{
			owner.VisitPlFunctionDefinition(node, ctx);
		}
		/// <summary>
		/// Before the definition's children are walked the owner's
		/// BeforeChildrenPlFunctionDefinition gets the node; state it pushes into the context can
		/// be popped in AfterChildren.
		/// </summary>
		protected override void BeforeChildren(OraPlFunctionDefinition node, TContext ctx)
		{
			owner.BeforeChildrenPlFunctionDefinition(node, ctx);
		}
		protected override void AfterChildren(OraPlFunctionDefinition node, TContext ctx)
		{
			owner.AfterChildrenPlFunctionDefinition(node, ctx);
		}
		protected override void EnterNode(OraPlFunctionDefinition node, TContext ctx)
		{
			owner.EnterNodePlFunctionDefinition(node, ctx);
		}
		protected override void ExitNode(OraPlFunctionDefinition node, TContext ctx)
		{
			owner.ExitNodePlFunctionDefinition(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlFunctionDescriptionItem nodes by passing every hook to the owner's
	/// FunctionDescriptionItem-named methods.
	/// </summary>
	private class PlFunctionDescriptionItemDelegate : Zenletia.Common.Tools.AstDelegate<OraPlFunctionDescriptionItem, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlFunctionDescriptionItemDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlFunctionDescriptionItem node, TContext ctx)
		{
			owner.VisitPlFunctionDescriptionItem(node, ctx);
		}
		protected override void BeforeChildren(OraPlFunctionDescriptionItem node, TContext ctx)
		{
			owner.BeforeChildrenPlFunctionDescriptionItem(node, ctx);
		}
		protected override void AfterChildren(OraPlFunctionDescriptionItem node, TContext ctx)
		{
			owner.AfterChildrenPlFunctionDescriptionItem(node, ctx);
		}
		protected override void EnterNode(OraPlFunctionDescriptionItem node, TContext ctx)
		{
			owner.EnterNodePlFunctionDescriptionItem(node, ctx);
		}
		protected override void ExitNode(OraPlFunctionDescriptionItem node, TContext ctx)
		{
			owner.ExitNodePlFunctionDescriptionItem(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlFunctionHeading. Its constructor, like every constructor in these
	/// delegates, needs a provider of the same TContext, so the context type cannot differ between
	/// owner and delegate.
	/// </summary>
	private class PlFunctionHeadingDelegate : Zenletia.Common.Tools.AstDelegate<OraPlFunctionHeading, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlFunctionHeadingDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlFunctionHeading node, TContext ctx)
		{
			owner.VisitPlFunctionHeading(node, ctx);
		}
		protected override void BeforeChildren(OraPlFunctionHeading node, TContext ctx)
		{
			owner.BeforeChildrenPlFunctionHeading(node, ctx);
		}
		protected override void AfterChildren(OraPlFunctionHeading node, TContext ctx)
		{
			owner.AfterChildrenPlFunctionHeading(node, ctx);
		}
		protected override void EnterNode(OraPlFunctionHeading node, TContext ctx)
		{
			owner.EnterNodePlFunctionHeading(node, ctx);
		}
		protected override void ExitNode(OraPlFunctionHeading node, TContext ctx)
		{
			owner.ExitNodePlFunctionHeading(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlInitializeSection to the owner.
	/// </summary>
	private class PlInitializeSectionDelegate : Zenletia.Common.Tools.AstDelegate<OraPlInitializeSection, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		/// <summary>
		/// Only code inside OraDelegateProvider&lt;TContext&gt; can construct this private class,
		/// so the provider controls which request each delegate is created with.
		/// </summary>
		public PlInitializeSectionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlInitializeSection node, TContext ctx)
		{
			owner.VisitPlInitializeSection(node, ctx);
		}
		protected override void BeforeChildren(OraPlInitializeSection node, TContext ctx)
		{
			owner.BeforeChildrenPlInitializeSection(node, ctx);
		}
		protected override void AfterChildren(OraPlInitializeSection node, TContext ctx)
		{
			owner.AfterChildrenPlInitializeSection(node, ctx);
		}
		protected override void EnterNode(OraPlInitializeSection node, TContext ctx)
		{
			owner.EnterNodePlInitializeSection(node, ctx);
		}
		protected override void ExitNode(OraPlInitializeSection node, TContext ctx)
		{
			owner.ExitNodePlInitializeSection(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlNameParameters, sending each hook to the owner's NameParameters-named
	/// method of the same hook.
	/// </summary>
	private class PlNameParametersDelegate : Zenletia.Common.Tools.AstDelegate<OraPlNameParameters, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlNameParametersDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlNameParameters node, TContext ctx)
		{
			owner.VisitPlNameParameters(node, ctx);
		}
		protected override void BeforeChildren(OraPlNameParameters node, TContext ctx)
		{
			owner.BeforeChildrenPlNameParameters(node, ctx);
		}
		protected override void AfterChildren(OraPlNameParameters node, TContext ctx)
		{
			owner.AfterChildrenPlNameParameters(node, ctx);
		}
		protected override void EnterNode(OraPlNameParameters node, TContext ctx)
		{
			owner.EnterNodePlNameParameters(node, ctx);
		}
		protected override void ExitNode(OraPlNameParameters node, TContext ctx)
		{
			owner.ExitNodePlNameParameters(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlNestedCall. Nested calls can contain further calls, so these hooks may run
	/// again for inner nodes of the same type while an outer node is still being walked; any state
	/// the owner keeps per node has to allow for that nesting.
	/// </summary>
	private class PlNestedCallDelegate : Zenletia.Common.Tools.AstDelegate<OraPlNestedCall, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlNestedCallDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlNestedCall node, TContext ctx)
		{
			owner.VisitPlNestedCall(node, ctx);
		}
		protected override void BeforeChildren(OraPlNestedCall node, TContext ctx)
		{
			owner.BeforeChildrenPlNestedCall(node, ctx);
		}
		protected override void AfterChildren(OraPlNestedCall node, TContext ctx)
		{
			owner.AfterChildrenPlNestedCall(node, ctx);
		}
		protected override void EnterNode(OraPlNestedCall node, TContext ctx)
		{
			owner.EnterNodePlNestedCall(node, ctx);
		}
		protected override void ExitNode(OraPlNestedCall node, TContext ctx)
		{
			owner.ExitNodePlNestedCall(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlOpenForStatement, separate from the plain open statement delegate below so
	/// the two statement kinds reach different owner methods.
	/// </summary>
	private class PlOpenForStatementDelegate : Zenletia.Common.Tools.AstDelegate<OraPlOpenForStatement, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlOpenForStatementDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlOpenForStatement node, TContext ctx)
		{
			owner.VisitPlOpenForStatement(node, ctx);
		}
		protected override void BeforeChildren(OraPlOpenForStatement node, TContext ctx)
		{
			owner.BeforeChildrenPlOpenForStatement(node, ctx);
		}
		protected override void AfterChildren(OraPlOpenForStatement node, TContext ctx)
		{
			owner.AfterChildrenPlOpenForStatement(node, ctx);
		}
		protected override void EnterNode(OraPlOpenForStatement node, TContext ctx)
		{
			owner.EnterNodePlOpenForStatement(node, ctx);
		}
		protected override void ExitNode(OraPlOpenForStatement node, TContext ctx)
		{
			owner.ExitNodePlOpenForStatement(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlOpenStatement to the owner's OpenStatement-named methods.
	/// </summary>
	private class PlOpenStatementDelegate : Zenletia.Common.Tools.AstDelegate<OraPlOpenStatement, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlOpenStatementDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlOpenStatement node, TContext ctx)
		{
			owner.VisitPlOpenStatement(node, ctx);
		}
		protected override void BeforeChildren(OraPlOpenStatement node, TContext ctx)
		{
			owner.BeforeChildrenPlOpenStatement(node, ctx);
		}
		protected override void AfterChildren(OraPlOpenStatement node, TContext ctx)
		{
			owner.AfterChildrenPlOpenStatement(node, ctx);
		}
		protected override void EnterNode(OraPlOpenStatement node, TContext ctx)
		{
			owner.EnterNodePlOpenStatement(node, ctx);
		}
		protected override void ExitNode(OraPlOpenStatement node, TContext ctx)
		{
			owner.ExitNodePlOpenStatement(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlParameterDeclaration; parameter declaration and parameter description
	/// below each have their own owner methods.
	/// </summary>
	private class PlParameterDeclarationDelegate : Zenletia.Common.Tools.AstDelegate<OraPlParameterDeclaration, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlParameterDeclarationDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlParameterDeclaration node, TContext ctx)
		{
			owner.VisitPlParameterDeclaration(node, ctx);
		}
		protected override void BeforeChildren(OraPlParameterDeclaration node, TContext ctx)
		{
			owner.BeforeChildrenPlParameterDeclaration(node, ctx);
		}
		protected override void AfterChildren(OraPlParameterDeclaration node, TContext ctx)
		{
			owner.AfterChildrenPlParameterDeclaration(node, ctx);
		}
		protected override void EnterNode(OraPlParameterDeclaration node, TContext ctx)
		{
			owner.EnterNodePlParameterDeclaration(node, ctx);
		}
		protected override void ExitNode(OraPlParameterDeclaration node, TContext ctx)
		{
			owner.ExitNodePlParameterDeclaration(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlParameterDescription by passing node and context to the matching owner hook.
	/// </summary>
	private class PlParameterDescriptionDelegate : Zenletia.Common.Tools.AstDelegate<OraPlParameterDescription, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlParameterDescriptionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlParameterDescription node, TContext ctx)
		{
			owner.VisitPlParameterDescription(node, ctx);
		}
		protected override void BeforeChildren(OraPlParameterDescription node, TContext ctx)
		{
			owner.BeforeChildrenPlParameterDescription(node, ctx);
		}
		protected override void AfterChildren(OraPlParameterDescription node, TContext ctx)
		{
			owner.AfterChildrenPlParameterDescription(node, ctx);
		}
		protected override void EnterNode(OraPlParameterDescription node, TContext ctx)
		{
			owner.EnterNodePlParameterDescription(node, ctx);
		}
		protected override void ExitNode(OraPlParameterDescription node, TContext ctx)
		{
			owner.ExitNodePlParameterDescription(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlPipeRowStatement, forwarding all five hooks without adding any logic.
	/// </summary>
	private class PlPipeRowStatementDelegate : Zenletia.Common.Tools.AstDelegate<OraPlPipeRowStatement, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlPipeRowStatementDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlPipeRowStatement node, TContext ctx)
		{
			owner.VisitPlPipeRowStatement(node, ctx);
		}
		protected override void BeforeChildren(OraPlPipeRowStatement node, TContext ctx)
		{
			owner.BeforeChildrenPlPipeRowStatement(node, ctx);
		}
		protected override void AfterChildren(OraPlPipeRowStatement node, TContext ctx)
		{
			owner.AfterChildrenPlPipeRowStatement(node, ctx);
		}
		protected override void EnterNode(OraPlPipeRowStatement node, TContext ctx)
		{
			owner.EnterNodePlPipeRowStatement(node, ctx);
		}
		protected override void ExitNode(OraPlPipeRowStatement node, TContext ctx)
		{
			owner.ExitNodePlPipeRowStatement(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlPlaceHolder, the type distinct from OraPlPlaceHolderExpr handled
	/// further up.
	/// </summary>
	private class PlPlaceHolderDelegate : Zenletia.Common.Tools.AstDelegate<OraPlPlaceHolder, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlPlaceHolderDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlPlaceHolder node, TContext ctx)
		{
			owner.VisitPlPlaceHolder(node, ctx);
		}
		protected override void BeforeChildren(OraPlPlaceHolder node, TContext ctx)
		{
			owner.BeforeChildrenPlPlaceHolder(node, ctx);
		}
		protected override void AfterChildren(OraPlPlaceHolder node, TContext ctx)
		{
			owner.AfterChildrenPlPlaceHolder(node, ctx);
		}
		protected override void EnterNode(OraPlPlaceHolder node, TContext ctx)
		{
			owner.EnterNodePlPlaceHolder(node, ctx);
		}
		protected override void ExitNode(OraPlPlaceHolder node, TContext ctx)
		{
			owner.ExitNodePlPlaceHolder(node, ctx);
		}
	}
	private class PlPragmaStatDelegate : Zenletia.Common.Tools.AstDelegate<OraPlPragmaStat, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlPragmaStatDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlPragmaStat node, TContext ctx)
		{
			owner.VisitPlPragmaStat(node, ctx);
		}
		protected override void BeforeChildren(OraPlPragmaStat node, TContext ctx)
		{
			owner.BeforeChildrenPlPragmaStat(node, ctx);
		}
		protected override void AfterChildren(OraPlPragmaStat node, TContext ctx)
		{
			owner.AfterChildrenPlPragmaStat(node, ctx);
		}
		protected override void EnterNode(OraPlPragmaStat node, TContext ctx)
		{
			owner.EnterNodePlPragmaStat(node, ctx);
		}
		protected override void ExitNode(OraPlPragmaStat node, TContext ctx)
		{
			owner.ExitNodePlPragmaStat(node, ctx);
		}
	}
	/// <summary>
	/// Handles OraPlProcedureCall nodes. Procedure call, declaration and definition are three
	/// separate delegates, matching the function delegates above.
	/// </summary>
	private class PlProcedureCallDelegate : Zenletia.Common.Tools.AstDelegate<OraPlProcedureCall, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlProcedureCallDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlProcedureCall node, TContext ctx)
		{
			owner.VisitPlProcedureCall(node, ctx);
		}
		protected override void BeforeChildren(OraPlProcedureCall node, TContext ctx)
		{
			owner.BeforeChildrenPlProcedureCall(node, ctx);
		}
		protected override void AfterChildren(OraPlProcedureCall node, TContext ctx)
		{
			owner.AfterChildrenPlProcedureCall(node, ctx);
		}
		protected override void EnterNode(OraPlProcedureCall node, TContext ctx)
		{
			owner.EnterNodePlProcedureCall(node, ctx);
		}
		protected override void ExitNode(OraPlProcedureCall node, TContext ctx)
		{
			owner.ExitNodePlProcedureCall(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlProcedureDeclaration, forwarding to the owner's ProcedureDeclaration-named
	/// hooks.
	/// </summary>
	private class PlProcedureDeclarationDelegate : Zenletia.Common.Tools.AstDelegate<OraPlProcedureDeclaration, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlProcedureDeclarationDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlProcedureDeclaration node, TContext ctx)
		{
			owner.VisitPlProcedureDeclaration(node, ctx);
		}
		protected override void BeforeChildren(OraPlProcedureDeclaration node, TContext ctx)
		{
			owner.BeforeChildrenPlProcedureDeclaration(node, ctx);
		}
		protected override void AfterChildren(OraPlProcedureDeclaration node, TContext ctx)
		{
			owner.AfterChildrenPlProcedureDeclaration(node, ctx);
		}
		protected override void EnterNode(OraPlProcedureDeclaration node, TContext ctx)
		{
			owner.EnterNodePlProcedureDeclaration(node, ctx);
		}
		protected override void ExitNode(OraPlProcedureDeclaration node, TContext ctx)
		{
			owner.ExitNodePlProcedureDeclaration(node, ctx);
		}
	}
	/// <summary>
	/// Forwards hooks for OraPlProcedureDefinition; its AfterChildren and ExitNode calls give the
	/// owner two places to finish work on a procedure body once the body has been walked.
	/// </summary>
	private class PlProcedureDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<OraPlProcedureDefinition, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlProcedureDefinitionDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlProcedureDefinition node, TContext ctx)
		{
			owner.VisitPlProcedureDefinition(node, ctx);
		}
		protected override void BeforeChildren(OraPlProcedureDefinition node, TContext ctx)
		{
			owner.BeforeChildrenPlProcedureDefinition(node, ctx);
		}
		protected override void AfterChildren(OraPlProcedureDefinition node, TContext ctx)
		{
			owner.AfterChildrenPlProcedureDefinition(node, ctx);
		}
		protected override void EnterNode(OraPlProcedureDefinition node, TContext ctx)
		{
			owner.EnterNodePlProcedureDefinition(node, ctx);
		}
		protected override void ExitNode(OraPlProcedureDefinition node, TContext ctx)
		{
			owner.ExitNodePlProcedureDefinition(node, ctx);
		}
	}
	/// <summary>
	/// Delegate for OraPlAccessibleByClause, built the same way as the others: the owner comes from
	/// the constructor, the request goes to the base, and each hook calls the owner method of the
	/// same hook name.
	/// </summary>
	private class PlAccessibleByClauseDelegate : Zenletia.Common.Tools.AstDelegate<OraPlAccessibleByClause, TContext>
	{
		private readonly OraDelegateProvider<TContext> owner;
		public PlAccessibleByClauseDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(OraPlAccessibleByClause node, TContext ctx)
		{
			owner.VisitPlAccessibleByClause(node, ctx);
		}
		protected override void BeforeChildren(OraPlAccessibleByClause node, TContext ctx)
		{
			owner.BeforeChildrenPlAccessibleByClause(node, ctx);
		}
		protected override void AfterChildren(OraPlAccessibleByClause node, TContext ctx)
		{
			owner.AfterChildrenPlAccessibleByClause(node, ctx);
		}
		protected override void EnterNode(OraPlAccessibleByClause node, TContext ctx)
		{
			owner.EnterNodePlAccessibleByClause(node, ctx);
		}
		/// <summary>
		/// ExitNode goes to ExitNodePlAccessibleByClause with the same context the earlier hooks
		/// got, so anything the owner set on entry is still there to clear.
		/// </summary>
		protected override void ExitNode(OraPlAccessibleByClause node, TContext ctx)
		{
			owner.ExitNodePlAccessibleByClause(node, ctx);
		}
	}
}
