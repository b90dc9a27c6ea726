/*
 * Supplies default visitor hooks for a run of privilege, clause and pivot node types in this
 * dialect's syntax tree. Each hook passes its node and context, unchanged, to the hook for the
 * same phase on a broader node category. Most types go to the compound-node hooks, while
 * RSPivotUnPivotQuery and RSUnpivotObjectClause go to the table-factor hooks. Each method carries
 * a DelegateRequest attribute: within a node type's group the first two arguments are identical
 * and only the VisitorRequest phase differs, and the second argument rises by one per group, from
 * 84 to 102. The hooks keep no state of their own; the phase order comes from whatever dispatches
 * them. Warnings about members marked obsolete (CS0618) are switched off for the class body and
 * restored after it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;

#pragma warning disable CS0618

public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
    #region RSDropDataSharePrivilege
    /// <summary>
    /// RSDropDataSharePrivilege declares only its ExitNode phase in this group, and that phase ends
    /// the node exactly as ExitNodeCompound would.
    /// </summary>
    [DelegateRequest(2, 84, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropDataSharePrivilege(RSDropDataSharePrivilege node, TContext ctx)
    {
        // The node reaches the compound hook with no cast or check, and a null node is passed on
        // as is. Any exception from ExitNodeCompound propagates to the caller.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSDropLibraryPrivilege
    /// <summary>
    /// Default Visit hook for RSDropLibraryPrivilege. It adds no behaviour and defers to
    /// VisitCompound, so a subclass overriding this method changes handling for this node type
    /// only. Overriding VisitCompound, if that method can be overridden, would instead reach every
    /// type in this file that forwards there.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.Visit)]
    protected virtual void VisitDropLibraryPrivilege(RSDropLibraryPrivilege node, TContext ctx)
    {
        // ctx goes through untouched, so whatever VisitCompound reads from or writes to it is the
        // same TContext instance the caller supplied.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Each phase maps to the compound hook with the same phase name and never to a different
    /// phase. Pointing this at, say, AfterChildrenCompound would run compound logic at another
    /// point in the traversal.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropLibraryPrivilege(RSDropLibraryPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// AfterChildren forwards like BeforeChildren. A subclass that overrides only one of the two
    /// for this type leaves the other on the compound default.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropLibraryPrivilege(RSDropLibraryPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// The attribute arguments match the other four RSDropLibraryPrivilege hooks except for the
    /// phase. No two groups here share a second argument, so a new node type's block would take its
    /// own value rather than reuse 85.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropLibraryPrivilege(RSDropLibraryPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Nothing runs after ExitNodeCompound returns, so this hook's result is exactly the compound
    /// exit behaviour.
    /// </summary>
    [DelegateRequest(2, 85, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropLibraryPrivilege(RSDropLibraryPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSDropModelPrivilege
    /// <summary>
    /// RSDropModelPrivilege uses the same five-phase forwarding, tagged 86. No hook here reads the
    /// node's members, so its contents play no part in this default traversal.
    /// </summary>
    [DelegateRequest(2, 86, VisitorRequest.Visit)]
    protected virtual void VisitDropModelPrivilege(RSDropModelPrivilege node, TContext ctx)
    {
        // TContext has no constraint in this declaration, so these hooks cannot inspect the
        // context; they can only hand it on.
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 86, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropModelPrivilege(RSDropModelPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 86, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropModelPrivilege(RSDropModelPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 86, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropModelPrivilege(RSDropModelPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 86, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropModelPrivilege(RSDropModelPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSDropSchemaPrivilege
    /// <summary>
    /// RSDropSchemaPrivilege, tagged 87, is treated as a plain compound node in all five phases.
    /// </summary>
    [DelegateRequest(2, 87, VisitorRequest.Visit)]
    protected virtual void VisitDropSchemaPrivilege(RSDropSchemaPrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 87, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropSchemaPrivilege(RSDropSchemaPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 87, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropSchemaPrivilege(RSDropSchemaPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 87, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropSchemaPrivilege(RSDropSchemaPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 87, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropSchemaPrivilege(RSDropSchemaPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSTruncateTablePrivilege
    /// <summary>
    /// RSTruncateTablePrivilege, tagged 88, follows the compound pattern. Overriding any one of its
    /// hooks affects only that phase for this node type.
    /// </summary>
    [DelegateRequest(2, 88, VisitorRequest.Visit)]
    protected virtual void VisitTruncateTablePrivilege(RSTruncateTablePrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 88, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTruncateTablePrivilege(RSTruncateTablePrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 88, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTruncateTablePrivilege(RSTruncateTablePrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 88, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTruncateTablePrivilege(RSTruncateTablePrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 88, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTruncateTablePrivilege(RSTruncateTablePrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSVacuumPrivilege
    /// <summary>
    /// RSVacuumPrivilege, tagged 89, has no special handling of its own and defers each phase to
    /// the compound hooks.
    /// </summary>
    [DelegateRequest(2, 89, VisitorRequest.Visit)]
    protected virtual void VisitVacuumPrivilege(RSVacuumPrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVacuumPrivilege(RSVacuumPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVacuumPrivilege(RSVacuumPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVacuumPrivilege(RSVacuumPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVacuumPrivilege(RSVacuumPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSPrivileges
    /// <summary>
    /// RSPrivileges, tagged 90, also goes to the compound hooks. Whatever children it holds are
    /// visited by the compound traversal, not by anything specific to this group.
    /// </summary>
    [DelegateRequest(2, 90, VisitorRequest.Visit)]
    protected virtual void VisitPrivileges(RSPrivileges node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivileges(RSPrivileges node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivileges(RSPrivileges node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivileges(RSPrivileges node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivileges(RSPrivileges node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSRLSPrivilege
    /// <summary>
    /// RSRLSPrivilege, tagged 91, shares the compound treatment. Its five methods differ from the
    /// neighbouring groups only in node type and tag.
    /// </summary>
    [DelegateRequest(2, 91, VisitorRequest.Visit)]
    protected virtual void VisitRLSPrivilege(RSRLSPrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRLSPrivilege(RSRLSPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRLSPrivilege(RSRLSPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRLSPrivilege(RSRLSPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRLSPrivilege(RSRLSPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSRoleListPrivilege
    /// <summary>
    /// RSRoleListPrivilege, tagged 92, forwards every phase to the matching compound hook.
    /// </summary>
    [DelegateRequest(2, 92, VisitorRequest.Visit)]
    protected virtual void VisitRoleListPrivilege(RSRoleListPrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoleListPrivilege(RSRoleListPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoleListPrivilege(RSRoleListPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoleListPrivilege(RSRoleListPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoleListPrivilege(RSRoleListPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSActionKeywordValue
    /// <summary>
    /// RSActionKeywordValue, tagged 93, is handled as a compound node even though its name
    /// describes a value. The routing is set by these calls, not by the name.
    /// </summary>
    [DelegateRequest(2, 93, VisitorRequest.Visit)]
    protected virtual void VisitActionKeywordValue(RSActionKeywordValue node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenActionKeywordValue(RSActionKeywordValue node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenActionKeywordValue(RSActionKeywordValue node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeActionKeywordValue(RSActionKeywordValue node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeActionKeywordValue(RSActionKeywordValue node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSObjectPrivilege
    /// <summary>
    /// RSObjectPrivilege, tagged 94, uses the compound hooks for all phases, like the other
    /// privilege types above.
    /// </summary>
    [DelegateRequest(2, 94, VisitorRequest.Visit)]
    protected virtual void VisitObjectPrivilege(RSObjectPrivilege node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectPrivilege(RSObjectPrivilege node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectPrivilege(RSObjectPrivilege node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectPrivilege(RSObjectPrivilege node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectPrivilege(RSObjectPrivilege node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSCollateAttribute
    /// <summary>
    /// RSCollateAttribute, tagged 95, gets compound handling. Nothing here treats it as an
    /// attribute of a column or of any other node.
    /// </summary>
    [DelegateRequest(2, 95, VisitorRequest.Visit)]
    protected virtual void VisitCollateAttribute(RSCollateAttribute node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollateAttribute(RSCollateAttribute node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollateAttribute(RSCollateAttribute node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollateAttribute(RSCollateAttribute node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollateAttribute(RSCollateAttribute node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSIamRoleClause
    /// <summary>
    /// RSIamRoleClause, tagged 96, forwards each phase unchanged to the compound hooks.
    /// </summary>
    [DelegateRequest(2, 96, VisitorRequest.Visit)]
    protected virtual void VisitIamRoleClause(RSIamRoleClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIamRoleClause(RSIamRoleClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIamRoleClause(RSIamRoleClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIamRoleClause(RSIamRoleClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIamRoleClause(RSIamRoleClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSAutoRefreshMaterializedOption
    /// <summary>
    /// RSAutoRefreshMaterializedOption, tagged 97, is another plain compound node under these
    /// defaults.
    /// </summary>
    [DelegateRequest(2, 97, VisitorRequest.Visit)]
    protected virtual void VisitAutoRefreshMaterializedOption(RSAutoRefreshMaterializedOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAutoRefreshMaterializedOption(RSAutoRefreshMaterializedOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAutoRefreshMaterializedOption(RSAutoRefreshMaterializedOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAutoRefreshMaterializedOption(RSAutoRefreshMaterializedOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAutoRefreshMaterializedOption(RSAutoRefreshMaterializedOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSPivotingForClause
    /// <summary>
    /// RSPivotingForClause, tagged 98, goes to the compound hooks, not to the table-factor ones
    /// used by the pivot query type further down.
    /// </summary>
    [DelegateRequest(2, 98, VisitorRequest.Visit)]
    protected virtual void VisitPivotingForClause(RSPivotingForClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 98, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotingForClause(RSPivotingForClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 98, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotingForClause(RSPivotingForClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 98, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotingForClause(RSPivotingForClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 98, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotingForClause(RSPivotingForClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSPivotingInClause
    /// <summary>
    /// RSPivotingInClause, tagged 99, likewise uses compound handling for all five phases.
    /// </summary>
    [DelegateRequest(2, 99, VisitorRequest.Visit)]
    protected virtual void VisitPivotingInClause(RSPivotingInClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 99, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotingInClause(RSPivotingInClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 99, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotingInClause(RSPivotingInClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 99, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotingInClause(RSPivotingInClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 99, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotingInClause(RSPivotingInClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSPivotUnpivotBody
    /// <summary>
    /// RSPivotUnpivotBody, tagged 100, stays on the compound hooks. Among the pivot types only
    /// RSPivotUnPivotQuery and RSUnpivotObjectClause switch to the table-factor hooks, so changing
    /// table-factor handling does not reach this body type.
    /// </summary>
    [DelegateRequest(2, 100, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotBody(RSPivotUnpivotBody node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }
    [DelegateRequest(2, 100, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotBody(RSPivotUnpivotBody node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 100, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotBody(RSPivotUnpivotBody node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    [DelegateRequest(2, 100, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotBody(RSPivotUnpivotBody node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    [DelegateRequest(2, 100, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotBody(RSPivotUnpivotBody node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region RSPivotUnPivotQuery
    /// <summary>
    /// RSPivotUnPivotQuery, tagged 101, leaves the compound pattern: all five phases forward to the
    /// TableFactor hooks. These calls compile only because the node is assignable to the parameter
    /// type those hooks accept.
    /// </summary>
    [DelegateRequest(2, 101, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnPivotQuery(RSPivotUnPivotQuery node, TContext ctx)
    {
        // Example: a subclass that overrides VisitTableFactor to collect table sources sees this
        // node through that override, while one that overrides only VisitCompound does not, unless
        // it also overrides this method.
        this.VisitTableFactor(node, ctx);
    }
    [DelegateRequest(2, 101, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnPivotQuery(RSPivotUnPivotQuery node, TContext ctx)
    {
        // Children of this node are framed by the table-factor BeforeChildren logic, not the
        // compound one, so table-factor setup applies here.
        this.BeforeChildrenTableFactor(node, ctx);
    }
    [DelegateRequest(2, 101, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnPivotQuery(RSPivotUnPivotQuery node, TContext ctx)
    {
        this.AfterChildrenTableFactor(node, ctx);
    }
    /// <summary>
    /// EnterNode uses the table-factor counterpart as well. Every phase of this type stays on one
    /// category, so no phase falls back to compound handling.
    /// </summary>
    [DelegateRequest(2, 101, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnPivotQuery(RSPivotUnPivotQuery node, TContext ctx)
    {
        this.EnterNodeTableFactor(node, ctx);
    }
    [DelegateRequest(2, 101, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnPivotQuery(RSPivotUnPivotQuery node, TContext ctx)
    {
        // The exit phase finishes through ExitNodeTableFactor, matching the entry phase above.
        this.ExitNodeTableFactor(node, ctx);
    }
    #endregion

    #region RSUnpivotObjectClause
    /// <summary>
    /// RSUnpivotObjectClause, tagged 102, is also routed to the table-factor hooks, here for the
    /// Visit, BeforeChildren and AfterChildren phases declared in this group.
    /// </summary>
    [DelegateRequest(2, 102, VisitorRequest.Visit)]
    protected virtual void VisitUnpivotObjectClause(RSUnpivotObjectClause node, TContext ctx)
    {
        // As with the pivot query, the node is handed to VisitTableFactor unchanged, so
        // table-factor overrides in subclasses apply to it.
        this.VisitTableFactor(node, ctx);
    }
    [DelegateRequest(2, 102, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnpivotObjectClause(RSUnpivotObjectClause node, TContext ctx)
    {
        // BeforeChildren forwards to the table-factor hook of the same phase, keeping this type
        // consistent with RSPivotUnPivotQuery.
        this.BeforeChildrenTableFactor(node, ctx);
    }
    [DelegateRequest(2, 102, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnpivotObjectClause(RSUnpivotObjectClause node, TContext ctx)
    {
        // AfterChildren likewise completes through the table-factor hook, with ctx passed on
        // exactly as received.
        this.AfterChildrenTableFactor(node, ctx);
    }
    #endregion
}
#pragma warning restore CS0618
