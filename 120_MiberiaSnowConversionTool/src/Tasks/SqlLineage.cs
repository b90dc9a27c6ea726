/*
 * Runs the lineage pass with two checkpoint hooks read from the container. It refuses to start
 * when a lineage checkpoint was already loaded. After processing, it can save the
 * resume-exceptions and lineage checkpoints to the repository before the base finishing work runs.
 */
using System.Collections.Concurrent;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Common.Utils;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Issues;
using SelveDor.Lineage;


namespace Miberia.Snow.ConversionTool.Tasks;
public class SqlLineage : SelveDor.Lineage.Lineage
{
    public SqlLineage(TransformationVisitors transformationVisitors, string language, ConcurrentBag<(string documentationLink, string issueCode, string description)> exceptions, string startMessage = "", string endMessage = "") : base(transformationVisitors, language, exceptions, startMessage, endMessage, null)
    {
    }

    protected override Task<bool> BeforeProcessingAsync()
    {
        // When this flag is set, EFCustomTask.FailedTask is returned and the base preparation is
        // never called; a missing export reads as false.
        if (Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
            return EFCustomTask.FailedTask;
        return base.BeforeProcessingAsync();
    }

    protected override Task<bool> AfterProcessingAsync()
    {
        if (Container.GetExportedValueOrDefault<bool>("SaveCheckpointAfterLineage"))
        {
            // One repository instance is shared by both stores. The optional resume-exceptions
            // checkpoint is stored first, then all exported lineage checkpoint states.
            var repository = Repository.Value;
            Container.GetExportedValueOrDefault<IResumeExceptionsCheckpoint>()?.Store(repository);
            LineageCheckpoint.Store(repository, Container.GetExportedValues<ILineageCheckpointState>());
        }
        return base.AfterProcessingAsync();
    }
}
