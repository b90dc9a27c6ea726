using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// Splits what one procedure's body executed into its own body and the nearest procedure call each
/// statement sits under.
///
/// A statement that cannot be placed in the call tree is credited to the procedure itself, and the
/// number of such statements is reported.
/// </summary>
public sealed class CallTreeAttribution(IScaiLogger logger)
{
    /// <summary>
    /// Statements come back in recorded order and own keeps that order; nested pairs each statement
    /// with the nearest call it sits under, the procedure's own name and every alias in namedAs
    /// excepted.
    /// </summary>
    public AttributedStatements Split(CoverageProcedure procedure, IReadOnlyCollection<string>? namedAs = null)
    {
        var byQueryId = new Dictionary<string, CoverageStatement>(StringComparer.Ordinal);
        foreach (var statement in procedure.Statements)
        {
            if (statement.QueryId is { } queryId)
            {
                // TryAdd keeps the first statement for a repeated query id, so a later duplicate
                // never replaces the ancestor a chain climbs through.
                byQueryId.TryAdd(queryId, statement);
            }
        }

        // Every name the procedure goes by, split into the parts a callee is compared against.
        var selfNames = (namedAs is null
            ? new[] { procedure.Procedure }
            : new[] { procedure.Procedure }.Concat(namedAs))
            .Select(NameParts)
            .Where(parts => parts.Length > 0)
            .ToList();

        // Shared across all statements so each ancestor is parsed once per Split call.
        var frames = new Dictionary<string, Frame>(StringComparer.Ordinal);
        var own = new List<CoverageStatement>();
        var nested = new List<CalleeStatement>();
        var unplaced = 0;

        foreach (var statement in procedure.Statements)
        {
            var placement = Place(statement, byQueryId, frames);
            // A callee that names the procedure itself, such as a recursive call or an alias,
            // keeps the statement with the procedure.
            if (placement.NearestCallee is { } callee && !IsSelf(callee, selfNames))
            {
                nested.Add(new CalleeStatement(statement, callee));
            }
            else
            {
                // Unplaced statements still land in own, so own plus nested always accounts for
                // every statement.
                if (!placement.Placed)
                {
                    unplaced++;
                }

                own.Add(statement);
            }
        }

        if (unplaced > 0)
        {
            logger.Warning(
                $"{unplaced} statement(s) read back for {procedure.Procedure} could not be placed in its call tree; " +
                "they are credited to it, so a statement a procedure it calls executed may be among them.");
        }

        return new AttributedStatements(own, nested, unplaced);
    }

    /// The first ancestor that is a procedure call, walking up the recorded ancestry.
    private static Placement Place(
        CoverageStatement statement,
        IReadOnlyDictionary<string, CoverageStatement> byQueryId,
        Dictionary<string, Frame> frames)
    {
        // Without a depth the statement was not recorded with its ancestry, so it cannot be
        // placed.
        if (statement.Depth is null)
        {
            return Placement.Unplaced;
        }

        Frame? nearest = null;
        var calls = 0;
        var cursor = statement.ParentQueryId;
        var climbed = 0;

        while (cursor is not null)
        {
            // A parent id missing from what was read back, or a climb past the statement count as
            // in a cycle, leaves the statement unplaced rather than guessing.
            if (climbed > byQueryId.Count || !byQueryId.TryGetValue(cursor, out var frame))
            {
                return Placement.Unplaced; // The chain is longer than the statements read back, or runs away.
            }

            var frameInfo = FrameOf(cursor, frame, frames);
            if (frameInfo.IsCall)
            {
                calls++;
                // The walk goes upward, so the first call met is the innermost one.
                nearest ??= frameInfo;
            }

            cursor = frame.ParentQueryId;
            climbed++;
        }

        // One call in the ancestry is the procedure's own; more than one means a procedure it calls.
        return calls <= 1
            ? new Placement(Placed: true, NearestCallee: null)
            : nearest is { Callee: { } callee }
                ? new Placement(Placed: true, NearestCallee: callee)
                : Placement.Unplaced;
    }

    /// Parsed once per ancestor rather than once per statement nested inside it.
    private static Frame FrameOf(string frameId, CoverageStatement frame, Dictionary<string, Frame> frames)
    {
        if (frames.TryGetValue(frameId, out var known))
        {
            return known;
        }

        // A call with no readable callee makes nearest have a null callee, which turns a nested
        // statement unplaced.
        var callee = NestedCalls.CalleeOfStatement(frame.Text);
        // A call statement whose callee cannot be read out still counts as a frame.
        return frames[frameId] = new Frame(callee is not null || NestedCalls.IsCallStatement(frame.Text), callee);
    }

    /// Whether the callee names the procedure itself, matching trailing name parts in either direction.
    private static bool IsSelf(string callee, IReadOnlyList<string[]> selfNames)
    {
        // Empty parts, as for a name of only quotes or dots, never count as self.
        var calleeParts = NameParts(callee);
        return calleeParts.Length > 0 &&
               selfNames.Any(self => IsTrailingPartOf(calleeParts, self) || IsTrailingPartOf(self, calleeParts));
    }

    /// <summary>
    /// Example: ["proc"] is a trailing part of ["db", "sch", "proc"], compared without regard to
    /// case.
    /// </summary>
    private static bool IsTrailingPartOf(string[] shorter, string[] longer) =>
        shorter.Length <= longer.Length &&
        shorter.Select(
                (part, index) => string.Equals(part, longer[longer.Length - shorter.Length + index], StringComparison.OrdinalIgnoreCase))
            .All(equal => equal);

    /// The callee's name, arguments and quoting off, split into the parts a trailing comparison runs over.
    private static string[] NameParts(string name)
    {
        // Example: "\"db\".[sch].proc(1, 2)" becomes ["db", "sch", "proc"].
        var brace = name.IndexOf('(', StringComparison.Ordinal);
        return (brace < 0 ? name : name[..brace])
            .Replace("\"", string.Empty)
            .Replace("[", string.Empty)
            .Replace("]", string.Empty)
            .Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    private readonly record struct Frame(bool IsCall, string? Callee);

    private readonly record struct Placement(bool Placed, string? NearestCallee)
    {
        public static Placement Unplaced => new(false, null);
    }
}
