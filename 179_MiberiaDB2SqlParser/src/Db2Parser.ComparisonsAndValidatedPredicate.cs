/*
 * Extends the base comparison rule with five operator tokens, each optionally followed by an ALL,
 * ANY or SOME quantifier. It also adds rules for a lone string constant and for an IS, optional
 * NOT, VALIDATED predicate with an optional according-to clause. Each rule allocates a cursor from
 * the incoming fragment and records its root index before advancing and matching tokens. On
 * success it calls SyncParent; on failure it resets to the root index so the next alternative
 * starts from the same place. Nested parts share that cursor through Save, Restore, Rollback and
 * Commit, so the helpers expect it where the caller left it.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

#nullable disable

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// The operators are tried in the order _DIFB, _LTEQB, _LTEQC, _GTEQB, _GTEQC, and the
		/// first block that yields an operand builds the node. Each block follows the same steps,
		/// so a new operator is added by copying one block and its Create call.
		/// </summary>
		protected override SqlExpr ComparisonExpressions(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex = 0;
			Token operatorToken;
			Token quantifier = null;
			SqlExpr operand = null;
			bool found;

			operatorToken = null;
			found = false;
			// When the cursor cannot be allocated, the operand is still attempted with
			// operatorMatched false, and the node is then built with a null operator token.
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DIFB, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						operatorToken = c.c.Value;
						found = TryQuantifiedOperand(ref c, true, out quantifier, out operand);
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				found = TryQuantifiedOperand(ref c, false, out quantifier, out operand);
			}
			if (found) {
				// SyncParent passes the cursor's progress up to the enclosing fragment before the
				// node is returned.
				c.c.SyncParent();
				return CreateDIFB(l, operatorToken, quantifier, operand);
			}
			// Resetting to the recorded root index lets the next operator test begin at the same
			// token this one examined.
			c.c.Reset(rootIndex);

			operatorToken = null;
			found = false;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LTEQB, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						operatorToken = c.c.Value;
						found = TryQuantifiedOperand(ref c, true, out quantifier, out operand);
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				found = TryQuantifiedOperand(ref c, false, out quantifier, out operand);
			}
			if (found) {
				c.c.SyncParent();
				return CreateLTEQB(l, operatorToken, quantifier, operand);
			}
			c.c.Reset(rootIndex);

			operatorToken = null;
			found = false;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LTEQC, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						operatorToken = c.c.Value;
						found = TryQuantifiedOperand(ref c, true, out quantifier, out operand);
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				found = TryQuantifiedOperand(ref c, false, out quantifier, out operand);
			}
			if (found) {
				c.c.SyncParent();
				return CreateLTEQC(l, operatorToken, quantifier, operand);
			}
			c.c.Reset(rootIndex);

			operatorToken = null;
			found = false;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._GTEQB, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						operatorToken = c.c.Value;
						found = TryQuantifiedOperand(ref c, true, out quantifier, out operand);
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				found = TryQuantifiedOperand(ref c, false, out quantifier, out operand);
			}
			if (found) {
				c.c.SyncParent();
				return CreateGTEQB(l, operatorToken, quantifier, operand);
			}
			c.c.Reset(rootIndex);

			operatorToken = null;
			found = false;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._GTEQC, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						operatorToken = c.c.Value;
						found = TryQuantifiedOperand(ref c, true, out quantifier, out operand);
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				found = TryQuantifiedOperand(ref c, false, out quantifier, out operand);
			}
			if (found) {
				c.c.SyncParent();
				return CreateGTEQC(l, operatorToken, quantifier, operand);
			}
			c.c.Reset(rootIndex);

			// No operator in this file matched, so the inherited comparison rule takes over.
			return base.ComparisonExpressions(l, in s);
		}

		/// <summary>
		/// Quantifiers are tried as ALL, ANY, SOME, and finally none, and ALL is only checked after
		/// a matched operator. For an input such as "&lt;= ANY (subquery)", the ALL test fails, ANY
		/// matches, and quantifier holds the ANY token when the operand parses.
		/// </summary>
		private bool TryQuantifiedOperand(ref CursorForFragment<Token> c, bool operatorMatched, out Token quantifier, out SqlExpr operand)
		{
			quantifier = null;
			if (operatorMatched) {
				c.c.Save();
				// With no token after the operator, there is nothing to quantify, so the operand
				// is parsed straight from the restored point.
				if (!c.c.MoveNext()) {
					c.c.Restore();
					if (TryComparisonOperand(ref c, out operand)) {
						return true;
					}
					c.c.Rollback();
					return false;
				}
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					quantifier = c.c.Value;
					if (TryComparisonOperand(ref c, out operand)) {
						return true;
					}
					// ALL matched but no operand followed, so the saved point is restored before
					// ANY is examined.
					c.c.Restore();
				} else {
					MλFailed(c.c.Value);
				}
			} else {
				c.c.Restore();
			}

			if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ANY_, this, default(RObjectType))) {
				MλMatched(c.c.Value);
				quantifier = c.c.Value;
				if (TryComparisonOperand(ref c, out operand)) {
					return true;
				}
				// Restoring here means SOME is tested against the same point ANY was.
				c.c.Restore();
			} else {
				MλFailed(c.c.Value);
			}

			if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SOME, this, default(RObjectType))) {
				MλMatched(c.c.Value);
				quantifier = c.c.Value;
				if (TryComparisonOperand(ref c, out operand)) {
					return true;
				}
				c.c.Restore();
			} else {
				MλFailed(c.c.Value);
			}

			// As the final fallback, the operand is parsed with no quantifier, and quantifier is
			// cleared so a failed quantifier token is not reported.
			c.c.Restore();
			quantifier = null;
			if (TryComparisonOperand(ref c, out operand)) {
				return true;
			}
			c.c.Rollback();
			return false;
		}

		/// <summary>
		/// The operand is built in two stages. UnaryExpression parses the first term, and its
		/// result is passed as the left side of AddExpression. A failure in either stage rolls back
		/// and returns false with operand null.
		/// </summary>
		private bool TryComparisonOperand(ref CursorForFragment<Token> c, out SqlExpr operand)
		{
			operand = null;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			SqlExpr unary = UnaryExpression(ref fragment);
			if (FailOps.MλIsFail(unary)) {
				c.c.Rollback();
				return false;
			}
			// Committing the unary stage before the second Save means the later Rollback applies
			// only to the AddExpression attempt.
			c.c.Sync();
			c.c.Commit();
			c.c.Save();
			fragment = c.c.CreateFragment();
			SqlExpr added = AddExpression(unary, ref fragment);
			if (FailOps.MλIsFail(added)) {
				c.c.Rollback();
				return false;
			}
			c.c.Sync();
			c.c.Commit();
			operand = added;
			return true;
		}

		/// <summary>
		/// Matches exactly one _STRINGCONST token. On no match it resets to the root index and
		/// returns null rather than a fail value.
		/// </summary>
		protected virtual Db2TypeStringConstantExpr TypeStringConstantExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex = 0;
			Token stringConstant = null;

			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._STRINGCONST, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						stringConstant = c.c.Value;
						c.c.SyncParent();
						return CreateTypeStringConstantExpr(stringConstant);
					}
					MλFailed(c.c.Value);
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		protected virtual Db2IsValidatedPredicate IsValidatedPredicate(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex;
			Token isToken = null;
			Token notToken = null;
			Token validatedToken = null;
			Db2AccordingToClause accordingTo = null;

			// If no cursor can be allocated, a predicate is still returned, holding l and null IS,
			// NOT, VALIDATED and clause values.
			if (!s.MλAlloc(ref c)) {
				c.c.Restore();
				c.c.SyncParent();
				return CreateValidatedPredicate(l, isToken, notToken, validatedToken, accordingTo);
			}
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext()) {
				if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IS, this, default(RObjectType))) {
					MλMatched(c.c.Value);
					isToken = c.c.Value;
					c.c.Save();
					bool validated;
					// With nothing after IS, TryMatchValidated is still called; it tries to
					// advance again and reports false.
					if (!c.c.MoveNext()) {
						validated = TryMatchValidated(ref c, out validatedToken);
					} else {
						if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType))) {
							MλMatched(c.c.Value);
							notToken = c.c.Value;
							validated = TryMatchValidated(ref c, out validatedToken);
						} else {
							MλFailed(c.c.Value);
							validated = false;
						}
						// Covers both "x IS VALIDATED", where the NOT test fails, and NOT not
						// followed by VALIDATED. The cursor returns to the point after IS, NOT is
						// dropped, and VALIDATED is tried again.
						if (!validated) {
							c.c.Restore();
							notToken = null;
							validated = TryMatchValidated(ref c, out validatedToken);
						}
					}
					if (validated) {
						// The clause is optional, so two save points are taken. A failed clause is
						// rolled back and the outer point restored, leaving the cursor just after
						// VALIDATED, and the predicate is still built.
						c.c.Save();
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						Db2AccordingToClause clause = AccordingToClause(in fragment);
						if (FailOps.MλIsFail(clause)) {
							c.c.Rollback();
							c.c.Restore();
						} else {
							c.c.Sync();
							c.c.Commit();
							accordingTo = clause;
						}
						c.c.SyncParent();
						return CreateValidatedPredicate(l, isToken, notToken, validatedToken, accordingTo);
					}
					// VALIDATED was not found after IS, so the save point taken after IS is
					// dropped before resetting and returning null.
					c.c.Rollback();
				} else {
					MλFailed(c.c.Value);
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Advances one token and reports whether it is _VALIDATED. At the end of input it returns
		/// false with validatedToken null.
		/// </summary>
		private bool TryMatchValidated(ref CursorForFragment<Token> c, out Token validatedToken)
		{
			validatedToken = null;
			if (!c.c.MoveNext()) {
				return false;
			}
			if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._VALIDATED, this, default(RObjectType))) {
				MλMatched(c.c.Value);
				validatedToken = c.c.Value;
				return true;
			}
			MλFailed(c.c.Value);
			return false;
		}
	}
}
