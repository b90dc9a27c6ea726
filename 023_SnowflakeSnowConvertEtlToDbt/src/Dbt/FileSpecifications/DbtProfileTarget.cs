/*
 * Target starts as "dev" and Outputs starts as an empty dictionary, so a new instance has both set
 * before any assignment.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProfileTarget
    {
        [YamlMember(Alias = "target")]
        public string Target { get; set; } = "dev";

        [YamlMember(Alias = "outputs")]
        public Dictionary<string, DbtProfileOutput> Outputs { get; set; } = new();
    }
}
