/*
 * Routes T-SQL syntax tree nodes, from select body through table value constructor, into visitor
 * hooks that each pass the node on to the hook for a more general node type. A subclass that
 * overrides only the general hook therefore still receives these nodes. Most node types get five
 * protected virtual hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook
 * carries a DelegateRequest attribute; the middle number is shared by one type's hooks and rises
 * by one per type, and the VisitorRequest value names the hook's phase. The hooks keep no state
 * and return nothing, so any result must travel through the TContext argument, which each forward
 * passes on unchanged.
 */
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The Transact-SQL delegate provider implementation for abstract light visitors. This is auto-generated code based on the Transact-SQL AST classes.
    /// </summary>
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The three select-body hooks here share attribute number 479 and differ only in the
        /// VisitorRequest phase. Each one sends the T-SQL select body to the matching hook that
        /// takes the SqlSelectBody type. The TContext value is handed over as is. If TContext is a
        /// value type, the callee gets a copy, and any change it makes is not seen by the caller.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 479, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectBody(Miberia.Transact.Sql.Ast.TSqlSelectBody node, TContext ctx)
        {
            // The cast is required. Without it, C# overload resolution would choose this same
            // method, because its TSqlSelectBody parameter matches exactly, and the call would
            // recurse until the stack overflows. The cast makes this overload inapplicable, so the
            // call binds to the SqlSelectBody overload. A null node passes through the reference
            // cast as null, and the callee must cope with it.
            this.AfterChildrenSelectBody((Miberia.AnsiSql.AST.SqlSelectBody)node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase of the select body, with the same pass-through shape as the
        /// after-children hook above. An override here changes only this phase. The after-children
        /// and exit-node hooks keep forwarding unless they are overridden too.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 479, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectBody(Miberia.Transact.Sql.Ast.TSqlSelectBody node, TContext ctx)
        {
            // The cast stops this call from binding back to this method. Binding back would
            // recurse without end.
            this.EnterNodeSelectBody((Miberia.AnsiSql.AST.SqlSelectBody)node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase of the select body. Overriding it without calling base drops
        /// the SqlSelectBody exit handling for T-SQL select bodies.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 479, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectBody(Miberia.Transact.Sql.Ast.TSqlSelectBody node, TContext ctx)
        {
            // As in the other select-body hooks, the cast sends the call to the SqlSelectBody
            // overload rather than back into this method.
            this.ExitNodeSelectBody((Miberia.AnsiSql.AST.SqlSelectBody)node, ctx);
        }
        
        /// <summary>
        /// A send statement has no handling of its own. Its five hooks treat it as a plain
        /// statement by passing it to the statement hooks that take SqlStat. This skips the
        /// TSqlStat statement hooks declared further down.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 480, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSendStatement(Miberia.Transact.Sql.Ast.TSqlSendStatement node, TContext ctx)
        {
            // The explicit cast fixes the call to the VisitStat overload that takes SqlStat. An
            // override of the TSqlStat-taking VisitStat is therefore not reached for send
            // statements through this path, unlike for nodes that are forwarded without a cast.
            this.VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// This is the before-children phase for a send statement, forwarded the same way to the
        /// SqlStat statement hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 480, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSendStatement(Miberia.Transact.Sql.Ast.TSqlSendStatement node, TContext ctx)
        {
            // With this cast, a subclass that overrides only the SqlStat before-children hook
            // still runs for send statements.
            this.BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// This is the after-children phase for a send statement, again forwarded to the SqlStat
        /// statement hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 480, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSendStatement(Miberia.Transact.Sql.Ast.TSqlSendStatement node, TContext ctx)
        {
            this.AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for a send statement. It forwards to the SqlStat overload
        /// for the same reason as the Visit hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 480, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSendStatement(Miberia.Transact.Sql.Ast.TSqlSendStatement node, TContext ctx)
        {
            this.EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase for a send statement. To run extra code and keep the
        /// statement handling, an override should call base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 480, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSendStatement(Miberia.Transact.Sql.Ast.TSqlSendStatement node, TContext ctx)
        {
            this.ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// Session settings are treated as a generic compound node. Each of its five hooks casts to
        /// SqlCompound and calls the compound hook for the same phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 481, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSessionSettings(Miberia.Transact.Sql.Ast.TSqlSessionSettings node, TContext ctx)
        {
            // The cast binds the call to the VisitCompound overload that takes SqlCompound. A more
            // specific VisitCompound overload, if one exists, is never chosen here.
            this.VisitCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// This is the before-children phase for session settings, forwarded to the SqlCompound
        /// compound hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 481, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionSettings(Miberia.Transact.Sql.Ast.TSqlSessionSettings node, TContext ctx)
        {
            this.BeforeChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 481, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionSettings(Miberia.Transact.Sql.Ast.TSqlSessionSettings node, TContext ctx)
        {
            this.AfterChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for session settings. It passes through to the compound
        /// enter hook unchanged.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 481, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionSettings(Miberia.Transact.Sql.Ast.TSqlSessionSettings node, TContext ctx)
        {
            this.EnterNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 481, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionSettings(Miberia.Transact.Sql.Ast.TSqlSessionSettings node, TContext ctx)
        {
            this.ExitNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// A session settings argument also ends up in the SqlCompound compound hooks, just like
        /// session settings. A subclass that handles both only in the compound hooks cannot tell
        /// them apart by parameter type, and must test the node's runtime type.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 482, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSessionSettingsArgument(Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument node, TContext ctx)
        {
            // The cast matches the one in the session settings hooks, so both node types reach the
            // same VisitCompound overload.
            this.VisitCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 482, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionSettingsArgument(Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument node, TContext ctx)
        {
            this.BeforeChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// This is the after-children phase for a session settings argument, forwarded to the
        /// compound after-children hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 482, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionSettingsArgument(Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument node, TContext ctx)
        {
            this.AfterChildrenCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 482, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionSettingsArgument(Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument node, TContext ctx)
        {
            this.EnterNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase for a session settings argument. It is the last of its five
        /// compound forwards.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 482, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionSettingsArgument(Miberia.Transact.Sql.Ast.TSqlSessionSettingsArgument node, TContext ctx)
        {
            this.ExitNodeCompound((Miberia.AnsiSql.AST.SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// This type opens the set-statement family. Its hooks pass the node to the set-statement
        /// hook for the same phase. The DEADLOCK_PRIORITY, IDENTITY_INSERT, isolation level, local
        /// variable, statistics, variable method and simple set hooks below follow the same
        /// pattern.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 483, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetDateformatStatement(Miberia.Transact.Sql.Ast.TSqlSetDateformatStatement node, TContext ctx)
        {
            // There is no cast here. C# overload resolution binds to the most specific
            // VisitSetStatement overload that this node type converts to. An override of that
            // overload therefore receives date-format statements.
            this.VisitSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the before-children phase for the date-format statement, forwarded to the
        /// set-statement hook without a cast.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 483, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetDateformatStatement(Miberia.Transact.Sql.Ast.TSqlSetDateformatStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 483, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetDateformatStatement(Miberia.Transact.Sql.Ast.TSqlSetDateformatStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 483, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetDateformatStatement(Miberia.Transact.Sql.Ast.TSqlSetDateformatStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase for the date-format statement. An override that skips base
        /// also skips the set-statement exit handling.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 483, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetDateformatStatement(Miberia.Transact.Sql.Ast.TSqlSetDateformatStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The deadlock priority setting is handled only as a set statement. The five hooks differ
        /// only in phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 484, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetDeadlockPriority(Miberia.Transact.Sql.Ast.TSqlSetDeadlockPriority node, TContext ctx)
        {
            // Forwarding without a cast lets overload resolution pick the most specific
            // set-statement hook, as in the date-format hooks.
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 484, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetDeadlockPriority(Miberia.Transact.Sql.Ast.TSqlSetDeadlockPriority node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 484, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetDeadlockPriority(Miberia.Transact.Sql.Ast.TSqlSetDeadlockPriority node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 484, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetDeadlockPriority(Miberia.Transact.Sql.Ast.TSqlSetDeadlockPriority node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 484, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetDeadlockPriority(Miberia.Transact.Sql.Ast.TSqlSetDeadlockPriority node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The identity insert statement is routed into the set-statement hooks, one phase per
        /// method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 485, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetIdentityInsertStatement(Miberia.Transact.Sql.Ast.TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            // A null node is passed on unchanged, and the set-statement hook decides what happens.
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 485, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetIdentityInsertStatement(Miberia.Transact.Sql.Ast.TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 485, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetIdentityInsertStatement(Miberia.Transact.Sql.Ast.TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 485, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetIdentityInsertStatement(Miberia.Transact.Sql.Ast.TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 485, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetIdentityInsertStatement(Miberia.Transact.Sql.Ast.TSqlSetIdentityInsertStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The isolation level statement uses the same set-statement forwarding for all five
        /// phases.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 486, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetIsolationLevelStatement(Miberia.Transact.Sql.Ast.TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 486, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetIsolationLevelStatement(Miberia.Transact.Sql.Ast.TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 486, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetIsolationLevelStatement(Miberia.Transact.Sql.Ast.TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for the isolation level statement, forwarded to the
        /// set-statement enter hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 486, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetIsolationLevelStatement(Miberia.Transact.Sql.Ast.TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 486, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetIsolationLevelStatement(Miberia.Transact.Sql.Ast.TSqlSetIsolationLevelStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The local variable assignment statement is forwarded to the set-statement hooks.
        /// Override these hooks to treat it apart from other set statements.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 487, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetLocalVariableStatement(Miberia.Transact.Sql.Ast.TSqlSetLocalVariableStatement node, TContext ctx)
        {
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 487, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetLocalVariableStatement(Miberia.Transact.Sql.Ast.TSqlSetLocalVariableStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 487, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetLocalVariableStatement(Miberia.Transact.Sql.Ast.TSqlSetLocalVariableStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for the local variable statement. Overriding it replaces
        /// only this phase's forward.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 487, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetLocalVariableStatement(Miberia.Transact.Sql.Ast.TSqlSetLocalVariableStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 487, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetLocalVariableStatement(Miberia.Transact.Sql.Ast.TSqlSetLocalVariableStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The statistics statement is sent through the set-statement hooks like the rest of its
        /// family.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 488, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetStatisticsStatement(Miberia.Transact.Sql.Ast.TSqlSetStatisticsStatement node, TContext ctx)
        {
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 488, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetStatisticsStatement(Miberia.Transact.Sql.Ast.TSqlSetStatisticsStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 488, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetStatisticsStatement(Miberia.Transact.Sql.Ast.TSqlSetStatisticsStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 488, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetStatisticsStatement(Miberia.Transact.Sql.Ast.TSqlSetStatisticsStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase for the statistics statement, forwarded without a cast.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 488, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetStatisticsStatement(Miberia.Transact.Sql.Ast.TSqlSetStatisticsStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The set-user statement is the one set-named type here that skips the set-statement
        /// hooks. Its hooks go to the statement hooks instead.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 489, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetUserStatement(Miberia.Transact.Sql.Ast.TSqlSetUserStatement node, TContext ctx)
        {
            // Without a cast, C# picks the most specific VisitStat overload that this type
            // converts to. If that is the TSqlStat overload below, the call passes through it and
            // then on to the SqlStat one. Overrides of either overload would then see this node,
            // unlike send statements, which are cast straight to SqlStat.
            this.VisitStat(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 489, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUserStatement(Miberia.Transact.Sql.Ast.TSqlSetUserStatement node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }
        
        /// <summary>
        /// This is the after-children phase for the set-user statement, forwarded to the statement
        /// hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 489, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUserStatement(Miberia.Transact.Sql.Ast.TSqlSetUserStatement node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 489, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUserStatement(Miberia.Transact.Sql.Ast.TSqlSetUserStatement node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 489, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUserStatement(Miberia.Transact.Sql.Ast.TSqlSetUserStatement node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }
        
        /// <summary>
        /// Despite its name, the variable method node is routed to the set-statement hooks, in the
        /// same way as the local variable statement.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 490, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSetVariableMethod(Miberia.Transact.Sql.Ast.TSqlSetVariableMethod node, TContext ctx)
        {
            // This forward has no cast, so it binds to the most specific VisitSetStatement
            // overload that applies.
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 490, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetVariableMethod(Miberia.Transact.Sql.Ast.TSqlSetVariableMethod node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 490, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetVariableMethod(Miberia.Transact.Sql.Ast.TSqlSetVariableMethod node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 490, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetVariableMethod(Miberia.Transact.Sql.Ast.TSqlSetVariableMethod node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 490, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetVariableMethod(Miberia.Transact.Sql.Ast.TSqlSetVariableMethod node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The E-form signed numeric literal gives up its T-SQL identity here. Each hook casts it
        /// to SqlSignedNumericLiteral and calls the signed numeric literal hook for the same phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 491, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSignedNumericELiteral(Miberia.Transact.Sql.Ast.TSqlSignedNumericELiteral node, TContext ctx)
        {
            // The cast binds the call to the SqlSignedNumericLiteral overload. An override of that
            // overload therefore handles this literal form too.
            this.VisitSignedNumericLiteral((Miberia.AnsiSql.AST.SqlSignedNumericLiteral)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 491, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSignedNumericELiteral(Miberia.Transact.Sql.Ast.TSqlSignedNumericELiteral node, TContext ctx)
        {
            this.BeforeChildrenSignedNumericLiteral((Miberia.AnsiSql.AST.SqlSignedNumericLiteral)node, ctx);
        }
        
        /// <summary>
        /// This is the after-children phase for the E-form literal, forwarded to the signed numeric
        /// literal hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 491, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSignedNumericELiteral(Miberia.Transact.Sql.Ast.TSqlSignedNumericELiteral node, TContext ctx)
        {
            this.AfterChildrenSignedNumericLiteral((Miberia.AnsiSql.AST.SqlSignedNumericLiteral)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 491, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSignedNumericELiteral(Miberia.Transact.Sql.Ast.TSqlSignedNumericELiteral node, TContext ctx)
        {
            this.EnterNodeSignedNumericLiteral((Miberia.AnsiSql.AST.SqlSignedNumericLiteral)node, ctx);
        }
        
        /// <summary>
        /// This is the exit-node phase for the E-form literal, the last of its five forwards.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 491, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSignedNumericELiteral(Miberia.Transact.Sql.Ast.TSqlSignedNumericELiteral node, TContext ctx)
        {
            this.ExitNodeSignedNumericLiteral((Miberia.AnsiSql.AST.SqlSignedNumericLiteral)node, ctx);
        }
        
        /// <summary>
        /// The simple set statement closes the set-statement family. It is forwarded phase by
        /// phase, with no cast.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 492, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSimpleSetStatement(Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement node, TContext ctx)
        {
            this.VisitSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 492, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleSetStatement(Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement node, TContext ctx)
        {
            this.BeforeChildrenSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 492, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleSetStatement(Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement node, TContext ctx)
        {
            this.AfterChildrenSetStatement(node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for the simple set statement, forwarded to the
        /// set-statement enter hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 492, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleSetStatement(Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement node, TContext ctx)
        {
            this.EnterNodeSetStatement(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 492, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleSetStatement(Miberia.Transact.Sql.Ast.TSqlSimpleSetStatement node, TContext ctx)
        {
            this.ExitNodeSetStatement(node, ctx);
        }
        
        /// <summary>
        /// The T-SQL statement hooks share their names with the SqlStat statement hooks. Each one
        /// passes the node down to the SqlStat overload for its phase.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 493, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStat(Miberia.Transact.Sql.Ast.TSqlStat node, TContext ctx)
        {
            // The cast is essential. Without it, this call would bind to this same method, since
            // TSqlStat matches exactly, and would recurse until the stack overflows.
            this.VisitStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 493, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(Miberia.Transact.Sql.Ast.TSqlStat node, TContext ctx)
        {
            // The same cast keeps this before-children hook from calling itself.
            this.BeforeChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 493, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(Miberia.Transact.Sql.Ast.TSqlStat node, TContext ctx)
        {
            // The cast picks the SqlStat after-children overload over this one.
            this.AfterChildrenStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 493, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(Miberia.Transact.Sql.Ast.TSqlStat node, TContext ctx)
        {
            // Without the cast, this enter hook would recurse into itself instead of reaching the
            // SqlStat hook.
            this.EnterNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 493, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(Miberia.Transact.Sql.Ast.TSqlStat node, TContext ctx)
        {
            // The cast ends the TSqlStat chain by handing the node to the SqlStat exit hook.
            this.ExitNodeStat((Miberia.AnsiSql.AST.SqlStat)node, ctx);
        }
        
        /// <summary>
        /// The limited table hint is treated as a generic compound node. Unlike the session
        /// settings hooks, these hooks forward without a cast.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 494, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableHintLimited(Miberia.Transact.Sql.Ast.TSqlTableHintLimited node, TContext ctx)
        {
            // Without a cast, overload resolution chooses the most specific VisitCompound overload
            // that this type converts to. This may differ from the SqlCompound overload that the
            // session settings hooks use.
            this.VisitCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 494, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableHintLimited(Miberia.Transact.Sql.Ast.TSqlTableHintLimited node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 494, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableHintLimited(Miberia.Transact.Sql.Ast.TSqlTableHintLimited node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        /// <summary>
        /// This is the enter-node phase for the limited table hint. It passes straight to the
        /// compound enter hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 494, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableHintLimited(Miberia.Transact.Sql.Ast.TSqlTableHintLimited node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 494, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableHintLimited(Miberia.Transact.Sql.Ast.TSqlTableHintLimited node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// For the table value constructor, this is the only hook in this block, the Visit phase
        /// under attribute number 495. It passes the node to the most specific applicable
        /// VisitCompound overload, with no cast.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 495, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableValueConstructor(Miberia.Transact.Sql.Ast.TSqlTableValueConstructor node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
    }
}
