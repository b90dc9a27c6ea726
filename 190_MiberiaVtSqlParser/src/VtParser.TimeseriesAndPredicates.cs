/*
 * Extends the base SQL parser with dialect rules for a rows-match rule, a timeseries clause,
 * prefix NOT, LIKE-style predicates and postfix operators. Each method allocates a cursor over its
 * token fragment and records the root index. It then matches keyword tokens directly, or calls
 * sub-rules on child fragments bracketed by Save, with Rollback on failure or Sync and Commit on
 * success. A successful path calls SyncParent and builds the node with a Create factory. A failed
 * path resets to the root index and either returns null or tries a further alternative, and
 * PredicateRightValues and PostfixExpression try their new forms before deferring to the base
 * class.
 */
using System.Runtime;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Parser
{
	public partial class VtParser : SqlParser
	{
		/// <summary>
		/// Matches ROWS MATCH, then ALL or FIRST, then EVENT or EVENTS, and passes the four matched
		/// tokens to CreateMacthRule; a missing keyword ends in a reset to the root index and a
		/// null result.
		/// </summary>
		protected virtual VtMatchRule MatchRule(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			// Bit flags: bit 1 marks the ALL/FIRST alternative as tried and bit 0 the EVENT/EVENTS
			// one, so each retry label tests its second keyword at most once before rolling back.
			uint l = 0;
			int p = 0;
			Token r = null;
			Token t = null;
			Token al = null;
			Token @as = null;
			if (!s.MλAlloc(ref c)) goto A;
			// The root index is kept so every failure path can Reset the cursor to where this rule
			// began, leaving the caller's position unchanged.
			p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto C;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto C;
			}
			Success:
			MλMatched(c.c.Value);
			r = c.c.Value; // !(^^^)!
			if (!c.c.MoveNext()) goto C;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MATCH, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto C;
			}
			Success2:
			MλMatched(c.c.Value);
			t = c.c.Value; // !(^^^)!
			if (!c.c.MoveNext()) goto C;
			// Save records the position of the ALL/FIRST token; F restores it when no token
			// follows that keyword.
			c.c.Save();
			l &= ~(1u << 1);
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto E;
			}
			MλMatched(c.c.Value);
			Success3:
			al = c.c.Value; // ^^^
			if (!c.c.MoveNext()) goto F;
			c.c.Save();
			l &= ~(1u << 0);
			// EVENT is tried first; label G tests EVENTS on the same token, and the shared
			// Success4 label stores either spelling in @as.
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Tokens._EVENT, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto G;
			}
			MλMatched(c.c.Value);
			Success4:
			@as = c.c.Value; // ^^^
			goto H;
		G:
			if ((l & (1u << 0)) == 0) { l |= (1u << 0);
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Tokens._EVENTS, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); }
			else 
			{
				MλMatched(c.c.Value);
				goto Success4; 
			}}
			// Neither EVENT nor EVENTS matched: the save points are unwound through F and E, where
			// FIRST may still be tried, before C resets and returns null.
			c.c.Rollback();
		F:
			c.c.Restore();
		E:
			if ((l & (1u << 1)) == 0) { l |= (1u << 1);
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); }
			else 
			{
				MλMatched(c.c.Value);
				goto Success3; 
			}}
			c.c.Rollback();
		C:
			c.c.Reset(p); goto B;
		A:
			c.c.Restore(); goto G;
		H:
			c.c.SyncParent();
			return CreateMacthRule(r, t, al, @as);
		B:
			return null;
		}
		/// <summary>
		/// Parses TIMESERIES, a name, AS, a literal and an over-expression, then an optional ORDER
		/// BY, and builds the clause from the keyword tokens and parsed parts.
		/// </summary>
		protected virtual VtTimeSeriesClause TimeseriesClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint l = 0;
			int p = 0;
			Token r = null;
			SqlName t = null;
			SqlName al = null;
			Token @as = null;
			SqlLiteral bc = null;
			SqlLiteral bd = null;
			SqlOverExpression be = null;
			SqlOverExpression bf = null;
			SqlOrderBy bg = null;
			SqlOrderBy bh = null;
			SqlOrderBy bi = bh;
			if (!s.MλAlloc(ref c)) goto C;
			p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto D;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Tokens._TIMESERIES, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto D;
			}
			Success:
			MλMatched(c.c.Value);
			r = c.c.Value; // !(^^^)!
			c.c.Save();
			t = Name(c.c.CreateFragment());
			// Name, Literal and OverExpression are all required; if any of them fails, its save
			// point is rolled back and D resets the cursor and returns null.
			if (t.MλIsFail()) { c.c.Rollback(); goto D; }
			c.c.Sync(); c.c.Commit();
			al = t; // ^(...)~
			if (!c.c.MoveNext()) goto D;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto D;
			}
			Success2:
			MλMatched(c.c.Value);
			@as = c.c.Value; // ^(^
			c.c.Save();
			bc = Literal(c.c.CreateFragment());
			if (bc.MλIsFail()) { c.c.Rollback(); goto D; }
			c.c.Sync(); c.c.Commit();
			bd = bc; // (^)!
			c.c.Save();
			be = OverExpression(c.c.CreateFragment());
			if (be.MλIsFail()) { c.c.Rollback(); goto D; }
			c.c.Sync(); c.c.Commit();
			bf = be; // (^)?
			// ORDER BY is optional: bit 0 and the saved bi value let label C restore the cursor
			// and keep bh null when OrderBy fails, so the clause still succeeds.
			c.c.Save();
			l &= ~(1u << 0);
			bi = bh;
			c.c.Save();
			bg = OrderBy(c.c.CreateFragment());
			if (bg.MλIsFail()) { c.c.Rollback(); }
			else { c.c.Sync(); c.c.Commit(); bh = bg; goto F; }
		C:
			if ((l & (1u << 0)) == 0) { l |= (1u << 0);
			c.c.Restore();
			bh = bi; goto F; }
			c.c.Rollback();
		D:
			c.c.Reset(p); goto E;
		F:
			c.c.SyncParent();
			// bh is null when no ORDER BY was present.
			return CreateTimeseriesClause(r, al, @as, bd, bf, bh);
		E:
			return null;
		}
		/// <summary>
		/// Treats NOT as a prefix only when the token after it does not start a negated predicate;
		/// otherwise, or if that path fails, it falls back to PredicateValues on the whole fragment
		/// with l as the left operand.
		/// </summary>
		protected override SqlExpr NotExpression(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint p = 0;
			int r = 0;
			Token t = null;
			Token al = null;
			SqlExpr @as = null;
			if (!s.MλAlloc(ref c)) goto A;
			r = c.c.RootIndex;
			if (!c.c.MoveNext()) goto A;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto A;
			}
			Success:
			MλMatched(c.c.Value);
			// GetRelativeItem reads the token after NOT into t; when it returns false, the flow
			// jumps to A and the fallback.
			if (c.c.GetRelativeItem(1, ref t))
			{
				p &= ~(1u << 9);
				p &= ~(1u << 8);
				p &= ~(1u << 7);
				p &= ~(1u << 6);
				p &= ~(1u << 5);
				p &= ~(1u << 4);
				p &= ~(1u << 3);
				p &= ~(1u << 2);
				p &= ~(1u << 1);
				p &= ~(1u << 0);
				// Example: for NOT LIKE 'a%', t is LIKE, so the BETWEEN test fails, B then matches
				// LIKE and jumps to A, and the tokens are left for the PredicateValues branch at
				// D.
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._BETWEEN, this, default(RObjectType))))
				{
					MλFailed(t); goto B;
				}
				Success2:
				MλMatched(t);
			}
			goto A;
		A:
			c.c.Reset(r);
			goto D;
		B:
			do
			{
				if ((p & (1u << 0)) == 0) { p |= (1u << 0);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIKE, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 1)) == 0) { p |= (1u << 1);
				if (!(t is { } && t.MλMatch(Tokens._LIKEB, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 2)) == 0) { p |= (1u << 2);
				if (!(t is { } && t.MλMatch(Tokens._ILIKEB, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 3)) == 0) { p |= (1u << 3);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 4)) == 0) { p |= (1u << 4);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._SIMILAR, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 5)) == 0) { p |= (1u << 5);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIKE_REGEX, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 6)) == 0) { p |= (1u << 6);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._MEMBER, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 7)) == 0) { p |= (1u << 7);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._SUBMULTISET, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
				if ((p & (1u << 8)) == 0) { p |= (1u << 8);
				if (!(t is { } && t.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType))))
				{
					MλFailed(t); }
				else 
				{
					MλMatched(t);
					goto A; 
				}}
			}
			while (false);
			// al holds the NOT token; the operand parsed by PredicateValues replaces l, and the
			// two become the NOT expression.
			al = c.c.Value; // ^(^^^)^
			c.c.Save();
			@as = PredicateValues(l, c.c.CreateFragment());
			if (@as.MλIsFail()) { c.c.Rollback(); goto A; }
			c.c.Sync(); c.c.Commit();
			l = @as; // ^(^...)^
			c.c.SyncParent();
			return CreateNotExpression(al, l);
		// Fallback alternative: a fresh cursor parses PredicateValues with l from the start of the
		// fragment, returning its result directly, or null when it fails.
		D:
			SqlExpr be = null;
			if (!s.MλAlloc(ref c)) goto F;
			r = c.c.RootIndex;
			c.c.Save();
			be = PredicateValues(l, c.c.CreateFragment());
			if (be.MλIsFail()) { c.c.Rollback(); goto F; }
			c.c.Sync(); c.c.Commit();
			l = be; // (^)!
			goto G;
		F:
			c.c.Reset(r);
			goto H;
		G:
			c.c.SyncParent();
			return l;
		H:
			return null;
		}
		/// <summary>
		/// Tries the dialect's LikePredicate first; if it fails, the cursor is reset and the base
		/// class parses the same fragment.
		/// </summary>
		protected override SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int p = 0;
			SqlExpr r = null;
			SqlExpr t = null;
			if (!s.MλAlloc(ref c)) goto G;
			p = c.c.RootIndex;
			c.c.Save();
			r = LikePredicate(l, c.c.CreateFragment());
			if (r.MλIsFail()) { c.c.Rollback(); goto G; }
			c.c.Sync(); c.c.Commit();
			t = r; // ^!
			goto E;
		G:
			c.c.Reset(p);
			goto F;
		E:
			c.c.SyncParent();
			return t;
		F:
			return base.PredicateRightValues(l, in s);
		}
		/// <summary>
		/// Parses an optional NOT, a like operator, an operand and an optional escape specifier,
		/// with l as the left side; t holds the NOT token or stays null.
		/// </summary>
		protected virtual SqlExpr LikePredicate(SqlExpr l, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint p = 0;
			int r = 0;
			Token t = null;
			VtLikeOperator al = null;
			VtLikeOperator @as = null;
			SqlExpr bc = null;
			SqlExpr bd = null;
			SqlExpr be = null;
			SqlExpr bf = null;
			SqlEscapeSpecifier bg = null;
			SqlEscapeSpecifier bh = null;
			SqlEscapeSpecifier bi = bh;
			Token bj = t;
			if (!s.MλAlloc(ref c)) goto B;
			r = c.c.RootIndex;
			c.c.Save();
			// Bit 1 marks the attempt without NOT; it is set at once when no token exists, so a
			// later failure at E does not retry.
			if (!c.c.MoveNext()) p |= 1u << 1;
			else
			{
				p &= ~(1u << 1);
				// bj keeps the value of t from before NOT (null), so E can clear t when it
				// restores the cursor and retries without NOT.
				bj = t; // !(^^^)!
				if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))))
				{
					MλFailed(c.c.Value); goto E;
				}
				Success:
				MλMatched(c.c.Value);
				t = c.c.Value; // !(^^^)!
			}
			A:
			c.c.Save();
			al = LikeOperator(c.c.CreateFragment());
			// A failure after a matched NOT returns to E, which restores the position before NOT
			// once and reparses from A without it; a second failure resets and returns null.
			if (al.MλIsFail()) { c.c.Rollback();goto E; }
			c.c.Sync(); c.c.Commit();
			@as = al; // (^)!
			c.c.Save();
			bc = UnaryExpression(c.c.CreateFragment());
			if (bc.MλIsFail()) { c.c.Rollback();goto E; }
			c.c.Sync(); c.c.Commit();
			bd = bc; // (^)!
			c.c.Save();
			// The unary operand is passed as the left input of AddExpression, and only
			// AddExpression's result bf is used as the pattern.
			be = AddExpression(bd, c.c.CreateFragment());
			if (be.MλIsFail()) { c.c.Rollback();goto E; }
			c.c.Sync(); c.c.Commit();
			bf = be; // (^)?
			c.c.Save();
			// The escape specifier is optional and handled like ORDER BY in TimeseriesClause: on
			// failure, B restores the cursor and bh stays null.
			p &= ~(1u << 0);
			bi = bh;
			c.c.Save();
			bg = EscapeSpecifier(c.c.CreateFragment());
			if (bg.MλIsFail()) { c.c.Rollback(); }
			else { c.c.Sync(); c.c.Commit(); bh = bg; goto F; }
		B:
			if ((p & (1u << 0)) == 0) { p |= (1u << 0);
			c.c.Restore();
			bh = bi;
			goto F; }
			c.c.Rollback();
		E:
			if ((p & (1u << 1)) == 0) {
			c.c.Restore(); p |= (1u << 1);
			t = bj;
			goto A; }
			c.c.Rollback();
			c.c.Reset(r); goto H;
		F:
			c.c.SyncParent();
			return CreateLikePredicate(l, t, @as, bf, bh);
		H:
			return null;
		}
		/// <summary>
		/// Tries a ! suffix through CreateFactorialOperator, then ExplicitLiteralCast on left, and
		/// finally the base PostfixExpression; each failed attempt resets the cursor before the
		/// next.
		/// </summary>
		protected override SqlExpr PostfixExpression(SqlExpr left, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int l = 0;
			Token p = null;
			if (!s.MλAlloc(ref c)) goto B;
			l = c.c.RootIndex;
			if (!c.c.MoveNext()) goto B;
			if (!(c.c.Value is { } && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXCLAMATIONMARK, this, default(RObjectType))))
			{
				MλFailed(c.c.Value); goto B;
			}
			Success:
			MλMatched(c.c.Value);
			p = c.c.Value; // !(^^^)!
			goto C;
		B:
			c.c.Reset(l);
			goto D;
		C:
			c.c.SyncParent();
			return CreateFactorialOperator(left, p);
		D:
			SqlExpr t = null;
			SqlExpr al = null;
			// The second attempt allocates a new cursor from s, since the first one was reset to
			// the root index.
			if (!s.MλAlloc(ref c)) goto F;
			l = c.c.RootIndex;
			c.c.Save();
			t = ExplicitLiteralCast(left, c.c.CreateFragment());
			if (t.MλIsFail()) { c.c.Rollback(); goto F; }
			c.c.Sync(); c.c.Commit();
			al = t; // !(^)!
			goto G;
		F:
			c.c.Reset(l);
			goto H;
		G:
			c.c.SyncParent();
			return al;
		H:
			return base.PostfixExpression(left, in s);
		}
	}
}
