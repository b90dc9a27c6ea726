namespace Miberia.Assessment.AssessmentMode.Interfaces;

/// <summary>
/// Represents the count of lines of code and comment lines for a node.
/// </summary>
public readonly struct LineCountInfo
{
	/// <summary>
	/// No range check is made, so callers supply non-negative counts.
	/// </summary>
	public LineCountInfo(int codeLines, int commentLines)
	{
		CodeLines = codeLines;
		CommentLines = commentLines;
	}

	/// <summary>
	/// Gets the number of code lines.
	/// </summary>
	public int CodeLines { get; }

	/// <summary>
	/// Gets the number of comment lines.
	/// </summary>
	public int CommentLines { get; }
}
