using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Reads the bound of a loop over a parameter from a statement.
///
/// <para>Returns null when the statement does not match the expected pattern.</para>
/// </summary>
public interface ISsisLoopBoundStatement
{
    /// <summary>
    /// resultName and variable name the loop's result and its loop parameter.
    /// </summary>
    TestbedHttpParameterBound? Read(string statement, string resultName, string variable);
}
