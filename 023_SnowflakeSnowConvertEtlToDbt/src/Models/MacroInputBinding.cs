/*
 * Binds one input to an upstream transformation and its model reference, with a column-name
 * dictionary and carried columns. All members start empty rather than null.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class MacroInputBinding
    {
        public string SourceTransformationName { get; set; } = string.Empty;
        public string SourceModelReference { get; set; } = string.Empty;
        public Dictionary<string, string> ColumnMappings { get; set; } = new();
        public List<CarryColumnMapping> CarryColumns { get; set; } = new();
    }
}
