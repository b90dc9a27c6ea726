/*
 * Describes one connection output for a profile. Type has only a getter and always returns
 * "snowflake", so callers cannot change it. The other fields are settable, and Threads stays 0
 * unless it is set.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProfileOutput
    {
        [YamlMember(Alias = "type")]
        public string Type => "snowflake";

        [YamlMember(Alias = "role")]
        public string Role { get; set; }

        [YamlMember(Alias = "warehouse")]
        public string Warehouse { get; set; }

        [YamlMember(Alias = "database")]
        public string Database { get; set; }

        [YamlMember(Alias = "schema")]
        public string Schema { get; set; }

        [YamlMember(Alias = "account")]
        public string Account { get; set; }

        [YamlMember(Alias = "user")]
        public string User { get; set; }

        [YamlMember(Alias = "threads")]
        public int Threads { get; set; }
    }
}
