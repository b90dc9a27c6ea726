/*
 * Routes PostgreSQL-specific AST node types to the generic handlers that the provider inherits
 * from SqlDelegateProvider, with one method for each node type and visitor request it covers. Each
 * method carries a DelegateRequest attribute naming the request it answers (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode), and it only passes the node and the shared context to one
 * base handler. Role options, the AS column definition and the ON expression reuse the
 * compound-node handlers. The INTO clause, name-with-asterisk, array size and array type reuse the
 * into, name, expression and data-type handlers, while five node kinds reuse the handler of their
 * SQL counterpart of the same name. The context passes through unchanged, so any state it carries
 * is managed by those base handlers.
 */
using System;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Delegate Provider for PostgreSQL target
    /// </summary>
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region PgKeywordRoleOption
        /// <summary>
        /// The keyword role option has hooks only for EnterNode and ExitNode, so its Visit,
        /// BeforeChildren and AfterChildren phases are not given a handler here; it enters and
        /// leaves like any compound node.
        /// </summary>
        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeywordRoleOption(PgKeywordRoleOption node, TContext ctx)
        {
            // The node goes to the compound handler without a cast because the target method has a
            // different name. An implicit upcast is enough, and the call cannot bind back to this
            // method.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This pairs with EnterNodeKeywordRoleOption, so any state the compound enter handler puts
        /// into ctx is met by the matching compound exit handler.
        /// </summary>
        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeywordRoleOption(PgKeywordRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgPasswordRoleOption
        /// <summary>
        /// The password role option covers all five visitor requests, and each one goes to the
        /// compound handler for the same phase. A subclass can override just one phase, such as
        /// Visit, and the other four keep the compound behaviour.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPasswordRoleOption(PgPasswordRoleOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren and AfterChildren hooks bracket the node's children. Overriding only
        /// one of them can leave compound-level state in ctx unbalanced if the base handlers rely
        /// on each other.
        /// </summary>
        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPasswordRoleOption(PgPasswordRoleOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPasswordRoleOption(PgPasswordRoleOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePasswordRoleOption(PgPasswordRoleOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePasswordRoleOption(PgPasswordRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgSysidRoleOption
        /// <summary>
        /// The SYSID role option is handled exactly like the other role options: each of the five
        /// phases calls the compound handler for the same phase with the same node and context.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitSysidRoleOption(PgSysidRoleOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSysidRoleOption(PgSysidRoleOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSysidRoleOption(PgSysidRoleOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSysidRoleOption(PgSysidRoleOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSysidRoleOption(PgSysidRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgUserNameRoleOption
        /// <summary>
        /// The user-name role option follows the same five-phase pattern and is treated as a plain
        /// compound node in every phase.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitUserNameRoleOption(PgUserNameRoleOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserNameRoleOption(PgUserNameRoleOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserNameRoleOption(PgUserNameRoleOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserNameRoleOption(PgUserNameRoleOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserNameRoleOption(PgUserNameRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgValidUntilRoleOption
        /// <summary>
        /// The VALID UNTIL role option also goes to the compound handlers in all five phases. Any
        /// special treatment of its value has to come from an override here or from the compound
        /// handlers.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitValidUntilRoleOption(PgValidUntilRoleOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValidUntilRoleOption(PgValidUntilRoleOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValidUntilRoleOption(PgValidUntilRoleOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValidUntilRoleOption(PgValidUntilRoleOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValidUntilRoleOption(PgValidUntilRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgWithRoleOption
        /// <summary>
        /// The WITH role option is forwarded to the compound handlers phase by phase, like the role
        /// options above it.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitWithRoleOption(PgWithRoleOption node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithRoleOption(PgWithRoleOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithRoleOption(PgWithRoleOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithRoleOption(PgWithRoleOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithRoleOption(PgWithRoleOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgAsColumnDefinition
        /// <summary>
        /// The AS column definition has no handler of its own and is visited as a generic compound
        /// node in all five phases.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitAsColumnDefinition(PgAsColumnDefinition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsColumnDefinition(PgAsColumnDefinition node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsColumnDefinition(PgAsColumnDefinition node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsColumnDefinition(PgAsColumnDefinition node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsColumnDefinition(PgAsColumnDefinition node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgIntoClause
        /// <summary>
        /// The INTO clause uses the base into handlers rather than the compound ones. Each phase
        /// calls the Into method for the same phase, so this clause is handled like the generic SQL
        /// INTO node.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitIntoClause(PgIntoClause node, TContext ctx)
        {
            // The Into handler has a different name from this method, so the node is passed as it
            // is and relies on the implicit conversion to the parameter type of VisitInto.
            this.VisitInto(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntoClause(PgIntoClause node, TContext ctx)
        {
            this.BeforeChildrenInto(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntoClause(PgIntoClause node, TContext ctx)
        {
            this.AfterChildrenInto(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntoClause(PgIntoClause node, TContext ctx)
        {
            this.EnterNodeInto(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntoClause(PgIntoClause node, TContext ctx)
        {
            this.ExitNodeInto(node, ctx);
        }
        #endregion
        #region PgNestedQuery
        /// <summary>
        /// The nested query is handled by the base SqlNestedQuery hooks of the same names. Each of
        /// these five methods casts the node to SqlNestedQuery before the call.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNestedQuery(PgNestedQuery node, TContext ctx)
        {
            // The cast is needed because the target method has this method's name. With a
            // PgNestedQuery argument, overload resolution would choose this same, more specific
            // overload and recurse without end. With the static type SqlNestedQuery, it binds to
            // the overload that accepts SqlNestedQuery.
            this.VisitNestedQuery(node as SqlNestedQuery, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedQuery(PgNestedQuery node, TContext ctx)
        {
            // The same reason applies here: without the cast to SqlNestedQuery, this call would
            // resolve to BeforeChildrenNestedQuery(PgNestedQuery, TContext) itself.
            this.BeforeChildrenNestedQuery(node as SqlNestedQuery, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedQuery(PgNestedQuery node, TContext ctx)
        {
            this.AfterChildrenNestedQuery(node as SqlNestedQuery, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedQuery(PgNestedQuery node, TContext ctx)
        {
            this.EnterNodeNestedQuery(node as SqlNestedQuery, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedQuery(PgNestedQuery node, TContext ctx)
        {
            this.ExitNodeNestedQuery(node as SqlNestedQuery, ctx);
        }
        #endregion
        #region PgOnExpression
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitOnExpression(PgOnExpression node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnExpression(PgOnExpression node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnExpression(PgOnExpression node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnExpression(PgOnExpression node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnExpression(PgOnExpression node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region PgSelectExpr
        /// <summary>
        /// The select expression uses the same-name pattern as the nested query. Each phase casts
        /// to SqlSelectExpr so that the call reaches the base overload.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitSelectExpr(PgSelectExpr node, TContext ctx)
        {
            // Removing the cast would make this call choose VisitSelectExpr(PgSelectExpr,
            // TContext) again, and the method would call itself repeatedly.
            this.VisitSelectExpr(node as SqlSelectExpr, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectExpr(PgSelectExpr node, TContext ctx)
        {
            this.BeforeChildrenSelectExpr(node as SqlSelectExpr, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectExpr(PgSelectExpr node, TContext ctx)
        {
            this.AfterChildrenSelectExpr(node as SqlSelectExpr, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectExpr(PgSelectExpr node, TContext ctx)
        {
            this.EnterNodeSelectExpr(node as SqlSelectExpr, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectExpr(PgSelectExpr node, TContext ctx)
        {
            this.ExitNodeSelectExpr(node as SqlSelectExpr, ctx);
        }
        #endregion
        #region PgSetQuantifierDistinct
        /// <summary>
        /// The DISTINCT set quantifier is sent to the SqlSetQuantifierDistinct overloads of the
        /// same names. The cast on each call selects the base overload over this one.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitSetQuantifierDistinct(PgSetQuantifierDistinct node, TContext ctx)
        {
            // The static type after the cast is what decides the overload, so the runtime type of
            // the node has no effect on which method is bound here.
            this.VisitSetQuantifierDistinct(node as SqlSetQuantifierDistinct, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetQuantifierDistinct(PgSetQuantifierDistinct node, TContext ctx)
        {
            this.BeforeChildrenSetQuantifierDistinct(node as SqlSetQuantifierDistinct, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetQuantifierDistinct(PgSetQuantifierDistinct node, TContext ctx)
        {
            this.AfterChildrenSetQuantifierDistinct(node as SqlSetQuantifierDistinct, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetQuantifierDistinct(PgSetQuantifierDistinct node, TContext ctx)
        {
            this.EnterNodeSetQuantifierDistinct(node as SqlSetQuantifierDistinct, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetQuantifierDistinct(PgSetQuantifierDistinct node, TContext ctx)
        {
            this.ExitNodeSetQuantifierDistinct(node as SqlSetQuantifierDistinct, ctx);
        }
        #endregion
        #region PgNameWithAsterisk
        /// <summary>
        /// The name-with-asterisk node reuses the generic name handlers in all five phases.
        /// Whatever the asterisk adds is not handled separately in this file.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNameWithAsterisk(PgNameWithAsterisk node, TContext ctx)
        {
            // There is no cast because VisitName has a different name. The node is converted
            // implicitly to the parameter type of that handler.
            this.VisitName(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameWithAsterisk(PgNameWithAsterisk node, TContext ctx)
        {
            this.BeforeChildrenName(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameWithAsterisk(PgNameWithAsterisk node, TContext ctx)
        {
            this.AfterChildrenName(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameWithAsterisk(PgNameWithAsterisk node, TContext ctx)
        {
            this.EnterNodeName(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameWithAsterisk(PgNameWithAsterisk node, TContext ctx)
        {
            this.ExitNodeName(node, ctx);
        }
        #endregion
        #region PgRevokeOperationOption
        /// <summary>
        /// The revoke operation option uses the same-name pattern. Each phase casts to
        /// SqlRevokeOperationOption so that the call reaches the base overload instead of
        /// recursing.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitRevokeOperationOption(PgRevokeOperationOption node, TContext ctx)
        {
            // As with the other same-name forwards, the cast changes only the compile-time type
            // used for overload resolution, and the same node object is passed on.
            this.VisitRevokeOperationOption(node as SqlRevokeOperationOption, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRevokeOperationOption(PgRevokeOperationOption node, TContext ctx)
        {
            this.BeforeChildrenRevokeOperationOption(node as SqlRevokeOperationOption, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRevokeOperationOption(PgRevokeOperationOption node, TContext ctx)
        {
            this.AfterChildrenRevokeOperationOption(node as SqlRevokeOperationOption, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRevokeOperationOption(PgRevokeOperationOption node, TContext ctx)
        {
            this.EnterNodeRevokeOperationOption(node as SqlRevokeOperationOption, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRevokeOperationOption(PgRevokeOperationOption node, TContext ctx)
        {
            this.ExitNodeRevokeOperationOption(node as SqlRevokeOperationOption, ctx);
        }
        #endregion
        #region PgTruncateTableStatement
        /// <summary>
        /// The TRUNCATE TABLE statement goes to the SqlTruncateTableStatement overloads in every
        /// phase, using the cast for the same overload-resolution reason as the nested query.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitTruncateTableStatement(PgTruncateTableStatement node, TContext ctx)
        {
            // Without the cast, this call would resolve back to
            // VisitTruncateTableStatement(PgTruncateTableStatement, TContext) and recurse.
            this.VisitTruncateTableStatement(node as SqlTruncateTableStatement, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncateTableStatement(PgTruncateTableStatement node, TContext ctx)
        {
            this.BeforeChildrenTruncateTableStatement(node as SqlTruncateTableStatement, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncateTableStatement(PgTruncateTableStatement node, TContext ctx)
        {
            this.AfterChildrenTruncateTableStatement(node as SqlTruncateTableStatement, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncateTableStatement(PgTruncateTableStatement node, TContext ctx)
        {
            this.EnterNodeTruncateTableStatement(node as SqlTruncateTableStatement, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncateTableStatement(PgTruncateTableStatement node, TContext ctx)
        {
            this.ExitNodeTruncateTableStatement(node as SqlTruncateTableStatement, ctx);
        }
        #endregion
        #region PgArraySizeType
        /// <summary>
        /// The array size type is treated as a generic expression: all five phases go to the Expr
        /// handlers for the same phase.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitArraySizeType(PgArraySizeType node, TContext ctx)
        {
            // VisitExpr has a different name, so no cast is needed and the node is converted
            // implicitly to the handler's parameter type.
            this.VisitExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArraySizeType(PgArraySizeType node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArraySizeType(PgArraySizeType node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArraySizeType(PgArraySizeType node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArraySizeType(PgArraySizeType node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }
        #endregion
        #region PgArrayType
        /// <summary>
        /// The array type has only a Visit hook here, which goes to the data-type handler. Its
        /// other four phases get no handler in this file.
        /// </summary>
        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitArrayType(PgArrayType node, TContext ctx)
        {
            // VisitDataType has a different name from this method, so the node is passed without a
            // cast, unlike the same-name forwards above.
            this.VisitDataType(node, ctx);
        }

        #endregion
    }
}
