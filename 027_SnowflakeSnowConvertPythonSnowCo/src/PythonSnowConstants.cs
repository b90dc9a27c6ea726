/*
 * String constants shared across the converter: the technology name, directory and file names,
 * setting keys, pinned library versions, a default EWI code and a fallback file name.
 */
using System.IO;

namespace Snowflake.SnowConvert.PythonSnow.Common;

public static class PythonSnowConstants
{
    public const string PythonTechnologyName = "Python";

    // Directory Name for the common objects created by the application
    public const string CommonEFDirectory = "CommonEF";

    /// <summary>
    /// nameof gives the member's own name, so the value is "IsInputDirectory"; the same holds for
    /// the other nameof constants.
    /// </summary>
    public const string IsInputDirectory = nameof(IsInputDirectory);
    public const string DotMiberia = ".miberia";

    public const string SessionTimestamp = nameof(SessionTimestamp);
    public const string WorkspaceInputFile = "input.wsp";
    public const string Assets = nameof(Assets);
    public const string PythonSnowConvert = nameof(PythonSnowConvert);

    /// <summary>
    /// The key string is "GenerateDump", which differs from the member name.
    /// </summary>
    public const string ShouldGenerateDump = "GenerateDump";

    public const string CustomMapDirectoryKey = "CustomMapDirectory";

    public const string SnowparkPythonVersion = "1.41.0";
    public const string SnowparkPandasVersion = "1.41.0";
    public const string PandasVersion = "2.1.4";
    public const string DefaultEwiCode = "SPRKPY1032";
    public const string DefaultFileName = "current filename source is empty";
    /// <summary>
    /// A fully qualified member path, used as a single string rather than split into parts.
    /// </summary>
    public const string DataFrameGetAttrElement = "pyspark.sql.dataframe.DataFrame.__getattr__";

    public const string ConnectionFileOutput = "connection.json";
}
