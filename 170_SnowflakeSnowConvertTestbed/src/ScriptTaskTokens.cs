/*
 * Lower-case tokens for script tasks: the exec command, the cell parameter source, the stop label
 * action, and four string-matching operators.
 */
namespace Snowflake.SnowConvert.Testbed;

internal static class ScriptTaskTokens
{
    internal const string CommandExec = "exec";
    internal const string ParameterSourceCell = "cell";
    internal const string LabelActionStop = "stop";
    internal const string OperatorEquals = "equals";
    internal const string OperatorContains = "contains";
    internal const string OperatorStartsWith = "starts_with";
    internal const string OperatorEndsWith = "ends_with";
}
