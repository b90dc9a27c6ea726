/*
 * Node for a mapplet instance, identified by folder and mapplet name, with a passive flag.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class MappletInstanceTransformation : Transformation
    {
        public bool IsPassive { get; set; }
        public string FolderName { get; set; } = string.Empty;
        public string MappletName { get; set; } = string.Empty;
    }
}
