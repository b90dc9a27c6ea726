/*
 * A script component node that holds its column assignments in a get-only list, which starts
 * empty.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class SsisScriptComponentTransformation : Transformation
    {
        public List<SsisScriptColumnAssignment> Assignments { get; } = [];
    }
}
