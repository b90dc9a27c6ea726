/*
 * Routes visitor callbacks for a run of Snowflake syntax nodes to the handlers of the more general
 * node kinds they build on. Each node kind has a region of protected virtual methods, one per
 * request kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each method passes its
 * node and context unchanged to the handler for the same request kind on a general node, such as
 * Compound, Expr or StringValueFunctionExpr. No state is kept here, so whatever the general
 * handlers record in the context is what the caller sees. A subclass can override one method to
 * change a single node kind and request, and the rest keep forwarding.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast;
#region SfDelegateProvider
public abstract partial class SfDelegateProvider<TContext>
	: SqlDelegateProvider<TContext>
{
	#region Rtrim
	/// <summary>
	/// Within this region every DelegateRequest attribute repeats the same first two arguments and
	/// differs only in the request kind. The second argument steps up by one from region to region,
	/// so no two regions share it. A new handler for this node kind follows the same pattern.
	/// </summary>
	[DelegateRequest(1, 216, VisitorRequest.Visit)]
	protected virtual void VisitRtrim(SfRtrim node, TContext ctx)
	{
		// Rtrim adds no logic of its own and hands the node to the generic string-value-function
		// handler. CharacterSubstringFunctionExpr further down uses the same target, so a change
		// to that handler reaches both node kinds.
		this.VisitStringValueFunctionExpr(node, ctx);
	}
	/// <summary>
	/// Each request kind forwards to the handler of the same kind on the general node. Sending
	/// BeforeChildren here to AfterChildrenStringValueFunctionExpr, for example, would run the
	/// general logic for a different request than the one the visitor raised.
	/// </summary>
	[DelegateRequest(1, 216, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRtrim(SfRtrim node, TContext ctx)
	{
		this.BeforeChildrenStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 216, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRtrim(SfRtrim node, TContext ctx)
	{
		this.AfterChildrenStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 216, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRtrim(SfRtrim node, TContext ctx)
	{
		this.EnterNodeStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 216, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRtrim(SfRtrim node, TContext ctx)
	{
		this.ExitNodeStringValueFunctionExpr(node, ctx);
	}
	#endregion
	#region SampleClause
	/// <summary>
	/// A sampling clause is handled like any other select-body clause. Code that reacts to
	/// select-body clauses through those handlers also sees sample clauses, unless a subclass
	/// overrides the five methods of this region.
	/// </summary>
	[DelegateRequest(1, 217, VisitorRequest.Visit)]
	protected virtual void VisitSampleClause(SfSampleClause node, TContext ctx)
	{
		this.VisitSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 217, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSampleClause(SfSampleClause node, TContext ctx)
	{
		this.BeforeChildrenSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 217, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSampleClause(SfSampleClause node, TContext ctx)
	{
		this.AfterChildrenSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 217, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSampleClause(SfSampleClause node, TContext ctx)
	{
		this.EnterNodeSelectBodyClause(node, ctx);
	}
	[DelegateRequest(1, 217, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSampleClause(SfSampleClause node, TContext ctx)
	{
		this.ExitNodeSelectBodyClause(node, ctx);
	}
	#endregion
	#region SampleSeed
	/// <summary>
	/// The seed falls back to the Compound handlers. Six other regions in this file use the same
	/// fallback: the nested procedure definition and heading, the three pivot parts and
	/// CommaLengthExpr.
	/// </summary>
	[DelegateRequest(1, 218, VisitorRequest.Visit)]
	protected virtual void VisitSampleSeed(SfSampleSeed node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 218, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSampleSeed(SfSampleSeed node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 218, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSampleSeed(SfSampleSeed node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 218, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSampleSeed(SfSampleSeed node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 218, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSampleSeed(SfSampleSeed node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region SampleSequence
	/// <summary>
	/// The sample sequence reuses the parenthesized-expression handlers. Anything those handlers do
	/// for a parenthesized expression also happens for this node.
	/// </summary>
	[DelegateRequest(1, 219, VisitorRequest.Visit)]
	protected virtual void VisitSampleSequence(SfSampleSequence node, TContext ctx)
	{
		this.VisitParenthesizedExpr(node, ctx);
	}
	[DelegateRequest(1, 219, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSampleSequence(SfSampleSequence node, TContext ctx)
	{
		this.BeforeChildrenParenthesizedExpr(node, ctx);
	}
	[DelegateRequest(1, 219, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSampleSequence(SfSampleSequence node, TContext ctx)
	{
		this.AfterChildrenParenthesizedExpr(node, ctx);
	}
	[DelegateRequest(1, 219, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSampleSequence(SfSampleSequence node, TContext ctx)
	{
		this.EnterNodeParenthesizedExpr(node, ctx);
	}
	[DelegateRequest(1, 219, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSampleSequence(SfSampleSequence node, TContext ctx)
	{
		this.ExitNodeParenthesizedExpr(node, ctx);
	}
	#endregion
	#region Trim
	/// <summary>
	/// Trim goes to the TrimFunction handlers, while Rtrim above goes to the string-value-function
	/// handlers. Overriding a TrimFunction handler therefore affects Trim but not Rtrim.
	/// </summary>
	[DelegateRequest(1, 220, VisitorRequest.Visit)]
	protected virtual void VisitTrim(SfTrim node, TContext ctx)
	{
		this.VisitTrimFunction(node, ctx);
	}
	[DelegateRequest(1, 220, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTrim(SfTrim node, TContext ctx)
	{
		this.BeforeChildrenTrimFunction(node, ctx);
	}
	[DelegateRequest(1, 220, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTrim(SfTrim node, TContext ctx)
	{
		this.AfterChildrenTrimFunction(node, ctx);
	}
	[DelegateRequest(1, 220, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTrim(SfTrim node, TContext ctx)
	{
		this.EnterNodeTrimFunction(node, ctx);
	}
	[DelegateRequest(1, 220, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTrim(SfTrim node, TContext ctx)
	{
		this.ExitNodeTrimFunction(node, ctx);
	}
	#endregion
	#region NestedProcedureBody
	/// <summary>
	/// Only the body of a nested procedure is routed to the RoutineBody handlers. The definition
	/// and heading in the next two regions fall back to Compound, so RoutineBody logic sees the
	/// body but not its surrounding definition.
	/// </summary>
	[DelegateRequest(1, 221, VisitorRequest.Visit)]
	protected virtual void VisitNestedProcedureBody(SfNestedProcedureBody node, TContext ctx)
	{
		this.VisitRoutineBody(node, ctx);
	}
	[DelegateRequest(1, 221, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedProcedureBody(SfNestedProcedureBody node, TContext ctx)
	{
		this.BeforeChildrenRoutineBody(node, ctx);
	}
	[DelegateRequest(1, 221, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedProcedureBody(SfNestedProcedureBody node, TContext ctx)
	{
		this.AfterChildrenRoutineBody(node, ctx);
	}
	[DelegateRequest(1, 221, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedProcedureBody(SfNestedProcedureBody node, TContext ctx)
	{
		this.EnterNodeRoutineBody(node, ctx);
	}
	[DelegateRequest(1, 221, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedProcedureBody(SfNestedProcedureBody node, TContext ctx)
	{
		this.ExitNodeRoutineBody(node, ctx);
	}
	#endregion
	#region NestedProcedureDefinition
	/// <summary>
	/// The nested procedure definition gets no handling beyond the Compound handlers. Routine-level
	/// behaviour for it needs an override here or in those handlers.
	/// </summary>
	[DelegateRequest(1, 222, VisitorRequest.Visit)]
	protected virtual void VisitNestedProcedureDefinition(SfNestedProcedureDefinition node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 222, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedProcedureDefinition(SfNestedProcedureDefinition node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 222, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedProcedureDefinition(SfNestedProcedureDefinition node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 222, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedProcedureDefinition(SfNestedProcedureDefinition node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 222, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedProcedureDefinition(SfNestedProcedureDefinition node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region NestedProcedureHeading
	/// <summary>
	/// The heading is routed to Compound like the definition, so both reach the same general
	/// handlers. A Compound handler that must tell them apart has to inspect the node's runtime
	/// type.
	/// </summary>
	[DelegateRequest(1, 223, VisitorRequest.Visit)]
	protected virtual void VisitNestedProcedureHeading(SfNestedProcedureHeading node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 223, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedProcedureHeading(SfNestedProcedureHeading node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 223, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNestedProcedureHeading(SfNestedProcedureHeading node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 223, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNestedProcedureHeading(SfNestedProcedureHeading node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 223, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNestedProcedureHeading(SfNestedProcedureHeading node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region PivotAnyOrderBy
	/// <summary>
	/// All three pivot sub-parts here (ANY ORDER BY, DEFAULT ON NULL and the IN item) fall back to
	/// Compound. Only the pivot operation itself, in the region after them, reaches pivot-specific
	/// handlers.
	/// </summary>
	[DelegateRequest(1, 224, VisitorRequest.Visit)]
	protected virtual void VisitPivotAnyOrderBy(SfPivotAnyOrderBy node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 224, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPivotAnyOrderBy(SfPivotAnyOrderBy node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 224, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPivotAnyOrderBy(SfPivotAnyOrderBy node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 224, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePivotAnyOrderBy(SfPivotAnyOrderBy node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 224, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePivotAnyOrderBy(SfPivotAnyOrderBy node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region PivotDefaultOnNull
	/// <summary>
	/// DEFAULT ON NULL is forwarded like its pivot siblings. A subclass that needs the default
	/// value treated differently overrides these methods rather than the pivot-operation ones.
	/// </summary>
	[DelegateRequest(1, 225, VisitorRequest.Visit)]
	protected virtual void VisitPivotDefaultOnNull(SfPivotDefaultOnNull node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 225, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPivotDefaultOnNull(SfPivotDefaultOnNull node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 225, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPivotDefaultOnNull(SfPivotDefaultOnNull node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 225, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePivotDefaultOnNull(SfPivotDefaultOnNull node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 225, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePivotDefaultOnNull(SfPivotDefaultOnNull node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region PivotInItem
	/// <summary>
	/// Each IN item is visited as its own Compound node. Per-item work done by the Compound
	/// handlers runs once per item.
	/// </summary>
	[DelegateRequest(1, 226, VisitorRequest.Visit)]
	protected virtual void VisitPivotInItem(SfPivotInItem node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 226, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPivotInItem(SfPivotInItem node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 226, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPivotInItem(SfPivotInItem node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 226, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePivotInItem(SfPivotInItem node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 226, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePivotInItem(SfPivotInItem node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region PivotOperation
	/// <summary>
	/// Unlike every other region, these methods call a method with the same name and cast the node
	/// first. SfPivotOperation is a more specific type than SqlPivotOperation. Without the cast, C#
	/// overload resolution would bind the call to this same method, which would then call itself
	/// until the stack overflowed. The cast makes the call select the overload that takes
	/// SqlPivotOperation.
	/// </summary>
	[DelegateRequest(1, 227, VisitorRequest.Visit)]
	protected virtual void VisitPivotOperation(SfPivotOperation node, TContext ctx)
	{
		// The cast changes only which overload is chosen. The object passed on is the same node,
		// so the general pivot handler still sees the Snowflake node.
		this.VisitPivotOperation((SqlPivotOperation)node, ctx);
	}
	[DelegateRequest(1, 227, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPivotOperation(SfPivotOperation node, TContext ctx)
	{
		this.BeforeChildrenPivotOperation((SqlPivotOperation)node, ctx);
	}
	[DelegateRequest(1, 227, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPivotOperation(SfPivotOperation node, TContext ctx)
	{
		this.AfterChildrenPivotOperation((SqlPivotOperation)node, ctx);
	}
	[DelegateRequest(1, 227, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePivotOperation(SfPivotOperation node, TContext ctx)
	{
		this.EnterNodePivotOperation((SqlPivotOperation)node, ctx);
	}
	/// <summary>
	/// Removing the cast from any of these five calls would turn that call into unbounded
	/// self-recursion.
	/// </summary>
	[DelegateRequest(1, 227, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePivotOperation(SfPivotOperation node, TContext ctx)
	{
		this.ExitNodePivotOperation((SqlPivotOperation)node, ctx);
	}
	#endregion
	#region CharacterSubstringFunctionExpr
	/// <summary>
	/// The substring function shares its target with Rtrim. A node of either kind is handled
	/// identically by the string-value-function handlers unless a subclass overrides its region.
	/// </summary>
	[DelegateRequest(1, 228, VisitorRequest.Visit)]
	protected virtual void VisitCharacterSubstringFunctionExpr(SfCharacterSubstringFunctionExpr node, TContext ctx)
	{
		this.VisitStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 228, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCharacterSubstringFunctionExpr(SfCharacterSubstringFunctionExpr node, TContext ctx)
	{
		this.BeforeChildrenStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 228, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCharacterSubstringFunctionExpr(SfCharacterSubstringFunctionExpr node, TContext ctx)
	{
		this.AfterChildrenStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 228, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCharacterSubstringFunctionExpr(SfCharacterSubstringFunctionExpr node, TContext ctx)
	{
		this.EnterNodeStringValueFunctionExpr(node, ctx);
	}
	[DelegateRequest(1, 228, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCharacterSubstringFunctionExpr(SfCharacterSubstringFunctionExpr node, TContext ctx)
	{
		this.ExitNodeStringValueFunctionExpr(node, ctx);
	}
	#endregion
	#region CommaLengthExpr
	/// <summary>
	/// The comma-and-length expression is handled as a plain Compound node. No expression-level
	/// handler is involved.
	/// </summary>
	[DelegateRequest(1, 229, VisitorRequest.Visit)]
	protected virtual void VisitCommaLengthExpr(SfCommaLengthExpr node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(1, 229, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCommaLengthExpr(SfCommaLengthExpr node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 229, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCommaLengthExpr(SfCommaLengthExpr node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(1, 229, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCommaLengthExpr(SfCommaLengthExpr node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(1, 229, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCommaLengthExpr(SfCommaLengthExpr node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	#endregion
	#region TryCastFunction
	/// <summary>
	/// TRY_CAST goes to the Expr handlers, so behaviour specific to it has to be added by
	/// overriding the methods in this region.
	/// </summary>
	[DelegateRequest(1, 230, VisitorRequest.Visit)]
	protected virtual void VisitTryCastFunction(SfTryCastFunction node, TContext ctx)
	{
		// Any override of VisitExpr in a subclass also runs for TRY_CAST nodes through this
		// forwarding.
		this.VisitExpr(node, ctx);
	}
	[DelegateRequest(1, 230, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTryCastFunction(SfTryCastFunction node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}
	[DelegateRequest(1, 230, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTryCastFunction(SfTryCastFunction node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}
	[DelegateRequest(1, 230, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTryCastFunction(SfTryCastFunction node, TContext ctx)
	{
		this.EnterNodeExpr(node, ctx);
	}
	[DelegateRequest(1, 230, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTryCastFunction(SfTryCastFunction node, TContext ctx)
	{
		this.ExitNodeExpr(node, ctx);
	}
	#endregion
	#region EmptyQuery
	/// <summary>
	/// An empty query is treated as a statement and forwarded to the Stat handlers. This region
	/// declares handlers for only two of the five request kinds, Visit and BeforeChildren, so it
	/// gives SfEmptyQuery no AfterChildren, EnterNode or ExitNode method.
	/// </summary>
	[DelegateRequest(1, 231, VisitorRequest.Visit)]
	protected virtual void VisitEmptyQuery(SfEmptyQuery node, TContext ctx)
	{
		this.VisitStat(node, ctx);
	}
	/// <summary>
	/// This is the last handler in the region. Its attribute repeats the same first two arguments
	/// as the Visit handler above, like every other pair in this file.
	/// </summary>
	[DelegateRequest(1, 231, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenEmptyQuery(SfEmptyQuery node, TContext ctx)
	{
		this.BeforeChildrenStat(node, ctx);
	}
	#endregion
}
#endregion
