/*
 * Collects processing errors from concurrent work into thread-safe bags and hands them back as
 * report items. Plain exceptions become report items with a relative path at the moment they are
 * added. Data lineage errors are kept as raw tuples, which callers add to directly through
 * GetDataLineageExceptions; these are converted only when GetExceptions is read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.Exceptions;

[Export(typeof(IExceptionsInventory))]
public class ExceptionsInventory : IExceptionsInventory
{
    private readonly ConcurrentBag<ExceptionReportItem> exceptions;
    private readonly ConcurrentBag<(string processType, string filePath, string errorMessage)> dataLineageExceptions = [];
    private readonly string inputPath;
    private readonly ILogger? logger;

    public ExceptionsInventory(string inputPath, ILogger logger)
    {
        exceptions = [];
        this.inputPath = inputPath;
        this.logger = logger;
    }

    public ExceptionsInventory() : this(string.Empty, null!) { }

    public void AddException(string processType, string filePath, string errorMessage)
    {
        exceptions.Add(new ExceptionReportItem(processType, GetRelativePath(filePath), errorMessage));
    }

    public IEnumerable<ExceptionReportItem> GetExceptions()
    {
        var dataLineageExceptionReportItems = dataLineageExceptions
            .Select(row => new ExceptionReportItem(row.processType, GetRelativePath(row.filePath), row.errorMessage));
        // The result is lazy and unordered, and each enumeration converts the lineage tuples
        // again.
        return exceptions.Concat(dataLineageExceptionReportItems);
    }

    public ConcurrentBag<(string processType, string filePath, string errorMessage)> GetDataLineageExceptions()
    {
        return dataLineageExceptions;
    }

    public ILogger? GetLogger()
    {
        return logger;
    }

    public int GetExceptionsCount()
    {
        return exceptions.Count + dataLineageExceptions.Count;
    }

    /// <summary>
    /// A path that contains inputPath is made relative to it: inputPath "C:\in" and file
    /// "C:\in\a\b.sql" give "a\b.sql". Other paths pass through unchanged, and so does every path
    /// when inputPath is empty.
    /// </summary>
    private string GetRelativePath(string filePath)
    {
        if (string.IsNullOrEmpty(inputPath) || !filePath.Contains(inputPath))
        {
            return filePath;
        }

        return System.IO.Path.GetRelativePath(inputPath, filePath);
    }
}
