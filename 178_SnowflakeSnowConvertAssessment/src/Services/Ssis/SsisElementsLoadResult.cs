using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Outcome of loading the SSIS elements CSV.
/// </summary>
/// <param name="Components">
/// The SSIS components kept, keyed by (package file name, component full name); a later row with
/// the same key replaced an earlier one.
/// </param>
/// <param name="Loaded">
/// Number of components kept.
/// </param>
/// <param name="Excluded">
/// Number of rows left out (blank keys, bookkeeping element kinds, other technologies).
/// </param>
public sealed record SsisElementsLoadResult(
    IReadOnlyDictionary<(string FileName, string FullName), SsisComponent> Components,
    int Loaded,
    int Excluded);
