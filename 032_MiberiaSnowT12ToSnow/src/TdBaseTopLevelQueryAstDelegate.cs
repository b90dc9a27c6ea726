namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common.Replacers;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Define a base class to simplify a one-step replace operation for top level queries.
    /// </summary>
    public abstract class TdBaseTopLevelQueryAstDelegate<TDelegator, TResult> :
        TopLevelQueryReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext>
        where TDelegator : class, ISqlTopLevelStatement
        where TResult : class, ICompound
    {
        /// <summary>
        /// Process the current node only if the context above it is valid.
        /// </summary>
        /// <param name="node">Current node to transform.</param>
        /// <param name="context">Context to obtain the local state.</param>
        /// <returns>Returns true is the transformation process can start.</returns>
        protected override bool IsApplicable(TDelegator node, T12ToSnowReplacerContext context)
        {
            // Statements that failed to parse are never transformed by these delegates.
            return !node.IsError;
        }

        /// <summary>
        /// Perform actions after having visited the node's children.
        /// </summary>
        /// <param name="node">The node that was visited</param>
        /// <param name="ctx">The transformation context.</param>
        protected override void AfterChildren(TDelegator node, T12ToSnowReplacerContext ctx)
        {
            // The known table names are cleared only when the node counts as a top-level unit, so
            // names collected inside nested statements carry over until their enclosing top-level
            // statement ends.
            if (CodeUnitValidator.ShouldCountAsTopLevel(node, ctx))
            {
                ctx.KnownTableNames.Clear();
            }

            // The clearing happens before the base AfterChildren runs, so the base processing
            // already sees an empty list.
            base.AfterChildren(node, ctx);
        }
    }

    /// <summary>
    /// Define a base class to simplify a one-step replace operation for top level queries.
    /// </summary>
    /// <typeparam name="TDelegator">The type of node being converted.</typeparam>
    /// <typeparam name="TResult">The type of the new node being created.</typeparam>
    /// <typeparam name="TLocalContext">The local context structure (locals per transformation cycle).</typeparam>
    public abstract class TdBaseTopLevelQueryAstDelegate<TDelegator, TResult, TLocalContext> :
        TopLevelQueryReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext, TLocalContext>
        where TDelegator : class, ISqlTopLevelStatement
        where TResult : class, ICompound
        where TLocalContext : struct
    {
        protected static TdEmit Td => TdEmit.Instance;

        protected override bool IsApplicable(TDelegator node, T12ToSnowReplacerContext context, out TLocalContext localCtx)
        {
            // The local context always starts out at its default value for each node.
            localCtx = default;
            return !node.IsError;
        }

        protected override void AfterChildren(TDelegator node, T12ToSnowReplacerContext ctx, ref TLocalContext localCtx)
        {
            if (CodeUnitValidator.ShouldCountAsTopLevel(node, ctx))
            {
                ctx.KnownTableNames.Clear();
            }

            base.AfterChildren(node, ctx, ref localCtx);
        }
    }
}
