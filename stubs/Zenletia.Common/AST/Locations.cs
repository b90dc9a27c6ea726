// Replaces AstLocatorToken, Location and FullLocation of the maker's framework Zenletia.Common.AST (not in
// the first commit): where a node stands in its source, as line/column/offset, for messages and reports.
namespace Zenletia.Common.AST;

/// <summary>Names the source that node locations are read against (from AstSource.GetLocatorToken).</summary>
public sealed class AstLocatorToken
{
    public AstLocatorToken(string sourceName)
    {
        SourceName = sourceName;
    }

    /// <summary>A token naming no source (016 uses it for a node whose source is not known).</summary>
    public AstLocatorToken()
        : this(null)
    {
    }

    public string SourceName { get; }

    public override string ToString() => SourceName;
}

/// <summary>The start of a node: line, column and offset (Line 0 = unknown).</summary>
public class Location
{
    public int Line { get; set; }
    public int Column { get; set; }
    public int Offset1 { get; set; }

    /// <summary>True when a position was found.</summary>
    public bool IsValid => Line > 0;

    /// <summary>Line ends between the token before the node and its start (0: on the same line).</summary>
    public int VSpacing { get; set; }

    /// <summary>
    /// The white space right before the node on its line, as the scanner read it; where none was recorded, its
    /// column less one, as spaces (empty when unknown).
    /// </summary>
    public HSpacing HSpacing => hSpacing ?? HSpacingFactory.Create(0, Column - 1);

    private HSpacing hSpacing;

    internal void Set(in LocationInfo info)
    {
        Line = info.StartLine;
        Column = info.StartColumn;
        Offset1 = info.StartOffset;
        VSpacing = info.VSpacing;
        hSpacing = info.HSpacing;
    }
}

/// <summary>The extent of a node: start and end line/column/offset.</summary>
public struct FullLocation
{
    public int Line;
    public int Column;
    public int Line2;
    public int Column2;
    public int Offset1;
    public int Offset2;

    public FullLocation(in LocationInfo info)
    {
        Line = info.StartLine;
        Column = info.StartColumn;
        Line2 = info.EndLine;
        Column2 = info.EndColumn;
        Offset1 = info.StartOffset;
        Offset2 = info.EndOffset;
    }

    public readonly bool IsValid => Line > 0;
}
