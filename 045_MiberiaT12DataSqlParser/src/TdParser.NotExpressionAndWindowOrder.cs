/*
 * Parses a prefix NOT or ^ before an operand, a unary expression followed by cast suffixes, and a
 * window ORDER BY with an optional RESET WHEN condition. NotUnaryExpression and NotExpression have
 * the same shape. Each first tries a prefix operator and drops it when the next token shows a
 * predicate form such as NOT IN. It then parses the operand from a sub-fragment; if that fails, it
 * resets to the start and parses the operand alone. NotUnaryExpression reads its operand through
 * UnaryExpressionWithTdCast, and each rule returns null after resetting to its root index when
 * nothing matches.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser
: SqlParser
{
	/// <summary>
	/// Tries ^ or NOT followed by a cast-aware operand and wraps the result with
	/// CreateNotExpression. If that fails, it parses the operand alone from the start of s. For NOT
	/// x the first branch returns a NOT node over x. For NOT BETWEEN the lookahead rejects the
	/// prefix and the fallback branch runs.
	/// </summary>
	protected override SqlExpr NotUnaryExpression(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int rootIndex = 0;
		Token next = null;
		// notTried limits the NOT test to one attempt, so the loop ends after at most one ^
		// attempt and one NOT attempt.
		bool notTried = false;
		bool atOperator = false;
		// started becomes false only when the fragment has no first token; the prefix loop is then
		// skipped.
		bool started = true;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				cursor.c.Save();
				Token circumflex = cursor.c.Value;
				// A leading ^ sets atOperator, which skips the NOT check on the first pass of the
				// loop.
				atOperator = circumflex != null && circumflex.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default);
				if (atOperator)
					this.MλMatched(circumflex);
				else
					this.MλFailed(circumflex);
			}
			else started = false;
		}
		else cursor.c.Restore();
		if (started)
		{
			while (true)
			{
				if (!atOperator)
				{
					if (notTried)
						break;
					notTried = true;
					Token notToken = cursor.c.Value;
					if (notToken == null || !notToken.MλMatch<RObjectType>(AnsiTokens._NOT, this, default))
					{
						this.MλFailed(notToken);
						break;
					}
					this.MλMatched(notToken);
				}
				// Looks at the token after the operator; if there is none, no operand can follow
				// and the prefix reading is abandoned.
				if (!MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref next))
					break;
				// Each of these tokens after the operator, as in ^= or NOT LIKE, marks a
				// comparison or predicate rather than a prefix NOT. The loop exits and the
				// fallback branch handles the input.
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._EQ, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(Tokens._MEETS, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._BETWEEN, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._LIKE, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._IN, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._SIMILAR, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._LIKE_REGEX, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._MEMBER, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._SUBMULTISET, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				// The operator token, either ^ or NOT, is passed to CreateNotExpression along with
				// the operand.
				Token notKeyword = cursor.c.Value;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlExpr ret = UnaryExpressionWithTdCast(in fragment);
				if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(ret))
				{
					// On success the cursor is synced past the operand, the save point is
					// committed and the parent fragment is synced before returning.
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateNotExpression(notKeyword, ret);
				}
				// Clearing atOperator after a failed operand sends the next pass to the single NOT
				// check.
				cursor.c.Rollback();
				cursor.c.Restore();
				atOperator = false;
			}
			cursor.c.Rollback();
		}
		// Every failed prefix attempt ends here, so the fallback re-reads the fragment from its
		// root.
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			SqlExpr foo = UnaryExpressionWithTdCast(in fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(foo))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return foo;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Parses a unary expression and then as many CastArgument suffixes as follow, collecting them
	/// in td_cast. With at least one suffix it returns CreateRightExpressionTdCast over the
	/// operand. With none, the first branch does not return, so the operand is parsed a second time
	/// in the fallback and returned bare. An operand with two suffixes yields a list of two.
	/// </summary>
	protected SqlExpr UnaryExpressionWithTdCast(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int rootIndex = 0;
		TdCastArgument castArg;
		IList<TdCastArgument> td_cast = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			SqlExpr foo1 = this.UnaryExpression(ref fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(foo1))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				bool anyCast = false;
				// count tracks the list size after each added suffix, and SetLength later trims
				// td_cast to that count.
				int count = (td_cast == null) ? 0 : td_cast.Count;
				while (true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					// The loop stops at the first suffix that fails to parse. Its partial parse is
					// rolled back, so the cursor stays after the last good suffix.
					castArg = this.CastArgument(in fragment);
					if (AnyTypeButStructMatch.MatcherOps.MλIsFail(castArg))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref td_cast, castArg);
					anyCast = true;
					count = (td_cast == null) ? 0 : td_cast.Count;
				}
				if (anyCast)
				{
					MatcherOps.SetLength(td_cast, count);
					cursor.c.SyncParent();
					return CreateRightExpressionTdCast(foo1, td_cast);
				}
			}
			else cursor.c.Rollback();
		}
		// Reached when the operand fails or when no cast suffix followed it.
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			SqlExpr foo = this.UnaryExpression(ref fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(foo))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				SqlExpr ret = foo;
				cursor.c.SyncParent();
				return ret;
			}
			else cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Works like NotUnaryExpression, but the operand is a predicate on the left operand l, parsed
	/// by PredicateValues. The NOT node wraps that predicate result. The fallback parses
	/// PredicateValues(l) without NOT, and its result may be l itself.
	/// </summary>
	protected override SqlExpr NotExpression(SqlExpr l, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int rootIndex = 0;
		Token next = null;
		bool notTried = false;
		bool atOperator = false;
		bool started = true;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				cursor.c.Save();
				Token circumflex = cursor.c.Value;
				atOperator = circumflex != null && circumflex.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default);
				if (atOperator)
					this.MλMatched(circumflex);
				else
					this.MλFailed(circumflex);
			}
			else started = false;
		}
		else cursor.c.Restore();
		if (started)
		{
			while (true)
			{
				if (!atOperator)
				{
					if (notTried)
						break;
					notTried = true;
					Token notToken = cursor.c.Value;
					if (notToken == null || !notToken.MλMatch<RObjectType>(AnsiTokens._NOT, this, default))
					{
						this.MλFailed(notToken);
						break;
					}
					this.MλMatched(notToken);
				}
				if (!MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref next))
					break;
				// As in NotUnaryExpression, these next tokens end the prefix attempt and leave the
				// input to the fallback PredicateValues call.
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._EQ, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(Tokens._MEETS, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._BETWEEN, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._LIKE, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._IN, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._SIMILAR, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._LIKE_REGEX, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._MEMBER, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				if (next != null && next.MλMatch<RObjectType>(AnsiTokens._SUBMULTISET, this, default)) { this.MλMatched(next); break; }
				this.MλFailed(next);
				Token notKeyword = cursor.c.Value;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				SqlExpr foo16 = this.PredicateValues(l, ref fragment);
				// PredicateValues gives l back when no predicate follows the NOT (as in DEFAULT 'a' NOT NULL): no NOT node then.
				if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(foo16) && !ReferenceEquals(foo16, l))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					SqlExpr ret = foo16;
					cursor.c.SyncParent();
					return CreateNotExpression(notKeyword, ret);
				}
				cursor.c.Rollback();
				cursor.c.Restore();
				// Clearing atOperator sends a failed ^ attempt to one NOT check before the loop
				// ends.
				atOperator = false;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// Unlike the NOT branch, this accepts a result equal to l, so a missing predicate
			// still counts as a match here.
			SqlExpr foo20 = this.PredicateValues(l, ref fragment);
			if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(foo20))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				SqlExpr foo23 = foo20;
				cursor.c.SyncParent();
				return foo23;
			}
			else cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
	/// <summary>
	/// Parses ORDER BY with one or more comma-separated OrderByValue items, then an optional RESET
	/// WHEN expression. A missing ORDER or BY, or a failed item list, returns null after resetting
	/// to rootIndex. A failure inside the RESET WHEN part drops only that part and still returns
	/// the ORDER BY node.
	/// </summary>
	protected override SqlOrderBy WindowOrderClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int rootIndex = 0;
		Token orderToken = null;
		Token byToken = null;
		IList<SqlOrderByValue> sequence = null;
		IList<Token> list = null;
		SqlExpr expressionOrder = null;
		Token when = null;
		Token reset = null;
		// These hold the optional parts as they were before RESET was tried, so a partial RESET
		// WHEN can be undone.
		SqlExpr savedExpressionOrder = null;
		Token savedWhen = null;
		Token savedReset = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ORDER, this, default))
			{
				this.MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			this.MλMatched(cursor.c.Value);
			orderToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default))
			{
				this.MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			this.MλMatched(cursor.c.Value);
			byToken = cursor.c.Value;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// Minimum 1 and maximum int.MaxValue require at least one item. sequence receives the
			// parsed items and list receives the tokens Seq collects alongside them.
			if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlOrderByValue, TdParser>(this, ref fragment, new SequenceElementParser<SqlOrderByValue, TdParser>((TdParser p, Fragment<Token> s2) => p.OrderByValue(ref s2)), AnsiTokens._COMMA, ref sequence, ref list, false, 1, int.MaxValue)))
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.Save();
			// If no token follows the list, the clause ends here with reset, when and
			// expressionOrder still null.
			if (!cursor.c.MoveNext())
			{
				cursor.c.SyncParent();
				return CreateWindowOrderBy(orderToken, byToken, sequence, list, reset, when, expressionOrder);
			}
			savedExpressionOrder = expressionOrder;
			savedWhen = when;
			savedReset = reset;
			// A token other than RESET is not kept; the path falls through to the restore at the
			// end.
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RESET, this, default))
			{
				this.MλFailed(cursor.c.Value);
			}
			else
			{
				this.MλMatched(cursor.c.Value);
				reset = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WHEN, this, default))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						when = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// The condition after RESET WHEN is a full Expression, and only a
						// successful parse sets expressionOrder.
						SqlExpr expression = this.Expression(ref fragment);
						if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
						{
							cursor.c.Sync();
							cursor.c.Commit();
							expressionOrder = expression;
							cursor.c.SyncParent();
							return CreateWindowOrderBy(orderToken, byToken, sequence, list, reset, when, expressionOrder);
						}
						else cursor.c.Rollback();
					}
				}
			}
		}
		// Every incomplete RESET WHEN path ends here. The cursor returns to the save point taken
		// after the list, and the three optional parts take their saved values, so the result
		// covers only ORDER BY and its items.
		cursor.c.Restore();
		expressionOrder = savedExpressionOrder;
		when = savedWhen;
		reset = savedReset;
		cursor.c.SyncParent();
		return CreateWindowOrderBy(orderToken, byToken, sequence, list, reset, when, expressionOrder);
	}
}
