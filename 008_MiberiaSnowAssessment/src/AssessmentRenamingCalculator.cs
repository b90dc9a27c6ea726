/*
 * Builds the renaming report rows. It keeps only the model's detailed entries that pass the base
 * top-level check, have a NestingLevel detail of "1", and have a grammar element in the list of
 * CREATE statements. Each kept entry becomes a RenamingReportItem through the shared
 * CreateTopLevelItem. The Columns list decides which additional-detail keys are copied into the
 * item's properties of the same name. Any source or Snowflake name that is not already a detail on
 * the entry shows as "N/A".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IAssessmentDynamicCalculator))]
    [Export("Renaming", typeof(IAssessmentTopLevelCalculator))]
    public class AssessmentRenamingCalculator : AssessmentTopLevelCalculator<RenamingReportItem>
    {
        /// <summary>
        /// Compared as a string against the NestingLevel detail, so a value such as "01" or " 1"
        /// does not count as top level.
        /// </summary>
        private const string TopLevelNesting = "1";

        /// <summary>
        /// Matched exactly and case-sensitively against GrammarElement by List.Contains, so an
        /// element spelled "create table" or with extra spacing is left out of the report.
        /// </summary>
        private readonly List<string> validElementsList = new()
        {
            "CREATE TABLE",
            "CREATE PROCEDURE",
            "CREATE VIEW",
            "CREATE MACRO",
            "CREATE DATABASE",
            "CREATE SCHEMA",
            "CREATE FUNCTION",
            "CREATE MATERIALIZED VIEW"
        };

        [ImportingConstructor]
        public AssessmentRenamingCalculator(
            IPercentageCalculator conversionRateCalculator,
            ILocationService locationService,
            IEwiInformationService ewiInformation,
            IAssessmentConfigurationProvider configurationProvider,
            IObjectNameConfiguration objectNameConfiguration,
            ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory,
            IDependencyGraph dependencyGraph,
            IMigrationDataService migrationDataService
        ) : base(conversionRateCalculator,
                 locationService,
                 configurationProvider,
                 objectNameConfiguration,
                 codeUnitIssueTrackerFactory,
                 dependencyGraph,
                 migrationDataService)
        {
        }

        public override IEnumerable<string> Columns
        {
            get
            {
                // Each name is both the detail key that CreateTopLevelItem reads and the
                // RenamingReportItem property it writes to. These names replace the base columns
                // entirely, so the status and percentages that AddPostConversionInformation still
                // writes are not copied into this report.
                yield return nameof(RenamingReportItem.CodeUnit);
                yield return nameof(RenamingReportItem.SourceDatabase);
                yield return nameof(RenamingReportItem.SourceSchema);
                yield return nameof(RenamingReportItem.SourceName);
                yield return nameof(RenamingReportItem.SnowflakeDatabase);
                yield return nameof(RenamingReportItem.SnowflakeSchema);
                yield return nameof(RenamingReportItem.SnowflakeName);
            }
        }

        public override ReportKind Kind => ReportKind.RenamingReport;

        public override TopLevelCategory Category => TopLevelCategory.Unit;

        public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        {
            // Replaces the base loop so the element filter also applies. Because &&
            // short-circuits, IsValidElement is skipped for entries that fail the nesting check.
            // The query is lazy, so CreateTopLevelItem and its detail updates run only as the
            // caller enumerates.
            return model.GetDetailedEntriesWithAdditionalDetails()
                .Where(item => IsValidTopLevel(item) && IsValidElement(item))
                .Select(item => CreateTopLevelItem(model, item));
        }

        protected override bool IsValidTopLevel(Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            // An entry with no NestingLevel detail is rejected rather than treated as top level.
            return base.IsValidTopLevel(detailedConversionEntry)
                && detailedConversionEntry.AdditionalDetails.TryGetValue("NestingLevel", out var nestingLevel)
                && nestingLevel == TopLevelNesting;
        }

        private bool IsValidElement(Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            return validElementsList.Contains(detailedConversionEntry.GrammarElement);
        }
    }
}
