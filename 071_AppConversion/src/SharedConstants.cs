// Written from their callers (SparkSnowCodeProcessor, SnowflakeProductRunner): the first commit holds no
// SharedConstants or SparkConstants. The parameter keys are the ones the engine's tasks read (112 DictKeys).
namespace Snowflake.SnowConvert.SparkSnowCommon
{
    public static class SharedConstants
    {
        public const string IsPathFileParamName = "IsInputDirectory";
        public const string EwiMappingPathParamName = "EwiMappingPath";
        public const string PackageExtensionsPathName = "PackageExtensionsPath";
        public const string ScalaPathsParamName = "ScalaPaths";
    }
}

namespace App.Conversion
{
    public static class SparkConstants
    {
        public const string PythonFileExtension = ".py";
        public const string JupyterNotebookExt = ".ipynb";
        public const string ScalaFileExtExt = ".scala";
        public const string Sbt = ".sbt";
        public const string JarExt = ".jar";
        public const string ClassExt = ".class";
    }
}
