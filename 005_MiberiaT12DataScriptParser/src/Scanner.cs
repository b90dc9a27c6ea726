using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using AnsiSqlParser = Miberia.AnsiSql.Parser;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using System.Collections.Immutable;

namespace Miberia.T12Data.Script.Parser
{
    public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
    {
        private const int BlockCommentFlag = 0x10000000;
        private const int InBlockComment = 0x50000000;

        private const int LineFeed = '\n';
        private const int CarriageReturn = '\r';
        private const Char EOL = '\n';
        private const int eofSym = 0;
        private static readonly int maxT;
        private static readonly int noSym;
        protected static ImmutableDictionary<String, int> literalKinds0;

        protected ImmutableDictionary<String, int> literalKinds;
        private char valCh;

        public static readonly int UnknownToken;
        public const int EofSymbol = eofSym;
        protected int charPos;
        private static readonly System.Collections.Generic.Dictionary<int, int> start;
        private Token pt;
        protected int tlen;

        /// <summary>
        /// A comment opened by one character, with tstart 1, running to the line end; the line
        /// break itself is not consumed.
        /// </summary>
        private void ScanAsteriskLineComment(ref int tstart)
        {
            AddCh();
            tstart = 1;
            t.kind = 20002;

            while (ch != 65536 && (ch != LineFeed && ch != CarriageReturn))
            {
                AddCh();
            }
        }

        private void ScanBlockCommentStart(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            ScanBlockCommentContinuation();
        }

        private void ScanBlockCommentContinuation()
        {
            // If input stops right after the opening pair, kind 20000 is set with nothing more
            // read.
            if (ch == 65536)
            {
                t.kind = 20000;
                return;
            }

            while (true)
            {
                // The line break is left unconsumed and gives kind 20001, apart from the 20000 of
                // a closed or cut-off comment.
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    t.kind = 20001;
                    return;
                }
                else if (ch == '*' && this.buffer.Peek() == '/')
                {
                    this.AddCh();
                    this.AddCh();
                    // Both closing characters are consumed, then 2 is taken back off tlen.
                    tlen -= 2;
                    t.kind = 20000;
                    return;
                }
                else if (ch == 65536)
                {
                    t.kind = 20000;
                    return;
                }
                this.AddCh();
            }
        }

        /// <summary>
        /// Like the asterisk comment but with a two-character opener, so tstart is 2 and the kind
        /// is 364.
        /// </summary>
        private void ScanLineComment(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            t.kind = 364;
            while (ch != 65536)
            {
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    break;
                }

                AddCh();
            }
        }
    }
}
