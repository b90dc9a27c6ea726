/*
 * Supplies the PostgreSQL node hooks of PgDelegateProvider. For each Pg node type there are up to
 * five virtual methods, one per VisitorRequest stage (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode), and each carries a DelegateRequest attribute naming its stage. No method
 * does any work itself: each passes the node and context unchanged to an inherited hook, so by
 * default a Pg node is handled like the ANSI node or broader category it maps to. Two forwarding
 * styles appear: a cast to the matching Sql type, which selects the base overload of the same
 * name, or a call to a broader hook such as Compound, RoleName, Cast or Expr. A subclass changes
 * one case by overriding one stage for one Pg type.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using MyVisitorRequest = Zenletia.Common.Visitor.VisitorRequest;

#pragma warning disable CA1822 // Mark members as static
namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The attribute ties this method to the stage in its third argument. The middle number,
        /// 182, is shared by every PgReference hook in this file, and each later node type takes
        /// the next number, ending at 197 for PgIsDistinctFrom. Keep the number and stage
        /// consistent when adding a hook.
        /// </summary>
        [DelegateRequest(1, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReference(PgReference node, TContext ctx) {
        // The cast makes overload resolution pick the SqlReference overload. Without it, the call
        // would bind to this same method, since PgReference is the more specific match, and would
        // recurse until the stack overflows.
        AfterChildrenReference((SqlReference)node, ctx);
        }
        /// <summary>
        /// Like the other PgReference hooks, this passes the node and context through unchanged.
        /// The only effect is the one the SqlReference version has.
        /// </summary>
        [DelegateRequest(1, 182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReference(PgReference node, TContext ctx) {
        EnterNodeReference((SqlReference)node, ctx);
        }
        /// <summary>
        /// Stays symmetric with EnterNodeReference above. Overriding only one of the pair leaves
        /// the other on the ANSI behaviour.
        /// </summary>
        [DelegateRequest(1, 182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReference(PgReference node, TContext ctx) {
        ExitNodeReference((SqlReference)node, ctx);
        }
        /// <summary>
        /// PgActionValue has no same-named Sql overload here and goes straight to the generic
        /// compound hook. The target name differs, so no cast is needed and there is no risk of
        /// binding back to itself. A subclass that overrides VisitCompound therefore changes action
        /// values too, unless it also overrides this method.
        /// </summary>
        [DelegateRequest(1, 183, VisitorRequest.Visit)]
        protected virtual void VisitActionValue(PgActionValue node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        /// <summary>
        /// Each of the five PgActionValue stages maps to the Compound hook of the same stage.
        /// Mixing stages, such as calling EnterNodeCompound from BeforeChildren, would run compound
        /// logic at the wrong point.
        /// </summary>
        [DelegateRequest(1, 183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActionValue(PgActionValue node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActionValue(PgActionValue node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActionValue(PgActionValue node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActionValue(PgActionValue node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// This uses the same cast pattern as PgReference, and for the same reason. Dropping the
        /// cast turns the call into self-recursion. An override that still wants the ANSI behaviour
        /// can make this same cast call itself.
        /// </summary>
        [DelegateRequest(1, 184, VisitorRequest.Visit)]
        protected virtual void VisitAllPrivileges(PgAllPrivileges node, TContext ctx) {
        VisitAllPrivileges((SqlAllPrivileges)node, ctx);
        }
        [DelegateRequest(1, 184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllPrivileges(PgAllPrivileges node, TContext ctx) {
        BeforeChildrenAllPrivileges((SqlAllPrivileges)node, ctx);
        }
        [DelegateRequest(1, 184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllPrivileges(PgAllPrivileges node, TContext ctx) {
        AfterChildrenAllPrivileges((SqlAllPrivileges)node, ctx);
        }
        [DelegateRequest(1, 184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllPrivileges(PgAllPrivileges node, TContext ctx) {
        EnterNodeAllPrivileges((SqlAllPrivileges)node, ctx);
        }
        [DelegateRequest(1, 184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllPrivileges(PgAllPrivileges node, TContext ctx) {
        ExitNodeAllPrivileges((SqlAllPrivileges)node, ctx);
        }
        /// <summary>
        /// This forwards to the SqlAllSchemaPrivilegesObject overload through an explicit cast. It
        /// shares the ANSI handling of schema-wide privilege objects.
        /// </summary>
        [DelegateRequest(1, 185, VisitorRequest.Visit)]
        protected virtual void VisitAllSchemaPrivilegesObject(PgAllSchemaPrivilegesObject node, TContext ctx) {
        VisitAllSchemaPrivilegesObject((SqlAllSchemaPrivilegesObject)node, ctx);
        }
        [DelegateRequest(1, 185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllSchemaPrivilegesObject(PgAllSchemaPrivilegesObject node, TContext ctx) {
        BeforeChildrenAllSchemaPrivilegesObject((SqlAllSchemaPrivilegesObject)node, ctx);
        }
        [DelegateRequest(1, 185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllSchemaPrivilegesObject(PgAllSchemaPrivilegesObject node, TContext ctx) {
        AfterChildrenAllSchemaPrivilegesObject((SqlAllSchemaPrivilegesObject)node, ctx);
        }
        [DelegateRequest(1, 185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllSchemaPrivilegesObject(PgAllSchemaPrivilegesObject node, TContext ctx) {
        EnterNodeAllSchemaPrivilegesObject((SqlAllSchemaPrivilegesObject)node, ctx);
        }
        [DelegateRequest(1, 185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllSchemaPrivilegesObject(PgAllSchemaPrivilegesObject node, TContext ctx) {
        ExitNodeAllSchemaPrivilegesObject((SqlAllSchemaPrivilegesObject)node, ctx);
        }
        /// <summary>
        /// PgAlterSystemPrivilege is treated as a plain compound. No Sql-specific overload is
        /// involved, so only Compound overrides affect it by default.
        /// </summary>
        [DelegateRequest(1, 186, VisitorRequest.Visit)]
        protected virtual void VisitAlterSystemPrivilege(PgAlterSystemPrivilege node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSystemPrivilege(PgAlterSystemPrivilege node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSystemPrivilege(PgAlterSystemPrivilege node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSystemPrivilege(PgAlterSystemPrivilege node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSystemPrivilege(PgAlterSystemPrivilege node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Foreign data wrapper privileges also fall through to the Compound hooks. Each of its
        /// five stages matches the stage of its target.
        /// </summary>
        [DelegateRequest(1, 187, VisitorRequest.Visit)]
        protected virtual void VisitForeignDataWrapperPrivileges(PgForeignDataWrapperPrivileges node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignDataWrapperPrivileges(PgForeignDataWrapperPrivileges node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignDataWrapperPrivileges(PgForeignDataWrapperPrivileges node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignDataWrapperPrivileges(PgForeignDataWrapperPrivileges node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignDataWrapperPrivileges(PgForeignDataWrapperPrivileges node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// This has the same routing as PgForeignDataWrapperPrivileges. The two types share
        /// Compound behaviour unless one of them is overridden on its own.
        /// </summary>
        [DelegateRequest(1, 188, VisitorRequest.Visit)]
        protected virtual void VisitForeignServerPrivileges(PgForeignServerPrivileges node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignServerPrivileges(PgForeignServerPrivileges node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignServerPrivileges(PgForeignServerPrivileges node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignServerPrivileges(PgForeignServerPrivileges node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignServerPrivileges(PgForeignServerPrivileges node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The cast selects the SqlGrantedByBody overload. The result is whatever the ANSI provider
        /// does for a GRANTED BY clause body.
        /// </summary>
        [DelegateRequest(1, 189, VisitorRequest.Visit)]
        protected virtual void VisitGrantedByBody(PgGrantedByBody node, TContext ctx) {
        VisitGrantedByBody((SqlGrantedByBody)node, ctx);
        }
        [DelegateRequest(1, 189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedByBody(PgGrantedByBody node, TContext ctx) {
        BeforeChildrenGrantedByBody((SqlGrantedByBody)node, ctx);
        }
        [DelegateRequest(1, 189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedByBody(PgGrantedByBody node, TContext ctx) {
        AfterChildrenGrantedByBody((SqlGrantedByBody)node, ctx);
        }
        [DelegateRequest(1, 189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedByBody(PgGrantedByBody node, TContext ctx) {
        EnterNodeGrantedByBody((SqlGrantedByBody)node, ctx);
        }
        [DelegateRequest(1, 189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedByBody(PgGrantedByBody node, TContext ctx) {
        ExitNodeGrantedByBody((SqlGrantedByBody)node, ctx);
        }
        /// <summary>
        /// PgGroupRoleName is passed to the RoleName hook without a cast, so the RoleName parameter
        /// accepts this node as-is. Because the name differs, the call cannot resolve back to this
        /// method. An override of VisitRoleName also reaches group role names.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.Visit)]
        protected virtual void VisitGroupRoleName(PgGroupRoleName node, TContext ctx) {
        VisitRoleName(node, ctx);
        }
        /// <summary>
        /// Every stage of PgGroupRoleName maps to the RoleName hook of that same stage. The node is
        /// never routed to Compound.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupRoleName(PgGroupRoleName node, TContext ctx) {
        BeforeChildrenRoleName(node, ctx);
        }
        [DelegateRequest(1, 190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupRoleName(PgGroupRoleName node, TContext ctx) {
        AfterChildrenRoleName(node, ctx);
        }
        [DelegateRequest(1, 190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupRoleName(PgGroupRoleName node, TContext ctx) {
        EnterNodeRoleName(node, ctx);
        }
        [DelegateRequest(1, 190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupRoleName(PgGroupRoleName node, TContext ctx) {
        ExitNodeRoleName(node, ctx);
        }
        /// <summary>
        /// Large object privileges use the Compound hooks, the same as the foreign data wrapper and
        /// server privilege nodes.
        /// </summary>
        [DelegateRequest(1, 191, VisitorRequest.Visit)]
        protected virtual void VisitLargeObjectPrivileges(PgLargeObjectPrivileges node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 191, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLargeObjectPrivileges(PgLargeObjectPrivileges node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 191, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLargeObjectPrivileges(PgLargeObjectPrivileges node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 191, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLargeObjectPrivileges(PgLargeObjectPrivileges node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 191, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLargeObjectPrivileges(PgLargeObjectPrivileges node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// PgRoleSpecification goes to Compound, not to the RoleName hooks used by PgGroupRoleName.
        /// Overriding RoleName hooks therefore does not change role specifications.
        /// </summary>
        [DelegateRequest(1, 192, VisitorRequest.Visit)]
        protected virtual void VisitRoleSpecification(PgRoleSpecification node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 192, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoleSpecification(PgRoleSpecification node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 192, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoleSpecification(PgRoleSpecification node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoleSpecification(PgRoleSpecification node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoleSpecification(PgRoleSpecification node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// PgWithAdminOption is handled as a generic compound at every stage.
        /// </summary>
        [DelegateRequest(1, 193, VisitorRequest.Visit)]
        protected virtual void VisitWithAdminOption(PgWithAdminOption node, TContext ctx) {
        VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithAdminOption(PgWithAdminOption node, TContext ctx) {
        BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithAdminOption(PgWithAdminOption node, TContext ctx) {
        AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithAdminOption(PgWithAdminOption node, TContext ctx) {
        EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithAdminOption(PgWithAdminOption node, TContext ctx) {
        ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The explicit cast picks the SqlDeallocatePrepared overload, which avoids self-recursion.
        /// Pg and ANSI DEALLOCATE nodes share one behaviour unless this method is overridden.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.Visit)]
        protected virtual void VisitDeallocatePrepared(PgDeallocatePrepared node, TContext ctx) {
        VisitDeallocatePrepared((SqlDeallocatePrepared)node, ctx);
        }
        [DelegateRequest(1, 194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeallocatePrepared(PgDeallocatePrepared node, TContext ctx) {
        BeforeChildrenDeallocatePrepared((SqlDeallocatePrepared)node, ctx);
        }
        [DelegateRequest(1, 194, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeallocatePrepared(PgDeallocatePrepared node, TContext ctx) {
        AfterChildrenDeallocatePrepared((SqlDeallocatePrepared)node, ctx);
        }
        [DelegateRequest(1, 194, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeallocatePrepared(PgDeallocatePrepared node, TContext ctx) {
        EnterNodeDeallocatePrepared((SqlDeallocatePrepared)node, ctx);
        }
        [DelegateRequest(1, 194, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeallocatePrepared(PgDeallocatePrepared node, TContext ctx) {
        ExitNodeDeallocatePrepared((SqlDeallocatePrepared)node, ctx);
        }
        /// <summary>
        /// Like DeallocatePrepared, this forwards through a cast to the Sql overload of the same
        /// name. Both prepared-statement nodes keep the ANSI handling.
        /// </summary>
        [DelegateRequest(1, 195, VisitorRequest.Visit)]
        protected virtual void VisitPrepareStatement(PgPrepareStatement node, TContext ctx) {
        VisitPrepareStatement((SqlPrepareStatement)node, ctx);
        }
        [DelegateRequest(1, 195, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrepareStatement(PgPrepareStatement node, TContext ctx) {
        BeforeChildrenPrepareStatement((SqlPrepareStatement)node, ctx);
        }
        [DelegateRequest(1, 195, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrepareStatement(PgPrepareStatement node, TContext ctx) {
        AfterChildrenPrepareStatement((SqlPrepareStatement)node, ctx);
        }
        [DelegateRequest(1, 195, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrepareStatement(PgPrepareStatement node, TContext ctx) {
        EnterNodePrepareStatement((SqlPrepareStatement)node, ctx);
        }
        [DelegateRequest(1, 195, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrepareStatement(PgPrepareStatement node, TContext ctx) {
        ExitNodePrepareStatement((SqlPrepareStatement)node, ctx);
        }
        /// <summary>
        /// PgFunctionCast is treated as a Cast node. Any override of the Cast hooks applies to
        /// function-style casts as well, with no cast needed because the target name differs.
        /// </summary>
        [DelegateRequest(1, 196, VisitorRequest.Visit)]
        protected virtual void VisitFunctionCast(PgFunctionCast node, TContext ctx) {
        VisitCast(node, ctx);
        }
        [DelegateRequest(1, 196, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionCast(PgFunctionCast node, TContext ctx) {
        BeforeChildrenCast(node, ctx);
        }
        [DelegateRequest(1, 196, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionCast(PgFunctionCast node, TContext ctx) {
        AfterChildrenCast(node, ctx);
        }
        [DelegateRequest(1, 196, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionCast(PgFunctionCast node, TContext ctx) {
        EnterNodeCast(node, ctx);
        }
        [DelegateRequest(1, 196, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionCast(PgFunctionCast node, TContext ctx) {
        ExitNodeCast(node, ctx);
        }
        /// <summary>
        /// PgIsDistinctFrom falls back to the Expr hooks, the broadest target in this file.
        /// Overriding VisitExpr therefore changes this node as well, unless this method is
        /// overridden too.
        /// </summary>
        [DelegateRequest(1, 197, VisitorRequest.Visit)]
        protected virtual void VisitIsDistinctFrom(PgIsDistinctFrom node, TContext ctx) {
        VisitExpr(node, ctx);
        }
        [DelegateRequest(1, 197, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsDistinctFrom(PgIsDistinctFrom node, TContext ctx) {
        BeforeChildrenExpr(node, ctx);
        }
        [DelegateRequest(1, 197, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsDistinctFrom(PgIsDistinctFrom node, TContext ctx) {
        AfterChildrenExpr(node, ctx);
        }
        [DelegateRequest(1, 197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsDistinctFrom(PgIsDistinctFrom node, TContext ctx) {
        // The enter and exit stages of PgIsDistinctFrom both go to Expr. The EnterNodeExpr and
        // ExitNodeExpr pair fires for this node as it does for any expression.
        EnterNodeExpr(node, ctx);
        }
        [DelegateRequest(1, 197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsDistinctFrom(PgIsDistinctFrom node, TContext ctx) {
        ExitNodeExpr(node, ctx);
        }
    }
}
