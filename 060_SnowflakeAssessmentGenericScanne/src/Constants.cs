namespace Snowflake.Assessment.GenericScanner.Common
{
  /// <summary>
  /// Constants that are used in the application.
  /// </summary>
  public static class Constants
  {
    /// <summary>
    /// Maximum size to analyze files with a given extensin in bytes ~1gb
    /// </summary>
    public const long MaxKnownFileSizeToBeAnalyzed = 1024 * 1024 * 1024;


    /// <summary>
    /// Large files size ~ 40mb 
    /// </summary>
    public const long LargeFileSize = 1024 * 1024 * 40;

    /// <summary>
    /// Maximum size to assume that a File without extensions is a valid text file.
    /// </summary>
    public const long MaxUnknownFileSizeToBeAnalyzed = 1024 * 1024 * 10;

    /// <summary>
    /// Steps to report progress.
    /// </summary>
    public const long ReportTokensProgressEach = 760313;

    /// <summary>
    /// Maximum number of tokens to be colleceted.
    /// </summary>
    public const int MaxTokenCollectionSize = 100000000;

    /// <summary>
    /// The URI of the generics technology page.
    /// </summary>
    public const string GENERICSTECHNOLOGYURI = "https://www.vendor.example/solution/other-legacy-platforms";
  }
}
