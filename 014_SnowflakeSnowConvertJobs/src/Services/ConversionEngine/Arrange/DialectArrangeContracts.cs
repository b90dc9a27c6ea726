using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine.Arrange;

/// <summary>
/// Split the code of <see cref="InputPath"/> into one file per definition under <see cref="OutputPath"/>.
/// </summary>
public sealed record DialectArrangeRequest(SourceDialect Dialect, string InputPath, string OutputPath);

/// <summary>
/// Splits the code of some dialects in this process, instead of in the engine.
/// </summary>
public interface IDialectArranger
{
    bool Supports(SourceDialect dialect);

    Task<CodeSplitExecutionResult> ArrangeAsync(DialectArrangeRequest request, CancellationToken cancellationToken);
}

/// <summary>
/// Picks the in-process arranger of a dialect, if there is one.
/// </summary>
public interface IDialectArrangerSelector
{
    /// <summary>Null when no in-process arranger supports the dialect (the engine splits it).</summary>
    IDialectArranger? Select(SourceDialect dialect);
}

/// <summary>
/// Selects, among the registered arrangers, the first that supports the dialect.
/// </summary>
public sealed class DialectArrangerSelector(IEnumerable<IDialectArranger> arrangers) : IDialectArrangerSelector
{
    private readonly IReadOnlyList<IDialectArranger> _arrangers = arrangers.ToList();

    public IDialectArranger? Select(SourceDialect dialect) => _arrangers.FirstOrDefault(a => a.Supports(dialect));
}
