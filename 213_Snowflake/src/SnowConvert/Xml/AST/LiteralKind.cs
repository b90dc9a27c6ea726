/*
 * Declares the XML literal kinds; String is the only member.
 */
#pragma warning disable 1591

namespace Snowflake.SnowConvert.Xml.AST
{
    public enum LiteralKind
    {
        String,
    }
}
