/*
 * Two empty abstract bases over ScopeTransformAstDelegate that add no members. They only constrain
 * the context to the prefix-transform, extensible-delegate, symbol-resolver and assessment
 * interfaces.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdScopeTransformAstDelegate<TDelegator, TContext> : ScopeTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, ICompound
        where TContext : IPrefixTransformContext
                    , IExtensibleAstDelegateContext
                    , ITransformerSymbolResolverContext
                    , IAssessmentContext
    { }

    /// <summary>
    /// This variant also requires the context to derive from SearchState and the local context to
    /// be a value type.
    /// </summary>
    public abstract class TdScopeTransformAstDelegate<TDelegator, TContext, TLocalContext> : ScopeTransformAstDelegate<TDelegator, TContext, TLocalContext>
        where TDelegator : class, ICompound
        where TContext : SearchState
                    , IPrefixTransformContext
                    , IExtensibleAstDelegateContext
                    , ITransformerSymbolResolverContext
                    , IAssessmentContext
        where TLocalContext : struct
    { }
}
