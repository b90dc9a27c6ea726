using Snowflake.SnowConvert.Jobs.Services.Selectors.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Selectors;

/// <summary>
/// Resolves a named selector to the tables it selects.
/// </summary>
public interface ITableSelectorResolver
{
    /// <summary>
    /// connectionDatabase is optional and defaults to null.
    /// </summary>
    Result<IReadOnlyList<SelectorObject>> ResolveTableSelectors(
        string projectRoot,
        string selectorName,
        string? connectionDatabase = null);
}
