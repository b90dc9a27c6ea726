/*
 * Supplies scalar values for parameters and columns by name, each returning false when it has
 * none.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal interface IScalarLeafSource
{
    bool TryParameter(string parameter, out ScalarValue value);

    bool TryColumn(string column, out ScalarValue value);
}
