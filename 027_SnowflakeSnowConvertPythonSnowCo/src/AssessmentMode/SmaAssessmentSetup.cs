/*
 * Holds the assessment settings for one language and report path, read from
 * AssessmentModeLanguageData when the object is built. The constructor sets the static
 * CurrentLanguage first so that the three lookups that follow resolve against the given language.
 * Like AssessmentSetupBuilder, nodes default to Migrated and only element and summary reports are
 * requested.
 */
using Snowflake.SnowConvert.PythonSnow.Common.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Snowflake.SnowConvert.PythonSnow.Common.AssessmentMode;

public class SmaAssessmentSetup : IExtendedAssessmentSetup
{
    /// <summary>
    /// A fresh, default NotificationsSetup for each instance.
    /// </summary>
    public NotificationsSetup Notifications { get; } = new NotificationsSetup();
    public List<string> TransformationContracts { get; }
    public List<string> CollectAssessmentContracts { get; }
    public HashSet<string> RequiredObjectDetails { get; }

    public SmaAssessmentSetup(string sourceLanguage, string reportPath)
    {
        // Changing the static language here affects every other reader of
        // AssessmentModeLanguageData, not just this instance.
        AssessmentModeLanguageData.CurrentLanguage = sourceLanguage;
        TransformationContracts = AssessmentModeLanguageData.GetCurrentTransformationContracts();
        CollectAssessmentContracts = AssessmentModeLanguageData.GetCurrentAssessmentContracts();
        RequiredObjectDetails = AssessmentModeLanguageData.GetCurrentRequiredObjectDetails();
        ReportPath = reportPath;
    }

    public string ReportPath { get; }
    public AssessmentStatus DefaultNodeStatus => AssessmentStatus.Migrated;
    public ReportFlags Reports => ReportFlags.Elements | ReportFlags.Summary;
}
