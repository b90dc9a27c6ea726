/*
 * Base for CSV reports. The constructor creates the output file, subclasses write rows through
 * Report in GenerateReport, and Dispose releases the writer.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Miberia.Snow.Arrange.Interfaces;

namespace Miberia.Snow.Arrange;

public abstract class ArrangeReport : IArrangeReport, IDisposable
{
    private readonly StreamWriter report;

    protected ArrangeReport(string name, string path, string executionTimestamp)
    {
        // Example: name "ArrangeErrors", path "out" and timestamp "_1" give
        // "out/ArrangeErrors_1.csv"; an existing file is overwritten.
        var filePath = Path.Combine(path, name + executionTimestamp + ".csv");
        report = new StreamWriter(filePath);
    }

    protected StreamWriter Report => report;

    public void Dispose()
    {
        Dispose(true);

        // Suppress finalization.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path releases the writer, because the class holds no unmanaged resources
    /// of its own.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        report.Dispose();
    }

    public abstract void GenerateReport(ConcurrentDictionary<string, ArrangedElement> arrangedElements);
}
