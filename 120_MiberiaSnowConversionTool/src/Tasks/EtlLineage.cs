/*
 * A lineage task whose constructor passes every argument to Lineage. It skips its run when a
 * "LineageCheckpointLoaded" value of true has been exported, which ConversionBeginTask does after
 * restoring a checkpoint.
 */
using System.Collections.Concurrent;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Tasks;
using SelveDor.Lineage;

namespace Miberia.Snow.ConversionTool.Tasks
{
    public class EtlLineage(TransformationVisitors transformationVisitors, string language, ConcurrentBag<(string, string, string)> exceptions, string startMessage = "", string endMessage = "") : Lineage(transformationVisitors, language, exceptions, startMessage: startMessage, endMessage: endMessage)
    {
        protected override Task<bool> BeforeProcessingAsync()
        {
            // On a resume session the prior lineage checkpoint has already been restored, so skip this run.
            if (this.Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
            {
                // Returning the framework's failed task stops processing. When the flag was never
                // exported it reads as false, and the normal run proceeds.
                return EFCustomTask.FailedTask;
            }
            return base.BeforeProcessingAsync();
        }
    }
}
