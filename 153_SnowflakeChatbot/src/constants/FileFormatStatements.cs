/*
 * Holds file format DDL, which DatabaseHelper.CreateFileFormats runs in one transaction by
 * iterating over the dictionary's values.
 */
namespace Snowflake.Chatbot.constants;

/// <summary>
/// FileFormat Creation Statements
/// </summary>
public class FileFormatStatements
{
    public static IReadOnlyDictionary<string, string> FileFormats => fileFormats.Value;
    
    public static readonly string JsonFileFormat
                                    = "CREATE OR REPLACE FILE FORMAT json_format\n" +
                                      "TYPE = JSON\n" +
                                      "STRIP_OUTER_ARRAY = TRUE;";
    
    /// <summary>
    /// Keys are upper-cased constant names, so JsonFileFormat is stored under JSONFILEFORMAT. Lazy
    /// builds the dictionary on first read.
    /// </summary>
    private static readonly Lazy<IReadOnlyDictionary<string, string>> fileFormats = new(() => new Dictionary<string, string>
    {
        [nameof(JsonFileFormat).ToUpper()] = JsonFileFormat,
    });
}
