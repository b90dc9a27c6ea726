/*
 * Forwards visitor callbacks for a range of T-SQL node types to handlers that already exist for
 * more general node types, so most T-SQL nodes reuse logic written once. Every method here is
 * virtual, carries a DelegateRequest attribute pairing a numeric code with one VisitorRequest
 * stage, and does nothing but pass the node and the context on unchanged. Forwarding takes two
 * shapes: a cast to the matching Sql-prefixed node, which reaches the overload for that type, or a
 * direct call to the handler of a broader category such as execute bodies, execute arguments,
 * execute options, compounds or data definition statements. Each method forwards only to the
 * handler for its own stage, so an override here changes one node type at one stage and leaves the
 * shared handler untouched unless the override calls base.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Delegate provider for TSqlDelegateProvider that allows create 
    /// conditional processing for the nodes in the T-Sql tree.
    /// This type was automatically generated  by the tool that generates the AST.
    /// </summary>
    public abstract partial class TSqlDelegateProvider<TContext>:SqlDelegateProvider<TContext>
    {
        #region Delegate methods for TSqlDropSynonym

        /// <summary>
        /// Handles the AfterChildren stage of a T-SQL drop synonym node. The first two attribute
        /// arguments are the same on all three methods of this region, so only the VisitorRequest
        /// stage tells them apart; a new method for this node needs the same pair with a different
        /// stage.
        /// </summary>
        [DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSynonym(TSqlDropSynonym node, TContext ctx)
        {
            // The cast to SqlDropSynonym is what makes this reach the other overload. If the node
            // were passed uncast, overload resolution would choose this same method again, because
            // the exact parameter type wins, and the call would recurse until the stack overflows.
            this.AfterChildrenDropSynonym((SqlDropSynonym)node, ctx);
        }


        [DelegateRequest(1, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSynonym(TSqlDropSynonym node, TContext ctx)
        {
            // Same cast-to-base step as the AfterChildren handler. Code placed in the
            // SqlDropSynonym overload of EnterNode therefore also runs for T-SQL drop synonym
            // nodes through this call.
            this.EnterNodeDropSynonym((SqlDropSynonym)node, ctx);
        }


        [DelegateRequest(1, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSynonym(TSqlDropSynonym node, TContext ctx)
        {
            // Keeping ExitNode paired with ExitNode matters: sending it to a different stage's
            // handler would run that logic at the wrong point of the walk over the node.
            this.ExitNodeDropSynonym((SqlDropSynonym)node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlDropTrigger

        /// <summary>
        /// Unlike the drop synonym region above, this region declares all five stages: Visit,
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode, all sharing the code 277.
        /// </summary>
        [DelegateRequest(1, 277, VisitorRequest.Visit)]
        protected virtual void VisitDropTrigger(TSqlDropTrigger node, TContext ctx)
        {
            // Casting to SqlDropTrigger selects the overload for that type; without the cast this
            // method would call itself.
            this.VisitDropTrigger((SqlDropTrigger)node, ctx);
        }


        [DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTrigger(TSqlDropTrigger node, TContext ctx)
        {
            // The BeforeChildren stage is forwarded to the same stage of the SqlDropTrigger
            // handler.
            this.BeforeChildrenDropTrigger((SqlDropTrigger)node, ctx);
        }


        [DelegateRequest(1, 277, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTrigger(TSqlDropTrigger node, TContext ctx)
        {
            this.AfterChildrenDropTrigger((SqlDropTrigger)node, ctx);
        }


        [DelegateRequest(1, 277, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTrigger(TSqlDropTrigger node, TContext ctx)
        {
            this.EnterNodeDropTrigger((SqlDropTrigger)node, ctx);
        }


        [DelegateRequest(1, 277, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTrigger(TSqlDropTrigger node, TContext ctx)
        {
            this.ExitNodeDropTrigger((SqlDropTrigger)node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlDropType

        /// <summary>
        /// Drop type nodes take the second forwarding shape: each stage goes to the
        /// DataDefinitionLanguage handler for the same stage rather than to a handler for one drop
        /// statement.
        /// </summary>
        [DelegateRequest(1, 278, VisitorRequest.Visit)]
        protected virtual void VisitDropType(TSqlDropType node, TContext ctx)
        {
            // No cast is written; the call compiles only because TSqlDropType converts implicitly
            // to the parameter type of VisitDataDefinitionLanguage. Code in that general handler
            // thus also sees drop type nodes unless this method is overridden without calling
            // base.
            this.VisitDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 278, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropType(TSqlDropType node, TContext ctx)
        {
            // BeforeChildren is paired with the BeforeChildren handler of the general category,
            // matching the stage of this method.
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 278, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropType(TSqlDropType node, TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 278, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropType(TSqlDropType node, TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }


        [DelegateRequest(1, 278, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropType(TSqlDropType node, TContext ctx)
        {
            // Overriding only this method lets a subclass treat drop type nodes specially on exit
            // while the other four stages still reach the general handler.
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlIndexOnObject

        /// <summary>
        /// Index-on-object nodes follow the cast-to-base pattern, with the code 279 shared by all
        /// five stages.
        /// </summary>
        [DelegateRequest(1, 279, VisitorRequest.Visit)]
        protected virtual void VisitIndexOnObject(TSqlIndexOnObject node, TContext ctx)
        {
            // The explicit SqlIndexOnObject cast picks the overload for that type and is needed to
            // avoid calling this method again.
            this.VisitIndexOnObject((SqlIndexOnObject)node, ctx);
        }


        [DelegateRequest(1, 279, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOnObject(TSqlIndexOnObject node, TContext ctx)
        {
            this.BeforeChildrenIndexOnObject((SqlIndexOnObject)node, ctx);
        }


        [DelegateRequest(1, 279, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOnObject(TSqlIndexOnObject node, TContext ctx)
        {
            this.AfterChildrenIndexOnObject((SqlIndexOnObject)node, ctx);
        }


        [DelegateRequest(1, 279, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOnObject(TSqlIndexOnObject node, TContext ctx)
        {
            this.EnterNodeIndexOnObject((SqlIndexOnObject)node, ctx);
        }


        [DelegateRequest(1, 279, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOnObject(TSqlIndexOnObject node, TContext ctx)
        {
            this.ExitNodeIndexOnObject((SqlIndexOnObject)node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlContextSpecification

        /// <summary>
        /// Context specification nodes are forwarded to the Compound handlers for each stage, not
        /// to a cast base node.
        /// </summary>
        [DelegateRequest(1, 280, VisitorRequest.Visit)]
        protected virtual void VisitContextSpecification(TSqlContextSpecification node, TContext ctx)
        {
            // TSqlContextSpecification must convert implicitly to the parameter of VisitCompound
            // for this call to compile, so any Compound logic applies to these nodes by default.
            this.VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 280, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContextSpecification(TSqlContextSpecification node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 280, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContextSpecification(TSqlContextSpecification node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 280, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContextSpecification(TSqlContextSpecification node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 280, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContextSpecification(TSqlContextSpecification node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlCookieInto

        /// <summary>
        /// Cookie-into nodes are sent to the ContextSpecificationWithClause handlers, not to the
        /// ContextSpecification methods in the region above. Overriding those methods therefore
        /// does not change cookie-into handling by itself.
        /// </summary>
        [DelegateRequest(1, 281, VisitorRequest.Visit)]
        protected virtual void VisitCookieInto(TSqlCookieInto node, TContext ctx)
        {
            // The node is passed as is and converts implicitly to the parameter type of
            // VisitContextSpecificationWithClause.
            this.VisitContextSpecificationWithClause(node, ctx);
        }


        [DelegateRequest(1, 281, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCookieInto(TSqlCookieInto node, TContext ctx)
        {
            this.BeforeChildrenContextSpecificationWithClause(node, ctx);
        }


        [DelegateRequest(1, 281, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCookieInto(TSqlCookieInto node, TContext ctx)
        {
            this.AfterChildrenContextSpecificationWithClause(node, ctx);
        }


        [DelegateRequest(1, 281, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCookieInto(TSqlCookieInto node, TContext ctx)
        {
            this.EnterNodeContextSpecificationWithClause(node, ctx);
        }


        [DelegateRequest(1, 281, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCookieInto(TSqlCookieInto node, TContext ctx)
        {
            this.ExitNodeContextSpecificationWithClause(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteAsBody

        /// <summary>
        /// The execute-as body is one of five node types here whose stages are all passed to the
        /// ExecuteBody handlers. The others are the at, open data source, sp_executesql and string
        /// bodies.
        /// </summary>
        [DelegateRequest(1, 282, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAsBody(TSqlExecuteAsBody node, TContext ctx)
        {
            // No cast is written, so the call goes to whichever VisitExecuteBody overload best
            // fits TSqlExecuteAsBody. If that is the TSqlExecuteBody overload below, it casts
            // again to SqlExecuteBody, giving a two-step chain from this node to the base handler.
            this.VisitExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 282, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAsBody(TSqlExecuteAsBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 282, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAsBody(TSqlExecuteAsBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 282, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteAsBody(TSqlExecuteAsBody node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 282, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteAsBody(TSqlExecuteAsBody node, TContext ctx)
        {
            this.ExitNodeExecuteBody(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteAtBody

        /// <summary>
        /// Same routing as the execute-as body, under code 283; all five stages go to the
        /// ExecuteBody handler for the same stage.
        /// </summary>
        [DelegateRequest(1, 283, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAtBody(TSqlExecuteAtBody node, TContext ctx)
        {
            this.VisitExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 283, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAtBody(TSqlExecuteAtBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 283, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAtBody(TSqlExecuteAtBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 283, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteAtBody(TSqlExecuteAtBody node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 283, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteAtBody(TSqlExecuteAtBody node, TContext ctx)
        {
            this.ExitNodeExecuteBody(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteBody

        /// <summary>
        /// These five methods are where the execute-body regions converge, so a change here affects
        /// every execute body type that forwards to them, as well as plain TSqlExecuteBody nodes.
        /// </summary>
        [DelegateRequest(1, 284, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBody(TSqlExecuteBody node, TContext ctx)
        {
            // The cast to SqlExecuteBody is required: without it overload resolution would pick
            // this TSqlExecuteBody method again and recurse without end.
            this.VisitExecuteBody((SqlExecuteBody)node, ctx);
        }


        [DelegateRequest(1, 284, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBody(TSqlExecuteBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody((SqlExecuteBody)node, ctx);
        }


        [DelegateRequest(1, 284, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBody(TSqlExecuteBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody((SqlExecuteBody)node, ctx);
        }


        [DelegateRequest(1, 284, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBody(TSqlExecuteBody node, TContext ctx)
        {
            // Entering an execute body reaches the SqlExecuteBody overload of EnterNode through
            // the same kind of cast.
            this.EnterNodeExecuteBody((SqlExecuteBody)node, ctx);
        }


        [DelegateRequest(1, 284, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBody(TSqlExecuteBody node, TContext ctx)
        {
            this.ExitNodeExecuteBody((SqlExecuteBody)node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteOpenDataSourceBody

        /// <summary>
        /// Open data source bodies share the ExecuteBody routing under code 285; overriding a
        /// method here is the way to separate them from the other execute body types at one stage.
        /// </summary>
        [DelegateRequest(1, 285, VisitorRequest.Visit)]
        protected virtual void VisitExecuteOpenDataSourceBody(TSqlExecuteOpenDataSourceBody node, TContext ctx)
        {
            // Like the other execute body forms, the node is passed uncast and lands on the
            // VisitExecuteBody overload that best fits its type.
            this.VisitExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 285, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteOpenDataSourceBody(TSqlExecuteOpenDataSourceBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 285, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteOpenDataSourceBody(TSqlExecuteOpenDataSourceBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 285, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteOpenDataSourceBody(TSqlExecuteOpenDataSourceBody node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 285, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteOpenDataSourceBody(TSqlExecuteOpenDataSourceBody node, TContext ctx)
        {
            this.ExitNodeExecuteBody(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteProcedureArg

        /// <summary>
        /// Procedure arguments are sent to the ExecuteArg handlers, so code written for execute
        /// arguments in general also sees them.
        /// </summary>
        [DelegateRequest(1, 286, VisitorRequest.Visit)]
        protected virtual void VisitExecuteProcedureArg(TSqlExecuteProcedureArg node, TContext ctx)
        {
            // The call relies on TSqlExecuteProcedureArg converting implicitly to the parameter
            // type of VisitExecuteArg.
            this.VisitExecuteArg(node, ctx);
        }


        [DelegateRequest(1, 286, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteProcedureArg(TSqlExecuteProcedureArg node, TContext ctx)
        {
            this.BeforeChildrenExecuteArg(node, ctx);
        }


        [DelegateRequest(1, 286, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteProcedureArg(TSqlExecuteProcedureArg node, TContext ctx)
        {
            this.AfterChildrenExecuteArg(node, ctx);
        }


        [DelegateRequest(1, 286, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteProcedureArg(TSqlExecuteProcedureArg node, TContext ctx)
        {
            this.EnterNodeExecuteArg(node, ctx);
        }


        [DelegateRequest(1, 286, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteProcedureArg(TSqlExecuteProcedureArg node, TContext ctx)
        {
            this.ExitNodeExecuteArg(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteRecompileOption

        /// <summary>
        /// Recompile options and the result set options in the next region both forward to the same
        /// ExecuteWithOption handlers. Code that must treat the two kinds of option differently has
        /// to override methods in these regions, since the shared handler receives both.
        /// </summary>
        [DelegateRequest(1, 287, VisitorRequest.Visit)]
        protected virtual void VisitExecuteRecompileOption(TSqlExecuteRecompileOption node, TContext ctx)
        {
            // The node goes to VisitExecuteWithOption uncast, which compiles only through an
            // implicit conversion to that handler's parameter type.
            this.VisitExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 287, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteRecompileOption(TSqlExecuteRecompileOption node, TContext ctx)
        {
            this.BeforeChildrenExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 287, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteRecompileOption(TSqlExecuteRecompileOption node, TContext ctx)
        {
            this.AfterChildrenExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 287, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteRecompileOption(TSqlExecuteRecompileOption node, TContext ctx)
        {
            this.EnterNodeExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 287, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteRecompileOption(TSqlExecuteRecompileOption node, TContext ctx)
        {
            this.ExitNodeExecuteWithOption(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteResultSetOption

        /// <summary>
        /// Result set options use code 288 and the same ExecuteWithOption forwarding as recompile
        /// options, stage by stage.
        /// </summary>
        [DelegateRequest(1, 288, VisitorRequest.Visit)]
        protected virtual void VisitExecuteResultSetOption(TSqlExecuteResultSetOption node, TContext ctx)
        {
            this.VisitExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 288, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteResultSetOption(TSqlExecuteResultSetOption node, TContext ctx)
        {
            this.BeforeChildrenExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 288, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteResultSetOption(TSqlExecuteResultSetOption node, TContext ctx)
        {
            this.AfterChildrenExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 288, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteResultSetOption(TSqlExecuteResultSetOption node, TContext ctx)
        {
            this.EnterNodeExecuteWithOption(node, ctx);
        }


        [DelegateRequest(1, 288, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteResultSetOption(TSqlExecuteResultSetOption node, TContext ctx)
        {
            this.ExitNodeExecuteWithOption(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteSpExecSqlBody

        /// <summary>
        /// sp_executesql bodies are routed like the other execute bodies, under code 289.
        /// </summary>
        [DelegateRequest(1, 289, VisitorRequest.Visit)]
        protected virtual void VisitExecuteSpExecSqlBody(TSqlExecuteSpExecSqlBody node, TContext ctx)
        {
            // Passed uncast to VisitExecuteBody, so logic in the general execute body handler also
            // applies to this form by default.
            this.VisitExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 289, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteSpExecSqlBody(TSqlExecuteSpExecSqlBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 289, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteSpExecSqlBody(TSqlExecuteSpExecSqlBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 289, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteSpExecSqlBody(TSqlExecuteSpExecSqlBody node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 289, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteSpExecSqlBody(TSqlExecuteSpExecSqlBody node, TContext ctx)
        {
            this.ExitNodeExecuteBody(node, ctx);
        }
        #endregion

        #region Delegate methods for TSqlExecuteStringBody

        /// <summary>
        /// String execute bodies are the last of the five execute body types here, with code 290,
        /// and forward all five stages to the ExecuteBody handlers.
        /// </summary>
        [DelegateRequest(1, 290, VisitorRequest.Visit)]
        protected virtual void VisitExecuteStringBody(TSqlExecuteStringBody node, TContext ctx)
        {
            // The Visit stage of a string body reaches the general execute body handler through an
            // implicit conversion of the node.
            this.VisitExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 290, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteStringBody(TSqlExecuteStringBody node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 290, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteStringBody(TSqlExecuteStringBody node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 290, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteStringBody(TSqlExecuteStringBody node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }


        [DelegateRequest(1, 290, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteStringBody(TSqlExecuteStringBody node, TContext ctx)
        {
            // ExitNode is paired with ExitNodeExecuteBody; if this stage were sent to another
            // handler, exit logic for string bodies would run at the wrong point or not at all.
            this.ExitNodeExecuteBody(node, ctx);
        }
        #endregion


    }
}
