// Added: the first commit uses this class (ConversionIssuesCsvWriter writes the pivot data beside the
// ticket CSV, conversion_issues_data.<session>.json) but does not hold it; written from its caller.
using System.IO;
using System.Text.Json;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public static class PivotDataSerializer
    {
        private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };

        /// <summary>Writes <paramref name="pivotData"/> as JSON to <paramref name="path"/> (replacing a file that is there).</summary>
        public static void Serialize(ConversionIssuesPivotData pivotData, string path)
        {
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(path, JsonSerializer.Serialize(pivotData, Options));
        }
    }
}
