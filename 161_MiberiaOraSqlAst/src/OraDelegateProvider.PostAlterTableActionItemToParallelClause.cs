/*
 * Routes visitor callbacks for a group of Oracle-specific SQL syntax tree nodes to the handlers of
 * their base node kinds. Each method is a protected virtual hook tagged with a DelegateRequest
 * attribute that names one visitor phase. Its body only calls the same-phase handler for the
 * node's base class, so by default an Oracle node is treated like its parent kind. Drop and modify
 * column clauses go through the column-clause sequence-item hooks, and index properties go through
 * the using-index element hooks, before reaching the compound handlers. The node and TContext pass
 * through unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// All shown hooks for OraAlterSessionSetClauseOption carry the same two integer arguments
        /// and differ only in the VisitorRequest phase. The next node type's hooks use the next
        /// value of the second argument.
        /// </summary>
        [DelegateRequest(1, 1329, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSessionSetClauseOption(OraAlterSessionSetClauseOption node, TContext ctx)
        {
            // Before-children work for this option is treated as for any compound node, with the
            // same node and context passed on. Overriding this hook changes behaviour for this
            // node type only, and other compound nodes keep the compound handler.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This hook is separate from the before-children one. If a subclass overrides only one of
        /// the pair, the other still runs the compound handler on the same ctx instance, so any
        /// state an override adds to the context must allow for that.
        /// </summary>
        [DelegateRequest(1, 1329, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSessionSetClauseOption(OraAlterSessionSetClauseOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Enter and exit form their own pair, apart from before/after children. Each routes to its
        /// own compound counterpart rather than to a shared handler, so overriding one phase leaves
        /// the other phases on their default path.
        /// </summary>
        [DelegateRequest(1, 1329, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSessionSetClauseOption(OraAlterSessionSetClauseOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The exit hook closes what the enter hook above opened for this node; both forward to the
        /// matching compound handler with the same ctx.
        /// </summary>
        [DelegateRequest(1, 1329, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSessionSetClauseOption(OraAlterSessionSetClauseOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraPostAlterTableActionItem derives from SqlCompound, so this hook and its sibling
        /// phases forward straight to the compound handlers with no Oracle-specific work.
        /// </summary>
        [DelegateRequest(1, 1330, VisitorRequest.Visit)]
        protected virtual void VisitPostAlterTableActionItem(OraPostAlterTableActionItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1330, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPostAlterTableActionItem(OraPostAlterTableActionItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1330, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPostAlterTableActionItem(OraPostAlterTableActionItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1330, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePostAlterTableActionItem(OraPostAlterTableActionItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1330, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePostAlterTableActionItem(OraPostAlterTableActionItem node, TContext ctx)
        {
            // As with the other phases of this node, the compound exit handler runs unless a
            // subclass overrides this specific hook.
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1331, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableProperties(OraAlterTableProperties node, TContext ctx)
        {
            // OraAlterTableProperties derives from SqlAlterTableAction rather than SqlCompound,
            // which is why its hooks forward to the alter-table-action handlers. A subclass that
            // overrides VisitAlterTableAction therefore also receives these nodes through this
            // call unless it overrides this hook too.
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1331, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableProperties(OraAlterTableProperties node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1331, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableProperties(OraAlterTableProperties node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1331, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableProperties(OraAlterTableProperties node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1331, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableProperties(OraAlterTableProperties node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// OraColumnClauses shares the SqlAlterTableAction base with the alter table properties
        /// node above, so it reaches the same alter-table-action handlers for every phase shown.
        /// </summary>
        [DelegateRequest(1, 1332, VisitorRequest.Visit)]
        protected virtual void VisitColumnClauses(OraColumnClauses node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1332, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnClauses(OraColumnClauses node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1332, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnClauses(OraColumnClauses node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1332, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnClauses(OraColumnClauses node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1332, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnClauses(OraColumnClauses node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        /// <summary>
        /// VisitDropColumnClause and VisitModifyColumnClauses both call this hook, so overriding it
        /// changes the default for drop and modify column clauses too. This hook in turn forwards
        /// to VisitCompound.
        /// </summary>
        [DelegateRequest(1, 1333, VisitorRequest.Visit)]
        protected virtual void VisitColumnClausesActionSequenceItem(OraColumnClausesActionSequenceItem node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1333, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnClausesActionSequenceItem(OraColumnClausesActionSequenceItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnClausesActionSequenceItem(OraColumnClausesActionSequenceItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnClausesActionSequenceItem(OraColumnClausesActionSequenceItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnClausesActionSequenceItem(OraColumnClausesActionSequenceItem node, TContext ctx)
        {
            // The exit handler for drop and modify column clauses also ends here before reaching
            // ExitNodeCompound, so an override placed here affects all three node types at once.
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1334, VisitorRequest.Visit)]
        protected virtual void VisitConstraintClauses(OraConstraintClauses node, TContext ctx)
        {
            // OraConstraintClauses is a third SqlAlterTableAction subtype, routed like the alter
            // table properties and column clauses nodes above.
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstraintClauses(OraConstraintClauses node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstraintClauses(OraConstraintClauses node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstraintClauses(OraConstraintClauses node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1, 1334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstraintClauses(OraConstraintClauses node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }


        [DelegateRequest(1, 1335, VisitorRequest.Visit)]
        protected virtual void VisitDropColumnClause(OraDropColumnClause node, TContext ctx)
        {
            // This forwards one level up to the sequence-item hook rather than straight to the
            // compound handler, because OraDropColumnClause derives from
            // OraColumnClausesActionSequenceItem. A drop clause thus passes through
            // VisitDropColumnClause, then VisitColumnClausesActionSequenceItem, then
            // VisitCompound, and each step is virtual and can be overridden.
            VisitColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropColumnClause(OraDropColumnClause node, TContext ctx)
        {
            BeforeChildrenColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropColumnClause(OraDropColumnClause node, TContext ctx)
        {
            AfterChildrenColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropColumnClause(OraDropColumnClause node, TContext ctx)
        {
            EnterNodeColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropColumnClause(OraDropColumnClause node, TContext ctx)
        {
            ExitNodeColumnClausesActionSequenceItem(node, ctx);
        }


        [DelegateRequest(1, 1336, VisitorRequest.Visit)]
        protected virtual void VisitModifyColumnClauses(OraModifyColumnClauses node, TContext ctx)
        {
            // This follows the same two-step chain as the drop column hooks, since
            // OraModifyColumnClauses has the same OraColumnClausesActionSequenceItem base.
            VisitColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifyColumnClauses(OraModifyColumnClauses node, TContext ctx)
        {
            BeforeChildrenColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifyColumnClauses(OraModifyColumnClauses node, TContext ctx)
        {
            AfterChildrenColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifyColumnClauses(OraModifyColumnClauses node, TContext ctx)
        {
            EnterNodeColumnClausesActionSequenceItem(node, ctx);
        }

        [DelegateRequest(1, 1336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifyColumnClauses(OraModifyColumnClauses node, TContext ctx)
        {
            ExitNodeColumnClausesActionSequenceItem(node, ctx);
        }


        [DelegateRequest(1, 1337, VisitorRequest.Visit)]
        protected virtual void VisitModifyLOBParameterItem(OraModifyLOBParameterItem node, TContext ctx)
        {
            // OraModifyLOBParameterItem derives directly from SqlCompound and does not pass
            // through the modify column hooks above, so overriding those does not reach this node.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifyLOBParameterItem(OraModifyLOBParameterItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifyLOBParameterItem(OraModifyLOBParameterItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifyLOBParameterItem(OraModifyLOBParameterItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifyLOBParameterItem(OraModifyLOBParameterItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1338, VisitorRequest.Visit)]
        protected virtual void VisitColumnInlineRefConstraint(OraColumnInlineRefConstraint node, TContext ctx)
        {
            // OraColumnInlineRefConstraint is a plain compound. It is handled apart from the
            // out-of-line ref constraint below, which follows the table element path instead.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1338, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnInlineRefConstraint(OraColumnInlineRefConstraint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1338, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnInlineRefConstraint(OraColumnInlineRefConstraint node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1338, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnInlineRefConstraint(OraColumnInlineRefConstraint node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1338, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnInlineRefConstraint(OraColumnInlineRefConstraint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1339, VisitorRequest.Visit)]
        protected virtual void VisitConstraint(OraConstraint node, TContext ctx)
        {
            // OraConstraint is handled as a compound. It does not go through the constraint
            // clauses hooks, which take the alter-table-action path, or through the table element
            // hooks, so each of these constraint-related nodes has its own default route.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1339, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstraint(OraConstraint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1339, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstraint(OraConstraint node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1339, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstraint(OraConstraint node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1339, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstraint(OraConstraint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1340, VisitorRequest.Visit)]
        protected virtual void VisitOutOfLineRefConstraint(OraOutOfLineRefConstraint node, TContext ctx)
        {
            // OraOutOfLineRefConstraint derives from SqlTableElement, so it reaches the table
            // element handlers. A subclass overriding VisitTableElement also receives these nodes
            // unless it overrides this hook.
            VisitTableElement(node, ctx);
        }

        [DelegateRequest(1, 1340, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutOfLineRefConstraint(OraOutOfLineRefConstraint node, TContext ctx)
        {
            BeforeChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 1340, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutOfLineRefConstraint(OraOutOfLineRefConstraint node, TContext ctx)
        {
            AfterChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 1340, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutOfLineRefConstraint(OraOutOfLineRefConstraint node, TContext ctx)
        {
            EnterNodeTableElement(node, ctx);
        }

        [DelegateRequest(1, 1340, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutOfLineRefConstraint(OraOutOfLineRefConstraint node, TContext ctx)
        {
            ExitNodeTableElement(node, ctx);
        }


        [DelegateRequest(1, 1341, VisitorRequest.Visit)]
        protected virtual void VisitConstraintStateItem(OraConstraintStateItem node, TContext ctx)
        {
            // OraConstraintStateItem derives from SqlCompound, so each phase forwards to the
            // matching compound handler.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1341, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstraintStateItem(OraConstraintStateItem node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1341, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstraintStateItem(OraConstraintStateItem node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1341, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstraintStateItem(OraConstraintStateItem node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstraintStateItem(OraConstraintStateItem node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1342, VisitorRequest.Visit)]
        protected virtual void VisitIndexAttribute(OraIndexAttribute node, TContext ctx)
        {
            // OraIndexAttribute derives from SqlClause, so it uses the clause handlers rather than
            // the compound ones. The same holds for OraParallelClause further down.
            VisitClause(node, ctx);
        }

        [DelegateRequest(1, 1342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexAttribute(OraIndexAttribute node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 1342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexAttribute(OraIndexAttribute node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 1342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexAttribute(OraIndexAttribute node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }

        [DelegateRequest(1, 1342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexAttribute(OraIndexAttribute node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }


        [DelegateRequest(1, 1343, VisitorRequest.Visit)]
        protected virtual void VisitIndexProperties(OraIndexProperties node, TContext ctx)
        {
            // OraIndexProperties derives from OraUsingIndexElement, so this call goes to
            // VisitUsingIndexElement declared further down in this class, which then calls
            // VisitCompound. Declaration order does not matter because the call is resolved
            // virtually at run time.
            VisitUsingIndexElement(node, ctx);
        }

        [DelegateRequest(1, 1343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexProperties(OraIndexProperties node, TContext ctx)
        {
            BeforeChildrenUsingIndexElement(node, ctx);
        }

        [DelegateRequest(1, 1343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexProperties(OraIndexProperties node, TContext ctx)
        {
            AfterChildrenUsingIndexElement(node, ctx);
        }

        [DelegateRequest(1, 1343, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexProperties(OraIndexProperties node, TContext ctx)
        {
            EnterNodeUsingIndexElement(node, ctx);
        }

        [DelegateRequest(1, 1343, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexProperties(OraIndexProperties node, TContext ctx)
        {
            ExitNodeUsingIndexElement(node, ctx);
        }


        [DelegateRequest(1, 1344, VisitorRequest.Visit)]
        protected virtual void VisitForClause(OraForClause node, TContext ctx)
        {
            // OraForClause is a plain compound, so every phase shown forwards to the matching
            // compound handler.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1344, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForClause(OraForClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1344, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForClause(OraForClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1344, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForClause(OraForClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1344, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForClause(OraForClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1345, VisitorRequest.Visit)]
        protected virtual void VisitUsingIndexElement(OraUsingIndexElement node, TContext ctx)
        {
            // The index properties hooks above also reach this hook, so a change here applies to
            // OraIndexProperties nodes unless they have their own override.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 1345, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingIndexElement(OraUsingIndexElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1345, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingIndexElement(OraUsingIndexElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 1345, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingIndexElement(OraUsingIndexElement node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 1345, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingIndexElement(OraUsingIndexElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 1346, VisitorRequest.Visit)]
        protected virtual void VisitParallelClause(OraParallelClause node, TContext ctx)
        {
            // OraParallelClause derives from SqlClause, so it uses the same clause handlers as the
            // index attribute hooks above.
            VisitClause(node, ctx);
        }

        [DelegateRequest(1, 1346, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParallelClause(OraParallelClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }

        /// <summary>
        /// After-children for a parallel clause ends in the clause handler, which matches the
        /// before-children hook, so both sides of this node's children use the clause pair.
        /// </summary>
        [DelegateRequest(1, 1346, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParallelClause(OraParallelClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }
    }
}
