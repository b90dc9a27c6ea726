/*
 * Lookup settings: where rows come from (a source type defaulting to "Database", an optional
 * source name or SQL override), the match conditions, cache and unsupported-condition flags, and
 * the returned columns.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class LookupTransformation : Transformation
    {
        public string SourceType { get; set; } = "Database";
        public string? SqlOverride { get; set; }
        public string? Source { get; set; }
        public List<Condition> Conditions { get; set; } = new List<Condition>();
        public bool HasCacheEnabled { get; set; }
        public bool HasUnsupportedConditions { get; set; }
        public List<Column> LookupColumns { get; set; } = new List<Column>();
    }
}
