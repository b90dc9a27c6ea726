using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Builds the canonical DAG from a set of deserialized 2.0 SSIS packages. Pure
/// derivation, no I/O and no inventory CSVs — IsText/Language/RawExpression/metricKeys
/// come from the 2.0 component and package metrics. Data-flow discovery is parallel
/// (per-package, disjoint bags).
/// </summary>
public interface ISsisDagModelBuilder
{
    /// <summary>
    /// Pure derivation from already deserialized packages, so the same packages and timestamp yield
    /// the same model; the timestamp is passed in rather than read from a clock.
    /// </summary>
    Result<SsisDagModel> Build(IReadOnlyList<SsisPackage> packages, string generatedAtUtc);
}
