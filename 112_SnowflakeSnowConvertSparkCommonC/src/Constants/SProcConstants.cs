namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants
{
    /// <summary>
    /// Constants used for the stored procedures generation
    /// </summary>
    public static class SProcConstants
    {
        /// <summary>
        /// Entry point stage constant string to validate in the code of the types
        /// </summary>
        public const string ENTRYPOINTSTAGE = "%%ENTRYPOINTSTAGE";

        /// <summary>
        /// Entry point file constant string to validate in the code of the types
        /// </summary>
        public const string ENTRYPOINTFILE = "%%ENTRYPOINTFILE";

        /// <summary>
        /// Stored Procedure's name constant string to validate in the code of the types
        /// </summary>
        public const string SPROCNAME = "%%SPROCNAME";

        /// <summary>
        /// Stored Procedure's return type constant string to validate in the code of the types
        /// </summary>
        public const string SPROCRETURNTYPE = "%%SPROCRETURNTYPE";

        /// <summary>
        /// Stored Procedure's language constant string to validate in the code of the types
        /// </summary>
        public const string SPROCLANGUAGE = "%%SPROCLANGUAGE";

        /// <summary>
        /// Stored Procedure's runtime constant string to validate in the code of the types
        /// </summary>
        public const string SPROCRUNTIME = "%%RUNTIME";

        /// <summary>
        /// Stored Procedure's Packages constant string to validate in the code of the types
        /// </summary>
        public const string SPROCPACKAGES = "%%PACKAGES";

        /// <summary>
        /// Full name for the entrypoint constant string to validate in the code of the types
        /// </summary>
        public const string ENTRYPOINTFULLNAME = "%%ENTRYPOINTFULLNAME";

        /// <summary>
        /// Procedure params constant string to validate in the code of the types
        /// </summary>
        public const string SPROCPARAMS = "%%SPROCPARAMS";

        /// <summary>
        /// Constant of the string of COMPRESS FILE
        /// </summary>
        public const string COMPRESSFILE = "%%COMPRESSFILE";

        /// <summary>
        /// Constant of the scala string
        /// </summary>
        public const string ScalaLanguage = "SCALA";

        /// <summary>
        /// Constant of the python string
        /// </summary>
        public const string PythonLanguage = "PYTHON";

        /// <summary>
        /// Constant of the jar extension string
        /// </summary>
        public const string JarExtension = ".jar";

        /// <summary>
        /// Constant of the zip extension string
        /// </summary>
        public const string ZipExtension = ".zip";

        /// <summary>
        /// Constant of the python packages string to append on the procedures template
        /// </summary>
        public const string PythonPackages = "snowflake-snowpark-python";

        /// <summary>
        /// Constant of the scala packages string to append on the procedures template
        /// </summary>
        public const string ScalaPackages = @"com.snowflake:snowpark:latest";

        /// <summary>
        /// Constant of the python Runtime string
        /// </summary>
        public const string PythonRuntime = "3.8";

        /// <summary>
        /// Constant of the scala Runtime string
        /// </summary>
        public const string ScalaRuntime = "2.12";
    }
}
