using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Tracks the <c>Foreach Loop</c> containers open during a package walk, together with the
/// spec-driven flat file readers recorded inside each of them. A reader inside a loop is recorded
/// before the loop closes, so <see cref="ReadersOf"/> sees it when queried at the loop's close.
/// </summary>
public sealed class SsisForeachLoopTracker
{
#nullable disable
    /// <summary>A spec-driven flat file reader, recorded as its data flow is visited.</summary>
    public sealed record FileReader(DtsxControlFlowExecutable DataFlow, SsisFlatFileConnection Connection);
#nullable enable

    private readonly List<(
        DtsxControlFlowExecutable Loop,
        List<FileReader> Readers
    )> openLoops = new();

    /// <summary>Whether the walk is inside at least one <c>Foreach Loop</c>.</summary>
    public bool IsInsideLoop => openLoops.Count > 0;

    /// <summary>Opens <paramref name="loop"/>; its readers accumulate until <see cref="Exit"/>.</summary>
    public void Enter(DtsxControlFlowExecutable loop) =>
        openLoops.Add((loop, new List<FileReader>()));

    /// <summary>Closes <paramref name="loop"/>, discarding its readers.</summary>
    public void Exit(DtsxControlFlowExecutable loop)
    {
        // Searching from the end matches the innermost open entry when the same loop object was
        // entered more than once, so nested re-entry closes in stack order. Only reference
        // identity counts, not value equality.
        var index = openLoops.FindLastIndex(open => ReferenceEquals(open.Loop, loop));
        if (index >= 0)
        {
            // An unmatched Exit is ignored rather than thrown, and entries above the match stay
            // open.
            openLoops.RemoveAt(index);
        }
    }

    /// <summary>
    /// Records <paramref name="connection"/> as read by <paramref name="dataFlow"/> into every loop
    /// currently open.
    /// </summary>
    public void Record(DtsxControlFlowExecutable dataFlow, SsisFlatFileConnection connection)
    {
        // A reader inside nested loops is added to every open loop, so each enclosing loop judges
        // it when it closes; outside any loop nothing is kept.
        foreach (var (_, readers) in openLoops)
        {
            readers.Add(new FileReader(dataFlow, connection));
        }
    }

    /// <summary>
    /// The flat file reads of <paramref name="loop"/>'s body. Meaningful only after its body has
    /// been walked and before <see cref="Exit"/> is called for it. Empty for a loop that is not
    /// open, or one whose body recorded nothing.
    /// </summary>
    public IReadOnlyList<FileReader> ReadersOf(DtsxControlFlowExecutable loop)
    {
        var index = openLoops.FindLastIndex(open => ReferenceEquals(open.Loop, loop));
        // The live list is returned, so later Record calls show through until Exit.
        return index >= 0 ? openLoops[index].Readers : Array.Empty<FileReader>();
    }
}
