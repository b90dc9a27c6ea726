/*
 * A transformation holding per-column character mappings; the list starts empty.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class CharacterMapTransformation : Transformation
{
    public List<CharacterMapColumnMapping> ColumnMappings { get; set; } = new();
}
