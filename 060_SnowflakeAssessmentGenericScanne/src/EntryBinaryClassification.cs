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
    AssumedBySize
  }
}
