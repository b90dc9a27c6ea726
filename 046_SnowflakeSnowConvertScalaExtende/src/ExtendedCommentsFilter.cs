/*
 * Comments filter bound to a given parser, built with the base flag set to false.
 */
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.ScalaExtended
{
    public class ExtendedCommentsFilter : CommentsFilter
    {
        public ExtendedCommentsFilter(BaseParser parser) : base(parser, false) { }
    }
}
