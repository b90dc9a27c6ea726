/*
 * These methods are the recursive-descent rules for several script commands: EXIT or QUIT, LOGOFF,
 * LABEL, TSO, OS, LOGON, RUN, HELP BTEQ and TMSMMSG. Each rule allocates a cursor over the token
 * fragment it is given, moves through the tokens, and reports each token test through MλMatched or
 * MλFailed. On success it calls SyncParent and builds its node with the matching Create method.
 * When the required part does not match, the rule calls Reset with the cursor's root index and
 * returns null. Nested rules run on a fragment made with CreateFragment after a Save, then are
 * kept with Sync and Commit or dropped with Rollback.
 */
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Parser;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Script.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
	/// <summary>
	/// Parses EXIT or QUIT followed by an optional argument; the statement is built even when no
	/// argument follows.
	/// </summary>
	private ITdsScriptTopLevelStatement ExitOrQuitStatement(in Fragment<Token> s, Token point)
	{
		// The argument may be an identifier, an integer or one of the five status keywords; the
		// loop below tries these kinds in this order and stops at the first match.
		var argumentKinds = new[] { Tokens._IDENT, Tokens._INTCON, Tokens._ACTIVITYCOUNT, Tokens._ERRORCODE, Tokens._ERRORLEVEL, Tokens._WARNINGCODE, Tokens._SYSTEMRETURNCODE };
		var cursor = default(CursorForFragment<Token>);
		Token keyword = null;
		var firstKind = 0;
		if (s.MλAlloc(ref cursor))
		{
			var root = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(root);
				return null;
			}
			cursor.c.Save();
			keyword = cursor.c.Value;
			var isExit = keyword != null && keyword.MλMatch(Tokens._EXIT, this, default(RObjectType));
			if (!isExit)
			{
				this.MλFailed(keyword);
				var isQuit = keyword != null && keyword.MλMatch(Tokens._QUIT, this, default(RObjectType));
				if (!isQuit)
				{
					this.MλFailed(keyword);
					cursor.c.Rollback();
					cursor.c.Reset(root);
					return null;
				}
			}
			// Either keyword is accepted, and both are passed to CreateExitOrQuit as the same
			// keyword slot.
			this.MλMatched(keyword);
			// Saved so that a following token that is not an argument can be given back with
			// Restore and left for the next statement.
			cursor.c.Save();
			// A keyword at the end of the fragment yields a statement with a null argument.
			if (!cursor.c.MoveNext())
			{
				cursor.c.Restore();
				cursor.c.SyncParent();
				return CreateExitOrQuit(point, keyword, null);
			}
		}
		else
		{
			cursor.c.Restore();
			firstKind = 1;
		}
		Token argument = null;
		var token = cursor.c.Value;
		for (var k = firstKind; k < argumentKinds.Length; k++)
		{
			if (token != null && token.MλMatch(argumentKinds[k], this, default(RObjectType)))
			{
				this.MλMatched(token);
				argument = token;
				break;
			}
			this.MλFailed(token);
		}
		// For example, in "EXIT 8" the token 8 matches _INTCON at index 1, while in "QUIT foo."
		// with a trailing token that fits no kind, argument stays null and that token is restored.
		if (argument == null)
			cursor.c.Restore();
		cursor.c.SyncParent();
		return CreateExitOrQuit(point, keyword, argument);
	}

	/// <summary>
	/// Matches the single LOGOFF keyword; any other first token or an empty fragment resets to the
	/// root and yields null.
	/// </summary>
	private ITdsScriptTopLevelStatement LogOffStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				var token = cursor.c.Value;
				if (token != null && token.MλMatch(Tokens._LOGOFF, this, default(RObjectType)))
				{
					this.MλMatched(token);
					cursor.c.SyncParent();
					return CreateLogOff(point, token);
				}
				this.MλFailed(token);
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Parses LABEL with an optional identifier, so a bare LABEL still produces a label node with a
	/// null name.
	/// </summary>
	private TdsLabel LabelStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		Token keyword = null;
		if (s.MλAlloc(ref cursor))
		{
			var root = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(root);
				return null;
			}
			keyword = cursor.c.Value;
			if (!(keyword != null && keyword.MλMatch(Tokens._LABEL, this, default(RObjectType))))
			{
				this.MλFailed(keyword);
				cursor.c.Reset(root);
				return null;
			}
			this.MλMatched(keyword);
			// Two saves are taken: the inner one is undone by Rollback if the identifier rule
			// fails, and the outer one by Restore before the name-less label is returned.
			cursor.c.Save();
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// The identifier is parsed in its own sub-fragment so its cursor moves are kept only
			// through Sync and Commit on success.
			var ident = LabelStatIdent(in fragment);
			if (!MatcherOps.MλIsFail(ident))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateLabel(point, keyword, ident);
			}
			cursor.c.Rollback();
		}
		cursor.c.Restore();
		cursor.c.SyncParent();
		return CreateLabel(point, keyword, null);
	}

	/// <summary>
	/// Returns the identifier token after LABEL, or null after resetting to the root when it is
	/// missing, on another line or not an identifier.
	/// </summary>
	private Token LabelStatIdent(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			// The identifier must have zero vertical spacing, so it has to sit on the same line as
			// LABEL. Identifier acceptance is switched on only for this match and switched off
			// again whether or not it succeeds.
			if (cursor.c.MoveNext() && cursor.c.Value.VSpacing == 0 && SetIsIdentValid(true))
			{
				var token = cursor.c.Value;
				if (token != null && token.MλMatch(Tokens._IDENT, this, default(RObjectType)))
				{
					this.MλMatched(token);
					// If switching identifier acceptance off returns false, the match is dropped
					// and the method falls through to the reset and returns null.
					if (SetIsIdentValid(false))
					{
						cursor.c.SyncParent();
						return token;
					}
				}
				else
				{
					this.MλFailed(token);
					SetIsIdentValid(false);
				}
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Matches the single TSO keyword, following the same one-token pattern as LOGOFF and OS.
	/// </summary>
	private ITdsScriptTopLevelStatement TsoStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				var token = cursor.c.Value;
				if (token != null && token.MλMatch(Tokens._TSO, this, default(RObjectType)))
				{
					this.MλMatched(token);
					cursor.c.SyncParent();
					return CreateTso(point, token);
				}
				this.MλFailed(token);
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	private ITdsScriptTopLevelStatement OsStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				var token = cursor.c.Value;
				if (token != null && token.MλMatch(Tokens._OS, this, default(RObjectType)))
				{
					this.MλMatched(token);
					cursor.c.SyncParent();
					return CreateOs(point, token);
				}
				this.MλFailed(token);
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Delegates the whole command to CommonLogOn and wraps its result with CreateBTLogOn; this
	/// rule itself tests no tokens.
	/// </summary>
	private ITdsScriptTopLevelStatement LogOnStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// A failed result is undone with Rollback so that the cursor stays at the root before
			// the reset.
			var logOn = this.CommonLogOn(in fragment, point);
			if (MatcherOps.MλIsFail(logOn))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateBTLogOn(logOn);
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Parses RUN, an optional FILE, DD or DDNAME, an optional equals sign, a required file path
	/// and an optional ", SKIP = n" suffix, retrying the optional parts when the path does not
	/// parse.
	/// </summary>
	private ITdsScriptTopLevelStatement RunStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		Token run = null;
		Token fileKind = null;
		Token equals = null;
		TdsPath path = null;
		Token comma = null;
		Token skip = null;
		Token skipEquals = null;
		Token skipCount = null;
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Restore();
			cursor.c.SyncParent();
			return CreateRun(point, run, fileKind, equals, path, comma, skip, skipEquals, skipCount);
		}
		var root = cursor.c.RootIndex;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(root);
			return null;
		}
		run = cursor.c.Value;
		if (!(run != null && run.MλMatch(Tokens._RUN, this, default(RObjectType))))
		{
			this.MλFailed(run);
			cursor.c.Reset(root);
			return null;
		}
		this.MλMatched(run);
		// This save marks the spot just after RUN, which the outer loop's Restore returns to when
		// the file-kind token has to be given up.
		cursor.c.Save();
		var fileKindSkipped = false;
		if (!cursor.c.MoveNext())
		{
			fileKindSkipped = true;
		}
		else if (cursor.c.Value.kind == Tokens._FILE || cursor.c.Value.kind == Tokens._DD || cursor.c.Value.kind == Tokens._DDNAME)
		{
			fileKind = cursor.c.Value;
		}
		else
		{
			cursor.c.Restore();
			fileKindSkipped = true;
		}

		// The outer loop first tries with the file-kind token, then without it. For example, in
		// "RUN FILE" where the path rule fails after FILE, the second pass drops fileKind and
		// parses the path starting at the FILE token itself.
		var found = false;
		while (!found)
		{
			cursor.c.Save();
			var equalsSkipped = false;
			if (!cursor.c.MoveNext())
			{
				equalsSkipped = true;
			}
			else
			{
				var token = cursor.c.Value;
				if (token != null && token.MλMatch(Tokens._EQ, this, default(RObjectType)))
				{
					this.MλMatched(token);
					equals = token;
				}
				else
				{
					this.MλFailed(token);
					cursor.c.Restore();
					equalsSkipped = true;
					equals = null;
				}
			}
			// The inner loop tries the path after the equals sign and, if that fails, once more
			// from the position before the equals sign with equals cleared.
			while (true)
			{
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var filePath = this.FilePath(in fragment, false, true);
				if (!MatcherOps.MλIsFail(filePath))
				{
					path = filePath;
					found = true;
					break;
				}
				cursor.c.Rollback();
				if (equalsSkipped)
					break;
				cursor.c.Restore();
				equalsSkipped = true;
				equals = null;
			}
			if (found)
				break;
			cursor.c.Rollback();
			// When both optional parts were already skipped and the path still fails, RUN has no
			// valid form here, so the rule resets and returns null.
			if (fileKindSkipped)
			{
				cursor.c.Rollback();
				cursor.c.Reset(root);
				return null;
			}
			cursor.c.Restore();
			fileKindSkipped = true;
			fileKind = null;
		}

		// The path is committed before the suffix is tried, so a bad suffix cannot undo it.
		cursor.c.Sync();
		cursor.c.Commit();
		// The suffix is all or nothing. In "RUN FILE=a.sql, SKIP=3" all four tokens are kept with
		// skipCount holding 3, while ", SKIP" alone is restored and all four fields are cleared.
		cursor.c.Save();
		if (cursor.c.MoveNext())
		{
			var complete = false;
			var token = cursor.c.Value;
			if (token != null && token.MλMatch(Tokens._COMMA, this, default(RObjectType)))
			{
				this.MλMatched(token);
				comma = token;
				if (cursor.c.MoveNext())
				{
					token = cursor.c.Value;
					if (token != null && token.MλMatch(Tokens._SKIP, this, default(RObjectType)))
					{
						this.MλMatched(token);
						skip = token;
						if (cursor.c.MoveNext())
						{
							token = cursor.c.Value;
							if (token != null && token.MλMatch(Tokens._EQ, this, default(RObjectType)))
							{
								this.MλMatched(token);
								skipEquals = token;
								if (cursor.c.MoveNext())
								{
									token = cursor.c.Value;
									if (token != null && token.MλMatch(Tokens._INTCON, this, default(RObjectType)))
									{
										this.MλMatched(token);
										skipCount = token;
										complete = true;
									}
									else
									{
										this.MλFailed(token);
									}
								}
							}
							else
							{
								this.MλFailed(token);
							}
						}
					}
					else
					{
						this.MλFailed(token);
					}
				}
			}
			else
			{
				this.MλFailed(token);
			}
			if (!complete)
			{
				cursor.c.Restore();
				comma = null;
				skip = null;
				skipEquals = null;
				skipCount = null;
			}
		}
		cursor.c.SyncParent();
		return CreateRun(point, run, fileKind, equals, path, comma, skip, skipEquals, skipCount);
	}

	/// <summary>
	/// Accepts only HELP followed directly by BTEQ; HELP alone or HELP with any other token resets
	/// to the root and yields null.
	/// </summary>
	private ITdsScriptTopLevelStatement HelpStatement(in Fragment<Token> s, Token point)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				var help = cursor.c.Value;
				if (help != null && help.MλMatch(Tokens._HELP, this, default(RObjectType)))
				{
					this.MλMatched(help);
					if (cursor.c.MoveNext())
					{
						var bteq = cursor.c.Value;
						if (bteq != null && bteq.MλMatch(Tokens._BTEQ, this, default(RObjectType)))
						{
							this.MλMatched(bteq);
							cursor.c.SyncParent();
							return CreateHelp(point, help, bteq);
						}
						this.MλFailed(bteq);
					}
				}
				else
				{
					this.MλFailed(help);
				}
			}
		}
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Parses TMSMMSG followed by an optional ON or OFF, in the same way as EXIT or QUIT; without a
	/// setting the statement is still built with a null setting.
	/// </summary>
	private ITdsScriptTopLevelStatement TmsmmsgStatement(in Fragment<Token> s, Token point)
	{
		var switchKinds = new[] { Tokens._ON, Tokens._OFF };
		var cursor = default(CursorForFragment<Token>);
		Token keyword = null;
		var firstKind = 0;
		if (s.MλAlloc(ref cursor))
		{
			var root = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(root);
				return null;
			}
			keyword = cursor.c.Value;
			if (!(keyword != null && keyword.MλMatch(Tokens._TMSMMSG, this, default(RObjectType))))
			{
				this.MλFailed(keyword);
				cursor.c.Reset(root);
				return null;
			}
			this.MλMatched(keyword);
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				cursor.c.Restore();
				cursor.c.SyncParent();
				return CreateTmsmmsg(point, keyword, null);
			}
		}
		else
		{
			cursor.c.Restore();
			firstKind = 1;
		}
		Token setting = null;
		var token = cursor.c.Value;
		for (var k = firstKind; k < switchKinds.Length; k++)
		{
			if (token != null && token.MλMatch(switchKinds[k], this, default(RObjectType)))
			{
				this.MλMatched(token);
				setting = token;
				break;
			}
			this.MλFailed(token);
		}
		// A token that is neither ON nor OFF is given back with Restore, so it stays available to
		// the next statement.
		if (setting == null)
			cursor.c.Restore();
		cursor.c.SyncParent();
		return CreateTmsmmsg(point, keyword, setting);
	}
}
