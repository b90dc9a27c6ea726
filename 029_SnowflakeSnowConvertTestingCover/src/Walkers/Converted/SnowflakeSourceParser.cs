/*
 * Parses Snowflake source into a ParsedSource. When QuotedSqlProcedureBodyNormalizer finds a
 * quoted LANGUAGE SQL procedure body, the decoded body text is parsed instead of the raw source.
 * The offset map and a span covering the enclosing procedure text are carried along with the
 * result.
 */
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Script.Parser;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

/// <summary>
/// Snowflake-specific source construction behind the inventory walker.
/// </summary>
internal sealed class SnowflakeSourceParser : ISourceParser
{
    public ParsedSource Parse(string sourceText, string fileName)
    {
        var parsedText = sourceText;
        IReadOnlyList<int>? offsets = null;
        NodeSpan? embeddedSqlDocumentSpan = null;

        if (QuotedSqlProcedureBodyNormalizer.TryCreate(sourceText) is { } normalized)
        {
            parsedText = normalized.Text;
            offsets = normalized.OriginalOffsets;
            embeddedSqlDocumentSpan = ProcedureSpan(sourceText, normalized.BodyEnd);
        }

        var parsed = ParseInternal(parsedText, fileName);
        // Parse errors are returned inside ParsedSource rather than thrown, so only a missing root
        // is fatal.
        if (parsed?.Root is null)
        {
            throw new InvalidOperationException($"Snowflake parser produced no AST root for {fileName}");
        }

        return new ParsedSource(
            parsed.Root,
            parsed.GetLocatorToken(),
            parsedText,
            offsets,
            embeddedSqlDocumentSpan,
            parsed.Errors);
    }

    private static SfsSource ParseInternal(string sourceText, string fileName)
    {
        var parser = new SfsParser(parsingErrorMessageCustomizer: null);
        return parser.Parse(fileName, new StringBuffer(sourceText), CancellationToken.None);
    }

    private static NodeSpan ProcedureSpan(string sourceText, int bodyEnd)
    {
        // bodyEnd is the closing quote, so the span ends just past it. For example, bodyEnd 8 in a
        // 9-character source gives offset 9, and the span text is the whole source.
        var offset = Math.Clamp(bodyEnd + 1, 0, sourceText.Length);
        var (line, column) = SourcePosition.AtOffset(sourceText, offset);
        return new NodeSpan(0, 1, 1, line, column, sourceText[..offset].Trim());
    }
}
