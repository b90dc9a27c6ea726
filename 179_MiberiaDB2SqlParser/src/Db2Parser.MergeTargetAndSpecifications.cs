/*
 * Extends the ANSI SQL parser with DB2 grammar rules for condition information items, EXECUTE body
 * FOR ... ROWS clauses, the MERGE statement, its subquery target, its SIGNAL specification, its
 * ELSE IGNORE tail and its UPDATE specification. Each rule allocates a cursor over the token
 * fragment it is given. It matches tokens or calls nested rules on child fragments, and on success
 * passes the collected pieces to a Create method; on failure it resets the cursor to its starting
 * index and returns default. The overrides try a DB2-only form first and, if that fails, hand the
 * same fragment to the base parser's rule. Optional parts and two-way choices each use one flag
 * bit: the first attempt includes the part, and a later failure sets the bit, restores the saved
 * cursor and resumes without the part.
 */
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
namespace Miberia.DB2.Sql.Parser
{
	using YYSTYPE = Token;
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// Parses a Name, then =, then either a DB2 string token or MESSAGE_TEXT, for example X =
		/// MESSAGE_TEXT, and builds a Db2ConditionInformationItem; if any piece is missing it
		/// returns default.
		/// </summary>
		protected virtual global::Miberia.DB2.Sql.Ast.Db2ConditionInformationItem ConditionInformationItem(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var flags_0 = 0U;
			var state_0 = 0;
			var t_0 = default(SqlName);
			var name_0 = default(SqlName);
			var equalToken_0 = default(YYSTYPE);
			var t_2 = default(YYSTYPE);
			var token_0 = default(YYSTYPE);
			// When no cursor can be allocated nothing has been consumed, so this path skips the
			// Reset.
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			c.Save();
			{
				var s_0 = c.CreateFragment();
				t_0 = this.Name(s_0);
			}
			if (t_0.MλIsFail()) { c.Rollback(); goto l_1_fail; };
			c.Sync();
			c.Commit();
			name_0 = t_0;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._EQ, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			equalToken_0 = c.Value;
			if (!c.MoveNext()) { goto l_1_fail; }
			c.Save();
			// Bit 0x1 records that the MESSAGE_TEXT alternative has been tried, so the fallback
			// below runs at most once.
			flags_0 &= ~0x00000001U;
			if (!c.Value.MλMatch(Tokens._DB2_TOKEN_STRING, this)) { MλFailed(c.Value); goto l_2_fail; }
			MλMatched(c.Value);
			goto l_3_success;
		l_2_fail:
			if ((flags_0 & 0x00000001U) == 0)
			{
				flags_0 |= 0x00000001U;
				// The alternative is tested against the same current token, because no MoveNext
				// happens between the two attempts.
				if (c.Value.MλMatch(Tokens._MESSAGE_TEXT, this))
				{
					MλMatched(c.Value);
					goto l_3_success;
				}
				MλFailed(c.Value);
			}
			// Both alternatives failed, so the save taken before the choice is rolled back.
			c.Rollback();
			goto l_1_fail;
		l_3_success:
			t_2 = c.Value;
			token_0 = t_2;
			c.Sync();
			return this.CreateConditionInformationItem(name_0, equalToken_0, token_0);
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		}

