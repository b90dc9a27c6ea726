/*
 * Holds the input, repointing-input and output paths, each starting as an empty string. It derives
 * two folders from OutputPath: a fixed-name temporary subfolder and an output folder named after
 * the last segment of the repointing input.
 */
namespace Miberia.Snow.PowerBIRepointing
{
    public class PbiReportPathConf
    {
        private const string TemporaryRepointingBaseName = "power_bi_repointing";

        public PbiReportPathConf()
        {
            InputPath = string.Empty;
            InputPathOfRepointing = string.Empty;
            OutputPath = string.Empty;
        }

        public string InputPath { get; set; }
        public string InputPathOfRepointing { get; set; }
        public string OutputPath { get; set; }
        public string? TemporaryOutputFolder
        {
            get
            {
                return OutputPath == null ? null : Path.Join(OutputPath, TemporaryRepointingBaseName);
            }
        }

        public string GetBaseOutputPathForEtlAndBiFiles()
        {
            // For example, "C:\in\reports" yields "reports", giving
            // OutputPath\repointing_output\reports; a trailing separator yields an empty name.
            string baseFolderName = Path.GetFileName(InputPathOfRepointing) ?? string.Empty;
            return Path.Combine(OutputPath, "repointing_output", baseFolderName);
        }
    }
}
