/*
 * Recursive-descent productions for load-script statements: checkpoint or indicators, end loading,
 * error limit, session counts, record ranges, logoff or quit, and session charset. Each method
 * takes a token fragment and allocates a cursor over it. It records the cursor's root index as a
 * backtrack point, then walks the tokens with MoveNext and tests each one against an expected
 * token kind. Every token test goes through ReportFLoadMatch, so the parser hears about each match
 * and each failure. A full match syncs the cursor to its parent and builds a node through a Create
 * factory, while a failed match resets to the backtrack point and returns null.
 */
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
	public partial class TdsParser : BaseParser<TdsSource> , SnowFlake.Common.Script.Ast.IScriptParser
	{
		#region Methods

		/// <summary>
		/// Tries two alternatives in order: a nested checkpoint clause first, then a lone
		/// _INDICATORS token. The one that matches fills its slot and the other slot stays null.
		/// For example, "CHECKPOINT 5" gives (checkpoint node, null) and "INDICATORS" gives (null,
		/// token). If neither matches, the method returns null.
		/// </summary>
		protected TdsFLCheckPointOrIndicators FLoadCheckPointOrIndicators(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			// Holds the root index taken before any MoveNext, so Reset can put the cursor back
			// where the current alternative started.
			var _backtrackPointCursor = default(int);

			#region Production: FLoadCheckPoint
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				// Save marks the position so that a failed sub-parse can Rollback to it. The
				// sub-fragment lets FLoadCheckPoint allocate its own cursor starting here.
				_cursor.c.Save();
				var _sub_s = _cursor.c.CreateFragment();
				var _firstFLoadCheckPoint = FLoadCheckPoint(in _sub_s);
				if (FailOps.MλIsFail<TdsFLCheckPoint>(_firstFLoadCheckPoint))
				{
					_cursor.c.Rollback();
				}
				else
				{
					// On success the method runs Sync, Commit and SyncParent, in that order,
					// before building the node. This is the same sequence used for the optional
					// sub-parses further down.
					_cursor.c.Sync();
					_cursor.c.Commit();
					_cursor.c.SyncParent();
					return CreateFLoadCheckPointOrIndicators(_firstFLoadCheckPoint, null);
				}
			}
			// Runs after the first alternative fails or gets no cursor, and resets to the recorded
			// root index before _INDICATORS is tried on a newly allocated cursor.
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			Token _firstINDICATORS = null;

			#region Production: _INDICATORS
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				// If Value is null, the ?. call yields null, which is not equal to true. The test
				// then counts as a failure and is reported as one.
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INDICATORS, this, default(RObjectType)) == true)
				)
				{
					_firstINDICATORS = _cursor.c.Value;
					_cursor.c.SyncParent();
					return CreateFLoadCheckPointOrIndicators(null, _firstINDICATORS);
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches _CHECKPOINT followed by _INTCON, e.g. "CHECKPOINT 100000". If either token is
		/// missing or of another kind, the cursor is reset and null is returned, so the caller can
		/// try its next alternative.
		/// </summary>
		protected TdsFLCheckPoint FLoadCheckPoint(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstCHECKPOINT = null;
			Token _firstINTCON = null;

			#region Production: _CHECKPOINT _INTCON
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._CHECKPOINT, this, default(RObjectType)) == true)
				)
				{
					_firstCHECKPOINT = _cursor.c.Value;
					if (
						_cursor.c.MoveNext()
						&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true)
					)
					{
						_firstINTCON = _cursor.c.Value;
						_cursor.c.SyncParent();
						return CreateFLoadCheckPoint(_firstCHECKPOINT, _firstINTCON);
					}
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches the two-token sequence _END_ _LOADING. A partial match such as END alone still
		/// resets and returns null.
		/// </summary>
		protected TdsFLEndLoading FLoadEndLoading(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstEND_ = null;
			Token _firstLOADING = null;

			#region Production: _END_ _LOADING
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)) == true)
				)
				{
					_firstEND_ = _cursor.c.Value;
					if (
						_cursor.c.MoveNext()
						&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._LOADING, this, default(RObjectType)) == true)
					)
					{
						_firstLOADING = _cursor.c.Value;
						_cursor.c.SyncParent();
						return CreateFLoadEndLoading(_firstEND_, _firstLOADING);
					}
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Same shape as FLoadCheckPoint but starts with _ERRLIMIT. In "ERRLIMIT 25" the limit is
		/// the _INTCON token.
		/// </summary>
		protected TdsFLErrLimit FLoadErrLimit(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstERRLIMIT = null;
			Token _firstINTCON = null;

			#region Production: _ERRLIMIT _INTCON
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._ERRLIMIT, this, default(RObjectType)) == true)
				)
				{
					_firstERRLIMIT = _cursor.c.Value;
					if (
						_cursor.c.MoveNext()
						&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true)
					)
					{
						_firstINTCON = _cursor.c.Value;
						_cursor.c.SyncParent();
						return CreateFLoadErrLimit(_firstERRLIMIT, _firstINTCON);
					}
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches _SESSIONS, then one token that is _INTCON or _STAR, then an optional
		/// FLoadSessionsMin. For example, "SESSIONS 8 2" yields the SESSIONS token, the 8 and a min
		/// node for 2, while "SESSIONS *" leaves the min part null.
		/// </summary>
		protected TdsFLSessions FLoadSessions(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstSESSIONS = null;
			Token _firstINTCONOrSTAR = null;
			TdsFLSessionsMin _firstFLoadSessionsMin = null;

			#region Production: _SESSIONS ( _INTCON | _STAR ) [ FLoadSessionsMin ]
			// When no cursor can be allocated, the cursor is restored and a node is built with all
			// three parts still null, instead of returning null.
			if (!s.MλAlloc(ref _cursor))
			{
				_cursor.c.Restore();
				_cursor.c.SyncParent();
				return CreateFLoadSessions(_firstSESSIONS, _firstINTCONOrSTAR, _firstFLoadSessionsMin);
			}

			_backtrackPointCursor = _cursor.c.RootIndex;
			if (
				_cursor.c.MoveNext()
				&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._SESSIONS, this, default(RObjectType)) == true)
			)
			{
				_firstSESSIONS = _cursor.c.Value;
				if (_cursor.c.MoveNext())
				{
					// Marks the position before the count token is tested. If that token is
					// neither kind, the Rollback below drops this mark before the reset.
					_cursor.c.Save();
					// The two kinds are tested in order, each through ReportFLoadMatch. A _STAR
					// token is therefore first reported as failed against _INTCON and then as
					// matched.
					if (
						ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true)
						|| ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType)) == true)
					)
					{
						_firstINTCONOrSTAR = _cursor.c.Value;
						// The two marks are used by the paths below: Rollback then Restore when
						// the minimum is absent, or Sync then Commit when it is present.
						_cursor.c.Save();
						_cursor.c.Save();
						var _sub_s = _cursor.c.CreateFragment();
						var _nextFLoadSessionsMin = FLoadSessionsMin(in _sub_s);
						// A missing minimum does not fail the statement. The node is still built,
						// with a null min part.
						if (FailOps.MλIsFail<TdsFLSessionsMin>(_nextFLoadSessionsMin))
						{
							_cursor.c.Rollback();
							_cursor.c.Restore();
						}
						else
						{
							_cursor.c.Sync();
							_cursor.c.Commit();
							_firstFLoadSessionsMin = _nextFLoadSessionsMin;
						}

						_cursor.c.SyncParent();
						return CreateFLoadSessions(_firstSESSIONS, _firstINTCONOrSTAR, _firstFLoadSessionsMin);
					}
					_cursor.c.Rollback();
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches one _INTCON or _STAR token. If a cursor is allocated but no next token exists,
		/// it resets and returns null.
		/// </summary>
		protected TdsFLSessionsMin FLoadSessionsMin(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);
			var _matched = false;

			Token _firstINTCONOrSTAR = null;

			#region Production: ( _INTCON | _STAR )
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (!_cursor.c.MoveNext())
				{
					_cursor.c.Reset(_backtrackPointCursor);
					return null;
				}
				_cursor.c.Save();
				_matched =
					ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true)
					|| ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType)) == true);
			}
			else
			{
				// In this branch no cursor was allocated; the cursor is restored and only _STAR is
				// tested against its current value.
				_cursor.c.Restore();
				_matched = ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType)) == true);
			}

			if (_matched)
			{
				_firstINTCONOrSTAR = _cursor.c.Value;
				_cursor.c.SyncParent();
				return CreateFLoadSessionsMin(_firstINTCONOrSTAR);
			}

			// Rollback discards the mark saved before the test, and Reset then returns to the root
			// index.
			_cursor.c.Rollback();
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches _RECORD, then an optional _INTCON start number, then an optional THRU clause.
		/// "RECORD 10 THRU 500" fills all three parts, "RECORD 10" leaves the THRU part null, and
		/// "RECORD THRU 500" leaves the start number null.
		/// </summary>
		protected TdsFLRecordStatement FLoadRecord(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstRECORD = null;
			Token _firstINTCON = null;
			TdsFLRecordThruEndNumber _firstFLoadRecordThruEndNumber = null;

			#region Production: _RECORD [ _INTCON ] [ FLoadRecordThruEndNumber ]
			// As in FLoadSessions, a failed allocation still yields a node, here with all parts
			// null.
			if (!s.MλAlloc(ref _cursor))
			{
				_cursor.c.Restore();
				_cursor.c.SyncParent();
				return CreateFLRecordStatement(_firstRECORD, _firstINTCON, _firstFLoadRecordThruEndNumber);
			}

			_backtrackPointCursor = _cursor.c.RootIndex;
			if (
				_cursor.c.MoveNext()
				&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._RECORD, this, default(RObjectType)) == true)
			)
			{
				_firstRECORD = _cursor.c.Value;
				// Saves before looking at the next token. A token that is not _INTCON is then
				// given back with Restore and can be tried as the start of the THRU clause.
				_cursor.c.Save();
				if (_cursor.c.MoveNext())
				{
					if (ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true))
					{
						_firstINTCON = _cursor.c.Value;
					}
					else
					{
						_cursor.c.Restore();
					}
				}

				// The optional THRU clause is handled like the optional minimum in FLoadSessions.
				// On failure, Rollback and Restore leave the part null and the statement still
				// succeeds.
				_cursor.c.Save();
				_cursor.c.Save();
				var _sub_s = _cursor.c.CreateFragment();
				var _nextFLoadRecordThruEndNumber = FLoadRecordThruEndNumber(in _sub_s);
				if (FailOps.MλIsFail<TdsFLRecordThruEndNumber>(_nextFLoadRecordThruEndNumber))
				{
					_cursor.c.Rollback();
					_cursor.c.Restore();
				}
				else
				{
					_cursor.c.Sync();
					_cursor.c.Commit();
					_firstFLoadRecordThruEndNumber = _nextFLoadRecordThruEndNumber;
				}

				_cursor.c.SyncParent();
				return CreateFLRecordStatement(_firstRECORD, _firstINTCON, _firstFLoadRecordThruEndNumber);
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Matches _THRU _INTCON, the end number of a record range, e.g. "THRU 500".
		/// </summary>
		protected TdsFLRecordThruEndNumber FLoadRecordThruEndNumber(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstTHRU = null;
			Token _firstINTCON = null;

			#region Production: _THRU _INTCON
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._THRU, this, default(RObjectType)) == true)
				)
				{
					_firstTHRU = _cursor.c.Value;
					if (
						_cursor.c.MoveNext()
						&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)) == true)
					)
					{
						_firstINTCON = _cursor.c.Value;
						_cursor.c.SyncParent();
						return CreateFLRecordThruEndNumber(_firstTHRU, _firstINTCON);
					}
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Same shape as FLoadSessionsMin but for _LOGOFF or _QUIT. In the branch with no allocated
		/// cursor, only _QUIT is tested.
		/// </summary>
		protected TdsFLLogOffOrQuit FLoadLogOffOrQuit(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);
			var _matched = false;

			Token _firstLOGOFFOrQUIT = null;

			#region Production: ( _LOGOFF | _QUIT )
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (!_cursor.c.MoveNext())
				{
					_cursor.c.Reset(_backtrackPointCursor);
					return null;
				}
				_cursor.c.Save();
				_matched =
					ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._LOGOFF, this, default(RObjectType)) == true)
					|| ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._QUIT, this, default(RObjectType)) == true);
			}
			else
			{
				_cursor.c.Restore();
				_matched = ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._QUIT, this, default(RObjectType)) == true);
			}

			if (_matched)
			{
				_firstLOGOFFOrQUIT = _cursor.c.Value;
				_cursor.c.SyncParent();
				return CreateFLLogOffOrQuit(_firstLOGOFFOrQUIT);
			}

			_cursor.c.Rollback();
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Needs four tokens in fixed order: _SET, _SESSION, _CHARSET and a string constant. A
		/// mismatch at any depth resets to the start and returns null.
		/// </summary>
		protected TdsFLSetSessionCharset FLoadSetSessionCharset(in Fragment<Token> s)
		{
			var _cursor = default(CursorForFragment<Token>);

			var _backtrackPointCursor = default(int);

			Token _firstSET = null;
			Token _firstSESSION = null;
			Token _firstCHARSET = null;
			Token _firstSTRINGCON = null;

			#region Production: _SET _SESSION _CHARSET _STRINGCON
			if (s.MλAlloc(ref _cursor))
			{
				_backtrackPointCursor = _cursor.c.RootIndex;
				if (
					_cursor.c.MoveNext()
					&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)) == true)
				)
				{
					_firstSET = _cursor.c.Value;
					if (
						_cursor.c.MoveNext()
						&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._SESSION, this, default(RObjectType)) == true)
					)
					{
						_firstSESSION = _cursor.c.Value;
						if (
							_cursor.c.MoveNext()
							&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._CHARSET, this, default(RObjectType)) == true)
						)
						{
							_firstCHARSET = _cursor.c.Value;
							if (
								_cursor.c.MoveNext()
								&& ReportFLoadMatch(_cursor.c.Value, _cursor.c.Value?.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)) == true)
							)
							{
								_firstSTRINGCON = _cursor.c.Value;
								_cursor.c.SyncParent();
								return CreateFLSetSessionCharset(_firstSET, _firstSESSION, _firstCHARSET, _firstSTRINGCON);
							}
						}
					}
				}
			}
			_cursor.c.Reset(_backtrackPointCursor);
			#endregion

			return null;
		}

		/// <summary>
		/// Tells the parser the outcome through MλMatched or MλFailed, then returns matched
		/// unchanged. This lets it sit inside the &amp;&amp; and || chains above. A failed test
		/// with a null value passes that null on to MλFailed.
		/// </summary>
		private bool ReportFLoadMatch(Token value, bool matched)
		{
			if (matched)
			{
				this.MλMatched(value);
			}
			else
			{
				this.MλFailed(value);
			}
			return matched;
		}
		#endregion
	}
}
