using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Base delegate provider for visiting Scala AST nodes.
    /// This provider facilitates the visiting of SCL_{Type} nodes using context objects.
    /// </summary>
    /// <typeparam name="TContext">The type of context object used during visiting.</typeparam>
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Exit delegate for the SCL_WhileExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWhileExpr1(SclWhileExpr1 node, TContext ctx)
        {
            // A while node answers its exit step with the general Expr1 exit handler. Overriding
            // ExitNodeExpr1 therefore also changes how while nodes exit, unless this method is
            // overridden as well.
            ExitNodeExpr1(node, ctx);
        }

        /// <summary>
        /// Visit delegate for the SCL_CatchClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitCatchClause(SclCatchClause node, TContext ctx)
        {
            // A catch clause has no visit logic of its own, so it falls through to VisitCompound.
            // An override of VisitCompound reaches catch clauses too, and an override here
            // intercepts only catch clauses.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_CatchClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCatchClause(SclCatchClause node, TContext ctx)
        {
            // The before-children step of a catch clause runs the compound handler. If an override
            // drops this call, any shared compound setup done before the children are walked is
            // skipped for catch clauses only.
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_CatchClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCatchClause(SclCatchClause node, TContext ctx)
        {
            // This pairs with the before-children forward above. If an override keeps one of the
            // pair and drops the other, compound state that is opened before the children and
            // closed after them can be left unbalanced.
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_CatchClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCatchClause(SclCatchClause node, TContext ctx)
        {
            // Entering a catch clause is handled as entering any compound node. An override that
            // needs both its own logic and the shared behaviour should still make this call.
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_CatchClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCatchClause(SclCatchClause node, TContext ctx)
        {
            // Exit mirrors enter. Both forward to the compound handlers, so work started on enter
            // can be completed on exit for catch and finally clauses alike.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_FinallyClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitFinallyClause(SclFinallyClause node, TContext ctx)
        {
            // Finally clauses share the compound route with catch clauses. A change to
            // VisitCompound reaches both kinds, which keeps try handling consistent unless one of
            // them is overridden here.
            VisitCompound(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_FinallyClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFinallyClause(SclFinallyClause node, TContext ctx)
        {
            // This forwards to the compound handler in the same way as the catch clause does, so
            // shared setup before the children runs for finally blocks as well.
            BeforeChildrenCompound(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_FinallyClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFinallyClause(SclFinallyClause node, TContext ctx)
        {
            // This is the after-children counterpart of the call above. Keep the two together when
            // overriding, so any compound pairing stays intact.
            AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_FinallyClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFinallyClause(SclFinallyClause node, TContext ctx)
        {
            // Entering a finally clause runs the compound enter handler. Replacing this method
            // without calling it removes the shared behaviour only for finally clauses.
            EnterNodeCompound(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_FinallyClause rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFinallyClause(SclFinallyClause node, TContext ctx)
        {
            // This closes what EnterNodeCompound opened for this node.
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_TryExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitTryExpr1(SclTryExpr1 node, TContext ctx)
        {
            // A try expression is routed to the Expr1 handlers, the same kind that while
            // expressions use. Its catch and finally clauses are walked through the compound route
            // instead, so one try construct can touch two different general handlers.
            VisitExpr1(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_TryExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryExpr1(SclTryExpr1 node, TContext ctx)
        {
            // This forwards to the Expr1 before-children step. A converter that handles try
            // expressions as a whole can override here without affecting other Expr1 nodes.
            BeforeChildrenExpr1(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_TryExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryExpr1(SclTryExpr1 node, TContext ctx)
        {
            // This matches the before-children forward and keeps Expr1 handling symmetric for try
            // expressions.
            AfterChildrenExpr1(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_TryExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryExpr1(SclTryExpr1 node, TContext ctx)
        {
            // Entering a try expression counts as entering an Expr1 node, unless this method is
            // overridden.
            EnterNodeExpr1(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_TryExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryExpr1(SclTryExpr1 node, TContext ctx)
        {
            // This mirrors EnterNodeTryExpr1, so Expr1 enter and exit stay paired for try
            // expressions.
            ExitNodeExpr1(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_TryClauseBlock rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitTryClauseBlock(SclTryClauseBlock node, TContext ctx)
        {
            // Both try-clause forms, block and expression, meet at VisitTryClause. A converter
            // that treats them alike only needs to override the shared handler.
            VisitTryClause(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_TryClauseBlock rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryClauseBlock(SclTryClauseBlock node, TContext ctx)
        {
            // For the block form, this forwards to the shared try-clause handler before the
            // children are walked.
            BeforeChildrenTryClause(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_TryClauseBlock rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryClauseBlock(SclTryClauseBlock node, TContext ctx)
        {
            // This pairs with BeforeChildrenTryClauseBlock. Keep both calls, or replace both, to
            // keep shared state balanced.
            AfterChildrenTryClause(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_TryClauseBlock rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryClauseBlock(SclTryClauseBlock node, TContext ctx)
        {
            // Entering the block form goes to the shared try-clause enter handler.
            EnterNodeTryClause(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_TryClauseBlock rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryClauseBlock(SclTryClauseBlock node, TContext ctx)
        {
            // This closes the try-clause enter step for the block form.
            ExitNodeTryClause(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_TryClauseExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitTryClauseExpr(SclTryClauseExpr node, TContext ctx)
        {
            // The expression form reaches the same shared handler as the block form. Override this
            // method only when the expression form needs different output.
            VisitTryClause(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_TryClauseExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTryClauseExpr(SclTryClauseExpr node, TContext ctx)
        {
            // This is the same forward as the block form uses, so shared behaviour before the
            // children applies to both.
            BeforeChildrenTryClause(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_TryClauseExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTryClauseExpr(SclTryClauseExpr node, TContext ctx)
        {
            // This is the after-children counterpart for the expression form.
            AfterChildrenTryClause(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_TryClauseExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTryClauseExpr(SclTryClauseExpr node, TContext ctx)
        {
            // Entering the expression form goes to the shared try-clause enter handler.
            EnterNodeTryClause(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_TryClauseExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTryClauseExpr(SclTryClauseExpr node, TContext ctx)
        {
            // This mirrors the enter step for the expression form.
            ExitNodeTryClause(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_ExprLambdaBindings rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitExprLambdaBindings(SclExprLambdaBindings node, TContext ctx)
        {
            // The bindings, id and underscore lambda forms all fall back to the ExprLambda
            // handlers. One override there reaches all three forms.
            VisitExprLambda(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_ExprLambdaBindings rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprLambdaBindings(SclExprLambdaBindings node, TContext ctx)
        {
            // This forwards the bindings form to the general lambda step before its children are
            // walked.
            BeforeChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_ExprLambdaBindings rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprLambdaBindings(SclExprLambdaBindings node, TContext ctx)
        {
            // This pairs with the before-children forward for the bindings form.
            AfterChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_ExprLambdaBindings rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprLambdaBindings(SclExprLambdaBindings node, TContext ctx)
        {
            // Entering a bindings lambda runs the general lambda enter handler.
            EnterNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_ExprLambdaBindings rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprLambdaBindings(SclExprLambdaBindings node, TContext ctx)
        {
            // This closes the lambda enter step for the bindings form.
            ExitNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_ExprLambdaId rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitExprLambdaId(SclExprLambdaId node, TContext ctx)
        {
            // The id form shares the general lambda route. Override here to treat a lambda with a
            // single id separately.
            VisitExprLambda(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_ExprLambdaId rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprLambdaId(SclExprLambdaId node, TContext ctx)
        {
            // This is the before-children forward for the id form.
            BeforeChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_ExprLambdaId rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprLambdaId(SclExprLambdaId node, TContext ctx)
        {
            // This is the after-children forward for the id form. Keep it paired with the
            // before-children forward.
            AfterChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_ExprLambdaId rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprLambdaId(SclExprLambdaId node, TContext ctx)
        {
            // Entering an id lambda runs the general lambda enter handler.
            EnterNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_ExprLambdaId rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprLambdaId(SclExprLambdaId node, TContext ctx)
        {
            // This mirrors the enter step for the id form.
            ExitNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_ExprLambdaUnderscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitExprLambdaUnderscore(SclExprLambdaUnderscore node, TContext ctx)
        {
            // The underscore form also reaches ExprLambda unless it is overridden here.
            VisitExprLambda(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_ExprLambdaUnderscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprLambdaUnderscore(SclExprLambdaUnderscore node, TContext ctx)
        {
            // This is the before-children forward for the underscore form.
            BeforeChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_ExprLambdaUnderscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprLambdaUnderscore(SclExprLambdaUnderscore node, TContext ctx)
        {
            // This is the after-children forward for the underscore form.
            AfterChildrenExprLambda(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_ExprLambdaUnderscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprLambdaUnderscore(SclExprLambdaUnderscore node, TContext ctx)
        {
            // Entering an underscore lambda runs the general lambda enter handler.
            EnterNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_ExprLambdaUnderscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprLambdaUnderscore(SclExprLambdaUnderscore node, TContext ctx)
        {
            // This mirrors the enter step for the underscore form.
            ExitNodeExprLambda(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_ExprExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitExprExpr1(SclExprExpr1 node, TContext ctx)
        {
            // An ExprExpr1 node is routed to the general Expr handlers rather than to the Expr1
            // ones. Overriding an Expr1 handler does not reach this kind.
            VisitExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_ExprExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprExpr1(SclExprExpr1 node, TContext ctx)
        {
            // This forwards ExprExpr1 to the general Expr step before its children are walked.
            BeforeChildrenExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_ExprExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprExpr1(SclExprExpr1 node, TContext ctx)
        {
            // This pairs with the forward above.
            AfterChildrenExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_ExprExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprExpr1(SclExprExpr1 node, TContext ctx)
        {
            // Entering an ExprExpr1 node runs the general Expr enter handler.
            EnterNodeExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_ExprExpr1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprExpr1(SclExprExpr1 node, TContext ctx)
        {
            // This mirrors the enter step.
            ExitNodeExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_GeneratorGuard rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitGeneratorGuard(SclGeneratorGuard node, TContext ctx)
        {
            // Guards and Pattern1 generators share the GeneratorClause handlers. Override here to
            // treat a guard differently from a binding.
            VisitGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_GeneratorGuard rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratorGuard(SclGeneratorGuard node, TContext ctx)
        {
            // This is the before-children forward for guards.
            BeforeChildrenGeneratorClause(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_GeneratorGuard rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratorGuard(SclGeneratorGuard node, TContext ctx)
        {
            // This is the after-children forward for guards.
            AfterChildrenGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_GeneratorGuard rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratorGuard(SclGeneratorGuard node, TContext ctx)
        {
            // Entering a guard runs the shared generator-clause enter handler.
            EnterNodeGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_GeneratorGuard rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratorGuard(SclGeneratorGuard node, TContext ctx)
        {
            // This mirrors the enter step for guards.
            ExitNodeGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_GeneratorPattern1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitGeneratorPattern1(SclGeneratorPattern1 node, TContext ctx)
        {
            // This node kind shares the generator-clause route with guards.
            VisitGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_GeneratorPattern1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratorPattern1(SclGeneratorPattern1 node, TContext ctx)
        {
            // This is the before-children forward for this generator kind.
            BeforeChildrenGeneratorClause(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_GeneratorPattern1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGeneratorPattern1(SclGeneratorPattern1 node, TContext ctx)
        {
            // This is the after-children forward for this generator kind.
            AfterChildrenGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_GeneratorPattern1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGeneratorPattern1(SclGeneratorPattern1 node, TContext ctx)
        {
            // Entering this generator kind runs the shared generator-clause enter handler.
            EnterNodeGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_GeneratorPattern1 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGeneratorPattern1(SclGeneratorPattern1 node, TContext ctx)
        {
            // This mirrors the enter step.
            ExitNodeGeneratorClause(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_BitNot rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitBitNot(SclBitNot node, TContext ctx)
        {
            // All four prefix operators meet at the PrefixOperatorExpr handlers, so code that
            // applies to every prefix operator belongs there. Only operator-specific output should
            // be placed in these per-operator methods.
            VisitPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_BitNot rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitNot(SclBitNot node, TContext ctx)
        {
            BeforeChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_BitNot rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitNot(SclBitNot node, TContext ctx)
        {
            AfterChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_BitNot rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitNot(SclBitNot node, TContext ctx)
        {
            EnterNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_BitNot rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitNot(SclBitNot node, TContext ctx)
        {
            ExitNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Negative rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNegative(SclNegative node, TContext ctx)
        {
            // Negative follows the same shared prefix-operator route as BitNot, Not and Positive.
            VisitPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Negative rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNegative(SclNegative node, TContext ctx)
        {
            BeforeChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Negative rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNegative(SclNegative node, TContext ctx)
        {
            AfterChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_Negative rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNegative(SclNegative node, TContext ctx)
        {
            EnterNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_Negative rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNegative(SclNegative node, TContext ctx)
        {
            ExitNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Not rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitNot(SclNot node, TContext ctx)
        {
            // Not shares the prefix-operator route with the other three operators.
            VisitPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Not rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNot(SclNot node, TContext ctx)
        {
            BeforeChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Not rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNot(SclNot node, TContext ctx)
        {
            AfterChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_Not rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNot(SclNot node, TContext ctx)
        {
            EnterNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_Not rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNot(SclNot node, TContext ctx)
        {
            ExitNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Positive rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPositive(SclPositive node, TContext ctx)
        {
            // Positive shares the prefix-operator route with the other three operators.
            VisitPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Positive rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPositive(SclPositive node, TContext ctx)
        {
            BeforeChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Positive rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPositive(SclPositive node, TContext ctx)
        {
            AfterChildrenPrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_Positive rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePositive(SclPositive node, TContext ctx)
        {
            EnterNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_Positive rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePositive(SclPositive node, TContext ctx)
        {
            ExitNodePrefixOperatorExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_PrefixSimpleExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPrefixSimpleExpr(SclPrefixSimpleExpr node, TContext ctx)
        {
            // A PrefixSimpleExpr node is routed to the PrefixExpr handlers, not to the
            // PrefixOperatorExpr ones used by the operator nodes above.
            VisitPrefixExpr(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_PrefixSimpleExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrefixSimpleExpr(SclPrefixSimpleExpr node, TContext ctx)
        {
            BeforeChildrenPrefixExpr(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_PrefixSimpleExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrefixSimpleExpr(SclPrefixSimpleExpr node, TContext ctx)
        {
            AfterChildrenPrefixExpr(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_PrefixSimpleExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrefixSimpleExpr(SclPrefixSimpleExpr node, TContext ctx)
        {
            EnterNodePrefixExpr(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_PrefixSimpleExpr rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrefixSimpleExpr(SclPrefixSimpleExpr node, TContext ctx)
        {
            ExitNodePrefixExpr(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Pattern1Id rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPattern1Id(SclPattern1Id node, TContext ctx)
        {
            // The Id, Pattern2 and Underscore variants all fall back to the Pattern1 handlers.
            VisitPattern1(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Pattern1Id rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPattern1Id(SclPattern1Id node, TContext ctx)
        {
            BeforeChildrenPattern1(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Pattern1Id rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPattern1Id(SclPattern1Id node, TContext ctx)
        {
            AfterChildrenPattern1(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_Pattern1Id rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePattern1Id(SclPattern1Id node, TContext ctx)
        {
            EnterNodePattern1(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_Pattern1Id rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePattern1Id(SclPattern1Id node, TContext ctx)
        {
            ExitNodePattern1(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Pattern1Pattern2 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPattern1Pattern2(SclPattern1Pattern2 node, TContext ctx)
        {
            // The Pattern2 variant shares the Pattern1 route with the other variants.
            VisitPattern1(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Pattern1Pattern2 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPattern1Pattern2(SclPattern1Pattern2 node, TContext ctx)
        {
            BeforeChildrenPattern1(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Pattern1Pattern2 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPattern1Pattern2(SclPattern1Pattern2 node, TContext ctx)
        {
            AfterChildrenPattern1(node, ctx);
        }
        /// <summary>
        /// Enter delegate for the SCL_Pattern1Pattern2 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.EnterNode)]
        protected virtual void EnterNodePattern1Pattern2(SclPattern1Pattern2 node, TContext ctx)
        {
            EnterNodePattern1(node, ctx);
        }
        /// <summary>
        /// Exit delegate for the SCL_Pattern1Pattern2 rule
        /// </summary>

        [DelegateRequest(VisitorRequest.ExitNode)]
        protected virtual void ExitNodePattern1Pattern2(SclPattern1Pattern2 node, TContext ctx)
        {
            ExitNodePattern1(node, ctx);
        }
        /// <summary>
        /// Visit delegate for the SCL_Pattern1Underscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.Visit)]
        protected virtual void VisitPattern1Underscore(SclPattern1Underscore node, TContext ctx)
        {
            // The underscore variant shares the Pattern1 route for the steps it defines here.
            VisitPattern1(node, ctx);
        }
        /// <summary>
        /// Before children delegate for the SCL_Pattern1Underscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPattern1Underscore(SclPattern1Underscore node, TContext ctx)
        {
            BeforeChildrenPattern1(node, ctx);
        }
        /// <summary>
        /// After children delegate for the SCL_Pattern1Underscore rule
        /// </summary>

        [DelegateRequest(VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPattern1Underscore(SclPattern1Underscore node, TContext ctx)
        {
            AfterChildrenPattern1(node, ctx);
        }
    }
}
