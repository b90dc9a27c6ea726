/*
 * Turns text into a Sparks block comment by splitting it into lines and handing them to the common
 * block comment builder along with the Sparks language services.
 */
using System;
using Zenletia.Common.AST;
using Snowflake.CodeModeling.Spark.Script.AST;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    public static class BlockCommentExt
    {
        public static BlockComment BlockComment(this SparksEmit emit, string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentException("Text can't be null");
            // The text is split only on "\r\n", and empty entries are dropped, so "a\r\n\r\nb"
            // gives ["a", "b"] while a lone "\n" stays inside its line.
            var lines = new System.Collections.Generic.List<string>(text.Split(new[]{"\r\n"},StringSplitOptions.RemoveEmptyEntries));
            return Zenletia.Common.AST.BlockComment.Emit(SparksLanguageServices.Instance, lines);
        }
	}
}
