/*
 * Parses one top-level script statement by trying a fixed, ordered list of statement parsers
 * against the same token input and returning the first result that is not a failure. Each attempt
 * allocates a cursor over the input fragment and records its root index. It then saves a restore
 * point and hands a child fragment to a sub-parser. On failure it rolls back; on success it syncs,
 * commits and syncs the parent before returning. If every named parser fails, a lone semicolon
 * becomes an empty statement, and after that a recovery step may produce a TdsEmptyStat. The show
 * and define parsers use the same cursor protocol for a leading keyword followed by optional
 * parts.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
	public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
	{
		/// <summary>
		/// Ordered choice: the first alternative that does not fail wins, so list position is
		/// precedence. If an earlier parser accepts input that a later one would also accept, the
		/// later one never runs for it. Returns null only when every alternative fails, the
		/// semicolon check fails and recovery also fails.
		/// </summary>
		protected IScriptTopLevelElement FLoadStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> matchine = default;
			int starting = 0;
			Fragment<Token> fragment;

			// Every alternative below repeats this shape. It allocates the cursor, records
			// RootIndex in starting, saves, parses a child fragment, and on success runs Sync,
			// Commit and SyncParent in that order before returning. Rollback runs only on the
			// failure path.
			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var beginLoading = this.FLoadBeginLoading(in fragment);
				if (FailOps.MλIsFail(beginLoading))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return beginLoading;
				}
			}
			// Resetting to the root index recorded before the attempt puts the cursor back on the
			// same token, so the next alternative starts from where the previous one began.
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var endLoading = this.FLoadEndLoading(in fragment);
				if (FailOps.MλIsFail(endLoading))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return endLoading;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var showStatement = this.FLoadShowStatement(in fragment);
				if (FailOps.MλIsFail(showStatement))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return showStatement;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var defineStatement = this.FLoadDefineStatement(in fragment);
				if (FailOps.MλIsFail(defineStatement))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return defineStatement;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var errLimit = this.FLoadErrLimit(in fragment);
				if (FailOps.MλIsFail(errLimit))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return errLimit;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var sessions = this.FLoadSessions(in fragment);
				if (FailOps.MλIsFail(sessions))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return sessions;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var record = this.FLoadRecord(in fragment);
				if (FailOps.MλIsFail(record))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return record;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var logOffOrQuit = this.FLoadLogOffOrQuit(in fragment);
				if (FailOps.MλIsFail(logOffOrQuit))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return logOffOrQuit;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var logOn = this.FLoadLogOnStatement(in fragment);
				if (FailOps.MλIsFail(logOn))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return logOn;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var notify = this.FLNotify(in fragment);
				if (FailOps.MλIsFail(notify))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return notify;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var tenacity = this.FLTenacity(in fragment);
				if (FailOps.MλIsFail(tenacity))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return tenacity;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var sleep = this.FLSleep(in fragment);
				if (FailOps.MλIsFail(sleep))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return sleep;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var clear = this.FLClear(in fragment);
				if (FailOps.MλIsFail(clear))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return clear;
				}
			}
			matchine.c.Reset(starting);

			// The help-table parser is tried before the plain help parser. With ordered choice,
			// moving it lower changes which of the two results an input that both accept produces.
			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var helpTable = this.FLHelpTable(in fragment);
				if (FailOps.MλIsFail(helpTable))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return helpTable;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var help = this.FLHelp(in fragment);
				if (FailOps.MλIsFail(help))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return help;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var axsmod = this.FLAxsmod(in fragment);
				if (FailOps.MλIsFail(axsmod))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return axsmod;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var logMech = this.FLLogMech(in fragment);
				if (FailOps.MλIsFail(logMech))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return logMech;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var logData = this.FLLogData(in fragment);
				if (FailOps.MλIsFail(logData))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return logData;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var sessionCharset = this.FLoadSetSessionCharset(in fragment);
				if (FailOps.MλIsFail(sessionCharset))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return sessionCharset;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var setRecord = this.FLoadSetRecord(in fragment);
				if (FailOps.MλIsFail(setRecord))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return setRecord;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var os = this.FLOs(in fragment);
				if (FailOps.MλIsFail(os))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return os;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var run = this.FLRun(in fragment);
				if (FailOps.MλIsFail(run))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return run;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var dateForm = this.FLDateForm(in fragment);
				if (FailOps.MλIsFail(dateForm))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return dateForm;
				}
			}
			matchine.c.Reset(starting);

			// Unlike the other alternatives, SqlStat works directly on this cursor by reference
			// instead of on a saved child fragment. There is no Save, Rollback or Commit here, and
			// on failure only the Reset after the block restores the position.
			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				var sqlStatement = this.SqlStat(ref matchine.c);
				if (!FailOps.MλIsFail(sqlStatement))
				{
					matchine.c.SyncParent();
					return sqlStatement;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var envVariableCall = this.EnvVariableCall(in fragment);
				if (FailOps.MλIsFail(envVariableCall))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return envVariableCall;
				}
			}
			matchine.c.Reset(starting);

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				matchine.c.Save();
				fragment = matchine.c.CreateFragment();
				var export = this.FEExportStatement(in fragment);
				if (FailOps.MλIsFail(export))
				{
					matchine.c.Rollback(); // not matched
				}
				else // matched
				{
					matchine.c.Sync();
					matchine.c.Commit();
					matchine.c.SyncParent();
					return export;
				}
			}
			matchine.c.Reset(starting);

			// When no statement parser matched, a single semicolon token is still accepted as a
			// statement of its own.
			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				if (matchine.c.MoveNext())
				{
					// A null current token also takes the failure branch, because the
					// null-conditional result is not true.
					if (matchine.c.Value?.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)) != true)
					{
						this.MλFailed(matchine.c.Value);
					}
					else // matched
					{
						this.MλMatched(matchine.c.Value);
						var semicolon = matchine.c.Value;
						matchine.c.SyncParent();
						// The empty statement carries only the semicolon token; its first argument
						// is passed as null.
						return CreateEmptyStat(null, semicolon);
					}
				}
			}
			matchine.c.Reset(starting);

			// This is the last resort after every other check has failed. It asks the recovery
			// routine, configured with StatRecovery and TdsEmptyStat.Factory, to build an empty
			// statement from the original input s.
			var emptyStat = this.TryRecover<TdsEmptyStat>(in s, StatRecovery, TdsEmptyStat.Factory);
			if (!FailOps.MλIsFail(emptyStat))
			{
				return emptyStat;
			}
			// A null result tells the caller that no statement could be parsed or recovered at
			// this position.
			return null;
		} // FLoadStatement

		/// <summary>
		/// Parses the SHOW keyword followed by an optional VERSION or VERSIONS token. It returns
		/// null when there is no token or the first token is not SHOW. Otherwise it always builds a
		/// show statement, with version null when neither keyword follows.
		/// </summary>
		protected ITdsScriptTopLevelStatement FLoadShowStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> matchine = default;
			int starting = 0;
			Token? show = null;
			Token? version = null;
			Token? previousVersion = version;

			if (s.MλAlloc(ref matchine))
			{
				starting = matchine.c.RootIndex;
				// Running out of tokens before SHOW resets the cursor to its starting index and
				// signals failure with null.
				if (!matchine.c.MoveNext())
				{
					matchine.c.Reset(starting);
					return null;
				}
				if (matchine.c.Value?.MλMatch(Tokens._SHOW, this, default(RObjectType)) != true)
				{
					this.MλFailed(matchine.c.Value);
					matchine.c.Reset(starting);
					return null;
				}
				this.MλMatched(matchine.c.Value);
				show = matchine.c.Value;

				// the version keyword is optional
				matchine.c.Save();
				// With SHOW as the last token, the cursor is restored to the point saved just
				// after SHOW. The statement is then built with a null version.
				if (!matchine.c.MoveNext())
				{
					matchine.c.Restore();
					matchine.c.SyncParent();
					return CreateFLoadShowStatement(show, version);
				}
				// The fallback value for version is kept before the VERSION test. If both keyword
				// tests fail, version returns to this value.
				previousVersion = version;
				if (matchine.c.Value?.MλMatch(Tokens._VERSION, this, default(RObjectType)) == true)
				{
					this.MλMatched(matchine.c.Value);
					version = matchine.c.Value;
					matchine.c.SyncParent();
					return CreateFLoadShowStatement(show, version);
				}
				// The cursor stays on the same token after this failed test, so the VERSIONS check
				// below examines that token too. For example, in "SHOW VERSIONS", VERSION fails on
				// the second token and VERSIONS then matches it.
				this.MλFailed(matchine.c.Value);
			}
			else
			{
				matchine.c.Restore();
			}

			if (matchine.c.Value?.MλMatch(Tokens._VERSIONS, this, default(RObjectType)) == true)
			{
				this.MλMatched(matchine.c.Value);
				version = matchine.c.Value;
				matchine.c.SyncParent();
				return CreateFLoadShowStatement(show, version);
			}
			this.MλFailed(matchine.c.Value);

			// Neither keyword matched, so the cursor goes back to the point saved after SHOW. This
			// leaves the non-matching token, such as a following semicolon, unconsumed for whoever
			// parses next.
			matchine.c.Restore();
			version = previousVersion;
			matchine.c.SyncParent();
			return CreateFLoadShowStatement(show, version);
		}

		/// <summary>
		/// Parses a DEF or DEFINE keyword followed by an optional field name sequence and then an
		/// optional define assignment, tried in that order. It returns null only when there is no
		/// token or the keyword does not match. A bare keyword yields a statement whose field names
		/// and assignment are both null.
		/// </summary>
		protected ITdsScriptTopLevelStatement FLoadDefineStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> matchine = default;
			int starting = 0;
			Token? keyword = null;
			TdsFLFieldNameSequence? fieldNames = null;
			TdsFLDefineAssign? defineAssign = null;
			TdsFLDefineAssign? previousDefineAssign = defineAssign;
			TdsFLFieldNameSequence? previousFieldNames = fieldNames;
			Fragment<Token> fragment;

			if (!s.MλAlloc(ref matchine))
			{
				matchine.c.Restore();
				defineAssign = previousDefineAssign;
				matchine.c.SyncParent();
				return CreateFLoadDefineStatement(keyword, fieldNames, defineAssign);
			}

			starting = matchine.c.RootIndex;
			// An empty input resets the cursor and returns null before any keyword test.
			if (!matchine.c.MoveNext())
			{
				matchine.c.Reset(starting);
				return null;
			}

			matchine.c.Save();
			// DEF is tested first and DEFINE second, both against the same current token. Only
			// when both fail does the method roll back, reset and return null.
			if (matchine.c.Value?.MλMatch(Tokens._DEF, this, default(RObjectType)) == true)
			{
				this.MλMatched(matchine.c.Value);
			}
			else
			{
				this.MλFailed(matchine.c.Value);
				if (matchine.c.Value?.MλMatch(Tokens._DEFINE, this, default(RObjectType)) != true)
				{
					this.MλFailed(matchine.c.Value);
					matchine.c.Rollback(); // nothing matches
					matchine.c.Reset(starting);
					return null;
				}
				this.MλMatched(matchine.c.Value);
			}
			// The keyword token that matched is kept for the statement, whichever of the two
			// spellings it was.
			keyword = matchine.c.Value;

			// optional field name sequence
			matchine.c.Save();
			previousFieldNames = fieldNames;
			matchine.c.Save();
			fragment = matchine.c.CreateFragment();
			// The outer Save marks where the field names would start, and the inner Save belongs
			// to the child fragment. On failure, Rollback undoes the fragment and Restore returns
			// the cursor to just after the keyword, so the assignment attempt starts there.
			var parsedFieldNames = this.FLoadFieldNameSequence(in fragment);
			if (FailOps.MλIsFail(parsedFieldNames))
			{
				matchine.c.Rollback(); // not matched
				matchine.c.Restore();
				// On a failed attempt fieldNames goes back to its earlier value, which is null
				// here because nothing has been assigned to it yet.
				fieldNames = previousFieldNames;
			}
			else // matched
			{
				matchine.c.Sync();
				matchine.c.Commit();
				fieldNames = parsedFieldNames;
			}

			// optional assignment
			matchine.c.Save();
			previousDefineAssign = defineAssign;
			matchine.c.Save();
			fragment = matchine.c.CreateFragment();
			// The assignment is parsed from wherever the field-name step left the cursor. That is
			// after the names if they matched, or right after the keyword if they did not.
			var parsedDefineAssign = this.FLoadDefineAssign(in fragment);
			if (FailOps.MλIsFail(parsedDefineAssign))
			{
				matchine.c.Rollback(); // not matched
				matchine.c.Restore();
				// A failed assignment leaves defineAssign null and the cursor restored to where
				// this attempt began.
				defineAssign = previousDefineAssign;
			}
			else // matched
			{
				matchine.c.Sync();
				matchine.c.Commit();
				defineAssign = parsedDefineAssign;
			}

			// The parent cursor is synced to the final position, after the keyword and any
			// optional parts that matched, before the statement is built.
			matchine.c.SyncParent();
			return CreateFLoadDefineStatement(keyword, fieldNames, defineAssign);
		}

	} // TdsParser
}
