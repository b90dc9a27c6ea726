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
        protected static ImmutableDictionary<String, int> literalKinds0 = ImmutableDictionary.CreateRange<String, int>(new[]
        {
            
            KeyValuePair.Create("ON", 25),
            KeyValuePair.Create("SET", 28),
            KeyValuePair.Create("USE", 32),
            KeyValuePair.Create("PUT", 35),
            KeyValuePair.Create("FORMAT", 44),
            KeyValuePair.Create("RECORD", 45),
            KeyValuePair.Create("BY", 52),
            KeyValuePair.Create("FROM", 53),
            KeyValuePair.Create("TO", 54),
            KeyValuePair.Create("USING", 55),
            KeyValuePair.Create("JSON", 56),
            KeyValuePair.Create("TEXT", 57),
            KeyValuePair.Create("CSV", 58),
            KeyValuePair.Create("PARQUET", 59),
            KeyValuePair.Create("AVRO", 60),
            KeyValuePair.Create("XML", 61),
            KeyValuePair.Create("ORC", 62),
            KeyValuePair.Create("THEN", 82),
            KeyValuePair.Create("ELSE", 85),
            KeyValuePair.Create("WITH", 100),
            KeyValuePair.Create("COMPACT", 136),
            KeyValuePair.Create("INDENT", 137),
            KeyValuePair.Create("CRLF", 138),
            KeyValuePair.Create("LF", 139),
            KeyValuePair.Create("NO", 140),
            KeyValuePair.Create("REPLACE", 141),
            KeyValuePair.Create("OVERWRITE", 142),
            KeyValuePair.Create("APPEND", 143),
            KeyValuePair.Create("TARGET", 145),
            KeyValuePair.Create("NAME", 146),
            KeyValuePair.Create("MAX", 147),
            KeyValuePair.Create("MEMORY", 148),
            KeyValuePair.Create("CHUNKS", 149),
            KeyValuePair.Create("FILESIZE", 150),
            KeyValuePair.Create("LIMIT", 151),
            KeyValuePair.Create("TIMEZONE", 152),
            KeyValuePair.Create("EXTERNAL", 162),
            KeyValuePair.Create("CONFIG", 163),
            KeyValuePair.Create("IF", 175),
            KeyValuePair.Create("FOR", 178),
            KeyValuePair.Create("DO", 179),
            KeyValuePair.Create("LET", 180),
            KeyValuePair.Create("CASE", 183),
            KeyValuePair.Create("WHEN", 184),
            KeyValuePair.Create("END", 196),
            KeyValuePair.Create("NONE", 203),
            KeyValuePair.Create("MALFORMED", 206),
            KeyValuePair.Create("FALSE", 207),
            KeyValuePair.Create("ERROR", 208)
        });

        protected ImmutableDictionary<String, int> literalKinds;
        private char valCh;

        public static readonly int UnknownToken;
        public const int EofSymbol = eofSym;
        protected int charPos;
        private static readonly System.Collections.Generic.Dictionary<int, int> start;
        private Token pt;
        protected int tlen;

        private void ScanAsteriskLineComment(ref int tstart)
        {
            AddCh();
            // tstart holds the length of the opening delimiter: 1 for the asterisk here, 2 for the
            // two-character openers.
            tstart = 1;
            t.kind = 20002;

            // 65536 lies outside the UTF-16 range and ends every scan loop here. The line break
            // itself is left unconsumed for the next token.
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
            // The opening line and every later line share one loop, so open and closed states are
            // set in one place only.
            ScanBlockCommentContinuation();
        }

        private void ScanBlockCommentContinuation()
        {
            // End of input right at a continuation counts as a finished comment (kind 20000)
            // rather than an open one.
            if (ch == 65536)
            {
                t.kind = 20000;
                return;
            }

            while (true)
            {
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    // A line break inside the comment ends this token with kind 20001, meaning the
                    // block comment is still open. ScanBlockCommentContinuation resumes it on the
                    // next line without a new opening.
                    t.kind = 20001;
                    return;
                }
                else if (ch == '*' && this.buffer.Peek() == '/')
                {
                    this.AddCh();
                    this.AddCh();
                    // The two closing characters are consumed, then taken back off tlen, so the
                    // counted length stops before the closing delimiter.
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

        private void ScanLineComment(ref int tstart)
        {
            AddCh();
            AddCh();
            tstart = 2;
            // Line comments get kind 364, separate from the 20000-range kinds used by asterisk and
            // block comments.
            t.kind = 364;
            while (ch != 65536)
            {
                // Either CR or LF ends the comment, so CRLF, LF and lone CR endings all stop
                // before the break.
                if (ch == LineFeed || ch == CarriageReturn)
                {
                    break;
                }

                AddCh();
            }
        }
    }
}
