/*
 * Extends TdsEmit with a way to build a block comment node from a multi-line string. The text is
 * split into lines, and the lines go with the T12Data language services to the shared BlockComment
 * emitter.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public static class BlockCommentExt
    {
        public static BlockComment BlockComment(this TdsEmit emit, string text)
        {
            // Rejects both null and empty text, so a block comment always starts from at least one
            // character of input.
            if (string.IsNullOrEmpty(text)) throw new ArgumentException("Text can't be null");

            // Splits only on CRLF and drops empty pieces, so "a\r\n\r\nb" yields two lines; a bare
            // "\n" stays inside its line.
            List<string> lines = new List<string>(text.Split(
                new[] { "\r\n" },
                StringSplitOptions.RemoveEmptyEntries
            ));

            return Zenletia.Common.AST.BlockComment.Emit(TdsLanguageServices.Instance, lines);
        }
    }
}
