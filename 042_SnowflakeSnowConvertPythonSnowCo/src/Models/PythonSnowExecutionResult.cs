/*
 * Holds a run's outcome as string key/value pairs, and Summary starts empty rather than null.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.Configuration.Models
{
    public class PythonSnowExecutionResult
    {
        public Dictionary<string, string> Summary { get; set; } = new Dictionary<string, string>();
    }
}
