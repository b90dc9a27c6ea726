/*
 * Base for reports that turn each top-level detailed conversion entry into one row object.
 * EnumerateRows keeps the entries that IsValidTopLevel accepts. For each one, CreateTopLevelItem
 * first writes post-conversion details (character count, status and percentages) back onto the
 * entry. It then uses reflection to copy the detail whose key matches each Columns name into the
 * row's property of the same name. Subclasses choose the category, can change the columns, the
 * filter and the post-conversion details, while CreateCodeUnitInformation separately packages a
 * parsed node and its context with the injected services and a resolved code-unit id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// TTopLevelReportItem needs a parameterless constructor because each row starts as new
    /// TTopLevelReportItem() and is then filled by property name.
    /// </summary>
    public abstract class AssessmentTopLevelCalculator<TTopLevelReportItem> : AssessmentDynamicCalculator, IAssessmentTopLevelCalculator
        where TTopLevelReportItem : IReportField, new()
    {
        private readonly ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory;
        private readonly IAssessmentConfigurationProvider configurationProvider;
        protected readonly IObjectNameConfiguration objectNameConfiguration;
        private readonly IDependencyGraph dependencyGraph;
        private readonly IMigrationDataService migrationDataService;
        private readonly ICodeUnitInformationResolver codeUnitInformationResolver;
        private readonly ILocationService locationService;
        protected readonly IPercentageCalculator conversionRateCalculator;

        /// <summary>
        /// A format with one placeholder, applied with the invariant culture; a rate of 87.5
        /// becomes "87.5%".
        /// </summary>
        protected readonly string Percentage = "{0}%";
        protected AssessmentTopLevelCalculator(IPercentageCalculator conversionRateCalculator,
                                               ILocationService locationService,
                                               IAssessmentConfigurationProvider configurationProvider,
                                               IObjectNameConfiguration objectNameConfiguration,
                                               ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory,
                                               IDependencyGraph dependencyGraph,
                                               IMigrationDataService migrationDataService)
        {
            // Throws early when the object definition is missing, because the code-unit resolver
            // below is built from it.
            ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration?.ObjectDefinition);
            this.migrationDataService = migrationDataService;
            this.codeUnitIssueTrackerFactory = codeUnitIssueTrackerFactory;
            this.conversionRateCalculator = conversionRateCalculator;
            this.locationService = locationService;
            this.configurationProvider = configurationProvider;
            this.objectNameConfiguration = objectNameConfiguration;
            this.dependencyGraph = dependencyGraph;
            codeUnitInformationResolver = new CodeUnitInformationResolver(configurationProvider.Configuration.ObjectDefinition);
        }

        public virtual IEnumerable<string> Columns
        {
            get
            {
                // Each name is both an additional-detail key and a property name on the row type.
                // A name the row type lacks is skipped without error in CreateTopLevelItem.
                yield return "PartitionKey";
                yield return "FileType";
                yield return "ObjectName";
                yield return "HighLevelObject";
                yield return "ObjectDB";
                yield return "FileName";
                yield return "LineNumber";
                yield return "LinesOfCode";
                yield return "EWIsNumber";
                yield return "HighestEWISeverity";
                yield return "UDFsUsed";
                yield return "EWIs";
                yield return "CharacterCount";
                yield return "ConversionStatus";
                yield return "CharacterConversionPercentage";
                yield return "LoCConversionPercentage";
            }
        }

        protected override bool DisableFieldGeneration => true;

        public virtual CodeUnitInformation CreateCodeUnitInformation<T>(CodeUnitIdentity codeUnitIdentity, ICompound node, T ctx) where T : class, ISnowReportContext
        {
            // The id comes from the resolver's name unless the node carries a non-empty decorated
            // id; see GetResolvedCodeUnitId.
            var codeUnitId = GetResolvedCodeUnitId(node, ctx);
            var issueTracker = codeUnitIssueTrackerFactory.CreateCodeUnitIssueTracker();

            return new CodeUnitInformation(node, ctx, locationService, configurationProvider?.Configuration?.ObjectDefinition, objectNameConfiguration, codeUnitIdentity, codeUnitId, issueTracker, migrationDataService);
        }

        public abstract TopLevelCategory Category { get; }

        public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        {
            foreach (var item in model.GetDetailedEntriesWithAdditionalDetails())
            {
                if (IsValidTopLevel(item))
                {
                    yield return CreateTopLevelItem(model, item);
                }
            }
        }

        protected virtual bool IsValidTopLevel(Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            return detailedConversionEntry.IsTopLevelOfCategory(Category);
        }

        protected IReportField CreateTopLevelItem(IAssessmentModeModel model, Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            // Runs before the column copy, which reads the entry's details after this update.
            AddPostConversionInformation(model, detailedConversionEntry);

            var reportItem = new TTopLevelReportItem();
            var itemType = reportItem.GetType();

            foreach (var level in Columns)
            {
                // A missing key and an empty value both end up as "N/A".
                var value = "N/A";
                if (detailedConversionEntry.AdditionalDetails.TryGetValue(level, out var result))
                {
                    value = string.IsNullOrEmpty(result) ? value : result;
                }

                // GetProperty matches the name case-sensitively among public properties, and
                // SetValue passes a string, so a matching property must be string-typed or the
                // call throws.
                itemType.GetProperty(level)?.SetValue(reportItem, value);
            }

            return reportItem;

        }

        protected virtual void AddPostConversionInformation(IAssessmentModeModel model, Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            var charCount = detailedConversionEntry.NodeConversionSummary.TotalCharCount.ToString();
            var charConversionRate = conversionRateCalculator.GetRate(detailedConversionEntry.CharacterConversionRate);
            var locConversionRate = conversionRateCalculator.GetRate(detailedConversionEntry.LoCConversionRate);
            // Read with the indexer instead of TryGetValue, unlike the other details read here.
            var codeUnitCategory = detailedConversionEntry.AdditionalDetails["CodeUnitCategory"];
            // Out-of-scope units get "N/A" for status and the LoC percentage, but their character
            // percentage is still written.
            var isOutOfScope = codeUnitCategory == "OUT OF SCOPE";
            string conversionStatus;
            // A non-empty IntrinsicConversionStatus takes priority over the status derived from
            // the LoC rate.
            if (detailedConversionEntry.AdditionalDetails.TryGetValue("IntrinsicConversionStatus", out var intrinsicStatus) && !string.IsNullOrEmpty(intrinsicStatus))
            {
                conversionStatus = intrinsicStatus;
            }
            else
            {
                conversionStatus = GetConversionStatus(locConversionRate);
            }

            MutateAdditionalDetails(model, detailedConversionEntry, builder => builder
                .WithCharacterCount(charCount)
                .WithConversionStatus(isOutOfScope ? "N/A" : conversionStatus)
                .WithCharacterConversionPercentage(string.Format(CultureInfo.InvariantCulture, Percentage, charConversionRate))
                .WithLoCConversionPercentage(isOutOfScope ? "N/A" : string.Format(CultureInfo.InvariantCulture, Percentage, locConversionRate)));
        }

        protected static void MutateAdditionalDetails(IAssessmentModeModel model, Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry, Action<PostConversionDetailsBuilder> apply)
        {
            if (model != null)
            {
                // With a model, the change goes through UpdateDetailedEntryAdditionalDetails. A
                // null model makes the builder work on the entry's details directly.
                model.UpdateDetailedEntryAdditionalDetails(detailedConversionEntry, raw => apply(new PostConversionDetailsBuilder(raw)));
            }
            else
            {
                apply(new PostConversionDetailsBuilder(detailedConversionEntry.AdditionalDetails));
            }
        }

        private string GetConversionStatus(double locConversionRate)
        {
            // Uses exact double equality: only exactly 100 gives Success and only exactly 0 gives
            // NotSupported, so 99.99 or 0.01 gives Partial.
            return locConversionRate switch
            {
                100.00 => "Success",
                0.00 => "NotSupported",
                _ => "Partial"
            };
        }

        private string GetResolvedCodeUnitId(ICompound node, ISnowReportContext ctx)
        {
            var codeUnitId = codeUnitInformationResolver.GetCodeUnitName(node, ctx);

            // For error nodes, the resolver's name is kept and the decoration lookup is skipped.
            if (node.IsError)
            {
                return codeUnitId;
            }
            var resolvedId = Decorations.AssessmentDecorations.GetCodeUnitId(node, ctx.ItemInstance);
            // A non-empty decorated id replaces the resolver's name; a null or empty one leaves
            // the name as it is.
            if (!string.IsNullOrEmpty(resolvedId))
            {
                codeUnitId = resolvedId;
            }
            return codeUnitId;
        }
    }
}
