/*
 * Per-node-type traversal hooks for a generic visitor over a T-SQL syntax tree, covering node
 * types from secondary and database-name options through rollback, set-option and termination
 * clauses to ALTER LOGIN and its credential, password and status options. Each method is tagged
 * with a DelegateRequest key made of two numbers and a VisitorRequest stage, and its body forwards
 * the same node and context to the hook for the same stage on a broader category. Most node types
 * forward to the Compound hooks, ALTER LOGIN forwards to the DataDefinitionLanguage hooks, and the
 * two password nodes forward to the SetPasswordOption hooks. Every method is virtual, so a
 * subclass changes the handling of one node type by overriding just that method.
 */
#nullable disable
#pragma warning disable 1591

namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;

    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The key (1, 69) ties this hook to the secondary-option node type, and the stage argument
        /// marks it as the enter hook. An override that does not call the base method stops this
        /// node from reaching EnterNodeCompound.
        /// </summary>
        [DelegateRequest(1, 69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForSecondary(TSqlForSecondary node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// This shares the key (1, 69) with the enter hook above and differs only in stage. If a
        /// subclass overrides the enter hook to change ctx, this is the matching place to undo that
        /// change. Otherwise an exit could leave ctx in a different state from the one the enter
        /// hook saw.
        /// </summary>
        [DelegateRequest(1, 69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForSecondary(TSqlForSecondary node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// The second number, 70, is shared by all five stage hooks of the database-name node type
        /// and sets them apart from their neighbors. Each stage forwards to the Compound hook of
        /// the same name, so Visit goes to VisitCompound, BeforeChildren to BeforeChildrenCompound,
        /// and so on.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.Visit)]
        protected virtual void VisitModifyDatabaseName(TSqlModifyDatabaseName node, TContext ctx)
        {
            // The cast is an upcast that only changes the static type of the argument. With it,
            // overload resolution picks the Compound hook that takes an SqlCompound, whatever
            // other overloads that name may have.
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenModifyDatabaseName(TSqlModifyDatabaseName node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenModifyDatabaseName(TSqlModifyDatabaseName node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeModifyDatabaseName(TSqlModifyDatabaseName node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeModifyDatabaseName(TSqlModifyDatabaseName node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 71) groups the no-wait node type's five stage hooks. All of them forward to the
        /// Compound stage hooks unchanged, so by default this node is handled the same as any other
        /// compound node.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.Visit)]
        protected virtual void VisitNoWait(TSqlNoWait node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoWait(TSqlNoWait node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoWait(TSqlNoWait node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoWait(TSqlNoWait node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoWait(TSqlNoWait node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 72) covers the rollback-after-value node type. As elsewhere in this class, the
        /// value-bearing node has no special handling here, and its children are reached only
        /// through whatever the Compound hooks and the visitor do.
        /// </summary>
        [DelegateRequest(1, 72, VisitorRequest.Visit)]
        protected virtual void VisitRollbackAfterValue(TSqlRollbackAfterValue node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRollbackAfterValue(TSqlRollbackAfterValue node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRollbackAfterValue(TSqlRollbackAfterValue node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRollbackAfterValue(TSqlRollbackAfterValue node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRollbackAfterValue(TSqlRollbackAfterValue node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 73) groups the rollback-immediate node type. Overriding only
        /// VisitRollbackImmediate changes just the visit stage, and the other four stages keep
        /// forwarding to the Compound hooks.
        /// </summary>
        [DelegateRequest(1, 73, VisitorRequest.Visit)]
        protected virtual void VisitRollbackImmediate(TSqlRollbackImmediate node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRollbackImmediate(TSqlRollbackImmediate node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRollbackImmediate(TSqlRollbackImmediate node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRollbackImmediate(TSqlRollbackImmediate node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRollbackImmediate(TSqlRollbackImmediate node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 74) covers the scoped-configuration set-option node type. All five stages
        /// forward with the node cast to SqlCompound.
        /// </summary>
        [DelegateRequest(1, 74, VisitorRequest.Visit)]
        protected virtual void VisitScopedConfigurationSetOption(TSqlScopedConfigurationSetOption node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScopedConfigurationSetOption(TSqlScopedConfigurationSetOption node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScopedConfigurationSetOption(TSqlScopedConfigurationSetOption node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScopedConfigurationSetOption(TSqlScopedConfigurationSetOption node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScopedConfigurationSetOption(TSqlScopedConfigurationSetOption node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 75) groups the set-option keyword expression node. To act on this node type
        /// alone, override these methods rather than the Compound hooks, because a Compound
        /// override also runs for every other node routed there.
        /// </summary>
        [DelegateRequest(1, 75, VisitorRequest.Visit)]
        protected virtual void VisitSetOptionKeywordExpr(TSqlSetOptionKeywordExpr node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOptionKeywordExpr(TSqlSetOptionKeywordExpr node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOptionKeywordExpr(TSqlSetOptionKeywordExpr node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOptionKeywordExpr(TSqlSetOptionKeywordExpr node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOptionKeywordExpr(TSqlSetOptionKeywordExpr node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 76) groups the set-option-spec-with-termination node. Its five forwarding hooks
        /// follow the same stage-for-stage mapping as their neighbors.
        /// </summary>
        [DelegateRequest(1, 76, VisitorRequest.Visit)]
        protected virtual void VisitSetOptionSpecWithTermination(TSqlSetOptionSpecWithTermination node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOptionSpecWithTermination(TSqlSetOptionSpecWithTermination node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOptionSpecWithTermination(TSqlSetOptionSpecWithTermination node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOptionSpecWithTermination(TSqlSetOptionSpecWithTermination node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOptionSpecWithTermination(TSqlSetOptionSpecWithTermination node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 77) covers the with-termination node type. The termination clause is routed as a
        /// plain compound node at every stage.
        /// </summary>
        [DelegateRequest(1, 77, VisitorRequest.Visit)]
        protected virtual void VisitWithTermination(TSqlWithTermination node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithTermination(TSqlWithTermination node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithTermination(TSqlWithTermination node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithTermination(TSqlWithTermination node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithTermination(TSqlWithTermination node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 78) groups the add/drop-credential node type. All five stages forward to the
        /// matching Compound hooks.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.Visit)]
        protected virtual void VisitAddDropCredential(TSqlAddDropCredential node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddDropCredential(TSqlAddDropCredential node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddDropCredential(TSqlAddDropCredential node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddDropCredential(TSqlAddDropCredential node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddDropCredential(TSqlAddDropCredential node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 79) covers the ALTER LOGIN statement. Unlike its neighbors, it is routed to the
        /// DataDefinitionLanguage hooks at every stage. Overriding a Compound hook therefore does
        /// not directly reach this node through these methods.
        /// </summary>
        [DelegateRequest(1, 79, VisitorRequest.Visit)]
        protected virtual void VisitAlterLoginStatement(TSqlAlterLoginStatement node, TContext ctx)
        {
            // The upcast to SqlDataDefinitionLanguage selects the DDL-category Visit overload.
            // Keeping the same target category at all five stages gives enter, exit and child
            // hooks a consistent view of the statement.
            VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }

        [DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterLoginStatement(TSqlAlterLoginStatement node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }

        [DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterLoginStatement(TSqlAlterLoginStatement node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }

        [DelegateRequest(1, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterLoginStatement(TSqlAlterLoginStatement node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }

        [DelegateRequest(1, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterLoginStatement(TSqlAlterLoginStatement node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
        }

        /// <summary>
        /// Key (1, 80) groups the check-on/off node type, which is routed as a compound node at
        /// every stage.
        /// </summary>
        [DelegateRequest(1, 80, VisitorRequest.Visit)]
        protected virtual void VisitCheckOnOff(TSqlCheckOnOff node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckOnOff(TSqlCheckOnOff node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckOnOff(TSqlCheckOnOff node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckOnOff(TSqlCheckOnOff node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckOnOff(TSqlCheckOnOff node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 81) covers the no-credential node type. Its five stages forward directly to the
        /// Compound hooks.
        /// </summary>
        [DelegateRequest(1, 81, VisitorRequest.Visit)]
        protected virtual void VisitNoCredential(TSqlNoCredential node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoCredential(TSqlNoCredential node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoCredential(TSqlNoCredential node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoCredential(TSqlNoCredential node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoCredential(TSqlNoCredential node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 82, VisitorRequest.Visit)]
        protected virtual void VisitOldPassword(TSqlOldPassword node, TContext ctx)
        {
            // The cast must stay TSqlSetPasswordOption. Casting to SqlCompound would bypass the
            // password option hooks for this node.
            VisitSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        /// <summary>
        /// The other four stages of this node also go through the SetPasswordOption hooks. Mixing
        /// targets between stages would send parts of one node's traversal to different category
        /// hooks.
        /// </summary>
        [DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOldPassword(TSqlOldPassword node, TContext ctx)
        {
            BeforeChildrenSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOldPassword(TSqlOldPassword node, TContext ctx)
        {
            AfterChildrenSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOldPassword(TSqlOldPassword node, TContext ctx)
        {
            EnterNodeSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOldPassword(TSqlOldPassword node, TContext ctx)
        {
            ExitNodeSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        /// <summary>
        /// Key (1, 83) covers the password-option node type. Like the old-password node under key
        /// (1, 82), it is routed through the SetPasswordOption hooks at all five stages, so both
        /// password nodes share any override placed there.
        /// </summary>
        [DelegateRequest(1, 83, VisitorRequest.Visit)]
        protected virtual void VisitPasswordOption(TSqlPasswordOption node, TContext ctx)
        {
            // Casting to TSqlSetPasswordOption compiles only if this node type converts to it. The
            // cast picks the password-option category hook and not the Compound one.
            VisitSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPasswordOption(TSqlPasswordOption node, TContext ctx)
        {
            BeforeChildrenSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPasswordOption(TSqlPasswordOption node, TContext ctx)
        {
            AfterChildrenSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePasswordOption(TSqlPasswordOption node, TContext ctx)
        {
            EnterNodeSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        [DelegateRequest(1, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePasswordOption(TSqlPasswordOption node, TContext ctx)
        {
            ExitNodeSetPasswordOption((TSqlSetPasswordOption)node, ctx);
        }

        /// <summary>
        /// Key (1, 84) groups the set-option assignment node. All five stages forward to the
        /// Compound hooks.
        /// </summary>
        [DelegateRequest(1, 84, VisitorRequest.Visit)]
        protected virtual void VisitSetOptionAssign(TSqlSetOptionAssign node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetOptionAssign(TSqlSetOptionAssign node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetOptionAssign(TSqlSetOptionAssign node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetOptionAssign(TSqlSetOptionAssign node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetOptionAssign(TSqlSetOptionAssign node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 85) covers the set-password node type. Despite the name, it forwards to the
        /// Compound hooks, not to the SetPasswordOption hooks used by the two password nodes above,
        /// so overrides of those hooks do not affect it through these methods.
        /// </summary>
        [DelegateRequest(1, 85, VisitorRequest.Visit)]
        protected virtual void VisitSetPassword(TSqlSetPassword node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetPassword(TSqlSetPassword node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetPassword(TSqlSetPassword node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetPassword(TSqlSetPassword node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetPassword(TSqlSetPassword node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 86) groups the status-option node type, routed as a compound node at every
        /// stage.
        /// </summary>
        [DelegateRequest(1, 86, VisitorRequest.Visit)]
        protected virtual void VisitStatusOption(TSqlStatusOption node, TContext ctx)
        {
            VisitCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatusOption(TSqlStatusOption node, TContext ctx)
        {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatusOption(TSqlStatusOption node, TContext ctx)
        {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatusOption(TSqlStatusOption node, TContext ctx)
        {
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatusOption(TSqlStatusOption node, TContext ctx)
        {
            ExitNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Key (1, 87) covers the with-alter-login-option node type. The methods shown for it are
        /// the Visit, BeforeChildren and AfterChildren stages.
        /// </summary>
        [DelegateRequest(1, 87, VisitorRequest.Visit)]
        protected virtual void VisitWithAlterLoginOption(TSqlWithAlterLoginOption node, TContext ctx)
        {
            // The node is passed without an explicit cast. C# converts it implicitly to the
            // parameter type of whichever VisitCompound overload resolution selects for this
            // argument's static type.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithAlterLoginOption(TSqlWithAlterLoginOption node, TContext ctx)
        {
            // This uses the same implicit-conversion call form as the visit stage above. The node
            // and ctx are passed unchanged to the before-children Compound hook.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithAlterLoginOption(TSqlWithAlterLoginOption node, TContext ctx)
        {
            // After-children handling forwards to AfterChildrenCompound. An override here that
            // skips the base call stops this node type from reaching that hook at this stage.
            AfterChildrenCompound(node, ctx);
        }
    }
}
