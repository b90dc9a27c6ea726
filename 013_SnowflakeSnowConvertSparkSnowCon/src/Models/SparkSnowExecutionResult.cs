/*
 * Holds a summary of a run as string key-value pairs.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkSnow.Configuration.Models
{
    public class SparkSnowExecutionResult
    {
        public Dictionary<string, string> Summary { get; set; } = new();
    }
}
