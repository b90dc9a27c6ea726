/*
 * Parses several SQL constructs for OraParser: window and rank clauses, their OVER expressions,
 * function calls and SHARE_OF expressions. Each rule opens a cursor over its token fragment,
 * matches keyword tokens in order and calls sub-rules such as Name, OrderDirection or
 * WithInLevelParentAncestor on child fragments, committing after each success. On a required
 * mismatch a rule resets the cursor to its start index and returns null, and callers such as
 * AvWindowExpression and RankExpression treat that null from AvWindowClause or RankClause as
 * failure. Optional parts are tracked with bit flags, so a failed part can be retried as absent
 * before the whole rule gives up.
 */
#pragma warning disable 108
namespace Miberia.Ora.Parser
{
	using System;
	using System.Collections;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Zenletia.Parsers.Coco;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.Ora.Sql.Ast;

	
	public partial class OraParser : SqlParser
	{
		
		#pragma warning disable 162
		/// <summary>
		/// Matches HIERARCHY, a name and BETWEEN, then an optional PrecedingBoundary and an
		/// optional FollowingBoundary, of which at least one must match, then an optional
		/// WithInLevelParentAncestor restriction; absent parts reach CreateAvWindowClause as null.
		/// </summary>
		protected virtual OraAvWindowClause AvWindowClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			// Bit 4 marks the start boundary, bit 2 the end boundary and bit 1 the restriction as
			// already dropped; a second failure on a part whose bit is set backtracks into the
			// part before it.
			uint try_matched2 = 0;
			int ai1 = 0;
			int ai2 = 0;
			Zenletia.Parsers.Coco.Token local_hierarchyTok = null;
			Miberia.AnsiSql.AST.SqlName from_what = null;
			Miberia.AnsiSql.AST.SqlName local_from_what = null;
			Zenletia.Parsers.Coco.Token local_betweenTok = null;
			Miberia.Ora.Sql.Ast.OraPrecedingBoundary start_of_window = null;
			Miberia.Ora.Sql.Ast.OraPrecedingBoundary local_start_of_window = null;
			Miberia.Ora.Sql.Ast.OraFollowingBoundary end_of_window = null;
			Miberia.Ora.Sql.Ast.OraFollowingBoundary local_end_of_window = null;
			Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> local_end_of_window__ = default;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor restriction = null;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor local_restriction = null;
			// These three hold the value each optional part had before its attempt, so a dropped
			// part can be put back exactly.
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor local_restriction_ = local_restriction;
			Miberia.Ora.Sql.Ast.OraFollowingBoundary try_matched1 = local_end_of_window;
			Miberia.Ora.Sql.Ast.OraPrecedingBoundary try_matched0 = local_start_of_window;
			if (!(s.MλAlloc(ref c))) { goto _match_fail_39; }
			ai2 = c.RootIndex;
			if (!(c.MoveNext())) { goto _match_fail_28; }
			// A null current token only counts as a match when the expected token is null too; any
			// other mismatch is reported through MλFailed before jumping out.
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._HIERARCHY, this)) : Tokens._HIERARCHY != null) { this.MλFailed(c.Value);
				goto _match_fail_28; } this.MλMatched(c.Value); local_hierarchyTok = c.Value;
			c.Save();
			from_what = Name(c.CreateFragment());
			// Sub-rules signal failure through their result, as this file's rules do by returning
			// null, and the rollback pairs with the Save just before the call.
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(from_what)) { c.Rollback();
				goto _match_fail_28; } c.Sync();
			c.Commit();
			local_from_what = from_what;
			if (!(c.MoveNext())) { goto _match_fail_28; }
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._BETWEEN, this)) : Tokens._BETWEEN != null) { this.MλFailed(c.Value);
				goto _match_fail_28; } this.MλMatched(c.Value); local_betweenTok = c.Value;
			c.Save();
			// Clearing bit 4 before the attempt means the first failure of the start boundary is
			// treated as "absent" rather than as failure of the whole clause.
			try_matched2 = try_matched2 & ~((uint)4);
			try_matched0 = local_start_of_window;
			c.Save();
			start_of_window = PrecedingBoundary(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(start_of_window)) { c.Rollback();
				// Jumps to the start boundary's fallback, which restores the cursor, drops the
				// boundary and resumes at _match_succeed_3.
				goto _match_fail_2; } c.Sync();
			c.Commit();
			local_start_of_window = start_of_window;
		// Both the matched path and the dropped-start path continue here, so ai1 is always the
		// index just past the current root when the end boundary is tried.
		_match_succeed_3: ai1 = c.RootIndex + 1;
			c.Save();
			try_matched2 = try_matched2 & ~((uint)2);
			try_matched1 = local_end_of_window;
			c.Save();
			end_of_window = FollowingBoundary(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(end_of_window)) { c.Rollback();
				// Jumps to the end boundary's fallback, which either drops the end boundary or, if
				// it was already dropped, backtracks into the start boundary.
				goto _match_fail_3; } c.Sync();
			c.Commit();
			local_end_of_window = end_of_window;
		// Reached after the end boundary matched or was dropped; the slice from ai1 is stored in
		// local_end_of_window__ but not passed to the factory.
		_match_fail_1: c.CreateSlice(ai1, ref local_end_of_window__);
			// Requires at least one boundary. Example: "HIERARCHY h BETWEEN" followed by neither
			// boundary drops start (bit 4), drops end (bit 2), lands here with both null, and the
			// two set bits send control through _match_fail_3 and _match_fail_2 to return null.
			if (local_start_of_window == null && local_end_of_window == null) { goto _match_fail_3; }
			c.Save();
			try_matched2 = try_matched2 & ~((uint)1);
			local_restriction_ = local_restriction;
			c.Save();
			restriction = WithInLevelParentAncestor(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(restriction)) { c.Rollback();
				goto _match_fail_39; } c.Sync();
			c.Commit();
			local_restriction = restriction;
			goto _match_succeed_6;
		// The restriction is optional: its first failure restores the cursor and previous value
		// and still succeeds with local_restriction left null.
		_match_fail_39: if ((try_matched2 & 1) == 0) { try_matched2 = try_matched2 | 1;
				c.Restore();
				local_restriction = local_restriction_;
				goto _match_succeed_6;
			}
			c.Rollback();
		// If the end boundary was already dropped, the rollback falls into the start handler,
		// which drops the start boundary and retries the end boundary from _match_succeed_3.
		_match_fail_3: if ((try_matched2 & 2) == 0) { try_matched2 = try_matched2 | 2;
				c.Restore();
				local_end_of_window = try_matched1;
				goto _match_fail_1;
			}
			c.Rollback();
		// A second failure here means both ways of handling the start boundary failed, so control
		// falls to the full reset.
		_match_fail_2: if ((try_matched2 & 4) == 0) { try_matched2 = try_matched2 | 4;
				c.Restore();
				local_start_of_window = try_matched0;
				goto _match_succeed_3;
			}
			c.Rollback();
		// Returns the cursor to the index saved at entry so the caller sees no tokens consumed.
		_match_fail_28: c.Reset(ai2);
			return null;
			_match_succeed_6: c.SyncParent();
			return CreateAvWindowClause(local_hierarchyTok, local_from_what, local_betweenTok, local_start_of_window, local_end_of_window, local_restriction);
		}
		#pragma warning restore 162
		
		#pragma warning disable 162
		/// <summary>
		/// Matches AggregateFunction, OVER, "(", an AvWindowClause and ")"; every part is required
		/// and any failure or end of tokens returns null.
		/// </summary>
		protected virtual OraAvWindowExpression AvWindowExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			int ai1 = 0;
			Miberia.AnsiSql.AST.SqlExpr name = null;
			Miberia.AnsiSql.AST.SqlExpr local_name = null;
			Zenletia.Parsers.Coco.Token local_overTok = null;
			Zenletia.Parsers.Coco.Token local_lParTok = null;
			Miberia.Ora.Sql.Ast.OraAvWindowClause clause = null;
			Miberia.Ora.Sql.Ast.OraAvWindowClause local_clause = null;
			Zenletia.Parsers.Coco.Token local_rParTok = null;
			if (s.MλAlloc(ref c)) { ai1 = c.RootIndex;
				c.Save();
				name = AggregateFunction(c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) { c.Rollback();
					goto _match_fail_1; } c.Sync();
				c.Commit();
				local_name = name;
				// Each nested if also handles running out of tokens: a false MoveNext skips to
				// _match_fail_1, not only a wrong token.
				if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._OVER, this)) : Tokens._OVER != null) { this.MλFailed(c.Value);
						goto _match_fail_1; } this.MλMatched(c.Value); local_overTok = c.Value;
					if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._LPAR, this)) : Tokens._LPAR != null) { this.MλFailed(c.Value);
							goto _match_fail_1; } this.MλMatched(c.Value); local_lParTok = c.Value;
						c.Save();
						// AvWindowClause gets its own child fragment, and its null result fails
						// this whole expression.
						clause = AvWindowClause(c.CreateFragment());
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(clause)) { c.Rollback();
							goto _match_fail_1; } c.Sync();
						c.Commit();
						local_clause = clause;
						if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._RPAR, this)) : Tokens._RPAR != null) { this.MλFailed(c.Value);
								goto _match_fail_1; } this.MλMatched(c.Value); local_rParTok = c.Value;
							goto _match_succeed_0; } } } }
			// Shared exit for every failure path, including the cursor not being allocated.
			_match_fail_1: c.Reset(ai1);
			return null;
			_match_succeed_0: c.SyncParent();
			return CreateAvWindowExpression(local_name, local_overTok, local_lParTok, local_clause, local_rParTok);
		}
		#pragma warning restore 162
		
		#pragma warning disable 162
		/// <summary>
		/// Matches a ValueExpressionPrimary immediately followed by an ArgumentList; both are
		/// required and the pair is built by CreateFunctionExpr.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExpr FunctionExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			int ai1 = 0;
			Miberia.AnsiSql.AST.SqlExpr name = null;
			Miberia.AnsiSql.AST.SqlExpr local_name = null;
			Miberia.AnsiSql.AST.SqlArgumentList arguments = null;
			Miberia.AnsiSql.AST.SqlArgumentList local_arguments = null;
			if (s.MλAlloc(ref c)) { ai1 = c.RootIndex;
				c.Save();
				name = ValueExpressionPrimary(c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) { c.Rollback();
					goto _match_fail_1; } c.Sync();
				c.Commit();
				local_name = name;
				c.Save();
				arguments = ArgumentList(c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(arguments)) { c.Rollback();
					goto _match_fail_1; } c.Sync();
				c.Commit();
				local_arguments = arguments;
				goto _match_succeed_0; }
			_match_fail_1: c.Reset(ai1);
			return null;
			_match_succeed_0: c.SyncParent();
			return CreateFunctionExpr(local_name, local_arguments);
		}
		#pragma warning restore 162
		
		#pragma warning disable 162
		/// <summary>
		/// Matches HIERARCHY, a name, ORDER BY and one or more OrderDirection entries separated by
		/// commas, then an optional WithInLevelParentAncestor restriction.
		/// </summary>
		protected virtual OraRankClause RankClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			uint try_matched0 = 0;
			int ai1 = 0;
			Zenletia.Parsers.Coco.Token local_hierarchyTok = null;
			Miberia.AnsiSql.AST.SqlName from_what = null;
			Miberia.AnsiSql.AST.SqlName local_from_what = null;
			Zenletia.Parsers.Coco.Token local_orderTok = null;
			Zenletia.Parsers.Coco.Token local_byTok = null;
			Miberia.AnsiSql.AST.SqlOrderDirection direction = null;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlOrderDirection> local_directions = null;
			Zenletia.Parsers.Coco.Token involving_comma = null;
			Miberia.AnsiSql.AST.SqlOrderDirection ordirection = null;
			// Only AddBinding assigns commas, so it stays null when just one direction is given;
			// directions and commas are passed to CreateRankClause as separate lists.
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor restriction = null;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor local_restriction = null;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAncestor local_restriction_ = local_restriction;
			// Holds the comma count, direction count and last comma taken before each loop pass,
			// read back when that pass fails.
			aq<int, int, Zenletia.Parsers.Coco.Token> backup = null;
			if (!(s.MλAlloc(ref c))) { goto _match_fail_63; }
			ai1 = c.RootIndex;
			if (!(c.MoveNext())) { goto _match_fail_61; }
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._HIERARCHY, this)) : Tokens._HIERARCHY != null) { this.MλFailed(c.Value);
				goto _match_fail_61; } this.MλMatched(c.Value); local_hierarchyTok = c.Value;
			c.Save();
			from_what = Name(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(from_what)) { c.Rollback();
				goto _match_fail_61; } c.Sync();
			c.Commit();
			local_from_what = from_what;
			if (!(c.MoveNext())) { goto _match_fail_61; }
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._ORDER, this)) : Tokens._ORDER != null) { this.MλFailed(c.Value);
				goto _match_fail_61; } this.MλMatched(c.Value); local_orderTok = c.Value;
			if (!(c.MoveNext())) { goto _match_fail_61; }
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._BY, this)) : Tokens._BY != null) { this.MλFailed(c.Value);
				goto _match_fail_61; } this.MλMatched(c.Value); local_byTok = c.Value;
			c.Save();
			direction = OrderDirection(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(direction)) { c.Rollback();
				goto _match_fail_61; } c.Sync();
			c.Commit();
			// The first direction is required; a failure here abandons the whole clause.
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref local_directions, direction);
		// Each pass tries ", OrderDirection" and loops back here after committing a complete pair.
		_match_fail_44: c.Save();
			// Running out of tokens ends the list normally rather than failing.
			if (!(c.MoveNext())) { goto _match_succeed_2; }
			// Counts are taken before the pass so a half-matched pair can be cut off again.
			backup = new aq<int,int,Zenletia.Parsers.Coco.Token>(commas == null?0:commas.Count, local_directions == null?0:local_directions.Count, involving_comma);
			if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._COMMA, this)) : Tokens._COMMA != null) { this.MλFailed(c.Value);
				goto _match_fail_43; } this.MλMatched(c.Value); involving_comma = c.Value;
			c.Save();
			ordirection = OrderDirection(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ordirection)) { c.Rollback();
				goto _match_fail_43; } c.Sync();
			c.Commit();
			// The direction is appended before the comma is checked, so a failure at the next
			// check leaves one direction too many, which the trim below removes.
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref local_directions, ordirection);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(involving_comma)) { goto _match_fail_43; }
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref commas, involving_comma);
			c.Commit();
			goto _match_fail_44;
		// Trims both lists back to their pre-pass sizes. Example: "a, b )" gives directions [a, b]
		// and one comma; the pass at ")" snapshots 1 comma and 2 directions, fails on the comma
		// and trims nothing away.
		_match_fail_43: Zenletia.Matchine.Runtime.MatcherOps.SetLength(commas, backup.commas);
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(local_directions, backup.values);
			involving_comma = backup.comma;
		// Both loop exits join here, so the failed pass's tokens are left unconsumed for the
		// restriction attempt.
		_match_succeed_2: c.Rollback();
			c.Save();
			try_matched0 = try_matched0 & ~((uint)1);
			local_restriction_ = local_restriction;
			c.Save();
			restriction = WithInLevelParentAncestor(c.CreateFragment());
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(restriction)) { c.Rollback();
				goto _match_fail_63; } c.Sync();
			c.Commit();
			local_restriction = restriction;
			goto _match_succeed_4;
		// The restriction is optional, handled like the one in AvWindowClause: its first failure
		// restores the cursor and still succeeds.
		_match_fail_63: if ((try_matched0 & 1) == 0) { try_matched0 = try_matched0 | 1;
				c.Restore();
				local_restriction = local_restriction_;
				goto _match_succeed_4;
			}
			c.Rollback();
		_match_fail_61: c.Reset(ai1);
			return null;
			_match_succeed_4: c.SyncParent();
			// commas holds one entry fewer than local_directions, since a comma is kept only with
			// a following direction.
			return CreateRankClause(local_hierarchyTok, local_from_what, local_orderTok, local_byTok, local_directions, commas, local_restriction);
		}
		#pragma warning restore 162
		
		#pragma warning disable 162
		/// <summary>
		/// Matches a name, an empty "()" pair, OVER, "(", a RankClause and ")"; every part is
		/// required.
		/// </summary>
		protected virtual OraRankExpression RankExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			int ai1 = 0;
			Miberia.AnsiSql.AST.SqlName name = null;
			Miberia.AnsiSql.AST.SqlName local_name = null;
			Zenletia.Parsers.Coco.Token local_lParTok = null;
			Zenletia.Parsers.Coco.Token local_rParTok = null;
			Zenletia.Parsers.Coco.Token local_overTok = null;
			Zenletia.Parsers.Coco.Token local_lParTok1 = null;
			Miberia.Ora.Sql.Ast.OraRankClause clause = null;
			Miberia.Ora.Sql.Ast.OraRankClause local_clause = null;
			Zenletia.Parsers.Coco.Token local_rParTok1 = null;
			if (s.MλAlloc(ref c)) { ai1 = c.RootIndex;
				c.Save();
				name = Name(c.CreateFragment());
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) { c.Rollback();
					goto _match_fail_1; } c.Sync();
				c.Commit();
				local_name = name;
				if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._LPAR, this)) : Tokens._LPAR != null) { this.MλFailed(c.Value);
						goto _match_fail_1; } this.MλMatched(c.Value); local_lParTok = c.Value;
					// The closing parenthesis must come right after the opening one, so arguments
					// between them make the rule fail.
					if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._RPAR, this)) : Tokens._RPAR != null) { this.MλFailed(c.Value);
							goto _match_fail_1; } this.MλMatched(c.Value); local_rParTok = c.Value;
						if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._OVER, this)) : Tokens._OVER != null) { this.MλFailed(c.Value);
								goto _match_fail_1; } this.MλMatched(c.Value); local_overTok = c.Value;
							if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._LPAR, this)) : Tokens._LPAR != null) { this.MλFailed(c.Value);
									goto _match_fail_1; } this.MλMatched(c.Value); local_lParTok1 = c.Value;
								c.Save();
								// A null RankClause result, including one for a missing ORDER BY,
								// fails the whole expression.
								clause = RankClause(c.CreateFragment());
								if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(clause)) { c.Rollback();
									goto _match_fail_1; } c.Sync();
								c.Commit();
								local_clause = clause;
								if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._RPAR, this)) : Tokens._RPAR != null) { this.MλFailed(c.Value);
										goto _match_fail_1; } this.MλMatched(c.Value); local_rParTok1 = c.Value;
									goto _match_succeed_0; } } } } } }
			_match_fail_1: c.Reset(ai1);
			return null;
			_match_succeed_0: c.SyncParent();
			return CreateRankExpression(local_name, local_lParTok, local_rParTok, local_overTok, local_lParTok1, local_clause, local_rParTok1);
		}
		#pragma warning restore 162
		
		#pragma warning disable 162
		/// <summary>
		/// Matches SHARE_OF, "(", an Expression, a ShareClause and ")"; every part is required and
		/// any failure returns null.
		/// </summary>
		protected virtual OraShareOfExpression ShareOfExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Token>);
			int ai1 = 0;
			Zenletia.Parsers.Coco.Token local_shareOfTok = null;
			Zenletia.Parsers.Coco.Token local_lParTok = null;
			Miberia.AnsiSql.AST.SqlExpr expr = null;
			Miberia.AnsiSql.AST.SqlExpr local_expr = null;
			Miberia.Ora.Sql.Ast.OraShareClause share = null;
			Miberia.Ora.Sql.Ast.OraShareClause local_share = null;
			Zenletia.Parsers.Coco.Token local_rParTok = null;
			if (s.MλAlloc(ref c)) { ai1 = c.RootIndex;
				if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._SHARE_OF, this)) : Tokens._SHARE_OF != null) { this.MλFailed(c.Value);
						goto _match_fail_1; } this.MλMatched(c.Value); local_shareOfTok = c.Value;
					if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._LPAR, this)) : Tokens._LPAR != null) { this.MλFailed(c.Value);
							goto _match_fail_1; } this.MλMatched(c.Value); local_lParTok = c.Value;
						c.Save();
						expr = Expression(c.CreateFragment());
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr)) { c.Rollback();
							goto _match_fail_1; } c.Sync();
						c.Commit();
						local_expr = expr;
						c.Save();
						// The ShareClause must follow the expression directly inside the
						// parentheses, before the closing ")".
						share = ShareClause(c.CreateFragment());
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(share)) { c.Rollback();
							goto _match_fail_1; } c.Sync();
						c.Commit();
						local_share = share;
						if (c.MoveNext()) { if ((c.Value!=null) ? !(c.Value.MλMatch(Tokens._RPAR, this)) : Tokens._RPAR != null) { this.MλFailed(c.Value);
								goto _match_fail_1; } this.MλMatched(c.Value); local_rParTok = c.Value;
							goto _match_succeed_0; } } } }
			_match_fail_1: c.Reset(ai1);
			return null;
			_match_succeed_0: c.SyncParent();
			return CreateShareOfExpression(local_shareOfTok, local_lParTok, local_expr, local_share, local_rParTok);
		}
		#pragma warning restore 162
	}
}

#pragma warning restore 108
