#nullable disable

using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region SqlOverExpression Implementation

        /// <summary>
        ///   Leaves the node <see cref="SqlOverExpression"/>
        /// </summary>
        [DelegateRequest(0, 255, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverExpression(SqlOverExpression node, TContext ctx)
        {
            // Enter and exit both go to Compound here. Keep them on the same chain so that state
            // opened on enter is closed on exit.
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region SqlOverlayFunction Implementation

        /// <summary>
        ///   Visits a <see cref="SqlOverlayFunction"/>
        /// </summary>
        [DelegateRequest(0, 256, VisitorRequest.Visit)]
        protected virtual void VisitOverlayFunction(SqlOverlayFunction node, TContext ctx)
        {
            // Overlay is treated as a string value function. An override of the
            // StringValueFunctionExpr hooks also applies here, as it does to TRIM.
            VisitStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlOverlayFunction"/>
        /// </summary>
        [DelegateRequest(0, 256, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverlayFunction(SqlOverlayFunction node, TContext ctx)
        {
            BeforeChildrenStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlOverlayFunction"/>
        /// </summary>
        [DelegateRequest(0, 256, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverlayFunction(SqlOverlayFunction node, TContext ctx)
        {
            AfterChildrenStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlOverlayFunction"/>
        /// </summary>
        [DelegateRequest(0, 256, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverlayFunction(SqlOverlayFunction node, TContext ctx)
        {
            EnterNodeStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlOverlayFunction"/>
        /// </summary>
        [DelegateRequest(0, 256, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverlayFunction(SqlOverlayFunction node, TContext ctx)
        {
            ExitNodeStringValueFunctionExpr(node, ctx);
        }

        #endregion
        #region SqlOverlayUsingExpression Implementation

        /// <summary>
        ///   Visits a <see cref="SqlOverlayUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 257, VisitorRequest.Visit)]
        protected virtual void VisitOverlayUsingExpression(SqlOverlayUsingExpression node, TContext ctx)
        {
            // A USING clause inside OVERLAY is a compound node, not an expression. Expr hooks do
            // not see it. The Compound hooks do.
            VisitCompound(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlOverlayUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 257, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverlayUsingExpression(SqlOverlayUsingExpression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlOverlayUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 257, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverlayUsingExpression(SqlOverlayUsingExpression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlOverlayUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 257, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverlayUsingExpression(SqlOverlayUsingExpression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlOverlayUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 257, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverlayUsingExpression(SqlOverlayUsingExpression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region SqlParenthesizedExpr Implementation

        /// <summary>
        ///   Visits a <see cref="SqlParenthesizedExpr"/>
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedExpr(SqlParenthesizedExpr node, TContext ctx)
        {
            // Parentheses forward to the general Expr hooks. A subclass that wants to see through
            // them must override this hook and still visit the children.
            VisitExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlParenthesizedExpr"/>
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedExpr(SqlParenthesizedExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlParenthesizedExpr"/>
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedExpr(SqlParenthesizedExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlParenthesizedExpr"/>
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedExpr(SqlParenthesizedExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlParenthesizedExpr"/>
        /// </summary>
        [DelegateRequest(0, 258, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedExpr(SqlParenthesizedExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        #endregion
        #region SqlPositionExpression Implementation

        /// <summary>
        ///   Visits a <see cref="SqlPositionExpression"/>
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.Visit)]
        protected virtual void VisitPositionExpression(SqlPositionExpression node, TContext ctx)
        {
            // This forwards to the general Expr hooks. Overriding VisitExpr therefore affects
            // POSITION unless this method is overridden as well.
            VisitExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlPositionExpression"/>
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPositionExpression(SqlPositionExpression node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlPositionExpression"/>
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPositionExpression(SqlPositionExpression node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlPositionExpression"/>
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePositionExpression(SqlPositionExpression node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlPositionExpression"/>
        /// </summary>
        [DelegateRequest(0, 259, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePositionExpression(SqlPositionExpression node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        #endregion
        #region SqlQualifiedNameExpr Implementation

        /// <summary>
        ///   Visits a <see cref="SqlQualifiedNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.Visit)]
        protected virtual void VisitQualifiedNameExpr(SqlQualifiedNameExpr node, TContext ctx)
        {
            // This forwards to the QualifiedNameExprBase hooks, not straight to Expr. Any step
            // shared by all qualified names belongs in the Base hooks.
            VisitQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlQualifiedNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQualifiedNameExpr(SqlQualifiedNameExpr node, TContext ctx)
        {
            // This forwards to the Base chain. An override that does not call this skips every
            // general before-children hook above it.
            BeforeChildrenQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlQualifiedNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQualifiedNameExpr(SqlQualifiedNameExpr node, TContext ctx)
        {
            // This forwards to the Base chain. An override must call this to keep the general
            // after-children handling.
            AfterChildrenQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlQualifiedNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQualifiedNameExpr(SqlQualifiedNameExpr node, TContext ctx)
        {
            // Enter and exit both use the Base chain, so state pushed in a general enter hook is
            // popped by its matching exit.
            EnterNodeQualifiedNameExprBase(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlQualifiedNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 260, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQualifiedNameExpr(SqlQualifiedNameExpr node, TContext ctx)
        {
            // This must stay on the same chain as the enter hook, or paired enter and exit state
            // in a general hook goes unbalanced.
            ExitNodeQualifiedNameExprBase(node, ctx);
        }

        #endregion
        #region SqlRowValueExpressionLiteral Implementation

        /// <summary>
        ///   Visits a <see cref="SqlRowValueExpressionLiteral"/>
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.Visit)]
        protected virtual void VisitRowValueExpressionLiteral(SqlRowValueExpressionLiteral node, TContext ctx)
        {
            // A row value literal forwards to the RowValueExpression hooks. Overriding those also
            // covers this literal unless this method is overridden to stop it.
            VisitRowValueExpression(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlRowValueExpressionLiteral"/>
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowValueExpressionLiteral(SqlRowValueExpressionLiteral node, TContext ctx)
        {
            BeforeChildrenRowValueExpression(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlRowValueExpressionLiteral"/>
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowValueExpressionLiteral(SqlRowValueExpressionLiteral node, TContext ctx)
        {
            AfterChildrenRowValueExpression(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlRowValueExpressionLiteral"/>
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowValueExpressionLiteral(SqlRowValueExpressionLiteral node, TContext ctx)
        {
            EnterNodeRowValueExpression(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlRowValueExpressionLiteral"/>
        /// </summary>
        [DelegateRequest(0, 261, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowValueExpressionLiteral(SqlRowValueExpressionLiteral node, TContext ctx)
        {
            ExitNodeRowValueExpression(node, ctx);
        }

        #endregion
        #region SqlSimpleExpression Implementation

        /// <summary>
        ///   Visits a <see cref="SqlSimpleExpression"/>
        /// </summary>
        [DelegateRequest(0, 963, VisitorRequest.Visit)]
        protected virtual void VisitSimpleExpression(SqlSimpleExpression node, TContext ctx)
        {
            // A simple expression is handed to the Keyword hooks, not to an expression hook. Code
            // that overrides VisitExpr therefore never sees this node by default. Override
            // VisitKeyword or this method to reach it. Its request number, 963, sits apart from
            // the numbers of its neighbours. Keep it as it stands, because all five hooks of this
            // kind share it.
            VisitKeyword(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlSimpleExpression"/>
        /// </summary>
        [DelegateRequest(0, 963, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleExpression(SqlSimpleExpression node, TContext ctx)
        {
            // Like the Visit hook, this goes to the Keyword chain and not to the Expr chain. An
            // override of BeforeChildrenExpr does not run for simple expressions.
            BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlSimpleExpression"/>
        /// </summary>
        [DelegateRequest(0, 963, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleExpression(SqlSimpleExpression node, TContext ctx)
        {
            // This goes to the Keyword chain. Overriding AfterChildrenExpr does not cover this
            // node kind.
            AfterChildrenKeyword(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlSimpleExpression"/>
        /// </summary>
        [DelegateRequest(0, 963, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleExpression(SqlSimpleExpression node, TContext ctx)
        {
            // This goes to the Keyword chain. Entering a simple expression never reaches
            // EnterNodeExpr unless EnterNodeKeyword forwards there itself.
            EnterNodeKeyword(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlSimpleExpression"/>
        /// </summary>
        [DelegateRequest(0, 963, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleExpression(SqlSimpleExpression node, TContext ctx)
        {
            // This goes to the Keyword chain, matching the other four hooks of this kind. If one
            // hook is moved to another chain, enter and exit will fall into different general
            // hooks.
            ExitNodeKeyword(node, ctx);
        }

        #endregion
        #region SqlSingleNameExpr Implementation

        /// <summary>
        ///   Visits a <see cref="SqlSingleNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.Visit)]
        protected virtual void VisitSingleNameExpr(SqlSingleNameExpr node, TContext ctx)
        {
            // A single name forwards to the ExprName hooks. Logic meant for every name expression
            // belongs there, not in this method.
            VisitExprName(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlSingleNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSingleNameExpr(SqlSingleNameExpr node, TContext ctx)
        {
            // This forwards to the ExprName chain. Skipping this call in an override drops the
            // general handling for this node.
            BeforeChildrenExprName(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlSingleNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSingleNameExpr(SqlSingleNameExpr node, TContext ctx)
        {
            // This forwards to the ExprName chain, as the other hooks of this kind do.
            AfterChildrenExprName(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlSingleNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSingleNameExpr(SqlSingleNameExpr node, TContext ctx)
        {
            // Enter and exit both go to ExprName, so paired work done there stays balanced.
            EnterNodeExprName(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlSingleNameExpr"/>
        /// </summary>
        [DelegateRequest(0, 262, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSingleNameExpr(SqlSingleNameExpr node, TContext ctx)
        {
            // This must stay on the ExprName chain, matching the enter hook.
            ExitNodeExprName(node, ctx);
        }

        #endregion
        #region SqlTreatExpr Implementation

        /// <summary>
        ///   Visits a <see cref="SqlTreatExpr"/>
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.Visit)]
        protected virtual void VisitTreatExpr(SqlTreatExpr node, TContext ctx)
        {
            // This forwards to the general Expr hooks, like the other expression kinds in this
            // file.
            VisitExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlTreatExpr"/>
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTreatExpr(SqlTreatExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlTreatExpr"/>
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTreatExpr(SqlTreatExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlTreatExpr"/>
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTreatExpr(SqlTreatExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlTreatExpr"/>
        /// </summary>
        [DelegateRequest(0, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTreatExpr(SqlTreatExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        #endregion
        #region SqlTrimFunction Implementation

        /// <summary>
        ///   Visits a <see cref="SqlTrimFunction"/>
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.Visit)]
        protected virtual void VisitTrimFunction(SqlTrimFunction node, TContext ctx)
        {
            // TRIM shares the StringValueFunctionExpr chain with OVERLAY. A change to that general
            // hook affects both.
            VisitStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlTrimFunction"/>
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimFunction(SqlTrimFunction node, TContext ctx)
        {
            BeforeChildrenStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlTrimFunction"/>
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimFunction(SqlTrimFunction node, TContext ctx)
        {
            AfterChildrenStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlTrimFunction"/>
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimFunction(SqlTrimFunction node, TContext ctx)
        {
            EnterNodeStringValueFunctionExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlTrimFunction"/>
        /// </summary>
        [DelegateRequest(0, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimFunction(SqlTrimFunction node, TContext ctx)
        {
            ExitNodeStringValueFunctionExpr(node, ctx);
        }

        #endregion
        #region SqlTrimOperands Implementation

        /// <summary>
        ///   Visits a <see cref="SqlTrimOperands"/>
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.Visit)]
        protected virtual void VisitTrimOperands(SqlTrimOperands node, TContext ctx)
        {
            // Trim operands forward to Compound, not Expr. Overriding Expr hooks does not reach
            // them.
            VisitCompound(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlTrimOperands"/>
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimOperands(SqlTrimOperands node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlTrimOperands"/>
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimOperands(SqlTrimOperands node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlTrimOperands"/>
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimOperands(SqlTrimOperands node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlTrimOperands"/>
        /// </summary>
        [DelegateRequest(0, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimOperands(SqlTrimOperands node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region SqlTrimOperandsSpec Implementation

        /// <summary>
        ///   Visits a <see cref="SqlTrimOperandsSpec"/>
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.Visit)]
        protected virtual void VisitTrimOperandsSpec(SqlTrimOperandsSpec node, TContext ctx)
        {
            // This forwards to Compound, like the trim operands node above it.
            VisitCompound(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlTrimOperandsSpec"/>
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimOperandsSpec(SqlTrimOperandsSpec node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlTrimOperandsSpec"/>
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimOperandsSpec(SqlTrimOperandsSpec node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlTrimOperandsSpec"/>
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimOperandsSpec(SqlTrimOperandsSpec node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlTrimOperandsSpec"/>
        /// </summary>
        [DelegateRequest(0, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimOperandsSpec(SqlTrimOperandsSpec node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region SqlLeadingTrimSpecification Implementation

        /// <summary>
        ///   Visits a <see cref="SqlLeadingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.Visit)]
        protected virtual void VisitLeadingTrimSpecification(SqlLeadingTrimSpecification node, TContext ctx)
        {
            // All three trim specifications, leading, trailing and both, funnel into the
            // TrimSpecification hooks. Handle the shared case there and override this only for
            // leading.
            VisitTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlLeadingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLeadingTrimSpecification(SqlLeadingTrimSpecification node, TContext ctx)
        {
            BeforeChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlLeadingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLeadingTrimSpecification(SqlLeadingTrimSpecification node, TContext ctx)
        {
            AfterChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlLeadingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLeadingTrimSpecification(SqlLeadingTrimSpecification node, TContext ctx)
        {
            EnterNodeTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlLeadingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLeadingTrimSpecification(SqlLeadingTrimSpecification node, TContext ctx)
        {
            ExitNodeTrimSpecification(node, ctx);
        }

        #endregion
        #region SqlTrailingTrimSpecification Implementation

        /// <summary>
        ///   Visits a <see cref="SqlTrailingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.Visit)]
        protected virtual void VisitTrailingTrimSpecification(SqlTrailingTrimSpecification node, TContext ctx)
        {
            // This funnels into the TrimSpecification chain, as the other trim specifications do.
            VisitTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlTrailingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrailingTrimSpecification(SqlTrailingTrimSpecification node, TContext ctx)
        {
            BeforeChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlTrailingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrailingTrimSpecification(SqlTrailingTrimSpecification node, TContext ctx)
        {
            AfterChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlTrailingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrailingTrimSpecification(SqlTrailingTrimSpecification node, TContext ctx)
        {
            EnterNodeTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlTrailingTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 268, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrailingTrimSpecification(SqlTrailingTrimSpecification node, TContext ctx)
        {
            ExitNodeTrimSpecification(node, ctx);
        }

        #endregion
        #region SqlBothTrimSpecification Implementation

        /// <summary>
        ///   Visits a <see cref="SqlBothTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.Visit)]
        protected virtual void VisitBothTrimSpecification(SqlBothTrimSpecification node, TContext ctx)
        {
            // This funnels into the TrimSpecification chain, as the other trim specifications do.
            VisitTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlBothTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBothTrimSpecification(SqlBothTrimSpecification node, TContext ctx)
        {
            BeforeChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlBothTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBothTrimSpecification(SqlBothTrimSpecification node, TContext ctx)
        {
            AfterChildrenTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlBothTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBothTrimSpecification(SqlBothTrimSpecification node, TContext ctx)
        {
            EnterNodeTrimSpecification(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlBothTrimSpecification"/>
        /// </summary>
        [DelegateRequest(0, 269, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBothTrimSpecification(SqlBothTrimSpecification node, TContext ctx)
        {
            ExitNodeTrimSpecification(node, ctx);
        }

        #endregion
        #region SqlUnnestFunction Implementation

        /// <summary>
        ///   Visits a <see cref="SqlUnnestFunction"/>
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.Visit)]
        protected virtual void VisitUnnestFunction(SqlUnnestFunction node, TContext ctx)
        {
            // UNNEST is routed as a plain expression, not as a string value function.
            VisitExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlUnnestFunction"/>
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnnestFunction(SqlUnnestFunction node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlUnnestFunction"/>
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnnestFunction(SqlUnnestFunction node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlUnnestFunction"/>
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnnestFunction(SqlUnnestFunction node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlUnnestFunction"/>
        /// </summary>
        [DelegateRequest(0, 270, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnnestFunction(SqlUnnestFunction node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        #endregion
        #region SqlUsingExpression Implementation

        /// <summary>
        ///   Visits a <see cref="SqlUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.Visit)]
        protected virtual void VisitUsingExpression(SqlUsingExpression node, TContext ctx)
        {
            // A using expression forwards to Compound, not Expr.
            VisitCompound(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingExpression(SqlUsingExpression node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingExpression(SqlUsingExpression node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingExpression(SqlUsingExpression node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlUsingExpression"/>
        /// </summary>
        [DelegateRequest(0, 271, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingExpression(SqlUsingExpression node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion
        #region SqlValueExpressionInterval Implementation

        /// <summary>
        ///   Visits a <see cref="SqlValueExpressionInterval"/>
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.Visit)]
        protected virtual void VisitValueExpressionInterval(SqlValueExpressionInterval node, TContext ctx)
        {
            // An interval value expression forwards to the Expr hooks.
            VisitExpr(node, ctx);
        }

        /// <summary>
        ///   Prepares the visiting for <see cref="SqlValueExpressionInterval"/>
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValueExpressionInterval(SqlValueExpressionInterval node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Complete the visiting for <see cref="SqlValueExpressionInterval"/>
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValueExpressionInterval(SqlValueExpressionInterval node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        ///   Enters the node <see cref="SqlValueExpressionInterval"/>
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValueExpressionInterval(SqlValueExpressionInterval node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        ///   Leaves the node <see cref="SqlValueExpressionInterval"/>
        /// </summary>
        [DelegateRequest(0, 272, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValueExpressionInterval(SqlValueExpressionInterval node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        #endregion
        #region Unimplemented Elements
        #region SqlCursorFetchOrientation Implementation

        /// <summary>
        ///   Visits a <see cref="SqlCursorFetchOrientation"/>
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.Visit)]
        protected virtual void VisitCursorFetchOrientation(SqlCursorFetchOrientation node, TContext ctx)
        {
            // Only the Visit hook is declared for this kind, so the other requests have no handler
            // of their own here. An override of this method replaces the Compound fallback for
            // this node kind only.
            VisitCompound(node, ctx);
        }

        #endregion
        #endregion
    }
}
