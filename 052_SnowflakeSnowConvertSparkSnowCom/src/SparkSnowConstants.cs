/*
 * Declares the supported source languages and shared string constants for file names, extensions,
 * folder names, setting keys and version strings.
 */
namespace Snowflake.SnowConvert.SparkSnow.Common;


/// <summary>
/// The member name doubles as the language key in AssessmentModeLanguageData through nameof, so
/// renaming it changes that key.
/// </summary>
public enum SourceLanguage
{
    Scala,
}

public static class SparkSnowConstants
{
    /// <summary>
    /// A namespace-style prefix ending in a dot, so a resource name can be appended to it directly.
    /// </summary>
    public const string SparkSnowCommonAssets = "Snowflake.SnowConvert.SparkSnow.Common.Assets.";
    public const string AssessmentModel = "AssesmentModel";
    public const string AssessmentReportExcelFileName = "AssessmentReport.xlsm";
    public const string AssessmentReportPowerBIFileName = "AssessmentReport.pbix";
    public const string DetailedDocxReportFileName = "DetailedReport.docx";
    public const string CommonEFDirectory = "CommonEF";

    public const string Jars = ".jars";
    public const string Jar = ".jar";
    public const string Encoding = "Encoding";
    public const string IsInputDirectory = "IsInputDirectory";
    public const string Lib = "lib";
    public const string MigratedApplication = "MigratedApplication";
    public const string Miberia = ".miberia";
    public const string SessionTimestamp = "SessionTimestamp";
    public const string SparkSnowCommonDll = "Snowflake.SnowConvert.SparkSnow.Common.dll";
    public const string SupportedSparkDependencyVersion = "spark-core_2.12:3.1.2";
    public const string WorkspaceInputFile = "input.wsp";
    public const string GradleFile = "build.gradle";
    public const string KotlinGradleFile = "build.gradle.kt";
    public const string SbtFile = "build.sbt";
    public const string MavenFile = "pom.xml";

    public const string CustomMapDirectoryKey = "CustomMapDirectory";
    public const string SqlExtractionFileDirectoryKey = "SqlExtractionFileDirectory";

    /// <summary>
    /// These nameof constants hold the text of their own identifiers, so renaming one changes its
    /// value.
    /// </summary>
    public const string SparkSnowConvert = nameof(SparkSnowConvert);
    public const string GenericInfrastructureController = nameof(GenericInfrastructureController);
    public const string FgpExtension = ".fgp";
    public const string SqlExtractionInventory = "SqlExtractionInventory.csv";

    public const string Assets = "Assets";
    /// <summary>
    /// Equals the key used in AssessmentModeLanguageData, whereas Sbt is lowercase and is not
    /// derived with nameof.
    /// </summary>
    public const string Scala = nameof(Scala);
    public const string Sbt = "sbt";
    public const string Gradle = nameof(Gradle);
    public const string Maven = nameof(Maven);

    /// <summary>
    /// The same three extensions that SclFileNameExtensions lists as project configuration files.
    /// </summary>
    public const string SbtFileExtension = ".sbt";
    public const string GradleFileExtension = ".gradle";
    public const string XmlFileExtension = ".xml";
        
    public const string ShouldGenerateDump = "GenerateDump";
    public const string SnowparkVersion = "1.7.0";
    public const string SparkReference = "org.apache.spark";
    public const string DefaultFileName = "current filename source is empty";
    public const string LogsFolderName = "Logs";
    public const string DefaultEwiCode = "SPRKSCL1142";
}
