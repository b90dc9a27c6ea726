/*
 * Base row for top-level object reports, with sixteen string columns ordered 0 to 15 through
 * ReportColumn attributes. Equality, hashing and the text dump all use reflection over every
 * public property of the runtime type, so columns added by derived classes take part
 * automatically. Null and empty values are treated as the same in both comparison and hashing.
 */
using System;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Text;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment
{
    public abstract class TopLevelReportItem : IReportField
    {
        [ReportColumn(order: 0)]
        public string PartitionKey { get; set; } = string.Empty;
        [ReportColumn(order: 1)]
        public string FileType { get; set; } = string.Empty;
        [ReportColumn(order: 2)]
        public string ObjectName { get; set; } = string.Empty;
        [ReportColumn(order: 3)]
        public string HighLevelObject { get; set; } = string.Empty;
        [ReportColumn(order: 4)]
        public string ObjectDB { get; set; } = string.Empty;
        [ReportColumn(order: 5)]
        public string FileName { get; set; } = string.Empty;
        [ReportColumn(order: 6)]
        public string LineNumber { get; set; } = string.Empty;
        [ReportColumn(order: 7)]
        public string LinesOfCode { get; set; } = string.Empty;
        [ReportColumn(order: 8)]
        public string EWIsNumber { get; set; } = string.Empty;
        [ReportColumn(order: 9)]
        public string HighestEWISeverity { get; set; } = string.Empty;
        [ReportColumn(order: 10)]
        public string UDFsUsed { get; set; } = string.Empty;
        [ReportColumn(order: 11)]
        public string EWIs { get; set; } = string.Empty;
        [ReportColumn(order: 12)]
        public string CharacterCount { get; set; } = string.Empty;
        [ReportColumn(order: 13)]
        public string ConversionStatus { get; set; } = string.Empty;
        [ReportColumn(order: 14)]
        public string CharacterConversionPercentage { get; set; } = string.Empty;
        [ReportColumn(order: 15)]
        public string LoCConversionPercentage { get; set; } = string.Empty;

        /// <summary>
        /// Each argument is stored exactly as given, with no validation or trimming.
        /// </summary>
        public TopLevelReportItem(string partitionKey, 
            string fileType,
            string objectName, 
            string highLevelObject, 
            string objectDb, 
            string fileName, 
            string lineNumber, 
            string linesOfCode, 
            string ewisNumber, 
            string highestEwiSeverity, 
            string udfsUsed, 
            string ewis, 
            string characterCount, 
            string conversionStatus, 
            string characterConversionPercentage, 
            string locConversionPercentage)
        {
            PartitionKey = partitionKey;
            FileType = fileType;
            ObjectName = objectName;
            HighLevelObject = highLevelObject;
            ObjectDB = objectDb;
            FileName = fileName;
            LineNumber = lineNumber;
            LinesOfCode = linesOfCode;
            EWIsNumber = ewisNumber;
            HighestEWISeverity = highestEwiSeverity;
            UDFsUsed = udfsUsed;
            EWIs = ewis;
            ConversionStatus = conversionStatus;
            CharacterCount = characterCount;
            CharacterConversionPercentage = characterConversionPercentage;
            LoCConversionPercentage = locConversionPercentage;
        }

        public TopLevelReportItem()
        {
        }

        /// <summary>
        /// Returns false for anything not derived from TopLevelReportItem.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not TopLevelReportItem item)
            {
                return false;
            }

            // Stops at the first property whose string forms differ.
            foreach (var property in GetType().GetProperties())
            {
                if (!PropertyEquals(property.GetValue(this)?.ToString(), property.GetValue(item)?.ToString()))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashing the ToString text keeps the hash consistent with Equals, because a null
            // value and an empty string both print as nothing after the property name.
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            var type = GetType();
            var builder = new StringBuilder();
            builder.AppendLine($"-----------------------------------------------------");
            // Only public properties appear, each on its own tab-indented line between two dashed
            // rules, in the order reflection returns them.
            foreach (var property in type.GetProperties())
            {
                builder.AppendLine("\t" + property.Name + ": " + property.GetValue(this)?.ToString());
            }
            builder.AppendLine($"-----------------------------------------------------");

            return builder.ToString();
        }

        /// <summary>
        /// Null or empty on both sides counts as equal, so null against empty returns true.
        /// Otherwise the comparison is ordinal and case-sensitive, and a null self against a
        /// non-empty other returns false.
        /// </summary>
        private bool PropertyEquals(string selfProperty, string otherProperty)
        {
            if (string.IsNullOrEmpty(selfProperty) && string.IsNullOrEmpty(otherProperty))
            {
                return true;
            }

            return selfProperty?.Equals(otherProperty) ?? false;
        }
    }
}
