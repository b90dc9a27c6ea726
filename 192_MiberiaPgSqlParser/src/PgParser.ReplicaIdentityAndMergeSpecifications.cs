/*
 * Recursive-descent rules of the PostgreSQL parser for REPLICA IDENTITY, FOR loop bodies, MERGE DO
 * NOTHING, CYCLE clauses and postfix literal casts. Each rule allocates a cursor over its
 * fragment, notes its root index and steps through tokens with MoveNext, reporting each keyword
 * test through MλMatched or MλFailed. A sub-rule runs on a fragment created after Save; if it
 * fails, Rollback undoes it, and if it succeeds, Sync then Commit keep its tokens. A rule that
 * succeeds calls SyncParent before building its node, and one that fails calls Reset(root) and
 * returns null or default, so the caller can try another alternative. MergeQuerySpecification and
 * PostfixExpression try the PostgreSQL form first and then defer to the base SqlParser rule.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

#pragma warning disable
public partial class PgParser: SqlParser
{
	/// <summary>
	/// Parses REPLICA IDENTITY followed by a value, e.g. REPLICA IDENTITY FULL or REPLICA IDENTITY
	/// USING INDEX idx; both keyword tokens are kept for the node, and any mismatch ends in
	/// Reset(root) and null.
	/// </summary>
	protected virtual PgAlterTableReplicaIdentity? AlterTableReplicaIdentity(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._REPLICA, this))
				{
					MλMatched(cursor.c.Value);
					var replica = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IDENTITY, this))
						{
							MλMatched(cursor.c.Value);
							var identity = cursor.c.Value;
							// The value is parsed on a child fragment, so a failure there can be
							// rolled back without losing the REPLICA and IDENTITY tokens already
							// consumed.
							cursor.c.Save();
							var value = AlterTableReplicaIdentityValue(cursor.c.CreateFragment());
							if (value.MλIsFail())
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								// A non-failed Choice still has to carry one of its two
								// alternatives before the node is built; if neither side is set,
								// control falls through to the reset.
								if (value.Value1 is not null || value.Value2 is not null)
								{
									cursor.c.SyncParent();
									return CreateAlterTableReplicaIdentity(replica, identity, value);
								}
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}

		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Tries the keyword forms first (FULL, then NOTHING, then DEFAULT, all tested against the same
	/// single token), and only after resetting does it try USING INDEX as a sub-rule; default is
	/// returned when nothing matches.
	/// </summary>
	protected virtual Choice<PgUsingIndex, PgDefaultFullNothingKeyword> AlterTableReplicaIdentityValue(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		var keyword = default(Token?);
		var tryOthers = false;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// Saved before the FULL test so that a failed keyword path can be rolled back to
				// this point.
				cursor.c.Save();
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FULL, this))
				{
					MλMatched(cursor.c.Value);
					keyword = cursor.c.Value;
				}
				else
				{
					MλFailed(cursor.c.Value);
					tryOthers = true;
				}
			}
		}
		else
		{
			cursor.c.Restore();
			tryOthers = true;
		}

		// NOTHING and DEFAULT are checked against the token already read for FULL, not a new one,
		// so the three keywords act as alternatives for one position.
		if (tryOthers)
		{
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOTHING, this))
			{
				MλMatched(cursor.c.Value);
				keyword = cursor.c.Value;
			}
			else
			{
				MλFailed(cursor.c.Value);
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DEFAULT, this))
				{
					MλMatched(cursor.c.Value);
					keyword = cursor.c.Value;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Rollback();
				}
			}
		}

		// Any of the three keywords wins immediately, so USING INDEX is only reached when the
		// first token is none of them.
		if (keyword is not null)
		{
			cursor.c.SyncParent();
			return CreateDefaultFullNothingKeyword(keyword);
		}

		cursor.c.Reset(root);

		// Second alternative on a fresh cursor; Reset(root) above rewinds whatever the keyword
		// attempt consumed.
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var usingIndex = UsingIndex(cursor.c.CreateFragment());
			if (usingIndex.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return usingIndex;
			}
		}

		cursor.c.Reset(root);
		return default;
	}

	/// <summary>
	/// Ordered choice: the query form of the FOR body is tried first, and the range form is only
	/// tried after it fails and the cursor has been reset to root.
	/// </summary>
	protected override SqlBaseForBody? ForStatBody(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var queryBody = ForQueryBody(cursor.c.CreateFragment());
			if (queryBody.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return queryBody;
			}
		}

		cursor.c.Reset(root);

		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var rangeBody = ForRangeBody(cursor.c.CreateFragment());
			if (rangeBody.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return rangeBody;
			}
		}

		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Parses [REVERSE] lower .. upper [BY step]. The loop runs at most twice: first with a leading
	/// REVERSE keyword, then again from the saved start with REVERSE cleared, so that input whose
	/// first token is not REVERSE, or where the REVERSE attempt fails later, is parsed as a plain
	/// range.
	/// </summary>
	protected virtual PgForRangeBody? ForRangeBody(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		var reverse = default(Token?);
		var lowerBound = default(SqlExpr?);
		var doubleDot = default(Token?);
		var upperBound = default(SqlExpr?);
		var by = default(SqlByExpr?);
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Restore();
			cursor.c.SyncParent();
			return CreateForRangeBody(reverse, lowerBound, doubleDot, upperBound, by);
		}

		root = cursor.c.RootIndex;
		// Save point for the whole range; the retry pass Restores to it and the final failure
		// Rolls it back.
		cursor.c.Save();
		var withoutReverse = false;
		var prefixMatched = true;
		// With no token to read, the REVERSE test is skipped and withoutReverse is set, so the
		// loop makes only one pass.
		if (!cursor.c.MoveNext())
		{
			withoutReverse = true;
		}
		else if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._REVERSE, this))
		{
			MλMatched(cursor.c.Value);
			reverse = cursor.c.Value;
		}
		else
		{
			MλFailed(cursor.c.Value);
			// A non-REVERSE first token skips the first pass and sends the loop straight to the
			// retry without REVERSE.
			prefixMatched = false;
		}

		while (true)
		{
			if (prefixMatched)
			{
				cursor.c.Save();
				var lowerExpr = Expression(cursor.c.CreateFragment());
				if (lowerExpr.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					lowerBound = lowerExpr;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DOUBLEDOT, this))
						{
							MλMatched(cursor.c.Value);
							doubleDot = cursor.c.Value;
							cursor.c.Save();
							var upperExpr = Expression(cursor.c.CreateFragment());
							if (upperExpr.MλIsFail())
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								upperBound = upperExpr;
								// Two save points: the inner one is for the BY sub-rule, and the
								// outer one lets a failed BY be restored so the range is still
								// accepted without a step.
								cursor.c.Save();
								cursor.c.Save();
								var byExpr = ByExpr(cursor.c.CreateFragment());
								if (byExpr.MλIsFail())
								{
									// BY is optional, so its failure only undoes its own tokens
									// and the range node is still returned with by left null.
									cursor.c.Rollback();
									cursor.c.Restore();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									by = byExpr;
								}

								cursor.c.SyncParent();
								return CreateForRangeBody(reverse, lowerBound, doubleDot, upperBound, by);
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
			}

			// After the pass without REVERSE, nothing is left to try, so the loop ends and the
			// rule fails.
			if (withoutReverse)
			{
				break;
			}

			// Rewinds to the save point taken before REVERSE and retries with every prefix
			// condition reset.
			cursor.c.Restore();
			withoutReverse = true;
			reverse = null;
			prefixMatched = true;
		}

		cursor.c.Rollback();
		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Matches exactly the two keywords DO NOTHING in sequence; any other token in either position
	/// fails the rule.
	/// </summary>
	protected virtual PgMergeDoNothingSpecification? MergeDoNothingSpecification(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DO, this))
				{
					MλMatched(cursor.c.Value);
					var doKeyword = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NOTHING, this))
						{
							MλMatched(cursor.c.Value);
							var nothing = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateMergeDoNothingSpecification(doKeyword, nothing);
						}

						MλFailed(cursor.c.Value);
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}

		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Tries the PostgreSQL DO NOTHING action first; if it fails, the cursor is reset and the base
	/// rule parses the same fragment.
	/// </summary>
	protected override SqlMergeQuerySpecification? MergeQuerySpecification(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var doNothing = MergeDoNothingSpecification(cursor.c.CreateFragment());
			if (doNothing.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return doNothing;
			}
		}

		cursor.c.Reset(root);
		return base.MergeQuerySpecification(s);
	}

	/// <summary>
	/// Parses CYCLE col[, col...] SET mark_col [TO value DEFAULT value] USING path_col. E.g. CYCLE
	/// id SET is_cycle USING path: after is_cycle the token USING fails the TO test, so the loop
	/// restores to the save point after is_cycle and then matches USING path.
	/// </summary>
	protected override SqlCycleClause? CycleClause(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		var cycle = default(Token?);
		var columns = default(IList<SqlName>?);
		var commas = default(IList<Token>?);
		var set = default(Token?);
		var markColumn = default(SqlName?);
		var to = default(Token?);
		var markValue = default(SqlExpr?);
		var @default = default(Token?);
		var defaultValue = default(SqlExpr?);
		var @using = default(Token?);
		var pathColumn = default(SqlExpr?);
		var markTried = false;
		var tryUsing = false;

		var allocated = s.MλAlloc(ref cursor);
		var matched = allocated;
		if (allocated)
		{
			root = cursor.c.RootIndex;
			matched = cursor.c.MoveNext();
		}

		if (matched)
		{
			matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CYCLE, this);
			if (matched)
			{
				MλMatched(cursor.c.Value);
				cycle = cursor.c.Value;
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}

		if (matched)
		{
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// The column list is comma separated and needs at least one name (min 1, max
			// int.MaxValue); the separator tokens are collected in commas.
			matched = !Seq<SqlName, PgParser>(this, ref fragment, (p, s2) => p.Name(s2), Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue).MλIsFail();
			if (matched)
			{
				cursor.c.Sync();
				cursor.c.Commit();
				matched = cursor.c.MoveNext();
			}
			else
			{
				cursor.c.Rollback();
			}
		}

		if (matched)
		{
			matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this);
			if (matched)
			{
				MλMatched(cursor.c.Value);
				set = cursor.c.Value;
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}

		if (matched)
		{
			cursor.c.Save();
			var name = Name(cursor.c.CreateFragment());
			matched = !name.MλIsFail();
			if (matched)
			{
				cursor.c.Sync();
				cursor.c.Commit();
				markColumn = name;
			}
			else
			{
				cursor.c.Rollback();
			}
		}

		// Save point just after the mark column; the retry without TO ... DEFAULT restores to
		// here.
		if (matched)
		{
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				markTried = true;
				tryUsing = true;
			}
			else
			{
				// TO value DEFAULT value is all or nothing: if any part fails, markMatched ends
				// false and the retry pass drops every piece of it.
				var markMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TO_, this);
				if (!markMatched)
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					to = cursor.c.Value;
					cursor.c.Save();
					var markExpr = Expression(cursor.c.CreateFragment());
					if (markExpr.MλIsFail())
					{
						cursor.c.Rollback();
						markMatched = false;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						markValue = markExpr;
						markMatched = cursor.c.MoveNext();
						if (markMatched)
						{
							markMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DEFAULT, this);
							if (!markMatched)
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								@default = cursor.c.Value;
								cursor.c.Save();
								var defaultExpr = Expression(cursor.c.CreateFragment());
								if (defaultExpr.MλIsFail())
								{
									cursor.c.Rollback();
									markMatched = false;
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									defaultValue = defaultExpr;
								}
							}
						}
					}
				}

				// USING is tried in this pass only after a complete TO ... DEFAULT section;
				// otherwise the loop goes straight to the retry.
				tryUsing = markMatched;
			}
		}

		if (matched || !allocated)
		{
			while (true)
			{
				// Reads the token after the mark section (or after the mark column on the retry)
				// and requires it to be USING followed by an expression.
				if (tryUsing && cursor.c.MoveNext())
				{
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._USING, this))
					{
						MλMatched(cursor.c.Value);
						@using = cursor.c.Value;
						cursor.c.Save();
						var usingExpr = Expression(cursor.c.CreateFragment());
						if (usingExpr.MλIsFail())
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							pathColumn = usingExpr;
							cursor.c.SyncParent();
							return CreateCycleClause(cycle, columns, commas, set, markColumn, to, markValue, @default, defaultValue, @using, pathColumn);
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}

				// The loop runs at most twice, once with the TO ... DEFAULT section and once
				// without it, so a second failure ends the rule.
				if (markTried)
				{
					break;
				}

				// Clears the partly matched TO/DEFAULT values so they don't leak into the node
				// built on the retry.
				cursor.c.Restore();
				markTried = true;
				defaultValue = null;
				@default = null;
				markValue = null;
				to = null;
				tryUsing = true;
			}

			cursor.c.Rollback();
		}

		cursor.c.Reset(root);
		return null;
	}

	/// <summary>
	/// Before the base postfix forms, tries an explicit literal cast applied to the already parsed
	/// left operand; on failure the cursor is reset and base.PostfixExpression gets the same
	/// fragment.
	/// </summary>
	protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		var root = 0;
		if (s.MλAlloc(ref cursor))
		{
			root = cursor.c.RootIndex;
			cursor.c.Save();
			var cast = ExplicitLiteralCast(left, cursor.c.CreateFragment());
			if (cast.MλIsFail())
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return cast;
			}
		}

		cursor.c.Reset(root);
		return base.PostfixExpression(left, s);
	}
}
