/*
 * A Transformation subtype that adds no members beyond its base class.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public class DsxCopyTransformation : Transformation
{
}
