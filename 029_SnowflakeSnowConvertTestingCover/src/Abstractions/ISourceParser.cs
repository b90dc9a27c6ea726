/*
 * Parses source text, together with its file name, into a ParsedSource.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface ISourceParser
{
    ParsedSource Parse(string sourceText, string fileName);
}
