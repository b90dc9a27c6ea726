using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Pure assembly of the DSP v2 <see cref="SsisAssessmentResult"/> from the
/// completed organized packages: packages dict with connection managers
/// filled in, the DAG-ready graphs, summary, and schema-default package
/// fields. The caller (pipeline, or a
/// standalone assessor) adds stats/log_bundle/tool/warnings.
/// </summary>
public interface ISsisJsonAssembler
{
    /// <summary>
    /// Connection managers are filled in here, since the organizer leaves them empty; stats, log
    /// bundle, tool and warnings are left for the caller to add.
    /// </summary>
    SsisAssessmentResult Assemble(
        IReadOnlyDictionary<string, OrganizedSsisPackage> organizedPackages,
        string technology);
}
