using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

/// <summary>
/// Creates a source-AST walker for one requested dialect.
/// </summary>
public interface IDialectWalkerFactory
{
    /// <summary>The dialect this factory produces a walker for.</summary>
    SourceDialect Dialect { get; }

    /// <summary>
    /// Create a new walker.
    /// </summary>
    ISourceWalker CreateWalker();
}
