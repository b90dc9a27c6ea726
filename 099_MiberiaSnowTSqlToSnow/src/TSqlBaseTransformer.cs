/*
 * Provides abstract transformer bases for T-SQL delegates, in two forms: one with only a global
 * context and one that adds a struct local context. Both require the context to support prefix
 * transforms and assessment. They give subclasses static emitter singletons for building new AST
 * nodes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.TSqlToSnow
{
    public abstract class TSqlBaseTransformer<TDelegator, TContext> : BaseTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext
    {
        protected TSqlBaseTransformer()
        {
        }
        /// <summary>
        /// These are static and shared by every subclass instance, and each one is read from its
        /// emitter's Instance property.
        /// </summary>
        protected static readonly SfEmit Sf = SfEmit.Instance;
        protected static readonly SqlEmit Sql = SqlEmit.Instance;
        protected static readonly TSqlEmit TSql = TSqlEmit.Instance;
    }

    /// <summary>
    /// This variant adds a per-node local context, TLocalCtx, which must be a value type. It
    /// exposes only the T-SQL emitter.
    /// </summary>
    public abstract class TSqlBaseTransformer<TDelegator, TContext, TLocalCtx> : BaseTransformAstDelegate<TDelegator, TContext, TLocalCtx>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext
        where TLocalCtx : struct
    {
        protected TSqlBaseTransformer()
        {
        }
        protected static readonly TSqlEmit TSql = TSqlEmit.Instance;
    }
}
