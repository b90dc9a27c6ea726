/*
 * A remotable report of one execution event, with its severity, the processing step it came from
 * and any exception.
 */
using System;

namespace Miberia.Common.ElectronCGIAdapter;

public class ExecutionEvent : MarshalByRefObject
{
    public string Message { get; set; }
    public ExecutionEventSeverity Severity {get;set;}
    public ExecutionStep ExecutionStep { get; set; }
    public Exception Exception {get;set;}
    public bool HasException { get; set; }
}

public enum ExecutionEventSeverity
{
    /// <summary>
    /// Numbering starts at 1, so an unset severity reads as 0, which matches no member.
    /// </summary>
    Critical = 1,
    Error,
    Warning,
    Informational
}

public enum ExecutionStep
{
    Unspecified = 0,
    Parsing,
    LoadingSymbols,
    Processing,
    WriteResults
}
