/*
 * Holds end-of-run totals for an execution: file and line counts, error counts, coverage, elapsed
 * time, speed and size, plus free-form key/value details.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Common.ElectronCGIAdapter;

public class ExecutionSummary : MarshalByRefObject
{
    public int FilesCount { get; set; }
    public int TotalLOC   { get; set; }
    public int TotalErrors { get; set; }
    public double LOCCoverage { get; set; }
    public TimeSpan ExecutionTime { get; set; }
    public double ExecutionSpeed  { get; set; }
    public long TotalSize         { get; set; }
    public int ParsingErrors      { get; set;}
    public Dictionary<string, string> CustomSummaryDetails { get; set; }
}
