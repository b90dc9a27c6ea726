namespace Miberia.Snow.Assessment.Interfaces;

using System.Collections.Generic;
using Miberia.Snow.Issues;

/// <summary>
/// Code that could not be traced to an object.
/// </summary>
public interface IUntraceableAst
{
    /// <summary>
    /// Issues attached to code that could not be tied to a known object.
    /// </summary>
    List<IssueName> AssociatedIssues { get; set; }

    int Lines { get; set; }

    int Characters { get; set; }

    string TextContent { get; set; }

    string FileName { get; set; }

    /// <summary>
    /// Why the code could not be traced.
    /// </summary>
    string Reason { get; set; }

    long FileSize { get; set; }

    string RelativePath { get; set; }
}
