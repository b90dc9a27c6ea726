// Replaces Zenletia.Common.AST.LocationInfo of the maker's framework (not in the first commit): where a
// node stands in its source text. The parser runtime fills it; tree code only passes it on (by ref).
namespace Zenletia.Common.AST;

/// <summary>Source position of a node: offsets and line/column of its first and last character.</summary>
public struct LocationInfo
{
    /// <summary>Offset of the first character (0-based).</summary>
    public int StartOffset;

    /// <summary>Offset just past the last character.</summary>
    public int EndOffset;

    /// <summary>Line of the first character (1-based; 0 = unknown).</summary>
    public int StartLine;

    /// <summary>Column of the first character (1-based; 0 = unknown).</summary>
    public int StartColumn;

    /// <summary>Line of the last character (1-based; 0 = unknown).</summary>
    public int EndLine;

    /// <summary>Column just past the last character (1-based; 0 = unknown).</summary>
    public int EndColumn;

    /// <summary>Line ends between the token before and the first character (0: on the same line).</summary>
    public int VSpacing;

    /// <summary>The white space right before the first character on its line (null: not recorded).</summary>
    public HSpacing HSpacing;

    public LocationInfo(int startOffset, int endOffset, int startLine, int startColumn, int endLine, int endColumn)
    {
        StartOffset = startOffset;
        EndOffset = endOffset;
        StartLine = startLine;
        StartColumn = startColumn;
        EndLine = endLine;
        EndColumn = endColumn;
    }

    /// <summary>True when no position was recorded.</summary>
    public readonly bool IsEmpty => StartLine == 0 && EndLine == 0 && StartOffset == 0 && EndOffset == 0;

    /// <summary>The smallest location that covers both.</summary>
    public static LocationInfo Union(in LocationInfo a, in LocationInfo b)
    {
        if (a.IsEmpty) return b;
        if (b.IsEmpty) return a;
        var r = a;
        if (b.StartOffset < a.StartOffset)
        {
            r.StartOffset = b.StartOffset; r.StartLine = b.StartLine; r.StartColumn = b.StartColumn;
            r.VSpacing = b.VSpacing; r.HSpacing = b.HSpacing;
        }
        if (b.EndOffset > a.EndOffset)
        {
            r.EndOffset = b.EndOffset; r.EndLine = b.EndLine; r.EndColumn = b.EndColumn;
        }
        return r;
    }

    public override readonly string ToString() => $"({StartLine},{StartColumn})-({EndLine},{EndColumn})";
}
