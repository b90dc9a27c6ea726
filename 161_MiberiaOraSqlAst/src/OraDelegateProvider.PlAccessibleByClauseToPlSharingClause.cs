/*
 * Routes a run of Pl syntax tree node types onto the traversal hooks of more general node kinds,
 * so a visitor built on this provider handles each of these nodes exactly as it handles the
 * general kind unless a subclass overrides the specific hook. Every handler carries a request
 * attribute holding the constant 1, a number shared by all hooks of one node type (972 to 988
 * here, one per type), and the traversal request it answers. Each handler only passes its node and
 * the caller's context, unchanged, to the hook of the same request kind on the general type. No
 * state is kept here; whatever a traversal gathers travels in the TContext value threaded through
 * every call.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		// OraPlProcedureDefinition
		[DelegateRequestAttribute(1, 972, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlProcedureDefinition(OraPlProcedureDefinition node, TContext ctx)
		{
			// Completion after a procedure definition's children is left to the routine element
			// hook, so at that point a procedure is treated like any other routine element; an
			// override that does not call this skips that shared behaviour for procedures only.
			this.AfterChildrenPlRoutineElement(node, ctx);
		}
		/// <summary>
		/// Request number 972 is shared by every procedure definition hook in this group; only the
		/// VisitorRequest argument tells the attribute instances apart, so each hook must keep both
		/// values for the provider to find it.
		/// </summary>
		[DelegateRequestAttribute(1, 972, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlProcedureDefinition(OraPlProcedureDefinition node, TContext ctx)
		{
			// Entering a procedure definition delegates to the routine element entry hook, keeping
			// entry and exit paired on the same general kind.
			this.EnterNodePlRoutineElement(node, ctx);
		}
		[DelegateRequestAttribute(1, 972, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlProcedureDefinition(OraPlProcedureDefinition node, TContext ctx)
		{
			// Exit mirrors the entry above; if only one of the pair is overridden, work begun on
			// entry in the general hook may be left without its matching exit step.
			this.ExitNodePlRoutineElement(node, ctx);
		}

		// OraPlAccessibleByClause
		[DelegateRequestAttribute(1, 973, VisitorRequest.Visit)]
		protected virtual void VisitPlAccessibleByClause(OraPlAccessibleByClause node, TContext ctx)
		{
			// Accessible-by clauses reuse the property clause visit, the same target used by the
			// default collation, invoker rights, result cache and sharing clauses below, so a
			// change to VisitPlPropertyClause reaches all five at once.
			this.VisitPlPropertyClause(node, ctx);
		}
		/// <summary>
		/// Each request kind forwards to the same kind on the property clause; pairing them
		/// differently, such as BeforeChildren to AfterChildren, would run the shared logic at the
		/// wrong point of the walk.
		/// </summary>
		[DelegateRequestAttribute(1, 973, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlAccessibleByClause(OraPlAccessibleByClause node, TContext ctx)
		{
			this.BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 973, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlAccessibleByClause(OraPlAccessibleByClause node, TContext ctx)
		{
			// The same node object reaches the general hook, so clause-specific detail can still
			// be tested there, but behaviour meant for this clause alone belongs in an override of
			// this method.
			this.AfterChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 973, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlAccessibleByClause(OraPlAccessibleByClause node, TContext ctx)
		{
			// Entry goes to the property clause entry hook with the context untouched, so anything
			// that hook records in ctx is visible to the later hooks of this node.
			this.EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 973, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlAccessibleByClause(OraPlAccessibleByClause node, TContext ctx)
		{
			// Exit closes what the property clause entry hook opened for this node.
			this.ExitNodePlPropertyClause(node, ctx);
		}

		// OraPlDefaultCollationClause
		[DelegateRequestAttribute(1, 974, VisitorRequest.Visit)]
		protected virtual void VisitPlDefaultCollationClause(OraPlDefaultCollationClause node, TContext ctx)
		{
			// A default collation clause has no visit logic of its own and is handled purely as a
			// property clause.
			this.VisitPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 974, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlDefaultCollationClause(OraPlDefaultCollationClause node, TContext ctx)
		{
			this.BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 974, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlDefaultCollationClause(OraPlDefaultCollationClause node, TContext ctx)
		{
			// After-children work for the collation clause is the general property clause step,
			// with no extra handling for the collation it names.
			this.AfterChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 974, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlDefaultCollationClause(OraPlDefaultCollationClause node, TContext ctx)
		{
			this.EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 974, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlDefaultCollationClause(OraPlDefaultCollationClause node, TContext ctx)
		{
			this.ExitNodePlPropertyClause(node, ctx);
		}

		// OraPlInvokerRightsClause
		[DelegateRequestAttribute(1, 975, VisitorRequest.Visit)]
		protected virtual void VisitPlInvokerRightsClause(OraPlInvokerRightsClause node, TContext ctx)
		{
			// Visiting an invoker rights clause reduces to the property clause visit, so any
			// behaviour specific to this clause has to be added by overriding this method.
			this.VisitPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 975, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlInvokerRightsClause(OraPlInvokerRightsClause node, TContext ctx)
		{
			this.BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 975, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlInvokerRightsClause(OraPlInvokerRightsClause node, TContext ctx)
		{
			this.AfterChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 975, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlInvokerRightsClause(OraPlInvokerRightsClause node, TContext ctx)
		{
			// Entry is forwarded unchanged to the general property clause hook.
			this.EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 975, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlInvokerRightsClause(OraPlInvokerRightsClause node, TContext ctx)
		{
			this.ExitNodePlPropertyClause(node, ctx);
		}

		// OraPlBody
		[DelegateRequestAttribute(1, 976, VisitorRequest.Visit)]
		protected virtual void VisitPlBody(OraPlBody node, TContext ctx)
		{
			// A body is handled as a plain compound node, as are the range bounds and
			// result-relies-on nodes below, so it receives only generic compound handling unless
			// this hook is overridden.
			this.VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 976, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlBody(OraPlBody node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 976, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlBody(OraPlBody node, TContext ctx)
		{
			// After-children work for a body is the compound step, run after every statement in
			// the body has been walked.
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 976, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlBody(OraPlBody node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 976, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlBody(OraPlBody node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		// OraPlDataTypeAttributeRef
		[DelegateRequestAttribute(1, 977, VisitorRequest.Visit)]
		protected virtual void VisitPlDataTypeAttributeRef(OraPlDataTypeAttributeRef node, TContext ctx)
		{
			// An attribute reference on a data type is routed to the data type attribute visit, so
			// logic attached there applies to it as to any data type attribute.
			this.VisitDataTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 977, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlDataTypeAttributeRef(OraPlDataTypeAttributeRef node, TContext ctx)
		{
			this.BeforeChildrenDataTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 977, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlDataTypeAttributeRef(OraPlDataTypeAttributeRef node, TContext ctx)
		{
			// The general data type attribute hook handles this node's after-children step.
			this.AfterChildrenDataTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 977, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlDataTypeAttributeRef(OraPlDataTypeAttributeRef node, TContext ctx)
		{
			this.EnterNodeDataTypeAttribute(node, ctx);
		}
		[DelegateRequestAttribute(1, 977, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlDataTypeAttributeRef(OraPlDataTypeAttributeRef node, TContext ctx)
		{
			this.ExitNodeDataTypeAttribute(node, ctx);
		}

		// OraPlProcedureDeclareSectionBody
		[DelegateRequestAttribute(1, 978, VisitorRequest.Visit)]
		protected virtual void VisitPlProcedureDeclareSectionBody(OraPlProcedureDeclareSectionBody node, TContext ctx)
		{
			// A procedure declare section body is visited as a procedural source body, linking it
			// to the same general handling as other source bodies.
			this.VisitPlProceduralSourceBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 978, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlProcedureDeclareSectionBody(OraPlProcedureDeclareSectionBody node, TContext ctx)
		{
			this.BeforeChildrenPlProceduralSourceBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 978, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlProcedureDeclareSectionBody(OraPlProcedureDeclareSectionBody node, TContext ctx)
		{
			this.AfterChildrenPlProceduralSourceBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 978, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlProcedureDeclareSectionBody(OraPlProcedureDeclareSectionBody node, TContext ctx)
		{
			// Entry and exit for the declare section body both go to the procedural source body
			// hooks, keeping the pair matched.
			this.EnterNodePlProceduralSourceBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 978, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlProcedureDeclareSectionBody(OraPlProcedureDeclareSectionBody node, TContext ctx)
		{
			this.ExitNodePlProceduralSourceBody(node, ctx);
		}

		// OraPlRangeBoundsClauseLowerUpper
		[DelegateRequestAttribute(1, 979, VisitorRequest.Visit)]
		protected virtual void VisitPlRangeBoundsClauseLowerUpper(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
		{
			// A lower-upper range bounds clause is treated as a generic compound; its two bounds
			// are reached as children, not through anything done here.
			this.VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 979, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlRangeBoundsClauseLowerUpper(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 979, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlRangeBoundsClauseLowerUpper(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
		{
			// After-children work is the compound step, reached after both bounds have been
			// walked.
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 979, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlRangeBoundsClauseLowerUpper(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 979, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlRangeBoundsClauseLowerUpper(OraPlRangeBoundsClauseLowerUpper node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		// OraPlRecordCall
		[DelegateRequestAttribute(1, 980, VisitorRequest.Visit)]
		protected virtual void VisitPlRecordCall(OraPlRecordCall node, TContext ctx)
		{
			// A record call is routed to the statement hook, so logic attached to VisitStat
			// applies to it as to any other statement.
			this.VisitStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 980, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlRecordCall(OraPlRecordCall node, TContext ctx)
		{
			this.BeforeChildrenStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 980, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlRecordCall(OraPlRecordCall node, TContext ctx)
		{
			// Completion after a record call's children is the general statement step.
			this.AfterChildrenStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 980, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlRecordCall(OraPlRecordCall node, TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}
		[DelegateRequestAttribute(1, 980, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlRecordCall(OraPlRecordCall node, TContext ctx)
		{
			this.ExitNodeStat(node, ctx);
		}

		// OraPlResultCacheClause
		[DelegateRequestAttribute(1, 981, VisitorRequest.Visit)]
		protected virtual void VisitPlResultCacheClause(OraPlResultCacheClause node, TContext ctx)
		{
			// A result cache clause is handled as a property clause, sharing one visit path with
			// the other property clauses in this group.
			this.VisitPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 981, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlResultCacheClause(OraPlResultCacheClause node, TContext ctx)
		{
			this.BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 981, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlResultCacheClause(OraPlResultCacheClause node, TContext ctx)
		{
			this.AfterChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 981, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlResultCacheClause(OraPlResultCacheClause node, TContext ctx)
		{
			this.EnterNodePlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 981, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlResultCacheClause(OraPlResultCacheClause node, TContext ctx)
		{
			this.ExitNodePlPropertyClause(node, ctx);
		}

		// OraPlResultReliesOn
		[DelegateRequestAttribute(1, 982, VisitorRequest.Visit)]
		protected virtual void VisitPlResultReliesOn(OraPlResultReliesOn node, TContext ctx)
		{
			// The result-relies-on node is a generic compound here, so its listed items are walked
			// as children with no extra logic from this hook.
			this.VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 982, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlResultReliesOn(OraPlResultReliesOn node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 982, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlResultReliesOn(OraPlResultReliesOn node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 982, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlResultReliesOn(OraPlResultReliesOn node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(1, 982, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlResultReliesOn(OraPlResultReliesOn node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		// OraPlBulkCollectIntoClause
		[DelegateRequestAttribute(1, 983, VisitorRequest.Visit)]
		protected virtual void VisitPlBulkCollectIntoClause(OraPlBulkCollectIntoClause node, TContext ctx)
		{
			// A bulk collect into clause is visited as a plain into clause, so code handling into
			// targets also covers bulk collection unless this method is overridden to tell them
			// apart.
			this.VisitInto(node, ctx);
		}
		[DelegateRequestAttribute(1, 983, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlBulkCollectIntoClause(OraPlBulkCollectIntoClause node, TContext ctx)
		{
			this.BeforeChildrenInto(node, ctx);
		}
		[DelegateRequestAttribute(1, 983, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlBulkCollectIntoClause(OraPlBulkCollectIntoClause node, TContext ctx)
		{
			// After-children work for bulk collect is the general into step, run once all
			// collection targets are walked.
			this.AfterChildrenInto(node, ctx);
		}
		[DelegateRequestAttribute(1, 983, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlBulkCollectIntoClause(OraPlBulkCollectIntoClause node, TContext ctx)
		{
			this.EnterNodeInto(node, ctx);
		}
		[DelegateRequestAttribute(1, 983, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlBulkCollectIntoClause(OraPlBulkCollectIntoClause node, TContext ctx)
		{
			this.ExitNodeInto(node, ctx);
		}

		// OraPlBulkCollectionItem
		[DelegateRequestAttribute(1, 984, VisitorRequest.Visit)]
		protected virtual void VisitPlBulkCollectionItem(OraPlBulkCollectionItem node, TContext ctx)
		{
			// Each bulk collection item is treated as an argument, so argument handling in
			// VisitArgumentBase also runs for these items.
			this.VisitArgumentBase(node, ctx);
		}
		[DelegateRequestAttribute(1, 984, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlBulkCollectionItem(OraPlBulkCollectionItem node, TContext ctx)
		{
			this.BeforeChildrenArgumentBase(node, ctx);
		}
		[DelegateRequestAttribute(1, 984, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlBulkCollectionItem(OraPlBulkCollectionItem node, TContext ctx)
		{
			this.AfterChildrenArgumentBase(node, ctx);
		}
		[DelegateRequestAttribute(1, 984, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlBulkCollectionItem(OraPlBulkCollectionItem node, TContext ctx)
		{
			// Entry into a bulk collection item goes to the argument entry hook with the same
			// context.
			this.EnterNodeArgumentBase(node, ctx);
		}
		[DelegateRequestAttribute(1, 984, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlBulkCollectionItem(OraPlBulkCollectionItem node, TContext ctx)
		{
			this.ExitNodeArgumentBase(node, ctx);
		}

		// OraPlDynamicReturningClause
		[DelegateRequestAttribute(1, 985, VisitorRequest.Visit)]
		protected virtual void VisitPlDynamicReturningClause(OraPlDynamicReturningClause node, TContext ctx)
		{
			// A dynamic returning clause is visited as an execute body option, alongside any other
			// option of an execute body.
			this.VisitExecuteBodyOption(node, ctx);
		}
		[DelegateRequestAttribute(1, 985, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlDynamicReturningClause(OraPlDynamicReturningClause node, TContext ctx)
		{
			this.BeforeChildrenExecuteBodyOption(node, ctx);
		}
		[DelegateRequestAttribute(1, 985, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlDynamicReturningClause(OraPlDynamicReturningClause node, TContext ctx)
		{
			// After-children work for the returning clause is the general execute body option
			// step.
			this.AfterChildrenExecuteBodyOption(node, ctx);
		}
		[DelegateRequestAttribute(1, 985, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlDynamicReturningClause(OraPlDynamicReturningClause node, TContext ctx)
		{
			this.EnterNodeExecuteBodyOption(node, ctx);
		}
		[DelegateRequestAttribute(1, 985, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlDynamicReturningClause(OraPlDynamicReturningClause node, TContext ctx)
		{
			this.ExitNodeExecuteBodyOption(node, ctx);
		}

		// OraPlReturnTypeAttribute
		[DelegateRequestAttribute(1, 986, VisitorRequest.Visit)]
		protected virtual void VisitPlReturnTypeAttribute(OraPlReturnTypeAttribute node, TContext ctx)
		{
			// A return type attribute is handled through the returns type hooks, so it passes
			// through the same path as any routine return type.
			this.VisitReturnsType(node, ctx);
		}
		[DelegateRequestAttribute(1, 986, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlReturnTypeAttribute(OraPlReturnTypeAttribute node, TContext ctx)
		{
			this.BeforeChildrenReturnsType(node, ctx);
		}
		[DelegateRequestAttribute(1, 986, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlReturnTypeAttribute(OraPlReturnTypeAttribute node, TContext ctx)
		{
			this.AfterChildrenReturnsType(node, ctx);
		}
		[DelegateRequestAttribute(1, 986, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlReturnTypeAttribute(OraPlReturnTypeAttribute node, TContext ctx)
		{
			// Entry is forwarded to the returns type entry hook; overriding only this method
			// leaves the matching exit hook on the general path.
			this.EnterNodeReturnsType(node, ctx);
		}
		[DelegateRequestAttribute(1, 986, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlReturnTypeAttribute(OraPlReturnTypeAttribute node, TContext ctx)
		{
			this.ExitNodeReturnsType(node, ctx);
		}

		// OraPlRoutineBody
		[DelegateRequestAttribute(1, 987, VisitorRequest.Visit)]
		protected virtual void VisitPlRoutineBody(OraPlRoutineBody node, TContext ctx)
		{
			// A routine body is visited through the general routine body hook, the same target its
			// name suggests, with no added handling here.
			this.VisitRoutineBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 987, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlRoutineBody(OraPlRoutineBody node, TContext ctx)
		{
			this.BeforeChildrenRoutineBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 987, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlRoutineBody(OraPlRoutineBody node, TContext ctx)
		{
			this.AfterChildrenRoutineBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 987, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlRoutineBody(OraPlRoutineBody node, TContext ctx)
		{
			// Entry and exit for a routine body both go to the general routine body hooks, keeping
			// them paired.
			this.EnterNodeRoutineBody(node, ctx);
		}
		[DelegateRequestAttribute(1, 987, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlRoutineBody(OraPlRoutineBody node, TContext ctx)
		{
			this.ExitNodeRoutineBody(node, ctx);
		}

		// OraPlSharingClause
		[DelegateRequestAttribute(1, 988, VisitorRequest.Visit)]
		protected virtual void VisitPlSharingClause(OraPlSharingClause node, TContext ctx)
		{
			// A sharing clause is visited as a property clause, like the accessible-by, default
			// collation, invoker rights and result cache clauses above.
			this.VisitPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 988, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlSharingClause(OraPlSharingClause node, TContext ctx)
		{
			this.BeforeChildrenPlPropertyClause(node, ctx);
		}
		[DelegateRequestAttribute(1, 988, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlSharingClause(OraPlSharingClause node, TContext ctx)
		{
			// After-children work for a sharing clause is the general property clause step, with
			// the context passed on unchanged.
			this.AfterChildrenPlPropertyClause(node, ctx);
		}
	}
}
