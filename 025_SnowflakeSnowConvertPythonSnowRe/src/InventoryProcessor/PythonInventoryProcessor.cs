/*
 * Supplies the Python settings for the shared inventory processing base class: Spark API names and
 * their category, processor and technology names, conversion status, issue resources and the Word
 * template folder. Lines of code and code files are counted only for paths ending in .py, .ipynb
 * or .scala, and project files are always reported as zero.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Reports.InventoryProcessor;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.Reports.InventoryProcessor
{
    public class PythonInventoryProcessor : SparkCommon.Reports.InventoryProcessor.InventoryProcessor
    {
        /// <summary>
        /// Extensions are matched with List.Contains, which is case-sensitive, so a file named X.PY
        /// is neither counted as code nor has its lines summed.
        /// </summary>
        private static readonly List<string> FileExtensions = new List<string>()
        {
            ".py",
            ".ipynb",
            ".scala",
        };
        private const string DefaultEwiCode = "";
        private const string Technology = "Python";
        
        private const string CodeProcessorName = "PythonSnowConvert";

        public PythonInventoryProcessor(
            ICodeModelReader codeProcessorReader,
            string sessionId,
            string executionId)
            : base(codeProcessorReader, sessionId, executionId)
        {
        }

        public override IEnumerable<string> GetSparkApiFullNames()
        {
            return PythonAssessmentConstants.SparkApiFullNames;
        }

        public override Dictionary<string, string> GetSparkApiFullNameCategory()
        {
            return PythonAssessmentConstants.SparkApiFullNameCategory;
        }

        public override string GetCodeProcessorName()
        {
            return CodeProcessorName;
        }

        public override IEnumerable<string> GetSupportedPackages()
        {
            // Builds a fresh conversion status and loads its library on every call, then returns
            // only the package names, which are the dictionary keys.
            return new PythonConversionStatus(null).LoadLibrary().GetSupportedPackages().Keys;
        }

        public override ConversionStatusBase GetConversionStatus()
        {
            return new PythonConversionStatus(null);
        }

        public override string GetDefaultEWICode()
        {
            return DefaultEwiCode;
        }

        public override string GetTechnology()
        {
            return Technology;
        }

        public override string GetDocxTemplateDir()
        {
            // Joins with the platform separator, giving Reports/Templates/Docx/Python on Unix.
            return Path.Combine("Reports", "Templates", "Docx", Technology);
        }

        public override IIssueResources GetIssueResources()
        {
            return Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues.GetInstance(null);
        }

        /// <summary>
        /// Only the first column is compared, by exact string equality with the item's Element, so
        /// the row must hold at least one entry.
        /// </summary>
        public override bool MatchInvEntryRow(ApiUsagesInventoryItem item, string[] row)
        {
            return item.Element == row[0];
        }

        /// <summary>
        /// Adds up the per-file line counts whose FileId, read as a path, ends in one of the listed
        /// extensions.
        /// </summary>
        public override int CountLinesOfCode(IEnumerable<Miberia.Common.Contracts.AssessmentModel.Models.LineCountsEntry> lineCountsEntries)
        {
            return lineCountsEntries.Where(x => FileExtensions.Contains(Path.GetExtension(x.FileId))).Sum(x => x.Count);
        }

        public override int CountCodeFiles(IEnumerable<Miberia.Common.Contracts.AssessmentModel.Models.FileInfoEntry> fileEntries)
        {
            return fileEntries.Count(x => FileExtensions.Contains(Path.GetExtension(x.Path)));
        }

        public override int CountProjectFiles(IEnumerable<Miberia.Common.Contracts.AssessmentModel.Models.FileInfoEntry> fileEntries)
        {
            return 0;
        }

        public override string GetSnowparkLibrary()
        {
            return FormatHelper.ProductVersion("1.41.0", 3);
        }

        public override string GetNugetVersion()
        {
            // The null-conditional chain returns null instead of throwing when the assembly, its
            // name or its version is missing.
            return GetType().Assembly?.GetName()?.Version?.ToString();
        }
    }
}
