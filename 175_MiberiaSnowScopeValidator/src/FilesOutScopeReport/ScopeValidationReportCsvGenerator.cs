/*
 * Writes rows to a CSV file in a "Scope Validations" folder under the given reports path, naming
 * the file with a local timestamp so separate runs produce separate files.
 */
using CsvHelper;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using System.Globalization;

namespace Miberia.Snow.ScopeValidator.FilesOutScopeReport
{
    public static class ScopeValidationReportCsvGenerator
    {
        private const string ScopeValidationsRelativePath = "Scope Validations";
        private const string ScopeValidationReportName = "ScopeValidation";

        public static void GenerateScopeValidationReport(string reportsPath, IEnumerable<UnassessedScopeFileRow> filesOutOfScopeRows)
        {
            string scopeValidationsPath = GetScopeValidationsPath(reportsPath);
            // The timestamp is precise to the second, so two reports in the same second share a
            // name and the later overwrites the earlier.
            string timestamp = DateTime.Now.ToString("yyyyMMdd.HHmmss");
            string scopeValidationReportFile = Path.Combine(scopeValidationsPath, $"{ScopeValidationReportName}.{timestamp}.csv");

            FileInfo csvFile = new(scopeValidationReportFile);
            // Creates the folder if it is missing, so the StreamWriter below can open the file.
            csvFile.Directory?.Create();

            using StreamWriter writer = new(scopeValidationReportFile);
            using CsvWriter csv = new(writer, CultureInfo.InvariantCulture, false);
            // InvariantCulture keeps number and date formatting independent of the machine's
            // locale.
            csv.WriteRecords(filesOutOfScopeRows);
        }

        private static string GetScopeValidationsPath(string reportsPath)
        {
            return Path.Combine(reportsPath, ScopeValidationsRelativePath);
        }
    }
}
