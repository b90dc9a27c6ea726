/*
 * A select node with one flag for treating duplicate keys as errors.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class SelectTransformation : Transformation
    {
        public bool TreatDuplicateKeysAsError { get; set; }
    }
}
