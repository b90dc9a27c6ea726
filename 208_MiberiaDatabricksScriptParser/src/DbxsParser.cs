/*
 * Parses Databricks scripts into a DbxsSource tree by reusing the Spark script parser and
 * substituting its own scanner, unit and statement types. ParseSource runs Unit over the
 * comment-filtered token stream. For each statement, SemiColonStatement calls Statement, which
 * hands the tokens to a nested DbxParser through SqlStat and falls back to error recovery up to
 * the next semicolon. The nested parser is built on first use and cached on the instance, so later
 * statements reuse it.
 */
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Databricks.Parser;
using Miberia.Databricks.Script.Ast;
using Miberia.Hv.Script.Parser;
using Miberia.Spark.Script.Parser;
using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using DbxParser = Miberia.Databricks.Parser.DbxParser;
using HvsUnit = Miberia.Hv.Script.Ast.HvsUnit;
using HvTokens = Miberia.Hv.Script.Parser.Tokens;
using Keyword = Miberia.Databricks.Script.Ast.Keyword;
using Punctuator = Miberia.Databricks.Script.Ast.Punctuator;
using Scanner = Miberia.Databricks.Script.Parser.Scanner;

namespace Miberia.Databricks.Script.Parser
{
    public class DbxsParser : SparksParser
    {
        private DbxParser nested;

        /// <summary>
        /// Passes the Hv identifier token kind to the base parser along with the error customizer
        /// and dynamic-SQL flag; those two settings are also handed to the nested DbxParser.
        /// </summary>
        public DbxsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
            : base(HvTokens._IDENT, parsingErrorMessageCustomizer, isDynamicSqlContext) { }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override DbxsSource ParseSource()
        {
            var root = Unit(CommentsFilter.ScanAll());
            return CreateSource(root);
        }
        
        /// <summary>
        /// A null unit still yields a source, built over CreateCommentedRoot, so callers get a
        /// DbxsSource either way.
        /// </summary>
        protected override DbxsSource CreateSource(HvsUnit unit) =>
            unit is not null
            ? new DbxsSource(CreateSourceMetadata(unit), unit)
            : new DbxsSource(CreateSourceMetadata(null), CreateCommentedRoot());

        protected override IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
        {
            try
            {
                // Nest runs the init lambda, then the parse lambda. Both lambdas are static and
                // receive this as host, so nothing is captured. A result that is not an
                // IScriptTopLevelElement becomes null through the as cast.
                return Nest(
                    ref cursor,
                    this,
                    string.Empty,
                    static (in Fragment<Token> tokens, DbxsParser host, out DbxParser nested) =>
                    {
                        DbxsParser parser = host;
                        // Creates the DbxParser only for the first statement and stores it in the
                        // field, so later statements reuse that instance with the same settings.
                        nested = parser.nested ?? (parser.nested = new DbxParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext));
                        return InitializeNestedParser(tokens);
                    },
                    static (DbxParser nested, in Fragment<Token> tokens, string ctx) =>
                    {
                        return nested.Parse(tokens, CancellationToken.None);
                    }
                ) as IScriptTopLevelElement;
            }
            catch (Exception)
            {
                // Any failure in the nested parse counts as no match, which lets Statement reset
                // the cursor and try recovery instead.
                return null;
            }
        }

        protected override DbxsUnit CreateUnit(IList<IScriptStat> stats) => new DbxsUnit(stats.ToSeq());

        protected virtual DbxsStat CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator) => new DbxsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.Semicolon));

        protected virtual DbxsStat CreateEmptyStat(Token terminator) => new DbxsEmptyStat(ToPunctuator(terminator, Punctuator.Semicolon));

        DbxsKeyword ToKeyword(Token tk, Keyword kind)
        {
            if (tk is { })
                return new DbxsKeyword(tk.val, kind, CreateAtomMetadata(tk));
            else
                return null;
        }

        /// <summary>
        /// Wraps a token's text and position metadata as a punctuator of the given kind. A null
        /// token gives null, as for a statement that has no trailing semicolon.
        /// </summary>
        DbxsPunctuator ToPunctuator(Token tk, Punctuator kind)
        {
            if (tk is { })
                return new DbxsPunctuator(tk.val, kind, CreateAtomMetadata(tk));
            else
                return null;
        }

        protected override IDbxsScriptStatement SemiColonStatement(in Fragment<Token> s)
        {
            // First alternative: a statement optionally followed by a semicolon. cp7 holds the
            // starting position so a failed attempt can rewind.
            if (s.Alloc(out var test))
            {
                int cp7 = test.c.RootIndex;
                test.c.Save();

                if (this.Statement(test.c.CreateFragment()) is { } expression)
                {
                    test.c.Sync();
                    test.c.Commit();

                    Token terminator = null;
                    test.c.Save();
                    // The semicolon is optional. If the next token is not one, Restore rewinds the
                    // peek and terminator stays null.
                    if (test.c.MoveNext() && Check(test.c.Value, HvTokens._SEMICOLON))
                        terminator = test.c.Value;
                    else
                        test.c.Restore();

                    test.c.SyncParent();
                    return CreateStatWithTermination(expression, terminator);
                }

                // Undoes the statement attempt before the lone-semicolon form is tried.
                test.c.Rollback();
                test.c.Reset(cp7);
            }
            
            // Second alternative: a bare semicolon becomes an empty statement.
            if (s.Alloc(out test))
            {
                int cp7 = test.c.RootIndex;

                if (test.c.MoveNext() && Check(test.c.Value, HvTokens._SEMICOLON))
                {
                    test.c.SyncParent();
                    return CreateEmptyStat(test.c.Value);
                }

                test.c.Reset(cp7);
            }
            // Neither form matched at the current position.
            return null;
        }

        protected override IScriptTopLevelElement Statement(in Fragment<Token> s)
        {
            if (s.Alloc(out var test))
            {
                int cp1 = test.c.RootIndex;

                if (SqlStat(ref test.c) is { } sqlStat)
                {
                    test.c.SyncParent();
                    return sqlStat;
                }

                test.c.Reset(cp1);
            }

            // When SqlStat yields nothing, TryRecover skips ahead under StatRecovery and builds a
            // DbxsStatWithTermination through its Factory.
            return TryRecover<DbxsStatWithTermination>(s, StatRecovery, DbxsStatWithTermination.Factory);
        }

        static readonly FollowSet SemiColonFollow =
            new FollowSet.Builder { HvTokens._SEMICOLON };

        static readonly NestingPairs StandardNesting = new NestingPairs.Builder { {HvTokens._LPAR, HvTokens._RPAR} };

        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY    = 74;
            public const int _STATEMENT_RECOVERY = 75;
            public const int _LAST_ERROR_CODE    = 76;
        }

        // Statement-recovery errors
        static readonly RecoverySetup StatRecovery = new(
            RecoveryErrorCodes._STATEMENT_RECOVERY,
            "STATEMENT",
            default,
            SemiColonFollow,
            StandardNesting
        );
    }
}
