/*
 * Defines default hooks that a visitor over a T12Data SQL syntax tree can call for particular node
 * types. Each hook is virtual and carries a DelegateRequest attribute with two numbers and a
 * VisitorRequest phase. The body only forwards the same node and context to the hook for a more
 * general node kind: keyword, function expression, compound, cast, cast target, cast argument
 * value, or at-time-zone value. A subclass can override one hook to change how one node type is
 * handled in one phase. Every other hook keeps this forwarding and so falls back to the general
 * handler. No hook here returns a value or reads or changes state of its own; any effect comes
 * from the handler it calls and from the TContext object passed along.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;


namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// All hooks for one node type share the same second attribute number, 857 here, and differ
		/// only in the VisitorRequest phase. A new hook for this node type should reuse 857, and a
		/// new node type needs a number of its own.
		/// </summary>
		[DelegateRequest(1, 857, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTypeAliasKeyword(TdTypeAliasKeyword node, TContext ctx)
        {
			// Unlike the keyword hooks below, the type alias keyword hooks forward to methods with
			// a Base suffix, not to the shared keyword handlers. Behavior for this node type
			// therefore follows whatever those Base methods do.
			BeforeChildrenTypeAliasKeywordBase(node, ctx);
        }

		[DelegateRequest(1, 857, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTypeAliasKeyword(TdTypeAliasKeyword node, TContext ctx)
        {
			AfterChildrenTypeAliasKeywordBase(node, ctx);
        }

		/// <summary>
		/// The EnterNode hook is kept apart from the Visit and BeforeChildren hooks because each
		/// phase is a separate delegate request. Overriding one phase leaves the other phases on
		/// their defaults.
		/// </summary>
		[DelegateRequest(1, 857, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTypeAliasKeyword(TdTypeAliasKeyword node, TContext ctx)
        {
			EnterNodeTypeAliasKeywordBase(node, ctx);
        }

		/// <summary>
		/// An override that drops the call to ExitNodeTypeAliasKeywordBase also drops any
		/// exit-phase work that method does for this node.
		/// </summary>
		[DelegateRequest(1, 857, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeAliasKeyword(TdTypeAliasKeyword node, TContext ctx)
        {
			ExitNodeTypeAliasKeywordBase(node, ctx);
        }

		/// <summary>
		/// A UDT grant keyword gets no handling of its own in any of its five phases. Each phase
		/// goes to the matching general keyword hook, so a change to VisitKeyword and its siblings
		/// also reaches this node type.
		/// </summary>
		[DelegateRequest(1, 858, VisitorRequest.Visit)]
		protected virtual void VisitUdtGrantKeyword(TdUdtGrantKeyword node, TContext ctx)
        {
			VisitKeyword(node, ctx);
        }

		/// <summary>
		/// The phase forwarded to always matches the phase of the hook. BeforeChildren goes to
		/// BeforeChildrenKeyword, and the same holds for every pair in this class.
		/// </summary>
		[DelegateRequest(1, 858, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUdtGrantKeyword(TdUdtGrantKeyword node, TContext ctx)
        {
			BeforeChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 858, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUdtGrantKeyword(TdUdtGrantKeyword node, TContext ctx)
        {
			AfterChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 858, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUdtGrantKeyword(TdUdtGrantKeyword node, TContext ctx)
        {
			EnterNodeKeyword(node, ctx);
        }

		[DelegateRequest(1, 858, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUdtGrantKeyword(TdUdtGrantKeyword node, TContext ctx)
        {
			ExitNodeKeyword(node, ctx);
        }

		/// <summary>
		/// The XML common-functions keyword node is treated exactly like any other keyword in all
		/// five phases, under request number 859.
		/// </summary>
		[DelegateRequest(1, 859, VisitorRequest.Visit)]
		protected virtual void VisitXmlCommonFunctionsKeywords(TdXmlCommonFunctionsKeywords node, TContext ctx)
        {
			VisitKeyword(node, ctx);
        }

		[DelegateRequest(1, 859, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlCommonFunctionsKeywords(TdXmlCommonFunctionsKeywords node, TContext ctx)
        {
			BeforeChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 859, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlCommonFunctionsKeywords(TdXmlCommonFunctionsKeywords node, TContext ctx)
        {
			AfterChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 859, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlCommonFunctionsKeywords(TdXmlCommonFunctionsKeywords node, TContext ctx)
        {
			EnterNodeKeyword(node, ctx);
        }

		[DelegateRequest(1, 859, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlCommonFunctionsKeywords(TdXmlCommonFunctionsKeywords node, TContext ctx)
        {
			ExitNodeKeyword(node, ctx);
        }

		/// <summary>
		/// The XML-or-XMLTYPE keyword node likewise falls through to the generic keyword hooks,
		/// under request number 860.
		/// </summary>
		[DelegateRequest(1, 860, VisitorRequest.Visit)]
		protected virtual void VisitXmlOrXmlTypeKeyword(TdXmlOrXmlTypeKeyword node, TContext ctx)
        {
			VisitKeyword(node, ctx);
        }

		[DelegateRequest(1, 860, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlOrXmlTypeKeyword(TdXmlOrXmlTypeKeyword node, TContext ctx)
        {
			BeforeChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 860, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlOrXmlTypeKeyword(TdXmlOrXmlTypeKeyword node, TContext ctx)
        {
			AfterChildrenKeyword(node, ctx);
        }

		[DelegateRequest(1, 860, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlOrXmlTypeKeyword(TdXmlOrXmlTypeKeyword node, TContext ctx)
        {
			EnterNodeKeyword(node, ctx);
        }

		[DelegateRequest(1, 860, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlOrXmlTypeKeyword(TdXmlOrXmlTypeKeyword node, TContext ctx)
        {
			ExitNodeKeyword(node, ctx);
        }

		/// <summary>
		/// An ambiguous cast-or-function node is handled as a function expression in every phase.
		/// Overriding these five hooks is where it could be told apart from an ordinary function
		/// call.
		/// </summary>
		[DelegateRequest(1, 30, VisitorRequest.Visit)]
		protected virtual void VisitAmbiguousCastOrFunction(TdAmbiguousCastOrFunction node, TContext ctx)
        {
			VisitFunctionExpr(node, ctx);
        }

		[DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAmbiguousCastOrFunction(TdAmbiguousCastOrFunction node, TContext ctx)
        {
			BeforeChildrenFunctionExpr(node, ctx);
        }

		[DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAmbiguousCastOrFunction(TdAmbiguousCastOrFunction node, TContext ctx)
        {
			AfterChildrenFunctionExpr(node, ctx);
        }

		[DelegateRequest(1, 30, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAmbiguousCastOrFunction(TdAmbiguousCastOrFunction node, TContext ctx)
        {
			EnterNodeFunctionExpr(node, ctx);
        }

		[DelegateRequest(1, 30, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAmbiguousCastOrFunction(TdAmbiguousCastOrFunction node, TContext ctx)
        {
			ExitNodeFunctionExpr(node, ctx);
        }

		/// <summary>
		/// An AT TIME ZONE node is passed as it is to the compound handlers, with no explicit
		/// upcast. This differs from the cast argument and format argument hooks, which write the
		/// upcast out.
		/// </summary>
		[DelegateRequest(1, 31, VisitorRequest.Visit)]
		protected virtual void VisitAtTimeZone(TdAtTimeZone node, TContext ctx)
        {
			VisitCompound(node, ctx);
        }

		[DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAtTimeZone(TdAtTimeZone node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

		[DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAtTimeZone(TdAtTimeZone node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

		[DelegateRequest(1, 31, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAtTimeZone(TdAtTimeZone node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

		[DelegateRequest(1, 31, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAtTimeZone(TdAtTimeZone node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

		/// <summary>
		/// These cast hooks have the same names as the general cast hooks and differ only in the
		/// parameter type.
		/// </summary>
		[DelegateRequest(1, 32, VisitorRequest.Visit)]
		protected virtual void VisitCast(TdCast node, TContext ctx)
        {
			// The cast to SqlCast matters here. Without it, node keeps its static type TdCast,
			// overload resolution picks this same method again, and the call recurses until the
			// stack overflows. With it, the SqlCast overload is chosen. The same reference is
			// passed on, and a null node stays null.
			VisitCast(node as SqlCast, ctx);
        }

		[DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCast(TdCast node, TContext ctx)
        {
			// Same overload choice as in VisitCast. Removing the SqlCast cast here, or in any of
			// the three hooks that follow, turns that phase into endless self-recursion.
			BeforeChildrenCast(node as SqlCast, ctx);
        }

		[DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCast(TdCast node, TContext ctx)
        {
			AfterChildrenCast(node as SqlCast, ctx);
        }

		[DelegateRequest(1, 32, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCast(TdCast node, TContext ctx)
        {
			EnterNodeCast(node as SqlCast, ctx);
        }

		[DelegateRequest(1, 32, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCast(TdCast node, TContext ctx)
        {
			ExitNodeCast(node as SqlCast, ctx);
        }

		/// <summary>
		/// A cast argument is treated as a generic compound node in every phase.
		/// </summary>
		[DelegateRequest(1, 33, VisitorRequest.Visit)]
		protected virtual void VisitCastArgument(TdCastArgument node, TContext ctx)
        {
			// The as-expression makes the static type SqlCompound, so the compound overload of
			// VisitCompound is the one chosen. For a non-null node it hands on the same object.
			VisitCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCastArgument(TdCastArgument node, TContext ctx)
        {
			BeforeChildrenCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCastArgument(TdCastArgument node, TContext ctx)
        {
			AfterChildrenCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 33, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCastArgument(TdCastArgument node, TContext ctx)
        {
			EnterNodeCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 33, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCastArgument(TdCastArgument node, TContext ctx)
        {
			ExitNodeCompound(node as SqlCompound, ctx);
        }

		/// <summary>
		/// A cast argument given by a data attribute forwards to the cast-argument-value hooks, not
		/// to the compound hooks used for TdCastArgument. It therefore shares its handling with the
		/// by-type variant below.
		/// </summary>
		[DelegateRequest(1, 34, VisitorRequest.Visit)]
		protected virtual void VisitCastArgumentByDataAttribute(TdCastArgumentByDataAttribute node, TContext ctx)
        {
			VisitCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCastArgumentByDataAttribute(TdCastArgumentByDataAttribute node, TContext ctx)
        {
			BeforeChildrenCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCastArgumentByDataAttribute(TdCastArgumentByDataAttribute node, TContext ctx)
        {
			AfterChildrenCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 34, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCastArgumentByDataAttribute(TdCastArgumentByDataAttribute node, TContext ctx)
        {
			EnterNodeCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 34, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCastArgumentByDataAttribute(TdCastArgumentByDataAttribute node, TContext ctx)
        {
			ExitNodeCastArgumentValue(node, ctx);
        }

		/// <summary>
		/// A cast argument given by type goes through the same cast-argument-value hooks as the
		/// data-attribute form. Overriding those shared hooks changes both forms at once.
		/// </summary>
		[DelegateRequest(1, 35, VisitorRequest.Visit)]
		protected virtual void VisitCastArgumentByType(TdCastArgumentByType node, TContext ctx)
        {
			VisitCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCastArgumentByType(TdCastArgumentByType node, TContext ctx)
        {
			BeforeChildrenCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCastArgumentByType(TdCastArgumentByType node, TContext ctx)
        {
			AfterChildrenCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 35, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCastArgumentByType(TdCastArgumentByType node, TContext ctx)
        {
			EnterNodeCastArgumentValue(node, ctx);
        }

		[DelegateRequest(1, 35, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCastArgumentByType(TdCastArgumentByType node, TContext ctx)
        {
			ExitNodeCastArgumentValue(node, ctx);
        }

		/// <summary>
		/// Data-attribute cast targets are one of four target kinds here, together with format,
		/// date and expression targets, that all funnel into the same cast-target hooks. Each has
		/// its own request number, 36 to 39.
		/// </summary>
		[DelegateRequest(1, 36, VisitorRequest.Visit)]
		protected virtual void VisitDataAttributeCastTarget(TdDataAttributeCastTarget node, TContext ctx)
        {
			VisitCastTarget(node, ctx);
        }

		[DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDataAttributeCastTarget(TdDataAttributeCastTarget node, TContext ctx)
        {
			BeforeChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDataAttributeCastTarget(TdDataAttributeCastTarget node, TContext ctx)
        {
			AfterChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 36, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDataAttributeCastTarget(TdDataAttributeCastTarget node, TContext ctx)
        {
			EnterNodeCastTarget(node, ctx);
        }

		[DelegateRequest(1, 36, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDataAttributeCastTarget(TdDataAttributeCastTarget node, TContext ctx)
        {
			ExitNodeCastTarget(node, ctx);
        }

		/// <summary>
		/// A FORMAT target is handled as a cast target, so a cast-target override affects it too
		/// unless these hooks are overridden as well.
		/// </summary>
		[DelegateRequest(1, 37, VisitorRequest.Visit)]
		protected virtual void VisitDataAttributeFormatTarget(TdDataAttributeFormatTarget node, TContext ctx)
        {
			VisitCastTarget(node, ctx);
        }

		[DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDataAttributeFormatTarget(TdDataAttributeFormatTarget node, TContext ctx)
        {
			BeforeChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDataAttributeFormatTarget(TdDataAttributeFormatTarget node, TContext ctx)
        {
			AfterChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 37, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDataAttributeFormatTarget(TdDataAttributeFormatTarget node, TContext ctx)
        {
			EnterNodeCastTarget(node, ctx);
        }

		[DelegateRequest(1, 37, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDataAttributeFormatTarget(TdDataAttributeFormatTarget node, TContext ctx)
        {
			ExitNodeCastTarget(node, ctx);
        }

		/// <summary>
		/// Date cast targets share the cast-target handling under request number 38.
		/// </summary>
		[DelegateRequest(1, 38, VisitorRequest.Visit)]
		protected virtual void VisitDateCastTarget(TdDateCastTarget node, TContext ctx)
        {
			VisitCastTarget(node, ctx);
        }

		[DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDateCastTarget(TdDateCastTarget node, TContext ctx)
        {
			BeforeChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDateCastTarget(TdDateCastTarget node, TContext ctx)
        {
			AfterChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 38, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDateCastTarget(TdDateCastTarget node, TContext ctx)
        {
			EnterNodeCastTarget(node, ctx);
        }

		[DelegateRequest(1, 38, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDateCastTarget(TdDateCastTarget node, TContext ctx)
        {
			ExitNodeCastTarget(node, ctx);
        }

		/// <summary>
		/// Expression cast targets share the cast-target handling under request number 39.
		/// Overriding only this group leaves the other three target kinds on the shared path.
		/// </summary>
		[DelegateRequest(1, 39, VisitorRequest.Visit)]
		protected virtual void VisitExpressionCastTarget(TdExpressionCastTarget node, TContext ctx)
        {
			VisitCastTarget(node, ctx);
        }

		[DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExpressionCastTarget(TdExpressionCastTarget node, TContext ctx)
        {
			BeforeChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExpressionCastTarget(TdExpressionCastTarget node, TContext ctx)
        {
			AfterChildrenCastTarget(node, ctx);
        }

		[DelegateRequest(1, 39, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExpressionCastTarget(TdExpressionCastTarget node, TContext ctx)
        {
			EnterNodeCastTarget(node, ctx);
        }

		[DelegateRequest(1, 39, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExpressionCastTarget(TdExpressionCastTarget node, TContext ctx)
        {
			ExitNodeCastTarget(node, ctx);
        }

		/// <summary>
		/// A format argument, like a cast argument, is handed to the compound hooks. The explicit
		/// upcast to SqlCompound picks the compound overload.
		/// </summary>
		[DelegateRequest(1, 40, VisitorRequest.Visit)]
		protected virtual void VisitFormatArgument(TdFormatArgument node, TContext ctx)
        {
			VisitCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFormatArgument(TdFormatArgument node, TContext ctx)
        {
			BeforeChildrenCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFormatArgument(TdFormatArgument node, TContext ctx)
        {
			AfterChildrenCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 40, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFormatArgument(TdFormatArgument node, TContext ctx)
        {
			EnterNodeCompound(node as SqlCompound, ctx);
        }

		[DelegateRequest(1, 40, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFormatArgument(TdFormatArgument node, TContext ctx)
        {
			ExitNodeCompound(node as SqlCompound, ctx);
        }

		/// <summary>
		/// A LOCAL value and a source value are both forwarded to the at-time-zone-value hooks. The
		/// two therefore share one handler per phase.
		/// </summary>
		[DelegateRequest(1, 41, VisitorRequest.Visit)]
		protected virtual void VisitLocalValue(TdLocalValue node, TContext ctx)
        {
			VisitAtTimeZoneValue(node, ctx);
        }

		[DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalValue(TdLocalValue node, TContext ctx)
        {
			BeforeChildrenAtTimeZoneValue(node, ctx);
        }

		[DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalValue(TdLocalValue node, TContext ctx)
        {
			AfterChildrenAtTimeZoneValue(node, ctx);
        }

		[DelegateRequest(1, 41, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalValue(TdLocalValue node, TContext ctx)
        {
			EnterNodeAtTimeZoneValue(node, ctx);
        }

		[DelegateRequest(1, 41, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalValue(TdLocalValue node, TContext ctx)
        {
			ExitNodeAtTimeZoneValue(node, ctx);
        }

		/// <summary>
		/// The source value uses request number 42, the number after LOCAL's 41. Like every hook
		/// here, it forwards unchanged to the general handler for the same phase.
		/// </summary>
		[DelegateRequest(1, 42, VisitorRequest.Visit)]
		protected virtual void VisitSourceValue(TdSourceValue node, TContext ctx)
        {
			VisitAtTimeZoneValue(node, ctx);
        }
	}

}
