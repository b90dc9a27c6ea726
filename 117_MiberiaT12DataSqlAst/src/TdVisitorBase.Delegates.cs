/*
 * Routes a run of dialect node types, from TdConnectThrough to TdDropZoneGrant, to the generic
 * compound handlers of the visitor delegate provider. The methods for one node type form a group,
 * and every method carries a DelegateRequestAttribute holding 1, a group number and a
 * VisitorRequest member. The group number is shared by all methods of a group and rises by one per
 * node type, from 199 to 217. Each body hands the node and context unchanged to the Compound
 * method of the same request kind. By default these nodes are therefore treated as plain compound
 * nodes, and a subclass can change one node type at one hook by overriding a single virtual
 * method.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast {
	
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
		
		/// <summary>
		/// The TdConnectThrough group uses number 199. Its five methods share the arguments 1 and
		/// 199 and differ only in the VisitorRequest member, so no two methods in the class carry
		/// the same attribute values.
		/// </summary>
		[DelegateRequestAttribute(1, 199, VisitorRequest.Visit)]
		protected virtual void VisitConnectThrough(TdConnectThrough node, TContext ctx) {
			// The method only forwards. An override that does not call base.VisitConnectThrough
			// also skips VisitCompound for this node, so whatever the compound handler does for it
			// stops happening unless the override does that work itself.
			this.VisitCompound(node, ctx);
		}
		
		/// <summary>
		/// BeforeChildren and AfterChildren map to the matching pair of compound methods, and
		/// EnterNode and ExitNode do the same. A subclass that overrides one side of a pair and
		/// keeps base behaviour on the other leaves that other side on the compound path, so state
		/// opened in one hook and closed in its partner should be handled in both overrides.
		/// </summary>
		[DelegateRequestAttribute(1, 199, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConnectThrough(TdConnectThrough node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 199, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConnectThrough(TdConnectThrough node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		/// <summary>
		/// The EnterNode and ExitNode hooks forward to their own compound methods, which are
		/// separate from the BeforeChildren and AfterChildren calls. Overriding one of these kinds
		/// leaves the other kind's compound calls in place.
		/// </summary>
		[DelegateRequestAttribute(1, 199, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConnectThrough(TdConnectThrough node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 199, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConnectThrough(TdConnectThrough node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdConstraintAssignment takes the next number, 200. Across the class, each number from
		/// 199 through 217 belongs to exactly one node type.
		/// </summary>
		[DelegateRequestAttribute(1, 200, VisitorRequest.Visit)]
		protected virtual void VisitConstraintAssignment(TdConstraintAssignment node, TContext ctx) {
			// The node is passed as it stands. The call binds only because TdConstraintAssignment
			// converts to the parameter type of a VisitCompound overload, so changing the node's
			// type hierarchy could change which compound handler runs, or stop the call from
			// compiling.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 200, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintAssignment(TdConstraintAssignment node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 200, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintAssignment(TdConstraintAssignment node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 200, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintAssignment(TdConstraintAssignment node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 200, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstraintAssignment(TdConstraintAssignment node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdConstraintDefinition uses number 201, and its bodies repeat the same forwarding
		/// pattern hook by hook.
		/// </summary>
		[DelegateRequestAttribute(1, 201, VisitorRequest.Visit)]
		protected virtual void VisitConstraintDefinition(TdConstraintDefinition node, TContext ctx) {
			// ctx is handed down untouched. Any state a visitor keeps in TContext is therefore
			// shared between this node's hooks and the compound handlers, while the class itself
			// declares no fields.
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 201, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintDefinition(TdConstraintDefinition node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 201, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintDefinition(TdConstraintDefinition node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 201, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintDefinition(TdConstraintDefinition node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 201, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstraintDefinition(TdConstraintDefinition node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// From TdCreateDatabaseGrant onward the numbers follow the alphabetical order of the type
		/// names. The Create grant types hold 202 to 209, TdDatabaseGrant holds 210 and the Drop
		/// grant types hold 211 to 217.
		/// </summary>
		[DelegateRequestAttribute(1, 202, VisitorRequest.Visit)]
		protected virtual void VisitCreateDatabaseGrant(TdCreateDatabaseGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 202, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateDatabaseGrant(TdCreateDatabaseGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 202, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateDatabaseGrant(TdCreateDatabaseGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 202, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateDatabaseGrant(TdCreateDatabaseGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 202, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateDatabaseGrant(TdCreateDatabaseGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateDatasetSchemaGrant, number 203, forwards each hook to the compound method of the
		/// same request kind.
		/// </summary>
		[DelegateRequestAttribute(1, 203, VisitorRequest.Visit)]
		protected virtual void VisitCreateDatasetSchemaGrant(TdCreateDatasetSchemaGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 203, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateDatasetSchemaGrant(TdCreateDatasetSchemaGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 203, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateDatasetSchemaGrant(TdCreateDatasetSchemaGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 203, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateDatasetSchemaGrant(TdCreateDatasetSchemaGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 203, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateDatasetSchemaGrant(TdCreateDatasetSchemaGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateGlopGrant, number 204, passes node and ctx straight through. Overriding any one
		/// of its methods affects only that node type at that hook.
		/// </summary>
		[DelegateRequestAttribute(1, 204, VisitorRequest.Visit)]
		protected virtual void VisitCreateGlopGrant(TdCreateGlopGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 204, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateGlopGrant(TdCreateGlopGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 204, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateGlopGrant(TdCreateGlopGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 204, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateGlopGrant(TdCreateGlopGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 204, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateGlopGrant(TdCreateGlopGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateMacroGrant, number 205, gets no special handling here. Its children are walked
		/// and wrapped exactly as the compound handlers do for any compound node.
		/// </summary>
		[DelegateRequestAttribute(1, 205, VisitorRequest.Visit)]
		protected virtual void VisitCreateMacroGrant(TdCreateMacroGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 205, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateMacroGrant(TdCreateMacroGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 205, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateMacroGrant(TdCreateMacroGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 205, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateMacroGrant(TdCreateMacroGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 205, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateMacroGrant(TdCreateMacroGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateMapGrant, number 206, uses the same five request kinds as the groups above, each
		/// mapped to the compound method of that kind.
		/// </summary>
		[DelegateRequestAttribute(1, 206, VisitorRequest.Visit)]
		protected virtual void VisitCreateMapGrant(TdCreateMapGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 206, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateMapGrant(TdCreateMapGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 206, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateMapGrant(TdCreateMapGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 206, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateMapGrant(TdCreateMapGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 206, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateMapGrant(TdCreateMapGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateOwnerProcedureGrant, number 207. As with the other groups, the attribute values
		/// and not the method name distinguish the hooks, since all five take the same parameter
		/// types.
		/// </summary>
		[DelegateRequestAttribute(1, 207, VisitorRequest.Visit)]
		protected virtual void VisitCreateOwnerProcedureGrant(TdCreateOwnerProcedureGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 207, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateOwnerProcedureGrant(TdCreateOwnerProcedureGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 207, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateOwnerProcedureGrant(TdCreateOwnerProcedureGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 207, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateOwnerProcedureGrant(TdCreateOwnerProcedureGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 207, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateOwnerProcedureGrant(TdCreateOwnerProcedureGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateServerGrant, number 208, forwards every hook unchanged and adds no checks on
		/// node or ctx.
		/// </summary>
		[DelegateRequestAttribute(1, 208, VisitorRequest.Visit)]
		protected virtual void VisitCreateServerGrant(TdCreateServerGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 208, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateServerGrant(TdCreateServerGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 208, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateServerGrant(TdCreateServerGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 208, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateServerGrant(TdCreateServerGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 208, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateServerGrant(TdCreateServerGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdCreateZoneGrant, number 209, is the last of the Create grant groups, and its five
		/// methods forward like the others.
		/// </summary>
		[DelegateRequestAttribute(1, 209, VisitorRequest.Visit)]
		protected virtual void VisitCreateZoneGrant(TdCreateZoneGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 209, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateZoneGrant(TdCreateZoneGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 209, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateZoneGrant(TdCreateZoneGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 209, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateZoneGrant(TdCreateZoneGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 209, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateZoneGrant(TdCreateZoneGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDatabaseGrant, number 210, sits between the Create and Drop grant groups in the
		/// numbering. It is otherwise handled exactly like them, through the compound methods.
		/// </summary>
		[DelegateRequestAttribute(1, 210, VisitorRequest.Visit)]
		protected virtual void VisitDatabaseGrant(TdDatabaseGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 210, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDatabaseGrant(TdDatabaseGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 210, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDatabaseGrant(TdDatabaseGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 210, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDatabaseGrant(TdDatabaseGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 210, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDatabaseGrant(TdDatabaseGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropDatabaseGrant, number 211, opens the Drop grant groups. Like its Create
		/// counterpart at 202, it forwards all five hooks to the compound handlers.
		/// </summary>
		[DelegateRequestAttribute(1, 211, VisitorRequest.Visit)]
		protected virtual void VisitDropDatabaseGrant(TdDropDatabaseGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 211, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropDatabaseGrant(TdDropDatabaseGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 211, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropDatabaseGrant(TdDropDatabaseGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 211, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropDatabaseGrant(TdDropDatabaseGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 211, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropDatabaseGrant(TdDropDatabaseGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropDatasetSchemaGrant, number 212, is the Drop counterpart of the group at 203, and
		/// its methods forward in the same way.
		/// </summary>
		[DelegateRequestAttribute(1, 212, VisitorRequest.Visit)]
		protected virtual void VisitDropDatasetSchemaGrant(TdDropDatasetSchemaGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 212, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropDatasetSchemaGrant(TdDropDatasetSchemaGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 212, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropDatasetSchemaGrant(TdDropDatasetSchemaGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 212, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropDatasetSchemaGrant(TdDropDatasetSchemaGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 212, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropDatasetSchemaGrant(TdDropDatasetSchemaGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropGlopGrant, number 213, forwards node and ctx to the compound method of the
		/// matching request kind.
		/// </summary>
		[DelegateRequestAttribute(1, 213, VisitorRequest.Visit)]
		protected virtual void VisitDropGlopGrant(TdDropGlopGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 213, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropGlopGrant(TdDropGlopGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 213, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropGlopGrant(TdDropGlopGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 213, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropGlopGrant(TdDropGlopGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 213, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropGlopGrant(TdDropGlopGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropMacroGrant, number 214. An override here that still wants the default walk must
		/// call the base method, because that is the only path to VisitCompound.
		/// </summary>
		[DelegateRequestAttribute(1, 214, VisitorRequest.Visit)]
		protected virtual void VisitDropMacroGrant(TdDropMacroGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 214, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropMacroGrant(TdDropMacroGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 214, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropMacroGrant(TdDropMacroGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 214, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropMacroGrant(TdDropMacroGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 214, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropMacroGrant(TdDropMacroGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropMapGrant, number 215, forwards every hook with no extra work, the same as the
		/// group at 206.
		/// </summary>
		[DelegateRequestAttribute(1, 215, VisitorRequest.Visit)]
		protected virtual void VisitDropMapGrant(TdDropMapGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 215, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropMapGrant(TdDropMapGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 215, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropMapGrant(TdDropMapGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 215, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropMapGrant(TdDropMapGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 215, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropMapGrant(TdDropMapGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropServerGrant, number 216, is the Drop counterpart of the group at 208 and forwards
		/// through the compound handlers.
		/// </summary>
		[DelegateRequestAttribute(1, 216, VisitorRequest.Visit)]
		protected virtual void VisitDropServerGrant(TdDropServerGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 216, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropServerGrant(TdDropServerGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 216, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropServerGrant(TdDropServerGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 216, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropServerGrant(TdDropServerGrant node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}
		
		[DelegateRequestAttribute(1, 216, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropServerGrant(TdDropServerGrant node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}
		
		/// <summary>
		/// TdDropZoneGrant uses number 217, the highest in the class. Its Visit hook forwards to
		/// VisitCompound like the rest.
		/// </summary>
		[DelegateRequestAttribute(1, 217, VisitorRequest.Visit)]
		protected virtual void VisitDropZoneGrant(TdDropZoneGrant node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}
		
		/// <summary>
		/// Before the node's children are handled, the compound BeforeChildren logic runs for
		/// TdDropZoneGrant with the same ctx.
		/// </summary>
		[DelegateRequestAttribute(1, 217, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropZoneGrant(TdDropZoneGrant node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}
		
		/// <summary>
		/// After the children are handled, the compound AfterChildren logic completes the work
		/// started in the BeforeChildren hook above for this node.
		/// </summary>
		[DelegateRequestAttribute(1, 217, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropZoneGrant(TdDropZoneGrant node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}
	}
}
