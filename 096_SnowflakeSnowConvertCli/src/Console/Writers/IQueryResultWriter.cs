/*
 * Contract for printing query results as rows of column-name-to-value dictionaries.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public interface IQueryResultWriter
{
    public const int DefaultMaxRows = 1000;

    /// <summary>
    /// Callers that omit maxRows get DefaultMaxRows, 1000.
    /// </summary>
    void WriteResults(IReadOnlyList<Dictionary<string, object>> results, int? maxRows = DefaultMaxRows);
}
