/*
 * Parses a parenthesised data-deletion option list: a FILTER_COLUMN = name option, then
 * comma-separated RETENTION_PERIOD = value options, where a value is INFINITE or a signed number
 * followed by a day, week, month or year unit. Each rule method allocates a cursor over the
 * fragment it is given and records its start position. It then matches tokens in order and passes
 * sub-rules a child fragment between Save and either Rollback on failure or Sync and Commit on
 * success. A rule that succeeds calls SyncParent and builds its node through a Create method. A
 * rule that fails resets the cursor to its recorded start and returns null or an empty Choice.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Transact.Sql.Ast;

using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Requires "(", a filter column option, zero or more ", RETENTION_PERIOD = ..." pairs,
		/// then ")". options holds the filter column first and each retention period after it, and
		/// commas holds the separators. For "( FILTER_COLUMN = c, RETENTION_PERIOD = 30 DAYS )"
		/// options gets two entries and commas one.
		/// </summary>
		protected virtual TSqlDataDeletionBody DataDeletionBody(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);

			var _pos = 0;
			var openParen = default(Token);
			var filterColumn = default(TSqlDataDeletionOption);
			var options = default(IList<TSqlDataDeletionOption>);
			var comma = default(Token);
			var retentionPeriod = default(TSqlDataDeletionOption);
			var commas = default(IList<Token>);
			var closeParen = default(Token);

			// Snapshot of both list lengths and the last comma, taken at the start of each
			// iteration, so a pair that fails partway can be trimmed back to the last complete
			// pair.
			var loopState = default(q<int, int, Token>);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				if (cursors.c.MoveNext())
				{
					if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
					{
						this.MλFailed(cursors.c.Value);
					}
					else
					{
						this.MλMatched(cursors.c.Value);
						openParen = cursors.c.Value;
						cursors.c.Save();
						// The filter column is mandatory; if it fails, control falls through to
						// the reset at the end and the rule returns null.
						filterColumn = DeletionFilterColumn(s: cursors.c.CreateFragment());
						if (FailOps.MλIsFail(filterColumn))
						{
							cursors.c.Rollback();
						}
						else
						{
							cursors.c.Sync(); cursors.c.Commit(); MatcherOps.AddBinding(ref options, filterColumn);

							var endOfInput = false;
							while (true)
							{
								// Each iteration saves first, so leaving the loop by break still
								// leaves a saved point for the Rollback after the loop.
								cursors.c.Save();
								// Running out of tokens sets endOfInput, which skips the trimming;
								// the MoveNext for ")" then also fails and the whole rule returns
								// null.
								if (!cursors.c.MoveNext())
								{
									endOfInput = true;
									break;
								}

								loopState = new q<int, int, Token>(
									commas == null ? 0 : commas.Count,
									options == null ? 0 : options.Count,
									comma);

								if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType)))
								{
									this.MλFailed(cursors.c.Value);
									break;
								}

								this.MλMatched(cursors.c.Value);
								comma = cursors.c.Value;

								cursors.c.Save();

								// A comma not followed by a valid retention period ends the loop,
								// and that comma is dropped because loopState restores the
								// previous one.
								retentionPeriod = DeletionRetentionPeriod(s: cursors.c.CreateFragment());
								if (FailOps.MλIsFail(retentionPeriod))
								{
									cursors.c.Rollback();
									break;
								}

								cursors.c.Sync(); cursors.c.Commit(); MatcherOps.AddBinding(ref options, retentionPeriod);

								if (FailOps.MλIsFail(comma))
									break;

								MatcherOps.AddBinding(ref commas, comma);
								cursors.c.Commit();
							}

							// Trims both lists to the snapshot and restores comma, discarding
							// anything the last, unfinished iteration left behind.
							if (!endOfInput)
							{
								MatcherOps.SetLength(commas, loopState.commas);
								MatcherOps.SetLength(options, loopState.options);
								comma = loopState.comma;
							}

							// Returns the cursor to the last saved point, so the token that
							// stopped the loop is read again below as the closing parenthesis.
							cursors.c.Rollback();

							if (cursors.c.MoveNext())
							{
								if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
								{
									this.MλFailed(cursors.c.Value);
								}
								else
								{
									this.MλMatched(cursors.c.Value);
									closeParen = cursors.c.Value;
									cursors.c.SyncParent();
									return CreateDataDeletionBody(openParen, options, commas, closeParen);
								}
							}
						}
					}
				}
			}
			// Every failure path ends here: the cursor goes back to the rule's start and null
			// tells the caller nothing matched.
			cursors.c.Reset(_pos);
			return null;
		}

		/// <summary>
		/// Matches FILTER_COLUMN, "=", then a name parsed by Name on a child fragment; if any of
		/// the three is missing it resets and returns null.
		/// </summary>
		protected virtual TSqlDataDeletionOption DeletionFilterColumn(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);

			var _pos = 0;
			var keyword = default(Token);
			var equals = default(Token);
			var nameResult = default(SqlName);
			var columnName = default(SqlName);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				if (cursors.c.MoveNext())
				{
					if (cursors.c.Value == null || !cursors.c.Value.MλMatch(Tokens._FILTER_COLUMN, this, default(RObjectType)))
					{
						this.MλFailed(cursors.c.Value);
					}
					else
					{
						this.MλMatched(cursors.c.Value);
						keyword = cursors.c.Value;
						if (cursors.c.MoveNext())
						{
							if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
							{
								this.MλFailed(cursors.c.Value);
							}
							else
							{
								this.MλMatched(cursors.c.Value);
								equals = cursors.c.Value;
								cursors.c.Save();

								var fragment = cursors.c.CreateFragment();
								nameResult = Name(ref fragment);

								if (FailOps.MλIsFail(nameResult))
								{
									cursors.c.Rollback();
								}
								else
								{
									cursors.c.Sync(); cursors.c.Commit(); columnName = nameResult;

									cursors.c.SyncParent();
									return CreateDeletionFilterColumn(keyword, equals, columnName);
								}
							}
						}
					}
				}
			}
			cursors.c.Reset(_pos);
			return null;
		}

		/// <summary>
		/// Matches RETENTION_PERIOD, "=", then a value from InfiniteOrRetentionValue parsed on a
		/// child fragment.
		/// </summary>
		protected virtual TSqlDataDeletionOption DeletionRetentionPeriod(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);

			var _pos = 0;
			var keyword = default(Token);
			var equals = default(Token);
			var valueResult = default(Choice<TSqlKeyword, TSqlRetentionValue>);
			var value = default(Choice<TSqlKeyword, TSqlRetentionValue>);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				if (cursors.c.MoveNext())
				{
					if (cursors.c.Value == null || !cursors.c.Value.MλMatch(Tokens._RETENTION_PERIOD, this, default(RObjectType)))
					{
						this.MλFailed(cursors.c.Value);
					}
					else
					{
						this.MλMatched(cursors.c.Value);
						keyword = cursors.c.Value;
						if (cursors.c.MoveNext())
						{
							if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
							{
								this.MλFailed(cursors.c.Value);
							}
							else
							{
								this.MλMatched(cursors.c.Value);
								equals = cursors.c.Value;
								cursors.c.Save();

								valueResult = InfiniteOrRetentionValue(s: cursors.c.CreateFragment());

								if (FailOps.MλIsFail(valueResult))
								{
									cursors.c.Rollback();
								}
								else
								{
									cursors.c.Sync(); cursors.c.Commit(); value = valueResult;

									// An empty Choice, with neither alternative set, is rejected
									// here, so the rule also fails when InfiniteOrRetentionValue
									// returns its default.
									if (value.HasValue1 || value.HasValue2)
									{
										cursors.c.SyncParent();
										return CreateDeletionRetentionPeriod(keyword, equals, value);
									}
								}
							}
						}
					}
				}
			}
			cursors.c.Reset(_pos);
			return null;
		}

		/// <summary>
		/// Ordered choice: INFINITE is tried first, and RetentionValue is tried from the same start
		/// only if that fails. When both fail, the default Choice holding neither alternative is
		/// returned rather than null.
		/// </summary>
		protected virtual Choice<TSqlKeyword, TSqlRetentionValue> InfiniteOrRetentionValue(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);

			var _pos = 0;
			var infiniteToken = default(Token);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				if (cursors.c.MoveNext())
				{
					if (cursors.c.Value == null || !cursors.c.Value.MλMatch(Tokens._INFINITE, this, default(RObjectType)))
					{
						this.MλFailed(cursors.c.Value);
					}
					else
					{
						this.MλMatched(cursors.c.Value);
						infiniteToken = cursors.c.Value;

						cursors.c.SyncParent();
						return InfiniteKeyword(infiniteToken);
					}
				}
			}
			// Resets to the start so the second alternative sees the same first token the INFINITE
			// test already consumed.
			cursors.c.Reset(_pos);

			var valueResult = default(TSqlRetentionValue);
			var value = default(TSqlRetentionValue);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				cursors.c.Save();

				valueResult = RetentionValue(s: cursors.c.CreateFragment());

				if (FailOps.MλIsFail(valueResult))
				{
					cursors.c.Rollback();
				}
				else
				{
					cursors.c.Sync(); cursors.c.Commit(); value = valueResult;

					cursors.c.SyncParent();
					// value becomes the second alternative of the Choice on return.
					return value;
				}
			}
			cursors.c.Reset(_pos);
			return default(Choice<TSqlKeyword, TSqlRetentionValue>);
		}

		/// <summary>
		/// Matches name = expression, with Name and Expression each parsed on a child fragment. If
		/// the name, the "=" or the expression is missing, it resets and returns null.
		/// </summary>
		protected virtual TSqlKeywordEqualsExpr KeywordEqualsExpr(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);

			var _pos = 0;
			var nameResult = default(SqlName);
			var name = default(SqlName);
			var equals = default(Token);
			var exprResult = default(SqlExpr);
			var expr = default(SqlExpr);

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;
				cursors.c.Save();

				var fragment = cursors.c.CreateFragment();
				nameResult = Name(ref fragment);

				if (FailOps.MλIsFail(nameResult))
				{
					cursors.c.Rollback();
				}
				else
				{
					cursors.c.Sync(); cursors.c.Commit(); name = nameResult;
					if (cursors.c.MoveNext())
					{
						if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType)))
						{
							this.MλFailed(cursors.c.Value);
						}
						else
						{
							this.MλMatched(cursors.c.Value);
							equals = cursors.c.Value;
							cursors.c.Save();

							fragment = cursors.c.CreateFragment();
							exprResult = Expression(ref fragment);

							if (FailOps.MλIsFail(exprResult))
							{
								cursors.c.Rollback();
							}
							else
							{
								cursors.c.Sync(); cursors.c.Commit(); expr = exprResult;

								cursors.c.SyncParent();
								return CreateKeywordEqualsExpr(name, equals, expr);
							}
						}
					}
				}
			}
			cursors.c.Reset(_pos);
			return null;
		}

		/// <summary>
		/// Matches a signed numeric literal followed by exactly one unit keyword; for "30 DAYS" the
		/// number is 30 and unit is the DAYS token, passed to CreateRetentionValue.
		/// </summary>
		protected virtual TSqlRetentionValue RetentionValue(in Fragment<Token> s)
		{
			var cursors = default(CursorForFragment<Token>);
			var features = 0u;

			var _pos = 0;
			var numberResult = default(SqlSignedNumericLiteral);
			var number = default(SqlSignedNumericLiteral);
			var unit = default(Token);
			var unitMatched = false;

			if (s.MλAlloc(ref cursors))
			{
				_pos = cursors.c.RootIndex;

				cursors.c.Save();

				var fragment = cursors.c.CreateFragment();
				numberResult = SignedNumericLiteral(ref fragment);

				if (FailOps.MλIsFail(numberResult))
				{
					cursors.c.Rollback();
					cursors.c.Reset(_pos);
					return null;
				}
				cursors.c.Sync(); cursors.c.Commit(); number = numberResult;

				// A number with nothing after it fails, because a unit is required.
				if (!cursors.c.MoveNext())
				{
					cursors.c.Reset(_pos);
					return null;
				}
				cursors.c.Save();
				// One bit per unit alternative after DAY is cleared here. Each test below sets its
				// bit before it runs, and all of them are skipped once a unit has matched.
				features &= ~1u;
				features &= ~2u;
				features &= ~4u;
				features &= ~8u;
				features &= ~16u;
				features &= ~32u;
				features &= ~64u;

				// Each unit test looks at the same current token without moving the cursor, so DAY
				// through YEARS are alternatives for one position. For "2 WEEK", DAY fails, DAYS
				// fails and sets bit 1, and WEEK sets bit 2 and matches. Every later test is then
				// skipped because unitMatched is true.
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._DAY, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			else
			{
				cursors.c.Restore();
			}

			if (!unitMatched && (features & 1u) == 0u)
			{
				features |= 1u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._DAYS, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 2u) == 0u)
			{
				features |= 2u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._WEEK, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 4u) == 0u)
			{
				features |= 4u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._WEEKS, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 8u) == 0u)
			{
				features |= 8u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._MONTH, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 16u) == 0u)
			{
				features |= 16u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._MONTHS, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 32u) == 0u)
			{
				features |= 32u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._YEAR, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}
			if (!unitMatched && (features & 64u) == 0u)
			{
				features |= 64u;
				if (cursors.c.Value == null || !cursors.c.Value.MλMatch(SqlTokens._YEARS, this, default(RObjectType)))
				{ this.MλFailed(cursors.c.Value); }
				else { this.MλMatched(cursors.c.Value); unitMatched = true; }
			}

			// unit is read from the cursor's current token, which is the token the matching test
			// just accepted.
			if (unitMatched)
			{
				unit = cursors.c.Value;
				cursors.c.SyncParent();
				return CreateRetentionValue(number, unit);
			}

			// No unit matched: undo the save taken before the unit tests, return to the start and
			// report failure with null.
			cursors.c.Rollback();
			cursors.c.Reset(_pos);
			return null;
		}
	}
}
