/*
 * Builds the assessment settings for a run by combining the language's assessment setup from the
 * configuration provider with an optional extended setup, both supplied through MEF imports. The
 * public importing constructor takes the language setup, report directory and session timestamp
 * from its services and passes them to the private constructor, which throws if the language setup
 * is null. Contract lists and required object details are merged from both setups. The extended
 * setup's report path and default node status take precedence. The notification catalog is built
 * from the IssueName enum. Report flags are assigned first, and SetupElementsReport then adds the
 * Elements report and the categorizer's relevant type names.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.AssessmentModel.Report;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common.AssessmentMode;

[Export(typeof(AssessmentSetup))]
public class SnowAssessmentSetup : AssessmentSetup
{
    /// <summary>
    /// Used by BuildNotificationsList during construction to get each issue's code, description and
    /// severity.
    /// </summary>
    private readonly IEwiInformationService ewiInformation;

    [ImportingConstructor]
    public SnowAssessmentSetup(
        IEwiInformationService ewiInformation,
        IAssessmentConfigurationProvider configProvider,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader,
        IMigrationDataService migrationDataService,
        [Import("ElementsCategorizer")] ElementsCategorizerTypes categorizerType = ElementsCategorizerTypes.Attributes,
        [Import(AllowDefault = true)]
        IExtendedAssessmentSetup extendedAssessmentSetup = null,
        [Import("SkipReports", AllowDefault = true)]
        bool skipReports = false)
            : this(ewiInformation, configProvider?.Configuration?.AssessmentSetup, codeModelWriter, codeModelReader,
                   migrationDataService.ReportsPath, migrationDataService.SessionTimestamp, categorizerType, extendedAssessmentSetup, skipReports)
    {
    }

    private SnowAssessmentSetup(
        IEwiInformationService ewiInformation,
        ILanguageAssessmentSetup setup,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader,
        string reportDirectory,
        string sessionTimestamp,
        ElementsCategorizerTypes categorizerType = ElementsCategorizerTypes.Attributes,
        IExtendedAssessmentSetup extendedAssessmentSetup = null,
        bool skipReports = false)
    {
        // A configuration provider without an assessment setup reaches this point as null through
        // the public constructor and fails here.
        ArgumentNullException.ThrowIfNull(setup, nameof(setup));

        this.ewiInformation = ewiInformation;

        // When the extended setup exists but its ReportPath is null, the migration service's
        // reports path is used.
        ReportPath = extendedAssessmentSetup?.ReportPath ?? reportDirectory;
        Notifications = new NotificationsSetup
        {
            NotificationsCatalog = BuildNotificationsList(),
        };

        // The language setup's contracts come first and the extended ones follow. Without an
        // extended setup only the language contracts remain.
        TransformationContracts = [.. setup.TransformationContracts, .. (extendedAssessmentSetup?.TransformationContracts ?? [])];
        CollectAssessmentContracts = extendedAssessmentSetup?.CollectAssessmentContracts ?? [];

        CodeModelWriter = codeModelWriter;
        CodeModelReader = codeModelReader;
        // The extended setup's status value is cast to AssessmentStatus; without an extended setup
        // nodes default to Migrated.
        DefaultNodeStatus = extendedAssessmentSetup == null ? AssessmentStatus.Migrated : (AssessmentStatus)extendedAssessmentSetup.DefaultNodeStatus;

        RequiredObjectDetails = [.. setup.RequiredObjectDetails, .. (extendedAssessmentSetup?.RequiredObjectDetails ?? [])];
        EnableEmbeddedCategory = setup.EnableEmbeddedCategory;
        SessionTimestamp = sessionTimestamp;

        // This must run before SetupElementsReport, which ORs Elements into Reports; assigning
        // afterwards would drop that flag. With skipReports set, no flag is ever turned on.
        if (skipReports)
            Reports = ReportFlags.None;
        else
            Reports = ReportFlags.Notifications
            | ReportFlags.ConversionRate | ReportFlags.Summary | ReportFlags.Customs;
        SetupElementsReport(setup, categorizerType, skipReports);

        ObjectCriteria = setup.ObjectCriteria;
        IgnoreCommentsAsConvertedLines = setup.IgnoreCommentsAsConvertedLines;
    }

    public void SetupElementsReport(ILanguageAssessmentSetup setup, ElementsCategorizerTypes categorizerType, bool skipReports = false)
    {
        // The constructor has already rejected a null setup, but this method is public and may be
        // called again directly.
        if (setup == null) return;

        if (!skipReports)
            Reports |= ReportFlags.Elements;

        // Merges into the set built in the constructor, so type names already listed are not
        // duplicated.
        RequiredObjectDetails.UnionWith(setup.GetRelevantTypeNames(categorizerType));
        ElementsEntriesKeyParts = setup.ElementsEntriesKeyParts;
        ElementsCategorizerType = categorizerType;
    }

    private List<NotificationDefinition> BuildNotificationsList()
    {
        var notifications = new List<NotificationDefinition>();
        var issues = Enum.GetValues<IssueName>();
        foreach (var issue in issues)
        {
            // Several IssueName values may share a code. Only the first in enum order gets a
            // catalog entry, and its description is built with no format arguments.
            if (!notifications.Any(notification => notification.Code == ewiInformation.GetCode(issue)))
            {
                notifications.Add(new NotificationDefinition(
                    ewiInformation.GetCode(issue),
                    ewiInformation.GetDescription(issue, []),
                    ewiInformation.GetSeverity(issue)
                    ));
            }
        }

        return notifications;
    }
}
