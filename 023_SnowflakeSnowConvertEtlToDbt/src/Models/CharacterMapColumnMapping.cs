/*
 * One column's character-map entry: the source column, the output name and a numeric MapFlags
 * value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class CharacterMapColumnMapping
{
    public string SourceColumnName { get; set; }
    public string ColumnName { get; set; } = string.Empty;
    public uint MapFlags { get; set; }
}
