/*
 * Deployment destination; EnumMember supplies the lowercase names used when the value is
 * serialized.
 */
using System.Runtime.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

public enum DeployTarget
{
    [EnumMember(Value = "snowflake")]
    Snowflake,

    [EnumMember(Value = "source")]
    Source
}
