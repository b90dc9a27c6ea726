/*
 * Recognizes pieces of MultiLoad script syntax in a token stream: log mechanism and log data
 * keywords, DATEFORM settings, RELEASE MLOAD with a table list and optional IN APPLY, PAUSE
 * ACQUISITION, EOC, SYSTEM, RUN FILE with an optional ignore clause, and a number literal that is
 * either an identifier or an integer token. Each rule allocates a cursor over the given fragment,
 * records its root index, steps through tokens with MoveNext, and tests each token against an
 * expected kind, reporting MλMatched or MλFailed. On success the cursor is synced to its parent,
 * and either the matched token is returned or a node is built by a Create method from the caller's
 * point token plus the matched tokens. On failure the cursor is reset to the recorded index and
 * null is returned, so a caller can try another rule from the same position. Alternatives and
 * optional tails use Save, Restore and Rollback, with bit 0 of a state word gating the fallback.
 */
namespace Miberia.T12Data.Script.Parser;

using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.T12Data.Script.Ast.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
{
	/// <summary>
	/// Returns the current token itself when it is an IDENT or an INTCON, trying IDENT first;
	/// returns null after resetting the cursor to its root index when there is no token or neither
	/// kind matches.
	/// </summary>
	protected Token MultiLoadNumberLiteral(in Fragment<Token> s)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		uint state;
		state = 0;
		int r;
		r = 0;
		Token literal;
		literal = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			// Marks the position before the alternatives so the failing path can Rollback it
			// before Reset.
			c.c.Save();
			// Clears bit 0 of state, which gates the INTCON alternative below; the bit is set as
			// soon as that alternative is tried.
			state &= 4294967294;
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._IDENT, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				literal = c.c.Value;
				c.c.SyncParent();
				return literal;
			}
		}
		else
		{
			c.c.Restore();
		}
		if ((state & 1) == 0)
		{
			state |= 1;
			// There is no MoveNext here, so INTCON is tested against the same token that IDENT
			// rejected. For example, a token 42 fails IDENT, then matches INTCON and is returned.
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._INTCON, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				literal = c.c.Value;
				c.c.SyncParent();
				return literal;
			}
		}
		// Both alternatives failed: the save point is dropped and the cursor goes back to r, so
		// the caller sees no tokens consumed.
		c.c.Rollback();
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Matches exactly one LOGMECH token and wraps it together with the caller's point token via
	/// CreateMLLogMech; returns null with the cursor reset when the fragment has no token or the
	/// token is of another kind.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLLogMech MLLogMech(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		int r;
		r = 0;
		Token mech;
		mech = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._LOGMECH, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					mech = c.c.Value;
					{
						c.c.SyncParent();
						// SyncParent runs only on the success path, passing the consumed token up
						// to the enclosing cursor; failure paths call Reset instead.
						return CreateMLLogMech(point, mech);
					}
				}
			}
		}
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Same shape as MLLogMech, but for a single LOGDATA token, with the node built by
	/// CreateMLLogData.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLLogData MLLogData(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		int r;
		r = 0;
		Token data;
		data = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._LOGDATA, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					data = c.c.Value;
					{
						c.c.SyncParent();
						return CreateMLLogData(point, data);
					}
				}
			}
		}
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Parses DATEFORM followed by a format token that is either INTEGERDATE or ANSIDATE. Both
	/// tokens are required, and a missing or wrong DATEFORM returns null at once without trying the
	/// alternatives.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLDateForm MLDateForm(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		uint state;
		state = 0;
		int r;
		r = 0;
		Token dateForm;
		dateForm = default(Token);
		Token format;
		format = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._DATEFORM, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(r);
				return null;
			}
			MλMatched(c.c.Value);
			dateForm = c.c.Value;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			c.c.Save();
			state &= 4294967294;
			// INTEGERDATE is tried first; if it fails, the ANSIDATE check below examines the same
			// token, because no MoveNext happens between the two checks.
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._INTEGERDATE, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				format = c.c.Value;
				c.c.SyncParent();
				return CreateMLDateForm(point, dateForm, format);
			}
		}
		else
		{
			c.c.Restore();
		}
		if ((state & 1) == 0)
		{
			state |= 1;
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._ANSIDATE, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				format = c.c.Value;
				c.c.SyncParent();
				return CreateMLDateForm(point, dateForm, format);
			}
		}
		// Reached when the format token is neither kind: DATEFORM is never accepted alone, so the
		// whole rule fails.
		c.c.Rollback();
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Parses RELEASE MLOAD, one or more comma-separated table names, and an optional IN APPLY
	/// clause. RELEASE, MLOAD and the first table name are required. Anything after them that does
	/// not fit produces a node without the optional parts rather than a failure.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLReleaseMLoad MLReleaseMLoad(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		uint state;
		state = 0;
		int r;
		r = 0;
		Token release;
		release = default(Token);
		Token mload;
		mload = default(Token);
		Miberia.T12Data.Script.Ast.TdsTableName name;
		name = default(Miberia.T12Data.Script.Ast.TdsTableName);
		IList<Miberia.T12Data.Script.Ast.TdsTableName> names;
		names = null;
		IList<Token> commas;
		commas = null;
		Miberia.T12Data.Script.Ast.TdsTableName nextName;
		nextName = default(Miberia.T12Data.Script.Ast.TdsTableName);
		Token inToken;
		inToken = default(Token);
		Token apply;
		apply = default(Token);
		(Token Apply, Token In) saved;
		saved = default;
		(int TableNames, int Commas) counts;
		counts = default;
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._RELEASE, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(r);
				return null;
			}
			MλMatched(c.c.Value);
			release = c.c.Value;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._MLOAD, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(r);
				return null;
			}
			MλMatched(c.c.Value);
			mload = c.c.Value;
			// Sub-rules such as TableName run on a fragment created at the current cursor. On
			// success, Sync and Commit keep what was parsed; on failure, Rollback discards the
			// save point and the whole rule fails.
			c.c.Save();
			Fragment<Token> d;
			d = c.c.CreateFragment();
			name = TableName(in d);
			if (FailOps.MλIsFail<Miberia.T12Data.Script.Ast.TdsTableName>(name))
			{
				c.c.Rollback();
				c.c.Reset(r);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			MatcherOps.AddBinding<Miberia.T12Data.Script.Ast.TdsTableName, Miberia.T12Data.Script.Ast.TdsTableName>(ref names, name);
			// trim stays true unless the loop ends because tokens ran out. This keeps the default
			// (0,0) counts from truncating the lists when no iteration took a snapshot.
			bool trim;
			trim = true;
			while (true)
			{
				c.c.Save();
				if (!c.c.MoveNext())
				{
					trim = false;
					break;
				}
				// Snapshot of both list sizes taken before this iteration adds anything, used to
				// undo a comma whose table name then fails.
				counts = (names == null ? 0 : names.Count, commas == null ? 0 : commas.Count);
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._COMMA, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
					// A non-comma token ends the list; the snapshot equals the current sizes, so
					// the trim below changes nothing.
					break;
				}
				else
				{
					MλMatched(c.c.Value);
				}
				MatcherOps.AddBinding<Token, Token>(ref commas, c.c.Value);
				c.c.Save();
				d = c.c.CreateFragment();
				nextName = TableName(in d);
				if (FailOps.MλIsFail<Miberia.T12Data.Script.Ast.TdsTableName>(nextName))
				{
					// The name after a comma failed, but that comma is already in commas, so the
					// trim removes it. Example: a, b, then a failing name gives the snapshot
					// (2,1), commas grows to 2, and both lists are trimmed back to 2 names and 1
					// comma.
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding<Miberia.T12Data.Script.Ast.TdsTableName, Miberia.T12Data.Script.Ast.TdsTableName>(ref names, nextName);
				// The two Commits in this iteration pair with its two Saves, one taken at the top
				// of the loop and one before the fragment.
				c.c.Commit();
			}
			if (trim)
			{
				MatcherOps.SetLength<Miberia.T12Data.Script.Ast.TdsTableName>(names, counts.TableNames);
				MatcherOps.SetLength<Token>(commas, counts.Commas);
			}
			// Drops the save point left open by the iteration that ended the loop before a new one
			// is taken for the optional clause.
			c.c.Rollback();
			c.c.Save();
			// No token follows the table list: the node is built with inToken and apply still at
			// their defaults.
			if (!c.c.MoveNext())
			{
				state |= 1;
				c.c.SyncParent();
				return CreateMLReleaseMLoad(point, release, mload, names, commas, inToken, apply);
			}
			state &= 4294967294;
			// Both values are still default at this point; restoring them later clears an IN token
			// that was matched without a following APPLY.
			saved = (apply, inToken);
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._IN, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				inToken = c.c.Value;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._APPLY, this, default(Matcher.RObjectType)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						apply = c.c.Value;
						c.c.SyncParent();
						return CreateMLReleaseMLoad(point, release, mload, names, commas, inToken, apply);
					}
				}
			}
		}
		// Reached when IN or APPLY is missing or wrong. The cursor is restored to the position
		// before the optional clause, and the node is returned without that clause, so IN without
		// APPLY yields a node with no IN token.
		if ((state & 1) == 0)
		{
			c.c.Restore();
			state |= 1;
			apply = saved.Apply;
			inToken = saved.In;
			c.c.SyncParent();
			return CreateMLReleaseMLoad(point, release, mload, names, commas, inToken, apply);
		}
		c.c.Rollback();
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Requires PAUSE followed by ACQUISITION as two consecutive tokens; if either is missing or
	/// mismatched, the cursor is reset and null is returned.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLPauseAcquisition MLPauseAcquisition(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		int r;
		r = 0;
		Token pause;
		pause = default(Token);
		Token acquisition;
		acquisition = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._PAUSE, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					pause = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._ACQUISITION, this, default(Matcher.RObjectType)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							acquisition = c.c.Value;
							{
								c.c.SyncParent();
								return CreateMLPauseAcquisition(point, pause, acquisition);
							}
						}
					}
				}
			}
		}
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Matches a single EOC token and builds the node with CreateMLEoc.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLEoc MLEOC(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		int r;
		r = 0;
		Token eoc;
		eoc = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._EOC, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					eoc = c.c.Value;
					{
						c.c.SyncParent();
						return CreateMLEoc(point, eoc);
					}
				}
			}
		}
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Matches a single SYSTEM token and builds the node with CreateMLSystem.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsMLSystem MLSystem(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		int r;
		r = 0;
		Token system;
		system = default(Token);
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._SYSTEM, this, default(Matcher.RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					system = c.c.Value;
					{
						c.c.SyncParent();
						return CreateMLSystem(point, system);
					}
				}
			}
		}
		c.c.Reset(r);
		return null;
	}

	/// <summary>
	/// Parses RUN FILE, a file path and an optional ignore clause. RUN, FILE and the path are
	/// required; if MLIgnore fails, the node is still built, with ignore left at its default.
	/// </summary>
	protected Miberia.T12Data.Script.Ast.TdsRunWithIgnore MLRunWithIgnore(in Fragment<Token> s, Token point)
	{
		CursorForFragment<Token> c;
		c = default(CursorForFragment<Token>);
		uint state;
		state = 0;
		int r;
		r = 0;
		Token run;
		run = default(Token);
		Token file;
		file = default(Token);
		Miberia.T12Data.Script.Ast.TdsPath parsedPath;
		parsedPath = default(Miberia.T12Data.Script.Ast.TdsPath);
		Miberia.T12Data.Script.Ast.TdsPath path;
		path = default(Miberia.T12Data.Script.Ast.TdsPath);
		Miberia.T12Data.Script.Ast.TdsIgnore parsedIgnore;
		parsedIgnore = default(Miberia.T12Data.Script.Ast.TdsIgnore);
		Miberia.T12Data.Script.Ast.TdsIgnore ignore;
		ignore = default(Miberia.T12Data.Script.Ast.TdsIgnore);
		Miberia.T12Data.Script.Ast.TdsIgnore savedIgnore;
		savedIgnore = default(Miberia.T12Data.Script.Ast.TdsIgnore);
		savedIgnore = ignore;
		if (s.MλAlloc(ref c))
		{
			r = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._RUN, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(r);
				return null;
			}
			MλMatched(c.c.Value);
			run = c.c.Value;
			if (!c.c.MoveNext())
			{
				c.c.Reset(r);
				return null;
			}
			if (c.c.Value is null || !c.c.Value!.MλMatch<Matcher.RObjectType>(Tokens._FILE, this, default(Matcher.RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(r);
				return null;
			}
			MλMatched(c.c.Value);
			file = c.c.Value;
			c.c.Save();
			Fragment<Token> d;
			d = c.c.CreateFragment();
			// Both flags are passed to FilePath as true; as with the other sub-rules, the result
			// is tested with MλIsFail rather than against null.
			parsedPath = FilePath(in d, true, true);
			if (FailOps.MλIsFail<Miberia.T12Data.Script.Ast.TdsPath>(parsedPath))
			{
				c.c.Rollback();
				c.c.Reset(r);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			path = parsedPath;
			c.c.Save();
			// Clears bit 0 so that the fallback after the block builds the node without an ignore
			// clause exactly once.
			state &= 4294967294;
			savedIgnore = ignore;
			c.c.Save();
			d = c.c.CreateFragment();
			parsedIgnore = MLIgnore(in d);
			if (FailOps.MλIsFail<Miberia.T12Data.Script.Ast.TdsIgnore>(parsedIgnore))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				ignore = parsedIgnore;
				c.c.SyncParent();
				return CreateRunWithIgnore(point, run, file, path, ignore);
			}
		}
		// The path parsed but no ignore clause followed: Restore returns to the position before
		// the attempt, and savedIgnore, still default, is used.
		if ((state & 1) == 0)
		{
			state |= 1;
			c.c.Restore();
			ignore = savedIgnore;
			c.c.SyncParent();
			return CreateRunWithIgnore(point, run, file, path, ignore);
		}
		c.c.Rollback();
		c.c.Reset(r);
		return null;
	}
}
