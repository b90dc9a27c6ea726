/*
 * Parses top-level script statements: a run of SQL statements separated by semicolons, the
 * argument of a repeat loop, and the SHOW, HANG, LOGMECH, LOGDATA, REMARK and MESSAGEOUT commands.
 * Each routine allocates a cursor over the given fragment, records its start index and tries one
 * or more alternatives. On success it calls SyncParent to hand the advanced position back; on
 * failure it resets to the recorded start and returns null or false. Save with Restore, Rollback
 * or Commit lets an optional part be tried and undone inside one routine. NextTokenIs advances one
 * token and checks its kind through CurrentTokenIs, which reports every match or failure to the
 * parser.
 */
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;

namespace Miberia.T12Data.Script.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Token = Zenletia.Parsers.Coco.Token;
    using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
    using RepeatArgument = Zenletia.Common.AST.Choice<Miberia.T12Data.Script.Ast.TdsLiteral, Miberia.T12Data.Script.Ast.TdsOperator, Miberia.T12Data.Script.Ast.TdsKeywordWithNumericValue>;

	public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser 
	{

		/// <summary>
		/// Returns true once at least one SqlStat parses, filling stats and, when present,
		/// semiColons. Further statements are taken only when a semicolon that passes
		/// AreOnDifferentLine comes first. Example: "A ; B ; x" where x fails gives two statements
		/// and one semicolon, and the trailing semicolon stays unconsumed.
		/// </summary>
		private bool StatementRequest(in Fragment<Token> s, out System.Collections.Generic.IList<IScriptTopLevelElement> stats, out System.Collections.Generic.IList<Token> semiColons)
		{
			stats = null;
			semiColons = null;
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				var first = SqlStat(ref a.c);
				if (!FailOps.MλIsFail<IScriptTopLevelElement>(first))
				{
					BindingOps.AddBinding<IScriptTopLevelElement, IScriptTopLevelElement>(ref stats, first);
					while (true)
					{
						// Each iteration saves the position after the last accepted statement so
						// that a failed attempt can roll back to it.
						a.c.Save();
						if (!a.c.MoveNext())
							break;

						// These counts let a failed iteration trim away a semicolon it already
						// added.
						int statsCount = stats == null ? 0 : stats.Count;
						int semiColonsCount = semiColons == null ? 0 : semiColons.Count;
						if (CurrentTokenIs(ref a, Tokens._SEMICOLON))
						{
							var semiColon = a.c.Value;
							if (AreOnDifferentLine(semiColon, stats))
							{
								BindingOps.AddBinding<Token, Token>(ref semiColons, semiColon);
								var next = SqlStat(ref a.c);
								if (!FailOps.MλIsFail<IScriptTopLevelElement>(next))
								{
									BindingOps.AddBinding<IScriptTopLevelElement, IScriptTopLevelElement>(ref stats, next);
									a.c.Commit();
									continue;
								}
							}
						}

						// Undoes this iteration's additions so that the lists match the
						// rolled-back cursor.
						BindingOps.SetLength<IScriptTopLevelElement>(stats, statsCount);
						BindingOps.SetLength<Token>(semiColons, semiColonsCount);
						break;
					}

					// Returns to the last save, leaving the cursor just after the final accepted
					// statement.
					a.c.Rollback();
					a.c.SyncParent();
					return true;
				}
			}

			a.c.Reset(start);
			return false;
		}

		/// <summary>
		/// Tries three forms in order: an integer, a star, or RECS followed by an integer. Each
		/// form restarts from the same start index, and null means none matched.
		/// </summary>
		private RepeatArgument? RepeatLoopArgument(in Fragment<Token> s)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._INTCON, out var number))
				{
					a.c.SyncParent();
					return (RepeatArgument)ToLiteral(number);
				}
			}

			a.c.Reset(start);
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._STAR, out var star))
				{
					a.c.SyncParent();
					return (RepeatArgument)ToOperator(star);
				}
			}

			a.c.Reset(start);
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				// RECS alone is rejected; both tokens are needed, and they are combined into one
				// keyword-with-value node.
				if (NextTokenIs(ref a, Tokens._RECS, out var recs) && NextTokenIs(ref a, Tokens._INTCON, out var recordCount))
				{
					a.c.SyncParent();
					return (RepeatArgument)CreateKeywordWithNumericValue(recs, recordCount);
				}
			}

			a.c.Reset(start);
			return null;
		}
		
		/// <summary>
		/// Matches the single SHOW keyword; point is passed through to the node unchanged.
		/// </summary>
		private ITdsScriptTopLevelStatement ShowStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._SHOW, out var show))
				{
					a.c.SyncParent();
					return CreateShow(point, show);
				}
			}

			a.c.Reset(start);
			return null;
		}
		/// <summary>
		/// HANG takes an optional integer, so a following token of any other kind must not be
		/// consumed.
		/// </summary>
		private ITdsScriptTopLevelStatement HangStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			// These stay null until matched; argument stays null when no integer follows.
			Token hang = null;
			Token argument = null;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (!NextTokenIs(ref a, Tokens._HANG, out hang))
				{
					a.c.Reset(start);
					return null;
				}

				// Save before peeking, so that a non-integer token can be given back with Restore.
				a.c.Save();
				if (a.c.MoveNext())
				{
					if (CurrentTokenIs(ref a, Tokens._INTCON))
						argument = a.c.Value;
					else
						a.c.Restore();
				}
			}
			else
			{
				a.c.Reset(start);
				return null;
			}

			a.c.SyncParent();
			return CreateHang(point, hang, argument);
		}
		/// <summary>
		/// Same single-keyword pattern as SHOW, for LOGMECH; LOGDATA below follows it too.
		/// </summary>
		private ITdsScriptTopLevelStatement LogmechStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._LOGMECH, out var logmech))
				{
					a.c.SyncParent();
					return CreateLogmech(point, logmech);
				}
			}

			a.c.Reset(start);
			return null;
		}
		private ITdsScriptTopLevelStatement LogdataStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._LOGDATA, out var logdata))
				{
					a.c.SyncParent();
					return CreateLogdata(point, logdata);
				}
			}

			a.c.Reset(start);
			return null;
		}
		/// <summary>
		/// Both the keyword and a string constant are required; a lone REMARK fails and resets.
		/// </summary>
		private ITdsScriptTopLevelStatement RemarkStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._REMARK, out var remark) && NextTokenIs(ref a, Tokens._STRINGCON, out var text))
				{
					a.c.SyncParent();
					return CreateRemark(point, remark, text);
				}
			}

			a.c.Reset(start);
			return null;
		}
		/// <summary>
		/// First tries MESSAGEOUT [BOM|NOBOM] FILE = path, then MESSAGEOUT DDNAME = path, and the
		/// two forms build nodes through different CreateMessageOut overloads.
		/// </summary>
		private ITdsScriptTopLevelStatement MessageOutStatement(in Fragment<Token> s, Token point)
		{
			var a = default(CursorForFragment<Token>);
			int start = 0;
			Token messageOut;
			Token fileKeyword;
			Token equals;
			TdsPath path;
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._MESSAGEOUT, out messageOut))
				{
					a.c.Save();
					// The byte-order-mark token is optional; if it or the file assignment after it
					// fails, the code falls back to the saved position just after MESSAGEOUT.
					if (a.c.MoveNext() && (CurrentTokenIs(ref a, Tokens._BOM) || CurrentTokenIs(ref a, Tokens._NOBOM)))
					{
						var byteOrderMark = a.c.Value;
						if (FileAssignment(ref a, out fileKeyword, out equals, out path))
						{
							a.c.SyncParent();
							return CreateMessageOut(point, messageOut, byteOrderMark, fileKeyword, equals, path);
						}
					}

					// Second try without a mark; null is passed in its place.
					a.c.Restore();
					if (FileAssignment(ref a, out fileKeyword, out equals, out path))
					{
						a.c.SyncParent();
						return CreateMessageOut(point, messageOut, null, fileKeyword, equals, path);
					}

					a.c.Rollback();
				}
			}

			a.c.Reset(start);
			// DDNAME form, parsed again from the start, including the MESSAGEOUT keyword.
			if (s.MλAlloc(ref a))
			{
				start = a.c.RootIndex;
				if (NextTokenIs(ref a, Tokens._MESSAGEOUT, out messageOut)
					&& NextTokenIs(ref a, Tokens._DDNAME, out var ddName)
					&& NextTokenIs(ref a, Tokens._EQ, out equals)
					&& MatchFilePath(ref a, out path))
				{
					a.c.SyncParent();
					return CreateMessageOut(point, messageOut, ddName, equals, path);
				}
			}

			a.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Matches FILE = path. The out parameters are preset because the short-circuiting
		/// &amp;&amp; may skip the calls that would assign them.
		/// </summary>
		private bool FileAssignment(ref CursorForFragment<Token> a, out Token fileKeyword, out Token equals, out TdsPath path)
		{
			equals = null;
			path = null;
			return NextTokenIs(ref a, Tokens._FILE, out fileKeyword)
				&& NextTokenIs(ref a, Tokens._EQ, out equals)
				&& MatchFilePath(ref a, out path);
		}

		/// <summary>
		/// Parses the path from a sub-fragment at the cursor. On failure it rolls back to the saved
		/// position; on success Sync and Commit keep the tokens FilePath consumed.
		/// </summary>
		private bool MatchFilePath(ref CursorForFragment<Token> a, out TdsPath path)
		{
			a.c.Save();
			var fragment = a.c.CreateFragment();
			path = FilePath(in fragment, false, true);
			if (FailOps.MλIsFail<TdsPath>(path))
			{
				a.c.Rollback();
				return false;
			}

			a.c.Sync();
			a.c.Commit();
			return true;
		}

		/// <summary>
		/// The cursor has moved even when this returns false, so callers reset, restore or roll
		/// back on failure.
		/// </summary>
		private bool NextTokenIs(ref CursorForFragment<Token> a, int kind, out Token token)
		{
			token = null;
			if (!a.c.MoveNext() || !CurrentTokenIs(ref a, kind))
				return false;

			token = a.c.Value;
			return true;
		}

		private bool CurrentTokenIs(ref CursorForFragment<Token> a, int kind)
		{
			var token = a.c.Value;
			// A null token counts as no match, and the outcome is reported through MλMatched or
			// MλFailed either way.
			bool matched = token != null && token.MλMatch<RObjectType>(kind, this, default(RObjectType));
			if (matched)
				this.MλMatched(token);
			else
				this.MλFailed(token);
			return matched;
		}
	}
}
