/*
 * Parses a Snowflake SQL script into an SfsSource: ParseSource scans every token through
 * CommentsFilter, and Unit repeatedly calls Statement on the remaining tokens. Statement tries
 * three alternatives in order: a SQL statement handed to a shared, lazily created SnowParser
 * followed by a terminator; a lone semicolon or slash as an empty statement; and finally error
 * recovery up to the next semicolon or slash. The same SnowParser instance serves ParseName and
 * every statement. Parse errors can be reworded by an optional customizer, whose message is then
 * filled with the last matched and last tested tokens.
 */
namespace Miberia.SnowFlake.Script.Parser
{
	using System;
	using System.Collections.Immutable;
	using System.Collections.Generic;
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Parsers.Coco.Buffers;
	using Miberia.AnsiSql.Parser;
	using Miberia.SnowFlake.Script.Ast;
	using Miberia.SnowFlake.Parser;
	using global::SnowFlake.Common.Script.Ast;

	public class ScriptParser : BaseParser<SfsSource>, IScriptParser
	{
		public const string EncodingCrashErrorFormat = "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";

		/// <summary>
		/// Character counts cut out of a customized message, starting at its marker text, when a
		/// token cannot be reported; both are removed together (51 + 58 = 109 characters) when no
		/// token matched at all.
		/// </summary>
		private const int FailedTokenClauseLength = 51;
		private const int LastMatchedTokenClauseLength = 58;

		/// <summary>
		/// The customizer may be null; every use below either null-checks it or passes it on to
		/// SnowParser.
		/// </summary>
		public ScriptParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null) : base(Tokens._IDENT)
		{
			this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
		}

		private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

		/// <summary>
		/// Created on first use by ParseName or SqlStat and then reused, so repeated calls on one
		/// ScriptParser share a single SnowParser.
		/// </summary>
		SnowParser nested;

		public AstSource Parse(string filename, string code, System.Threading.CancellationToken cancellationToken = default)
		{
			return Parse(filename, new StringBuffer(code), cancellationToken);
		}

		public ICompound ParseName(string code, System.Threading.CancellationToken cancellationToken = default)
		{
			nested ??= new SnowParser(parsingErrorMessageCustomizer);
			return nested.ParseName(new StringBuffer(code), cancellationToken);
		}

		public ICompound ParseEmbedded(string code, System.Threading.CancellationToken cancellationToken = default)
        {
            // A null filename marks embedded code; Root is taken only when Parse returns a source,
            // otherwise the null falls through to the next line.
            var embedded = Parse(null, new StringBuffer(code), cancellationToken)?.Root;
			embedded ??= CreateCommentedRoot(); //this ensures the comments in the statment are preserved in an embedded unit when no other statements are present
			return embedded;
        }

        protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
		{
			// A non-null customized message replaces the base messages entirely and becomes a
			// one-element array after token data is filled in.
			var customizedErrormessage = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
			if (customizedErrormessage != null)
				return ImmutableArray.Create(FillTokenMatchData(customizedErrormessage));

			return base.GetErrorMessage(code, exprKind, line, col, start);
		}

		/// <summary>
		/// Chooses a format by which tokens are known: both known, distinct and with the matched
		/// one not after the tested one gives six arguments ({0}-{2} matched value/line/col,
		/// {3}-{5} tested); only the matched token known drops the failed-token clause and formats
		/// three; otherwise both clauses are removed and the text is returned without formatting.
		/// </summary>
		private string FillTokenMatchData(string customizedErrormessage)
		{
			string output;
            if (lastTestedToken is not null && lastMatchedToken is not null &&
				!ReferenceEquals(lastTestedToken, lastMatchedToken) &&
                lastMatchedToken.pos <= lastTestedToken.pos)
            {
                output = string.Format(customizedErrormessage,
					lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col,
					lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
			}
			else if (lastMatchedToken is not null)
			{
				// Removes FailedTokenClauseLength (51) characters starting at the first ordinal
				// occurrence of "FAILED TOKEN".
				customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
				output = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
			}
			else
			{
				// Removes 109 characters starting at "LAST MATCHING", covering both clauses.
				output = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal), LastMatchedTokenClauseLength + FailedTokenClauseLength);
			}

