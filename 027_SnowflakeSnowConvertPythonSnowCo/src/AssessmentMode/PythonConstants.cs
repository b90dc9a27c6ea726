using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.AssessmentMode;

// Written from its caller AssessmentModeLanguageData: the assessment settings of Python sources, in the form of 052's Scala ones.
public static class PythonConstants
{
    public static List<string> CollectAssessmentContracts { get; } = ["Spark->Snowpark"];
    public static bool EnableEmbeddedCategory => true;
    public static List<string> Prefixes { get; } = [PyConstants.Prefix];
    public static HashSet<string> RequiredObjectDetails { get; } = ["PyClassDef", "PyFuncDef"];
    public static List<string> TransformationContracts { get; } = ["Spark->Snowpark"];
}

// "Py" is the short name of the same language, so it shares the Python settings.
public static class PyConstants
{
    internal const string Prefix = "Py";
    public static List<string> CollectAssessmentContracts => PythonConstants.CollectAssessmentContracts;
    public static bool EnableEmbeddedCategory => PythonConstants.EnableEmbeddedCategory;
    public static List<string> Prefixes => PythonConstants.Prefixes;
    public static HashSet<string> RequiredObjectDetails => PythonConstants.RequiredObjectDetails;
    public static List<string> TransformationContracts => PythonConstants.TransformationContracts;
}
