/*
 * Routes visitor callbacks for DB2-specific syntax tree nodes to the handlers for the broader node
 * kinds they belong to. Each hook is a protected virtual method tagged with a DelegateRequest. The
 * tag's first number matches the 1 on the provider root, its second number is shared by all hooks
 * of one node type, and its VisitorRequest names the traversal moment. Each body passes the same
 * node and context to the general hook for that same moment. As a result, a subclass that
 * overrides a general hook also receives these DB2 nodes unless it overrides the specific one. The
 * context object is forwarded untouched, so whatever state a subclass keeps in it carries through
 * the whole walk.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    [DelegateProviderRoot(1, 515)]
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Supplies the shared DB2 language services instance to the base, so a subclass created
        /// through this constructor needs no language argument.
        /// </summary>
        protected Db2DelegateProvider() : base(Db2LanguageServices.Instance)
        {
        }
        /// <summary>
        /// Passes a caller-chosen LanguageServices straight to the base instead of the DB2 default;
        /// the routing hooks below work the same either way.
        /// </summary>
        protected Db2DelegateProvider(LanguageServices language) : base (language) { }

        /// <summary>
        /// Node type 0 of request set 1: all hooks for this node carry the pair (1, 0) and differ
        /// only in VisitorRequest. The second number rises by one for each following node type, so
        /// a new type or a reorder must keep the numbers unique and identical within a group.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationCompress(Db2ColumnAlterationCompress node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        /// <summary>
        /// Forwards instead of doing nothing, so logic written once in the general alter-column
        /// hook also runs for the compress alteration.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationCompress(Db2ColumnAlterationCompress node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Counterpart of the before-children hook; if a subclass overrides only one of the pair,
        /// the other still takes the general path, which matters when the two must stay balanced.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationCompress(Db2ColumnAlterationCompress node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Enter and exit forward to the alter-column hooks the same way, so a subclass that tracks
        /// nesting in the context sees this node like any other alter-column action.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationCompress(Db2ColumnAlterationCompress node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        /// <summary>
        /// Overriding this hook without calling the base skips the general exit logic for this node
        /// type only; other node types are unaffected.
        /// </summary>
        [DelegateRequest(1, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationCompress(Db2ColumnAlterationCompress node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 1 uses the pair (1, 1) and the same alter-column fallbacks as node type 0.
        /// </summary>
        [DelegateRequest(1, 1, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationDropColumnSecurity(Db2ColumnAlterationDropColumnSecurity node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationDropColumnSecurity(Db2ColumnAlterationDropColumnSecurity node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// The node is passed on unchanged; the general hook sees the DB2 instance and can inspect
        /// its concrete type if it needs to.
        /// </summary>
        [DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationDropColumnSecurity(Db2ColumnAlterationDropColumnSecurity node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationDropColumnSecurity(Db2ColumnAlterationDropColumnSecurity node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationDropColumnSecurity(Db2ColumnAlterationDropColumnSecurity node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 2, pair (1, 2); it shares the five alter-column fallbacks with the other
        /// column alterations.
        /// </summary>
        [DelegateRequest(1, 2, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationDropGenerated(Db2ColumnAlterationDropGenerated node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationDropGenerated(Db2ColumnAlterationDropGenerated node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationDropGenerated(Db2ColumnAlterationDropGenerated node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// The enter hook keeps its group's numbers but uses EnterNode, so the second number alone
        /// does not identify a single hook.
        /// </summary>
        [DelegateRequest(1, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationDropGenerated(Db2ColumnAlterationDropGenerated node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationDropGenerated(Db2ColumnAlterationDropGenerated node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 3, pair (1, 3). Like the others, it forwards each moment to the general
        /// alter-column hook of the same name.
        /// </summary>
        [DelegateRequest(1, 3, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSecured(Db2ColumnAlterationSecured node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSecured(Db2ColumnAlterationSecured node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Forwarding preserves the moment: after-children maps to after-children, never to a
        /// different stage.
        /// </summary>
        [DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSecured(Db2ColumnAlterationSecured node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSecured(Db2ColumnAlterationSecured node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSecured(Db2ColumnAlterationSecured node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 4, pair (1, 4). A subclass that needs special handling for this alteration
        /// overrides these hooks and may call the general ones itself.
        /// </summary>
        [DelegateRequest(1, 4, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSetDataType(Db2ColumnAlterationSetDataType node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSetDataType(Db2ColumnAlterationSetDataType node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSetDataType(Db2ColumnAlterationSetDataType node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Because enter and exit are paired, an override of only one of them leaves the general
        /// hook running for the other.
        /// </summary>
        [DelegateRequest(1, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSetDataType(Db2ColumnAlterationSetDataType node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSetDataType(Db2ColumnAlterationSetDataType node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 5, pair (1, 5), routed to the alter-column hooks like node types 0 through 4.
        /// </summary>
        [DelegateRequest(1, 5, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSetExpression(Db2ColumnAlterationSetExpression node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSetExpression(Db2ColumnAlterationSetExpression node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// The context passes through unchanged, so any state collected in it during the node's
        /// children is still there when the after-children hook runs.
        /// </summary>
        [DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSetExpression(Db2ColumnAlterationSetExpression node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSetExpression(Db2ColumnAlterationSetExpression node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSetExpression(Db2ColumnAlterationSetExpression node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 6, pair (1, 6). It is forwarded to the general alter-column hooks, not to any
        /// expression or clause hooks.
        /// </summary>
        [DelegateRequest(1, 6, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSetGeneratedClause(Db2ColumnAlterationSetGeneratedClause node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSetGeneratedClause(Db2ColumnAlterationSetGeneratedClause node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSetGeneratedClause(Db2ColumnAlterationSetGeneratedClause node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Enter and exit for node type 6 keep the (1, 6) pair; only the VisitorRequest value
        /// differs from the Visit hook.
        /// </summary>
        [DelegateRequest(1, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSetGeneratedClause(Db2ColumnAlterationSetGeneratedClause node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSetGeneratedClause(Db2ColumnAlterationSetGeneratedClause node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 7, pair (1, 7), with the same five-moment forwarding to alter-column handling.
        /// </summary>
        [DelegateRequest(1, 7, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSetHidden(Db2ColumnAlterationSetHidden node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSetHidden(Db2ColumnAlterationSetHidden node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSetHidden(Db2ColumnAlterationSetHidden node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Removing the forwarding call in an override drops the general enter logic for this node;
        /// calling the base keeps it.
        /// </summary>
        [DelegateRequest(1, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSetHidden(Db2ColumnAlterationSetHidden node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSetHidden(Db2ColumnAlterationSetHidden node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 8, pair (1, 8), is the last of the column alterations that fall back to the
        /// alter-column hooks.
        /// </summary>
        [DelegateRequest(1, 8, VisitorRequest.Visit)]
        protected virtual void VisitColumnAlterationSetInline(Db2ColumnAlterationSetInline node, TContext ctx) { VisitAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnAlterationSetInline(Db2ColumnAlterationSetInline node, TContext ctx) { BeforeChildrenAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnAlterationSetInline(Db2ColumnAlterationSetInline node, TContext ctx) { AfterChildrenAlterColumnAction(node, ctx); }
        /// <summary>
        /// Enter and exit for node type 8 forward exactly like those of node types 0 through 7.
        /// </summary>
        [DelegateRequest(1, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnAlterationSetInline(Db2ColumnAlterationSetInline node, TContext ctx) { EnterNodeAlterColumnAction(node, ctx); }
        [DelegateRequest(1, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnAlterationSetInline(Db2ColumnAlterationSetInline node, TContext ctx) { ExitNodeAlterColumnAction(node, ctx); }

        /// <summary>
        /// Node type 9, pair (1, 9). Unlike the alterations above, it falls back to the
        /// compound-node hooks, so overrides of the alter-column hooks never see it.
        /// </summary>
        [DelegateRequest(1, 9, VisitorRequest.Visit)]
        protected virtual void VisitCompressOff(Db2CompressOff node, TContext ctx) { VisitCompound(node, ctx); }
        [DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompressOff(Db2CompressOff node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        /// <summary>
        /// An override of the general compound after-children hook also receives this node,
        /// together with every other node routed there.
        /// </summary>
        [DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompressOff(Db2CompressOff node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        /// <summary>
        /// Enter and exit also go to the compound hooks, so nesting bookkeeping done there treats
        /// this node like a compound node.
        /// </summary>
        [DelegateRequest(1, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompressOff(Db2CompressOff node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [DelegateRequest(1, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompressOff(Db2CompressOff node, TContext ctx) { ExitNodeCompound(node, ctx); }

        /// <summary>
        /// Node type 10, pair (1, 10). From here on, nodes fall back to the alter-table-action
        /// hooks instead of the alter-column or compound ones.
        /// </summary>
        [DelegateRequest(1, 10, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAccessControl(Db2AlterTableAccessControl node, TContext ctx) { VisitAlterTableAction(node, ctx); }
        [DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAccessControl(Db2AlterTableAccessControl node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
        /// <summary>
        /// Stays paired with the before-children hook above, so work started there can be completed
        /// here for alter-table actions.
        /// </summary>
        [DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAccessControl(Db2AlterTableAccessControl node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
        [DelegateRequest(1, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAccessControl(Db2AlterTableAccessControl node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
        [DelegateRequest(1, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAccessControl(Db2AlterTableAccessControl node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Node type 11, pair (1, 11), forwarded to the alter-table-action hooks for every moment.
        /// </summary>
        [DelegateRequest(1, 11, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableActivateNotLogged(Db2AlterTableActivateNotLogged node, TContext ctx) { VisitAlterTableAction(node, ctx); }
        [DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableActivateNotLogged(Db2AlterTableActivateNotLogged node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
        [DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableActivateNotLogged(Db2AlterTableActivateNotLogged node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
        /// <summary>
        /// The enter hook hands the node to the general alter-table enter hook, which therefore
        /// runs for each of these table actions unless overridden here.
        /// </summary>
        [DelegateRequest(1, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableActivateNotLogged(Db2AlterTableActivateNotLogged node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
        [DelegateRequest(1, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableActivateNotLogged(Db2AlterTableActivateNotLogged node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Node type 12, pair (1, 12). A subclass can give this action its own handling by
        /// overriding these hooks while the other table actions keep the general path.
        /// </summary>
        [DelegateRequest(1, 12, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAddDistributionClause(Db2AlterTableAddDistributionClause node, TContext ctx) { VisitAlterTableAction(node, ctx); }
        [DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAddDistributionClause(Db2AlterTableAddDistributionClause node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
        [DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAddDistributionClause(Db2AlterTableAddDistributionClause node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
        /// <summary>
        /// Enter and exit for node type 12 use the alter-table-action fallbacks, matching its visit
        /// and children hooks.
        /// </summary>
        [DelegateRequest(1, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAddDistributionClause(Db2AlterTableAddDistributionClause node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
        [DelegateRequest(1, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAddDistributionClause(Db2AlterTableAddDistributionClause node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Node type 13, pair (1, 13), routed like node types 10 through 12.
        /// </summary>
        [DelegateRequest(1, 13, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAddMaterialized(Db2AlterTableAddMaterialized node, TContext ctx) { VisitAlterTableAction(node, ctx); }
        [DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAddMaterialized(Db2AlterTableAddMaterialized node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
        [DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAddMaterialized(Db2AlterTableAddMaterialized node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }
        /// <summary>
        /// Overriding this enter hook without the base call skips general alter-table enter logic
        /// for this node type only.
        /// </summary>
        [DelegateRequest(1, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableAddMaterialized(Db2AlterTableAddMaterialized node, TContext ctx) { EnterNodeAlterTableAction(node, ctx); }
        [DelegateRequest(1, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableAddMaterialized(Db2AlterTableAddMaterialized node, TContext ctx) { ExitNodeAlterTableAction(node, ctx); }

        /// <summary>
        /// Node type 14, pair (1, 14). It is forwarded to the alter-table-action hooks like the
        /// node types before it.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableAddPartition(Db2AlterTableAddPartition node, TContext ctx) { VisitAlterTableAction(node, ctx); }
        [DelegateRequest(1, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableAddPartition(Db2AlterTableAddPartition node, TContext ctx) { BeforeChildrenAlterTableAction(node, ctx); }
        /// <summary>
        /// The after-children fallback runs once the node's children are done, with the same
        /// context that was passed to the before-children hook.
        /// </summary>
        [DelegateRequest(1, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableAddPartition(Db2AlterTableAddPartition node, TContext ctx) { AfterChildrenAlterTableAction(node, ctx); }

    }
}
