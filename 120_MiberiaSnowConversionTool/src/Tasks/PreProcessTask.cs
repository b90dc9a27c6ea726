/*
 * Preprocessing workspace task that skips its base before-processing step, returning
 * EFCustomTask.FailedTask, when a Process is set and a lineage checkpoint was loaded.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using Miberia.Common.Tasks;
using Miberia.Snow.Common.Tasks;
using System.Threading.Tasks;

[SnowConvertTask("Preprocessing")]
public class PreProcessTask : SnowWorkspaceTask
{
    protected override TaskKind TaskKind => TaskKind.Preprocess;

    protected override Task<bool> BeforeProcessingAsync()
    {
        // Both conditions must hold; otherwise the SnowWorkspaceTask hook runs as usual.
        if (Process != null && Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
        {
            return EFCustomTask.FailedTask;
        }
        return base.BeforeProcessingAsync();
    }
}
