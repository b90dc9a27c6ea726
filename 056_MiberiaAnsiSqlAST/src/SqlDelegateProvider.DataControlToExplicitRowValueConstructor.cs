namespace Miberia.AnsiSql.AST
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;

    public abstract partial class SqlDelegateProvider<TContext>
    {
        /// Implements the default behavior of "BeforeChildrenDataControlPrivileges".
        /// Default behavior is defined in <see cref="BeforeChildrenDataControlLanguage">BeforeChildren-DataControlLanguage</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDataControlPrivileges].
        [DelegateRequest(1030, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataControlPrivileges(SqlDataControlPrivileges node, TContext ctx)
        {
            // The privileges kind forwards to the DataControlLanguage hooks, not to Compound.
            // Overriding BeforeChildrenDataControlLanguage therefore also changes the default for
            // privilege nodes that have no override of their own.
            BeforeChildrenDataControlLanguage(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDataControlPrivileges".
        /// Default behavior is defined in <see cref="AfterChildrenDataControlLanguage">AfterChildren-DataControlLanguage</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDataControlPrivileges].
        [DelegateRequest(1030, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataControlPrivileges(SqlDataControlPrivileges node, TContext ctx)
        {
            // The DataControlLanguage chain here mirrors the BeforeChildren step above. Both sides
            // of the children pass must keep the same target for a consistent pairing.
            AfterChildrenDataControlLanguage(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDataControlPrivileges".
        /// Default behavior is defined in <see cref="EnterNodeDataControlLanguage">EnterNode-DataControlLanguage</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDataControlPrivileges].
        [DelegateRequest(1030, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataControlPrivileges(SqlDataControlPrivileges node, TContext ctx)
        {
            // EnterNode (request 8) for this kind shares DelegateID 1030 with the other hooks of
            // this kind. The attribute, not the method name, ties the method to the request.
            EnterNodeDataControlLanguage(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDataControlPrivileges".
        /// Default behavior is defined in <see cref="ExitNodeDataControlLanguage">ExitNode-DataControlLanguage</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDataControlPrivileges].
        [DelegateRequest(1030, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataControlPrivileges(SqlDataControlPrivileges node, TContext ctx)
        {
            // The ExitNode default goes to the DataControlLanguage chain, matching the EnterNode
            // forwarding above.
            ExitNodeDataControlLanguage(node, ctx);
        }

        /// Implements the default behavior of "VisitGrantedByBody".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlGrantedByBody].
        [DelegateRequest(1031, VisitorRequest.Visit)]
        protected virtual void VisitGrantedByBody(SqlGrantedByBody node, TContext ctx)
        {
            // Granted-by bodies use the Compound defaults. Whatever VisitCompound does for a
            // general compound node is also what happens to this node unless this method is
            // overridden.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenGrantedByBody".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlGrantedByBody].
        [DelegateRequest(1031, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGrantedByBody(SqlGrantedByBody node, TContext ctx)
        {
            // The node is passed as its Compound base. The context object is passed through
            // unchanged, so any state kept in ctx is shared with the general hook.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenGrantedByBody".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlGrantedByBody].
        [DelegateRequest(1031, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGrantedByBody(SqlGrantedByBody node, TContext ctx)
        {
            // The AfterChildren request goes to the Compound default. This keeps it on the same
            // chain as the Visit and BeforeChildren steps of this kind.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeGrantedByBody".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlGrantedByBody].
        [DelegateRequest(1031, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGrantedByBody(SqlGrantedByBody node, TContext ctx)
        {
            // An override that omits this base call skips EnterNodeCompound for granted-by bodies
            // only. Other kinds that forward to Compound are not affected.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeGrantedByBody".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlGrantedByBody].
        [DelegateRequest(1031, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGrantedByBody(SqlGrantedByBody node, TContext ctx)
        {
            // ExitNode pairs with the EnterNode forwarding above. Both go to the Compound chain.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitRevokeOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlRevokeOption].
        [DelegateRequest(1032, VisitorRequest.Visit)]
        protected virtual void VisitRevokeOption(SqlRevokeOption node, TContext ctx)
        {
            // Revoke options fall back to VisitCompound. An override placed here is the narrowest
            // place to change their handling without affecting sibling kinds.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenRevokeOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlRevokeOption].
        [DelegateRequest(1032, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRevokeOption(SqlRevokeOption node, TContext ctx)
        {
            // BeforeChildren (request 1) goes to the Compound default, under DelegateID 1032.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenRevokeOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlRevokeOption].
        [DelegateRequest(1032, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRevokeOption(SqlRevokeOption node, TContext ctx)
        {
            // The same Compound target as BeforeChildren keeps the two hooks around the children
            // consistent.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeRevokeOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlRevokeOption].
        [DelegateRequest(1032, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRevokeOption(SqlRevokeOption node, TContext ctx)
        {
            // EnterNode goes to the Compound chain, so general enter logic also runs for revoke
            // options.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeRevokeOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlRevokeOption].
        [DelegateRequest(1032, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRevokeOption(SqlRevokeOption node, TContext ctx)
        {
            // ExitNode goes to the Compound default, paired with EnterNode above.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDateTimeDefaultOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDateTimeDefaultOption].
        [DelegateRequest(1033, VisitorRequest.Visit)]
        protected virtual void VisitDateTimeDefaultOption(SqlDateTimeDefaultOption node, TContext ctx)
        {
            // Date-time default options forward to VisitCompound. Their handling is shared with
            // every other kind in this group that does the same.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDateTimeDefaultOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDateTimeDefaultOption].
        [DelegateRequest(1033, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeDefaultOption(SqlDateTimeDefaultOption node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default, under DelegateID 1033.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDateTimeDefaultOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDateTimeDefaultOption].
        [DelegateRequest(1033, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeDefaultOption(SqlDateTimeDefaultOption node, TContext ctx)
        {
            // AfterChildren goes to the Compound default, keeping the children pass symmetric.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDateTimeDefaultOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDateTimeDefaultOption].
        [DelegateRequest(1033, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeDefaultOption(SqlDateTimeDefaultOption node, TContext ctx)
        {
            // EnterNode goes to EnterNodeCompound. A derived visitor that needs type-specific
            // entry logic overrides this method instead.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDateTimeDefaultOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDateTimeDefaultOption].
        [DelegateRequest(1033, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeDefaultOption(SqlDateTimeDefaultOption node, TContext ctx)
        {
            // ExitNode goes to ExitNodeCompound, paired with the EnterNode forwarding above.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDeclareStatementBody".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDeclareStatementBody].
        [DelegateRequest(1034, VisitorRequest.Visit)]
        protected virtual void VisitDeclareStatementBody(SqlDeclareStatementBody node, TContext ctx)
        {
            // Declare statement bodies are treated as Compound, not Stat, by default.
            // Statement-level overrides of VisitStat do not reach them.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDeclareStatementBody".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDeclareStatementBody].
        [DelegateRequest(1034, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeclareStatementBody(SqlDeclareStatementBody node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain, as the Visit step does.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDeclareStatementBody".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDeclareStatementBody].
        [DelegateRequest(1034, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeclareStatementBody(SqlDeclareStatementBody node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain, matching BeforeChildren.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDeclareStatementBody".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDeclareStatementBody].
        [DelegateRequest(1034, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeclareStatementBody(SqlDeclareStatementBody node, TContext ctx)
        {
            // EnterNode goes to the Compound chain, under DelegateID 1034.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDeclareStatementBody".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDeclareStatementBody].
        [DelegateRequest(1034, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeclareStatementBody(SqlDeclareStatementBody node, TContext ctx)
        {
            // ExitNode goes to the Compound chain, paired with the EnterNode forwarding above.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitAdvancedFunctionDefaultOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlAdvancedFunctionDefaultOption].
        [DelegateRequest(1035, VisitorRequest.Visit)]
        protected virtual void VisitAdvancedFunctionDefaultOption(SqlAdvancedFunctionDefaultOption node, TContext ctx)
        {
            // Advanced function default options have their own DelegateID, 1035, separate from the
            // plain default option at 1036. Both still end at VisitCompound.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenAdvancedFunctionDefaultOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlAdvancedFunctionDefaultOption].
        [DelegateRequest(1035, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdvancedFunctionDefaultOption(SqlAdvancedFunctionDefaultOption node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenAdvancedFunctionDefaultOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlAdvancedFunctionDefaultOption].
        [DelegateRequest(1035, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdvancedFunctionDefaultOption(SqlAdvancedFunctionDefaultOption node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeAdvancedFunctionDefaultOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlAdvancedFunctionDefaultOption].
        [DelegateRequest(1035, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdvancedFunctionDefaultOption(SqlAdvancedFunctionDefaultOption node, TContext ctx)
        {
            // EnterNode goes to the Compound default. This is not routed through
            // EnterNodeDefaultOption, even though both names mention DefaultOption.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeAdvancedFunctionDefaultOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlAdvancedFunctionDefaultOption].
        [DelegateRequest(1035, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdvancedFunctionDefaultOption(SqlAdvancedFunctionDefaultOption node, TContext ctx)
        {
            // ExitNode goes to the Compound default, paired with the EnterNode forwarding above.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDefaultOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDefaultOption].
        [DelegateRequest(1036, VisitorRequest.Visit)]
        protected virtual void VisitDefaultOption(SqlDefaultOption node, TContext ctx)
        {
            // The plain default option goes directly to VisitCompound. Overriding this method does
            // not affect the date-time or advanced function variants.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDefaultOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDefaultOption].
        [DelegateRequest(1036, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultOption(SqlDefaultOption node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain, under DelegateID 1036.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDefaultOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDefaultOption].
        [DelegateRequest(1036, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultOption(SqlDefaultOption node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDefaultOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDefaultOption].
        [DelegateRequest(1036, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultOption(SqlDefaultOption node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDefaultOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDefaultOption].
        [DelegateRequest(1036, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultOption(SqlDefaultOption node, TContext ctx)
        {
            // ExitNode goes to the Compound chain, paired with the EnterNode forwarding above.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDataDefinitionLanguage".
        /// Default behavior is defined in <see cref="VisitStat">Visit-Stat</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDataDefinitionLanguage].
        [DelegateRequest(1037, VisitorRequest.Visit)]
        protected virtual void VisitDataDefinitionLanguage(SqlDataDefinitionLanguage node, TContext ctx)
        {
            // Statement kinds forward to the Stat hooks, not the Compound hooks. A visitor that
            // overrides VisitStat changes the default handling of data definition nodes and of
            // every kind that forwards here without its own override. The passing is a plain call,
            // so an override here that skips the base call also skips VisitStat for these nodes.
            VisitStat(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDataDefinitionLanguage".
        /// Default behavior is defined in <see cref="BeforeChildrenStat">BeforeChildren-Stat</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDataDefinitionLanguage].
        [DelegateRequest(1037, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataDefinitionLanguage(SqlDataDefinitionLanguage node, TContext ctx)
        {
            // This keeps the BeforeChildren step on the same Stat chain as the Visit step above.
            // If only one of the two is redirected, the hooks for one node would run through
            // different general kinds.
            BeforeChildrenStat(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDataDefinitionLanguage".
        /// Default behavior is defined in <see cref="AfterChildrenStat">AfterChildren-Stat</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDataDefinitionLanguage].
        [DelegateRequest(1037, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataDefinitionLanguage(SqlDataDefinitionLanguage node, TContext ctx)
        {
            // The AfterChildren request has the value 4, between BeforeChildren at 1 and EnterNode
            // at 8. All five request values are distinct powers of two, so each hook in this group
            // shares DelegateID 1037 and is told apart only by its request.
            AfterChildrenStat(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDataDefinitionLanguage".
        /// Default behavior is defined in <see cref="EnterNodeStat">EnterNode-Stat</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDataDefinitionLanguage].
        [DelegateRequest(1037, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataDefinitionLanguage(SqlDataDefinitionLanguage node, TContext ctx)
        {
            // The node is passed on unchanged as its general type. Code in EnterNodeStat sees a
            // SqlDataDefinitionLanguage only through that base type, unless it casts.
            EnterNodeStat(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDataDefinitionLanguage".
        /// Default behavior is defined in <see cref="ExitNodeStat">ExitNode-Stat</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDataDefinitionLanguage].
        [DelegateRequest(1037, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataDefinitionLanguage(SqlDataDefinitionLanguage node, TContext ctx)
        {
            // ExitNode (16) goes to ExitNodeStat. Any bookkeeping that EnterNodeStat starts for
            // this node is matched only as long as both of these forwarding calls stay in place.
            ExitNodeStat(node, ctx);
        }

        /// Implements the default behavior of "VisitFunctionDefinitionStart".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlFunctionDefinitionStart].
        [DelegateRequest(1038, VisitorRequest.Visit)]
        protected virtual void VisitFunctionDefinitionStart(SqlFunctionDefinitionStart node, TContext ctx)
        {
            // The start of a function definition is handled as Compound, not as a statement.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenFunctionDefinitionStart".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlFunctionDefinitionStart].
        [DelegateRequest(1038, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFunctionDefinitionStart(SqlFunctionDefinitionStart node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default, under DelegateID 1038.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenFunctionDefinitionStart".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlFunctionDefinitionStart].
        [DelegateRequest(1038, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFunctionDefinitionStart(SqlFunctionDefinitionStart node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeFunctionDefinitionStart".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlFunctionDefinitionStart].
        [DelegateRequest(1038, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFunctionDefinitionStart(SqlFunctionDefinitionStart node, TContext ctx)
        {
            // EnterNode goes to the Compound default.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeFunctionDefinitionStart".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlFunctionDefinitionStart].
        [DelegateRequest(1038, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFunctionDefinitionStart(SqlFunctionDefinitionStart node, TContext ctx)
        {
            // ExitNode goes to the Compound default, paired with EnterNode.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitProcedureStart".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlProcedureStart].
        [DelegateRequest(1039, VisitorRequest.Visit)]
        protected virtual void VisitProcedureStart(SqlProcedureStart node, TContext ctx)
        {
            // Procedure start nodes forward to VisitCompound, the same way as function and view
            // starts.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenProcedureStart".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlProcedureStart].
        [DelegateRequest(1039, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureStart(SqlProcedureStart node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain, under DelegateID 1039.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenProcedureStart".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlProcedureStart].
        [DelegateRequest(1039, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureStart(SqlProcedureStart node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeProcedureStart".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlProcedureStart].
        [DelegateRequest(1039, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureStart(SqlProcedureStart node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeProcedureStart".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlProcedureStart].
        [DelegateRequest(1039, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureStart(SqlProcedureStart node, TContext ctx)
        {
            // ExitNode goes to the Compound chain.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitSecurityPrivilege".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlSecurityPrivilege].
        [DelegateRequest(1040, VisitorRequest.Visit)]
        protected virtual void VisitSecurityPrivilege(SqlSecurityPrivilege node, TContext ctx)
        {
            // Security privileges use Compound, not the DataControlLanguage chain that the
            // privileges kind uses. Overrides on that chain do not reach these nodes.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenSecurityPrivilege".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlSecurityPrivilege].
        [DelegateRequest(1040, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSecurityPrivilege(SqlSecurityPrivilege node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default, under DelegateID 1040.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenSecurityPrivilege".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlSecurityPrivilege].
        [DelegateRequest(1040, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSecurityPrivilege(SqlSecurityPrivilege node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeSecurityPrivilege".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlSecurityPrivilege].
        [DelegateRequest(1040, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSecurityPrivilege(SqlSecurityPrivilege node, TContext ctx)
        {
            // EnterNode goes to the Compound default.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeSecurityPrivilege".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlSecurityPrivilege].
        [DelegateRequest(1040, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSecurityPrivilege(SqlSecurityPrivilege node, TContext ctx)
        {
            // ExitNode goes to the Compound default, paired with EnterNode.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitStartOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlStartOption].
        [DelegateRequest(1041, VisitorRequest.Visit)]
        protected virtual void VisitStartOption(SqlStartOption node, TContext ctx)
        {
            // Start options forward to VisitCompound, under DelegateID 1041.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenStartOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlStartOption].
        [DelegateRequest(1041, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStartOption(SqlStartOption node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenStartOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlStartOption].
        [DelegateRequest(1041, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStartOption(SqlStartOption node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeStartOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlStartOption].
        [DelegateRequest(1041, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStartOption(SqlStartOption node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeStartOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlStartOption].
        [DelegateRequest(1041, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStartOption(SqlStartOption node, TContext ctx)
        {
            // ExitNode goes to the Compound chain.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitViewStart".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlViewStart].
        [DelegateRequest(1042, VisitorRequest.Visit)]
        protected virtual void VisitViewStart(SqlViewStart node, TContext ctx)
        {
            // View start nodes forward to VisitCompound, under DelegateID 1042.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenViewStart".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlViewStart].
        [DelegateRequest(1042, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewStart(SqlViewStart node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenViewStart".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlViewStart].
        [DelegateRequest(1042, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewStart(SqlViewStart node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeViewStart".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlViewStart].
        [DelegateRequest(1042, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewStart(SqlViewStart node, TContext ctx)
        {
            // EnterNode goes to the Compound default.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeViewStart".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlViewStart].
        [DelegateRequest(1042, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewStart(SqlViewStart node, TContext ctx)
        {
            // ExitNode goes to the Compound default.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDelete".
        /// Default behavior is defined in <see cref="VisitDataManipulationLanguage">Visit-DataManipulationLanguage</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDelete].
        [DelegateRequest(1043, VisitorRequest.Visit)]
        protected virtual void VisitDelete(SqlDelete node, TContext ctx)
        {
            // Delete is the one kind in this group that forwards to the DataManipulationLanguage
            // hooks, not to Compound or Stat. Overriding VisitDataManipulationLanguage therefore
            // changes the default for delete nodes as well.
            VisitDataManipulationLanguage(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDelete".
        /// Default behavior is defined in <see cref="BeforeChildrenDataManipulationLanguage">BeforeChildren-DataManipulationLanguage</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDelete].
        [DelegateRequest(1043, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDelete(SqlDelete node, TContext ctx)
        {
            // The BeforeChildren step goes through the same DataManipulationLanguage chain as the
            // Visit step. Changing the target here alone would split one node's hooks across two
            // general kinds.
            BeforeChildrenDataManipulationLanguage(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDelete".
        /// Default behavior is defined in <see cref="AfterChildrenDataManipulationLanguage">AfterChildren-DataManipulationLanguage</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDelete].
        [DelegateRequest(1043, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDelete(SqlDelete node, TContext ctx)
        {
            // The AfterChildren default for a delete node ends up wherever
            // AfterChildrenDataManipulationLanguage passes it next. Nothing here depends on the
            // node's own fields.
            AfterChildrenDataManipulationLanguage(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDelete".
        /// Default behavior is defined in <see cref="EnterNodeDataManipulationLanguage">EnterNode-DataManipulationLanguage</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDelete].
        [DelegateRequest(1043, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDelete(SqlDelete node, TContext ctx)
        {
            // An override of EnterNodeDelete that does not call the base method cuts off
            // EnterNodeDataManipulationLanguage and every hook that it forwards to, but only for
            // delete nodes.
            EnterNodeDataManipulationLanguage(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDelete".
        /// Default behavior is defined in <see cref="ExitNodeDataManipulationLanguage">ExitNode-DataManipulationLanguage</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDelete].
        [DelegateRequest(1043, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDelete(SqlDelete node, TContext ctx)
        {
            // The ExitNode call must stay paired with the EnterNode forwarding above, so that the
            // general hooks see a balanced enter and exit for each delete node.
            ExitNodeDataManipulationLanguage(node, ctx);
        }

        /// Implements the default behavior of "VisitConditionNameOrSqlState".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlConditionNameOrSqlState].
        [DelegateRequest(1044, VisitorRequest.Visit)]
        protected virtual void VisitConditionNameOrSqlState(SqlConditionNameOrSqlState node, TContext ctx)
        {
            // Condition name or SQL state nodes forward to VisitCompound, under DelegateID 1044.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenConditionNameOrSqlState".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlConditionNameOrSqlState].
        [DelegateRequest(1044, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConditionNameOrSqlState(SqlConditionNameOrSqlState node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenConditionNameOrSqlState".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlConditionNameOrSqlState].
        [DelegateRequest(1044, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConditionNameOrSqlState(SqlConditionNameOrSqlState node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeConditionNameOrSqlState".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlConditionNameOrSqlState].
        [DelegateRequest(1044, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConditionNameOrSqlState(SqlConditionNameOrSqlState node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeConditionNameOrSqlState".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlConditionNameOrSqlState].
        [DelegateRequest(1044, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConditionNameOrSqlState(SqlConditionNameOrSqlState node, TContext ctx)
        {
            // ExitNode goes to the Compound chain.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitDiagnosticsInformation".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlDiagnosticsInformation].
        [DelegateRequest(1045, VisitorRequest.Visit)]
        protected virtual void VisitDiagnosticsInformation(SqlDiagnosticsInformation node, TContext ctx)
        {
            // Diagnostics information nodes forward to VisitCompound, under DelegateID 1045.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenDiagnosticsInformation".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlDiagnosticsInformation].
        [DelegateRequest(1045, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDiagnosticsInformation(SqlDiagnosticsInformation node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenDiagnosticsInformation".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlDiagnosticsInformation].
        [DelegateRequest(1045, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDiagnosticsInformation(SqlDiagnosticsInformation node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeDiagnosticsInformation".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlDiagnosticsInformation].
        [DelegateRequest(1045, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDiagnosticsInformation(SqlDiagnosticsInformation node, TContext ctx)
        {
            // EnterNode goes to the Compound default.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeDiagnosticsInformation".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlDiagnosticsInformation].
        [DelegateRequest(1045, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDiagnosticsInformation(SqlDiagnosticsInformation node, TContext ctx)
        {
            // ExitNode goes to the Compound default.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitExecuteBody".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlExecuteBody].
        [DelegateRequest(1046, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBody(SqlExecuteBody node, TContext ctx)
        {
            // Execute bodies forward to VisitCompound. Their option nodes have a separate
            // DelegateID, 1047, so each can be overridden on its own.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenExecuteBody".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlExecuteBody].
        [DelegateRequest(1046, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBody(SqlExecuteBody node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain, under DelegateID 1046.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenExecuteBody".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlExecuteBody].
        [DelegateRequest(1046, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBody(SqlExecuteBody node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeExecuteBody".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlExecuteBody].
        [DelegateRequest(1046, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBody(SqlExecuteBody node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeExecuteBody".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlExecuteBody].
        [DelegateRequest(1046, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBody(SqlExecuteBody node, TContext ctx)
        {
            // ExitNode goes to the Compound chain.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitExecuteBodyOption".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlExecuteBodyOption].
        [DelegateRequest(1047, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyOption(SqlExecuteBodyOption node, TContext ctx)
        {
            // Execute body options are not routed through the execute body hooks. An override of
            // VisitExecuteBody leaves them unchanged.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenExecuteBodyOption".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlExecuteBodyOption].
        [DelegateRequest(1047, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyOption(SqlExecuteBodyOption node, TContext ctx)
        {
            // BeforeChildren goes to the Compound default.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenExecuteBodyOption".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlExecuteBodyOption].
        [DelegateRequest(1047, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyOption(SqlExecuteBodyOption node, TContext ctx)
        {
            // AfterChildren goes to the Compound default.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeExecuteBodyOption".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlExecuteBodyOption].
        [DelegateRequest(1047, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyOption(SqlExecuteBodyOption node, TContext ctx)
        {
            // EnterNode goes to the Compound default.
            EnterNodeCompound(node, ctx);
        }
        /// Implements the default behavior of "ExitNodeExecuteBodyOption".
        /// Default behavior is defined in <see cref="ExitNodeCompound">ExitNode-Compound</see>.
        /// This callback is called for action requests [16] applied to node derived from [SqlExecuteBodyOption].
        [DelegateRequest(1047, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyOption(SqlExecuteBodyOption node, TContext ctx)
        {
            // ExitNode goes to the Compound default.
            ExitNodeCompound(node, ctx);
        }

        /// Implements the default behavior of "VisitExplicitRowValueConstructor".
        /// Default behavior is defined in <see cref="VisitCompound">Visit-Compound</see>.
        /// This callback is called for action requests [2] applied to node derived from [SqlExplicitRowValueConstructor].
        [DelegateRequest(1048, VisitorRequest.Visit)]
        protected virtual void VisitExplicitRowValueConstructor(SqlExplicitRowValueConstructor node, TContext ctx)
        {
            // Explicit row value constructors forward to VisitCompound, under DelegateID 1048.
            VisitCompound(node, ctx);
        }
        /// Implements the default behavior of "BeforeChildrenExplicitRowValueConstructor".
        /// Default behavior is defined in <see cref="BeforeChildrenCompound">BeforeChildren-Compound</see>.
        /// This callback is called for action requests [1] applied to node derived from [SqlExplicitRowValueConstructor].
        [DelegateRequest(1048, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExplicitRowValueConstructor(SqlExplicitRowValueConstructor node, TContext ctx)
        {
            // BeforeChildren goes to the Compound chain.
            BeforeChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "AfterChildrenExplicitRowValueConstructor".
        /// Default behavior is defined in <see cref="AfterChildrenCompound">AfterChildren-Compound</see>.
        /// This callback is called for action requests [4] applied to node derived from [SqlExplicitRowValueConstructor].
        [DelegateRequest(1048, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExplicitRowValueConstructor(SqlExplicitRowValueConstructor node, TContext ctx)
        {
            // AfterChildren goes to the Compound chain.
            AfterChildrenCompound(node, ctx);
        }
        /// Implements the default behavior of "EnterNodeExplicitRowValueConstructor".
        /// Default behavior is defined in <see cref="EnterNodeCompound">EnterNode-Compound</see>.
        /// This callback is called for action requests [8] applied to node derived from [SqlExplicitRowValueConstructor].
        [DelegateRequest(1048, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExplicitRowValueConstructor(SqlExplicitRowValueConstructor node, TContext ctx)
        {
            // EnterNode goes to the Compound chain.
            EnterNodeCompound(node, ctx);
        }
    }
}
