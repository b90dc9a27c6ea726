/*
 * A transformation holding its filter condition text, which starts empty rather than null.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class FilterTransformation : Transformation
{
    public string FilterConditions { get; set; } = string.Empty;
}
