namespace Snowflake.Assessment.GenericCounts
{
    public enum BinaryClassification
    {
        Binary,
        Source,
        Unkown
    }

    /// <summary>
    /// Selects which LineCounts total Add increments.
    /// </summary>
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
