/*
 * Binds a run of AST node types to the visitor's five callbacks: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each binding is one protected virtual method tagged with
 * a DelegateRequest attribute. Every method here only forwards the node and the caller's context
 * to the same-kind handler of a broader category: compound, clause, modify-column clauses,
 * alter-table properties, column clauses or constraint clauses. A derived provider can change one
 * node type by overriding its method here. It can change a whole category by overriding the
 * category handler these methods call. The ctx value passes through untouched, so any state
 * carried in TContext is shared between a node's handlers and the category handlers they reach.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Closes the out-of-line constraint sequence node through the compound exit handler. Its
        /// attribute's second argument is 34. Down this file that argument rises by one for each
        /// new node type, and all handlers of one node type share the same value.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutofLineConstraintSequence(OraOutofLineConstraintSequence node, TContext ctx)
        {
            // Because this forwards rather than reimplementing, an override of ExitNodeCompound in
            // a derived provider also reaches this node type. That holds unless this method is
            // itself overridden without calling base.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The five handlers for the out-of-line partition storage node all carry second argument
        /// 35, and each routes to the compound handler of the same callback kind. Overriding one of
        /// them changes only that callback and leaves the other four on the compound defaults.
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.Visit)]
        protected virtual void VisitOutOfLinePartStorage(OraOutOfLinePartStorage node, TContext ctx)
        {
            // The node is passed without a cast, so the call binds to whichever VisitCompound
            // overload best fits the node's static type. The compile-option group further down
            // casts explicitly instead.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutOfLinePartStorage(OraOutOfLinePartStorage node, TContext ctx)
        {
            // As with every handler here, the second parameter is the same ctx object the caller
            // supplied. A category handler that mutates it changes what later handlers for this
            // node see.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutOfLinePartStorage(OraOutOfLinePartStorage node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutOfLinePartStorage(OraOutOfLinePartStorage node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutOfLinePartStorage(OraOutOfLinePartStorage node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Subpartition storage has its own group, second argument 36, rather than sharing the
        /// partition storage handlers. The two node types can therefore be specialised separately,
        /// even though both default to the compound handlers.
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.Visit)]
        protected virtual void VisitOutOfLinePartStorageSubpartition(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutOfLinePartStorageSubpartition(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutOfLinePartStorageSubpartition(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutOfLinePartStorageSubpartition(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutOfLinePartStorageSubpartition(OraOutOfLinePartStorageSubpartition node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The parenthesized storage sequence, group 37, also defaults to the compound handlers.
        /// One override of a compound handler therefore changes the partition storage, subpartition
        /// storage and this sequence node together, unless one of them is overridden here.
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizeOutOfLinePartStorageSeq(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizeOutOfLinePartStorageSeq(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizeOutOfLinePartStorageSeq(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizeOutOfLinePartStorageSeq(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizeOutOfLinePartStorageSeq(OraParenthesizeOutOfLinePartStorageSeq node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Group 38, the column visibility sequence, is the only node type in this file that
        /// defaults to the ModifyColumnClauses handlers rather than the compound ones. It follows
        /// whatever those modify-column handlers do, not the compound handlers directly.
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.Visit)]
        protected virtual void VisitParentheziseColVisiblitySeq(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            // To move this node to another category, change all five forwarding calls in the group
            // together. Otherwise its callbacks would be split across two categories' defaults.
            this.VisitModifyColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParentheziseColVisiblitySeq(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            this.BeforeChildrenModifyColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParentheziseColVisiblitySeq(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            this.AfterChildrenModifyColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParentheziseColVisiblitySeq(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            this.EnterNodeModifyColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParentheziseColVisiblitySeq(OraParentheziseColVisiblitySeq node, TContext ctx)
        {
            this.ExitNodeModifyColumnClauses(node, ctx);
        }

        /// <summary>
        /// Group 39 sends the partition filter condition to the generic clause handlers. Group 48,
        /// the update-index clause, is the only other node type here routed to the same handlers.
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.Visit)]
        protected virtual void VisitPartitionFilterCondition(OraPartitionFilterCondition node, TContext ctx)
        {
            // VisitClause receives the node as its own type without a cast, the same way the
            // compound groups pass theirs.
            this.VisitClause(node, ctx);
        }

        [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionFilterCondition(OraPartitionFilterCondition node, TContext ctx)
        {
            this.BeforeChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionFilterCondition(OraPartitionFilterCondition node, TContext ctx)
        {
            this.AfterChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionFilterCondition(OraPartitionFilterCondition node, TContext ctx)
        {
            this.EnterNodeClause(node, ctx);
        }

        [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionFilterCondition(OraPartitionFilterCondition node, TContext ctx)
        {
            this.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// Group 40 starts a set of table-level node types that default to the AlterTableProperties
        /// handlers: read-only, rekey, rename table, row archival and shrink, in groups 40, 41, 44,
        /// 45 and 46. Overriding one AlterTableProperties handler changes that callback for all
        /// five unless one of them is overridden here.
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.Visit)]
        protected virtual void VisitReadOnlyAlterTableProperty(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            // A subclass overriding this method and still wanting the shared table-property
            // behaviour should call base, which reaches VisitAlterTableProperties through this
            // line.
            this.VisitAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReadOnlyAlterTableProperty(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            this.BeforeChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReadOnlyAlterTableProperty(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            this.AfterChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReadOnlyAlterTableProperty(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            this.EnterNodeAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReadOnlyAlterTableProperty(OraReadOnlyAlterTableProperty node, TContext ctx)
        {
            this.ExitNodeAlterTableProperties(node, ctx);
        }

        /// <summary>
        /// The rekey node shares the alter-table-properties defaults with the read-only node. It
        /// keeps its own group number, 41, so it can be specialised on its own.
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.Visit)]
        protected virtual void VisitRekeyAlterTable(OraRekeyAlterTable node, TContext ctx)
        {
            this.VisitAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRekeyAlterTable(OraRekeyAlterTable node, TContext ctx)
        {
            this.BeforeChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRekeyAlterTable(OraRekeyAlterTable node, TContext ctx)
        {
            this.AfterChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRekeyAlterTable(OraRekeyAlterTable node, TContext ctx)
        {
            this.EnterNodeAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRekeyAlterTable(OraRekeyAlterTable node, TContext ctx)
        {
            this.ExitNodeAlterTableProperties(node, ctx);
        }

        /// <summary>
        /// Group 42 sends the rename-column clause to the ColumnClauses handlers, not
        /// AlterTableProperties, even though it sits between the table-property groups. Its
        /// defaults therefore follow column-clause handling.
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.Visit)]
        protected virtual void VisitRenameColumnClause(OraRenameColumnClause node, TContext ctx)
        {
            // Every callback kind in this group targets a ColumnClauses handler, so all five stay
            // in one category.
            this.VisitColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameColumnClause(OraRenameColumnClause node, TContext ctx)
        {
            this.BeforeChildrenColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameColumnClause(OraRenameColumnClause node, TContext ctx)
        {
            this.AfterChildrenColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameColumnClause(OraRenameColumnClause node, TContext ctx)
        {
            this.EnterNodeColumnClauses(node, ctx);
        }

        [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameColumnClause(OraRenameColumnClause node, TContext ctx)
        {
            this.ExitNodeColumnClauses(node, ctx);
        }

        /// <summary>
        /// Group 43, the rename-constraint node, defaults to the ConstraintClauses handlers. It is
        /// the only group in this file that does.
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.Visit)]
        protected virtual void VisitRenameConstraint(OraRenameConstraint node, TContext ctx)
        {
            // Overrides of the ConstraintClauses handlers reach this node through these forwards,
            // while overrides of the alter-table-properties handlers do not reach it directly.
            this.VisitConstraintClauses(node, ctx);
        }

        [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameConstraint(OraRenameConstraint node, TContext ctx)
        {
            this.BeforeChildrenConstraintClauses(node, ctx);
        }

        [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameConstraint(OraRenameConstraint node, TContext ctx)
        {
            this.AfterChildrenConstraintClauses(node, ctx);
        }

        [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameConstraint(OraRenameConstraint node, TContext ctx)
        {
            this.EnterNodeConstraintClauses(node, ctx);
        }

        [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameConstraint(OraRenameConstraint node, TContext ctx)
        {
            this.ExitNodeConstraintClauses(node, ctx);
        }

        /// <summary>
        /// Rename table, group 44, goes back to the alter-table-properties defaults used by groups
        /// 40 and 41.
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.Visit)]
        protected virtual void VisitRenameTable(OraRenameTable node, TContext ctx)
        {
            this.VisitAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameTable(OraRenameTable node, TContext ctx)
        {
            this.BeforeChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameTable(OraRenameTable node, TContext ctx)
        {
            this.AfterChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameTable(OraRenameTable node, TContext ctx)
        {
            this.EnterNodeAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameTable(OraRenameTable node, TContext ctx)
        {
            this.ExitNodeAlterTableProperties(node, ctx);
        }

        /// <summary>
        /// Row archival, group 45, uses the same alter-table-properties defaults. It keeps a
        /// separate set of five virtual methods so its handling can differ from the other
        /// table-level nodes.
        /// </summary>
        [DelegateRequest(1, 45, VisitorRequest.Visit)]
        protected virtual void VisitRowArchivalAlterTable(OraRowArchivalAlterTable node, TContext ctx)
        {
            this.VisitAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowArchivalAlterTable(OraRowArchivalAlterTable node, TContext ctx)
        {
            this.BeforeChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowArchivalAlterTable(OraRowArchivalAlterTable node, TContext ctx)
        {
            this.AfterChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowArchivalAlterTable(OraRowArchivalAlterTable node, TContext ctx)
        {
            this.EnterNodeAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowArchivalAlterTable(OraRowArchivalAlterTable node, TContext ctx)
        {
            this.ExitNodeAlterTableProperties(node, ctx);
        }

        /// <summary>
        /// The shrink clause, group 46, is the last group in this file routed to the
        /// alter-table-properties handlers.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.Visit)]
        protected virtual void VisitShrinkClause(OraShrinkClause node, TContext ctx)
        {
            this.VisitAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenShrinkClause(OraShrinkClause node, TContext ctx)
        {
            this.BeforeChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenShrinkClause(OraShrinkClause node, TContext ctx)
        {
            this.AfterChildrenAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeShrinkClause(OraShrinkClause node, TContext ctx)
        {
            this.EnterNodeAlterTableProperties(node, ctx);
        }

        [DelegateRequest(1, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeShrinkClause(OraShrinkClause node, TContext ctx)
        {
            this.ExitNodeAlterTableProperties(node, ctx);
        }

        /// <summary>
        /// Group 47 routes the unique-with-name-list node to the compound handlers, like the
        /// storage groups near the top of the file.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.Visit)]
        protected virtual void VisitUniqueWithNameList(OraUniqueWithNameList node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUniqueWithNameList(OraUniqueWithNameList node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUniqueWithNameList(OraUniqueWithNameList node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUniqueWithNameList(OraUniqueWithNameList node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUniqueWithNameList(OraUniqueWithNameList node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The update-index clause, group 48, uses the clause handlers, the same category as the
        /// partition filter condition in group 39.
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.Visit)]
        protected virtual void VisitUpdateIndexClause(OraUpdateIndexClause node, TContext ctx)
        {
            this.VisitClause(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateIndexClause(OraUpdateIndexClause node, TContext ctx)
        {
            this.BeforeChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateIndexClause(OraUpdateIndexClause node, TContext ctx)
        {
            this.AfterChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateIndexClause(OraUpdateIndexClause node, TContext ctx)
        {
            this.EnterNodeClause(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateIndexClause(OraUpdateIndexClause node, TContext ctx)
        {
            this.ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// In group 49 the Visit, BeforeChildren and AfterChildren handlers pass the node as is.
        /// The EnterNode and ExitNode handlers cast it to SqlCompound first.
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.Visit)]
        protected virtual void VisitAlterCompileOption(OraAlterCompileOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterCompileOption(OraAlterCompileOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterCompileOption(OraAlterCompileOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterCompileOption(OraAlterCompileOption node, TContext ctx)
        {
            // The explicit cast fixes the argument's static type as SqlCompound. Overload
            // resolution therefore binds EnterNodeCompound as it would for any SqlCompound.
            // Without the cast, the compiler would choose by the node's own type and could pick a
            // more specific overload if one exists.
            this.EnterNodeCompound(((SqlCompound)(node)), ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterCompileOption(OraAlterCompileOption node, TContext ctx)
        {
            // The exit callback uses the same cast as the enter callback above, so both ends of
            // this node type's enter/exit pair bind in the same way.
            this.ExitNodeCompound(((SqlCompound)(node)), ctx);
        }

        /// <summary>
        /// Group 50, the editionable option, goes back to plain uncast forwarding to the compound
        /// handlers for all five callbacks.
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.Visit)]
        protected virtual void VisitAlterEditionableOption(OraAlterEditionableOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterEditionableOption(OraAlterEditionableOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterEditionableOption(OraAlterEditionableOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterEditionableOption(OraAlterEditionableOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterEditionableOption(OraAlterEditionableOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Group 51 routes the enable/disable option to the compound handlers, like the other alter
        /// options in groups 49 and 50.
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.Visit)]
        protected virtual void VisitAlterEnableDisableOption(OraAlterEnableDisableOption node, TContext ctx)
        {
            // As elsewhere, the ctx value goes on unchanged, so the compound handler sees exactly
            // the context this handler was called with.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterEnableDisableOption(OraAlterEnableDisableOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterEnableDisableOption(OraAlterEnableDisableOption node, TContext ctx)
        {
            // Overriding AfterChildrenCompound in a derived provider also changes this callback
            // for the enable/disable option, since this is its only default behaviour.
            this.AfterChildrenCompound(node, ctx);
        }
    }
}
