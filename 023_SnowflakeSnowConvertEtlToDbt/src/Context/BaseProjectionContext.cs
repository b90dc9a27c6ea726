/*
 * Holds state shared by projection contexts: the EwiService, the assessment builder for a pipeline
 * container, and the project's variable definitions. Subclasses pass both services through the
 * protected constructor and may assign AllDefinitions later. Variables and Parameters are filtered
 * views over AllDefinitions, split on IsParameter and recomputed on every enumeration, so they
 * always reflect whichever list is assigned at that moment.
 */
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public abstract class BaseProjectionContext
{
    public IEtlAssessmentBuilderForPipelineContainer EtlAssessmentBuilderForPipelineContainer { get; }
    public IEtlEwiService EwiService { get; }
    /// <summary>Full list of variable definitions (both regular variables and parameters).</summary>
    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = [];
    /// <summary>Regular project variables (excludes parameters).</summary>
    public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);
    /// <summary>Parameters (excludes regular project variables).</summary>
    public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);

    /// <summary>
    /// Both services are stored as given and exposed read-only. AllDefinitions keeps its empty
    /// default until a caller assigns it, so Variables and Parameters yield nothing before then.
    /// </summary>
    protected BaseProjectionContext(IEtlEwiService ewiService, IEtlAssessmentBuilderForPipelineContainer etlAssessmentBuilderForPipelineContainer)
    {
        EwiService = ewiService;
        EtlAssessmentBuilderForPipelineContainer = etlAssessmentBuilderForPipelineContainer;
    }
}
