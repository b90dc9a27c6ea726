using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Dispatches CTE transformation to the appropriate handler.
/// </summary>
public sealed class CteTransformationDispatcher
{
    private readonly List<ICteTransformationHandler> handlers;

    /// <summary>
    /// Initializes a new instance of the <see cref="CteTransformationDispatcher"/> class.
    /// </summary>
    /// <param name="handlers">All candidate handlers; the first one that reports it applies will be used.</param>
    public CteTransformationDispatcher(IEnumerable<ICteTransformationHandler> handlers)
    {
        ArgumentNullException.ThrowIfNull(handlers);
        // The list is copied once, so later changes to the caller's sequence do not alter handler
        // order; earlier handlers win when several apply.
        this.handlers = handlers.ToList();
    }

    /// <summary>
    /// Transforms a single CTE using the first applicable handler.
    /// </summary>
    /// <param name="cte">The CTE to transform.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns>The transformed CTE, or the original one if no handler applied.</returns>
    public SqlCommonTableExpression Transform(SqlCommonTableExpression cte, CteTransformationContext context)
    {
        ArgumentNullException.ThrowIfNull(cte);
        ArgumentNullException.ThrowIfNull(context);

        // First match wins and no handler runs after it, so a more specific handler must be listed
        // before a general one.
        foreach (var handler in handlers)
        {
            if (handler.IsApplicable(cte, context))
            {
                return handler.Apply(cte, context);
            }
        }

        // With no applicable handler the same instance comes back unchanged, so callers can
        // compare by reference to detect a no-op.
        return cte;
    }

    /// <summary>
    /// Transforms a collection of CTEs with their respective contexts.
    /// </summary>
    /// <param name="ctesWithContexts">The CTEs paired with their contexts.</param>
    /// <returns>Transformed CTEs preserving the original order.</returns>
    public List<SqlCommonTableExpression> TransformAll(IEnumerable<(SqlCommonTableExpression Cte, CteTransformationContext Context)> ctesWithContexts)
    {
        ArgumentNullException.ThrowIfNull(ctesWithContexts);

        // ToList forces every transform now; a lazy Select would rerun handlers on each
        // enumeration.
        return ctesWithContexts.Select(pair => Transform(pair.Cte, pair.Context)).ToList();
    }
}
