/*
 * Builds the AssessmentSetup for one assessment run from a source language and report directory
 * fixed at construction. BuildAssessmentSetup first writes the language into the static
 * AssessmentModeLanguageData.CurrentLanguage and then reads that language's contracts, required
 * object details and embedded-category flag back from it, so the assignment must come before the
 * lookups.
 */
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.PythonSnow.Common.AssessmentMode;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.Common.Assessment;

// This is not the Builder pattern, it just uses a builder to create the AssessmentSetup
public class AssessmentSetupBuilder : IAssessmentSetupBuilder
{
    private readonly string _reportDirectory;
    private readonly string _sourceLanguage;

    public AssessmentSetupBuilder(string sourceLanguage, string reportDirectory)
    {
        _reportDirectory = reportDirectory;
        _sourceLanguage = sourceLanguage;
    }

    public AssessmentSetup BuildAssessmentSetup(ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader,
        string sessionTimestamp)
    {
        // This is shared static state, so it also changes the language seen by every other reader
        // of AssessmentModeLanguageData, such as SmaAssessmentSetup.
        AssessmentModeLanguageData.CurrentLanguage = _sourceLanguage;
        return new AssessmentSetup()
        {
            Notifications = new() { NotificationsCatalog = new List<Miberia.Common.AssessmentModel.Report.NotificationDefinition>() },
            ReportPath = _reportDirectory,
            TransformationContracts = AssessmentModeLanguageData.GetCurrentTransformationContracts(),
            CollectAssessmentContracts = AssessmentModeLanguageData.GetCurrentAssessmentContracts(),
            CodeModelWriter = codeModelWriter,
            CodeModelReader = codeModelReader,
            DefaultNodeStatus = AssessmentStatus.Migrated,
            RequiredObjectDetails = AssessmentModeLanguageData.GetCurrentRequiredObjectDetails(),
            EnableEmbeddedCategory = AssessmentModeLanguageData.GetCurrentEnableEmbeddedCategory(),
            SessionTimestamp = sessionTimestamp,
            Reports = ReportFlags.Elements | ReportFlags.Summary,
        };
    }
}
