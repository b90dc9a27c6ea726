namespace Snowflake.Assessment.GenericScanner.Common
{
  /// <summary>
  /// Used to register how binary the file content is.
  /// </summary>
  public enum EntryBinaryClassification
  {
    /// <summary>
    /// TRUE is zero, so a default value reads as binary.
    /// </summary>
    TRUE = 0,
    FALSE,
    UNKNOWN,
    /// <summary>
    /// Files with extension unknown
    /// </summary>
    AssumedBySize,
    // The names the analyzer (065) uses: binary and text content, and a file over the size limit.
    BINARY = TRUE,
    TEXT = FALSE,
    TOO_BIG_TO_BE_ANALYZED = 4,
  }
}
