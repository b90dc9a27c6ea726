/*
 * A JoinerTransformation that adds a join condition string, which starts empty.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class InfPcJoinerTransformation : JoinerTransformation
{
    public string JoinCondition { get; set; } = string.Empty;
}
