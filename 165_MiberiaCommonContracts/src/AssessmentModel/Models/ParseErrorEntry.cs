namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
///     This is a model entry containing a parse error.
/// </summary>
public class ParseErrorEntry
{
    /// <summary>
    /// Line, column and character count are required; the node type may stay null.
    /// </summary>
    public ParseErrorEntry(string errorMessage,
        string file,
        int line,
        int column,
        int charCount,
        string nodeType = null
    )
    {
        ErrorMessage = errorMessage;
        File = file;
        Line = line;
        Column = column;
        CharCount = charCount;
        NodeType = nodeType;
    }

    public string ErrorMessage { get; }
    public string File { get; }
    public int Line { get; }
    public int Column { get; }
    public int CharCount { get; }
    public string NodeType { get; }

    /// <summary>
    /// Returns the column names of the CSV line
    /// </summary>
    public string[] ColumnNames => new[] { nameof(ErrorMessage), nameof(File), nameof(Line), nameof(Column), nameof(CharCount), nameof(NodeType) };
    /// <summary>
    /// Returns the entry as a CSV line
    /// </summary>
    public string[] CsvFields => new[] { ErrorMessage, File, Line.ToString(), Column.ToString(), CharCount.ToString(), NodeType };

    public override string ToString()
    {
        return
            $"ParseErrorEntry=(ErrorMessage={ErrorMessage}, File={File}, Line={Line}, Column={Column}, CharCount={CharCount}, NodeType={NodeType})";
    }
}
