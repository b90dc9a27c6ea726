using System.Collections.Generic;
using System.Globalization;
using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>Pure reading of the inlining walk's scope position.</summary>
public static class TSqlTableFunctionScopePath
{
    private const char Separator = '.';

    /// <summary>Path of the current scope relative to the enclosing function's. Null when unresolved.</summary>
    public static string? Capture(ISymbolResolver? resolver)
    {
        var frames = resolver?.ScopeStack;
        if (frames == null)
            return null;
        // ToArray lists the top of the stack first, so indexes below the function frame are the
        // scopes opened inside it, nearest the function last.
        var stack = frames.ToArray(); // top first
        var enclosing = System.Array.FindIndex(stack, frame => frame.Item1 is IMultiStatementTableValuedFunction);
        if (enclosing < 0)
            return null;
        var ordinals = new List<int>();
        // Walks from the frame just inside the function toward the top, so the path reads
        // outermost first; for ordinals 2 then 0 the result is "2.0".
        for (var index = enclosing - 1; index >= 0; index--)
        {
            // Each frame's parent is the frame one below it, whose enumerator is positioned on the
            // child that was opened.
            var (parent, enumerator) = stack[index + 1];
            var ordinal = OrdinalOf(parent, enumerator.Current, stack[index].Item1);
            // When the open scope was not reached through the enumerator, the stack and the
            // IEnumerable no longer agree and no ordinal is trustworthy. Null refuses the
            // lowering instead of pairing a construct with the wrong reference.
            if (ordinal < 0)
                return null;
            ordinals.Add(ordinal);
        }
        // With the function frame on top nothing is added and the path is the empty string.
        return string.Join(Separator, ordinals);
    }

    /// <summary>False for a path that was not produced by <see cref="Capture"/>.</summary>
    public static bool TryParse(string path, out List<int> ordinals)
    {
        ordinals = [];
        // The empty path is the function scope itself, so it parses to no ordinals rather than
        // failing.
        if (path.Length == 0) return true;
        foreach (var part in path.Split(Separator))
        {
            // NumberStyles.None rejects signs, spaces and empty parts, so "1..2" or "-1" fail.
            if (!int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out var ordinal))
                return false;
            ordinals.Add(ordinal);
        }
        return true;
    }

    private static int OrdinalOf(IScope parent, ScopeRef? current, IScope child)
    {
        // The enumerator's current entry must be the child on the stack, otherwise the position
        // cannot be read from it.
        if (current == null || current.Id != child.Id)
            return -1;
        var ordinal = 0;
        // Counts the children before the match; a child absent from the parent yields -1.
        foreach (var _ in parent)
        {
            if (_.Id == current.Id)
                return ordinal;
            ordinal++;
        }
        return -1;
    }
}
