/*
 * Looks up an inverter in a supplied token map after trimming and upper-casing the function name,
 * so " abs " finds the "ABS" entry. Unknown names yield null.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class InvertibleOperationResolver : IInvertibleOperationResolver
{
    private readonly IReadOnlyDictionary<string, IInvertibleOperation> _operationsByToken;

    public InvertibleOperationResolver(IReadOnlyDictionary<string, IInvertibleOperation> operationsByToken)
    {
        _operationsByToken = operationsByToken;
    }

    public IInvertibleOperation? Resolve(string fn)
    {
        return _operationsByToken.TryGetValue(fn.Trim().ToUpperInvariant(), out var operation)
            ? operation
            : null;
    }
}
