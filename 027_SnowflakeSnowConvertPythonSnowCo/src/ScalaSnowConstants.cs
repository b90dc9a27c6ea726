/*
 * Collects the string constants the converter shares: asset and output names, build-tool file
 * names and extensions, JSON configuration keys, and fixed values such as supported versions and a
 * default code. Each is a const, so its value is copied into every assembly that references it at
 * compile time, and a change only takes effect once those assemblies are rebuilt.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.PythonSnow.Common;

public static class ScalaSnowConstants
{
    /// <summary>
    /// Default file name value to use when the filename is empty
    /// </summary>
    public const string DefaultFileName = "current filename source is empty";

    // Files assets
    public const string AssessmentModel = "AssessmentModel";
    public const string DetailedDocxReportFileName = "DetailedReport.docx";
    public const string CommonEFDirectory = "CommonEF";
    /// <summary>
    /// Extension constants keep their leading dot, unlike tool names such as Sbt and Gradle below.
    /// </summary>
    public const string Jar = ".jar";
    public const string IsInputDirectory = "IsInputDirectory";
    public const string Lib = "lib";
    public const string Miberia = ".miberia";
    public const string SessionTimestamp = "SessionTimestamp";
    /// <summary>
    /// Holds the artifact name with its 2.12 suffix and the version 3.1.2, joined by a colon.
    /// </summary>
    public const string SupportedSparkDependencyVersion = "spark-core_2.12:3.1.2";
    public const string WorkspaceInputFile = "input.wsp";
    public const string GradleFile = "build.gradle";
    public const string KotlinGradleFile = "build.gradle.kt";
    public const string SbtFile = "build.sbt";
    public const string MavenFile = "pom.xml";

    //Keys for json configuration
    public const string CustomMapDirectoryKey = "CustomMapDirectory";
    public const string SqlExtractionFileDirectoryKey = "SqlExtractionFileDirectory";

    // Values
    public const string SparkSnowConvert = "PythonSnowConvert";
    public const string Assets = "Assets";
    public const string Scala = "Scala";
    public const string Sbt = "sbt";
    public const string Gradle = "Gradle";
    public const string Maven = "Maven";
    public const string SbtFileExtension = ".sbt";
    public const string GradleFileExtension = ".gradle";
    public const string XmlFileExtension = ".xml";
    public const string ShouldGenerateDump = "GenerateDump";
    public const string SnowparkScalaVersion = "1.17.0";
    public const string SparkReference = "org.apache.spark";
    public const string OutputEncryptionKeyParameterName = "OutputEncryptionKey";
    public const string LogsFolderName = "Logs";
    public const string DefaultEwiCode = "SPRKSCL1142";
}
