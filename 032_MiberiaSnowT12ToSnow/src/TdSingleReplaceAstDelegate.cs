using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;


namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Convenience abstract class for transformations which 
    /// replaces one node type with another. Works top down. 
    /// 
    /// </summary>
    /// <typeparam name="TDelegator">TD Node type that is going to be replaced</typeparam>
    /// <typeparam name="TResult">EMIT Node type</typeparam>
    /// <typeparam name="TContext">A <see cref="ReplacerContext"/> containing all the methods needed by the transformation tool.</typeparam>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S3881:\"IDisposable\" should be implemented correctly", Justification = "Generated file")]
    public abstract class TdSingleReplaceAstDelegate<TDelegator, TResult, TContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
    {
        /// <summary>
        /// Gets the emitter for TD nodes.
        /// </summary>
        protected static TdEmit Td => TdEmit.Instance;

        /// <inheritdoc />
        protected override bool IsApplicable(TDelegator node, TContext context)
            => !((ICompound)node).IsError;
    }

    /// <summary>
    /// The same replacement with the Teradata-to-Snowflake replacer context, which the replacers that name only
    /// their node types use.
    /// </summary>
    public abstract class TdSingleReplaceAstDelegate<TDelegator, TResult> : TdSingleReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
    {
    }


    /// <summary>
    /// Convenience abstract class for transformations which 
    /// replaces one node type with another. Works top down. 
    /// 
    /// TLocalContext is a type used to keep analysis information between
    /// this <see cref="IsApplicable(TDelegator, TContext, out TLocalContext)"/>
    /// and <see cref="ReplaceNode"/>.t
    /// </summary>
    /// <typeparam name="TDelegator">TD Node type that is going to be replaced</typeparam>
    /// <typeparam name="TResult">SnowSql Node type</typeparam>
    /// <typeparam name="TContext">A <see cref="ReplacerContext"/> containing all the methods needed by the transformation tool.</typeparam>
    /// <typeparam name="TLocalContext">A value-type structure containing premade analyisis properties of the node <typeparamref name="TDelegator"/>
    /// that must be used in the actual node replace in <see cref="ReplaceNode"/>.</typeparam>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S3881:\"IDisposable\" should be implemented correctly", Justification = "Base class from reference project or library.")]
    public abstract class TdSingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ISymbolResolverContext, ILocationContext
        where TLocalContext : struct
    {
        /// <summary>
        /// Gets the emitter for TD nodes.
        /// </summary>
        protected static TdEmit Td => TdEmit.Instance;

        /// <inheritdoc />
        protected override bool IsApplicable(TDelegator node, TContext context, out TLocalContext localCtx)
        {
            // The local context starts empty here; subclasses that override this method fill it
            // before ReplaceNode reads it.
            localCtx = default;
            // Nodes that failed to parse are never replaced, and this cast requires every
            // TDelegator to implement ICompound.
            return !((ICompound)node).IsError;
        }
    }
}
