/*
 * Routes visitor callbacks for eighteen script node types to the handler of the broader category
 * each type belongs to, so a subclass can handle a whole category in one place or single out one
 * node type. Each node type gets five protected virtual methods, one for each VisitorRequest kind
 * used here (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each method carries a
 * DelegateRequest attribute with a pair of numbers shared by that type's five methods, plus the
 * request kind. Every body makes one call that passes the same node and ctx to the same-kind
 * handler of its category: Compound, StatusCodeKeyWord, Expr, FEExportOption, Export or
 * FLSetRecordOption. This part of the class declares no fields, so any state a traversal keeps
 * travels in ctx or lives in other members of the class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;
namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
        /// <summary>
        /// The attribute pairs this method with (2, 161) and the Visit request. The four methods
        /// below reuse 2 and 161 and change only the request kind. Every node type in this file
        /// follows that pattern: the first number stays 2, and the second rises by one per type,
        /// from 161 here to 178 for TdsFLNoStopSetRecordOption.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 161, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitUsingPipeParameter(TdsUsingPipeParameter node, TContext ctx)
        {
            // The TdsUsingPipeParameter node is accepted where VisitCompound expects its
            // parameter. Whatever a subclass writes in VisitCompound therefore also runs for this
            // node, unless this method is overridden without calling base.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// Same pair (2, 161) as the Visit method above, with the request kind set to
        /// BeforeChildren.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 161, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingPipeParameter(TdsUsingPipeParameter node, TContext ctx)
        {
            // The forwarding call is the only step here. Overriding BeforeChildrenCompound changes
            // this callback as well as every other compound callback, while overriding this method
            // limits the change to TdsUsingPipeParameter nodes.
            BeforeChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 161, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingPipeParameter(TdsUsingPipeParameter node, TContext ctx)
        {
            // ctx is handed on exactly as received. This method neither reads nor replaces it, so
            // the compound handler decides what, if anything, is recorded there.
            AfterChildrenCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 161, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingPipeParameter(TdsUsingPipeParameter node, TContext ctx)
        {
            // Inside EnterNodeCompound the node is seen through that method's parameter type. Code
            // there that needs members specific to TdsUsingPipeParameter has to test or cast the
            // node first.
            EnterNodeCompound(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 161, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingPipeParameter(TdsUsingPipeParameter node, TContext ctx)
        {
            // No step runs after the forwarded call. This method ends when ExitNodeCompound
            // returns, and any exception thrown there passes straight through to the caller.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// From here through ExitNodeWarningStatusCode, five status-code node types (pairs 162 to
        /// 166) all forward to the StatusCodeKeyWord handlers. A subclass that treats every status
        /// code alike overrides those handlers. One that must treat TdsActivityCountStatusCode
        /// differently overrides the methods of this group instead.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 162, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitActivityCountStatusCode(TdsActivityCountStatusCode node, TContext ctx)
        {
            // The node reaches VisitStatusCodeKeyWord with its concrete type unchanged at run
            // time. A shared handler can still tell the five status-code types apart by testing
            // the node's type.
            VisitStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 162, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenActivityCountStatusCode(TdsActivityCountStatusCode node, TContext ctx)
        {
            // Suppose a subclass overrides both BeforeChildrenStatusCodeKeyWord and this method.
            // It then sees TdsActivityCountStatusCode only in this override, unless the override
            // calls base. The other four status-code types still reach the shared handler.
            BeforeChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 162, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenActivityCountStatusCode(TdsActivityCountStatusCode node, TContext ctx)
        {
            // Forwards the AfterChildren request with the same node and ctx, adding no work before
            // or after the call.
            AfterChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 162, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeActivityCountStatusCode(TdsActivityCountStatusCode node, TContext ctx)
        {
            // EnterNode for this type has no behavior of its own. An empty override here silences
            // the shared EnterNodeStatusCodeKeyWord handler for TdsActivityCountStatusCode nodes
            // only.
            EnterNodeStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 162, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeActivityCountStatusCode(TdsActivityCountStatusCode node, TContext ctx)
        {
            ExitNodeStatusCodeKeyWord(node, ctx);
        }

        /// <summary>
        /// TdsErrorCodeStatusCode uses pair (2, 163). Its five methods mirror the activity-count
        /// group above and differ only in the node type they accept.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 163, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitErrorCodeStatusCode(TdsErrorCodeStatusCode node, TContext ctx)
        {
            // Because two or more node types feed VisitStatusCodeKeyWord, that handler runs once
            // for each such node delivered. It should not assume a single kind of status code.
            VisitStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 163, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorCodeStatusCode(TdsErrorCodeStatusCode node, TContext ctx)
        {
            // Passes the request through unchanged. Any pre-children work for error-code nodes has
            // to be placed in an override of this method or of the shared handler.
            BeforeChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 163, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorCodeStatusCode(TdsErrorCodeStatusCode node, TContext ctx)
        {
            AfterChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 163, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorCodeStatusCode(TdsErrorCodeStatusCode node, TContext ctx)
        {
            // Forwards EnterNode to the shared status-code handler, keeping the node object and
            // ctx identical.
            EnterNodeStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 163, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorCodeStatusCode(TdsErrorCodeStatusCode node, TContext ctx)
        {
            // Last callback of the error-code group. It returns whatever control flow
            // ExitNodeStatusCodeKeyWord leaves, including any exception.
            ExitNodeStatusCodeKeyWord(node, ctx);
        }

        /// <summary>
        /// TdsErrorLevelStatusCode uses pair (2, 164) and forwards all five request kinds to the
        /// StatusCodeKeyWord handlers, like its neighbours.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 164, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitErrorLevelStatusCode(TdsErrorLevelStatusCode node, TContext ctx)
        {
            // Overriding this method and calling base afterwards keeps the shared behavior and
            // adds error-level-specific work before it. Calling base first puts that work after
            // the shared handler.
            VisitStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 164, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorLevelStatusCode(TdsErrorLevelStatusCode node, TContext ctx)
        {
            BeforeChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 164, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorLevelStatusCode(TdsErrorLevelStatusCode node, TContext ctx)
        {
            // Sends the AfterChildren request for error-level nodes on to the category handler
            // without extra steps.
            AfterChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 164, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorLevelStatusCode(TdsErrorLevelStatusCode node, TContext ctx)
        {
            EnterNodeStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 164, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorLevelStatusCode(TdsErrorLevelStatusCode node, TContext ctx)
        {
            // Exit callback for error-level nodes. Nothing here depends on the result of earlier
            // callbacks, since ctx is only passed through.
            ExitNodeStatusCodeKeyWord(node, ctx);
        }

        /// <summary>
        /// TdsSystemReturnStatusCode takes pair (2, 165). Its methods have the same single-call
        /// shape as the other status-code types.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 165, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSystemReturnStatusCode(TdsSystemReturnStatusCode node, TContext ctx)
        {
            // The node is passed to VisitStatusCodeKeyWord, so system-return nodes share whatever
            // handling that method gives to every status code.
            VisitStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 165, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSystemReturnStatusCode(TdsSystemReturnStatusCode node, TContext ctx)
        {
            BeforeChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 165, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSystemReturnStatusCode(TdsSystemReturnStatusCode node, TContext ctx)
        {
            // No filtering or null check happens here. The node and ctx reach
            // AfterChildrenStatusCodeKeyWord exactly as this method receives them.
            AfterChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 165, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSystemReturnStatusCode(TdsSystemReturnStatusCode node, TContext ctx)
        {
            EnterNodeStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 165, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSystemReturnStatusCode(TdsSystemReturnStatusCode node, TContext ctx)
        {
            ExitNodeStatusCodeKeyWord(node, ctx);
        }

        /// <summary>
        /// TdsWarningStatusCode closes the status-code range with pair (2, 166). After this type
        /// the forwarding target switches to the Expr handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 166, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWarningStatusCode(TdsWarningStatusCode node, TContext ctx)
        {
            // Like the other four status-code Visit methods, this reaches VisitStatusCodeKeyWord.
            // A change there affects all five types at once.
            VisitStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 166, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWarningStatusCode(TdsWarningStatusCode node, TContext ctx)
        {
            BeforeChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 166, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWarningStatusCode(TdsWarningStatusCode node, TContext ctx)
        {
            AfterChildrenStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 166, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWarningStatusCode(TdsWarningStatusCode node, TContext ctx)
        {
            EnterNodeStatusCodeKeyWord(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 166, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWarningStatusCode(TdsWarningStatusCode node, TContext ctx)
        {
            // Final status-code callback. An override of ExitNodeStatusCodeKeyWord takes effect
            // here, as it does for the other four status-code types.
            ExitNodeStatusCodeKeyWord(node, ctx);
        }

        /// <summary>
        /// Seven expression node types, pairs 167 to 173, forward to the Expr handlers:
        /// TdsBinaryOperation, TdsExpressionValues, TdsLiteralExpr, TdsLogicalOperation,
        /// TdsLogicalOperationPart, TdsParentizedOperation and TdsSingleAccess. Overriding
        /// VisitExpr therefore covers all seven. Overriding VisitBinaryOperation covers only binary
        /// operations.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 167, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperation(TdsBinaryOperation node, TContext ctx)
        {
            // Suppose both a TdsParentizedOperation and the TdsBinaryOperation inside it are
            // delivered, and neither type's method is overridden. Then each delivery ends here in
            // VisitExpr, so VisitExpr runs once per node: twice for that pair.
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 167, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperation(TdsBinaryOperation node, TContext ctx)
        {
            // Pre-children work for binary operations goes to BeforeChildrenExpr with the node and
            // ctx unchanged.
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 167, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperation(TdsBinaryOperation node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 167, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperation(TdsBinaryOperation node, TContext ctx)
        {
            // EnterNodeExpr receives the node as a general expression. Code that needs the
            // operands of a binary operation has to cast the node back to TdsBinaryOperation.
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 167, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperation(TdsBinaryOperation node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsExpressionValues uses pair (2, 168) and joins the other expression types in
        /// forwarding to the Expr handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 168, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExpressionValues(TdsExpressionValues node, TContext ctx)
        {
            // No expression-specific handling exists at this level. Values lists get exactly what
            // VisitExpr does unless this method is overridden.
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 168, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExpressionValues(TdsExpressionValues node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 168, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExpressionValues(TdsExpressionValues node, TContext ctx)
        {
            // Forwards AfterChildren for values lists to the shared expression handler without any
            // extra step.
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 168, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExpressionValues(TdsExpressionValues node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 168, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExpressionValues(TdsExpressionValues node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsLiteralExpr is pair (2, 169). Literals reach the same Expr handlers as compound
        /// expressions such as logical operations.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 169, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLiteralExpr(TdsLiteralExpr node, TContext ctx)
        {
            // A handler that must treat literals differently from other expressions can override
            // this method alone. The six other expression types keep reaching VisitExpr.
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 169, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralExpr(TdsLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 169, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralExpr(TdsLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 169, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralExpr(TdsLiteralExpr node, TContext ctx)
        {
            // Forwards EnterNode for literals. Behavior here changes only through an override of
            // this method or of EnterNodeExpr.
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 169, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralExpr(TdsLiteralExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsLogicalOperation (pair 170) and TdsLogicalOperationPart (pair 171) are separate node
        /// types. Each has its own five callbacks, though both forward to the same Expr handlers.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 170, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLogicalOperation(TdsLogicalOperation node, TContext ctx)
        {
            // VisitExpr cannot tell a logical operation from its parts by the call alone. A shared
            // handler has to test the node's runtime type to distinguish them.
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 170, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLogicalOperation(TdsLogicalOperation node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 170, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLogicalOperation(TdsLogicalOperation node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 170, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLogicalOperation(TdsLogicalOperation node, TContext ctx)
        {
            // EnterNode for logical operations, passed through to the expression handler.
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 170, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLogicalOperation(TdsLogicalOperation node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsLogicalOperationPart uses pair (2, 171). Its callbacks are independent of the
        /// enclosing TdsLogicalOperation's, so overriding one type's methods leaves the other's
        /// unchanged.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 171, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLogicalOperationPart(TdsLogicalOperationPart node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 171, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLogicalOperationPart(TdsLogicalOperationPart node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 171, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLogicalOperationPart(TdsLogicalOperationPart node, TContext ctx)
        {
            // Forwards the AfterChildren request for a logical-operation part, unchanged, to
            // AfterChildrenExpr.
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 171, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLogicalOperationPart(TdsLogicalOperationPart node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 171, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLogicalOperationPart(TdsLogicalOperationPart node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsParentizedOperation, pair (2, 172), is treated as an ordinary expression here. The
        /// grouping it represents has no handling of its own at this level.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 172, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitParentizedOperation(TdsParentizedOperation node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 172, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParentizedOperation(TdsParentizedOperation node, TContext ctx)
        {
            // Sends BeforeChildren for the parenthesized node to the expression handler. Any work
            // that depends on the grouping belongs in an override of this method.
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 172, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParentizedOperation(TdsParentizedOperation node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 172, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParentizedOperation(TdsParentizedOperation node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 172, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParentizedOperation(TdsParentizedOperation node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsSingleAccess, pair (2, 173), is the last of the seven expression types.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 173, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSingleAccess(TdsSingleAccess node, TContext ctx)
        {
            // As with the other expression types, this reaches VisitExpr with node and ctx intact.
            VisitExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 173, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleAccess(TdsSingleAccess node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 173, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleAccess(TdsSingleAccess node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 173, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleAccess(TdsSingleAccess node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 173, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleAccess(TdsSingleAccess node, TContext ctx)
        {
            // Exit callback for single-access nodes and the end of the expression range. The next
            // types forward to the FEExportOption handlers.
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// TdsFEExportFormatOption (pair 174) and TdsFEExportModeOption (pair 175) both forward to
        /// the FEExportOption handlers. Overriding those handlers covers both option kinds
        /// together.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 174, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFEExportFormatOption(TdsFEExportFormatOption node, TContext ctx)
        {
            // The format option is passed to VisitFEExportOption. A subclass can collect export
            // options there without separate code for each option type.
            VisitFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 174, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFEExportFormatOption(TdsFEExportFormatOption node, TContext ctx)
        {
            BeforeChildrenFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 174, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFEExportFormatOption(TdsFEExportFormatOption node, TContext ctx)
        {
            // Forwards AfterChildren for the format option, adding nothing before or after.
            AfterChildrenFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 174, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFEExportFormatOption(TdsFEExportFormatOption node, TContext ctx)
        {
            EnterNodeFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 174, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFEExportFormatOption(TdsFEExportFormatOption node, TContext ctx)
        {
            ExitNodeFEExportOption(node, ctx);
        }

        /// <summary>
        /// TdsFEExportModeOption, pair (2, 175), shares its target handlers with the format option
        /// above.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 175, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFEExportModeOption(TdsFEExportModeOption node, TContext ctx)
        {
            VisitFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 175, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFEExportModeOption(TdsFEExportModeOption node, TContext ctx)
        {
            // BeforeChildren for the mode option goes to the shared export-option handler
            // unchanged.
            BeforeChildrenFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 175, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFEExportModeOption(TdsFEExportModeOption node, TContext ctx)
        {
            AfterChildrenFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 175, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFEExportModeOption(TdsFEExportModeOption node, TContext ctx)
        {
            EnterNodeFEExportOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 175, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFEExportModeOption(TdsFEExportModeOption node, TContext ctx)
        {
            ExitNodeFEExportOption(node, ctx);
        }

        /// <summary>
        /// TdsFEExportOutfile, pair (2, 176), forwards to the Export handlers rather than to
        /// FEExportOption. An override of VisitFEExportOption does not see this node, and one of
        /// VisitExport does.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 176, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFEExportOutfile(TdsFEExportOutfile node, TContext ctx)
        {
            // The outfile node reaches VisitExport. Anything written there for export nodes in
            // general also runs here.
            VisitExport(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 176, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFEExportOutfile(TdsFEExportOutfile node, TContext ctx)
        {
            BeforeChildrenExport(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 176, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFEExportOutfile(TdsFEExportOutfile node, TContext ctx)
        {
            AfterChildrenExport(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 176, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFEExportOutfile(TdsFEExportOutfile node, TContext ctx)
        {
            // EnterNode for the outfile node is routed to EnterNodeExport, keeping it separate
            // from the option callbacks above.
            EnterNodeExport(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 176, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFEExportOutfile(TdsFEExportOutfile node, TContext ctx)
        {
            ExitNodeExport(node, ctx);
        }

        /// <summary>
        /// TdsFLDisplayErrorsSetRecordOption (pair 177) and TdsFLNoStopSetRecordOption (pair 178)
        /// both forward to the FLSetRecordOption handlers. These are the last two node types in
        /// this part of the class.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 177, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFLDisplayErrorsSetRecordOption(TdsFLDisplayErrorsSetRecordOption node, TContext ctx)
        {
            // Passes the display-errors option to VisitFLSetRecordOption. A handler there covering
            // every set-record option also covers this one.
            VisitFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 177, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLDisplayErrorsSetRecordOption(TdsFLDisplayErrorsSetRecordOption node, TContext ctx)
        {
            BeforeChildrenFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 177, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLDisplayErrorsSetRecordOption(TdsFLDisplayErrorsSetRecordOption node, TContext ctx)
        {
            // AfterChildren for the display-errors option, forwarded without extra work.
            AfterChildrenFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 177, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLDisplayErrorsSetRecordOption(TdsFLDisplayErrorsSetRecordOption node, TContext ctx)
        {
            EnterNodeFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 177, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLDisplayErrorsSetRecordOption(TdsFLDisplayErrorsSetRecordOption node, TContext ctx)
        {
            ExitNodeFLSetRecordOption(node, ctx);
        }

        /// <summary>
        /// TdsFLNoStopSetRecordOption uses pair (2, 178), the highest second number in this file.
        /// </summary>
        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 178, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFLNoStopSetRecordOption(TdsFLNoStopSetRecordOption node, TContext ctx)
        {
            // The no-stop option shares VisitFLSetRecordOption with the display-errors option.
            // Separate handling needs an override of this method.
            VisitFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 178, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLNoStopSetRecordOption(TdsFLNoStopSetRecordOption node, TContext ctx)
        {
            BeforeChildrenFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 178, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLNoStopSetRecordOption(TdsFLNoStopSetRecordOption node, TContext ctx)
        {
            AfterChildrenFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 178, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLNoStopSetRecordOption(TdsFLNoStopSetRecordOption node, TContext ctx)
        {
            // Forwards EnterNode for the no-stop option to the set-record-option handler, with
            // node and ctx unchanged.
            EnterNodeFLSetRecordOption(node, ctx);
        }

        [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(2, 178, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLNoStopSetRecordOption(TdsFLNoStopSetRecordOption node, TContext ctx)
        {
            // Last method here. Like every method in this part of the class, its only work is the
            // single forwarding call, so its behavior is whatever ExitNodeFLSetRecordOption, or an
            // override of this method, provides.
            ExitNodeFLSetRecordOption(node, ctx);
        }
    }
}