		/// <summary>
		/// Parses EXCEPTION 1 followed by one or more condition information items separated by
		/// commas, for example EXCEPTION 1 A = MESSAGE_TEXT, B = MESSAGE_TEXT.
		/// </summary>
		protected virtual global::Miberia.DB2.Sql.Ast.Db2ConditionInformation ConditionInformation(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var t_0 = default(YYSTYPE);
			var token_0 = default(YYSTYPE);
			var t_1 = default(YYSTYPE);
			var token_1 = default(YYSTYPE);
			IList<global::Miberia.DB2.Sql.Ast.Db2ConditionInformationItem> items_0 = default;
			IList<YYSTYPE> commaTokens_0 = default;
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._EXCEPTION, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_0 = c.Value;
			token_0 = t_0;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._INTCON, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_1 = c.Value;
			token_1 = t_1;
			// The integer token must be exactly 1: for EXCEPTION 2 the INTCON match succeeds, but
			// this check sends the rule to its fail path.
			if (token_1.val.Equals("1") != true) { goto l_1_fail; }
			c.Save();
			{
				var s_0 = c.CreateFragment();
				// Seq repeats ConditionInformationItem with COMMA as the separator between 1 and
				// int.MaxValue times, filling items_0 and commaTokens_0 by reference.
				if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.Seq(this, in s_0, (p, s2) => p.ConditionInformationItem(in s2), Tokens._COMMA, ref items_0, ref commaTokens_0, false, 1, 2147483647)))
				{
					c.Sync();
					c.Commit();
					goto l_2_success;
				}
			}
			// Reached only when the item list fails; falling through into l_1_fail then resets the
			// cursor.
			c.Rollback();
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		l_2_success:
			c.Sync();
			return this.CreateConditionInformation(token_0, token_1, items_0, commaTokens_0);
		}

		/// <summary>
		/// Tries the DB2 FOR ... ROWS clause first; if it does not match, the base rule parses the
		/// same fragment s from its start.
		/// </summary>
		protected override SqlExecuteBodyOption ExecuteBodyOptions(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var forClause_0 = default(global::Miberia.DB2.Sql.Ast.Db2ExecuteBodyForClause);
			var forClause_1 = default(global::Miberia.DB2.Sql.Ast.Db2ExecuteBodyForClause);
			if (s.MλAlloc(ref c)) {
				state_0 = c.RootIndex;
				c.Save();
				{
					var s_0 = c.CreateFragment();
					forClause_0 = this.ExecuteBodyForClause(s_0);
				}
				if (forClause_0.MλIsFail()) { c.Rollback(); } else {
					c.Sync();
					c.Commit();
					forClause_1 = forClause_0;
					goto l_0_success;
				};
			}
			c.Reset(state_0);
			goto l_1_fail;
		l_0_success:
			c.Sync();
			return forClause_1;
		// Fallback to the ANSI form of the execute body options.
		l_1_fail:
			return base.ExecuteBodyOptions(s);
		}

		/// <summary>
		/// Parses FOR, an expression and ROWS, for example FOR 10 ROWS, into a
		/// Db2ExecuteBodyForClause.
		/// </summary>
		protected virtual global::Miberia.DB2.Sql.Ast.Db2ExecuteBodyForClause ExecuteBodyForClause(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var t_0 = default(YYSTYPE);
			var forToken_0 = default(YYSTYPE);
			var expression_0 = default(SqlExpr);
			var expression_1 = default(SqlExpr);
			var t_1 = default(YYSTYPE);
			var rowsToken_0 = default(YYSTYPE);
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._FOR, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_0 = c.Value;
			forToken_0 = t_0;
			c.Save();
			{
				var s_0 = c.CreateFragment();
				expression_0 = this.Expression(s_0);
			}
			if (expression_0.MλIsFail()) { c.Rollback(); goto l_1_fail; };
			c.Sync();
			c.Commit();
			expression_1 = expression_0;
			// ROWS must be the token right after the expression; anything else undoes the whole
			// clause.
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._ROWS, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_1 = c.Value;
			rowsToken_0 = t_1;
			c.Sync();
			return this.CreateExecuteBodyForClause(forToken_0, expression_1, rowsToken_0);
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		}

		/// <summary>
		/// A subquery target is tried first and wrapped by CreateMergeTargetQuery; otherwise the
		/// base rule decides the target.
		/// </summary>
		protected override SqlMergeTarget MergeTarget(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var subQuery_0 = default(SqlSubQuery);
			var subQuery_1 = default(SqlSubQuery);
			var target_0 = default(SqlMergeTarget);
			if (s.MλAlloc(ref c)) {
				state_0 = c.RootIndex;
				c.Save();
				{
					var s_0 = c.CreateFragment();
					subQuery_0 = this.SubQuery(s_0);
				}
				if (subQuery_0.MλIsFail()) { c.Rollback(); } else {
					c.Sync();
					c.Commit();
					subQuery_1 = subQuery_0;
					goto l_0_success;
				};
			}
			c.Reset(state_0);
			goto l_1_fail;
		l_0_success:
			c.Sync();
			target_0 = this.CreateMergeTargetQuery(subQuery_1);
			return target_0;
		l_1_fail:
			return base.MergeTarget(s);
		}

		/// <summary>
		/// Accepts a SIGNAL statement as a merge specification before falling back to the base
		/// rule's forms.
		/// </summary>
		protected override SqlMergeQuerySpecification MergeQuerySpecification(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var signalStatement_0 = default(SqlSignal);
			var signalStatement_1 = default(SqlSignal);
			if (s.MλAlloc(ref c)) {
				state_0 = c.RootIndex;
				c.Save();
				{
					var s_0 = c.CreateFragment();
					signalStatement_0 = this.SignalStatement(s_0);
				}
				if (signalStatement_0.MλIsFail()) { c.Rollback(); } else {
					c.Sync();
					c.Commit();
					signalStatement_1 = signalStatement_0;
					goto l_0_success;
				};
			}
			c.Reset(state_0);
			goto l_1_fail;
		l_0_success:
			c.Sync();
			return this.CreateMergeSignalStatement(signalStatement_1);
		l_1_fail:
			return base.MergeQuerySpecification(s);
		}

		/// <summary>
		/// Matches exactly the two tokens ELSE IGNORE; if either is missing the rule returns
		/// default.
		/// </summary>
		protected virtual global::Miberia.DB2.Sql.Ast.Db2ElseIgnore ElseIgnore(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var state_0 = 0;
			var t_0 = default(YYSTYPE);
			var elseToken_0 = default(YYSTYPE);
			var t_1 = default(YYSTYPE);
			var ignoreToken_0 = default(YYSTYPE);
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._ELSE, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_0 = c.Value;
			elseToken_0 = t_0;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._IGNORE_, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_1 = c.Value;
			ignoreToken_0 = t_1;
			c.Sync();
			return this.CreateElseIgnore(elseToken_0, ignoreToken_0);
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		}

		/// <summary>
		/// Parses MERGE INTO target, an optional correlation name, USING source ON condition, one
		/// or more WHEN clauses, then an optional ELSE IGNORE and an optional isolation clause.
		/// </summary>
		protected override SqlMergeStatement MergeStatement(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var flags_0 = 0U;
			var state_0 = 0;
			var t_0 = default(YYSTYPE);
			var mergeToken_0 = default(YYSTYPE);
			var t_1 = default(YYSTYPE);
			var intoToken_0 = default(YYSTYPE);
			var mergeTarget_0 = default(SqlMergeTarget);
			var mergeTarget_1 = default(SqlMergeTarget);
			var asCorrelationName_0 = default(SqlAsCorrelationName);
			var asCorrelationName_1 = default(SqlAsCorrelationName);
			var asCorrelationName_2 = default(SqlAsCorrelationName);
			var t_2 = default(YYSTYPE);
			var usingToken_0 = default(YYSTYPE);
			var using_0 = default(SqlMergeUsing);
			var using_1 = default(SqlMergeUsing);
			var t_3 = default(YYSTYPE);
			var onToken_0 = default(YYSTYPE);
			var onExpr_0 = default(SqlExpr);
			var onExpr_1 = default(SqlExpr);
			// matchOperations_0 accumulates WHEN clauses, and nAdded_0 holds its count after the
			// last accepted clause.
			IList<ISqlMergeMatchOperation> matchOperations_0 = default;
			var nAdded_0 = default(int);
			var matchOperation_0 = default(ISqlMergeMatchOperation);
			IList<ISqlMergeMatchOperation> matchOperations_1 = default;
			var db2ElseIgnore_0 = default(global::Miberia.DB2.Sql.Ast.Db2ElseIgnore);
			var db2ElseIgnore_1 = default(global::Miberia.DB2.Sql.Ast.Db2ElseIgnore);
			var db2ElseIgnore_2 = default(global::Miberia.DB2.Sql.Ast.Db2ElseIgnore);
			var db2WithIsolation_0 = default(global::Miberia.DB2.Sql.Ast.Db2WithIsolationLevel);
			var db2WithIsolation_1 = default(global::Miberia.DB2.Sql.Ast.Db2WithIsolationLevel);
			var db2WithIsolation_2 = default(global::Miberia.DB2.Sql.Ast.Db2WithIsolationLevel);
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._MERGE, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_0 = c.Value;
			mergeToken_0 = t_0;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._INTO, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_1 = c.Value;
			intoToken_0 = t_1;
			c.Save();
			{
				var s_0 = c.CreateFragment();
				mergeTarget_0 = this.MergeTarget(s_0);
			}
			if (mergeTarget_0.MλIsFail()) { c.Rollback(); goto l_1_fail; };
			c.Sync();
			c.Commit();
			mergeTarget_1 = mergeTarget_0;
			// Outer save for the optional correlation name; l_2_fail restores to it when retrying
			// without the name.
			c.Save();
			// Bit 0x8 marks that the path without a correlation name has been taken; it starts
			// clear, so the first pass includes the name.
			flags_0 &= ~0x00000008U;
			// Keeps the current value so the retry can put it back.
			asCorrelationName_2 = asCorrelationName_1;
			c.Save();
			{
				var s_1 = c.CreateFragment();
				asCorrelationName_0 = this.AsCorrelationName(s_1);
			}
			if (asCorrelationName_0.MλIsFail()) { c.Rollback(); goto l_2_fail; };
			c.Sync();
			c.Commit();
			asCorrelationName_1 = asCorrelationName_0;
		// Resumed here both after a parsed correlation name and, on the retry, without one.
		l_3_success:
			if (!c.MoveNext()) { goto l_2_fail; }
			if (!c.Value.MλMatch(Tokens._USING, this)) { MλFailed(c.Value); goto l_2_fail; }
			MλMatched(c.Value);
			t_2 = c.Value;
			usingToken_0 = t_2;
			c.Save();
			{
				var s_2 = c.CreateFragment();
				using_0 = this.MergeUsing(s_2);
			}
			if (using_0.MλIsFail()) { c.Rollback(); goto l_2_fail; };
			c.Sync();
			c.Commit();
			using_1 = using_0;
			if (!c.MoveNext()) { goto l_2_fail; }
			if (!c.Value.MλMatch(Tokens._ON, this)) { MλFailed(c.Value); goto l_2_fail; }
			MλMatched(c.Value);
			t_3 = c.Value;
			onToken_0 = t_3;
			c.Save();
			{
				var s_3 = c.CreateFragment();
				onExpr_0 = this.Expression(s_3);
			}
			if (onExpr_0.MλIsFail()) { c.Rollback(); goto l_2_fail; };
			c.Sync();
			c.Commit();
			onExpr_1 = onExpr_0;
			// Bit 0x4 is set once a WHEN clause matches in this pass; clearing it here makes every
			// pass require at least one clause.
			flags_0 &= ~0x00000004U;
			nAdded_0 = matchOperations_0 is null ? 0 : matchOperations_0.Count;
		l_4_loop_head:
			c.Save();
			{
				var s_4 = c.CreateFragment();
				matchOperation_0 = this.MergeWhenMatchedClause(s_4);
			}
			// A clause that fails to parse ends the loop, not the statement.
			if (matchOperation_0.MλIsFail()) { c.Rollback(); goto l_4_loop_exit; };
			c.Sync();
			c.Commit();
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref matchOperations_0, matchOperation_0);
			flags_0 |= 0x00000004U;
			nAdded_0 = matchOperations_0 is null ? 0 : matchOperations_0.Count;
			goto l_4_loop_head;
		l_4_loop_exit:
			if ((flags_0 & 0x00000004U) == 0) { goto l_2_fail; }
			// Trims the list to the count recorded after the last accepted clause.
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(matchOperations_0, nAdded_0);
			matchOperations_1 = matchOperations_0;
			c.Save();
			// Bit 0x2 governs the optional ELSE IGNORE the same way bit 0x8 governs the
			// correlation name.
			flags_0 &= ~0x00000002U;
			db2ElseIgnore_2 = db2ElseIgnore_1;
			c.Save();
			{
				var s_5 = c.CreateFragment();
				db2ElseIgnore_0 = this.ElseIgnore(s_5);
			}
			if (db2ElseIgnore_0.MλIsFail()) { c.Rollback(); goto l_5_fail; };
			c.Sync();
			c.Commit();
			db2ElseIgnore_1 = db2ElseIgnore_0;
		l_6_success:
			c.Save();
			// Bit 0x1 does the same for the optional isolation clause.
			flags_0 &= ~0x00000001U;
			db2WithIsolation_2 = db2WithIsolation_1;
			c.Save();
			{
				var s_6 = c.CreateFragment();
				db2WithIsolation_0 = this.WithIsolationLevel(s_6);
			}
			if (db2WithIsolation_0.MλIsFail()) { c.Rollback(); goto l_7_fail; };
			c.Sync();
			c.Commit();
			db2WithIsolation_1 = db2WithIsolation_0;
			goto l_8_success;
		l_7_fail:
			if ((flags_0 & 0x00000001U) == 0)
			{
				// On the first failure of the isolation clause, the cursor goes back to the saved
				// point and the statement finishes without it, using the kept value (default on a
				// first pass).
				flags_0 |= 0x00000001U;
				c.Restore();
				db2WithIsolation_1 = db2WithIsolation_2;
				goto l_8_success;
			}
			c.Rollback();
		// An ELSE IGNORE that fails is dropped once, and parsing continues with the isolation
		// clause.
		l_5_fail:
			if ((flags_0 & 0x00000002U) == 0)
			{
				flags_0 |= 0x00000002U;
				c.Restore();
				db2ElseIgnore_1 = db2ElseIgnore_2;
				goto l_6_success;
			}
			c.Rollback();
		// A failure anywhere from the correlation name through the WHEN clauses retries once from
		// USING without the name; a second failure rolls back and resets the whole rule.
		l_2_fail:
			if ((flags_0 & 0x00000008U) == 0)
			{
				flags_0 |= 0x00000008U;
				c.Restore();
				asCorrelationName_1 = asCorrelationName_2;
				goto l_3_success;
			}
			c.Rollback();
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		l_8_success:
			c.Sync();
			// Any optional part that was skipped arrives here with its kept value.
			return this.CreateMergeStatement(mergeToken_0, intoToken_0, mergeTarget_1, asCorrelationName_1, usingToken_0, using_1, onToken_0, onExpr_1, matchOperations_1, db2ElseIgnore_1, db2WithIsolation_1);
		}

		/// <summary>
		/// Parses UPDATE, an optional ForPeriodClause, SET and an expression list, and builds the
		/// update specification from the list and its separator tokens.
		/// </summary>
		protected override SqlMergeUpdateSpecification MergeUpdateSpecification(scoped in Fragment<Token> s)
		{
			CursorForFragment<Token> c;
			c = default;
			var flags_0 = 0U;
			var state_0 = 0;
			var t_0 = default(YYSTYPE);
			var updateToken_0 = default(YYSTYPE);
			var forPeriodClause_0 = default(global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause);
			var forPeriodClause_1 = default(global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause);
			var t_1 = default(YYSTYPE);
			var setToken_0 = default(YYSTYPE);
			IList<SqlExpr> exprList_0 = default;
			IList<global::Zenletia.Parsers.Coco.Token> exprListTokens_0 = default;
			var forPeriodClause_2 = default(global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause);
			if (!s.MλAlloc(ref c)) { goto l_0_fail; }
			state_0 = c.RootIndex;
			if (!c.MoveNext()) { goto l_1_fail; }
			if (!c.Value.MλMatch(Tokens._UPDATE, this)) { MλFailed(c.Value); goto l_1_fail; }
			MλMatched(c.Value);
			t_0 = c.Value;
			updateToken_0 = t_0;
			c.Save();
			// Bit 0x1 records that the retry without the period clause has been taken.
			flags_0 &= ~0x00000001U;
			forPeriodClause_2 = forPeriodClause_1;
			c.Save();
			{
				var s_0 = c.CreateFragment();
				forPeriodClause_0 = this.ForPeriodClause(s_0);
			}
			if (forPeriodClause_0.MλIsFail()) { c.Rollback(); goto l_2_fail; };
			c.Sync();
			c.Commit();
			forPeriodClause_1 = forPeriodClause_0;
		l_3_success:
			if (!c.MoveNext()) { goto l_2_fail; }
			if (!c.Value.MλMatch(Tokens._SET, this)) { MλFailed(c.Value); goto l_2_fail; }
			MλMatched(c.Value);
			t_1 = c.Value;
			setToken_0 = t_1;
			c.Save();
			{
				var s_1 = c.CreateFragment();
				// Both the rule's return value and the exprList_0 out value must be non-failing
				// before the save is committed.
				if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.ExpressionList(s_1, out exprList_0, out exprListTokens_0)))
				{
					c.Sync();
					if (!exprList_0.MλIsFail())
					{
						c.Commit();
						goto l_4_success;
					}
				}
			}
			c.Rollback();
		// If SET or the list fails after a period clause, the cursor goes back to the outer save
		// and SET is tried once more with the period clause dropped.
		l_2_fail:
			if ((flags_0 & 0x00000001U) == 0)
			{
				flags_0 |= 0x00000001U;
				c.Restore();
				forPeriodClause_1 = forPeriodClause_2;
				goto l_3_success;
			}
			// A second failure rolls back and the rule resets to its start.
			c.Rollback();
		l_1_fail:
			c.Reset(state_0);
		l_0_fail:
			return default;
		l_4_success:
			c.Sync();
			return this.CreateMergeUpdateSpecification(updateToken_0, forPeriodClause_1, setToken_0, exprList_0, exprListTokens_0);
		}
	}

}
