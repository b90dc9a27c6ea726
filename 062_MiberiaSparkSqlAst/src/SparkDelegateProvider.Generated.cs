/*
 * Forwards each visitor callback for a run of SQL syntax tree node types to the handler of a more
 * general node kind, so a traversal that reaches, for example, a SparkRefresh node runs the same
 * logic as for a compound node. Each method carries a DelegateRequest attribute with a numeric
 * pair and one VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode.
 * Within a node type each phase goes to the general handler of the same phase, and the node and
 * context are passed on unchanged. The class is abstract, partial and generic in the context type,
 * and none of these methods reads or writes state of its own. Most handlers call through base.,
 * which binds straight to the inherited implementation; the SetItem and PositionIdentifier routes
 * call through this. instead, so they reach whatever member the current instance resolves.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	public abstract partial class SparkDelegateProvider<TContext> :  Miberia.Hv.Sql.Ast.HvDelegateProvider< TContext>
	{

		/// <summary>
		/// The pair (2, 59) is shared by every SparkLateralView handler, and each later node type
		/// in this class takes the next second number. These handlers forward through base. to
		/// inherited members with the same name. The prefix is required: C# overload resolution
		/// prefers an applicable method declared in the most derived class, so an unqualified or
		/// this. call with a SparkLateralView argument would bind to this very method and recurse
		/// until the stack overflows.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLateralView(Miberia.Spark.Sql.Ast.SparkLateralView node, TContext ctx)
		{
			// The node is handed on as is, so the inherited handler must accept SparkLateralView;
			// if that type hierarchy changes, this line stops compiling.
			base.BeforeChildrenLateralView(node, ctx);
		}

		/// <summary>
		/// Same forwarding as the BeforeChildren handler above, for the AfterChildren phase, with
		/// the same need for base. to avoid self-recursion.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLateralView(Miberia.Spark.Sql.Ast.SparkLateralView node, TContext ctx)
		{
			base.AfterChildrenLateralView(node, ctx);
		}

		/// <summary>
		/// EnterNode phase of SparkLateralView, forwarded by name to the inherited handler; base.
		/// keeps the call from resolving back here.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLateralView(Miberia.Spark.Sql.Ast.SparkLateralView node, TContext ctx)
		{
			base.EnterNodeLateralView(node, ctx);
		}

		/// <summary>
		/// ExitNode phase of SparkLateralView, forwarded the same way as the other three phases.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 59, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLateralView(Miberia.Spark.Sql.Ast.SparkLateralView node, TContext ctx)
		{
			base.ExitNodeLateralView(node, ctx);
		}

		/// <summary>
		/// Both local variable set forms are treated as set items. These calls use this. rather
		/// than base.: the target names differ from the calling method's, so there is no self-call
		/// risk. If the SetItem handlers are virtual and a derived provider overrides them, that
		/// override runs for SparkLocalVariableSet as well. A base. call would bind to the
		/// inherited implementation and skip such an override.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLocalVariableSet(Miberia.Spark.Sql.Ast.SparkLocalVariableSet node, TContext ctx)
		{
			// SparkLocalVariableSet must convert implicitly to the parameter type of VisitSetItem
			// for this call to compile.
			this.VisitSetItem(node, ctx);
		}

		/// <summary>
		/// BeforeChildren phase mapped to the set item handler of the same phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalVariableSet(Miberia.Spark.Sql.Ast.SparkLocalVariableSet node, TContext ctx)
		{
			this.BeforeChildrenSetItem(node, ctx);
		}

		/// <summary>
		/// AfterChildren phase mapped to the set item handler of the same phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalVariableSet(Miberia.Spark.Sql.Ast.SparkLocalVariableSet node, TContext ctx)
		{
			this.AfterChildrenSetItem(node, ctx);
		}

		/// <summary>
		/// EnterNode phase mapped to the set item handler of the same phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalVariableSet(Miberia.Spark.Sql.Ast.SparkLocalVariableSet node, TContext ctx)
		{
			this.EnterNodeSetItem(node, ctx);
		}

		/// <summary>
		/// ExitNode phase mapped to the set item handler of the same phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 60, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalVariableSet(Miberia.Spark.Sql.Ast.SparkLocalVariableSet node, TContext ctx)
		{
			this.ExitNodeSetItem(node, ctx);
		}

		/// <summary>
		/// The parenthesised form takes pair (2, 61) and the same five SetItem targets as
		/// SparkLocalVariableSet. Unless a derived provider overrides these specific methods, both
		/// forms get identical treatment here.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLocalVariableSetParen(Miberia.Spark.Sql.Ast.SparkLocalVariableSetParen node, TContext ctx)
		{
			// Resolved through this., like the SparkLocalVariableSet route, so an overriding
			// VisitSetItem also sees parenthesised nodes.
			this.VisitSetItem(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalVariableSetParen(Miberia.Spark.Sql.Ast.SparkLocalVariableSetParen node, TContext ctx)
		{
			this.BeforeChildrenSetItem(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalVariableSetParen(Miberia.Spark.Sql.Ast.SparkLocalVariableSetParen node, TContext ctx)
		{
			this.AfterChildrenSetItem(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalVariableSetParen(Miberia.Spark.Sql.Ast.SparkLocalVariableSetParen node, TContext ctx)
		{
			this.EnterNodeSetItem(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 61, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalVariableSetParen(Miberia.Spark.Sql.Ast.SparkLocalVariableSetParen node, TContext ctx)
		{
			this.ExitNodeSetItem(node, ctx);
		}

		/// <summary>
		/// SparkMaskClause is handled as a plain compound node, as are SparkOptions,
		/// SparkPartitionLocation, SparkRefresh, SparkRowFilter and SparkRowFilterStatement further
		/// down. Because these calls use base., they always bind to the inherited Compound
		/// handlers, even if a subclass of this provider overrides VisitCompound. To change how a
		/// mask clause is handled, override the MaskClause methods themselves.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitMaskClause(Miberia.Spark.Sql.Ast.SparkMaskClause node, TContext ctx)
		{
			// A non-virtual call into the inherited compound visit; only the node's static type
			// changes, not the node.
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaskClause(Miberia.Spark.Sql.Ast.SparkMaskClause node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaskClause(Miberia.Spark.Sql.Ast.SparkMaskClause node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaskClause(Miberia.Spark.Sql.Ast.SparkMaskClause node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 62, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaskClause(Miberia.Spark.Sql.Ast.SparkMaskClause node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SparkName handlers call inherited members that share their names. Without base.,
		/// overload resolution would pick these same SparkName overloads and loop.
		/// SparkQueryParameterName below also lands in the inherited Name handlers, so those two
		/// node types share Name logic.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitName(Miberia.Spark.Sql.Ast.SparkName node, TContext ctx)
		{
			// The node reaches the inherited VisitName as is, so that handler sees the SparkName
			// instance itself.
			base.VisitName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenName(Miberia.Spark.Sql.Ast.SparkName node, TContext ctx)
		{
			base.BeforeChildrenName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenName(Miberia.Spark.Sql.Ast.SparkName node, TContext ctx)
		{
			base.AfterChildrenName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeName(Miberia.Spark.Sql.Ast.SparkName node, TContext ctx)
		{
			base.EnterNodeName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 63, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeName(Miberia.Spark.Sql.Ast.SparkName node, TContext ctx)
		{
			base.ExitNodeName(node, ctx);
		}

		/// <summary>
		/// SparkOptimize is routed to the statement handlers, making it a statement-level node for
		/// whatever Stat logic the inherited provider runs.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOptimize(Miberia.Spark.Sql.Ast.SparkOptimize node, TContext ctx)
		{
			// Calls the inherited VisitStat directly; an override of VisitStat in a derived class
			// is not reached through this path.
			base.VisitStat(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOptimize(Miberia.Spark.Sql.Ast.SparkOptimize node, TContext ctx)
		{
			base.BeforeChildrenStat(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOptimize(Miberia.Spark.Sql.Ast.SparkOptimize node, TContext ctx)
		{
			base.AfterChildrenStat(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOptimize(Miberia.Spark.Sql.Ast.SparkOptimize node, TContext ctx)
		{
			base.EnterNodeStat(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 64, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOptimize(Miberia.Spark.Sql.Ast.SparkOptimize node, TContext ctx)
		{
			base.ExitNodeStat(node, ctx);
		}

		/// <summary>
		/// Pair (2, 65): SparkOptions uses the compound route described at SparkMaskClause.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitOptions(Miberia.Spark.Sql.Ast.SparkOptions node, TContext ctx)
		{
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOptions(Miberia.Spark.Sql.Ast.SparkOptions node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOptions(Miberia.Spark.Sql.Ast.SparkOptions node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOptions(Miberia.Spark.Sql.Ast.SparkOptions node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 65, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOptions(Miberia.Spark.Sql.Ast.SparkOptions node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// As with SparkName, these handlers share names with the inherited ones they call, so
		/// base. is needed to avoid binding back to these SparkParameterDeclarationValue overloads.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitParameterDeclarationValue(Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue node, TContext ctx)
		{
			base.VisitParameterDeclarationValue(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameterDeclarationValue(Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue node, TContext ctx)
		{
			base.BeforeChildrenParameterDeclarationValue(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameterDeclarationValue(Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue node, TContext ctx)
		{
			base.AfterChildrenParameterDeclarationValue(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParameterDeclarationValue(Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue node, TContext ctx)
		{
			base.EnterNodeParameterDeclarationValue(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 66, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParameterDeclarationValue(Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue node, TContext ctx)
		{
			base.ExitNodeParameterDeclarationValue(node, ctx);
		}

		/// <summary>
		/// Pair (2, 67): SparkPartitionLocation is treated as a compound node in all five phases.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitPartitionLocation(Miberia.Spark.Sql.Ast.SparkPartitionLocation node, TContext ctx)
		{
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionLocation(Miberia.Spark.Sql.Ast.SparkPartitionLocation node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionLocation(Miberia.Spark.Sql.Ast.SparkPartitionLocation node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionLocation(Miberia.Spark.Sql.Ast.SparkPartitionLocation node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 67, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionLocation(Miberia.Spark.Sql.Ast.SparkPartitionLocation node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Both position identifier variants share the PositionIdentifier handlers and call them
		/// through this., like the SetItem route. Overriding those handlers in a derived provider
		/// therefore changes how both After and First nodes are handled. Overriding only these
		/// methods separates the two variants.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitPositionIdentifierAfter(Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter node, TContext ctx)
		{
			// SparkPositionIdentifierAfter must be accepted as the parameter type of
			// VisitPositionIdentifier for this to compile.
			this.VisitPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionIdentifierAfter(Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter node, TContext ctx)
		{
			this.BeforeChildrenPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionIdentifierAfter(Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter node, TContext ctx)
		{
			this.AfterChildrenPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionIdentifierAfter(Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter node, TContext ctx)
		{
			this.EnterNodePositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 68, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionIdentifierAfter(Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter node, TContext ctx)
		{
			this.ExitNodePositionIdentifier(node, ctx);
		}

		/// <summary>
		/// Pair (2, 69): same five PositionIdentifier targets as the After variant, so both get
		/// identical handling unless one is overridden.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitPositionIdentifierFirst(Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst node, TContext ctx)
		{
			this.VisitPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionIdentifierFirst(Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst node, TContext ctx)
		{
			this.BeforeChildrenPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionIdentifierFirst(Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst node, TContext ctx)
		{
			this.AfterChildrenPositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionIdentifierFirst(Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst node, TContext ctx)
		{
			this.EnterNodePositionIdentifier(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 69, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionIdentifierFirst(Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst node, TContext ctx)
		{
			this.ExitNodePositionIdentifier(node, ctx);
		}

		/// <summary>
		/// SparkQueryParameter is handled as a general expression in all five phases, so any
		/// expression logic in the inherited provider applies to it as well.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitQueryParameter(Miberia.Spark.Sql.Ast.SparkQueryParameter node, TContext ctx)
		{
			// A direct base. call; an override of VisitExpr in a subclass of this class does not
			// see query parameters through this path.
			base.VisitExpr(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryParameter(Miberia.Spark.Sql.Ast.SparkQueryParameter node, TContext ctx)
		{
			base.BeforeChildrenExpr(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryParameter(Miberia.Spark.Sql.Ast.SparkQueryParameter node, TContext ctx)
		{
			base.AfterChildrenExpr(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryParameter(Miberia.Spark.Sql.Ast.SparkQueryParameter node, TContext ctx)
		{
			base.EnterNodeExpr(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 70, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryParameter(Miberia.Spark.Sql.Ast.SparkQueryParameter node, TContext ctx)
		{
			base.ExitNodeExpr(node, ctx);
		}

		/// <summary>
		/// Unlike SparkQueryParameter, which goes to Expr, its name node goes to the Name handlers.
		/// That is the same inherited target as SparkName.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 71, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitQueryParameterName(Miberia.Spark.Sql.Ast.SparkQueryParameterName node, TContext ctx)
		{
			// Here base. is not needed to avoid recursion, since the name differs; it still binds
			// to the inherited VisitName and skips the SparkName overload above.
			base.VisitName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 71, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryParameterName(Miberia.Spark.Sql.Ast.SparkQueryParameterName node, TContext ctx)
		{
			base.BeforeChildrenName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 71, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryParameterName(Miberia.Spark.Sql.Ast.SparkQueryParameterName node, TContext ctx)
		{
			base.AfterChildrenName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 71, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryParameterName(Miberia.Spark.Sql.Ast.SparkQueryParameterName node, TContext ctx)
		{
			base.EnterNodeName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 71, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryParameterName(Miberia.Spark.Sql.Ast.SparkQueryParameterName node, TContext ctx)
		{
			base.ExitNodeName(node, ctx);
		}

		/// <summary>
		/// SparkQueryParameterNameExpr uses the ExprName handlers. This differs from both
		/// SparkQueryParameter (Expr) and SparkQueryParameterName (Name).
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 72, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitQueryParameterNameExpr(Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr node, TContext ctx)
		{
			// Inherited VisitExprName, called non-virtually.
			base.VisitExprName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 72, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryParameterNameExpr(Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr node, TContext ctx)
		{
			base.BeforeChildrenExprName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 72, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryParameterNameExpr(Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr node, TContext ctx)
		{
			base.AfterChildrenExprName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 72, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryParameterNameExpr(Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr node, TContext ctx)
		{
			base.EnterNodeExprName(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 72, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryParameterNameExpr(Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr node, TContext ctx)
		{
			base.ExitNodeExprName(node, ctx);
		}

		/// <summary>
		/// Pair (2, 73): SparkRefresh follows the compound route.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 73, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitRefresh(Miberia.Spark.Sql.Ast.SparkRefresh node, TContext ctx)
		{
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 73, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRefresh(Miberia.Spark.Sql.Ast.SparkRefresh node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 73, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRefresh(Miberia.Spark.Sql.Ast.SparkRefresh node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 73, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRefresh(Miberia.Spark.Sql.Ast.SparkRefresh node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 73, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRefresh(Miberia.Spark.Sql.Ast.SparkRefresh node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Pair (2, 74): SparkRowFilter follows the compound route in every phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 74, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitRowFilter(Miberia.Spark.Sql.Ast.SparkRowFilter node, TContext ctx)
		{
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 74, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFilter(Miberia.Spark.Sql.Ast.SparkRowFilter node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 74, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFilter(Miberia.Spark.Sql.Ast.SparkRowFilter node, TContext ctx)
		{
			base.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 74, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowFilter(Miberia.Spark.Sql.Ast.SparkRowFilter node, TContext ctx)
		{
			base.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 74, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowFilter(Miberia.Spark.Sql.Ast.SparkRowFilter node, TContext ctx)
		{
			base.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// SparkRowFilterStatement forwards its Visit, BeforeChildren and AfterChildren phases to
		/// the inherited Compound handlers, like SparkRowFilter.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 75, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitRowFilterStatement(Miberia.Spark.Sql.Ast.SparkRowFilterStatement node, TContext ctx)
		{
			base.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 75, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFilterStatement(Miberia.Spark.Sql.Ast.SparkRowFilterStatement node, TContext ctx)
		{
			base.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 75, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFilterStatement(Miberia.Spark.Sql.Ast.SparkRowFilterStatement node, TContext ctx)
		{
			// AfterChildren for SparkRowFilterStatement goes to the inherited compound handler,
			// bypassing any override of AfterChildrenCompound in a derived provider.
			base.AfterChildrenCompound(node, ctx);
		}
	}
}
