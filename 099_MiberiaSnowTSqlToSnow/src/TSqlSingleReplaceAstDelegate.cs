using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;

using TSql = Miberia.Transact.Sql.Ast.TSqlEmit;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Abstract base class for single-node AST delegates in TSql-to-Snowflake transformations.
/// </summary>
/// <typeparam name="TDelegator">The type of node being processed by this delegate.</typeparam>
/// <typeparam name="TResult">The resulting node type after transformation.</typeparam>
/// <typeparam name="TContext">The context used for TSql-to-Snowflake replacement operations.</typeparam>
public abstract class TSqlSingleReplaceAstDelegate<TDelegator, TResult, TContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
{
    /// <summary>
    /// Shared emitter singletons so derived replacers can build T-SQL and script nodes without
    /// qualifying the instance.
    /// </summary>
    protected static TSqlEmit TSql => TSqlEmit.Instance;
    /// <summary>
    /// Script-level counterpart of TSql, used for statement wrappers and terminations.
    /// </summary>
    protected static TSqlsEmit TSqls => TSqlsEmit.Instance;
}

/// <summary>
/// A specialized abstract AST delegate for converting SQL Server (TSql) nodes to SnowFlake (Snow) nodes.
/// </summary>
/// <typeparam name="TDelegator">The AST node type this delegate processes.</typeparam>
/// <typeparam name="TResult">The node type resulting from this replacement operation.</typeparam>
/// <typeparam name="TContext">The TSql to Snow transformation context type.</typeparam>
/// <typeparam name="TLocalContext">The local context type for this specific delegate.</typeparam>
public abstract class TSqlSingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext
    where TLocalContext : struct
{
}
