/*
 * Parses a Spark SQL script into a SparksSource. Tokens from the Scanner pass through a
 * CommentsFilter into Unit, which takes semicolon-terminated statements one after another until
 * one fails. The unit is accepted only if no tokens are left over; otherwise CreateSource falls
 * back to a commented root. Each statement is handed to a nested SparkParser. When that fails, it
 * is resynchronised through StatRecovery. The nested parser is created on first use and cached in
 * a field, and ParseName reuses the same instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Snowflake.CodeModeling.Spark.Script.AST;
using Snowflake.CodeModeling.Spark.Sql.Parser;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using System.Collections.Immutable;
using Miberia.Common.IO;
using Keyword = Snowflake.CodeModeling.Spark.Script.AST.Keyword;
using Punctuator = Snowflake.CodeModeling.Spark.Script.AST.Punctuator;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
    public class SparksParser : BaseParser<SparksSource>, IScriptParser
    {
        /// <summary>
        /// All three are built once in the static constructor and shared by every instance.
        /// StatRecovery receives the other two as its follow set and nesting pairs, so recovery is
        /// keyed to semicolons and to matched parentheses.
        /// </summary>
        private static FollowSet SemiCollonFollow;
        private static NestingPairs StandardNesting;
        private static RecoverySetup StatRecovery;

        /// <summary>
        /// Created lazily by ParseName or SqlStat and then reused, so each SparksParser owns at
        /// most one nested parser, built with this parser's customizer.
        /// </summary>
        private SparkParser nested = null;

        /// <summary>
        /// May be null, as when the loader provider creates the parser; GetErrorMessage then uses
        /// the base messages.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        static SparksParser()
        {
            var followBuilder = default(FollowSet.Builder);
            followBuilder.Add(Tokens._SEMICOLON);
            SemiCollonFollow = (FollowSet)followBuilder;

            var nestingBuilder = default(NestingPairs.Builder);
            nestingBuilder.Add(Tokens._LPAR, Tokens._RPAR);
            StandardNesting = (NestingPairs)nestingBuilder;

            StatRecovery = new RecoverySetup(0, "STATEMENT", default(StartSet), SemiCollonFollow, StandardNesting);
        }

        public SparksParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null)
            : base(Tokens._IDENT)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        public AstSource Parse(string filename, string code, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Wraps the text in a StringBuffer and delegates to the base parse, which drives
            // CreateScanner, CreateCommentsFilter and ParseSource.
            return base.Parse(filename, new StringBuffer(code), cancellationToken);
        }

        // Added: IScriptParser's ParseName and ParseEmbedded, which this class declares it implements but does not
        // hold; written as the ANSI script parser's (124, AnsisParser), with the nested Spark SQL parser (221).
        public ICompound ParseName(string code, CancellationToken cancellationToken = default)
        {
            nested ??= new SparkParser(parsingErrorMessageCustomizer);
            return nested.ParseName(new StringBuffer(code), cancellationToken);
        }

        public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
        {
            // Parses with the full script grammar, passing a null file name. If the parse yields
            // no result, the code falls back to a commented root, so callers always receive a
            // compound.
            return Parse(null, new StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();
        }

        protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
        {
            // A non-null customized message wins and is returned as a one-element array; otherwise
            // the base message is used.
            var messageOrNull = this.parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
            return messageOrNull != null ? ImmutableArray.Create(messageOrNull) : base.GetErrorMessage(code, exprKind, line, col, start);
        }

        protected override CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override SparksSource ParseSource()
        {
            // Unit returns null when no statement matched or tokens remained after the last one,
            // and CreateSource turns that null into a commented root.
            return (CreateSource(Unit(CommentsFilter.ScanAll())));
        }

        protected virtual SparksSource CreateSource(SparksUnit unit)
        {
            return unit != null
                ? new SparksSource(CreateSourceMetadata(unit), unit)
                : new SparksSource(CreateSourceMetadata(null), CreateCommentedRoot());
        }

        protected override bool IsIdent(Token tk)
        {
            return false;
        }

        private static bool InitializeNestedParser(in Fragment<Token> s2, SparkParser nested, bool validateStart = false)
        {
            // Accepts the fragment only if it holds at least one token. With validateStart set,
            // its first token must also be one the nested parser accepts as a SQL start.
            return s2.GetCount(1) > 0 && (!validateStart || nested.IsSqlStart(s2[0]));
        }

        // SqlInterleaving: [AnsiSqlStatement].*?;
        private ITopLevelElement SqlStat(ref Cursor<Token> cursor)
        {
            // Nest hands the tokens at the cursor to the nested SparkParser: the first lambda
            // supplies or creates the parser and checks the start token, and the second runs the
            // parse. Because of the 'as' cast, a result that is not an ITopLevelElement comes back
            // as null. Any exception from the nested parse is caught and also becomes null.
            try
            {
                return Nest<SparksParser, SparkParser, string, Compound>(ref cursor, this, string.Empty,
                    (in Fragment<Token> tokens, SparksParser host, out SparkParser nested) =>
                    {
                        nested = host.nested ?? (host.nested = new SparkParser(host.parsingErrorMessageCustomizer));
                        return InitializeNestedParser(in tokens, nested, validateStart: true);
                    },
                    (SparkParser nested, in Fragment<Token> tokens, string ctx) => nested.Parse(in tokens, default)) as ITopLevelElement;
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected virtual SparksUnit CreateUnit(IList<SparksStat> stats) =>
            new SparksUnit(stats.ToSeq());

        /// <summary>
        /// The terminator may be null when a statement has no trailing semicolon; ToPunctuator then
        /// yields null, and the statement carries no terminator.
        /// </summary>
        protected virtual SparksStat CreateStatWithTermination(ITopLevelElement stat, Token terminator) =>
            new SparksStatWithTermination(stat,
                ToPunctuator(terminator, Punctuator.Semicolon));

        protected virtual SparksStat CreateEmptyStat(Token terminator) =>
            new SparksEmptyStat(
                ToPunctuator(terminator, Punctuator.Semicolon));

        /// <summary>
        /// A null token maps to null. Otherwise the node keeps the token text and the atom metadata
        /// built from that token.
        /// </summary>
        private SparksKeyword ToKeyword(Token tk, Keyword kind) => tk is null
            ? null
            : new SparksKeyword(tk.val, kind, ref CreateAtomMetadata(tk, false));

        private SparksPunctuator ToPunctuator(Token tk, Punctuator kind) => tk is null
            ? null
            : new SparksPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, false));

        /**
         * @brief <pre>
         * Unit: 
           (    [SqlInterleaving].*?;     )+   ; //Sql Statement followed by semicolon or semicolon.
         *  </pre>
         */
        private SparksUnit Unit(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default;
            int primaryIndex = 0;
            IList<SparksStat> all = null;
            // If the cursor cannot be allocated over the token sequence, control goes straight to
            // the reset, and the method returns null.
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                primaryIndex = cursor.c.RootIndex;
                bool matchedAny = false;
                int count = 0;
                while (true)
                {
                    // Saving before each attempt lets a failed statement roll back to its first
                    // token, so the loop stops with the cursor after the last good statement.
                    cursor.c.Save();
                    var s2 = cursor.c.CreateFragment();
                    SparksStat stat = SemiColonStatement(in s2);
                    if (FailOps.MλIsFail(stat))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    // Sync and Commit keep the tokens the statement consumed before the next
                    // attempt starts.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding(ref all, stat);
                    matchedAny = true;
                    // Records the list length after each successful statement; SetLength below
                    // applies it once the loop ends.
                    count = all == null ? 0 : all.Count;
                }
                if (matchedAny)
                {
                    BindingOps.SetLength(all, count);
                    // The unit succeeds only when no token follows the last statement. Leftover
                    // tokens, or no statements at all, reset the cursor and return null.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return CreateUnit(all);
                    }
                }
            }
            cursor.c.Reset(primaryIndex);
            return null;
        }
      
        protected SparksStat SemiColonStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int primaryIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                primaryIndex = cursor.c.RootIndex;
                // Saved so that a failed Statement can be rolled back before the lone-semicolon
                // case is tried on the same fragment.
                cursor.c.Save();
                var s2 = cursor.c.CreateFragment();
                ITopLevelElement stat = Statement(in s2);
                if (FailOps.MλIsFail(stat))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(primaryIndex);
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Saved again after the statement, so a following token that is not a
                    // semicolon can be restored and left for the next statement.
                    cursor.c.Save();
                    Token terminator = null;
                    if (cursor.c.MoveNext())
                    {
                        Token next = cursor.c.Value;
                        // The semicolon is optional. If another token follows instead, or nothing
                        // follows, the statement is still returned with a null terminator.
                        if (next != null && next.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                        {
                            this.MλMatched(next);
                            terminator = next;
                        }
                        else
                        {
                            this.MλFailed(next);
                            cursor.c.Restore();
                        }
                    }
                    cursor.c.SyncParent();
                    return CreateStatWithTermination(stat, terminator);
                }
            }

            // a lone semicolon is an empty statement
            if (s.MλAlloc(ref cursor))
            {
                primaryIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token next = cursor.c.Value;
                    if (next != null && next.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                    {
                        this.MλMatched(next);
                        cursor.c.SyncParent();
                        return CreateEmptyStat(next);
                    }
                    this.MλFailed(next);
                }
            }
            // Reached when neither a statement nor a lone semicolon matched, including on an empty
            // fragment; the cursor goes back to where this call began.
            cursor.c.Reset(primaryIndex);
            return null;
        }    

        protected ITopLevelElement Statement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int primaryIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                primaryIndex = cursor.c.RootIndex;
                // The nested SQL parse is tried first; the result is taken only if it is not a
                // failure.
                ITopLevelElement stat = SqlStat(ref cursor.c);
                if (!FailOps.MλIsFail(stat))
                {
                    cursor.c.SyncParent();
                    return stat;
                }
            }
            cursor.c.Reset(primaryIndex);

            // Recovery runs on the original fragment, because the cursor was reset. It builds a
            // SparksStatWithTermination through the type's Factory, using the semicolon follow set
            // and parenthesis nesting. If recovery fails too, null is returned.
            SparksStatWithTermination recovered = this.TryRecover<SparksStatWithTermination>(in s, StatRecovery, SparksStatWithTermination.Factory);
            if (!FailOps.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }
    }

}
