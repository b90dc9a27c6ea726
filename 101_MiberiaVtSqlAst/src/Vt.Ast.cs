/*
 * Maps each Vertica-style AST node kind onto the more general node kind it behaves like, for a
 * tree visitor whose hooks are found through DelegateRequest attributes. Every node kind gets up
 * to five hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and each hook only
 * forwards the node and context to the same-phase hook of a broader kind. The calls go through
 * virtual methods on this, so a chain such as UnsegmentedClause to SegmentationSpec to Compound
 * ends in the ANSI SQL provider's base implementation. A derived provider that overrides one link
 * changes the behaviour of every kind chained through it.
 */
namespace Miberia.Vt.Sql.Ast{

	public abstract partial class VtDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		//-----------------------------   ProjectionsList  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 97, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeProjectionsList(VtProjectionsList node, TContext ctx)
		{
			// A ProjectionsList leaving the tree is handled exactly as a ProjectionsOption, which
			// in turn falls through to the Compound exit hook and then to the base provider.
			this.ExitNodeProjectionsOption(node, ctx);
		}
		//-----------------------------   RoutineBodyCompoundStat  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 98, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitRoutineBodyCompoundStat(VtRoutineBodyCompoundStat node, TContext ctx)
		{
			// RoutineBodyCompoundStat nodes reuse the RoutineBodyOptions hooks for every phase, so
			// an override of VisitRoutineBodyOptions also sees these nodes.
			this.VisitRoutineBodyOptions(node, ctx);
		}
		/// <summary>
		/// The five hooks of one node kind share the same second attribute argument (98 here) and
		/// differ only in the VisitorRequest phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 98, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRoutineBodyCompoundStat(VtRoutineBodyCompoundStat node, TContext ctx)
		{
			// Forwarding keeps the phase unchanged: BeforeChildren always maps to BeforeChildren,
			// never to Visit or EnterNode.
			this.BeforeChildrenRoutineBodyOptions(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 98, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyCompoundStat(VtRoutineBodyCompoundStat node, TContext ctx)
		{
			// After the node's children have been walked, control passes to the RoutineBodyOptions
			// counterpart with the same node instance.
			this.AfterChildrenRoutineBodyOptions(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 98, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyCompoundStat(VtRoutineBodyCompoundStat node, TContext ctx)
		{
			// Entry into a RoutineBodyCompoundStat is delegated just like the other phases, so no
			// handling exists here that is specific to this node kind.
			this.EnterNodeRoutineBodyOptions(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 98, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyCompoundStat(VtRoutineBodyCompoundStat node, TContext ctx)
		{
			// Exit follows the same route, which keeps Enter and Exit handling paired for this
			// node kind.
			this.ExitNodeRoutineBodyOptions(node, ctx);
		}
		//-----------------------------   SegmentationSpec  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 99, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSegmentationSpec(VtSegmentationSpec node, TContext ctx)
		{
			// SegmentationSpec is treated as a plain Compound; UnsegmentedClause is chained
			// through here, so a change in this method also reaches UnsegmentedClause nodes.
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Second argument 99 groups these five SegmentationSpec hooks.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 99, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSegmentationSpec(VtSegmentationSpec node, TContext ctx)
		{
			// Hands the node to the Compound hook without changing it, before the node's children
			// are walked.
			this.BeforeChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 99, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSegmentationSpec(VtSegmentationSpec node, TContext ctx)
		{
			// Mirrors BeforeChildrenSegmentationSpec for the point after the children have been
			// walked.
			this.AfterChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 99, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSegmentationSpec(VtSegmentationSpec node, TContext ctx)
		{
			// An override of EnterNodeSegmentationSpec in a derived class would run for both
			// VtSegmentationSpec and VtUnsegmentedClause nodes.
			this.EnterNodeCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 99, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSegmentationSpec(VtSegmentationSpec node, TContext ctx)
		{
			// Exit is delegated to ExitNodeCompound, matching the Enter path above.
			this.ExitNodeCompound(node, ctx);
		}
		//-----------------------------   SpecificLanguage  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 100, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSpecificLanguage(VtSpecificLanguage node, TContext ctx)
		{
			// SpecificLanguage nodes are routed to the LanguageName hooks for every phase.
			this.VisitLanguageName(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 100, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSpecificLanguage(VtSpecificLanguage node, TContext ctx)
		{
			// Same phase-for-phase forwarding as VisitSpecificLanguage, here for the point before
			// the node's children are walked.
			this.BeforeChildrenLanguageName(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 100, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSpecificLanguage(VtSpecificLanguage node, TContext ctx)
		{
			this.AfterChildrenLanguageName(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 100, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSpecificLanguage(VtSpecificLanguage node, TContext ctx)
		{
			// Entry is delegated to EnterNodeLanguageName, the same target family as the other
			// four phases.
			this.EnterNodeLanguageName(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 100, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSpecificLanguage(VtSpecificLanguage node, TContext ctx)
		{
			// Exit goes to ExitNodeLanguageName, keeping Enter and Exit on one target family.
			this.ExitNodeLanguageName(node, ctx);
		}
		//-----------------------------   Stat  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 101, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStat(VtStat node, TContext ctx)
		{
			// Stat ends its chain here: base names the ANSI SQL provider, so that provider's
			// implementation is called directly, with no virtual dispatch at this step.
			base.VisitStat(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 101, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat(VtStat node, TContext ctx)
		{
			// Like VisitStat, goes straight to the base provider instead of to another hook in
			// this class.
			base.BeforeChildrenStat(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 101, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat(VtStat node, TContext ctx)
		{
			// Direct base call after the children have been walked; no broader Vt kind sits
			// between Stat and the ANSI layer.
			base.AfterChildrenStat(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 101, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat(VtStat node, TContext ctx)
		{
			// Entry into a Stat is passed unchanged to the base provider's EnterNodeStat.
			base.EnterNodeStat(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 101, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat(VtStat node, TContext ctx)
		{
			// Exit is handled by the base provider, matching EnterNodeStat.
			base.ExitNodeStat(node, ctx);
		}
		//-----------------------------   UnsegmentedClause  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 102, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitUnsegmentedClause(VtUnsegmentedClause node, TContext ctx)
		{
			// Two hops: an UnsegmentedClause goes to VisitSegmentationSpec, then to VisitCompound,
			// then to the base provider, so overriding any of those three affects this node.
			this.VisitSegmentationSpec(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 102, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUnsegmentedClause(VtUnsegmentedClause node, TContext ctx)
		{
			// Before the children are walked, the node follows the same two-hop route through
			// SegmentationSpec to Compound.
			this.BeforeChildrenSegmentationSpec(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 102, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUnsegmentedClause(VtUnsegmentedClause node, TContext ctx)
		{
			// After the children have been walked, the node likewise passes through
			// AfterChildrenSegmentationSpec before reaching the Compound hook.
			this.AfterChildrenSegmentationSpec(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 102, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUnsegmentedClause(VtUnsegmentedClause node, TContext ctx)
		{
			// Routed through EnterNodeSegmentationSpec rather than straight to EnterNodeCompound,
			// so SegmentationSpec overrides also apply here.
			this.EnterNodeSegmentationSpec(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 102, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUnsegmentedClause(VtUnsegmentedClause node, TContext ctx)
		{
			// Exit uses the same route as entry, so paired Enter and Exit overrides on
			// SegmentationSpec stay balanced for this node.
			this.ExitNodeSegmentationSpec(node, ctx);
		}
		//-----------------------------   ValueArgument  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 103, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitValueArgument(VtValueArgument node, TContext ctx)
		{
			// ValueArgument is handled as an ArgumentBase in every phase.
			this.VisitArgumentBase(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 103, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenValueArgument(VtValueArgument node, TContext ctx)
		{
			// Before its children are walked, the node is handed on unchanged to the ArgumentBase
			// hook.
			this.BeforeChildrenArgumentBase(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 103, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenValueArgument(VtValueArgument node, TContext ctx)
		{
			this.AfterChildrenArgumentBase(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 103, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeValueArgument(VtValueArgument node, TContext ctx)
		{
			// Entry for a ValueArgument is delegated to EnterNodeArgumentBase, like the other
			// phases.
			this.EnterNodeArgumentBase(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 103, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeValueArgument(VtValueArgument node, TContext ctx)
		{
			// Exit matches the Enter route, going to ExitNodeArgumentBase.
			this.ExitNodeArgumentBase(node, ctx);
		}
		//-----------------------------   AlterTableSetAction  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 120, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAlterTableSetAction(VtAlterTableSetAction node, TContext ctx)
		{
			// AlterTableSetAction goes straight to the Compound hooks, one hop from the base
			// provider.
			this.VisitCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 120, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterTableSetAction(VtAlterTableSetAction node, TContext ctx)
		{
			// Before its children are walked, the node goes directly to BeforeChildrenCompound,
			// with no intermediate kind.
			this.BeforeChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 120, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterTableSetAction(VtAlterTableSetAction node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 120, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterTableSetAction(VtAlterTableSetAction node, TContext ctx)
		{
			// Entry for this node kind is the Compound entry; nothing specific to
			// AlterTableSetAction runs here.
			this.EnterNodeCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 120, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterTableSetAction(VtAlterTableSetAction node, TContext ctx)
		{
			// Exit likewise falls through to ExitNodeCompound.
			this.ExitNodeCompound(node, ctx);
		}
		//-----------------------------   BinaryOperatorBase  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 121, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitBinaryOperatorBase(VtBinaryOperatorBase node, TContext ctx)
		{
			// Binary operators are handled as general expressions; UnaryOperatorBase uses the same
			// Expr target, so an Expr override sees both.
			this.VisitExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 121, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryOperatorBase(VtBinaryOperatorBase node, TContext ctx)
		{
			// Before its children are walked, the node is passed to BeforeChildrenExpr, in step
			// with the Visit hook.
			this.BeforeChildrenExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 121, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryOperatorBase(VtBinaryOperatorBase node, TContext ctx)
		{
			this.AfterChildrenExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 121, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryOperatorBase(VtBinaryOperatorBase node, TContext ctx)
		{
			// Entry for a binary operator is the Expr entry hook.
			this.EnterNodeExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 121, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryOperatorBase(VtBinaryOperatorBase node, TContext ctx)
		{
			// Exit mirrors entry and goes through ExitNodeExpr.
			this.ExitNodeExpr(node, ctx);
		}
		//-----------------------------   UnaryOperatorBase  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 122, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitUnaryOperatorBase(VtUnaryOperatorBase node, TContext ctx)
		{
			// Unary operators follow the same Expr route as binary ones, so the two differ only if
			// a derived class overrides these specific hooks.
			this.VisitExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 122, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUnaryOperatorBase(VtUnaryOperatorBase node, TContext ctx)
		{
			// Before the operand children are walked, the node goes to BeforeChildrenExpr.
			this.BeforeChildrenExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 122, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUnaryOperatorBase(VtUnaryOperatorBase node, TContext ctx)
		{
			this.AfterChildrenExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 122, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUnaryOperatorBase(VtUnaryOperatorBase node, TContext ctx)
		{
			// Entry goes through EnterNodeExpr, shared with BinaryOperatorBase.
			this.EnterNodeExpr(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 122, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUnaryOperatorBase(VtUnaryOperatorBase node, TContext ctx)
		{
			// Exit likewise uses the shared ExitNodeExpr hook.
			this.ExitNodeExpr(node, ctx);
		}
		//-----------------------------   VtCompound  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 123, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCompound(VtCompound node, TContext ctx)
		{
			// Compound is where the SegmentationSpec, UnsegmentedClause, AlterTableSetAction,
			// ProjectionsOption and ProjectionsList chains meet before reaching the base provider.
			base.VisitCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 123, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompound(VtCompound node, TContext ctx)
		{
			// Calls the base provider's BeforeChildrenCompound directly; overriding this method in
			// a derived class changes the BeforeChildren step for every kind chained to Compound.
			base.BeforeChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 123, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompound(VtCompound node, TContext ctx)
		{
			// Every AfterChildren chain that ends in Compound reaches the base provider at this
			// call.
			base.AfterChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 123, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompound(VtCompound node, TContext ctx)
		{
			// Entry for all Compound-based kinds reaches the base provider here.
			base.EnterNodeCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 123, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompound(VtCompound node, TContext ctx)
		{
			// Exit for all Compound-based kinds reaches the base provider here, pairing with
			// EnterNodeCompound.
			base.ExitNodeCompound(node, ctx);
		}
		//-----------------------------   ProjectionsOption  -----------------------------\\
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 124, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitProjectionsOption(VtProjectionsOption node, TContext ctx)
		{
			// ProjectionsOption is one hop from Compound; ProjectionsList exit handling also
			// passes through this family.
			this.VisitCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 124, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenProjectionsOption(VtProjectionsOption node, TContext ctx)
		{
			// Before its children are walked, the node is forwarded unchanged to
			// BeforeChildrenCompound.
			this.BeforeChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 124, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenProjectionsOption(VtProjectionsOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 124, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeProjectionsOption(VtProjectionsOption node, TContext ctx)
		{
			// Entry goes to EnterNodeCompound and from there to the base provider.
			this.EnterNodeCompound(node, ctx);
		}
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 124, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeProjectionsOption(VtProjectionsOption node, TContext ctx)
		{
			// Reached both for ProjectionsOption nodes and for ProjectionsList nodes via
			// ExitNodeProjectionsList, so an override here affects both kinds.
			this.ExitNodeCompound(node, ctx);
		}
	}
}
