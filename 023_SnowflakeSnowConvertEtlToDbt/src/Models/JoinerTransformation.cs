/*
 * Models a two-input join: the upstream transformation feeding each side, the join type and each
 * side's columns. The side references are rewritten when an upstream id is replaced.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// One comparison of a condition. Operator defaults to equality and both operands to empty
    /// strings, so an unfilled condition is never null.
    /// </summary>
    public class Condition
    {
        public string Left { get; set; } = string.Empty;
        public string Operator { get; set; } = "=";
        public string Right { get; set; } = string.Empty;
    }

    public abstract class JoinerTransformation : Transformation
    {
        public string? LeftTransformationReference { get; set; }
        public string? RightTransformationReference { get; set; }
        public JoinType JoinType { get; set; }

        /// <summary>
        /// Each side is checked on its own, so if both sides name the old id, both are rewritten.
        /// An id matching neither side changes nothing.
        /// </summary>
        public override void RemapUpstreamReference(string oldUpstreamId, string newUpstreamId)
        {
            if (LeftTransformationReference == oldUpstreamId)
            {
                LeftTransformationReference = newUpstreamId;
            }

            if (RightTransformationReference == oldUpstreamId)
            {
                RightTransformationReference = newUpstreamId;
            }
        }

        public List<Column> LeftTableColumns { get; set; } = new List<Column>();
        public List<Column> RightTableColumns { get; set; } = new List<Column>();
    }
}
