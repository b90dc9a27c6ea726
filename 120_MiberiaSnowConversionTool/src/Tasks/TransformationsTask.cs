/*
 * Registers the transformation step with priority 1. After the base finishing work, it emits
 * agent-job lineage entries, writes the bindable database YAML and clears every exported
 * post-transformation cleanup, skipping any service that is not exported.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.ConversionTool.Tasks;


[SnowConvertTaskAttribute("Transformation")]
public class TransformationsTask : SnowWorkspaceTask
{
    public TransformationsTask() : base()
    {
    }

    protected override int Priority => 1;
    protected override TaskKind TaskKind => TaskKind.Transformation;

    protected override async Task<bool> AfterProcessingAsync()
    {
        // The base finishing work runs first, and its result is returned unchanged whatever the
        // later steps do.
        var result = await base.AfterProcessingAsync();
        Container.GetExportedValueOrDefault<AgentJobLineageEmitter>()?.EmitLineageEntries();
        Container.GetExportedValueOrDefault<IBindableDatabaseYamlWriter>()?.Write();
        foreach (var cleanup in Container.GetExportedValues<Miberia.Snow.Common.Utils.IPostTransformationCleanup>())
            cleanup.Clear();
        return result;
    }
}
