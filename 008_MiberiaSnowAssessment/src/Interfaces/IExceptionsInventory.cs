/*
 * Contract for an inventory of exceptions: each is added as a process type, file path and error
 * message, and read back as report items, as raw tuples in a ConcurrentBag, or as a count.
 */
namespace Miberia.Snow.Assessment.Interfaces;

using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;

/// <summary>
/// Inventory of the exceptions raised during the process.
/// </summary>
public interface IExceptionsInventory
{
    void AddException(string processType, string filePath, string errorMessage);

    IEnumerable<ExceptionReportItem> GetExceptions();

    ConcurrentBag<(string processType, string filePath, string errorMessage)> GetDataLineageExceptions();

    ILogger GetLogger();

    int GetExceptionsCount();
}
