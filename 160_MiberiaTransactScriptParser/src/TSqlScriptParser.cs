/*
 * Parses a T-SQL script into a unit of batches, each batch being a run of statements followed by a
 * run of GO tokens. Unit, Batch, Statement and Go are hand-written matchers sharing one token
 * cursor: each attempt is saved first, rolled back on failure and committed on success. Statement
 * text goes to a nested TSqlParser created once and shared with ParseName; when it fails, a lone
 * semicolon is tried, then recovery up to the next semicolon or GO. Customized error messages are
 * filled with the last matched and last tested tokens.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Transact.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Script.Parser {
	public partial class TSqlScriptParser : BaseParser<TSqlsSource>, IScriptParser 
	{
		/// <summary>
		/// Only GO has a keyword here; ToKeyword gives every other token kind Keyword.LAST.
		/// </summary>
		private static Dictionary<int, Keyword> keywordMap = new() 
		{
			{ Tokens._GO, Keyword.Go},
		}; 

		/// <summary>
		/// Filled once by the static constructor: parentheses nest, and a semicolon or GO ends a
		/// skipped region during batch recovery.
		/// </summary>
		private static NestingPairs StandardNesting;
		private static FollowSet BatchFollow;
		protected static RecoverySetup BatchRecovery;

	    public const string EncodingCrashErrorFormat = "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";
	    /// <summary>
	    /// Character counts cut from a customized message by FillTokenMatchData: the failed-token
	    /// clause alone, or both clauses when no token has matched.
	    /// </summary>
	    private const int FailedTokenClauseLength = 51;
	    private const int LastMatchedTokenClauseLength = 58;
	    protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
		/// <summary>
		/// Indicates whether the current parsing is a synthetic injection parsing, aka,
		/// Dynamic SQL code executions.
		/// In Dynamic SQL Context the parser could be more permisive and haves other behaviors because could expect
		/// unhandled tokens that are allowed in other contexts may be not valid on Dynamic SQL Context.
		/// </summary>
	    protected readonly bool isDynamicSqlContext;
	    /// <summary>
	    /// Created lazily by whichever of ParseName or SqlStat runs first, then reused for every
	    /// later statement and name, so its customizer and context flag are fixed at that moment.
	    /// </summary>
	    protected TSqlParser nested;
	    /// <summary>
	    /// Copied into the scanner built by CreateScanner and into the nested parser; being
	    /// init-only, it cannot change after the parser is built.
	    /// </summary>
	    public bool DropNestedCommentCloses { get; init; }

	    /// <summary>
	    /// This constructor fixes the identifier token kind to Tokens._IDENT; the protected one
	    /// lets a subclass pass its own kind.
	    /// </summary>
	    public TSqlScriptParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
            : base(Tokens._IDENT)
	    {
	        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
	        this.isDynamicSqlContext = isDynamicSqlContext;
	    }

	    protected TSqlScriptParser(int identKind, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
            : base(identKind) 
	    {
	        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
	        this.isDynamicSqlContext = isDynamicSqlContext;
	    }

	    /// <summary>
	    /// A non-null message from the customizer wins and is returned as the only element after
	    /// token data is filled in; with no customizer or a null message the base message is used.
	    /// </summary>
	    protected override System.Collections.Immutable.ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Zenletia.Parsers.Coco.Token start)
	    {
	        var customizedErrormessage = this.parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
	        if(customizedErrormessage != null) return [this.FillTokenMatchData(customizedErrormessage)];

            return base.GetErrorMessage(code, exprKind, line, col, start);
	    }

	    public virtual AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
	    {
	        return base.Parse(filename, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
	    }

	    public ICompound ParseName(string code, CancellationToken cancellationToken = default)
        {
            // This nested parser gets DropNestedCommentCloses as in SqlStat, so whichever call
            // comes first keeps the same setting.
            this.nested ??= new TSqlParser(this.parsingErrorMessageCustomizer, this.isDynamicSqlContext)
            {
                DropNestedCommentCloses = this.DropNestedCommentCloses
            };
            return this.nested.ParseName(new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken);
        }

        public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default) 
		{
			// Parses with no file name; when the parse result or its root is null, the root from
			// CreateCommentedRoot is returned instead.
			return Parse(null, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();
        }

        /// <summary>
        /// Picks one of three shapes for the customized message. With a distinct last matched token
        /// at or before the last tested token, it formats six arguments: value, line and column of
        /// the matched token, then of the tested one. With only a matched token, it cuts
        /// FailedTokenClauseLength (51) characters starting at "FAILED TOKEN" and formats three
        /// arguments. With no matched token, it cuts 58 + 51 = 109 characters starting at "LAST
        /// MATCHING" and does no formatting.
        /// </summary>
        private string FillTokenMatchData(string customizedErrormessage)
        {
            string finalMessage;
            // Example: a matched token at pos 10 and a tested token at pos 14 take this branch;
            // the same token object twice, or a tested token before the matched one, falls to the
            // next branch.
            if (this.lastTestedToken != null && this.lastMatchedToken != null && this.lastTestedToken != this.lastMatchedToken &&
               this.lastMatchedToken.pos <= this.lastTestedToken.pos)
            {
                finalMessage = String.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col,
                        lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
            }
            else if (this.lastMatchedToken != null)
            {
                customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
                finalMessage = String.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
            }
            else
            {
                finalMessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING",StringComparison.Ordinal), LastMatchedTokenClauseLength + FailedTokenClauseLength);
            }

            return finalMessage;
        }

		/// <summary>
		/// Scans every token through the comments filter and matches the whole stream as one Unit.
		/// </summary>
		protected override TSqlsSource ParseSource()
		{
			return CreateSource(Unit(this.CommentsFilter.ScanAll()));
		}
        
		/// <summary>
		/// A null unit, which Unit returns when the tokens do not form batches to the end, still
		/// yields a source, built on a commented root with metadata for no unit.
		/// </summary>
		protected virtual TSqlsSource CreateSource(TSqlsUnit unit)
		{
			return unit == null ? 
                new TSqlsSource(CreateSourceMetadata(null), CreateCommentedRoot()) : 
                new TSqlsSource(CreateSourceMetadata(unit), unit);
		}

		protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			return new CommentsFilter(this);
		}

		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
		{
			// The scanner gets the same DropNestedCommentCloses setting that is passed to the
			// nested parser.
			return new Scanner(buffer)
			{
			    DropNestedCommentCloses = this.DropNestedCommentCloses
			};
		}

        /// <summary>
        /// No token passes the base parser's identifier check.
        /// </summary>
        protected override bool IsIdent(Zenletia.Parsers.Coco.Token tk) => false;

        /// <summary>
        /// True when GetCount(1) reports at least one token in the fragment; SqlStat's initializer
        /// returns this to Nest.
        /// </summary>
        static bool ShouldInitializeParser(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) {
            return s2.GetCount(1) >= 1;
        }

		/// <summary>
		/// Hands the tokens at the cursor to the nested TSqlParser through Nest: the first lambda
		/// fetches or creates the cached parser and reports whether to run it, the second parses
		/// the fragment without cancellation. Any exception thrown while nesting is caught and
		/// turned into null, and Statement checks the result with MλIsFail before trying its
		/// fallbacks.
		/// </summary>
		private IScriptTopLevelElement SqlStat(ref Cursor<Zenletia.Parsers.Coco.Token> cursor) {
            try
            {
                return (IScriptTopLevelElement)Nest(ref cursor, this, String.Empty, (in Fragment<Zenletia.Parsers.Coco.Token> tokens, TSqlScriptParser host, out TSqlParser nested) =>
                {
                    nested = host.nested ??= new TSqlParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext)
                    {
                        DropNestedCommentCloses = host.DropNestedCommentCloses
                    };
                    return ShouldInitializeParser(in tokens);
                }, (TSqlParser nested, in Fragment<Zenletia.Parsers.Coco.Token> tokens, string context) =>
                {
                    return nested.Parse(in tokens, CancellationToken.None);
                });
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected virtual TSqlsUnit CreateUnit(IList<TSqlsBatch> batches) {
			return new TSqlsUnit(batches.ToSeq());
		}
		
		protected virtual TSqlsBatch CreateBatch(IList<IScriptStat> stats, IList<TSqlsGo> go) {
			return new TSqlsBatch(stats.ToSeq(), go.ToSeq());
		}
		
		protected virtual ITSqlsStatementWithTermination CreateStatement(IScriptTopLevelElement stat, Zenletia.Parsers.Coco.Token termination) {
			return new TSqlsStat(stat, ToTerminationToken(termination));
		}
		
		protected virtual ITSqlsStatement CreateStatement(Zenletia.Parsers.Coco.Token termination) {
			return new TSqlsEmptyStat(Option.New(ToTerminationToken(termination)));
		}
		
		protected TSqlsGo CreateGoCommand(Zenletia.Parsers.Coco.Token go) {
			return new TSqlsGo(ToKeyword(go));
		}
		
		/// <summary>
		/// Null stays null, meaning the statement has no terminator; a semicolon becomes
		/// StatementTerminationEnum.Semicolon, and any other token kind throws
		/// InvalidOperationException.
		/// </summary>
		private TSqlsStatementTermination ToTerminationToken(Zenletia.Parsers.Coco.Token termination) {
		    if (termination == null) {
		        return null;
		    }
		    return new TSqlsStatementTermination(
		        (termination.kind == Tokens._SEMICOLON) ? StatementTerminationEnum.Semicolon : throw new InvalidOperationException($"Unknown For Argument Option: {termination.val}"),
		        ref CreateAtomMetadata(termination));
		}
		
		/// <summary>
		/// A null token stays null; the keyword comes from keywordMap, defaulting to Keyword.LAST
		/// for kinds not in it, while the token's own text is kept as written.
		/// </summary>
		private TSqlsKeyword ToKeyword(Zenletia.Parsers.Coco.Token tk) {
			if(tk == null) {
				return null;
			}
			Keyword key;
			if(!keywordMap.TryGetValue(tk.kind, out key)) {
				key = Keyword.LAST;
			}
			return new TSqlsKeyword(tk.val, key, ref CreateAtomMetadata(tk));
		}
		
		/// <summary>
		/// Matches batches one after another until Batch fails, collecting each. A unit is returned
		/// only if at least one batch matched and MoveNext then finds no token left, so trailing
		/// tokens that no batch could take make the whole Unit fail. On failure the cursor is reset
		/// to its starting index and null is returned, which CreateSource turns into a commented
		/// root.
		/// </summary>
		protected virtual TSqlsUnit Unit(IEnumerable<Zenletia.Parsers.Coco.Token> s) {
		    var cursor = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
		    var start = 0;
		    IList<TSqlsBatch> batches = null;
		    if (AllocOps.MλAlloc(s, ref cursor))
		    {
		        start = cursor.c.RootIndex;
		        var anyBatch = false;
		        var batchCount = 0;
		        while (true)
		        {
		            // Saving before each attempt lets a failed Batch be rolled back; Sync and
		            // Commit keep what a successful one consumed.
		            cursor.c.Save();
		            var batch = this.Batch(cursor.c.CreateFragment());
		            if (FailTestOps.MλIsFail(batch))
		            {
		                cursor.c.Rollback();
		                break;
		            }
		            cursor.c.Sync();
		            cursor.c.Commit();
		            MatcherOps.AddBinding(ref batches, batch);
		            anyBatch = true;
		            batchCount = batches == null ? 0 : batches.Count;
		        }
		        if (anyBatch)
		        {
		            MatcherOps.SetLength(batches, batchCount);
		            if (!cursor.c.MoveNext())
		            {
		                cursor.c.SyncParent();
		                return this.CreateUnit(batches);
		            }
		        }
		    }
		    cursor.c.Reset(start);
		    return null;
		}
		
		/// <summary>
		/// Takes statements until Statement fails or returns null, then takes consecutive GO
		/// tokens; for a run ending in GO GO, the second loop binds two TSqlsGo values. A batch
		/// needs at least one bound statement or GO; otherwise the cursor is reset and the null
		/// result ends the Unit loop.
		/// </summary>
		protected virtual TSqlsBatch Batch(in Fragment<Zenletia.Parsers.Coco.Token> s) {
		    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		    var start = 0;
		    IList<IScriptStat> stats = null;
		    IList<TSqlsGo> gos = null;
		    var goRange = default(Slice<Zenletia.Parsers.Coco.Token>);
		    if (s.MλAlloc(ref cursor))
		    {
		        start = cursor.c.RootIndex;
		        var statCount = 0;
		        while (true)
		        {
		            cursor.c.Save();
		            var stat = this.Statement(cursor.c.CreateFragment());
		            if (FailTestOps.MλIsFail(stat))
		            {
		                cursor.c.Rollback();
		                break;
		            }
		            cursor.c.Sync();
		            cursor.c.Commit();
		            // Statement returns null for an empty fragment or when recovery also fails;
		            // either way no further statements are tried in this batch.
		            if (stat == null)
		            {
		                break;
		            }
		            MatcherOps.AddBinding(ref stats, stat);
		            statCount = stats == null ? 0 : stats.Count;
		        }
		        MatcherOps.SetLength(stats, statCount);

		        // GO matching starts just after the last token the statements took, and goRange is
		        // widened from there after each matched GO.
		        var goStart = cursor.c.RootIndex + 1;
		        var goCount = 0;
		        while (true)
		        {
		            cursor.c.Save();
		            var go = this.Go(cursor.c.CreateFragment());
		            if (FailTestOps.MλIsFail(go))
		            {
		                cursor.c.Rollback();
		                break;
		            }
		            cursor.c.Sync();
		            cursor.c.Commit();
		            MatcherOps.AddBinding(ref gos, go);
		            cursor.c.CreateSlice(goStart, ref goRange);
		            goCount = gos == null ? 0 : gos.Count;
		        }
		        MatcherOps.SetLength(gos, goCount);

		        if (null != stats || null != gos)
		        {
		            cursor.c.SyncParent();
		            return CreateBatch(stats, gos);
		        }
		    }
		    cursor.c.Reset(start);
		    return null;
		}
		
		/// <summary>
		/// Tries three alternatives in order. First comes a full statement from the nested parser,
		/// optionally followed by a semicolon that becomes its termination. Failing that, a lone
		/// semicolon becomes an empty statement. Failing both, TryRecover runs with BatchRecovery,
		/// whose follow set is semicolon and GO and whose nesting pair is parentheses; if that also
		/// fails, null is returned.
		/// </summary>
		protected virtual IScriptStat Statement(in Fragment<Zenletia.Parsers.Coco.Token> s) {
		    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		    var start = 0;
		    IScriptTopLevelElement stat = null;
		    Zenletia.Parsers.Coco.Token termination = null;
		    if (s.MλAlloc(ref cursor))
		    {
		        start = cursor.c.RootIndex;
		        stat = this.SqlStat(ref cursor.c);
		        if (!FailTestOps.MλIsFail(stat))
		        {
		            cursor.c.Save();
		            // A following token that is not a semicolon is marked failed and restored so
		            // the next Statement or Go can take it; the statement is still returned, with
		            // no termination.
		            if (cursor.c.MoveNext())
		            {
		                var isSemicolon = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType));
		                if (isSemicolon)
		                {
		                    this.MλMatched(cursor.c.Value);
		                    termination = cursor.c.Value;
		                }
		                else
		                {
		                    this.MλFailed(cursor.c.Value);
		                    cursor.c.Restore();
		                }
		            }
		            cursor.c.SyncParent();
		            return CreateStatement(stat, termination);
		        }
		        cursor.c.Reset(start);
		    }
		    else
		    {
		        // An empty fragment produces no statement.
		        cursor.c.Restore();
		        cursor.c.SyncParent();
		        return null;
		    }

		    // Second alternative, reached after the nested parse failed: a semicolon on its own
		    // becomes a TSqlsEmptyStat carrying that terminator.
		    if (s.MλAlloc(ref cursor))
		    {
		        start = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            var isSemicolon = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType));
		            if (isSemicolon)
		            {
		                this.MλMatched(cursor.c.Value);
		                cursor.c.SyncParent();
		                return CreateStatement(cursor.c.Value);
		            }
		            this.MλFailed(cursor.c.Value);
		        }
		    }
		    cursor.c.Reset(start);

		    // Last resort when neither a statement nor a lone semicolon matched at this position.
		    var recovered = TryRecover<TSqlsStat>(in s, BatchRecovery, TSqlsStat.Factory);
		    if (!FailTestOps.MλIsFail(recovered))
		    {
		        return recovered;
		    }
		    return null;
		}
		
		/// <summary>
		/// Matches exactly one GO token and wraps it as a keyword; any other token is marked
		/// failed, the cursor is reset and null ends the GO loop in Batch.
		/// </summary>
		protected virtual TSqlsGo Go(in Fragment<Zenletia.Parsers.Coco.Token> s) {
		    var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		    var start = 0;
		    if (s.MλAlloc(ref cursor))
		    {
		        start = cursor.c.RootIndex;
		        if (cursor.c.MoveNext())
		        {
		            var isGo = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._GO, this, default(RObjectType));
		            if (isGo)
		            {
		                this.MλMatched(cursor.c.Value);
		                cursor.c.SyncParent();
		                return CreateGoCommand(cursor.c.Value);
		            }
		            this.MλFailed(cursor.c.Value);
		        }
		    }
		    cursor.c.Reset(start);
		    return null;
		}

		/// <summary>
		/// Runs before any use of the class, so BatchRecovery is ready before Statement first needs
		/// it. It has no start set, reports _BATCH_RECOVERY, and uses parentheses as its only
		/// nesting pair.
		/// </summary>
		static TSqlScriptParser()
		{
		    var nesting = default(NestingPairs.Builder);
		    nesting.Add(Tokens._LPAR, Tokens._RPAR);
		    StandardNesting = (NestingPairs)nesting;
		    var follow = default(FollowSet.Builder);
		    follow.Add(Tokens._SEMICOLON);
		    follow.Add(Tokens._GO);
		    BatchFollow = (FollowSet)follow;
		    BatchRecovery = new RecoverySetup(RecoveryErrorCodes._BATCH_RECOVERY, "BATCH", default(StartSet), BatchFollow, StandardNesting, false);
		}
		
	    /// <summary>
	    /// _LAST_ERROR_CODE is one past _BATCH_RECOVERY, the highest recovery code defined here.
	    /// </summary>
	    public static class RecoveryErrorCodes
	    {
	        public const int _FORCED_RECOVERY = 83;

	        public const int _BATCH_RECOVERY = 84;

	        public const int _LAST_ERROR_CODE = 85;
	    }
	}
}
