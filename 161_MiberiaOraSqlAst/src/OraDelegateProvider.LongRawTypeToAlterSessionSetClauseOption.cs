/*
 * Maps a set of Oracle syntax node types to virtual visitor hooks (Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode) and forwards each hook to the same-named hook of a
 * broader node kind. The DelegateRequest attribute on each method pairs a node id with a request
 * kind, and all methods in one region share one id. No method here keeps state or reads ctx: the
 * context goes through unchanged to the broader handler. Because both the hook and its target are
 * virtual, a derived provider can override either the specific hook or the broader one, and the
 * forwarding decides which override a node reaches.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Oracle delegate provider.
	/// </summary>
	[DelegateProviderRoot(1, 1328)]
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region delegate OraLongRawType
		/// <summary>
		/// OraLongRawType has no handling of its own. Each of its five hooks passes the node and
		/// the unchanged context to the matching DataType hook, so an override of VisitDataType in
		/// a derived provider also runs for OraLongRawType nodes unless VisitLongRawType is
		/// overridden too.
		/// </summary>
		[DelegateRequest(1156, VisitorRequest.Visit)]
		protected virtual void VisitLongRawType(OraLongRawType node, TContext ctx)
		{
			// ctx is handed on as is, so whatever VisitDataType does with it is exactly what this
			// node's visit does.
			VisitDataType(node, ctx);
		}
		/// <summary>
		/// The five OraLongRawType methods all carry id 1156 and differ only in the request kind in
		/// the attribute.
		/// </summary>
		[DelegateRequest(1156, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLongRawType(OraLongRawType node, TContext ctx)
		{
			BeforeChildrenDataType(node, ctx);
		}

		[DelegateRequest(1156, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLongRawType(OraLongRawType node, TContext ctx)
		{
			AfterChildrenDataType(node, ctx);
		}

		[DelegateRequest(1156, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLongRawType(OraLongRawType node, TContext ctx)
		{
			EnterNodeDataType(node, ctx);
		}

		[DelegateRequest(1156, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLongRawType(OraLongRawType node, TContext ctx)
		{
			ExitNodeDataType(node, ctx);
		}
		#endregion

		#region delegate OraNumberPrecisionWithoutParenthesis
		/// <summary>
		/// OraNumberPrecisionWithoutParenthesis has the same routing as OraPrecisionDecimals below.
		/// Both send all five hooks to Compound, so the two node types behave identically until one
		/// of their own hooks is overridden.
		/// </summary>
		[DelegateRequest(1157, VisitorRequest.Visit)]
		protected virtual void VisitNumberPrecisionWithoutParenthesis(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
		{
			// This node has no more specific handler than Compound. These calls are virtual,
			// so Compound overrides do apply here.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// Each hook forwards to its same-named Compound hook. Keeping that pairing matters,
		/// because crossing BeforeChildren with AfterChildren would run the compound logic at the
		/// other point of the node's processing.
		/// </summary>
		[DelegateRequest(1157, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNumberPrecisionWithoutParenthesis(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1157, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNumberPrecisionWithoutParenthesis(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1157, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNumberPrecisionWithoutParenthesis(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1157, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNumberPrecisionWithoutParenthesis(OraNumberPrecisionWithoutParenthesis node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region delegate OraPrecisionDecimals
		/// <summary>
		/// Same pattern as the previous region: every OraPrecisionDecimals hook goes to the
		/// matching Compound hook with ctx unchanged.
		/// </summary>
		[DelegateRequest(1158, VisitorRequest.Visit)]
		protected virtual void VisitPrecisionDecimals(OraPrecisionDecimals node, TContext ctx)
		{
			// Routing to Compound rather than to a data type hook means an override of
			// VisitDataType is not reached for this node through this method.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1158, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrecisionDecimals(OraPrecisionDecimals node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1158, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrecisionDecimals(OraPrecisionDecimals node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1158, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrecisionDecimals(OraPrecisionDecimals node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1158, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrecisionDecimals(OraPrecisionDecimals node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region delegate OraPrecisionIntegerDefined
		/// <summary>
		/// OraPrecisionIntegerDefined and OraPrecisionIntegerUndefined, in the next region, both
		/// route to the DataTypeSizeArgument hooks rather than to DataType or Compound. Overriding
		/// VisitDataTypeSizeArgument therefore changes both at once; to treat only one differently,
		/// override its own hook here.
		/// </summary>
		[DelegateRequest(1159, VisitorRequest.Visit)]
		protected virtual void VisitPrecisionIntegerDefined(OraPrecisionIntegerDefined node, TContext ctx)
		{
			// The node is passed on as a DataTypeSizeArgument, so that broader hook and whatever
			// it forwards to decide what happens next.
			VisitDataTypeSizeArgument(node, ctx);
		}
		[DelegateRequest(1159, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrecisionIntegerDefined(OraPrecisionIntegerDefined node, TContext ctx)
		{
			BeforeChildrenDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1159, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrecisionIntegerDefined(OraPrecisionIntegerDefined node, TContext ctx)
		{
			AfterChildrenDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1159, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrecisionIntegerDefined(OraPrecisionIntegerDefined node, TContext ctx)
		{
			EnterNodeDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1159, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrecisionIntegerDefined(OraPrecisionIntegerDefined node, TContext ctx)
		{
			ExitNodeDataTypeSizeArgument(node, ctx);
		}
		#endregion

		#region delegate OraPrecisionIntegerUndefined
		/// <summary>
		/// Mirrors OraPrecisionIntegerDefined exactly, with its own id 1160, so the defined and
		/// undefined variants reach the same DataTypeSizeArgument code.
		/// </summary>
		[DelegateRequest(1160, VisitorRequest.Visit)]
		protected virtual void VisitPrecisionIntegerUndefined(OraPrecisionIntegerUndefined node, TContext ctx)
		{
			VisitDataTypeSizeArgument(node, ctx);
		}
		[DelegateRequest(1160, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPrecisionIntegerUndefined(OraPrecisionIntegerUndefined node, TContext ctx)
		{
			BeforeChildrenDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1160, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPrecisionIntegerUndefined(OraPrecisionIntegerUndefined node, TContext ctx)
		{
			AfterChildrenDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1160, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePrecisionIntegerUndefined(OraPrecisionIntegerUndefined node, TContext ctx)
		{
			EnterNodeDataTypeSizeArgument(node, ctx);
		}

		[DelegateRequest(1160, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePrecisionIntegerUndefined(OraPrecisionIntegerUndefined node, TContext ctx)
		{
			ExitNodeDataTypeSizeArgument(node, ctx);
		}
		#endregion

		#region delegate OraStringType
		/// <summary>
		/// OraStringType joins OraLongRawType and OraUriType in forwarding every hook to DataType.
		/// A single DataType override covers all three unless one of their own hooks is overridden.
		/// </summary>
		[DelegateRequest(1161, VisitorRequest.Visit)]
		protected virtual void VisitStringType(OraStringType node, TContext ctx)
		{
			VisitDataType(node, ctx);
		}
		[DelegateRequest(1161, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStringType(OraStringType node, TContext ctx)
		{
			BeforeChildrenDataType(node, ctx);
		}

		[DelegateRequest(1161, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStringType(OraStringType node, TContext ctx)
		{
			AfterChildrenDataType(node, ctx);
		}

		[DelegateRequest(1161, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStringType(OraStringType node, TContext ctx)
		{
			EnterNodeDataType(node, ctx);
		}

		[DelegateRequest(1161, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStringType(OraStringType node, TContext ctx)
		{
			ExitNodeDataType(node, ctx);
		}
		#endregion

		#region delegate OraSysPrefix
		/// <summary>
		/// OraSysPrefix uses id 1162 for all five of its request kinds.
		/// </summary>
		[DelegateRequest(1162, VisitorRequest.Visit)]
		protected virtual void VisitSysPrefix(OraSysPrefix node, TContext ctx)
		{
			// This routes to Compound through a virtual call, so an override of VisitCompound in
			// this class or in a derived converter applies to OraSysPrefix nodes.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1162, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSysPrefix(OraSysPrefix node, TContext ctx)
		{
			// Like Visit above, this virtual call lets an override of BeforeChildrenCompound apply
			// to OraSysPrefix nodes.
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1162, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSysPrefix(OraSysPrefix node, TContext ctx)
		{
			// The virtual call lets overrides of AfterChildrenCompound apply, so compound-level
			// customisation reaches OraSysPrefix here.
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1162, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSysPrefix(OraSysPrefix node, TContext ctx)
		{
			// The virtual call lets overrides of EnterNodeCompound apply. All five OraSysPrefix
			// steps behave the same way.
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1162, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSysPrefix(OraSysPrefix node, TContext ctx)
		{
			// The virtual call lets overrides of ExitNodeCompound apply to OraSysPrefix nodes.
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region delegate OraUriType
		/// <summary>
		/// OraUriType forwards like OraStringType. It has no node-specific step before or after the
		/// DataType call, so overriding VisitUriType replaces the DataType behavior for this node
		/// rather than adding to it, unless the override calls the base method.
		/// </summary>
		[DelegateRequest(1163, VisitorRequest.Visit)]
		protected virtual void VisitUriType(OraUriType node, TContext ctx)
		{
			VisitDataType(node, ctx);
		}
		[DelegateRequest(1163, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUriType(OraUriType node, TContext ctx)
		{
			BeforeChildrenDataType(node, ctx);
		}

		[DelegateRequest(1163, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUriType(OraUriType node, TContext ctx)
		{
			AfterChildrenDataType(node, ctx);
		}

		[DelegateRequest(1163, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUriType(OraUriType node, TContext ctx)
		{
			EnterNodeDataType(node, ctx);
		}

		[DelegateRequest(1163, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUriType(OraUriType node, TContext ctx)
		{
			ExitNodeDataType(node, ctx);
		}
		#endregion

		#region delegate OraWithLocalTimeZone
		/// <summary>
		/// OraWithLocalTimeZone is the only node in this file routed to the WithWithoutTimeZone
		/// hooks. An override of any of those hooks also reaches this node through these virtual
		/// calls.
		/// </summary>
		[DelegateRequest(1164, VisitorRequest.Visit)]
		protected virtual void VisitWithLocalTimeZone(OraWithLocalTimeZone node, TContext ctx)
		{
			// Passing the node as the broader time zone kind lets code written for that kind
			// handle this node without knowing its specific type.
			VisitWithWithoutTimeZone(node, ctx);
		}
		[DelegateRequest(1164, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithLocalTimeZone(OraWithLocalTimeZone node, TContext ctx)
		{
			BeforeChildrenWithWithoutTimeZone(node, ctx);
		}

		[DelegateRequest(1164, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithLocalTimeZone(OraWithLocalTimeZone node, TContext ctx)
		{
			AfterChildrenWithWithoutTimeZone(node, ctx);
		}

		[DelegateRequest(1164, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithLocalTimeZone(OraWithLocalTimeZone node, TContext ctx)
		{
			EnterNodeWithWithoutTimeZone(node, ctx);
		}

		[DelegateRequest(1164, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithLocalTimeZone(OraWithLocalTimeZone node, TContext ctx)
		{
			ExitNodeWithWithoutTimeZone(node, ctx);
		}
		#endregion

		#region delegate OraWrappedFunctionHeading
		/// <summary>
		/// The wrapped function, procedure, package and type headings all end at the
		/// CreateWrappedElement hooks. Function and procedure headings go there directly; package
		/// body and type body headings first pass through the package or type heading hooks.
		/// </summary>
		[DelegateRequest(1165, VisitorRequest.Visit)]
		protected virtual void VisitWrappedFunctionHeading(OraWrappedFunctionHeading node, TContext ctx)
		{
			// A single override of VisitCreateWrappedElement therefore affects this node and all
			// the other wrapped headings below that reach it.
			VisitCreateWrappedElement(node, ctx);
		}
		[DelegateRequest(1165, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedFunctionHeading(OraWrappedFunctionHeading node, TContext ctx)
		{
			BeforeChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1165, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedFunctionHeading(OraWrappedFunctionHeading node, TContext ctx)
		{
			AfterChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1165, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedFunctionHeading(OraWrappedFunctionHeading node, TContext ctx)
		{
			EnterNodeCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1165, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedFunctionHeading(OraWrappedFunctionHeading node, TContext ctx)
		{
			ExitNodeCreateWrappedElement(node, ctx);
		}
		#endregion

		#region delegate OraWrappedPackageBodyHeading
		/// <summary>
		/// A two-step chain: VisitWrappedPackageBodyHeading calls VisitWrappedPackageHeading, which
		/// calls VisitCreateWrappedElement. For example, if a derived provider overrides only
		/// VisitWrappedPackageHeading, a package body heading node also reaches that override,
		/// because this call is virtual. Overriding VisitWrappedPackageBodyHeading instead stops
		/// the chain there.
		/// </summary>
		[DelegateRequest(1166, VisitorRequest.Visit)]
		protected virtual void VisitWrappedPackageBodyHeading(OraWrappedPackageBodyHeading node, TContext ctx)
		{
			// Forwarding to the package heading hook rather than straight to CreateWrappedElement
			// keeps package-level overrides in effect for body headings.
			VisitWrappedPackageHeading(node, ctx);
		}
		[DelegateRequest(1166, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedPackageBodyHeading(OraWrappedPackageBodyHeading node, TContext ctx)
		{
			BeforeChildrenWrappedPackageHeading(node, ctx);
		}

		[DelegateRequest(1166, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedPackageBodyHeading(OraWrappedPackageBodyHeading node, TContext ctx)
		{
			AfterChildrenWrappedPackageHeading(node, ctx);
		}

		[DelegateRequest(1166, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedPackageBodyHeading(OraWrappedPackageBodyHeading node, TContext ctx)
		{
			EnterNodeWrappedPackageHeading(node, ctx);
		}

		[DelegateRequest(1166, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedPackageBodyHeading(OraWrappedPackageBodyHeading node, TContext ctx)
		{
			ExitNodeWrappedPackageHeading(node, ctx);
		}
		#endregion

		#region delegate OraWrappedPackageHeading
		/// <summary>
		/// Changing where these hooks forward also changes OraWrappedPackageBodyHeading, whose five
		/// hooks call these.
		/// </summary>
		[DelegateRequest(1167, VisitorRequest.Visit)]
		protected virtual void VisitWrappedPackageHeading(OraWrappedPackageHeading node, TContext ctx)
		{
			// This is the second link of the package chain. Both package heading and package body
			// heading nodes arrive at VisitCreateWrappedElement from here.
			VisitCreateWrappedElement(node, ctx);
		}
		[DelegateRequest(1167, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedPackageHeading(OraWrappedPackageHeading node, TContext ctx)
		{
			BeforeChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1167, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedPackageHeading(OraWrappedPackageHeading node, TContext ctx)
		{
			AfterChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1167, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedPackageHeading(OraWrappedPackageHeading node, TContext ctx)
		{
			EnterNodeCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1167, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedPackageHeading(OraWrappedPackageHeading node, TContext ctx)
		{
			ExitNodeCreateWrappedElement(node, ctx);
		}
		#endregion

		#region delegate OraWrappedProcedureHeading
		/// <summary>
		/// OraWrappedProcedureHeading forwards directly to CreateWrappedElement, like the function
		/// heading, with no intermediate heading hook.
		/// </summary>
		[DelegateRequest(1168, VisitorRequest.Visit)]
		protected virtual void VisitWrappedProcedureHeading(OraWrappedProcedureHeading node, TContext ctx)
		{
			VisitCreateWrappedElement(node, ctx);
		}
		[DelegateRequest(1168, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedProcedureHeading(OraWrappedProcedureHeading node, TContext ctx)
		{
			BeforeChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1168, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedProcedureHeading(OraWrappedProcedureHeading node, TContext ctx)
		{
			AfterChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1168, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedProcedureHeading(OraWrappedProcedureHeading node, TContext ctx)
		{
			EnterNodeCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1168, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedProcedureHeading(OraWrappedProcedureHeading node, TContext ctx)
		{
			ExitNodeCreateWrappedElement(node, ctx);
		}
		#endregion

		#region delegate OraWrappedTypeBodyHeading
		/// <summary>
		/// Same two-step shape as the package body: VisitWrappedTypeBodyHeading calls
		/// VisitWrappedTypeHeading, which calls VisitCreateWrappedElement. An override of the type
		/// heading hooks therefore also applies to type body headings.
		/// </summary>
		[DelegateRequest(1169, VisitorRequest.Visit)]
		protected virtual void VisitWrappedTypeBodyHeading(OraWrappedTypeBodyHeading node, TContext ctx)
		{
			VisitWrappedTypeHeading(node, ctx);
		}
		[DelegateRequest(1169, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedTypeBodyHeading(OraWrappedTypeBodyHeading node, TContext ctx)
		{
			BeforeChildrenWrappedTypeHeading(node, ctx);
		}

		[DelegateRequest(1169, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedTypeBodyHeading(OraWrappedTypeBodyHeading node, TContext ctx)
		{
			AfterChildrenWrappedTypeHeading(node, ctx);
		}

		[DelegateRequest(1169, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedTypeBodyHeading(OraWrappedTypeBodyHeading node, TContext ctx)
		{
			EnterNodeWrappedTypeHeading(node, ctx);
		}

		[DelegateRequest(1169, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedTypeBodyHeading(OraWrappedTypeBodyHeading node, TContext ctx)
		{
			ExitNodeWrappedTypeHeading(node, ctx);
		}
		#endregion

		#region delegate OraWrappedTypeHeading
		/// <summary>
		/// OraWrappedTypeHeading is both a handler for its own node and the middle link for
		/// OraWrappedTypeBodyHeading. Any change here reaches both node types.
		/// </summary>
		[DelegateRequest(1170, VisitorRequest.Visit)]
		protected virtual void VisitWrappedTypeHeading(OraWrappedTypeHeading node, TContext ctx)
		{
			// The call is virtual, so an override of VisitCreateWrappedElement runs for type
			// headings and, through the chain above, for type body headings.
			VisitCreateWrappedElement(node, ctx);
		}
		[DelegateRequest(1170, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWrappedTypeHeading(OraWrappedTypeHeading node, TContext ctx)
		{
			BeforeChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1170, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWrappedTypeHeading(OraWrappedTypeHeading node, TContext ctx)
		{
			AfterChildrenCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1170, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWrappedTypeHeading(OraWrappedTypeHeading node, TContext ctx)
		{
			EnterNodeCreateWrappedElement(node, ctx);
		}

		[DelegateRequest(1170, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWrappedTypeHeading(OraWrappedTypeHeading node, TContext ctx)
		{
			ExitNodeCreateWrappedElement(node, ctx);
		}
		#endregion

		#region delegate OraAlterSessionOption
		[DelegateRequest(1328, VisitorRequest.Visit)]
		protected virtual void VisitAlterSessionOption(OraAlterSessionOption node, TContext ctx)
		{
			// This routes to Compound through a virtual call, like the set clause option below.
			VisitCompound(node, ctx);
		}
		/// <summary>
		/// The remaining four OraAlterSessionOption hooks forward the same way, each to its
		/// same-named Compound hook, with ctx passed unchanged.
		/// </summary>
		[DelegateRequest(1328, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterSessionOption(OraAlterSessionOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1328, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterSessionOption(OraAlterSessionOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1328, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterSessionOption(OraAlterSessionOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1328, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterSessionOption(OraAlterSessionOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion

		#region delegate OraAlterSessionSetClauseOption
		/// <summary>
		/// To change what a set clause option does on Visit without affecting other compound nodes,
		/// override this method. There is no node-specific method here for the other four request
		/// kinds.
		/// </summary>
		[DelegateRequest(1329, VisitorRequest.Visit)]
		protected virtual void VisitAlterSessionSetClauseOption(OraAlterSessionSetClauseOption node, TContext ctx)
		{
			// Only the Visit request is registered for id 1329. BeforeChildren, AfterChildren,
			// EnterNode and ExitNode for OraAlterSessionSetClauseOption get no handler in this
			// region. The call is virtual, so an override of VisitCompound applies.
			VisitCompound(node, ctx);
		}
		#endregion
	}
}
