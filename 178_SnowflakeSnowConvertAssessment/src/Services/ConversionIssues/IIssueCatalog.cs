using Snowflake.SnowConvert.Results;
using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Lookup helper for conversion issue codes.
/// </summary>
public interface IIssueCatalog
{
    /// <summary>
    /// Finds a catalog entry by issue code.
    /// </summary>
    /// <param name="code">
    /// Issue code (for example <c>SPRQ1034</c>). Must match an existing entry's ID exactly.
    /// </param>
    /// <returns>
    /// A successful <see cref="Result{TValue}"/> containing the deserialized entry,
    /// or a failed result if the code is not found or the backing resource cannot be read.
    /// </returns>
    Result<IssueCatalogEntry> Find(string code);
}
