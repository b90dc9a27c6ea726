/*
 * Supplies overridable per-node hooks for a visitor over PostgreSQL-specific SQL syntax nodes,
 * layered on the generic SQL delegate provider. Each hook carries a DelegateRequest attribute
 * giving a group number, an index for its node type and a VisitorRequest kind. Its default body
 * passes the same node and context to the matching hook of a more general node type. Overriding a
 * hook therefore changes handling for that node type and for every node whose hook forwards to it,
 * while hooks left alone fall back up the chain to the generic SQL handling. Subclasses fix
 * TContext, which must be a reference type, and may choose the language services handed to the
 * base constructor.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;
[DelegateProviderRoot(1, 426)]
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
{
    /// <summary>
    /// The parameterless form binds the provider to the static PgLanguageServices.Instance and
    /// hands it straight to the SqlDelegateProvider constructor, so a subclass needing no other
    /// language setup can simply chain to this.
    /// </summary>
    protected PgDelegateProvider() : base(PgLanguageServices.Instance) { }

    /// <summary>
    /// Lets a subclass supply its own LanguageServices instead of the PostgreSQL default; the
    /// argument is handed on unchanged to the base constructor.
    /// </summary>
    protected PgDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language) { }

    /// <summary>
    /// The first DelegateRequest argument is 1 here and in every request in this class, matching
    /// the first argument of DelegateProviderRoot. The second, 0, is shared by all five
    /// PgAlterAggregate hooks, so each node type gets one index and the VisitorRequest value tells
    /// its hooks apart.
    /// </summary>
    [DelegateRequest(1, 0, VisitorRequest.Visit)]
    protected virtual void VisitAlterAggregate(PgAlterAggregate node, TContext ctx)
    {
        // The default sends aggregate nodes to the general ALTER statement Visit hook, so an
        // override of VisitAlterStatement also sees them unless this method is overridden too.
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 0, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterAggregate(PgAlterAggregate node, TContext ctx)
    {
        // BeforeChildren and AfterChildren forward separately, so a subclass can override just one
        // of the pair and the other still reaches the general ALTER statement hook.
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 0, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterAggregate(PgAlterAggregate node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 0, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterAggregate(PgAlterAggregate node, TContext ctx)
    {
        // Enter and exit hooks use the same forwarding pattern as the child hooks, so an EnterNode
        // and ExitNode pair overridden on the general ALTER hooks also brackets aggregate nodes as
        // long as these forwards are kept.
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 0, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterAggregate(PgAlterAggregate node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }

    /// <summary>
    /// Index 1 is the middle link of a chain: view-tablespace nodes forward here, and this hook
    /// forwards on to the general ALTER statement hook.
    /// </summary>
    [DelegateRequest(1, 1, VisitorRequest.Visit)]
    protected virtual void VisitAlterMaterializedView(PgAlterMaterializedView node, TContext ctx)
    {
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 1, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterMaterializedView(PgAlterMaterializedView node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 1, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterMaterializedView(PgAlterMaterializedView node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 1, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterMaterializedView(PgAlterMaterializedView node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 1, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterMaterializedView(PgAlterMaterializedView node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 2, VisitorRequest.Visit)]
    protected virtual void VisitAlterViewTablespaceStatement(PgAlterViewTablespaceStatement node, TContext ctx)
    {
        // Worked trace: a PgAlterViewTablespaceStatement reaching Visit runs this method, which
        // calls the virtual VisitAlterMaterializedView, which calls VisitAlterStatement.
        // Overriding the middle method changes both materialized-view and view-tablespace nodes,
        // while overriding this one affects only view-tablespace nodes.
        VisitAlterMaterializedView(node, ctx);
    }

    [DelegateRequest(1, 2, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterViewTablespaceStatement(PgAlterViewTablespaceStatement node, TContext ctx)
    {
        // Because the call is virtual, a subclass override of BeforeChildrenAlterMaterializedView
        // runs here as well, before anything reaches the general ALTER statement hook.
        BeforeChildrenAlterMaterializedView(node, ctx);
    }

    [DelegateRequest(1, 2, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterViewTablespaceStatement(PgAlterViewTablespaceStatement node, TContext ctx)
    {
        AfterChildrenAlterMaterializedView(node, ctx);
    }

    [DelegateRequest(1, 2, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterViewTablespaceStatement(PgAlterViewTablespaceStatement node, TContext ctx)
    {
        EnterNodeAlterMaterializedView(node, ctx);
    }

    /// <summary>
    /// An override of this hook that does not call the base version cuts the chain, so neither
    /// ExitNodeAlterMaterializedView nor ExitNodeAlterStatement runs for view-tablespace nodes.
    /// </summary>
    [DelegateRequest(1, 2, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterViewTablespaceStatement(PgAlterViewTablespaceStatement node, TContext ctx)
    {
        ExitNodeAlterMaterializedView(node, ctx);
    }

    [DelegateRequest(1, 3, VisitorRequest.Visit)]
    protected virtual void VisitAlterRoutineStatement(PgAlterRoutineStatement node, TContext ctx)
    {
        // The cast is required because the inherited hook has the same name. Without it, overload
        // resolution in C# prefers the method declared in this class taking
        // PgAlterRoutineStatement, so the call would invoke itself and recurse until the stack
        // overflows. With the cast, only the overload taking SqlAlterRoutineStatement applies.
        VisitAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
    }

    [DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterRoutineStatement(PgAlterRoutineStatement node, TContext ctx)
    {
        // The four remaining routine hooks need the same cast for the same reason; dropping any
        // one of them turns that hook into endless self-recursion.
        BeforeChildrenAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
    }

    [DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterRoutineStatement(PgAlterRoutineStatement node, TContext ctx)
    {
        AfterChildrenAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
    }

    [DelegateRequest(1, 3, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterRoutineStatement(PgAlterRoutineStatement node, TContext ctx)
    {
        EnterNodeAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
    }

    [DelegateRequest(1, 3, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterRoutineStatement(PgAlterRoutineStatement node, TContext ctx)
    {
        ExitNodeAlterRoutineStatement((SqlAlterRoutineStatement)node, ctx);
    }

    [DelegateRequest(1, 4, VisitorRequest.Visit)]
    protected virtual void VisitAlterSchemaStatement(PgAlterSchemaStatement node, TContext ctx)
    {
        // Schema nodes skip the materialized-view level and forward straight to the general ALTER
        // statement hook, so overriding the materialized-view hooks does not affect them.
        VisitAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 4, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSchemaStatement(PgAlterSchemaStatement node, TContext ctx)
    {
        BeforeChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 4, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSchemaStatement(PgAlterSchemaStatement node, TContext ctx)
    {
        AfterChildrenAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 4, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSchemaStatement(PgAlterSchemaStatement node, TContext ctx)
    {
        EnterNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 4, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSchemaStatement(PgAlterSchemaStatement node, TContext ctx)
    {
        ExitNodeAlterStatement(node, ctx);
    }

    [DelegateRequest(1, 5, VisitorRequest.Visit)]
    protected virtual void VisitAddColumnTableConstraint(PgAddColumnTableConstraint node, TContext ctx)
    {
        // This constraint node forwards to the add-column element hooks rather than to a
        // table-action hook, so code that handles added columns also receives these constraint
        // nodes by default.
        VisitAddColumnElement(node, ctx);
    }

    [DelegateRequest(1, 5, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddColumnTableConstraint(PgAddColumnTableConstraint node, TContext ctx)
    {
        BeforeChildrenAddColumnElement(node, ctx);
    }

    [DelegateRequest(1, 5, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddColumnTableConstraint(PgAddColumnTableConstraint node, TContext ctx)
    {
        AfterChildrenAddColumnElement(node, ctx);
    }

    [DelegateRequest(1, 5, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddColumnTableConstraint(PgAddColumnTableConstraint node, TContext ctx)
    {
        EnterNodeAddColumnElement(node, ctx);
    }

    [DelegateRequest(1, 5, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddColumnTableConstraint(PgAddColumnTableConstraint node, TContext ctx)
    {
        ExitNodeAddColumnElement(node, ctx);
    }

    [DelegateRequest(1, 6, VisitorRequest.Visit)]
    protected virtual void VisitAddTableConstraintUsingIndex(PgAddTableConstraintUsingIndex node, TContext ctx)
    {
        // Index 6 falls back to the general ALTER TABLE action hook, the same target as index 14
        // below, so one override of VisitAlterTableAction covers both node types.
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 6, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddTableConstraintUsingIndex(PgAddTableConstraintUsingIndex node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 6, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddTableConstraintUsingIndex(PgAddTableConstraintUsingIndex node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 6, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddTableConstraintUsingIndex(PgAddTableConstraintUsingIndex node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 6, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddTableConstraintUsingIndex(PgAddTableConstraintUsingIndex node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 7, VisitorRequest.Visit)]
    protected virtual void VisitAddTableElement(PgAddTableElement node, TContext ctx)
    {
        // As with the routine hooks, the cast to SqlAddTableElement selects the inherited
        // same-named overload; without it the method would call itself.
        VisitAddTableElement((SqlAddTableElement)node, ctx);
    }

    [DelegateRequest(1, 7, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddTableElement(PgAddTableElement node, TContext ctx)
    {
        BeforeChildrenAddTableElement((SqlAddTableElement)node, ctx);
    }

    [DelegateRequest(1, 7, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddTableElement(PgAddTableElement node, TContext ctx)
    {
        AfterChildrenAddTableElement((SqlAddTableElement)node, ctx);
    }

    [DelegateRequest(1, 7, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddTableElement(PgAddTableElement node, TContext ctx)
    {
        // This EnterNode forward needs the cast for the same reason, since its target has the same
        // name as this method.
        EnterNodeAddTableElement((SqlAddTableElement)node, ctx);
    }

    [DelegateRequest(1, 7, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddTableElement(PgAddTableElement node, TContext ctx)
    {
        ExitNodeAddTableElement((SqlAddTableElement)node, ctx);
    }

    /// <summary>
    /// Indices 8, 10, 11, 12 and 13 all forward to the general column action hooks, so an override
    /// of VisitAlterColumnAction reaches all five node types unless one of their own hooks is
    /// overridden without calling base.
    /// </summary>
    [DelegateRequest(1, 8, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnAddGenerated(PgAlterColumnAddGenerated node, TContext ctx)
    {
        VisitAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 8, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnAddGenerated(PgAlterColumnAddGenerated node, TContext ctx)
    {
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 8, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnAddGenerated(PgAlterColumnAddGenerated node, TContext ctx)
    {
        AfterChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 8, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnAddGenerated(PgAlterColumnAddGenerated node, TContext ctx)
    {
        EnterNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 8, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnAddGenerated(PgAlterColumnAddGenerated node, TContext ctx)
    {
        ExitNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 9, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnDataTypeClause(PgAlterColumnDataTypeClause node, TContext ctx)
    {
        // The cast routes to the inherited data-type clause hook of the same name; without it,
        // this call resolves to this method and recurses.
        VisitAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
    }

    [DelegateRequest(1, 9, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnDataTypeClause(PgAlterColumnDataTypeClause node, TContext ctx)
    {
        BeforeChildrenAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
    }

    [DelegateRequest(1, 9, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnDataTypeClause(PgAlterColumnDataTypeClause node, TContext ctx)
    {
        AfterChildrenAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
    }

    [DelegateRequest(1, 9, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnDataTypeClause(PgAlterColumnDataTypeClause node, TContext ctx)
    {
        EnterNodeAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
    }

    [DelegateRequest(1, 9, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnDataTypeClause(PgAlterColumnDataTypeClause node, TContext ctx)
    {
        // Each of the five data-type clause hooks carries the cast, since every one shares its
        // name with its inherited target.
        ExitNodeAlterColumnDataTypeClause((SqlAlterColumnDataTypeClause)node, ctx);
    }

    [DelegateRequest(1, 10, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnSetCompression(PgAlterColumnSetCompression node, TContext ctx)
    {
        // Compression nodes get no special default handling here; they behave exactly like any
        // other column action until this hook is overridden.
        VisitAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 10, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnSetCompression(PgAlterColumnSetCompression node, TContext ctx)
    {
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 10, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnSetCompression(PgAlterColumnSetCompression node, TContext ctx)
    {
        AfterChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 10, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnSetCompression(PgAlterColumnSetCompression node, TContext ctx)
    {
        EnterNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 10, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnSetCompression(PgAlterColumnSetCompression node, TContext ctx)
    {
        ExitNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 11, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnSetResetAttribute(PgAlterColumnSetResetAttribute node, TContext ctx)
    {
        // Set and reset attribute nodes share one set of hooks, so an override here that needs to
        // tell the two apart must inspect the node itself.
        VisitAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 11, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnSetResetAttribute(PgAlterColumnSetResetAttribute node, TContext ctx)
    {
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 11, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnSetResetAttribute(PgAlterColumnSetResetAttribute node, TContext ctx)
    {
        AfterChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 11, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnSetResetAttribute(PgAlterColumnSetResetAttribute node, TContext ctx)
    {
        EnterNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 11, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnSetResetAttribute(PgAlterColumnSetResetAttribute node, TContext ctx)
    {
        ExitNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 12, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnSetStatistics(PgAlterColumnSetStatistics node, TContext ctx)
    {
        // Statistics nodes forward like the other column actions; overriding only this Visit hook
        // leaves their child and enter/exit hooks going to the general column action handling.
        VisitAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 12, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnSetStatistics(PgAlterColumnSetStatistics node, TContext ctx)
    {
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 12, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnSetStatistics(PgAlterColumnSetStatistics node, TContext ctx)
    {
        AfterChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 12, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnSetStatistics(PgAlterColumnSetStatistics node, TContext ctx)
    {
        EnterNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 12, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnSetStatistics(PgAlterColumnSetStatistics node, TContext ctx)
    {
        ExitNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 13, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnSetStorage(PgAlterColumnSetStorage node, TContext ctx)
    {
        // Storage nodes take index 13, the last of the column action group, and fall back to the
        // general column action hooks like indices 8, 10, 11 and 12.
        VisitAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 13, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterColumnSetStorage(PgAlterColumnSetStorage node, TContext ctx)
    {
        BeforeChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 13, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterColumnSetStorage(PgAlterColumnSetStorage node, TContext ctx)
    {
        AfterChildrenAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 13, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterColumnSetStorage(PgAlterColumnSetStorage node, TContext ctx)
    {
        EnterNodeAlterColumnAction(node, ctx);
    }

    [DelegateRequest(1, 13, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterColumnSetStorage(PgAlterColumnSetStorage node, TContext ctx)
    {
        ExitNodeAlterColumnAction(node, ctx);
    }

    /// <summary>
    /// Index 14 continues the numbering for PgAlterTableAccessMethod, whose Visit hook falls back
    /// to the general ALTER TABLE action handling.
    /// </summary>
    [DelegateRequest(1, 14, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAccessMethod(PgAlterTableAccessMethod node, TContext ctx)
    {
        // The virtual call means a subclass override of VisitAlterTableAction also handles
        // access-method nodes unless this method is overridden as well.
        VisitAlterTableAction(node, ctx);
    }
}
