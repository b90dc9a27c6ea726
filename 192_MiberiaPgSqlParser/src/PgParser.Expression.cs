using System.Collections.Generic;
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

public partial class PgParser
{
	/// <summary>
	/// Parses a return value statement.
	/// </summary>
	/// <param name="s">The token fragment to parse</param>
	/// <returns>An ISqlReturnValue representing the parsed return statement</returns>
	/// <remarks>
	/// <para>
	/// This method attempts to parse different types of return value expressions:
	/// 1. RETURN NEXT expression
	/// 2. RETURN QUERY statement
	/// 3. RETURN QUERY EXECUTE command
	/// 4. General expression with optional AS clause
	/// </para>
	/// <para>
	/// Each alternative is attempted in order, with fallback to the next alternative if parsing fails.
	/// </para>
	/// </remarks>
	protected override ISqlReturnValue ReturnValue(in Fragment<Token> s)
	{
		// Alternatives are tried in a fixed order and the first success wins, so the more specific
		// forms must come before the general expression. Otherwise a bare expression would consume
		// input meant for RETURN NEXT or RETURN QUERY.
		int iγ = 0;
		ISqlReturnValue Pγ1γ = default;
		ISqlReturnValue Pγ2γ = default;
		CursorForFragment<Token> cγ;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			// The cursor position is saved before each alternative. A failed attempt rolls back,
			// so the next alternative starts from the same token.
			cγ.c.Save();
			var pγ = this; 
			var fγ = cγ.c.CreateFragment();
			Pγ1γ = pγ.ReturnNextExpression(fγ);
			if (Pγ1γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				// On success the sub-fragment's consumed position is synced back and the saved
				// state is committed before returning.
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ2γ = (Pγ1γ);
				goto L0;
			}
		}
		// Resetting to the root index discards anything the failed alternative consumed, so the
		// QUERY attempt below sees the original tokens.
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return Pγ2γ;
		L1:
		ISqlReturnValue Pγ3γ = default;
		ISqlReturnValue Pγ4γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this; 
			var fγ = cγ.c.CreateFragment();
			// RETURN QUERY is tried before RETURN QUERY EXECUTE. When EXECUTE follows QUERY, the
			// SubQuery parse is expected to fail on it, and control falls through to the next
			// alternative.
			Pγ3γ = pγ.ReturnQuery(fγ);
			if (Pγ3γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ4γ = (Pγ3γ);
				goto L2;
			}
		}
		cγ.c.Reset(iγ);
		goto L3;
		L2:
		cγ.c.SyncParent();
		return Pγ4γ;
		L3:
		ISqlReturnValue Pγ5γ = default;
		ISqlReturnValue Pγ6γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this; 
			var fγ = cγ.c.CreateFragment();
			Pγ5γ = pγ.ReturnExecuteCommand(fγ);
			if (Pγ5γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ6γ = (Pγ5γ);
				goto L4;
			}
		}
		cγ.c.Reset(iγ);
		goto L5;
		L4:
		cγ.c.SyncParent();
		return Pγ6γ;
		L5:
		SqlExpr Pγ7γ = default;
		SqlExpr Pγ8γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			cγ.c.Save();
			var pγ = this; 
			var fγ = cγ.c.CreateFragment();
			// This is the last resort. It takes any expression with an optional AS clause, and
			// false is passed through unchanged as the second argument.
			Pγ7γ = pγ.ExpressionWithOptionalAsClause(ref fγ, false);
			if (Pγ7γ.MλIsFail())
			{
				cγ.c.Rollback();
			}
			else
			{
				cγ.c.Sync();
				cγ.c.Commit();
				Pγ8γ = (Pγ7γ);
				goto L6;
			}
		}
		cγ.c.Reset(iγ);
		goto L7;
		L6:
		cγ.c.SyncParent();
		return Pγ8γ;
		// When every alternative fails, default is returned, and callers treat it as a parse
		// failure.
		L7:
		return default;
	}

	/// <summary>
	/// Parses a return next expression.
	/// </summary>
	/// <param name="s">The token fragment to parse</param>
	/// <returns>An ISqlReturnValue representing the parsed return next statement, or null if parsing fails</returns>
	/// <remarks>
	/// <para>
	/// This method parses the PostgreSQL RETURN NEXT syntax, which is used in set-returning functions
	/// to return one row at a time.
	/// </para>
	/// <para>
	/// Example syntax: <c>RETURN NEXT expression</c>
	/// </para>
	/// <para>
	/// The method first matches the NEXT token, then parses the expression that follows,
	/// creating an ISqlReturnValue object with the next expression.
	/// </para>
	/// </remarks>
	protected virtual ISqlReturnValue ReturnNextExpression(in Fragment<Token> s)
	{
		CursorForFragment<Token> cγ;
		int iγ = 0;
		Token vγ2γ = default;
		SqlExpr Pγ1γ = default;
		SqlExpr Pγ3γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			// The first token must be NEXT. An empty fragment or any other token fails without
			// consuming input.
			if (cγ.c.MoveNext())
			{
				if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._NEXT, this, default(RObjectType)))
				{
					MλMatched(cγ.c.Value);
					vγ2γ = (cγ.c.Value);
					cγ.c.Save();
					var pγ = this;
					var fγ = cγ.c.CreateFragment();
					Pγ1γ = pγ.Expression(ref fγ);
					if (Pγ1γ.MλIsFail())
					{
						cγ.c.Rollback();
					}
					else
					{
						cγ.c.Sync();
						cγ.c.Commit();
						Pγ3γ = (Pγ1γ);
						goto L0;
					}
				}
				else
				{
					MλFailed(cγ.c.Value);
				}
			}
		}
		// Reached when NEXT is absent or the expression after it fails; the cursor returns to
		// where this rule began.
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		// The NEXT token is kept with the expression so the node can carry its source position.
		return CreateReturnNextExpression(vγ2γ, Pγ3γ);
		L1:
		return default;
	}

	/// <summary>
	/// Parses a return query statement.
	/// </summary>
	/// <param name="s">The token fragment to parse</param>
	/// <returns>An ISqlReturnValue representing the parsed return query statement, or null if parsing fails</returns>
	/// <remarks>
	/// <para>
	/// This method parses the PostgreSQL RETURN QUERY syntax, which allows executing a query
	/// and returning its results as the function's return value.
	/// </para>
	/// <para>
	/// Example syntax: <c>RETURN QUERY SELECT * FROM my_table;</c>
	/// </para>
	/// <para>
	/// The method first matches the QUERY token, then parses the subquery
	/// that follows, creating an ISqlReturnValue object with the subquery.
	/// </para>
	/// </remarks>
	protected virtual ISqlReturnValue ReturnQuery(in Fragment<Token> s)
	{
		CursorForFragment<Token> cγ;
		int iγ = 0;
		Token vγ2γ = default;
		SqlSubQuery Pγ1γ = default;
		SqlSubQuery Pγ3γ = default;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			if (cγ.c.MoveNext())
			{
				if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._QUERY, this, default(RObjectType)))
				{
					MλMatched(cγ.c.Value);
					vγ2γ = (cγ.c.Value);
					cγ.c.Save();
					var pγ = this;
					var fγ = cγ.c.CreateFragment();
					// Only a subquery is accepted after QUERY; a bare expression or an EXECUTE
					// keyword makes this rule fail.
					Pγ1γ = pγ.SubQuery(ref fγ);
					if (Pγ1γ.MλIsFail())
					{
						cγ.c.Rollback();
					}
					else
					{
						cγ.c.Sync();
						cγ.c.Commit();
						Pγ3γ = (Pγ1γ);
						goto L0;
					}
				}
				else
				{
					MλFailed(cγ.c.Value);
				}
			}
		}
		cγ.c.Reset(iγ);
		goto L1;
		L0:
		cγ.c.SyncParent();
		return CreateReturnQuery(vγ2γ, Pγ3γ);
		L1:
		return default;
	}

	/// <summary>
	/// Parses a return query execute command statement.
	/// </summary>
	/// <param name="s">The token fragment to parse</param>
	/// <returns>An ISqlReturnValue representing the parsed return execute command statement, or null if parsing fails</returns>
	/// <remarks>
	/// <para>
	/// This method parses the PostgreSQL RETURN QUERY EXECUTE syntax, which enables dynamic SQL execution
	/// within functions with parameter binding support.
	/// </para>
	/// <para>
	/// Example syntax: <c>RETURN QUERY EXECUTE SQLCommand [USING expression [, ...] ];</c>
	/// </para>
	/// <para>
	/// The method parses a literal expression and optional parameters with USING clause,
	/// creating an ISqlReturnValue object with the SQL command described above.
	/// </para>
	/// </remarks>
	protected virtual ISqlReturnValue ReturnExecuteCommand(in Fragment<Token> s)
	{
		CursorForFragment<Token> cγ;
		uint FγC1γ_0 = 0;
		int iγ = 0;
		Token vγ2γ = default, vγ3γ = default;
		SqlExpr Pγ1γ = default;
		SqlLiteralExpr PγC2γ = default;
		Token vγ5γ = default;
		IList<SqlExpr> Pγ4γ = default;
		IList<Token> Pγ5γ = default;
		// This holds the USING token's value from before the optional clause. If the optional
		// branch has to be undone, it is restored.
		Token Pγ10γ = vγ5γ;
		if (s.MλAlloc(out cγ))
		{
			iγ = cγ.c.RootIndex;
			if (cγ.c.MoveNext())
			{
				if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._QUERY, this, default(RObjectType)))
				{
					MλMatched(cγ.c.Value);
					vγ2γ = (cγ.c.Value);
					if (cγ.c.MoveNext())
					{
						if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._EXECUTE, this, default(RObjectType)))
						{
							MλMatched(cγ.c.Value);
							vγ3γ = (cγ.c.Value);
							cγ.c.Save();
							var pγ = this;
							var fγ = cγ.c.CreateFragment();
							Pγ1γ = pγ.LiteralExpression(ref fγ);
							if (Pγ1γ.MλIsFail())
							{
								cγ.c.Rollback();
							}
							else
							{
								cγ.c.Sync();
								cγ.c.Commit();
								// The command must parse as a SqlLiteralExpr. Any other expression
								// kind fails the whole rule, even though LiteralExpression itself
								// succeeded.
								if (Pγ1γ is SqlLiteralExpr sγ)
								{
									PγC2γ = (sγ);
									cγ.c.Save();
									if (!cγ.c.MoveNext())
									{
										// With no token left after the command, bit 0 marks the
										// optional USING clause as already settled. Parsing
										// continues with an empty parameter list.
										FγC1γ_0 |= 1u;
									}
									else
									{
										// Clearing bit 0 means the USING branch is still being
										// attempted. If it fails, the code at L1 retries once
										// without it.
										FγC1γ_0 &= 4294967294u;
										Pγ10γ = vγ5γ;
										if (cγ.c.Value != null && cγ.c.Value.MλMatch(Tokens._USING, this, default(RObjectType)))
										{
											MλMatched(cγ.c.Value);
											vγ5γ = (cγ.c.Value);
											goto L0;
										}
										MλFailed(cγ.c.Value);
										goto L1;
									}
									goto L0;
								}
								goto L2;
							}
							goto L2;
						}
						MλFailed(cγ.c.Value);
						goto L2;
					}
					goto L2;
				}
				MλFailed(cγ.c.Value);
				goto L2;
			}
			goto L2;
		}
		goto L4;
		L0:
		cγ.c.Save();
		var fγ0 = cγ.c.CreateFragment();
		// USING takes one or more comma-separated expressions, with no upper limit. Both the
		// expressions and the separating comma tokens are collected.
		if (!base.Seq(this, ref fγ0, (PgParser p, Fragment<Token> s2) => p.Expression(ref s2), Tokens._COMMA, ref Pγ4γ, ref Pγ5γ, false, 0, int.MaxValue).MλIsFail())
		{
			cγ.c.Sync();
			cγ.c.Commit();
			goto L3;
		}
		cγ.c.Rollback();
		goto L1;
		L1:
		if ((FγC1γ_0 & 1u) == 0u)
		{
			// When the USING branch fails, the cursor is restored to just after the command and
			// the USING token is reset. Setting bit 0 before jumping back ensures this retry
			// happens only once.
			cγ.c.Restore();
			FγC1γ_0 = (FγC1γ_0 | 1u);
			vγ5γ = (Pγ10γ);
			goto L0;
		}
		cγ.c.Rollback();
		goto L2;
		L2:
		cγ.c.Reset(iγ);
		goto L4;
		L3:
		cγ.c.SyncParent();
		// The QUERY, EXECUTE and USING tokens are all passed along. The USING token and both lists
		// stay default when the clause is absent.
		return CreateReturnExecuteCommand(vγ2γ, vγ3γ, PγC2γ, vγ5γ, Pγ4γ, Pγ5γ);
		L4:
		return default;
	}
}
