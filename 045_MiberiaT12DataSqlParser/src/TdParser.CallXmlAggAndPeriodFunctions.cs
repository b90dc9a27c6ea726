/*
 * Grammar rules for CALL statements, XML functions, XMLAGG with optional ORDER BY and RETURNING,
 * RETURNING SEQUENCE, RDIFF/LDIFF period differences and INTERVAL over such differences. Each rule
 * opens a cursor on its fragment with MλAlloc and records RootIndex as the commit point. It calls
 * Save before each sub-rule on a child fragment. On success it calls Sync, Commit and SyncParent,
 * then builds a node with a Create method. On failure it calls Rollback, and Reset(commit) returns
 * to the recorded point so the next alternative starts from the same token. Choice rules return
 * the first alternative that succeeds, so their order decides the parse.
 */
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Parser
{
	partial class TdParser
	{
		/// <summary>
		/// Tries a routine invocation after the already-consumed CALL token, and falls back to base
		/// recovery when none matches. The result is null only when both the invocation and the
		/// recovery fail.
		/// </summary>
		protected override SqlCall CallStatement(Token call, in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			SqlRoutineInvocation invocation = null;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				// Records the root index so that Reset below can return here if the invocation
				// does not match.
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				invocation = RoutineInvocation(ref fragment);
				if (invocation.MλIsFail<SqlRoutineInvocation>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// SyncParent runs only on success, so the parent fragment advances past the
					// invocation only when a CallStatement node is built.
					cursor.c.SyncParent();
					return CreateCallStatement(call, invocation);
				}
			}
			cursor.c.Reset(commit);
			// Unsafe.AsRef turns the readonly `in` parameter into the `ref` that TryRecover takes,
			// without copying the fragment. CallRecovery and SqlCall.Factory are handed to the
			// base recovery. Its result is returned only when it is not a fail marker.
			SqlCall recovered = base.TryRecover<SqlCall>(call, ref Unsafe.AsRef(in s), CallRecovery, SqlCall.Factory);
			if (!recovered.MλIsFail<SqlCall>())
			{
				return recovered;
			}
			return null;
		}

		/// <summary>
		/// Ordered choice over XML function forms: XMLAGG, XMLSERIALIZE, XMLELEMENT, XMLFOREST,
		/// XMLPARSE, XMLVALIDATE, the common XML functions, then the XML table function. The first
		/// form that succeeds is returned, so a later form is tried only after every earlier one
		/// has failed. Each failed attempt ends with Reset(commit) so the next one starts from the
		/// same token. Null is returned when no form matches.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr XmlFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			Fragment<Token> fragment;

			SqlExpr aggregate = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				aggregate = XmlAgg(in fragment);
				if (aggregate.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return aggregate;
				}
			}
			cursor.c.Reset(commit);

			TdXmlSerialize serialize = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				serialize = XmlSerialize(in fragment);
				if (serialize.MλIsFail<TdXmlSerialize>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return serialize;
				}
			}
			cursor.c.Reset(commit);

			TdXmlElement element = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				element = XmlElement(in fragment);
				if (element.MλIsFail<TdXmlElement>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return element;
				}
			}
			cursor.c.Reset(commit);

			TdXmlForest forest = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				forest = XmlForest(in fragment);
				if (forest.MλIsFail<TdXmlForest>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return forest;
				}
			}
			cursor.c.Reset(commit);

			TdXmlParse parse = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parse = XmlParse(in fragment);
				if (parse.MλIsFail<TdXmlParse>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return parse;
				}
			}
			cursor.c.Reset(commit);

			TdXmlValidate validate = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				validate = XmlValidate(in fragment);
				if (validate.MλIsFail<TdXmlValidate>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return validate;
				}
			}
			cursor.c.Reset(commit);

			SqlExpr common = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				common = XmlCommonFunctions(in fragment);
				if (common.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return common;
				}
			}
			cursor.c.Reset(commit);

			SqlXmlTableFunction table = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// XmlTableFunction is the only alternative here that takes its fragment by ref
				// rather than by in.
				table = XmlTableFunction(ref fragment);
				if (table.MλIsFail<SqlXmlTableFunction>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return table;
				}
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// Parses XMLAGG ( expression [ORDER BY ...] [RETURNING ...] ). The two optional clauses
		/// are explored by backtracking. Bit 2 of backtrackFlags marks that the "no ORDER BY"
		/// branch has been tried, and bit 1 marks the same for "no RETURNING". The search order is
		/// ORDER BY with RETURNING, ORDER BY alone, then RETURNING alone, then neither. A branch is
		/// accepted only when a closing parenthesis follows it.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr XmlAgg(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			uint backtrackFlags = 0u;
			int commit = 0;
			Token xmlagg = null;
			Token lpar = null;
			SqlExpr value = null;
			SqlOrderBy orderBy = null;
			SqlReturning returning = null;
			Token rpar = null;
			// The saved copies let a backtrack restore the clause value from before the abandoned
			// attempt, which is null at the first attempt.
			SqlReturning savedReturning = returning;
			SqlOrderBy savedOrderBy = orderBy;
			Fragment<Token> fragment;
			// enterReturning false means the ORDER BY attempt failed, so the first loop pass skips
			// RETURNING and goes straight to the "no ORDER BY" branch. attemptReturning false
			// makes one pass look for the close without trying RETURNING first.
			bool enterReturning = true;
			bool attemptReturning = true;

			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				bool prefixMatched = false;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._XMLAGG, this, default))
					{
						this.MλMatched(cursor.c.Value);
						xmlagg = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
							{
								this.MλMatched(cursor.c.Value);
								lpar = cursor.c.Value;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								SqlExpr expression = Expression(ref fragment);
								if (expression.MλIsFail<SqlExpr>())
									cursor.c.Rollback();
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									value = expression;
									prefixMatched = true;
								}
							}
							else
								this.MλFailed(cursor.c.Value);
						}
					}
					else
						this.MλFailed(cursor.c.Value);
				}
				// XMLAGG, the opening parenthesis and the value expression are all required.
				// Missing any of them ends the rule with a reset and null, and no optional clause
				// is tried.
				if (!prefixMatched)
				{
					cursor.c.Reset(commit);
					return null;
				}

				// The first Save marks the point before ORDER BY that the later Restore on bit 2
				// returns to. The second Save brackets the OrderBy sub-rule itself.
				cursor.c.Save();
				// Clearing bit 2 allows exactly one later retry of this position without ORDER BY.
				backtrackFlags &= ~2u;
				savedOrderBy = orderBy;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlOrderBy order = OrderBy(ref fragment);
				if (order.MλIsFail<SqlOrderBy>())
				{
					cursor.c.Rollback();
					// Example: for XMLAGG(x RETURNING SEQUENCE), OrderBy fails at RETURNING. The
					// first loop pass then sets bit 2 and restores. The second pass matches
					// RETURNING SEQUENCE and the closing parenthesis, and builds the node with a
					// null orderBy.
					enterReturning = false;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					orderBy = order;
				}
			}
			else
			{
				attemptReturning = false;
			}

			while (true)
			{
				if (enterReturning)
				{
					// matchClose stays false when Returning fails, so the close is not checked
					// right away. The bit 1 branch below first restores to before RETURNING and
					// then checks the close without it.
					bool matchClose = false;
					if (attemptReturning)
					{
						cursor.c.Save();
						backtrackFlags &= ~1u;
						savedReturning = returning;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						SqlReturning ret = Returning(in fragment);
						if (ret.MλIsFail<SqlReturning>())
							cursor.c.Rollback();
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							returning = ret;
							matchClose = true;
						}
					}
					// Set to true here so that every later pass, such as the retry after dropping
					// ORDER BY, tries RETURNING again.
					attemptReturning = true;

					while (true)
					{
						if (matchClose && cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
							{
								this.MλMatched(cursor.c.Value);
								rpar = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateXmlAgg(xmlagg, lpar, value, orderBy, returning, rpar);
							}
							this.MλFailed(cursor.c.Value);
						}
						// Each RETURNING attempt gets one fallback: restore to before RETURNING,
						// clear returning to its saved value and look for the close directly.
						// After that the inner loop gives up.
						if ((backtrackFlags & 1u) == 0u)
						{
							backtrackFlags |= 1u;
							cursor.c.Restore();
							returning = savedReturning;
							matchClose = true;
							continue;
						}
						cursor.c.Rollback();
						break;
					}
				}
				// Once both RETURNING variants have failed, the whole RETURNING search is repeated
				// without ORDER BY. This happens only once, because bit 2 is then set and the next
				// failure breaks out to the reset and null.
				if ((backtrackFlags & 2u) == 0u)
				{
					backtrackFlags |= 2u;
					cursor.c.Restore();
					orderBy = savedOrderBy;
					enterReturning = true;
					continue;
				}
				cursor.c.Rollback();
				break;
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// Tries the two-token form RETURNING SEQUENCE first. When the second token is not
		/// SEQUENCE, or RETURNING is absent, it resets and defers to the base Returning rule on the
		/// same fragment. That fragment is passed by ref through Unsafe.AsRef.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlReturning Returning(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			Token returning = null;
			Token sequence = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RETURNING, this, default))
					{
						this.MλMatched(cursor.c.Value);
						returning = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SEQUENCE, this, default))
							{
								this.MλMatched(cursor.c.Value);
								sequence = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateReturningSequence(returning, sequence);
							}
							this.MλFailed(cursor.c.Value);
						}
					}
					else
						this.MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(commit);
			return base.Returning(ref Unsafe.AsRef(in s));
		}

		/// <summary>
		/// Parses period-variable RDIFF|LDIFF period-variable. All three parts are required in this
		/// order. A failure at any step resets to the commit point and returns null, so nothing is
		/// consumed.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdPeriodDiffFunctionExpr PeriodRdiffFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			SqlExpr left = null;
			TdRdiffLdiffKeyword keyword = null;
			SqlExpr right = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				left = PeriodVariableExpr(in fragment);
				if (left.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					keyword = RdiffLdiffKeyword(in fragment);
					if (keyword.MλIsFail<TdRdiffLdiffKeyword>())
						cursor.c.Rollback();
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						right = PeriodVariableExpr(in fragment);
						if (right.MλIsFail<SqlExpr>())
							cursor.c.Rollback();
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return CreatePeriodDiffFunctionExpr(left, keyword, right);
						}
					}
				}
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// A period variable is a period function expression or, failing that, a qualified name.
		/// The function form is tried first, so input matching both is parsed as a function.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr PeriodVariableExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			Fragment<Token> fragment;

			SqlExpr function = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				function = PeriodFunctionExpr(in fragment);
				if (function.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return function;
				}
			}
			cursor.c.Reset(commit);

			SqlExpr name = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				name = QualifiedNameExpr(ref fragment);
				if (name.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return name;
				}
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// Matches a single RDIFF or LDIFF token. Each check resets to the commit point before the
		/// next, so LDIFF is read from the same position as RDIFF. Null is returned when the token
		/// is neither.
		/// </summary>
		protected virtual Miberia.T12Data.Sql.Ast.TdRdiffLdiffKeyword RdiffLdiffKeyword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;

			Token rdiff = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RDIFF, this, default))
					{
						this.MλMatched(cursor.c.Value);
						rdiff = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateRdiff(rdiff);
					}
					this.MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(commit);

			Token ldiff = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LDIFF, this, default))
					{
						this.MλMatched(cursor.c.Value);
						ldiff = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateLdiff(ldiff);
					}
					this.MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// Parses INTERVAL ( period-expression ) qualifier, where the interval qualifier after the
		/// parenthesis is required. A failure anywhere, including a missing qualifier, resets and
		/// returns null.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlIntervalExpr IntervalExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			Token interval = null;
			Token lpar = null;
			SqlExpr period = null;
			Token rpar = null;
			SqlIntervalQualifier qualifier = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTERVAL, this, default))
					{
						this.MλMatched(cursor.c.Value);
						interval = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
							{
								this.MλMatched(cursor.c.Value);
								lpar = cursor.c.Value;
								cursor.c.Save();
								Fragment<Token> fragment = cursor.c.CreateFragment();
								period = IntervalPeriodFunctionExpression(in fragment);
								if (period.MλIsFail<SqlExpr>())
									cursor.c.Rollback();
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									if (cursor.c.MoveNext())
									{
										if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
										{
											this.MλMatched(cursor.c.Value);
											rpar = cursor.c.Value;
											cursor.c.Save();
											fragment = cursor.c.CreateFragment();
											qualifier = IntervalQualifier(ref fragment);
											if (qualifier.MλIsFail<SqlIntervalQualifier>())
												cursor.c.Rollback();
											else
											{
												cursor.c.Sync();
												cursor.c.Commit();
												cursor.c.SyncParent();
												return CreateIntervalExpr(interval, lpar, period, rpar, qualifier);
											}
										}
										else
											this.MλFailed(cursor.c.Value);
									}
								}
							}
							else
								this.MλFailed(cursor.c.Value);
						}
					}
					else
						this.MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(commit);
			return null;
		}

		/// <summary>
		/// Prefers a period difference (a RDIFF b or a LDIFF b) and falls back to any general
		/// Expression only when that fails. So a difference is chosen whenever it matches, even if
		/// Expression could also parse the same tokens.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr IntervalPeriodFunctionExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int commit = 0;
			Fragment<Token> fragment;

			TdPeriodDiffFunctionExpr diff = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				diff = PeriodRdiffFunction(in fragment);
				if (diff.MλIsFail<TdPeriodDiffFunctionExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					SqlExpr result = diff;
					// A difference that is not a fail marker but is null is not returned. Control
					// falls through to the reset and then to the general Expression alternative.
					if (result != null)
					{
						cursor.c.SyncParent();
						return result;
					}
				}
			}
			cursor.c.Reset(commit);

			SqlExpr expression = null;
			if (s.MλAlloc(ref cursor))
			{
				commit = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				expression = Expression(ref fragment);
				if (expression.MλIsFail<SqlExpr>())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return expression;
				}
			}
			cursor.c.Reset(commit);
			return null;
		}
	}
}
