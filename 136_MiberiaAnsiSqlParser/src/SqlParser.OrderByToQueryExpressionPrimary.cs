/*
 * Parses the tail of a SQL query expression (the ORDER BY list, the OFFSET clause and the FETCH
 * FIRST/NEXT clause with its quantity and ONLY or WITH TIES ending) plus the SELECT-or-nested
 * primary and the body built on it. Each rule allocates match_1_1 from its fragment with MλAlloc,
 * records the root index, and steps through tokens with MoveNext, reporting each keyword test
 * through MλMatched or MλFailed. A sub-rule is called on a fragment created right after Save; on
 * success the rule calls Sync and Commit, and on failure it calls Rollback. A rule that gives up
 * calls Reset with the recorded root index and returns null or default, while a successful rule
 * calls SyncParent and returns a node built by a Create method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnyTypeButStructMatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

#pragma warning disable 0219 // The variable '{0}' is assigned but its value is never used
#pragma warning disable 8600 // Converting null literal or possible null value to non-nullable type.

#pragma warning disable 1591 // Ignore warning CSXXXX for missing XML comments.
#pragma warning disable 1570
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Needs ORDER, then BY, then a comma-separated list of one or more OrderByValue items read
        /// by base.Seq; the items land in segment_2_3 and a token list in segment_2_4, and all four
        /// parts go to CreateOrderBy. For example, "ORDER BY a, b" yields two items, while "ORDER
        /// BY" with nothing after fails in Seq because the minimum count is 1.
        /// </summary>
        protected virtual SqlOrderBy OrderBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var index_1_1 = 0;
			Token segment_2_1 = null;
			Token segment_2_2 = null;
			IList<SqlOrderByValue> segment_2_3 = null;
			IList<Token> segment_2_4 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (match_1_1.c.MoveNext())
				{
					if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ORDER, this, default(RObjectType))))
					{
						this.MλFailed(match_1_1.c.Value);
					}
					else
					{
						this.MλMatched(match_1_1.c.Value);
						segment_2_1 = match_1_1.c.Value;
						if (match_1_1.c.MoveNext())
						{
							if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType))))
							{
								this.MλFailed(match_1_1.c.Value);
							}
							else
							{
								this.MλMatched(match_1_1.c.Value);
								segment_2_2 = match_1_1.c.Value;
								match_1_1.c.Save();
								var fragment_3_1 = match_1_1.c.CreateFragment();
								// OrderBySortExpressionsRecovery and SqlOrderDirection.Factory are
								// handed to Seq along with the comma separator. The false flag and
								// the bounds 1 and int.MaxValue set how many items are accepted.
								if (!NullableMatcherOps.MλIsFail<bool>(base.Seq<SqlOrderByValue, SqlParser, SqlOrderDirection>(this, ref fragment_3_1, new BaseParser.SequenceElementParser<SqlOrderByValue, SqlParser>((SqlParser p, Fragment<Token> s2) =>
								{
									return p.OrderByValue(in s2);
								}), Tokens._COMMA, OrderBySortExpressionsRecovery, SqlOrderDirection.Factory, ref segment_2_3, ref segment_2_4, false, 1, int.MaxValue)))
								{
									match_1_1.c.Sync();
									// The bool from Seq and the filled list are tested separately;
									// both must pass before the clause is built.
									if (!AnyTypeButStructMatchOps.MλIsFail<IList<SqlOrderByValue>>(segment_2_3))
									{
										match_1_1.c.Commit();
										match_1_1.c.SyncParent();
										return CreateOrderBy(segment_2_1, segment_2_2, segment_2_3, segment_2_4);
									}
								}
								match_1_1.c.Rollback();
							}
						}
					}
				}
			}
			match_1_1.c.Reset(index_1_1);
			return null;
		}

        /// <summary>
        /// Has a single alternative: the whole sort item is whatever OrderDirection parses from a
        /// fresh fragment, and that SqlOrderDirection is returned as the SqlOrderByValue.
        /// </summary>
        protected virtual SqlOrderByValue OrderByValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var index_1_1 = 0;
			SqlOrderDirection tmp0_1_1 = null;
			SqlOrderDirection tmp_1_1 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				match_1_1.c.Save();
				var fragment_2_1 = match_1_1.c.CreateFragment();
				tmp0_1_1 = this.OrderDirection(in fragment_2_1);
				if (AnyTypeButStructMatchOps.MλIsFail<SqlOrderDirection>(tmp0_1_1))
				{
					match_1_1.c.Rollback();
				}
				else
				{
					match_1_1.c.Sync();
					match_1_1.c.Commit();
					tmp_1_1 = tmp0_1_1;
					match_1_1.c.SyncParent();
					return tmp_1_1;
				}
			}
			match_1_1.c.Reset(index_1_1);
			return null;
		}

        /// <summary>
        /// Runs as a loop over numbered steps so that it can back up between alternatives: FETCH,
        /// then FIRST or NEXT, an optional quantity, ROW or ROWS, then ONLY or WITH TIES. Example
        /// "FETCH NEXT 5 ROWS ONLY": FIRST fails, so the NextKeyword step matches NEXT and goes to
        /// KeywordMatched. The quantity 5 is read, ROW fails, the RowsKeyword step matches ROWS,
        /// and OnlyOrTies reads ONLY and returns the clause.
        /// </summary>
        protected virtual SqlFetchFirstClause FetchFirstClause(in Fragment<Token> s)
		{
			const int KeywordMatched = 0;
			const int RowKeyword = 1;
			const int OnlyOrTies = 2;
			const int RestoreRows = 3;
			const int RowsKeyword = 4;
			const int WithoutQuantity = 5;
			const int NextKeyword = 6;
			const int NoMatch = 7;
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			// Bit 1 marks that ROWS has been tried, bit 2 that the retry without a quantity has
			// been used, and bit 4 that NEXT has been tried. Each bit is set once its alternative
			// is taken, so every fallback runs at most once and the loop ends.
			var state_1_1 = 0u;
			var index_1_1 = 0;
			Token segment_2_1 = null;
			Token segment_2_2 = null;
			SqlFetchFirstQuantity tmp0_2_1 = null;
			SqlFetchFirstQuantity segment_2_3 = null;
			Token segment_2_4 = null;
			Choice<SqlKeyword, SqlWithTies> tmp1_2_1 = default(Choice<SqlKeyword, SqlWithTies>);
			Choice<SqlKeyword, SqlWithTies> tmp_2_1 = default(Choice<SqlKeyword, SqlWithTies>);
			// Holds the quantity as it was before the quantity attempt, so the WithoutQuantity
			// step can put it back.
			SqlFetchFirstQuantity saved_2_3 = segment_2_3;
			Fragment<Token> fragment_3_1;
			// Starts at NoMatch, and is set to NoMatch again once the fragment is allocated, so
			// only a successful FETCH match leads into the other steps.
			var step_1_1 = NoMatch;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				step_1_1 = NoMatch;
				if (match_1_1.c.MoveNext())
				{
					if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._FETCH, this, default(RObjectType))))
					{
						this.MλFailed(match_1_1.c.Value);
					}
					else
					{
						this.MλMatched(match_1_1.c.Value);
						segment_2_1 = match_1_1.c.Value;
						if (match_1_1.c.MoveNext())
						{
							match_1_1.c.Save();
							// Clears the NEXT bit at the point where FIRST or NEXT is chosen,
							// keeping NEXT available as the fallback.
							state_1_1 &= ~4u;
							if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._FIRST, this, default(RObjectType)))
							{
								this.MλMatched(match_1_1.c.Value);
								step_1_1 = KeywordMatched;
							}
							else
							{
								this.MλFailed(match_1_1.c.Value);
								step_1_1 = NextKeyword;
							}
						}
					}
				}
			}
			while (true)
			{
				switch (step_1_1)
				{
					// Entered with FIRST or NEXT as the current token; that token becomes
					// segment_2_2 and the no-quantity retry is re-armed.
					case KeywordMatched:
						segment_2_2 = match_1_1.c.Value;
						match_1_1.c.Save();
						state_1_1 &= ~2u;
						saved_2_3 = segment_2_3;
						match_1_1.c.Save();
						fragment_3_1 = match_1_1.c.CreateFragment();
						tmp0_2_1 = this.FetchFirstQuantity(in fragment_3_1);
						if (AnyTypeButStructMatchOps.MλIsFail<SqlFetchFirstQuantity>(tmp0_2_1))
						{
							match_1_1.c.Rollback();
							// A failed quantity is not fatal: the WithoutQuantity step retries
							// ROW/ROWS directly after the keyword.
							step_1_1 = WithoutQuantity;
							break;
						}
						match_1_1.c.Sync();
						match_1_1.c.Commit();
						segment_2_3 = tmp0_2_1;
						step_1_1 = RowKeyword;
						break;
					case RowKeyword:
						// If no token follows, there can be no ROW or ROWS, so control falls back
						// to the no-quantity retry.
						if (!match_1_1.c.MoveNext())
						{
							step_1_1 = WithoutQuantity;
							break;
						}
						match_1_1.c.Save();
						state_1_1 &= ~1u;
						if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType)))
						{
							this.MλMatched(match_1_1.c.Value);
							step_1_1 = OnlyOrTies;
						}
						else
						{
							this.MλFailed(match_1_1.c.Value);
							step_1_1 = RowsKeyword;
						}
						break;
					// The current token (ROW or ROWS) is kept as segment_2_4 before ONLY or WITH
					// TIES is parsed.
					case OnlyOrTies:
						segment_2_4 = match_1_1.c.Value;
						match_1_1.c.Save();
						fragment_3_1 = match_1_1.c.CreateFragment();
						tmp1_2_1 = this.OnlyOrWithTies(in fragment_3_1);
						if (AnyTypeButStructMatchOps.MλIsFail<Choice<SqlKeyword, SqlWithTies>>(tmp1_2_1))
						{
							match_1_1.c.Rollback();
						}
						else
						{
							match_1_1.c.Sync();
							match_1_1.c.Commit();
							tmp_2_1 = tmp1_2_1;
							// The default Choice from a failed OnlyOrWithTies has both values
							// null, so this test accepts only a real ONLY or WITH TIES.
							if (tmp_2_1.Value1 is not null || tmp_2_1.Value2 is not null)
							{
								match_1_1.c.SyncParent();
								return CreateFetchFirstClause(segment_2_1, segment_2_2, segment_2_3, segment_2_4, tmp_2_1);
							}
						}
						step_1_1 = RestoreRows;
						break;
					// Restore pairs with the Save taken before ROW was tested, so ROWS is checked
					// against the same token.
					case RestoreRows:
						match_1_1.c.Restore();
						step_1_1 = RowsKeyword;
						break;
					// Tried only once per ROW attempt; if ROWS was already tried or fails, the
					// ROW/ROWS position is rolled back.
					case RowsKeyword:
						if ((state_1_1 & 1u) == 0u)
						{
							state_1_1 |= 1u;
							if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType)))
							{
								this.MλMatched(match_1_1.c.Value);
								step_1_1 = OnlyOrTies;
								break;
							}
							this.MλFailed(match_1_1.c.Value);
						}
						match_1_1.c.Rollback();
						step_1_1 = WithoutQuantity;
						break;
					// The first time, it goes back to just after FIRST/NEXT with the quantity
					// cleared and retries ROW/ROWS. The second time, it gives up on this keyword
					// and moves on to trying NEXT.
					case WithoutQuantity:
						if ((state_1_1 & 2u) == 0u)
						{
							state_1_1 |= 2u;
							match_1_1.c.Restore();
							// Puts back the pre-attempt quantity, so a quantity parsed before a
							// failed ending does not leak into the retry.
							segment_2_3 = saved_2_3;
							step_1_1 = RowKeyword;
							break;
						}
						match_1_1.c.Rollback();
						match_1_1.c.Restore();
						step_1_1 = NextKeyword;
						break;
					// Uses the token that failed to match FIRST; with bit 4 already set, nothing
					// is left to try and the loop ends.
					case NextKeyword:
						if ((state_1_1 & 4u) == 0u)
						{
							state_1_1 |= 4u;
							if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._NEXT, this, default(RObjectType)))
							{
								this.MλMatched(match_1_1.c.Value);
								step_1_1 = KeywordMatched;
								break;
							}
							this.MλFailed(match_1_1.c.Value);
						}
						match_1_1.c.Rollback();
						step_1_1 = NoMatch;
						break;
					// Covers NoMatch, including a missing or non-FETCH first token, which never
					// leaves the initial step.
					default:
						match_1_1.c.Reset(index_1_1);
						return null;
				}
			}
		}

        /// <summary>
        /// Tries two alternatives in turn. If the next token is ROW or ROWS, the method returns
        /// null at once. Otherwise it resets and parses an Expression followed by an optional
        /// PERCENT, as in "10 PERCENT" or plain "10".
        /// </summary>
        protected virtual SqlFetchFirstQuantity FetchFirstQuantity(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var state_1_1 = 0u;
			var index_1_1 = 0;
			// Set when ROW did not match or the allocation failed, so the ROWS test below runs.
			var rowsPending_1_1 = false;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (match_1_1.c.MoveNext())
				{
					match_1_1.c.Save();
					state_1_1 &= ~1u;
					if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType)))
					{
						this.MλMatched(match_1_1.c.Value);
						match_1_1.c.SyncParent();
						return null;
					}
					this.MλFailed(match_1_1.c.Value);
					rowsPending_1_1 = true;
				}
			}
			else
			{
				match_1_1.c.Restore();
				rowsPending_1_1 = true;
			}
			if (rowsPending_1_1)
			{
				if ((state_1_1 & 1u) == 0u)
				{
					state_1_1 |= 1u;
					if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType)))
					{
						this.MλMatched(match_1_1.c.Value);
						match_1_1.c.SyncParent();
						return null;
					}
					this.MλFailed(match_1_1.c.Value);
				}
				match_1_1.c.Rollback();
			}
			// Reset to the root index so the expression alternative starts from the same token as
			// the ROW/ROWS test.
			match_1_1.c.Reset(index_1_1);
			SqlExpr tmp0_2_1 = null;
			SqlExpr segment_2_1 = null;
			Token segment_2_2 = null;
			Token saved_2_2 = segment_2_2;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				match_1_1.c.Save();
				var fragment_3_1 = match_1_1.c.CreateFragment();
				tmp0_2_1 = this.Expression(in fragment_3_1);
				if (AnyTypeButStructMatchOps.MλIsFail<SqlExpr>(tmp0_2_1))
				{
					match_1_1.c.Rollback();
					match_1_1.c.Reset(index_1_1);
					return null;
				}
				match_1_1.c.Sync();
				match_1_1.c.Commit();
				segment_2_1 = tmp0_2_1;
				match_1_1.c.Save();
				// With no token after the expression, the quantity is built with a null percent
				// token.
				if (!match_1_1.c.MoveNext())
				{
					state_1_1 |= 2u;
					match_1_1.c.SyncParent();
					return CreateFetchFirstQuantity(segment_2_1, segment_2_2);
				}
				state_1_1 &= ~2u;
				saved_2_2 = segment_2_2;
				if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._PERCENT, this, default(RObjectType)))
				{
					this.MλMatched(match_1_1.c.Value);
					segment_2_2 = match_1_1.c.Value;
					match_1_1.c.SyncParent();
					return CreateFetchFirstQuantity(segment_2_1, segment_2_2);
				}
				this.MλFailed(match_1_1.c.Value);
			}
			if ((state_1_1 & 2u) == 0u)
			{
				match_1_1.c.Restore();
				state_1_1 |= 2u;
				segment_2_2 = saved_2_2;
				match_1_1.c.SyncParent();
				return CreateFetchFirstQuantity(segment_2_1, segment_2_2);
			}
			match_1_1.c.Rollback();
			match_1_1.c.Reset(index_1_1);
			return null;
		}

        /// <summary>
        /// Returns ONLY as a keyword atom, or WITH followed by TIES as a SqlWithTies of two atoms.
        /// If neither is found, the result is the default Choice, which callers detect by both
        /// values being null.
        /// </summary>
        protected virtual Choice<SqlKeyword, SqlWithTies> OnlyOrWithTies(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var index_1_1 = 0;
			Token tmp_1_1 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (match_1_1.c.MoveNext())
				{
					if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ONLY, this, default(RObjectType))))
					{
						this.MλFailed(match_1_1.c.Value);
					}
					else
					{
						this.MλMatched(match_1_1.c.Value);
						tmp_1_1 = match_1_1.c.Value;
						match_1_1.c.SyncParent();
						return (Choice<SqlKeyword, SqlWithTies>)this.ToAtom(tmp_1_1, Keyword.Only);
					}
				}
			}
			// Resets so the WITH TIES alternative begins at the same token that failed the ONLY
			// test.
			match_1_1.c.Reset(index_1_1);
			Token segment_2_1 = null;
			Token segment_2_2 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (match_1_1.c.MoveNext())
				{
					if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType))))
					{
						this.MλFailed(match_1_1.c.Value);
					}
					else
					{
						this.MλMatched(match_1_1.c.Value);
						segment_2_1 = match_1_1.c.Value;
						if (match_1_1.c.MoveNext())
						{
							if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._TIES, this, default(RObjectType))))
							{
								this.MλFailed(match_1_1.c.Value);
							}
							else
							{
								this.MλMatched(match_1_1.c.Value);
								segment_2_2 = match_1_1.c.Value;
								match_1_1.c.SyncParent();
								return (Choice<SqlKeyword, SqlWithTies>)new SqlWithTies(this.ToAtom(segment_2_1, Keyword.With), this.ToAtom(segment_2_2, Keyword.Ties));
							}
						}
					}
				}
			}
			match_1_1.c.Reset(index_1_1);
			return default(Choice<SqlKeyword, SqlWithTies>);
		}

        /// <summary>
        /// Needs OFFSET and an Expression, then optionally ROW or ROWS. For example, "OFFSET 10
        /// ROWS" fails the ROW test, then matches ROWS and keeps it as segment_2_3. "OFFSET 10
        /// FETCH ..." matches neither, so the clause is returned without a row token.
        /// </summary>
        protected virtual SqlResultOffsetClause ResultOffsetClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var state_1_1 = 0u;
			var index_1_1 = 0;
			Token segment_2_1 = null;
			SqlExpr tmp0_2_1 = null;
			SqlExpr segment_2_2 = null;
			Token segment_2_3 = null;
			Token saved_2_3 = segment_2_3;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (!match_1_1.c.MoveNext())
				{
					match_1_1.c.Reset(index_1_1);
					return null;
				}
				if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._OFFSET, this, default(RObjectType))))
				{
					this.MλFailed(match_1_1.c.Value);
					match_1_1.c.Reset(index_1_1);
					return null;
				}
				this.MλMatched(match_1_1.c.Value);
				segment_2_1 = match_1_1.c.Value;
				match_1_1.c.Save();
				var fragment_3_1 = match_1_1.c.CreateFragment();
				tmp0_2_1 = this.Expression(in fragment_3_1);
				if (AnyTypeButStructMatchOps.MλIsFail<SqlExpr>(tmp0_2_1))
				{
					match_1_1.c.Rollback();
					match_1_1.c.Reset(index_1_1);
					return null;
				}
				match_1_1.c.Sync();
				match_1_1.c.Commit();
				segment_2_2 = tmp0_2_1;
				match_1_1.c.Save();
				// If nothing follows the expression, the Save just taken is restored and the
				// clause is built with a null row token.
				if (!match_1_1.c.MoveNext())
				{
					match_1_1.c.Restore();
					state_1_1 |= 2u;
					match_1_1.c.SyncParent();
					return CreateResultOffsetClause(segment_2_1, segment_2_2, segment_2_3);
				}
				state_1_1 &= ~2u;
				saved_2_3 = segment_2_3;
				state_1_1 &= ~1u;
				if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType)))
				{
					this.MλMatched(match_1_1.c.Value);
					segment_2_3 = match_1_1.c.Value;
					match_1_1.c.SyncParent();
					return CreateResultOffsetClause(segment_2_1, segment_2_2, segment_2_3);
				}
				this.MλFailed(match_1_1.c.Value);
			}
			else
			{
				if ((state_1_1 & 2u) != 0u)
				{
					match_1_1.c.Rollback();
					match_1_1.c.Reset(index_1_1);
					return null;
				}
				match_1_1.c.Restore();
			}
			if ((state_1_1 & 1u) == 0u)
			{
				state_1_1 |= 1u;
				if (match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default(RObjectType)))
				{
					this.MλMatched(match_1_1.c.Value);
					segment_2_3 = match_1_1.c.Value;
					match_1_1.c.SyncParent();
					return CreateResultOffsetClause(segment_2_1, segment_2_2, segment_2_3);
				}
				this.MλFailed(match_1_1.c.Value);
			}
			// Neither ROW nor ROWS matched: the following token is restored for the caller and the
			// row token is put back to its saved value.
			if ((state_1_1 & 2u) == 0u)
			{
				state_1_1 |= 2u;
				match_1_1.c.Restore();
				segment_2_3 = saved_2_3;
				match_1_1.c.SyncParent();
				return CreateResultOffsetClause(segment_2_1, segment_2_2, segment_2_3);
			}
			match_1_1.c.Rollback();
			match_1_1.c.Reset(index_1_1);
			return null;
		}

        /// <summary>
        /// Parses a primary query, then passes it as the left operand to SetOperatorQueryExpression
        /// on the following tokens. The body succeeds only when that second call succeeds, and its
        /// result, not the bare primary, is what is returned.
        /// </summary>
        protected virtual ISqlSetQuery QueryExpressionBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var index_1_1 = 0;
			ISqlSetQuery tmp0_1_1 = null;
			ISqlSetQuery tmp_1_1 = null;
			ISqlSetQuery tmp1_1_1 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				match_1_1.c.Save();
				var fragment_2_1 = match_1_1.c.CreateFragment();
				tmp0_1_1 = this.QueryExpressionPrimary(in fragment_2_1);
				if (AnyTypeButStructMatchOps.MλIsFail<ISqlSetQuery>(tmp0_1_1))
				{
					match_1_1.c.Rollback();
				}
				else
				{
					match_1_1.c.Sync();
					match_1_1.c.Commit();
					tmp_1_1 = tmp0_1_1;
					match_1_1.c.Save();
					fragment_2_1 = match_1_1.c.CreateFragment();
					tmp1_1_1 = this.SetOperatorQueryExpression(tmp_1_1, in fragment_2_1);
					if (AnyTypeButStructMatchOps.MλIsFail<ISqlSetQuery>(tmp1_1_1))
					{
						match_1_1.c.Rollback();
					}
					else
					{
						match_1_1.c.Sync();
						match_1_1.c.Commit();
						tmp_1_1 = tmp1_1_1;
						match_1_1.c.SyncParent();
						return tmp_1_1;
					}
				}
			}
			match_1_1.c.Reset(index_1_1);
			return null;
		}

        /// <summary>
        /// First tries SELECT followed by Select, which receives the SELECT token, and keeps the
        /// result only if it is a SqlSetQuery. Otherwise it resets to the start and tries
        /// NestedQueryDeepRecursionValidation on the same tokens.
        /// </summary>
        protected virtual ISqlSetQuery QueryExpressionPrimary(in Fragment<Token> s)
		{
			CursorForFragment<Token> match_1_1;
			match_1_1 = default(CursorForFragment<Token>);
			var index_1_1 = 0;
			Token segment_2_1 = null;
			ISqlQuery segment_2_2 = null;
			SqlSetQuery tmp_2_1 = null;
			SqlSetQuery tmp1_2_1;
			Fragment<Token> fragment_3_1;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				if (match_1_1.c.MoveNext())
				{
					if (!(match_1_1.c.Value is not null && match_1_1.c.Value.MλMatch<RObjectType>(Tokens._SELECT, this, default(RObjectType))))
					{
						this.MλFailed(match_1_1.c.Value);
					}
					else
					{
						this.MλMatched(match_1_1.c.Value);
						segment_2_1 = match_1_1.c.Value;
						match_1_1.c.Save();
						fragment_3_1 = match_1_1.c.CreateFragment();
						segment_2_2 = this.Select(segment_2_1, in fragment_3_1);
						if (AnyTypeButStructMatchOps.MλIsFail<ISqlQuery>(segment_2_2))
						{
							match_1_1.c.Rollback();
						}
						else
						{
							match_1_1.c.Sync();
							match_1_1.c.Commit();
							// Select returns an ISqlQuery; a result that is not a SqlSetQuery is
							// not returned, and control falls through to the nested alternative.
							tmp1_2_1 = segment_2_2 as SqlSetQuery;
							if (tmp1_2_1 is not null)
							{
								tmp_2_1 = tmp1_2_1;
								match_1_1.c.SyncParent();
								return tmp_2_1;
							}
						}
					}
				}
			}
			match_1_1.c.Reset(index_1_1);
			SqlSetQuery tmp0_2_1 = null;
			SqlSetQuery segment_2_3 = null;
			if (s.MλAlloc(ref match_1_1))
			{
				index_1_1 = match_1_1.c.RootIndex;
				match_1_1.c.Save();
				fragment_3_1 = match_1_1.c.CreateFragment();
				tmp0_2_1 = this.NestedQueryDeepRecursionValidation(in fragment_3_1);
				if (AnyTypeButStructMatchOps.MλIsFail<SqlSetQuery>(tmp0_2_1))
				{
					match_1_1.c.Rollback();
				}
				else
				{
					match_1_1.c.Sync();
					match_1_1.c.Commit();
					segment_2_3 = tmp0_2_1;
					match_1_1.c.SyncParent();
					return segment_2_3;
				}
			}
			match_1_1.c.Reset(index_1_1);
			return null;
		}
    }
}
#pragma warning restore 8600

#pragma warning restore 1591

#pragma warning restore 0219
