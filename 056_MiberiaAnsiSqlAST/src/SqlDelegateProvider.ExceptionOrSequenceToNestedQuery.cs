#pragma warning disable
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region ExceptionOrSequence Handlers
        
        
        /// <summary>
        /// ExceptionOrSequence, registered under 541, has three handlers here: AfterChildren,
        /// EnterNode and ExitNode. All three forward to the ExceptionCondition handlers rather than
        /// having behaviour of their own.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 541, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptionOrSequence(SqlExceptionOrSequence node, TContext ctx) {
            // The node is presented as SqlExceptionCondition, so an override of
            // AfterChildrenExceptionCondition also runs for ExceptionOrSequence nodes. That holds
            // as long as this method is not overridden without calling base.
            AfterChildrenExceptionCondition((SqlExceptionCondition)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards the same way, and ctx is handed on as received, so the general
        /// handler works with the very context object the traversal supplied.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 541, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptionOrSequence(SqlExceptionOrSequence node, TContext ctx) {
            // If a subclass overrides this method and skips the call, ExceptionCondition handling
            // no longer sees this node at enter time, while its after-children and exit handling
            // still do.
            EnterNodeExceptionCondition((SqlExceptionCondition)node, ctx);
        }
        
        /// <summary>
        /// The exit request forwards to the same general kind as the enter request, so enter and
        /// exit handling for this node stay on one target unless one of them is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 541, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptionOrSequence(SqlExceptionOrSequence node, TContext ctx) {
            ExitNodeExceptionCondition((SqlExceptionCondition)node, ctx);
        }
        #endregion // ExceptionOrSequence Handlers
        #region OrException Handlers
        
        
        /// <summary>
        /// OrException, number 542, has all five requests. Each forwards to the Compound handler of
        /// the same name prefix.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 542, VisitorRequest.Visit)]
        protected virtual void VisitOrException(SqlOrException node, TContext ctx) {
            // For example, a subclass that overrides only VisitCompound receives OrException nodes
            // there as well, because this default body casts the node and calls it.
            VisitCompound((SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// The BeforeChildren request keeps the same mapping, so per-kind work before the children
        /// is inherited from Compound unless replaced here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 542, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrException(SqlOrException node, TContext ctx) {
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren mirrors BeforeChildren, so work begun before the children and finished
        /// after them both happen on the Compound side by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 542, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrException(SqlOrException node, TContext ctx) {
            AfterChildrenCompound((SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// EnterNode for OrException goes to EnterNodeCompound. Overriding it here changes entry
        /// handling for OrException alone and leaves other Compound-forwarding kinds untouched.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 542, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrException(SqlOrException node, TContext ctx) {
            EnterNodeCompound((SqlCompound)node, ctx);
        }
        
        /// <summary>
        /// ExitNode closes the OrException set. All five of its requests share the number 542 in
        /// their attributes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 542, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrException(SqlOrException node, TContext ctx) {
            ExitNodeCompound((SqlCompound)node, ctx);
        }
        #endregion // OrException Handlers
        #region ScalarSubqueryUnionScalarSubquery Handlers
        
        
        /// <summary>
        /// ScalarSubqueryUnionScalarSubquery, number 543, forwards to the RowValueExpression
        /// handlers. The RowValueExpressionSpecialCase handlers under 551 forward to those same
        /// handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 543, VisitorRequest.Visit)]
        protected virtual void VisitScalarSubqueryUnionScalarSubquery(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx) {
            // The cast presents the node as SqlRowValueExpression, so whatever
            // VisitRowValueExpression does applies to this kind unless this method is overridden.
            VisitRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards with the node and ctx as received. No state is read or changed
        /// in this method itself.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 543, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScalarSubqueryUnionScalarSubquery(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx) {
            BeforeChildrenRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// An override here that also calls base can add work specific to this kind after the
        /// general RowValueExpression step, or before it if the base call comes last.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 543, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScalarSubqueryUnionScalarSubquery(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx) {
            AfterChildrenRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to the RowValueExpression entry handler, like the other four requests
        /// of this kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 543, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScalarSubqueryUnionScalarSubquery(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx) {
            EnterNodeRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// ExitNode ends the 543 handlers. Each of its five requests reaches the RowValueExpression
        /// handler with the matching prefix.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 543, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScalarSubqueryUnionScalarSubquery(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx) {
            ExitNodeRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        #endregion // ScalarSubqueryUnionScalarSubquery Handlers
        #region Raise Handlers
        
        
        /// <summary>
        /// Raise, number 544, is handled as a statement: every request is passed to the Stat
        /// handler with the same prefix.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 544, VisitorRequest.Visit)]
        protected virtual void VisitRaise(SqlRaise node, TContext ctx) {
            // Overriding VisitStat therefore changes Raise handling too, as long as VisitRaise
            // keeps its default body.
            VisitStat((SqlStat)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildrenRaise adds nothing of its own. Moving Raise-specific work before its
        /// children means overriding this method.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 544, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRaise(SqlRaise node, TContext ctx) {
            BeforeChildrenStat((SqlStat)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren goes to AfterChildrenStat, so statement-level work done after the children
        /// also covers Raise.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 544, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRaise(SqlRaise node, TContext ctx) {
            AfterChildrenStat((SqlStat)node, ctx);
        }
        
        /// <summary>
        /// EnterNode for Raise forwards to EnterNodeStat with the unchanged context.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 544, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRaise(SqlRaise node, TContext ctx) {
            EnterNodeStat((SqlStat)node, ctx);
        }
        
        /// <summary>
        /// ExitNode for Raise forwards to ExitNodeStat, completing the five 544 handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 544, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRaise(SqlRaise node, TContext ctx) {
            ExitNodeStat((SqlStat)node, ctx);
        }
        #endregion // Raise Handlers
        #region AbsoluteReference Handlers
        
        
        /// <summary>
        /// AbsoluteReference (545) and RelativeReference (546) both forward every request to the
        /// Reference handlers. A single override of a Reference handler therefore covers both kinds
        /// in this file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 545, VisitorRequest.Visit)]
        protected virtual void VisitAbsoluteReference(SqlAbsoluteReference node, TContext ctx) {
            // Example: overriding only VisitReference makes VisitAbsoluteReference and
            // VisitRelativeReference both reach it, because both default bodies cast and call it.
            VisitReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren for AbsoluteReference forwards to BeforeChildrenReference.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 545, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbsoluteReference(SqlAbsoluteReference node, TContext ctx) {
            BeforeChildrenReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren for AbsoluteReference forwards to AfterChildrenReference. Overriding only
        /// this one leaves the other four AbsoluteReference requests general.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 545, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbsoluteReference(SqlAbsoluteReference node, TContext ctx) {
            AfterChildrenReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// The entry handler is shared with RelativeReference through EnterNodeReference, so the
        /// two kinds differ on entry only if one of these methods is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 545, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbsoluteReference(SqlAbsoluteReference node, TContext ctx) {
            EnterNodeReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// ExitNode for AbsoluteReference forwards to ExitNodeReference.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 545, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbsoluteReference(SqlAbsoluteReference node, TContext ctx) {
            ExitNodeReference((SqlReference)node, ctx);
        }
        #endregion // AbsoluteReference Handlers
        #region RelativeReference Handlers
        
        
        /// <summary>
        /// RelativeReference uses its own number, 546, so its handlers are registered separately
        /// from AbsoluteReference even though both reach the same general code.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 546, VisitorRequest.Visit)]
        protected virtual void VisitRelativeReference(SqlRelativeReference node, TContext ctx) {
            // The cast to SqlReference routes the node into the shared Reference path.
            VisitReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenReference.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 546, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRelativeReference(SqlRelativeReference node, TContext ctx) {
            BeforeChildrenReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenReference.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 546, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRelativeReference(SqlRelativeReference node, TContext ctx) {
            AfterChildrenReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeReference.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 546, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRelativeReference(SqlRelativeReference node, TContext ctx) {
            EnterNodeReference((SqlReference)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeReference, ending the 546 handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 546, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRelativeReference(SqlRelativeReference node, TContext ctx) {
            ExitNodeReference((SqlReference)node, ctx);
        }
        #endregion // RelativeReference Handlers
        #region RowValueConstructorPredicandBooleanPredicand Handlers
        
        
        /// <summary>
        /// Three kinds, numbered 547 to 549, forward to the RowValueConstructorPredicand handlers:
        /// BooleanPredicand, ExplicitRowValueConstructor and ValueExpression. An override there
        /// covers all three.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 547, VisitorRequest.Visit)]
        protected virtual void VisitRowValueConstructorPredicandBooleanPredicand(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx) {
            // Visit for the BooleanPredicand variant passes the node on as
            // SqlRowValueConstructorPredicand.
            VisitRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to the general predicand handler. This variant adds no step of
        /// its own.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 547, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueConstructorPredicandBooleanPredicand(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx) {
            BeforeChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards the same way. The three variants behave alike here unless one of
        /// them is overridden.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 547, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueConstructorPredicandBooleanPredicand(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx) {
            AfterChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeRowValueConstructorPredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 547, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueConstructorPredicandBooleanPredicand(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx) {
            EnterNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeRowValueConstructorPredicand, ending the 547 handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 547, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueConstructorPredicandBooleanPredicand(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx) {
            ExitNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        #endregion // RowValueConstructorPredicandBooleanPredicand Handlers
        #region RowValueConstructorPredicandExplicitRowValueConstructor Handlers
        
        
        /// <summary>
        /// The ExplicitRowValueConstructor variant, number 548, follows the same five-request
        /// mapping as 547.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 548, VisitorRequest.Visit)]
        protected virtual void VisitRowValueConstructorPredicandExplicitRowValueConstructor(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx) {
            // Visit forwards to VisitRowValueConstructorPredicand, so it behaves like the other
            // predicand variants by default.
            VisitRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 548, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueConstructorPredicandExplicitRowValueConstructor(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx) {
            BeforeChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 548, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueConstructorPredicandExplicitRowValueConstructor(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx) {
            AfterChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 548, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueConstructorPredicandExplicitRowValueConstructor(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx) {
            EnterNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 548, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueConstructorPredicandExplicitRowValueConstructor(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx) {
            ExitNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        #endregion // RowValueConstructorPredicandExplicitRowValueConstructor Handlers
        #region RowValueConstructorPredicandValueExpression Handlers
        
        
        /// <summary>
        /// The ValueExpression variant, number 549, is the third kind forwarding to the
        /// RowValueConstructorPredicand handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 549, VisitorRequest.Visit)]
        protected virtual void VisitRowValueConstructorPredicandValueExpression(SqlRowValueConstructorPredicandValueExpression node, TContext ctx) {
            // Overriding this Visit handler is the way to treat this variant differently from 547
            // and 548, which share the same general target.
            VisitRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 549, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueConstructorPredicandValueExpression(SqlRowValueConstructorPredicandValueExpression node, TContext ctx) {
            BeforeChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 549, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueConstructorPredicandValueExpression(SqlRowValueConstructorPredicandValueExpression node, TContext ctx) {
            AfterChildrenRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 549, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueConstructorPredicandValueExpression(SqlRowValueConstructorPredicandValueExpression node, TContext ctx) {
            EnterNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to the general predicand handler, ending the 549 handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 549, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueConstructorPredicandValueExpression(SqlRowValueConstructorPredicandValueExpression node, TContext ctx) {
            ExitNodeRowValueConstructorPredicand((SqlRowValueConstructorPredicand)node, ctx);
        }
        #endregion // RowValueConstructorPredicandValueExpression Handlers
        #region RowValuePredicandName Handlers
        
        
        /// <summary>
        /// RowValuePredicandName, number 550, forwards to the RowValuePredicand handlers. So do the
        /// handlers under 552 and 553.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 550, VisitorRequest.Visit)]
        protected virtual void VisitRowValuePredicandName(SqlRowValuePredicandName node, TContext ctx) {
            // Example: an override of VisitRowValuePredicand alone receives nodes of kinds 550,
            // 552 and 553 through their default Visit bodies.
            VisitRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 550, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValuePredicandName(SqlRowValuePredicandName node, TContext ctx) {
            BeforeChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 550, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValuePredicandName(SqlRowValuePredicandName node, TContext ctx) {
            AfterChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 550, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValuePredicandName(SqlRowValuePredicandName node, TContext ctx) {
            EnterNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 550, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValuePredicandName(SqlRowValuePredicandName node, TContext ctx) {
            ExitNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        #endregion // RowValuePredicandName Handlers
        #region RowValueExpressionSpecialCase Handlers
        
        
        /// <summary>
        /// RowValueExpressionSpecialCase, number 551, goes to the RowValueExpression handlers, not
        /// the RowValuePredicand ones. It shares that target with 543.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 551, VisitorRequest.Visit)]
        protected virtual void VisitRowValueExpressionSpecialCase(SqlRowValueExpressionSpecialCase node, TContext ctx) {
            // The cast to SqlRowValueExpression picks the expression-side path for this special
            // case.
            VisitRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenRowValueExpression.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 551, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueExpressionSpecialCase(SqlRowValueExpressionSpecialCase node, TContext ctx) {
            BeforeChildrenRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenRowValueExpression.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 551, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueExpressionSpecialCase(SqlRowValueExpressionSpecialCase node, TContext ctx) {
            AfterChildrenRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeRowValueExpression.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 551, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueExpressionSpecialCase(SqlRowValueExpressionSpecialCase node, TContext ctx) {
            EnterNodeRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeRowValueExpression.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 551, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueExpressionSpecialCase(SqlRowValueExpressionSpecialCase node, TContext ctx) {
            ExitNodeRowValueExpression((SqlRowValueExpression)node, ctx);
        }
        #endregion // RowValueExpressionSpecialCase Handlers
        #region RowValuePredicandSpecialCase Handlers
        
        
        /// <summary>
        /// RowValuePredicandSpecialCase, number 552, joins the kinds that forward to the
        /// RowValuePredicand handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 552, VisitorRequest.Visit)]
        protected virtual void VisitRowValuePredicandSpecialCase(SqlRowValuePredicandSpecialCase node, TContext ctx) {
            // Visit passes the node on as SqlRowValuePredicand.
            VisitRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 552, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValuePredicandSpecialCase(SqlRowValuePredicandSpecialCase node, TContext ctx) {
            BeforeChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 552, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValuePredicandSpecialCase(SqlRowValuePredicandSpecialCase node, TContext ctx) {
            AfterChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 552, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValuePredicandSpecialCase(SqlRowValuePredicandSpecialCase node, TContext ctx) {
            EnterNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to the general predicand handler.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 552, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValuePredicandSpecialCase(SqlRowValuePredicandSpecialCase node, TContext ctx) {
            ExitNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        #endregion // RowValuePredicandSpecialCase Handlers
        #region RowValueSpecialCase Handlers
        
        
        /// <summary>
        /// RowValueSpecialCase, number 553, forwards to the RowValuePredicand handlers rather than
        /// to RowValueExpression, unlike 551.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 553, VisitorRequest.Visit)]
        protected virtual void VisitRowValueSpecialCase(SqlRowValueSpecialCase node, TContext ctx) {
            // The cast targets SqlRowValuePredicand, so this kind follows the predicand path by
            // default.
            VisitRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 553, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueSpecialCase(SqlRowValueSpecialCase node, TContext ctx) {
            BeforeChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 553, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueSpecialCase(SqlRowValueSpecialCase node, TContext ctx) {
            AfterChildrenRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 553, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueSpecialCase(SqlRowValueSpecialCase node, TContext ctx) {
            EnterNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to EnterNode's counterpart, ExitNodeRowValuePredicand.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 553, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueSpecialCase(SqlRowValueSpecialCase node, TContext ctx) {
            ExitNodeRowValuePredicand((SqlRowValuePredicand)node, ctx);
        }
        #endregion // RowValueSpecialCase Handlers
        #region Except Handlers
        
        
        /// <summary>
        /// Except (554), Intersect (555), MinusSet (556) and Union (557) all forward every request
        /// to the SetOperator handlers. Overriding a SetOperator handler therefore changes all four
        /// at once.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 554, VisitorRequest.Visit)]
        protected virtual void VisitExcept(SqlExcept node, TContext ctx) {
            // To treat Except differently from the other set operators, override this method. Call
            // base only if the shared SetOperator step should still run.
            VisitSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren for Except forwards to BeforeChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 554, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExcept(SqlExcept node, TContext ctx) {
            BeforeChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren for Except forwards to AfterChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 554, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExcept(SqlExcept node, TContext ctx) {
            AfterChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// EnterNode for Except forwards to EnterNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 554, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExcept(SqlExcept node, TContext ctx) {
            EnterNodeSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// ExitNode for Except forwards to ExitNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 554, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExcept(SqlExcept node, TContext ctx) {
            ExitNodeSetOperator((SqlSetOperator)node, ctx);
        }
        #endregion // Except Handlers
        #region Intersect Handlers
        
        
        /// <summary>
        /// Intersect, number 555, has the same five-request mapping to SetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 555, VisitorRequest.Visit)]
        protected virtual void VisitIntersect(SqlIntersect node, TContext ctx) {
            // Visit passes the node on as SqlSetOperator.
            VisitSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 555, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntersect(SqlIntersect node, TContext ctx) {
            BeforeChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 555, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntersect(SqlIntersect node, TContext ctx) {
            AfterChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 555, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntersect(SqlIntersect node, TContext ctx) {
            EnterNodeSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 555, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntersect(SqlIntersect node, TContext ctx) {
            ExitNodeSetOperator((SqlSetOperator)node, ctx);
        }
        #endregion // Intersect Handlers
        #region MinusSet Handlers
        
        
        /// <summary>
        /// MinusSet, number 556, is a separate kind from Except, with its own number, but it
        /// reaches the same SetOperator handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 556, VisitorRequest.Visit)]
        protected virtual void VisitMinusSet(SqlMinusSet node, TContext ctx) {
            // Visit passes the node on as SqlSetOperator.
            VisitSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 556, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinusSet(SqlMinusSet node, TContext ctx) {
            BeforeChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 556, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinusSet(SqlMinusSet node, TContext ctx) {
            AfterChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 556, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinusSet(SqlMinusSet node, TContext ctx) {
            EnterNodeSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 556, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinusSet(SqlMinusSet node, TContext ctx) {
            ExitNodeSetOperator((SqlSetOperator)node, ctx);
        }
        #endregion // MinusSet Handlers
        #region Union Handlers
        
        
        /// <summary>
        /// Union, number 557, is the fourth set-operator kind here, mapped request for request onto
        /// SetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 557, VisitorRequest.Visit)]
        protected virtual void VisitUnion(SqlUnion node, TContext ctx) {
            // Visit passes the node on as SqlSetOperator.
            VisitSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 557, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnion(SqlUnion node, TContext ctx) {
            BeforeChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 557, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnion(SqlUnion node, TContext ctx) {
            AfterChildrenSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 557, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnion(SqlUnion node, TContext ctx) {
            EnterNodeSetOperator((SqlSetOperator)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeSetOperator.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 557, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnion(SqlUnion node, TContext ctx) {
            ExitNodeSetOperator((SqlSetOperator)node, ctx);
        }
        #endregion // Union Handlers
        #region LimitClause Handlers
        
        
        /// <summary>
        /// LimitClause, number 558, forwards to the SelectBodyClause handlers. It is handled as one
        /// more clause of a select body unless overridden here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 558, VisitorRequest.Visit)]
        protected virtual void VisitLimitClause(SqlLimitClause node, TContext ctx) {
            // Visit passes the node on as SqlSelectBodyClause.
            VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenSelectBodyClause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 558, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLimitClause(SqlLimitClause node, TContext ctx) {
            BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        
        /// <summary>
        /// AfterChildren forwards to AfterChildrenSelectBodyClause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 558, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLimitClause(SqlLimitClause node, TContext ctx) {
            AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        
        /// <summary>
        /// EnterNode forwards to EnterNodeSelectBodyClause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 558, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLimitClause(SqlLimitClause node, TContext ctx) {
            EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        
        /// <summary>
        /// ExitNode forwards to ExitNodeSelectBodyClause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 558, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLimitClause(SqlLimitClause node, TContext ctx) {
            ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
        }
        #endregion // LimitClause Handlers
        #region NestedQuery Handlers
        
        
        /// <summary>
        /// NestedQuery, number 559, has two handlers in this region, Visit and BeforeChildren, and
        /// both forward to the SetQuery handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 559, VisitorRequest.Visit)]
        protected virtual void VisitNestedQuery(SqlNestedQuery node, TContext ctx) {
            // The cast to SqlSetQuery means a nested query gets the same Visit handling as the
            // general set-query kind by default.
            VisitSetQuery((SqlSetQuery)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenSetQuery with the unchanged context, like every
        /// other handler in this file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 559, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNestedQuery(SqlNestedQuery node, TContext ctx) {
            BeforeChildrenSetQuery((SqlSetQuery)node, ctx);
        }
        #endregion // NestedQuery Handlers
    }
}
