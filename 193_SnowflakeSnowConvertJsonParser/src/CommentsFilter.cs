/*
 * Overrides the base comments filter for the JSON parser so that no comment is collected, attached
 * to a token or stored.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

namespace Snowflake.SnowConvert.Json.Parser;
public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
{
    internal CommentsFilter(JsonParser parser) : base(parser, false) { }

    /// <summary>
    /// Gives null rather than an empty array.
    /// </summary>
    public override Sequence<IComment>[] GetAllComments()
    {
        return null;
    }

    /// <summary>
    /// Leaves the token unchanged and returns true for each one.
    /// </summary>
    protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        return true;
    }

    protected override bool SetTokenComments(Token tk, bool isLast)
    {
        return false;
    }

    protected override void AppendComment(TokenTextStore store, IComment comment) { }
}
