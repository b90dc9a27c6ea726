/*
 * A transformation node that carries a list of input port columns, which starts empty.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class InputTransformation : Transformation
    {
        public List<Column> InputPorts { get; set; } = new List<Column>();
    }
}
