// Replaces Zenletia.Common.Tools.LineCounter of the maker's framework (not in the first commit): counts the
// source lines a node spans that hold code and those that hold only comments (for the lines-of-code figures of
// the assessment reports). Written from its caller (125 LocationService.GetLineCountInfo).
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools;

/// <summary>The number of code lines and comment-only lines of a node.</summary>
public readonly record struct LineCountResult(int CodeLines, int CommentLines);

/// <summary>Counts the lines of a node in the source named by its locator.</summary>
public sealed class LineCounter
{
    public LineCounter(AstLocatorToken locator)
    {
        Locator = locator;
    }

    /// <summary>The source the counted nodes were read from.</summary>
    public AstLocatorToken Locator { get; }

    /// <summary>
    /// Code lines: the source lines on which a token of <paramref name="node"/> stands (a token over several lines
    /// counts each). Comment lines: the lines the comments of its tokens cover that hold no code. Tokens and
    /// comments without a source position (made by code) are not counted.
    /// </summary>
    public LineCountResult CountLines(ICompound node)
    {
        var codeLines = new HashSet<int>();
        var commentLines = new HashSet<int>();
        if (node is Compound compound)
        {
            foreach (var atom in compound.DescendentAtoms())
            {
                if (atom is IComment comment)
                {
                    AddLines(commentLines, comment.Location);
                    continue;
                }
                AddLines(codeLines, atom.Location);
                if (atom.HasComments)
                    foreach (var c in atom.Comments.All())
                        AddLines(commentLines, c.Location);
            }
        }
        commentLines.ExceptWith(codeLines);
        return new LineCountResult(codeLines.Count, commentLines.Count);
    }

    private static void AddLines(HashSet<int> lines, LocationInfo location)
    {
        if (location.StartLine <= 0)
            return;
        var end = Math.Max(location.StartLine, location.EndLine);
        for (var line = location.StartLine; line <= end; line++)
            lines.Add(line);
    }
}
