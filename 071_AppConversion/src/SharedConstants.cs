// Written from their callers (SparkSnowCodeProcessor, SnowflakeProductRunner): the first commit holds no
// SharedConstants or SparkConstants. The parameter keys are the ones the engine's tasks read (112 DictKeys), the
// source extensions 112's FileExtensions.
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

namespace Snowflake.SnowConvert.SparkSnowCommon
{
    public static class SharedConstants
    {
        public const string IsPathFileParamName = DictKeys.IsInputDirectory;
        public const string EwiMappingPathParamName = "EwiMappingPath";
        public const string PackageExtensionsPathName = "PackageExtensionsPath";
        public const string ScalaPathsParamName = "ScalaPaths";
    }
}

namespace App.Conversion
{
    public static class SparkConstants
    {
        public const string PythonFileExtension = FileExtensions.SourceCode.PythonSourceCode;
        public const string JupyterNotebookExt = FileExtensions.SourceCode.JupyterNotebook;
        public const string ScalaFileExtExt = FileExtensions.SourceCode.ScalaSourceCode;
        public const string Sbt = ".sbt";
        public const string JarExt = ".jar";
        public const string ClassExt = ".class";
        public const string DbcExt = FileExtensions.DatabricksArchiveExtension;
    }
}
