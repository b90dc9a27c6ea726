/*
 * An output node with no members beyond those of Transformation.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class OutputTransformation : Transformation
    {
    }
}
