/*
 * Abstract bases for Oracle transformation delegates; they add no members and only narrow the
 * constraints so the delegator is an AST class and the context supports both postfix
 * transformation and assessment, with the second variant also taking a struct local context.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common.Delegates;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraBaseTransformAstDelegate<TDelegator, TContext> : BasePostfixTransformAstDelegate<TDelegator, TContext>
            where TDelegator : class, IAst
            where TContext : IPostfixTransformContext, IAssessmentContext
    {
    }
    public abstract class OraBaseTransformAstDelegate<TDelegator, TContext, TLocalContext> : BasePostfixTransformAstDelegate<TDelegator, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TContext : IPostfixTransformContext, IAssessmentContext
        where TLocalContext : struct
    {
    }
}
