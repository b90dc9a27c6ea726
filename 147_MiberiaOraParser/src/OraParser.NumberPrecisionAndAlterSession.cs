/*
 * Parses several Oracle grammar pieces over token fragments: a number precision with an optional
 * scale, a precision-or-RANGE choice, a record call, and ALTER SESSION statements.
 * AlterSessionStatement matches ALTER and SESSION and hands the rest to AlterSessionOption. That
 * method tries the SET clause first and the PARALLEL form second. The SET clause then collects one
 * or more expressions through AlterSessionSetClauseOption. On success a rule calls Sync, Commit
 * and SyncParent and builds its node through a Create factory. On failure it resets to the
 * recorded root index and returns null, or a default Choice for the precision-or-range rule.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Tries the two alternatives in order from the same starting point and returns the first
		/// one that does not fail. For example, a leading token that neither precision form accepts
		/// sends the parse on to the RANGE alternative. If both alternatives fail, the result is a
		/// default Choice, not null.
		/// </summary>
		protected virtual Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper> NumberPrecisionOrRangeBounds(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var precision = this.NumberPrecisionWithoutParenthesis(c.c.CreateFragment());
				if (FailTest.MλIsFail(precision))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return precision;
				}
			}
			// Resets to the root index recorded by the first attempt, so the second alternative is
			// allocated from the same position.
			c.c.Reset(rootIndex);
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var rangeBounds = this.PlRangeBoundsClauseLowerUpper(c.c.CreateFragment());
				if (FailTest.MλIsFail(rangeBounds))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rangeBounds;
				}
			}
			c.c.Reset(rootIndex);
			return default(Choice<OraNumberPrecisionWithoutParenthesis, OraPlRangeBoundsClauseLowerUpper>);
		}

		/// <summary>
		/// Accepts a precision token, either TIMES or INTCON, optionally followed by a comma and a
		/// scale token, again TIMES or INTCON. For example, tokens `10 , 2` give precision, comma
		/// and scale. Tokens `10 , X` give only the precision, because a comma without a valid
		/// scale is dropped.
		/// </summary>
		protected virtual OraNumberPrecisionWithoutParenthesis NumberPrecisionWithoutParenthesis(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			Token precision = null;
			Token comma = null;
			Token scale = null;
			// When the fragment cannot be allocated, only a lone integer is accepted, and it is
			// stored as the precision while comma and scale stay null.
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				c.c.Restore();
				if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)) ?? false)
				{
					this.MλMatched(c.c.Value);
					precision = c.c.Value;
					c.c.SyncParent();
					return CreateNumberPrecisionWithoutParenthesis(precision, comma, scale);
				}
				this.MλFailed(c.c.Value);
				c.c.Rollback();
				c.c.Restore();
				return null;
			}
			var rootIndex = c.c.RootIndex;
			// An empty fragment has no token to read, so the rule fails at once.
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Save();
			// The TIMES form is tried first and INTCON second. If neither matches, the rule rolls
			// back and resets, and no node is built.
			if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType)) ?? false)
				this.MλMatched(c.c.Value);
			else
			{
				this.MλFailed(c.c.Value);
				if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)) ?? false)
					this.MλMatched(c.c.Value);
				else
				{
					this.MλFailed(c.c.Value);
					c.c.Rollback();
					c.c.Reset(rootIndex);
					return null;
				}
			}
			// The precision is whichever of the two tokens matched.
			precision = c.c.Value;
			// Saves before the optional comma-and-scale tail, so the tail can be undone without
			// losing the precision.
			c.c.Save();
			// No token after the precision means a precision-only result.
			if (!c.c.MoveNext())
				c.c.Restore();
			else
			{
				var scaleMatched = false;
				if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default(RObjectType)) ?? false))
					this.MλFailed(c.c.Value);
				else
				{
					this.MλMatched(c.c.Value);
					comma = c.c.Value;
					if (c.c.MoveNext())
					{
						c.c.Save();
						if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType)) ?? false)
						{
							this.MλMatched(c.c.Value);
							scaleMatched = true;
						}
						else
						{
							this.MλFailed(c.c.Value);
							if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)) ?? false)
							{
								this.MλMatched(c.c.Value);
								scaleMatched = true;
							}
							else
							{
								this.MλFailed(c.c.Value);
								c.c.Rollback();
							}
						}
						if (scaleMatched)
							scale = c.c.Value;
					}
				}
				// This covers three cases: no comma, nothing after the comma, or a scale that is
				// neither TIMES nor INTCON. In each case the comma is cleared, so a result never
				// carries a comma without a scale.
				if (!scaleMatched)
				{
					c.c.Restore();
					comma = null;
				}
			}
			c.c.SyncParent();
			return CreateNumberPrecisionWithoutParenthesis(precision, comma, scale);
		}

		/// <summary>
		/// Requires a RANGE token and then a bounds clause parsed from the remaining fragment. Both
		/// are passed to the factory. A missing RANGE or a failed bounds clause leads to the reset
		/// and null at the end.
		/// </summary>
		protected virtual OraPlRangeBoundsClauseLowerUpper PlRangeBoundsClauseLowerUpper(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			Token rangeToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._RANGE, this, default(RObjectType)) ?? false))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						rangeToken = c.c.Value;
						c.c.Save();
						var bounds = this.PlBoundsClauseLowerUpper(c.c.CreateFragment());
						if (FailTest.MλIsFail(bounds))
							c.c.Rollback();
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreatePlRangeBoundsClauseLowerUpper(rangeToken, bounds);
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses a full expression and keeps it only when it is a SqlDirectInvocation. Any other
		/// expression kind, even one that parsed and committed, ends at the reset and null below.
		/// </summary>
		protected virtual OraPlRecordCall PlRecordCall(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				// Expression takes its fragment by ref, unlike the other sub-rules, which receive
				// a fresh fragment by in.
				var expression = this.Expression(ref fragment);
				if (FailTest.MλIsFail(expression))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					var invocation = expression as SqlDirectInvocation;
					if (invocation != null)
					{
						c.c.SyncParent();
						return CreateRecordCall(invocation);
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches ALTER, then SESSION, then an option, in that fixed order. Failure at any step
		/// falls through to the reset, and no partial statement is built.
		/// </summary>
		protected virtual OraAlterSessionStatement AlterSessionStatement(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			Token alterToken = null;
			Token sessionToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default(RObjectType)) ?? false))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						alterToken = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._SESSION, this, default(RObjectType)) ?? false))
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								sessionToken = c.c.Value;
								c.c.Save();
								var option = this.AlterSessionOption(c.c.CreateFragment());
								if (FailTest.MλIsFail(option))
									c.c.Rollback();
								else
								{
									c.c.Sync();
									c.c.Commit();
									c.c.SyncParent();
									return CreateAlterSessionStatement(alterToken, sessionToken, option);
								}
							}
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// The SET clause is tried before the PARALLEL form, and the first one that does not fail
		/// is returned.
		/// </summary>
		protected virtual OraAlterSessionOption AlterSessionOption(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var setClause = this.AlterSessionSetClause(c.c.CreateFragment());
				if (FailTest.MλIsFail(setClause))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return setClause;
				}
			}
			c.c.Reset(rootIndex);
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var parallel = this.AlterSessionParallel(c.c.CreateFragment());
				if (FailTest.MλIsFail(parallel))
					c.c.Rollback();
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return parallel;
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Accepts a directive (ENABLE, DISABLE or FORCE), PARALLEL and a scope (DML, DDL or
		/// QUERY). Two tokens may follow: an optional second PARALLEL and an optional INTCON
		/// degree. For example, `ENABLE PARALLEL DML` fills the directive, the first PARALLEL and
		/// the scope and leaves the last two null. `FORCE PARALLEL QUERY PARALLEL 4` fills all
		/// five.
		/// </summary>
		protected virtual OraAlterSessionParallel AlterSessionParallel(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			Token directive = null;
			Token parallelToken = null;
			Token scope = null;
			Token secondParallelToken = null;
			Token degree = null;
			// No root index has been read at this point, so the rule restores and returns without
			// a reset.
			if (!s.MλAlloc(ref c))
			{
				c.c.Restore();
				return null;
			}
			var rootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Save();
			// Each directive kind is tested against the current token. A kind that does not match
			// logs a failure and moves to the next kind. If a kind matches but a later step fails,
			// the Restore at the end of the iteration returns the position before the next kind is
			// tried.
			foreach (var directiveKind in new[] { AnsiTokens._ENABLE, AnsiTokens._DISABLE, AnsiTokens._FORCE })
			{
				if (!(c.c.Value?.MλMatch<RObjectType>(directiveKind, this, default(RObjectType)) ?? false))
				{
					this.MλFailed(c.c.Value);
					continue;
				}
				this.MλMatched(c.c.Value);
				directive = c.c.Value;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PARALLEL, this, default(RObjectType)) ?? false))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						parallelToken = c.c.Value;
						if (c.c.MoveNext())
						{
							c.c.Save();
							var scopeMatched = false;
							// DML and DDL come from the parser's own Tokens class, while QUERY
							// comes from AnsiTokens. MλMatched is called once after any scope
							// matches, not inside each branch.
							if (c.c.Value?.MλMatch<RObjectType>(Tokens._DML, this, default(RObjectType)) ?? false)
								scopeMatched = true;
							else
							{
								this.MλFailed(c.c.Value);
								if (c.c.Value?.MλMatch<RObjectType>(Tokens._DDL, this, default(RObjectType)) ?? false)
									scopeMatched = true;
								else
								{
									this.MλFailed(c.c.Value);
									if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._QUERY, this, default(RObjectType)) ?? false)
										scopeMatched = true;
									else
										this.MλFailed(c.c.Value);
								}
							}
							if (scopeMatched)
							{
								this.MλMatched(c.c.Value);
								scope = c.c.Value;
								// Saves before the optional second PARALLEL. A different token can
								// then be restored and is still available for the degree check.
								c.c.Save();
								if (c.c.MoveNext())
								{
									if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PARALLEL, this, default(RObjectType)) ?? false)
									{
										this.MλMatched(c.c.Value);
										secondParallelToken = c.c.Value;
									}
									else
									{
										this.MλFailed(c.c.Value);
										c.c.Restore();
									}
								}
								// An integer literal that follows is taken as the degree; any other
								// token is not consumed, and the degree stays null.
								c.c.Save();
								if (c.c.MoveNext())
								{
									if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)) ?? false)
									{
										this.MλMatched(c.c.Value);
										degree = c.c.Value;
									}
									else
									{
										this.MλFailed(c.c.Value);
										c.c.Restore();
									}
								}
								c.c.SyncParent();
								return CreateAlterSessionParallel(directive, parallelToken, scope, secondParallelToken, degree);
							}
							// With no scope, the Save taken before the scope check is rolled back,
							// and the loop goes on to the next directive kind.
							c.c.Rollback();
						}
					}
				}
				c.c.Restore();
			}
			// Reached after all three directive kinds have been tried without building a node.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches SET and then a non-empty expression list. The SET token and the option node go
		/// to CreateAlterSessionSetClauseOption.
		/// </summary>
		protected virtual OraAlterSessionSetClause AlterSessionSetClause(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			Token setToken = null;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value?.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType)) ?? false))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						setToken = c.c.Value;
						c.c.Save();
						var option = this.AlterSessionSetClauseOption(c.c.CreateFragment());
						if (FailTest.MλIsFail(option))
							c.c.Rollback();
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateAlterSessionSetClauseOption(setToken, option);
						}
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses expressions back to back, with no separator consumed here, until Expression
		/// fails. Each one is added to the list through AddBinding. For example, three successive
		/// expressions give a count of 3, which is passed to SetLength. If there are no
		/// expressions, matchedAny stays false and the rule resets and returns null.
		/// </summary>
		protected virtual OraAlterSessionSetClauseOption AlterSessionSetClauseOption(in Fragment<Token> s)
		{
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			var rootIndex = 0;
			var matchedAny = false;
			var expressions = default(IList<SqlExpr>);
			var count = 0;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// The loop ends only when an expression fails to parse. That attempt's Save is
				// rolled back before the break, so the failed tail is not consumed.
				while (true)
				{
					c.c.Save();
					var fragment = c.c.CreateFragment();
					var expression = this.Expression(ref fragment);
					if (FailTest.MλIsFail(expression))
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref expressions, expression);
					matchedAny = true;
					// Records the list length after each addition. The list starts as default, so
					// the null check covers the case where AddBinding leaves it unset.
					count = expressions == null ? 0 : expressions.Count;
				}
				if (matchedAny)
				{
					Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlExpr>(expressions, count);
					c.c.SyncParent();
					return CreateParameterAssignOption(expressions);
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
