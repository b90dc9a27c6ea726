using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

/// <summary>
/// Represents a collection of issue resources.
/// </summary>
public interface IIssueResources
{
    /// <summary>
    /// Gets the issue code for file with parsing errors.
    /// </summary>
    public string FileWithParsingErrorsIssueCode { get; }

    /// <summary>
    /// Gets the issue code for symbol table error.
    /// </summary>
    public string SymbolTableErrorIssueCode { get; }

    /// <summary>
    /// Gets the issue code for symbol table critical.
    /// </summary>
    public string SymbolTableCriticalIssueCode { get; }

    /// <summary>
    /// Gets the issue code for the dbc extraction error.
    /// </summary>
    public string DbcExtractionErrorIssueCode { get; }
    
    /// <summary>
    /// Gets the issue of the given code.
    /// </summary>
    /// <param name="code">The issue code.</param>
    /// <returns>The corresponding issue.</returns>
    public IIssue GetIssue(string code);

    /// <summary>
    /// Gets the list of issue codes.
    /// </summary>
    /// <returns>An ordered list of issue codes</returns>
    public IList<string> GetIssueCodes();
}
