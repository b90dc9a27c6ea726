/*
 * Saves and restores the exceptions inventory as a JSON list under the Resume/Exceptions
 * repository item, so a resumed run starts with the exceptions recorded before.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.Store;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Common.Tasks;

/// <inheritdoc />
[Export(typeof(IResumeExceptionsCheckpoint))]
public sealed class ResumeExceptionsCheckpoint : IResumeExceptionsCheckpoint
{
    public const string ItemName = "Resume/Exceptions";
    private readonly IExceptionsInventory exceptionsInventory;

    [ImportingConstructor]
    public ResumeExceptionsCheckpoint(IExceptionsInventory exceptionsInventory) =>
        this.exceptionsInventory = exceptionsInventory;

    /// <summary>
    /// Entries whose process type is Loading Code are left out; a null repository stores nothing.
    /// </summary>
    public void Store(Repository repository)
    {
        var exceptions = exceptionsInventory.GetExceptions().Where(e => e.ProcessType != "Loading Code");
        repository?.Store(ItemName, JsonSerializer.Serialize(exceptions));
    }

    /// <summary>
    /// Each restored entry is added again with its process type, file path and message; a missing
    /// item or a JSON null restores nothing.
    /// </summary>
    public void Restore(Repository repository)
    {
        if (repository?.RetrieveStored(ItemName) is RepositoryItem<string> item &&
            JsonSerializer.Deserialize<List<ExceptionReportItem>>(item.Data) is { } exceptions)
        {
            foreach (var exception in exceptions) exceptionsInventory.AddException(exception.ProcessType, exception.FilePath, exception.ErrorMessage);
        }
    }
}
