/*
 * Parsers for column option clauses in a script grammar, each reading tokens from a fragment
 * through a cursor and returning an AST node, or null when nothing matches. Each Create…Option
 * wrapper runs the matching clause method on a sub-fragment and commits the cursor only when that
 * clause succeeds. The clause methods test the current token against one or more keyword tokens,
 * and three of them then parse a literal. Every tested token is reported through MλMatched or
 * MλFailed. On failure the cursor is rolled back and reset to the index it held on entry, so the
 * caller can try another rule.
 */
using Miberia.Ora.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Parser
{
	public partial class ScriptParser : global::Zenletia.Common.Tools.Parser.BaseParser<global::Miberia.Ora.Script.Ast.OrasSource>, global::SnowFlake.Common.Script.Ast.IScriptParser
	{
	/// <summary>
	/// Parses ALIAS or ALI followed by a literal expression. ALIAS is tried first. If it matches
	/// but no literal follows, the loop restores the cursor and tries ALI once. Bit 0 of
	/// _matcherState records that the ALI attempt has been used, so the loop ends after at most two
	/// passes.
	/// </summary>
	protected virtual OrasAliasClause AliasClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_60_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_60 = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr literalExpr = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr matchedLiteral = null;
		var matched = false;
		var restore = false;
		// When MλAlloc fails, restore is set so the loop's first pass goes straight to Restore and
		// the ALI alternative.
		if (s.MλAlloc(ref c))
		{
			// The entry index is kept so every failure path can Reset the cursor to where the
			// caller left it.
			_matcher_60_index = c.c.RootIndex;
			// An empty fragment, with no token to read, fails at once without reporting a token.
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_60_index);
				return null;
			}
			// The position saved here is what Restore returns to when the ALIAS branch fails and
			// the ALI branch is tried.
			c.c.Save();
			// 4294967294u clears only bit 0, marking the ALI alternative as not yet tried.
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ALIAS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			restore = true;
		}
		while (true)
		{
			// Reached with matched set either by the ALIAS test above or by the ALI branch below,
			// which sets matched and continues.
			if (matched)
			{
				// The keyword token is captured before the literal parse moves the cursor, because
				// the node is built from both the keyword and the literal.
				_matcherValue_60 = c.c.Value;
				c.c.Save();
				// The literal is parsed on a fresh fragment that starts at the current cursor
				// position, so a failed literal can be rolled back without disturbing the outer
				// position.
				literalExpr = this.LiteralExpr(c.c.CreateFragment());
				if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalExpr))
				{
					// On success the child's progress is synced into this cursor and committed,
					// then SyncParent passes the position up to the caller's fragment before the
					// node is built.
					c.c.Sync();
					c.c.Commit();
					matchedLiteral = literalExpr;
					c.c.SyncParent();
					return this.CreateAliasClause(_matcherValue_60, matchedLiteral);
				}
				// The literal failed after a keyword matched, so the literal attempt is undone and
				// the next alternative is tried from the restored position.
				c.c.Rollback();
				restore = true;
			}
			if (restore)
			{
				c.c.Restore();
			}
			matched = false;
			restore = false;
			// The ALI branch runs only once. On the second pass the bit is already set, so control
			// falls through to the failure exit.
			if ((_matcherState & 1u) == 0u)
			{
				_matcherState |= 1u;
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._ALI, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.MλMatched(c.c.Value);
					matched = true;
					continue;
				}
				this.MλFailed(c.c.Value);
			}
			// No alternative led to keyword plus literal: the cursor is rolled back and reset to
			// the entry index, and null signals failure.
			c.c.Rollback();
			c.c.Reset(_matcher_60_index);
			return null;
		}
	}

	/// <summary>
	/// Wraps ClearClause. It saves the cursor, parses a clear clause on a child fragment, and on
	/// success commits and passes the clause to the overload that builds the column option. If
	/// MλAlloc fails or the clause fails, it resets to the entry index and returns null.
	/// </summary>
	protected virtual OrasColumnClearOption CreateColumnClearOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcher_209_index = 0;
		global::Miberia.Ora.Script.Ast.OrasClearClause clearClause = null;
		global::Miberia.Ora.Script.Ast.OrasClearClause matchedClause = null;
		if (s.MλAlloc(ref c))
		{
			_matcher_209_index = c.c.RootIndex;
			c.c.Save();
			clearClause = this.ClearClause(c.c.CreateFragment());
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(clearClause))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				matchedClause = clearClause;
				c.c.SyncParent();
				return this.CreateColumnClearOption(matchedClause);
			}
		}
		c.c.Reset(_matcher_209_index);
		return null;
	}

	/// <summary>
	/// Matches a single keyword, CLEAR or its short form CLE, against the same current token. It
	/// reads no literal, so success consumes exactly one token.
	/// </summary>
	protected virtual OrasClearClause ClearClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_72_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_72 = null;
		var matched = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_72_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_72_index);
				return null;
			}
			c.c.Save();
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._CLEAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			// When MλAlloc fails, matched stays false, so the CLE test below runs on the restored
			// cursor.
			c.c.Restore();
		}
		// Reached only when CLEAR failed. Bit 0 keeps the CLE test to a single attempt.
		if (!matched && (_matcherState & 1u) == 0u)
		{
			_matcherState |= 1u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._CLE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (matched)
		{
			_matcherValue_72 = c.c.Value;
			// No commit is needed here because nothing was parsed on a child fragment. SyncParent
			// alone passes the one consumed token up.
			c.c.SyncParent();
			return this.CreateClearClause(_matcherValue_72);
		}
		c.c.Rollback();
		c.c.Reset(_matcher_72_index);
		return null;
	}

	/// <summary>
	/// Wraps FormatClause in the same save, try, commit-or-rollback pattern as the other option
	/// wrappers, returning null and resetting to the entry index when the format clause does not
	/// parse.
	/// </summary>
	protected virtual OrasColumnFormatOption CreateColumnFormatOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcher_210_index = 0;
		global::Miberia.Ora.Script.Ast.OrasFormatClause formatClause = null;
		global::Miberia.Ora.Script.Ast.OrasFormatClause matchedClause = null;
		if (s.MλAlloc(ref c))
		{
			_matcher_210_index = c.c.RootIndex;
			c.c.Save();
			formatClause = this.FormatClause(c.c.CreateFragment());
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(formatClause))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				matchedClause = formatClause;
				c.c.SyncParent();
				return this.CreateColumnFormatOption(matchedClause);
			}
		}
		c.c.Reset(_matcher_210_index);
		return null;
	}

	/// <summary>
	/// Parses FORMAT or FOR followed by a literal expression. The control flow matches AliasClause:
	/// FORMAT is tried first, and if it fails or its literal is missing, the cursor is restored and
	/// FOR is tried once, guarded by bit 0.
	/// </summary>
	protected virtual OrasFormatClause FormatClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_56_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_56 = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr literalExpr = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr matchedLiteral = null;
		var matched = false;
		var restore = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_56_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_56_index);
				return null;
			}
			c.c.Save();
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._FORMAT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			restore = true;
		}
		while (true)
		{
			if (matched)
			{
				_matcherValue_56 = c.c.Value;
				c.c.Save();
				// The literal is parsed on a child fragment, so its failure can be rolled back
				// while the keyword position stays saved.
				literalExpr = this.LiteralExpr(c.c.CreateFragment());
				if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalExpr))
				{
					c.c.Sync();
					c.c.Commit();
					matchedLiteral = literalExpr;
					c.c.SyncParent();
					return this.CreateFormatClause(_matcherValue_56, matchedLiteral);
				}
				c.c.Rollback();
				restore = true;
			}
			if (restore)
			{
				c.c.Restore();
			}
			matched = false;
			restore = false;
			if ((_matcherState & 1u) == 0u)
			{
				_matcherState |= 1u;
				// This second keyword test happens after Restore. For input with FOR followed by a
				// literal, FORMAT fails, FOR matches here, and the loop's next pass parses the
				// literal.
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._FOR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.MλMatched(c.c.Value);
					matched = true;
					continue;
				}
				this.MλFailed(c.c.Value);
			}
			// Both keyword forms have been tried, or the literal failed after each one, so the
			// method gives up with the cursor reset.
			c.c.Rollback();
			c.c.Reset(_matcher_56_index);
			return null;
		}
	}

	/// <summary>
	/// Wraps LikeClause in the same save, try, commit-or-rollback pattern, returning null and
	/// resetting to the entry index when the like clause does not parse.
	/// </summary>
	protected virtual OrasColumnLikeOption CreateColumnLikeOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcher_225_index = 0;
		global::Miberia.Ora.Script.Ast.OrasLikeClause likeClause = null;
		global::Miberia.Ora.Script.Ast.OrasLikeClause matchedClause = null;
		if (s.MλAlloc(ref c))
		{
			_matcher_225_index = c.c.RootIndex;
			c.c.Save();
			likeClause = this.LikeClause(c.c.CreateFragment());
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(likeClause))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				matchedClause = likeClause;
				c.c.SyncParent();
				return this.CreateColumnLikeOption(matchedClause);
			}
		}
		c.c.Reset(_matcher_225_index);
		return null;
	}

	/// <summary>
	/// Parses LIKE followed by a literal expression. It has a single keyword form, so it needs no
	/// state bits and no retry loop. Any failure, whether no token, a non-LIKE token or a missing
	/// literal, ends at the same Reset and null return.
	/// </summary>
	protected virtual OrasLikeClause LikeClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcher_75_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_75 = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr literalExpr = null;
		global::Miberia.Ora.Script.Ast.OrasLiteralExpr matchedLiteral = null;
		if (s.MλAlloc(ref c))
		{
			_matcher_75_index = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._LIKE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					this.MλMatched(c.c.Value);
					_matcherValue_75 = c.c.Value;
					c.c.Save();
					literalExpr = this.LiteralExpr(c.c.CreateFragment());
					if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalExpr))
					{
						c.c.Sync();
						c.c.Commit();
						matchedLiteral = literalExpr;
						c.c.SyncParent();
						return this.CreateLikeClause(_matcherValue_75, matchedLiteral);
					}
					// A LIKE without a following literal is not a clause. The literal attempt is
					// rolled back and the shared reset below undoes the keyword too.
					c.c.Rollback();
				}
				else
				{
					// Only a non-LIKE token is reported as failed. An empty fragment reports
					// nothing.
					this.MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(_matcher_75_index);
		return null;
	}

	/// <summary>
	/// Wraps OnOffClause in the same save, try, commit-or-rollback pattern, returning null and
	/// resetting to the entry index when no ON or OFF token is present.
	/// </summary>
	protected virtual OrasColumnOnOffOption CreateColumnOnOffOption(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcher_228_index = 0;
		global::Miberia.Ora.Script.Ast.OrasOnOffClause onOffClause = null;
		global::Miberia.Ora.Script.Ast.OrasOnOffClause matchedClause = null;
		if (s.MλAlloc(ref c))
		{
			_matcher_228_index = c.c.RootIndex;
			c.c.Save();
			onOffClause = this.OnOffClause(c.c.CreateFragment());
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOffClause))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				matchedClause = onOffClause;
				c.c.SyncParent();
				return this.CreateColumnOnOffOption(matchedClause);
			}
		}
		c.c.Reset(_matcher_228_index);
		return null;
	}

	/// <summary>
	/// Matches one token that is either ON or OFF, tried in that order against the same current
	/// token, and builds an OrasOnOffClause from it.
	/// </summary>
	protected virtual OrasOnOffClause OnOffClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_38_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_38 = null;
		var matched = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_38_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_38_index);
				return null;
			}
			c.c.Save();
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			c.c.Restore();
		}
		// OFF is tested only when ON failed. An ON token therefore produces one MλMatched call and
		// no OFF test.
		if (!matched && (_matcherState & 1u) == 0u)
		{
			_matcherState |= 1u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (matched)
		{
			_matcherValue_38 = c.c.Value;
			c.c.SyncParent();
			return this.CreateOnOffClause(_matcherValue_38);
		}
		c.c.Rollback();
		c.c.Reset(_matcher_38_index);
		return null;
	}

	/// <summary>
	/// Matches one token against four spellings in order: PRI, PRINT, NOPRINT and NOPRI. Bits 0, 1
	/// and 2 of _matcherState each guard one of the later three tests. For example, with NOPRINT as
	/// the token, PRI fails, bit 0 is set and PRINT fails, bit 1 is set and NOPRINT matches, and
	/// the NOPRI block is skipped because matched is true. MλFailed is called twice before
	/// MλMatched.
	/// </summary>
	protected virtual OrasPrintOptionClause CreatePrintNoPrint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_103_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_103 = null;
		var matched = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_103_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_103_index);
				return null;
			}
			c.c.Save();
			// These three masks clear bits 2, 1 and 0 in turn, so all later alternatives start
			// untried.
			_matcherState &= 4294967291u;
			_matcherState &= 4294967293u;
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._PRI, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			c.c.Restore();
		}
		// Each following block runs only while nothing has matched, so the first matching spelling
		// wins and the rest are never tested.
		if (!matched && (_matcherState & 1u) == 0u)
		{
			_matcherState |= 1u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._PRINT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched && (_matcherState & 2u) == 0u)
		{
			_matcherState |= 2u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOPRINT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched && (_matcherState & 4u) == 0u)
		{
			_matcherState |= 4u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOPRI, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (matched)
		{
			_matcherValue_103 = c.c.Value;
			c.c.SyncParent();
			// The same matched token is passed to the overload that builds the print option node,
			// whichever spelling matched.
			return this.CreatePrintNoPrint(_matcherValue_103);
		}
		c.c.Rollback();
		c.c.Reset(_matcher_103_index);
		return null;
	}

	/// <summary>
	/// Matches one token against six spellings in order: WRA, WRAPPED2, WOR, WORD_WRAPPED, TRU and
	/// TRUNCATED. Bits 0 through 4 guard the five alternatives after the first. A TRUNCATED token
	/// is reported as failed five times before it matches in the last block. If none match, the
	/// cursor is rolled back and reset and null is returned.
	/// </summary>
	protected virtual OrasWrappedTruncatedClause CreateWrappedTruncated(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_311_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_311 = null;
		var matched = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_311_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_311_index);
				return null;
			}
			c.c.Save();
			// The five masks clear bits 4, 3, 2, 1 and 0, resetting the guard for every
			// alternative after WRA.
			_matcherState &= 4294967279u;
			_matcherState &= 4294967287u;
			_matcherState &= 4294967291u;
			_matcherState &= 4294967293u;
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._WRA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			c.c.Restore();
		}
		if (!matched && (_matcherState & 1u) == 0u)
		{
			_matcherState |= 1u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._WRAPPED2, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched && (_matcherState & 2u) == 0u)
		{
			_matcherState |= 2u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._WOR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched && (_matcherState & 4u) == 0u)
		{
			_matcherState |= 4u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._WORD_WRAPPED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (!matched && (_matcherState & 8u) == 0u)
		{
			_matcherState |= 8u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._TRU, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		// 0x10u and 16u are the same bit 4, the guard for the final TRUNCATED test.
		if (!matched && (_matcherState & 0x10u) == 0u)
		{
			_matcherState |= 16u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._TRUNCATED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (matched)
		{
			_matcherValue_311 = c.c.Value;
			c.c.SyncParent();
			return this.CreateWrappedTruncated(_matcherValue_311);
		}
		c.c.Rollback();
		c.c.Reset(_matcher_311_index);
		return null;
	}

	/// <summary>
	/// Same matching as OnOffClause, ON then OFF on a single token, but builds an OrasOnOffKeyword
	/// instead of a clause node.
	/// </summary>
	protected virtual OrasOnOffKeyword OnOffKeyword(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
		var _matcherState = 0u;
		var _matcher_27_index = 0;
		global::Zenletia.Parsers.Coco.Token _matcherValue_27 = null;
		var matched = false;
		if (s.MλAlloc(ref c))
		{
			_matcher_27_index = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(_matcher_27_index);
				return null;
			}
			c.c.Save();
			_matcherState &= 4294967294u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		else
		{
			// When MλAlloc fails, the cursor is restored and matched stays false, so the OFF test
			// below is the only keyword tried.
			c.c.Restore();
		}
		if (!matched && (_matcherState & 1u) == 0u)
		{
			_matcherState |= 1u;
			matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (matched)
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
			}
		}
		if (matched)
		{
			_matcherValue_27 = c.c.Value;
			c.c.SyncParent();
			return this.CreateOnOffKeyword(_matcherValue_27);
		}
		// Neither ON nor OFF matched: the saved position is rolled back and the cursor returns to
		// the entry index before null is returned.
		c.c.Rollback();
		c.c.Reset(_matcher_27_index);
		return null;
	}
	}
}
