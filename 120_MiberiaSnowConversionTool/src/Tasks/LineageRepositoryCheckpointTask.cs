/*
 * Runs the lineage checkpoint from BeforeProcessingAsync, which then returns
 * EFCustomTask.FailedTask without calling the base step. StartWorkspaceAsync likewise returns
 * success without calling its base.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Common;
using System.Threading.Tasks;

/// <summary>
/// Workspace-scoped task that persists the lineage object references and updates the
/// baseline snapshot. When the checkpoint is unavailable (flag unset, missing services,
/// empty session), the task no-ops silently.
/// </summary>
public class LineageRepositoryCheckpointTask : WorkspaceTask
{
    private readonly string language;

    /// <summary>
    /// language is the key used to pick the ISqlSymbolTable export for the checkpoint.
    /// </summary>
    public LineageRepositoryCheckpointTask(string language)
    {
        this.language = language;
    }

    protected override Task<bool> StartWorkspaceAsync(Miberia.Common.Tasks.Workspace workspace)
        => EFCustomTask.SuccessfulTask;

    protected override Task<bool> BeforeProcessingAsync()
    {
        TryCheckpoint();
        return EFCustomTask.FailedTask;
    }

    private void TryCheckpoint()
    {
        // Each guard returns quietly: when the flag is off, when the CommonEF session id is empty,
        // or when the repository or the symbol table is missing.
        if (!Container.GetExportedValueOrDefault<bool>("SaveCheckpointAfterLineage"))
        {
            return;
        }

        var sessionId = Container.GetExportedValueOrDefault<string>("CommonEF");
        if (string.IsNullOrEmpty(sessionId))
        {
            return;
        }

        var objectReferenceRepository = Container.GetExportedValueOrDefault<IObjectReferenceRepository>();
        var symbolTable = Container.GetExportedValueOrDefault<ISqlSymbolTable>(language);
        if (objectReferenceRepository == null || symbolTable == null)
        {
            return;
        }

        // The task's own repository is passed together with the object reference repository, the
        // symbol table and the session id.
        LineageObjectReferenceCheckpoint.PersistAndSnapshot(Repository.Value, objectReferenceRepository, symbolTable, sessionId);
    }
}
