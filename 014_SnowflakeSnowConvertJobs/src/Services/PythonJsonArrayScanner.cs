namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// Locates the JSON array in the output of a Python command run: the text from the first
/// <c>[</c> to the last <c>]</c>.
/// </summary>
internal static class PythonJsonArrayScanner
{
    /// <summary>
    /// Log lines around the array are dropped; brackets in that log text can widen the slice, and
    /// bad JSON is then left to the caller.
    /// </summary>
    internal static string? Scan(string rawOutput)
    {
        if (string.IsNullOrWhiteSpace(rawOutput))
        {
            return null;
        }

        var startIndex = rawOutput.IndexOf('[');
        var endIndex = rawOutput.LastIndexOf(']');

        // With no '[', or a ']' only before it, there is no array and the result is null.
        return startIndex != -1 && endIndex > startIndex
            ? rawOutput[startIndex..(endIndex + 1)]
            : null;
    }
}
