/*
 * Hooks the Jupyter parser into the shared comment filtering while doing no comment work, since
 * every override returns a fixed value or does nothing.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Jupyter.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        internal CommentsFilter(JupyterParser parser) : base(parser, false) {}

        public override Sequence<Zenletia.Common.AST.IComment>[] GetAllComments()
        {
            // Callers get null rather than an empty array.
            return null;
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return true;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            // Returns false for every token, whatever isLast is.
            return false;
        }

        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
        }
    }
}
