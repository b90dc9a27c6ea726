using Snowflake.SnowConvert.Jobs.Services.Selectors.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Selectors;

/// <summary>
/// Reads the objects listed in a project selector file.
/// </summary>
public interface IObjectSelectorReader
{
    /// <summary>
    /// Reads the named selector file found under projectRoot.
    /// </summary>
    Result<IReadOnlyList<SelectorObject>> ReadSelector(string projectRoot, string selectorFileName);
}
