namespace Snowflake.Assessment.GenericScanner.Common
{
  /// <summary>
  /// Holds all the required information for the analysis.
  /// </summary>
  public class WorkingDirectoriesInfo
  {
    /// <summary>
    /// Input folder path.
    /// </summary>
    public readonly string InputPath;

    /// <summary>
    /// Temporal folder path. This folder is used to store temporal files.
    /// </summary>
    public readonly string TemporalPath;

    /// <summary>
    /// Output folder path.
    /// </summary>
    public readonly string OutputPath;


    /// <summary>
    /// Builds the working directory struct.
    /// </summary>
    /// <param name="inputPath">Input folder path.</param>
    /// <param name="temporalPath">Temporal folder path. This folder is used to store temporal files.</param>
    /// <param name="outputPath">Output folder path.</param>
    public WorkingDirectoriesInfo(string inputPath, string temporalPath, string outputPath)
    {
      // Paths are stored as given, with no validation or creation of the folders.
      InputPath = inputPath;
      // TemporalPath holds intermediate files; InputPath is read and OutputPath receives results.
      TemporalPath = temporalPath;
      OutputPath = outputPath;
    }


  }
}
