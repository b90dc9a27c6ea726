/*
 * Holds one Openflow parameter's name, value, description, and Provided and Sensitive flags.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal sealed record OpenflowParameter(
    string Description,
    string Name,
    bool Provided,
    bool Sensitive,
    string Value
);