			return output;
		}

		protected override SfsSource ParseSource()
		{
			// Unit returns null when no statement parsed or tokens remain unconsumed; CreateSource
			// turns that into a comment-only root.
			return CreateSource(Unit(CommentsFilter.ScanAll()));
		}

		protected virtual SfsSource CreateSource(SfsUnit unit)
		{
			// A comment-only root is used so that comments in a file with no statements still end
			// up in the tree.
			if (unit == null)
				return new SfsSource(ref CreateSourceMetadata(null, out _), CreateCommentedRoot());
			return new SfsSource(ref CreateSourceMetadata(unit, out _), unit);
		}

		protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			return new CommentsFilter(this);
		}

		/// <summary>
		/// Creates the scanner - should be declarative, i.e. simply instantiate a constructor.
		/// </summary>
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
		{
			return new Scanner(buffer);
		}

		protected override bool IsIdent(Token tk)
		{
			return false;
		}

		private static bool InitializeNestedParser(in Fragment<Token> s2, SnowParser nested, bool validateStart = false)
		{
			// Requires at least one token, and with validateStart also that SnowParser accepts the
			// first token as the start of a SQL sentence.
			return s2.GetCount(1) >= 1 && (!validateStart || nested.IsSqlSentenceStart(s2[0]));
		}

		IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
		{
			try
			{
				// The first lambda supplies the shared nested parser and decides whether nesting
				// may start; the second runs SnowParser.Parse on the token fragment. Results that
				// are not IScriptTopLevelElement become null through the as cast.
				return BaseParser.Nest(ref cursor, this, string.Empty, static (in Fragment<Token> tokens, ScriptParser host, out SnowParser nested) =>
				{
					nested = host.nested ??= new SnowParser(host.parsingErrorMessageCustomizer);
					return InitializeNestedParser(tokens, nested, validateStart: true);
				}, static (SnowParser nested, in Fragment<Token> tokens, string ctx) => nested.Parse(in tokens)) as IScriptTopLevelElement;
			}
			catch (Exception )
			{
				// Any exception from the nested parse is swallowed and reported as null rather
				// than propagated.
				return null;
			}
		}

		protected SfsStatWithTermination CreateStatementWithTermination(IScriptTopLevelElement stat, Token sc)
		{
			// Maps the terminator token: none gives Option.Empty, a semicolon gives _SC, a slash
			// gives _NLSHNL, and any other kind yields null.
			if (sc == null)
				return new SfsStatWithTermination(stat, Option.Empty);
			
			if (sc.kind == Tokens._SEMICOLON)
				return new SfsStatWithTermination(stat, CreateStatementTermination(StatementTerminationEnum._SC, sc));
				
			if (sc.kind == Tokens._SLASH)
				return new SfsStatWithTermination(stat, CreateStatementTermination(StatementTerminationEnum._NLSHNL, sc));

			return null;
		}

		protected SfsStatWithTermination CreateStatementWithTermination(IScriptTopLevelElement stat, Token nl1, Token sh, Token nl2)
		{
			SfsStatementTermination term;

			if(sh != null)
				term = CreateStatementTermination(StatementTerminationEnum._NLSHNL, sh);
			else
				term = CreateStatementTermination(StatementTerminationEnum._NL, nl2);

			return new SfsStatWithTermination(stat, term);
		}

		SfsUnit CreateUnit(IList<IScriptStat> stats)
		{					
			// Unit calls this only after at least one statement was bound, so stats is non-null
			// here.
			return new SfsUnit(stats.ToSeq());
		}

		protected SfsStatementTermination CreateStatementTermination(StatementTerminationEnum kind, Token referent)
		{
			return new SfsStatementTermination(referent.val, kind, ref CreateAtomMetadata(referent, out _));
		}

		private SfsPunctuator ToPunctuator(Token tk, Punctuator punctuator = Punctuator.Unknown)
		{
			if (tk == null)
				return null;
			
			if (punctuator == Punctuator.Unknown)
			{
				if (!punctuatorMap.TryGetValue(tk.kind, out punctuator))
					throw new InvalidOperationException($"Unknown punctuator token with kind {tk.kind}.");

				return new SfsPunctuator(tk.val, punctuator, ref CreateAtomMetadata(tk, out _));
			}

			return null;
		}

		/// <summary>
		/// Same token-to-termination mapping as CreateStatementWithTermination, wrapped as a
		/// statement with no body.
		/// </summary>
		protected virtual SfsEmptyStat CreateEmptyStat(Token sc)
		{
			if (sc.kind == Tokens._SEMICOLON)
				return new SfsEmptyStat(CreateStatementTermination(StatementTerminationEnum._SC, sc));

			if (sc.kind == Tokens._SLASH)
				return new SfsEmptyStat(CreateStatementTermination(StatementTerminationEnum._NLSHNL, sc));

			return null;
		}

		#region Scrypt additions --------------------------------------------------		
		/// <summary>
		/// Each loop pass saves the cursor and parses one statement from a fragment. A failed parse
		/// rolls back and ends the loop, while a success commits. A unit is produced only if at
		/// least one statement bound and MoveNext then finds no token left; otherwise the cursor is
		/// reset and null returned.
		/// </summary>
		SfsUnit Unit(IEnumerable<Token> s)
		{
			CursorForEnum<Token> _vbox_ = default;
			uint _tid_ = 0u;
			int _c_0 = 0;
			ISfsScriptStatement stat = null;
			IList<IScriptStat> stats = null;
			int _c_1 = 0;
			if (Matcher.AllocOps.MλAlloc(s, ref _vbox_))
			{
				_c_0 = _vbox_.c.RootIndex;
				_tid_ &= ~1u;
				_c_1 = ((stats == null) ? 0 : stats.Count);
				while (true)
				{
					_vbox_.c.Save();
					IScriptStat statt;
					Fragment<Token> s2 = _vbox_.c.CreateFragment();
					stat = Statement(in s2);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(stat))
					{
						_vbox_.c.Rollback();
						break;
					}
					_vbox_.c.Sync();
					_vbox_.c.Commit();
					statt = stat;
					// A null statement ends the loop after the commit, without being added.
					if (statt == null)
					{
						break;
					}
					MatcherOps.AddBinding(ref stats, statt);
					// Bit 1 of _tid_ records that at least one statement was added; it is tested
					// after the loop.
					_tid_ |= 1u;
					_c_1 = ((stats == null) ? 0 : stats.Count);
				}
				if ((_tid_ & 1u) != 0u)
				{
					MatcherOps.SetLength(stats, _c_1);
					if (!_vbox_.c.MoveNext())
					{
						_vbox_.c.SyncParent();
						return CreateUnit(stats);
					}
				}
			}
			_vbox_.c.Reset(_c_0);
    
			return null;
		}

		/// <summary>
		/// Returns the first alternative that succeeds: SQL statement plus termination, then empty
		/// statement from a lone terminator, then recovery; null when recovery also fails.
		/// </summary>
		protected ISfsScriptStatement Statement(in Fragment<Token> s)
		{
			CursorForFragment<Token> _vbox_ = default;
			uint _tid_ = 0u;
			int _c_0 = 0;
			IScriptTopLevelElement child = null;
			ISfsScriptStatement result1 = null;
			Fragment<Token> s2;
			if (s.MλAlloc(ref _vbox_))
			{
				_c_0 = _vbox_.c.RootIndex;
				child = SqlStat(ref _vbox_.c);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(child))
				{
					_vbox_.c.Save();
					s2 = _vbox_.c.CreateFragment();
					// StatementTermination always builds a result, even for a missing terminator,
					// so this path fails only if the SQL statement itself failed.
					result1 = StatementTermination(child, in s2);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result1))
					{
						_vbox_.c.Rollback();
					}
					else
					{
						_vbox_.c.Sync();
						_vbox_.c.Commit();
						_vbox_.c.SyncParent();
						return result1;
					}
				}
			}
			// Rewinds to the fragment start so the empty-statement alternative sees the same first
			// token.
			_vbox_.c.Reset(_c_0);

			Token sc = null;
			bool trySlash = false;
			if (s.MλAlloc(ref _vbox_))
			{
				_c_0 = _vbox_.c.RootIndex;
				if (_vbox_.c.MoveNext())
				{
					_vbox_.c.Save();
					_tid_ &= ~1u;
					// A semicolon is tried first; on mismatch the slash is tested against the same
					// token.
					if (_vbox_.c.Value != null && _vbox_.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SEMICOLON, this, default(Matcher.RObjectType)))
					{
						MλMatched(_vbox_.c.Value);
						sc = _vbox_.c.Value;
					}
					else
					{
						MλFailed(_vbox_.c.Value);
						trySlash = true;
					}
				}
			}
			else
			{
				_vbox_.c.Restore();
				trySlash = true;
			}

			if (trySlash)
			{
				if ((_tid_ & 1u) == 0u)
				{
					_tid_ |= 1u;
					if (_vbox_.c.Value != null && _vbox_.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SLASH, this, default(Matcher.RObjectType)))
					{
						MλMatched(_vbox_.c.Value);
						sc = _vbox_.c.Value;
					}
					else
					{
						MλFailed(_vbox_.c.Value);
					}
				}
				// Neither terminator matched, so the saved position is restored before falling
				// through to recovery.
				if (sc == null)
					_vbox_.c.Rollback();
			}

			if (sc != null)
			{
				_vbox_.c.SyncParent();
				return CreateEmptyStat(sc);
			}
			_vbox_.c.Reset(_c_0);

			// Skips tokens up to a semicolon or slash (StatFollow) under error code
			// _STATEMENT_RECOVERY and wraps what was skipped via SfsStatWithTermination.Factory.
			SfsStatWithTermination result2 = TryRecover<SfsStatWithTermination>(s, StatRecovery, SfsStatWithTermination.Factory);
			if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result2))
			{
				return result2;
			}
			return null;
		}
		/// <summary>
		/// Token kinds ToPunctuator accepts; any other kind there throws InvalidOperationException.
		/// </summary>
		static readonly Dictionary<int, Punctuator> punctuatorMap = new Dictionary<int, Punctuator>
		{
			{ Tokens._COMMA, Punctuator.Comma },
			{ Tokens._SLASH, Punctuator.Slash },
			{ Tokens._LPAR, Punctuator.LeftParenthesis },
			{ Tokens._RPAR, Punctuator.RightParenthesis },
			{ Tokens._SEMICOLON, Punctuator.Semicolon },
		};
		static readonly FollowSet StatFollow = new FollowSet.Builder { Tokens._SEMICOLON,Tokens._SLASH };
		/// <summary>
		/// Gives the recovery setup the LPAR/RPAR pair as its nesting rule.
		/// </summary>
		static readonly NestingPairs StandardNesting = new NestingPairs.Builder { { Tokens._LPAR, Tokens._RPAR } };
		static readonly RecoverySetup StatRecovery = new RecoverySetup(RecoveryErrorCodes._STATEMENT_RECOVERY, "STATEMENT", default(StartSet), StatFollow, StandardNesting);
        public static class RecoveryErrorCodes
        {
			public const int _FORCED_RECOVERY = 63;
			public const int _STATEMENT_RECOVERY = 64;
			public const int _LAST_ERROR_CODE = 65;
		}

		/// <summary>
		/// Inspects only the first token after the statement. A semicolon is consumed as _SC. A
		/// slash with VSpacing at least 1, whose next token also has VSpacing at least 1, is
		/// consumed as _NLSHNL. A first token with VSpacing exactly 2 ends the statement
		/// unterminated. A slash that is the fragment's only token is consumed as a terminator.
		/// Anything else, including an empty fragment, yields an unterminated statement.
		/// </summary>
		protected ISfsScriptStatement StatementTermination(IScriptTopLevelElement stat, in Fragment<Token> s)
        {
			Token sc = s.First();
			CursorForFragment<Token> cursor = default;
			int _restore = 0;

			if (sc != null && sc.MλMatch<Matcher.RObjectType>(Tokens._SEMICOLON, this, default(Matcher.RObjectType)))
			{
				MλMatched(sc);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sc))
				{
					if (s.MλAlloc(ref cursor))
					{
						_restore = cursor.c.RootIndex;
						if (cursor.c.MoveNext())
						{
							cursor.c.SyncParent();
							return CreateStatementWithTermination(stat, sc);
						}
					}
					cursor.c.Reset(_restore);
				}
			}
			else
			{
				MλFailed(sc);
			}

			if (sc != null && sc.MλMatch<Matcher.RObjectType>(Tokens._SLASH, this, default(Matcher.RObjectType)))
			{
				MλMatched(sc);
				if (sc.VSpacing >= 1)
				{
					if (s.MλAlloc(ref cursor))
					{
						_restore = cursor.c.RootIndex;
						if (cursor.c.MoveNext())
						{
							Token rem = cursor.c.Value;
							if (MatcherOps.GetRelativeItem(ref cursor.c, 1, out Token nextItem)
								&& nextItem.VSpacing >= 1)
							{
								cursor.c.SyncParent();
								return CreateStatementWithTermination(stat, rem);
							}
						}
					}
					cursor.c.Reset(_restore);
				}
			}
			else
			{
				MλFailed(sc);
			}

			// Standard 
			if (sc != null && sc.VSpacing == 2)
				return CreateStatementWithTermination(stat, null);

			// Explicit case: <sqlstat> / eof
			if (sc != null && sc.MλMatch<Matcher.RObjectType>(Tokens._SLASH, this, default(Matcher.RObjectType)))
			{
				MλMatched(sc);
				if (sc.VSpacing >= 1)
				{
					if (s.MλAlloc(ref cursor))
					{
						_restore = cursor.c.RootIndex;
						if (cursor.c.MoveNext())
						{
							Token rem = cursor.c.Value;
							// Count of 1 means the slash is the last token, so no following token
							// needs checking.
							if (s.Count == 1)
							{
								cursor.c.SyncParent();
								return CreateStatementWithTermination(stat, rem);
							}
						}
					}
					cursor.c.Reset(_restore);
				}
			}
			else
			{
				MλFailed(sc);
			}

			// Default case: missing terminator 
			return CreateStatementWithTermination(stat, null);
		}
		#endregion
	}
}
