using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

/// <summary>
/// Holds the session setup statements found in the source so they can be written out again
/// together.
/// </summary>
public class SnowparkConnectSessionInitializationContext
{
    public PySmallStat SetAppNameStatement { get; set; }
    public PySmallStat SetMasterStatement { get; set; }
    public PySmallStat ConfCreationStatement { get; set; }

    // Captured SparkConf variable name from the original code (e.g., "conf" or "my_conf")
    public string ConfVariableName { get; set; }

    /// <summary>
    /// The creation of the conf object alone does not count as configuration.
    /// </summary>
    public bool HasConfigurationStatements =>
        SetAppNameStatement != null || SetMasterStatement != null;

    /// <summary>
    /// The conf creation statement comes first, so the setters that use it follow after it is
    /// defined; null statements are left out.
    /// </summary>
    public IEnumerable<PySmallStat> GetOrderedStatements()
    {
        // Add SparkConf creation statement first if needed
        if (ConfCreationStatement != null)
            yield return ConfCreationStatement;

        // Add the rest of the configuration statements
        if (SetAppNameStatement != null)
            yield return SetAppNameStatement;
        if (SetMasterStatement != null)
            yield return SetMasterStatement;
    }

    /// <summary>
    /// Resets everything, so statements from one file do not carry over to the next.
    /// </summary>
    public void Clear()
    {
        ConfCreationStatement = null;
        SetAppNameStatement = null;
        SetMasterStatement = null;
        ConfVariableName = null;
    }
}
