namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Contract for turning BigQuery string literals, which may use single, double or triple quotes,
/// into text that Snowflake accepts.
/// </summary>
public interface IBQStringLiteralUtils
{
    /// <summary>
    /// Receives a string literal value and encapsulates it properly given that from BigQuery they support the use of single, double quote and triple versions of the same kind. 
    /// </summary>
    /// <param name="originalName">A text literal as represented in BigQuery source file</param>
    /// <returns>to be used inside a valid expression for SnowFlake. It is supposed that this method will return two values substitute for a non optimal situation like having a string with both single and double quotes in a string. </returns>
    string[] EscapeEspecialCharsSingleQuote(string originalName);

    /// <summary>
    /// Gets the raw string for a literal text. If the string is formatted, it surrounds by ''' and returns it.
    /// </summary>
    string GetRawLiteral(string text);
}
