/*
 * Routes a run of Hv-specific syntax-tree node kinds to the handlers of more general SQL node
 * kinds, so a visitor built on this provider treats, for example, a sort-by clause like any
 * select-body clause unless a subclass overrides that kind's hook. Each node kind has up to five
 * hooks (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode), tagged with a
 * DelegateRequest attribute whose second argument is shared by one kind's hooks and whose third
 * names the phase. Every hook passes the node and context, unchanged, to the same phase of the
 * general handler and does no work of its own. The context object is the only state these hooks
 * carry.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{

	public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region HvDelegateProvider
		/// <summary>
		/// A single-line local variable declaration reuses the general declaration handling. The
		/// explicit cast binds each call, at compile time, to the overload taking
		/// SqlLocalVariableDeclare, so the same-phase declaration hook runs. Overriding one of
		/// these five methods changes behavior only for the single-line form.
		/// </summary>
		[DelegateRequest(1, 66, VisitorRequest.Visit)]
		protected virtual void VisitLocalVariableDeclareSingleLine(HvLocalVariableDeclareSingleLine node, TContext ctx) {
			// The context is forwarded as is, so anything the declaration hook stores in it is
			// visible to later hooks in the same traversal.
			VisitLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalVariableDeclareSingleLine(HvLocalVariableDeclareSingleLine node, TContext ctx) {
			BeforeChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalVariableDeclareSingleLine(HvLocalVariableDeclareSingleLine node, TContext ctx) {
			AfterChildrenLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalVariableDeclareSingleLine(HvLocalVariableDeclareSingleLine node, TContext ctx) {
			EnterNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalVariableDeclareSingleLine(HvLocalVariableDeclareSingleLine node, TContext ctx) {
			ExitNodeLocalVariableDeclare((SqlLocalVariableDeclare)node, ctx);
		}

		/// <summary>
		/// A local variable assignment is handled as a generic set item. There is no cast here, so
		/// the SetItem overload is chosen by the static type HvLocalVariableSet. Code in the
		/// SetItem hooks therefore sees this node alongside other set items.
		/// </summary>
		[DelegateRequest(1, 67, VisitorRequest.Visit)]
		protected virtual void VisitLocalVariableSet(HvLocalVariableSet node, TContext ctx) {
			VisitSetItem(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalVariableSet(HvLocalVariableSet node, TContext ctx) {
			BeforeChildrenSetItem(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalVariableSet(HvLocalVariableSet node, TContext ctx) {
			AfterChildrenSetItem(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalVariableSet(HvLocalVariableSet node, TContext ctx) {
			EnterNodeSetItem(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalVariableSet(HvLocalVariableSet node, TContext ctx) {
			ExitNodeSetItem(node, ctx);
		}

		/// <summary>
		/// The parenthesized assignment form goes to the same SetItem hooks as the plain form
		/// above. Handlers cannot tell the two forms apart unless they inspect the node, so
		/// override these hooks to treat the parenthesized form separately.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.Visit)]
		protected virtual void VisitLocalVariableSetParen(HvLocalVariableSetParen node, TContext ctx) {
			VisitSetItem(node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocalVariableSetParen(HvLocalVariableSetParen node, TContext ctx) {
			BeforeChildrenSetItem(node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocalVariableSetParen(HvLocalVariableSetParen node, TContext ctx) {
			AfterChildrenSetItem(node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocalVariableSetParen(HvLocalVariableSetParen node, TContext ctx) {
			EnterNodeSetItem(node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocalVariableSetParen(HvLocalVariableSetParen node, TContext ctx) {
			ExitNodeSetItem(node, ctx);
		}

		/// <summary>
		/// A partition clause carries no handling of its own and is treated as a generic compound
		/// node. The record reader/writer class, show-partitions and table-properties kinds below
		/// take the same Compound route.
		/// </summary>
		[DelegateRequest(1, 69, VisitorRequest.Visit)]
		protected virtual void VisitPartitionClause(HvPartitionClause node, TContext ctx) {
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionClause(HvPartitionClause node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionClause(HvPartitionClause node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionClause(HvPartitionClause node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionClause(HvPartitionClause node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Forwards each phase to the Compound hook of the same phase, so a change to compound
		/// handling also reaches this node kind.
		/// </summary>
		[DelegateRequest(1, 70, VisitorRequest.Visit)]
		protected virtual void VisitRecordReaderWriterClass(HvRecordReaderWriterClass node, TContext ctx) {
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRecordReaderWriterClass(HvRecordReaderWriterClass node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRecordReaderWriterClass(HvRecordReaderWriterClass node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRecordReaderWriterClass(HvRecordReaderWriterClass node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRecordReaderWriterClass(HvRecordReaderWriterClass node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// A routine body given as an expression is handled through the RoutineBodyOptions hooks.
		/// The cast selects the SqlRoutineBodyOptions overload, and the statement-form body further
		/// down shares these hooks.
		/// </summary>
		[DelegateRequest(1, 71, VisitorRequest.Visit)]
		protected virtual void VisitRoutineBodyExpr(HvRoutineBodyExpr node, TContext ctx) {
			VisitRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRoutineBodyExpr(HvRoutineBodyExpr node, TContext ctx) {
			BeforeChildrenRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyExpr(HvRoutineBodyExpr node, TContext ctx) {
			AfterChildrenRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyExpr(HvRoutineBodyExpr node, TContext ctx) {
			EnterNodeRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyExpr(HvRoutineBodyExpr node, TContext ctx) {
			ExitNodeRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}

		/// <summary>
		/// This routine body start form maps onto the general SqlRoutineBodyStart hooks, phase for
		/// phase. Because of the cast, the overload for the base type is bound regardless of any
		/// other overloads with that name.
		/// </summary>
		[DelegateRequest(1, 72, VisitorRequest.Visit)]
		protected virtual void VisitRoutineBodyStartIs(HvRoutineBodyStartIs node, TContext ctx) {
			VisitRoutineBodyStart((SqlRoutineBodyStart)node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRoutineBodyStartIs(HvRoutineBodyStartIs node, TContext ctx) {
			BeforeChildrenRoutineBodyStart((SqlRoutineBodyStart)node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyStartIs(HvRoutineBodyStartIs node, TContext ctx) {
			AfterChildrenRoutineBodyStart((SqlRoutineBodyStart)node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyStartIs(HvRoutineBodyStartIs node, TContext ctx) {
			EnterNodeRoutineBodyStart((SqlRoutineBodyStart)node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyStartIs(HvRoutineBodyStartIs node, TContext ctx) {
			ExitNodeRoutineBodyStart((SqlRoutineBodyStart)node, ctx);
		}

		/// <summary>
		/// Shares the RoutineBodyOptions hooks with the expression form above, so both body forms
		/// reach identical handling unless one of these hooks is overridden.
		/// </summary>
		[DelegateRequest(1, 73, VisitorRequest.Visit)]
		protected virtual void VisitRoutineBodyStat(HvRoutineBodyStat node, TContext ctx) {
			VisitRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRoutineBodyStat(HvRoutineBodyStat node, TContext ctx) {
			BeforeChildrenRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRoutineBodyStat(HvRoutineBodyStat node, TContext ctx) {
			AfterChildrenRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRoutineBodyStat(HvRoutineBodyStat node, TContext ctx) {
			EnterNodeRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRoutineBodyStat(HvRoutineBodyStat node, TContext ctx) {
			ExitNodeRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
		}

		/// <summary>
		/// Cluster-by is treated as one more select-body clause. Sort-by further down takes the
		/// same route, so code in the SelectBodyClause hooks runs for both kinds.
		/// </summary>
		[DelegateRequest(1, 74, VisitorRequest.Visit)]
		protected virtual void VisitSelectClusterBy(HvSelectClusterBy node, TContext ctx) {
			VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSelectClusterBy(HvSelectClusterBy node, TContext ctx) {
			BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSelectClusterBy(HvSelectClusterBy node, TContext ctx) {
			AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSelectClusterBy(HvSelectClusterBy node, TContext ctx) {
			EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectClusterBy(HvSelectClusterBy node, TContext ctx) {
			ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}

		/// <summary>
		/// Setting or unsetting serde properties is handled as a general alter-table action, with
		/// each phase forwarded to the same phase of the AlterTableAction hooks.
		/// </summary>
		[DelegateRequest(1, 75, VisitorRequest.Visit)]
		protected virtual void VisitSetUnsetSerdeProperties(HvSetUnsetSerdeProperties node, TContext ctx) {
			VisitAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetUnsetSerdeProperties(HvSetUnsetSerdeProperties node, TContext ctx) {
			BeforeChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetUnsetSerdeProperties(HvSetUnsetSerdeProperties node, TContext ctx) {
			AfterChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetUnsetSerdeProperties(HvSetUnsetSerdeProperties node, TContext ctx) {
			EnterNodeAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetUnsetSerdeProperties(HvSetUnsetSerdeProperties node, TContext ctx) {
			ExitNodeAlterTableAction((SqlAlterTableAction)node, ctx);
		}

		/// <summary>
		/// The location variant of set/unset uses the same AlterTableAction hooks as the
		/// serde-properties variant above.
		/// </summary>
		[DelegateRequest(1, 76, VisitorRequest.Visit)]
		protected virtual void VisitSetUnsetLocation(HvSetUnsetLocation node, TContext ctx) {
			VisitAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetUnsetLocation(HvSetUnsetLocation node, TContext ctx) {
			BeforeChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetUnsetLocation(HvSetUnsetLocation node, TContext ctx) {
			AfterChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetUnsetLocation(HvSetUnsetLocation node, TContext ctx) {
			EnterNodeAlterTableAction((SqlAlterTableAction)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetUnsetLocation(HvSetUnsetLocation node, TContext ctx) {
			ExitNodeAlterTableAction((SqlAlterTableAction)node, ctx);
		}

		/// <summary>
		/// A set statement is handled as a plain SQL statement. The cast binds the call to the
		/// overload taking SqlStat, which is also where the HvStat hooks below end up.
		/// </summary>
		[DelegateRequest(1, 77, VisitorRequest.Visit)]
		protected virtual void VisitSetStatement(HvSetStatement node, TContext ctx) {
			VisitStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetStatement(HvSetStatement node, TContext ctx) {
			BeforeChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetStatement(HvSetStatement node, TContext ctx) {
			AfterChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetStatement(HvSetStatement node, TContext ctx) {
			EnterNodeStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetStatement(HvSetStatement node, TContext ctx) {
			ExitNodeStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// Show-partitions reuses compound handling for every phase it declares.
		/// </summary>
		[DelegateRequest(1, 78, VisitorRequest.Visit)]
		protected virtual void VisitShowPartitions(HvShowPartitions node, TContext ctx) {
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowPartitions(HvShowPartitions node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowPartitions(HvShowPartitions node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowPartitions(HvShowPartitions node, TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowPartitions(HvShowPartitions node, TContext ctx) {
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Sort-by goes through the SelectBodyClause hooks, phase for phase, just like cluster-by.
		/// </summary>
		[DelegateRequest(1, 79, VisitorRequest.Visit)]
		protected virtual void VisitSortBy(HvSortBy node, TContext ctx) {
			VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSortBy(HvSortBy node, TContext ctx) {
			BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSortBy(HvSortBy node, TContext ctx) {
			AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSortBy(HvSortBy node, TContext ctx) {
			EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSortBy(HvSortBy node, TContext ctx) {
			ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
		}

		/// <summary>
		/// These HvStat hooks have the same names as the SqlStat hooks they call. The cast is what
		/// makes each call resolve to the SqlStat overload: without it, the call would bind to this
		/// same method and recurse until the stack overflows. Keep the cast on all five of them.
		/// </summary>
		[DelegateRequest(1, 80, VisitorRequest.Visit)]
		protected virtual void VisitStat(HvStat node, TContext ctx) {
			// Passes the node, viewed as SqlStat, and the unchanged context to the base statement
			// hook.
			VisitStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat(HvStat node, TContext ctx) {
			BeforeChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat(HvStat node, TContext ctx) {
			AfterChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat(HvStat node, TContext ctx) {
			EnterNodeStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat(HvStat node, TContext ctx) {
			ExitNodeStat((SqlStat)node, ctx);
		}

		/// <summary>
		/// Table properties declares Visit, BeforeChildren, AfterChildren and EnterNode hooks, each
		/// forwarding to the Compound hook of the same phase.
		/// </summary>
		[DelegateRequest(1, 81, VisitorRequest.Visit)]
		protected virtual void VisitTableProperties(HvTableProperties node, TContext ctx) {
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableProperties(HvTableProperties node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableProperties(HvTableProperties node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableProperties(HvTableProperties node, TContext ctx) {
			// Passes the node to EnterNodeCompound without a cast, so the overload is chosen by
			// the static type HvTableProperties.
			EnterNodeCompound(node, ctx);
		}
		#endregion
	}

}
