/*
 * Supplies default visitor handlers for a run of node types: each node type gets one method per
 * VisitorRequest stage, and each method only forwards the same node and context to the same-stage
 * handler of a more general node kind. The general kinds are time-zone values, data type
 * attributes, column constraints, case-specific constraint bases, compound nodes and compression
 * bodies. Every method is tagged with a DelegateRequest attribute that pairs the number shared by
 * its region with a stage. Because all methods are protected virtual, a subclass can override one
 * stage of one node type and keep the general fallback for the rest. No state is held here; the
 * context object passes through unchanged, so any effect comes from the handler at the end of the
 * forwarding chain.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
	[DelegateProviderRoot(1, 871)]
	public abstract partial class TdDelegateProvider<TContext>:SqlDelegateProvider<TContext>
		
	{	
		#region SourceValue
		/// <summary>
		/// All SourceValue stages fall through to the AtTimeZoneValue handler of the same stage.
		/// The node is passed as is, without a cast, which compiles only because TdSourceValue
		/// converts to the parameter type those handlers accept.
		/// </summary>
		[DelegateRequest(42, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSourceValue(TdSourceValue node, TContext ctx){
			
			// A subclass that overrides this method stops SourceValue nodes from reaching the
			// AtTimeZoneValue before-children logic, unless the override calls this base method
			// itself.
			BeforeChildrenAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(42, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSourceValue(TdSourceValue node, TContext ctx){
			// Overriding only this stage changes after-children handling for SourceValue nodes.
			// TimeZoneValue nodes, which forward to the same AtTimeZoneValue target, keep the
			// default.
			AfterChildrenAtTimeZoneValue(node, ctx);
		}
		
		/// <summary>
		/// Entry and exit are kept apart from the before-children and after-children stages, and
		/// each forwards to its own counterpart. Pointing EnterNode at an ExitNode target would run
		/// the general node's exit logic on entry.
		/// </summary>
		[DelegateRequest(42, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSourceValue(TdSourceValue node, TContext ctx){
			EnterNodeAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(42, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSourceValue(TdSourceValue node, TContext ctx){
			// The same context instance flows through unchanged, so whatever the AtTimeZoneValue
			// exit handler records in ctx is visible to the caller afterwards.
			ExitNodeAtTimeZoneValue(node, ctx);
		}
		#endregion  SourceValue
		
		#region TimeZoneValue
		/// <summary>
		/// TimeZoneValue shares its fallback target with SourceValue, so the two node kinds are
		/// handled identically until one of them is overridden. This region also registers a Visit
		/// stage, tagged with the region's number 43.
		/// </summary>
		[DelegateRequest(43, VisitorRequest.Visit)]
		protected virtual void VisitTimeZoneValue(TdTimeZoneValue node, TContext ctx){
			
			// Forwarding from Visit to the AtTimeZoneValue Visit handler means any per-node
			// dispatch done there also applies to TimeZoneValue nodes.
			VisitAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(43, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTimeZoneValue(TdTimeZoneValue node, TContext ctx){
			
			// The before-children fallback goes to the same AtTimeZoneValue handler that
			// SourceValue uses. Changing that handler affects both node kinds at once.
			BeforeChildrenAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(43, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTimeZoneValue(TdTimeZoneValue node, TContext ctx){
			AfterChildrenAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(43, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTimeZoneValue(TdTimeZoneValue node, TContext ctx){
			EnterNodeAtTimeZoneValue(node, ctx);
		}
		
		[DelegateRequest(43, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTimeZoneValue(TdTimeZoneValue node, TContext ctx){
			// The exit stage mirrors EnterNodeTimeZoneValue. Overriding one of the pair without
			// the other leaves entry and exit handled by different logic.
			ExitNodeAtTimeZoneValue(node, ctx);
		}
		#endregion  TimeZoneValue
		
		#region WithTimeZoneAttribute
		/// <summary>
		/// WithTimeZoneAttribute is treated as a data type attribute: every stage delegates to the
		/// DataTypeAttribute handler of that stage, with the node passed as that more general type.
		/// </summary>
		[DelegateRequest(44, VisitorRequest.Visit)]
		protected virtual void VisitWithTimeZoneAttribute(TdWithTimeZoneAttribute node, TContext ctx){
			
			VisitDataTypeAttribute(node, ctx);
		}
		
		[DelegateRequest(44, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithTimeZoneAttribute(TdWithTimeZoneAttribute node, TContext ctx){
			
			// Any before-children work shared by all data type attributes runs here for this node.
			// A subclass override that skips this call drops that shared work for
			// WithTimeZoneAttribute only.
			BeforeChildrenDataTypeAttribute(node, ctx);
		}
		
		[DelegateRequest(44, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithTimeZoneAttribute(TdWithTimeZoneAttribute node, TContext ctx){
			AfterChildrenDataTypeAttribute(node, ctx);
		}
		
		[DelegateRequest(44, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithTimeZoneAttribute(TdWithTimeZoneAttribute node, TContext ctx){
			EnterNodeDataTypeAttribute(node, ctx);
		}
		
		[DelegateRequest(44, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithTimeZoneAttribute(TdWithTimeZoneAttribute node, TContext ctx){
			ExitNodeDataTypeAttribute(node, ctx);
		}
		#endregion  WithTimeZoneAttribute
		
		#region BetweenColumnConstraint
		/// <summary>
		/// Between, Compress, CompressUsing, DecompressUsing and Temporal constraints all fall back
		/// to the ColumnConstraint handlers. Code placed in those general handlers therefore
		/// applies to all five unless a subclass overrides a specific stage here.
		/// </summary>
		[DelegateRequest(45, VisitorRequest.Visit)]
		protected virtual void VisitBetweenColumnConstraint(TdBetweenColumnConstraint node, TContext ctx){
			
			// The Visit call goes to the general constraint handler, so a BetweenColumnConstraint
			// is visited exactly as any plain column constraint would be.
			VisitColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(45, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBetweenColumnConstraint(TdBetweenColumnConstraint node, TContext ctx){
			
			BeforeChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(45, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBetweenColumnConstraint(TdBetweenColumnConstraint node, TContext ctx){
			AfterChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(45, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBetweenColumnConstraint(TdBetweenColumnConstraint node, TContext ctx){
			EnterNodeColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(45, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBetweenColumnConstraint(TdBetweenColumnConstraint node, TContext ctx){
			ExitNodeColumnConstraint(node, ctx);
		}
		#endregion  BetweenColumnConstraint
		
		#region CaseSpecificColumnConstraint
		/// <summary>
		/// CaseSpecific and NotCaseSpecific constraints go to the CaseSpecificColumnConstraintBase
		/// handlers rather than straight to ColumnConstraint. Handling shared by the two
		/// case-specific forms therefore sits in a separate layer from the general constraint
		/// handlers.
		/// </summary>
		[DelegateRequest(46, VisitorRequest.Visit)]
		protected virtual void VisitCaseSpecificColumnConstraint(TdCaseSpecificColumnConstraint node, TContext ctx){
			
			VisitCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(46, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCaseSpecificColumnConstraint(TdCaseSpecificColumnConstraint node, TContext ctx){
			
			BeforeChildrenCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(46, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCaseSpecificColumnConstraint(TdCaseSpecificColumnConstraint node, TContext ctx){
			// Both the CaseSpecific and NotCaseSpecific after-children stages land on this same
			// base handler. Telling the two apart requires an override at this level.
			AfterChildrenCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(46, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCaseSpecificColumnConstraint(TdCaseSpecificColumnConstraint node, TContext ctx){
			EnterNodeCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(46, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCaseSpecificColumnConstraint(TdCaseSpecificColumnConstraint node, TContext ctx){
			ExitNodeCaseSpecificColumnConstraintBase(node, ctx);
		}
		#endregion  CaseSpecificColumnConstraint
		
		#region CompressColumnConstraint
		/// <summary>
		/// The compress constraint uses the same ColumnConstraint fallback as
		/// BetweenColumnConstraint and differs only by its region number, 47, and its parameter
		/// type.
		/// </summary>
		[DelegateRequest(47, VisitorRequest.Visit)]
		protected virtual void VisitCompressColumnConstraint(TdCompressColumnConstraint node, TContext ctx){
			
			VisitColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(47, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressColumnConstraint(TdCompressColumnConstraint node, TContext ctx){
			
			BeforeChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(47, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressColumnConstraint(TdCompressColumnConstraint node, TContext ctx){
			AfterChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(47, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressColumnConstraint(TdCompressColumnConstraint node, TContext ctx){
			// Entry forwards to the general ColumnConstraint entry handler with the node
			// unchanged.
			EnterNodeColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(47, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressColumnConstraint(TdCompressColumnConstraint node, TContext ctx){
			ExitNodeColumnConstraint(node, ctx);
		}
		#endregion  CompressColumnConstraint
		
		#region CompressUsingColumnConstraint
		/// <summary>
		/// CompressUsing constraints take the ColumnConstraint path, not the Compound path used by
		/// the TdCompressUsing node later in this file, even though the names are close.
		/// </summary>
		[DelegateRequest(48, VisitorRequest.Visit)]
		protected virtual void VisitCompressUsingColumnConstraint(TdCompressUsingColumnConstraint node, TContext ctx){
			
			VisitColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(48, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressUsingColumnConstraint(TdCompressUsingColumnConstraint node, TContext ctx){
			
			BeforeChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(48, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressUsingColumnConstraint(TdCompressUsingColumnConstraint node, TContext ctx){
			AfterChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(48, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressUsingColumnConstraint(TdCompressUsingColumnConstraint node, TContext ctx){
			EnterNodeColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(48, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressUsingColumnConstraint(TdCompressUsingColumnConstraint node, TContext ctx){
			ExitNodeColumnConstraint(node, ctx);
		}
		#endregion  CompressUsingColumnConstraint
		
		#region DecompressUsingColumnConstraint
		/// <summary>
		/// DecompressUsing constraints mirror CompressUsing constraints stage for stage, and both
		/// forward to ColumnConstraint handlers.
		/// </summary>
		[DelegateRequest(49, VisitorRequest.Visit)]
		protected virtual void VisitDecompressUsingColumnConstraint(TdDecompressUsingColumnConstraint node, TContext ctx){
			
			VisitColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(49, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDecompressUsingColumnConstraint(TdDecompressUsingColumnConstraint node, TContext ctx){
			
			BeforeChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(49, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDecompressUsingColumnConstraint(TdDecompressUsingColumnConstraint node, TContext ctx){
			AfterChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(49, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDecompressUsingColumnConstraint(TdDecompressUsingColumnConstraint node, TContext ctx){
			EnterNodeColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(49, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDecompressUsingColumnConstraint(TdDecompressUsingColumnConstraint node, TContext ctx){
			ExitNodeColumnConstraint(node, ctx);
		}
		#endregion  DecompressUsingColumnConstraint
		
		#region NotCaseSpecificColumnConstraint
		/// <summary>
		/// NotCaseSpecific shares the CaseSpecificColumnConstraintBase target with CaseSpecific. An
		/// override placed in that base handler affects both node kinds.
		/// </summary>
		[DelegateRequest(50, VisitorRequest.Visit)]
		protected virtual void VisitNotCaseSpecificColumnConstraint(TdNotCaseSpecificColumnConstraint node, TContext ctx){
			
			VisitCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(50, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNotCaseSpecificColumnConstraint(TdNotCaseSpecificColumnConstraint node, TContext ctx){
			
			BeforeChildrenCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(50, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNotCaseSpecificColumnConstraint(TdNotCaseSpecificColumnConstraint node, TContext ctx){
			AfterChildrenCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(50, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNotCaseSpecificColumnConstraint(TdNotCaseSpecificColumnConstraint node, TContext ctx){
			EnterNodeCaseSpecificColumnConstraintBase(node, ctx);
		}
		
		[DelegateRequest(50, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNotCaseSpecificColumnConstraint(TdNotCaseSpecificColumnConstraint node, TContext ctx){
			ExitNodeCaseSpecificColumnConstraintBase(node, ctx);
		}
		#endregion  NotCaseSpecificColumnConstraint
		
		#region TemporalColumnConstraint
		/// <summary>
		/// Temporal constraints fall back to ColumnConstraint handlers like the other constraints
		/// in this file, under region number 51.
		/// </summary>
		[DelegateRequest(51, VisitorRequest.Visit)]
		protected virtual void VisitTemporalColumnConstraint(TdTemporalColumnConstraint node, TContext ctx){
			
			VisitColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(51, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTemporalColumnConstraint(TdTemporalColumnConstraint node, TContext ctx){
			
			BeforeChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(51, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTemporalColumnConstraint(TdTemporalColumnConstraint node, TContext ctx){
			AfterChildrenColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(51, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTemporalColumnConstraint(TdTemporalColumnConstraint node, TContext ctx){
			EnterNodeColumnConstraint(node, ctx);
		}
		
		[DelegateRequest(51, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTemporalColumnConstraint(TdTemporalColumnConstraint node, TContext ctx){
			ExitNodeColumnConstraint(node, ctx);
		}
		#endregion  TemporalColumnConstraint
		
		#region ColumnDefinition
		/// <summary>
		/// ColumnDefinition handlers must call through base. This method has the same name as the
		/// inherited one and takes the more specific TdColumnDefinition, so an unqualified
		/// VisitColumnDefinition(node, ctx) would bind back to this method and recurse until the
		/// stack overflows.
		/// </summary>
		[DelegateRequest(52, VisitorRequest.Visit)]
		protected virtual void VisitColumnDefinition(TdColumnDefinition node, TContext ctx){
			base.VisitColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(52, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnDefinition(TdColumnDefinition node, TContext ctx){
			// A base-qualified call is non-virtual, so it reaches the inherited
			// BeforeChildrenColumnDefinition implementation directly. A further subclass's
			// override of that inherited overload is not invoked from here.
			base.BeforeChildrenColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(52, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnDefinition(TdColumnDefinition node, TContext ctx){
			// As in the other ColumnDefinition stages, the base qualifier is what keeps this from
			// calling itself, since the argument type matches this overload exactly.
			base.AfterChildrenColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(52, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnDefinition(TdColumnDefinition node, TContext ctx){
			// Entry hands the node to the inherited column definition handling unchanged, so a
			// TdColumnDefinition gets the general entry behaviour by default.
			base.EnterNodeColumnDefinition(node, ctx);
		}
		
		[DelegateRequest(52, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnDefinition(TdColumnDefinition node, TContext ctx){
			// Exit follows the same base-qualified pattern. Removing the base qualifier here or in
			// any sibling stage turns the call into self-recursion.
			base.ExitNodeColumnDefinition(node, ctx);
		}
		#endregion  ColumnDefinition
		
		#region CommentOnObjectNameOnly
		/// <summary>
		/// CommentOnObjectNameOnly, ObjectName, CompressPhrase and CompressUsing are all handled as
		/// compound nodes, and each stage goes to the Compound handler of that stage.
		/// </summary>
		[DelegateRequest(53, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnObjectNameOnly(TdCommentOnObjectNameOnly node, TContext ctx){
			
			// Passing the node to VisitCompound relies on TdCommentOnObjectNameOnly converting to
			// that handler's parameter type. No Teradata-specific data is read at this level.
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(53, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnObjectNameOnly(TdCommentOnObjectNameOnly node, TContext ctx){
			
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(53, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnObjectNameOnly(TdCommentOnObjectNameOnly node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(53, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnObjectNameOnly(TdCommentOnObjectNameOnly node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(53, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnObjectNameOnly(TdCommentOnObjectNameOnly node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		#endregion  CommentOnObjectNameOnly
		
		#region ObjectName
		/// <summary>
		/// ObjectName nodes take the same Compound fallback as CommentOnObjectNameOnly, so the two
		/// are processed alike unless one is overridden.
		/// </summary>
		[DelegateRequest(54, VisitorRequest.Visit)]
		protected virtual void VisitObjectName(TdObjectName node, TContext ctx){
			
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(54, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenObjectName(TdObjectName node, TContext ctx){
			
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(54, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenObjectName(TdObjectName node, TContext ctx){
			// The after-children fallback is shared with every other node in this file that
			// forwards to the Compound handlers.
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(54, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeObjectName(TdObjectName node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(54, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeObjectName(TdObjectName node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		#endregion  ObjectName
		
		#region CompressConstant
		/// <summary>
		/// CompressConstant and CompressConstantSequence both use the CompressBody handlers, so the
		/// two forms take one default path per stage.
		/// </summary>
		[DelegateRequest(55, VisitorRequest.Visit)]
		protected virtual void VisitCompressConstant(TdCompressConstant node, TContext ctx){
			
			VisitCompressBody(node, ctx);
		}
		
		[DelegateRequest(55, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressConstant(TdCompressConstant node, TContext ctx){
			
			BeforeChildrenCompressBody(node, ctx);
		}
		
		[DelegateRequest(55, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressConstant(TdCompressConstant node, TContext ctx){
			// After-children handling for a CompressConstant is whatever the CompressBody
			// after-children handler does. Overriding it here separates this node from
			// CompressConstantSequence.
			AfterChildrenCompressBody(node, ctx);
		}
		
		[DelegateRequest(55, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressConstant(TdCompressConstant node, TContext ctx){
			EnterNodeCompressBody(node, ctx);
		}
		
		[DelegateRequest(55, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressConstant(TdCompressConstant node, TContext ctx){
			ExitNodeCompressBody(node, ctx);
		}
		#endregion  CompressConstant
		
		#region CompressConstantSequence
		/// <summary>
		/// The sequence form is tagged 56 but forwards to exactly the same CompressBody targets as
		/// CompressConstant, tagged 55.
		/// </summary>
		[DelegateRequest(56, VisitorRequest.Visit)]
		protected virtual void VisitCompressConstantSequence(TdCompressConstantSequence node, TContext ctx){
			
			VisitCompressBody(node, ctx);
		}
		
		[DelegateRequest(56, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressConstantSequence(TdCompressConstantSequence node, TContext ctx){
			
			BeforeChildrenCompressBody(node, ctx);
		}
		
		[DelegateRequest(56, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressConstantSequence(TdCompressConstantSequence node, TContext ctx){
			AfterChildrenCompressBody(node, ctx);
		}
		
		[DelegateRequest(56, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressConstantSequence(TdCompressConstantSequence node, TContext ctx){
			// Entry for a sequence node runs the CompressBody entry handler once for the sequence
			// node itself, with the same context.
			EnterNodeCompressBody(node, ctx);
		}
		
		[DelegateRequest(56, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressConstantSequence(TdCompressConstantSequence node, TContext ctx){
			ExitNodeCompressBody(node, ctx);
		}
		#endregion  CompressConstantSequence
		
		#region CompressPhrase
		/// <summary>
		/// CompressPhrase is treated as a compound node rather than a compression body, so it does
		/// not reach the CompressBody handlers used by the constant forms.
		/// </summary>
		[DelegateRequest(57, VisitorRequest.Visit)]
		protected virtual void VisitCompressPhrase(TdCompressPhrase node, TContext ctx){
			
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(57, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressPhrase(TdCompressPhrase node, TContext ctx){
			
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(57, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressPhrase(TdCompressPhrase node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(57, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressPhrase(TdCompressPhrase node, TContext ctx){
			EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequest(57, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompressPhrase(TdCompressPhrase node, TContext ctx){
			ExitNodeCompound(node, ctx);
		}
		#endregion  CompressPhrase
		
		#region CompressUsing
		/// <summary>
		/// TdCompressUsing is handled as a compound node, distinct from
		/// TdCompressUsingColumnConstraint, which goes through the ColumnConstraint handlers.
		/// </summary>
		[DelegateRequest(58, VisitorRequest.Visit)]
		protected virtual void VisitCompressUsing(TdCompressUsing node, TContext ctx){
			
			VisitCompound(node, ctx);
		}
		
		[DelegateRequest(58, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompressUsing(TdCompressUsing node, TContext ctx){
			
			BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(58, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompressUsing(TdCompressUsing node, TContext ctx){
			AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequest(58, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompressUsing(TdCompressUsing node, TContext ctx){
			// Entry forwards to the Compound entry handler with the node and context unchanged,
			// like the other compound-backed nodes above.
			EnterNodeCompound(node, ctx);
		}
		#endregion  CompressUsing
		
	}
}
