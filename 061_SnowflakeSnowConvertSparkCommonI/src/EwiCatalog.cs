/*
 * Builds a table of issue codes at construction by reading a CSV catalog through CsvFilesHelper
 * from an assembly obtained by name, and turns a code into an Issue on request. Each data row
 * becomes an Ewi record in EwiList. GetIssue takes the first record with a matching code and
 * builds an IssueType from its descriptions and category text.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Issues
{
    public class EwiCatalog : IEwiCatalog
    {
        public EwiCatalog()
        {
            LoadEwiList();
        }

        public IList<Ewi> EwiList { get; set; }

        public IIssue GetIssue(string ewiCode)
        {
            // This is a linear search, so if a code appears twice, the earlier row wins.
            var ewiDescription = EwiList.FirstOrDefault(a => a.EwiCode == ewiCode);
            if (ewiDescription == null)
            {
                return null;
            }
            // When the category text names no IssueCategory member, TryParse leaves ewiCategory at
            // the enum's default value and the issue is still built.
            Enum.TryParse(ewiDescription.Category, out IssueCategory ewiCategory);
            var issueType = new IssueType(ewiDescription.ShortDescription, ewiCategory, ewiDescription.GeneralDescription);
            return new Issue(ewiDescription.EwiCode, issueType);
        }

        private static Ewi Parse(string[] values)
        {
            const int expectedColumnNumber = 7;

            // A null row, or one whose column count is not seven, becomes an empty Ewi, which is
            // still added to the list.
            if (values != null && values.Length == expectedColumnNumber)
            {
                var ewiCode = values[0];
                var sparkType = values[1];
                var status = values[2];
                var category = values[3];
                var shortDescription = values[4];
                // An empty general-description column falls back to the short description.
                var generalDescription = string.IsNullOrEmpty(values[5]) ? shortDescription : values[5];

                return new Ewi(ewiCode, sparkType, status, category, shortDescription, generalDescription);
            }
            return new Ewi();
        }

        private void LoadEwiList()
        {
            EwiList = new List<Ewi>();
            const string conversionCatalog = "Snowflake.SnowConvert.PythonSnow.Assessment.Assets.ConversionCatalog.EwiCatalog.csv";
            var assembly = AssembliesHelper.GetAssembly("Snowflake.SnowConvert.PythonSnow.Assessment.dll");
            // Skip(1) drops the header row.
            foreach (var line in CsvFilesHelper.ReadAllLinesCSV(conversionCatalog, assembly).Skip(1))
            {
                var ewi = Parse(line);
                EwiList.Add(ewi);
            }
        }
    }
}
