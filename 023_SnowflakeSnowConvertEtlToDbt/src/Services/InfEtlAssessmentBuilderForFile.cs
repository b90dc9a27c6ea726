/*
 * Builds assessment report items for one source file, sharing a single item among all
 * "Instance"-kind elements that have the same name. CreateBuilderForPipelineElement hands this
 * builder to an InfPcEtlAssessmentBuilderForPipelineContainer, whose children default to that
 * kind. Each new item is added to ReplatformCalculator once, and a reused item is never added
 * again. Full names are passed through InfPcNameUtilities.RemoveTransformationSuffixIfRequired
 * before they are used.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLReplatform;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class InfEtlAssessmentBuilderForFile : EtlAssessmentBuilderForUnit
{
    /// <summary>
    /// Keyed by element name with the default case-sensitive comparer, and kept for the builder's
    /// lifetime, so repeated "Instance" names in one file get the same item.
    /// </summary>
    private Dictionary<string, EtlReplatformReportItem> partialEntries = new();

    public InfEtlAssessmentBuilderForFile(
        string currentFileName,
        EtlTechnology technologyId,
        string sessionId,
        string migrationId,
        IEwiInformationService ewiInformationService,
        IEtlReplatformIssueCalculator issueCalculator,
        IEtlReplatformCalculator replatformCalculator)
        : base(currentFileName, technologyId, sessionId, migrationId,
               ewiInformationService, issueCalculator, replatformCalculator)
    {
    }

    public override IEtlAssessmentBuilderForPipelineContainer CreateBuilderForPipelineElement(
        string categoryName, string containerName)
    {
        return new InfPcEtlAssessmentBuilderForPipelineContainer(categoryName, containerName, this);
    }

    protected override EtlReplatformReportItem GetReportItemForElement(string name, string subType, string kind)
    {
        var isInstance = kind == "Instance";

        bool useExistingPartialEntry = false;
        EtlReplatformReportItem entry;

        // Example: the first call for "X" finds no entry, so a new one is made and added; a second
        // call for "X" returns that same object and skips the Add.
        if (kind == "Instance")
        {
            // InformaticaETLs is the only technology that uses the "Instance" kind.
            // Therefore, all the entries that have this kind, are going to be partial entries.
            useExistingPartialEntry = partialEntries.TryGetValue(name, out var existingEntry);
            entry = existingEntry ?? new EtlReplatformReportItem();
        }
        else
        {
            entry = new EtlReplatformReportItem();
        }

        // Skipping Add for a reused entry stops the calculator from counting the same instance
        // twice.
        if (!useExistingPartialEntry)
        {
            ReplatformCalculator.Add(entry);
        }

        if (isInstance)
        {
            // Reassigning an existing entry stores the same object again, so it changes nothing.
            partialEntries[name] = entry;
        }

        return entry;
    }

    protected override string FormatFullNameForReportItem(string fullName)
    {
        return InfPcNameUtilities.RemoveTransformationSuffixIfRequired(fullName);
    }
}
