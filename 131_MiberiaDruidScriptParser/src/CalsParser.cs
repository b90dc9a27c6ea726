// Added: Miberia.Cal.Script.Parser.CalsParser (the Calcite script parser DrsParser derives from) is used by the
// first commit but not held by it. Written from its callers (DrsParser: the constructor, the protected
// customizer and dynamic-SQL fields and the virtual CreateSqlParser that hands out the nested CalParser;
// DrsLoaderProvider and 087's DrLoaderProvider load scripts through it as an IRepoLoader; 087 converts the
// CalsUnit it makes) on the pattern of the ANSI script parser it parallels (124's AnsisParser, over the Cals
// AST of 103 that parallels 124's Ansis AST): it cuts a script into statements ended by ';' (the script
// scanner of 124 does that), parses each with the nested CalParser, and recovers a statement the nested
// parser refuses up to the next ';'. It sits in this part because the Cals nodes' constructors are
// internal to 103 and visible to this assembly.
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using FailTest = Zenletia.Matchine.Runtime.FailTest;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Miberia.Cal.Script.Ast;
    using Miberia.Cal.Sql.Parser;
    using Tokens = Miberia.Ansi.Script.Parser.Tokens;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Script.Parser
{
    public class CalsParser : BaseParser<CalsSource>, IScriptParser
    {
        /// <summary>
        /// Passed to every nested CalParser this parser creates, and asked first for error message
        /// text in GetErrorMessage.
        /// </summary>
        protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
        protected readonly bool isDynamicSqlContext;

        /// <summary>
        /// Number of characters cut from a customized message, starting at "FAILED TOKEN", when no
        /// distinct failed token can be reported; LastMatchedTokenClauseLength is added to it when
        /// the cut starts at "LAST MATCHING" instead.
        /// </summary>
        private const int FailedTokenClauseLength = 51;
        private const int LastMatchedTokenClauseLength = 58;

        /// <summary>
        /// Uses Tokens._IDENT of the ANSI script tokens as the identifier kind; the other
        /// constructor takes the kind as an argument.
        /// </summary>
        public CalsParser(
            ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null,
            bool isDynamicSqlContext = false)
            : base(Tokens._IDENT)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
            this.isDynamicSqlContext = isDynamicSqlContext;
        }

        public CalsParser(
            int identKind,
            ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null,
            bool isDynamicSqlContext = false)
            : base(identKind)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
            this.isDynamicSqlContext = isDynamicSqlContext;
        }

        public virtual AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
        {
            // Wraps the text in a string buffer and parses it through the buffer overload.
            return Parse(filename, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
        }

        public ICompound ParseName(string code, CancellationToken cancellationToken = default)
        {
            // The nested parser is created on first use and then shared with SqlStat, so both use
            // the same customizer and dynamic-SQL flag.
            nested ??= CreateSqlParser();
            return nested.ParseName(new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
        }

        public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
        {
            // Parses without a file name and falls back to an empty commented root when no source
            // results, so callers get a node rather than null.
            return Parse(null, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();
        }

        /// <summary>
        /// Created lazily by ParseName or SqlStat through CreateSqlParser, so an override of that
        /// method takes effect on first use.
        /// </summary>
        private CalParser nested;

        /// <summary>The nested parser of the statements (a dialect built on Calcite hands out its own).</summary>
        protected virtual CalParser CreateSqlParser() => new CalParser(parsingErrorMessageCustomizer, isDynamicSqlContext);

        protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
        {
            // A customizer message takes precedence over the base one and is returned as a
            // single-element array after token data is filled in.
            var str = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
            if (str != null)
            {
                return ImmutableArray.Create(FillTokenMatchData(str));
            }
            return base.GetErrorMessage(code, exprKind, line, col, start);
        }

        // %0 - last matched token
        // %1 - last matched token line
        // %2 - last matched token column
        // %3 - failed token
        // %4 - failed token line
        // %5 - failed token column
        private string FillTokenMatchData(string customizedErrormessage)
        {
            // Three cases: with a last tested token distinct from, and not before, the last
            // matched one, arguments 0 to 5 are the matched token's value, line and column, then
            // the tested token's; with only a usable matched token, the failed-token clause is cut
            // and three arguments are used; with no matched token, both clauses are cut and
            // nothing is formatted.
            var message = customizedErrormessage;

            if (lastTestedToken != null && lastMatchedToken != null
                && lastTestedToken != lastMatchedToken
                && lastMatchedToken.pos <= lastTestedToken.pos)
            {
                message = string.Format(
                    customizedErrormessage,
                    lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col,
                    lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
            }
            else if (lastMatchedToken != null)
            {
                // Cuts FailedTokenClauseLength characters from the first ordinal occurrence of
                // "FAILED TOKEN", since the three-argument format that follows can only fill
                // placeholders 0 to 2.
                customizedErrormessage = customizedErrormessage.Remove(
                    customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal),
                    FailedTokenClauseLength);

                message = string.Format(
                    customizedErrormessage,
                    lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
            }
            else
            {
                // Cuts both clauses, 58 plus 51 characters from "LAST MATCHING", and returns the
                // rest without formatting.
                message = customizedErrormessage.Remove(
                    customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal),
                    LastMatchedTokenClauseLength + FailedTokenClauseLength);
            }

            return message;
        }

        /// <summary>
        /// Statement recovery setup shared by every instance: tokens are skipped towards a ';' with
        /// '(' and ')' registered as a nesting pair, and the error is reported under
        /// _STATEMENT_RECOVERY with the label STATEMENT.
        /// </summary>
        private static FollowSet SemiColonFollow;
        private static NestingPairs StandardNesting;
        private static RecoverySetup StatRecovery;

        static CalsParser()
        {
            SemiColonFollow = new FollowSet.Builder
            {
                { Tokens._SEMICOLON }
            };

            StandardNesting = new NestingPairs.Builder
            {
                { Tokens._LPAR, Tokens._RPAR },
            };

            StatRecovery = new RecoverySetup(
                 RecoveryErrorCodes._STATEMENT_RECOVERY, "STATEMENT",
                 default,
                 SemiColonFollow,
                 StandardNesting,
                 false);
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // The scanner argument is not used; the filter works through this parser.
            return new CalsCommentsFilter(this);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            // The ANSI script scanner supplies the tokens, so the Tokens kinds used in this class
            // (_SEMICOLON, _LPAR, _RPAR, _IDENT) are that scanner's.
            return new Miberia.Ansi.Script.Parser.Scanner(buffer);
        }

        protected override CalsSource ParseSource()
        {
            // ScanAll yields the tokens left after the comments filter takes comment-like tokens
            // out; Unit turns them into statements.
            return CreateSource(
                    Unit(CommentsFilter.ScanAll()));
        }

        protected virtual CalsSource CreateSource(CalsUnit unit)
        {
            // A null unit, for example when no statement could be bound, still gives a source,
            // with a commented root and metadata built from null.
            return unit == null
                 ? new CalsSource(CreateSourceMetadata(null), CreateCommentedRoot())
                 : new CalsSource(CreateSourceMetadata(unit), unit);
        }

        protected override bool IsIdent(Token tk)
        {
            // Every token is accepted as an identifier at this level.
            return true;
        }

        protected static bool InitializeNestedParser(in Fragment<Token> tokens)
        {
            // Lets the nested parse start only when GetCount(1) reports a token, so an empty
            // fragment is refused.
            return tokens.GetCount(1) > 0;
        }

        protected virtual IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
        {
            try
            {
                // Runs the nested CalParser on the tokens at the cursor; a result that is not an
                // IScriptTopLevelElement turns into null through the as cast.
                return Nest<CalsParser, CalParser, string, Compound>(
                    ref cursor,
                    this,
                    string.Empty,
                    static (in Fragment<Token> tokens, CalsParser host, out CalParser nested) =>
                    {
                        var self = host;
                        // The nested parser is created once per CalsParser and shared with
                        // ParseName.
                        nested = self.nested ??= self.CreateSqlParser();
                        return InitializeNestedParser(tokens);
                    },
                    static (nested, in tokens, _) => nested.Parse(in tokens, default))
                        as IScriptTopLevelElement;
            }
            catch (Exception)
            {
                // Any exception thrown by the nested parse is swallowed and reported as null.
                return null;
            }
        }

        protected virtual CalsUnit CreateUnit(IList<IScriptStat> stats)
        {
            // Statements are copied into a sequence in the order Unit bound them.
            return new CalsUnit(stats.ToSeq());
        }

        protected virtual CalsStatWithTermination CreateStatWithTermination(
            IScriptTopLevelElement stat,
            Token terminator)
        {
            // A null terminator gives a null punctuator, which is what SemiColonStatement passes
            // for a statement with no ';' after it.
            return new CalsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.Semicolon));
        }

        protected virtual CalsStat CreateEmptyStat(Token terminator)
        {
            return new CalsEmptyStat(ToPunctuator(terminator, Punctuator.Semicolon));
        }

        private CalsKeyword ToKeyword(Token tk, Keyword kind)
        {
            return tk == null ? null : new CalsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, false));
        }
        private CalsPunctuator ToPunctuator(Token tk, Punctuator kind)
        {
            return tk == null ? null : new CalsPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, false));
        }

        protected virtual CalsUnit Unit(IEnumerable<Token> s)
        {
            // Collects statements with SemiColonStatement until one fails, which rolls the cursor
            // back, or until one is null; each success is committed before the next try.
            var cursor = default(CursorForEnum<Token>);
            uint rule16Evaluation = 0;
            int rule16_bkup_0 = default;
            IList<SnowFlake.Common.Script.Ast.IScriptStat> rule16_i0 = null;

            if (Matcher.AllocOps.MλAlloc(s, ref cursor))
            {
                rule16_bkup_0 = cursor.c.RootIndex;
                rule16Evaluation &= ~1u;
                var rule16_i0_count = rule16_i0?.Count ?? 0;
                while (true)
                {
                    cursor.c.Save();
                    // Each attempt parses from the current cursor position in a new fragment.
                    var rule16_i0_temp = SemiColonStatement(cursor.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rule16_i0_temp))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        {
                            var temp = rule16_i0_temp;
                            if (temp == null)
                            {
                                break;
                            }
                            else
                            {
                                MatcherOps.AddBinding(ref rule16_i0, (SnowFlake.Common.Script.Ast.IScriptStat)temp);
                            }
                        }
                        rule16Evaluation |= 1;

                        rule16_i0_count = rule16_i0?.Count ?? 0;
                    }
                }
                // The unit is built only when at least one statement was bound and no token is
                // left after them; otherwise the cursor is reset and null is returned, so a script
                // with no statement or with unparsed trailing tokens gives no unit.
                if (0u != (rule16Evaluation & (1u)))
                {
                    // Trims the bound list to the count recorded after the last successful
                    // statement.
                    MatcherOps.SetLength(rule16_i0, rule16_i0_count);
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return CreateUnit(
                            rule16_i0
                            );
                    }
                }

                cursor.c.Reset(rule16_bkup_0);
            }
            return null;
        }

        /// <summary>
        /// Two alternatives in order: a Statement followed by an optional ';', or a lone ';' giving
        /// an empty statement; null when neither matches. For "SELECT 1;;" one call returns the
        /// statement with its terminator and the next call the empty statement.
        /// </summary>
        protected virtual ICalsScriptStatement SemiColonStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint rule17Evaluation = 0;
            int rule17_bkup_0 = default;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement rule17_v0 = default;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement rule17_v1 = default;
            Token rule17_v2 = default;
            Token rule17_v3 = null;

            if (s.MλAlloc(ref cursor))
            {
                rule17_bkup_0 = cursor.c.RootIndex;
                cursor.c.Save();
                rule17_v0 = Statement(cursor.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rule17_v0))
                {
                    cursor.c.Rollback();
                    goto AL_REJECT_0;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    rule17_v1 = rule17_v0;
                    cursor.c.Save();
                    // The terminator is optional: a missing or non-';' next token restores the
                    // cursor to just after the statement and commits with a null terminator, so a
                    // last statement without ';' is still accepted.
                    if (cursor.c.MoveNext())
                    {
                        rule17Evaluation &= ~1u;
                        rule17_v3 = rule17_v2;
                        {
                            if (!(cursor.c.Value.MλMatch<RObjectType>(
                                  Tokens._SEMICOLON,
                                  this,
                                  default)
                                  ))
                            {
                                MλFailed(cursor.c.Value);
                                ;
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                rule17_v2 = cursor.c.Value;
                                rule17Evaluation |= 1;
                                goto AL_COMMIT_0;
                            }
                        }
                    }
                    if (0u == (rule17Evaluation & (1u)))
                    {
                        cursor.c.Restore();
                        rule17Evaluation |= 1;
                        ;
                        rule17_v2 = rule17_v3;
                        goto AL_COMMIT_0;
                    }
                    else
                    {
                        cursor.c.Rollback();
                        goto AL_REJECT_0;
                    }
                AL_COMMIT_0:;
                    cursor.c.SyncParent();
                    return CreateStatWithTermination(
                        rule17_v1,
                        rule17_v2
                        );
                }
            AL_REJECT_0:;
                cursor.c.Reset(rule17_bkup_0);
            }
            Token rule18_v0 = default;

            // Second alternative: the fragment is taken again from its start and must begin with
            // ';'.
            if (s.MλAlloc(ref cursor))
            {
                rule17_bkup_0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    {
                        if (!(cursor.c.Value.MλMatch<RObjectType>(
                              Tokens._SEMICOLON,
                              this,
                              default)
                              ))
                        {
                            MλFailed(cursor.c.Value);
                            ;
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            rule18_v0 = cursor.c.Value;
                            goto AL_COMMIT_1;
                        }
                    }
                }
                cursor.c.Reset(rule17_bkup_0);
            }
            return null;
        AL_COMMIT_1:;
            cursor.c.SyncParent();
            return CreateEmptyStat(
                rule18_v0
                );
        }

        /// <summary>
        /// Tries the nested parser first; when its result counts as a failure, the cursor is reset
        /// and TryRecover applies StatRecovery, building a CalsStatWithTermination through its
        /// Factory, and null is returned if recovery fails too.
        /// </summary>
        protected virtual IScriptTopLevelElement Statement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            CalsStatWithTermination rule19_v1 = default;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement rule22_v0 = default;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement rule22_v1 = default;
            int rule22_bkup_0 = default;
            if (s.MλAlloc(ref cursor))
            {
                rule22_bkup_0 = cursor.c.RootIndex;
                rule22_v0 = (SqlStat(ref cursor.c));
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rule22_v0))
                {
                    rule22_v1 = rule22_v0;
                    goto AL_COMMIT_2;
                }
                else
                {
                    goto AL_REJECT_2;
                }
            AL_COMMIT_2:;
                cursor.c.SyncParent();
                return rule22_v1;
            AL_REJECT_2:;
                cursor.c.Reset(rule22_bkup_0);
            }
            rule19_v1 = TryRecover(in s, StatRecovery, CalsStatWithTermination.Factory);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rule19_v1))
            {
                var stat = rule19_v1;
                return stat;
            }
            return null;
        }

        /// <summary>
        /// _STATEMENT_RECOVERY is the code that StatRecovery reports under.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 63;
            public const int _STATEMENT_RECOVERY = 64;
            public const int _LAST_ERROR_CODE = 65;
        }
    }
}
