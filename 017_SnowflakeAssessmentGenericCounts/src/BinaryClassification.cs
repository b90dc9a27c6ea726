/*
 * Three enums classify files as binary or source, lines as blank, comment or content, and tokens
 * as word, symbol or separator.
 */
namespace Snowflake.Assessment.GenericCounts
{
    public enum BinaryClassification
    {
        Binary,
        Source,
        Unkown,
        // The names the analyzer (065) uses.
        BINARY = Binary,
        TEXT = Source,
    }

    public enum LineKind
    {
        Blank,
        Comment,
        Content
    }

    public enum TokenKind
    {
        Word,
        Symbol,
        Separator
    }
}
