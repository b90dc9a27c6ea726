/*
 * Builds the setup object for an assessment run. The source language and report directory are
 * fixed at construction, and the code model writer, reader and session timestamp are given on each
 * call. The contracts and details that depend on the language come from the static
 * AssessmentModeLanguageData tables, which are selected through its shared CurrentLanguage.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkSnow.Common.AssessmentMode;


namespace Snowflake.SnowConvert.SparkSnow.Common.Assessment;

public class AssessmentSetupBuilder : IAssessmentSetupBuilder
{
    private readonly string reportDirectory;
    private readonly string sourceLanguage;

    public AssessmentSetupBuilder(string sourceLanguage, string reportDirectory)
    {
        this.reportDirectory = reportDirectory;
        this.sourceLanguage = sourceLanguage;
    }

    public AssessmentSetup BuildAssessmentSetup(ICodeModelWriter codeModelWriter, ICodeModelReader codeModelReader,
        string sessionTimestamp)
    {
        // This assignment must run before the getters below, because each of them reads
        // CurrentLanguage, and it changes global state that every later caller sees. A null or
        // empty language yields empty contracts and no embedded category. A non-empty name other
        // than Scala makes the dictionary lookups throw.
        AssessmentModeLanguageData.CurrentLanguage = sourceLanguage;
        return new AssessmentSetup
        {
            Notifications = new NotificationsSetup { NotificationsCatalog = new() },
            ReportPath = reportDirectory,
            TransformationContracts = AssessmentModeLanguageData.GetCurrentTransformationContracts(),
            CollectAssessmentContracts = AssessmentModeLanguageData.GetCurrentAssessmentContracts(),
            CodeModelWriter = codeModelWriter,
            CodeModelReader = codeModelReader,
            DefaultNodeStatus = AssessmentStatus.Migrated,
            RequiredObjectDetails = AssessmentModeLanguageData.GetCurrentRequiredObjectDetails(),
            EnableEmbeddedCategory = AssessmentModeLanguageData.GetCurrentEnableEmbeddedCategory(),
            SessionTimestamp = sessionTimestamp,
            Reports =
                ReportFlags.All
        };
    }
}
