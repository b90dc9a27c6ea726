namespace Miberia.Assessment.GenericScanner.Common
{

    /// <summary>
    /// Groups the three folders one analysis run works with: where input is read, scratch space,
    /// and where results go.
    /// </summary>
    public class WorkingDirectoriesInfo
    {
        public readonly string InputPath;
        public readonly string TemporalPath; //Each run the analyzer will create its own directory where to read/write files from
        public readonly string OutputPath;

        public WorkingDirectoriesInfo(string inputPath, string temporalPath, string outputPath)
        {
            InputPath = inputPath;
            TemporalPath = temporalPath;
            OutputPath = outputPath;
        }
    }
}
