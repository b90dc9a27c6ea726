/*
 * Parses the clauses that may follow a select list, plus the asterisk and select-list items, from
 * a fragment of Coco tokens. Each rule returns an AST node, or null when nothing matches. Every
 * rule uses the same cursor protocol. It allocates a cursor on its input fragment and records the
 * root index, then calls Save before handing a sub-fragment to a nested rule. If that rule fails,
 * the cursor is rolled back; if it succeeds, Sync and Commit are called. The rule ends with
 * SyncParent on success or Reset to the root index on failure. Ordered alternatives return the
 * first attempt that does not fail, so their order decides which clause wins, and SelectBodyOption
 * and LimitClause fall back to TryRecover before giving up.
 */
#pragma warning disable CS8618

namespace Miberia.AnsiSql.Parser
{
/// <summary>
/// Auto-generated parser for <see cref="Miberia.AnsiSql.AST.SqlSource"/>.
/// </summary>
public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser
{
	/// <summary>
	/// Parses one select-body clause by trying WINDOW, INTO, FROM, WHERE, GROUP BY, QUALIFY,
	/// HAVING, ORDER BY and LIMIT in that order, each from the start of s, and returns the first
	/// one that does not fail. If all nine fail, TryRecover is called with SelectBodyRecovery. Null
	/// is returned only when that recovery also fails.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlSelectBodyClause SelectBodyOption(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		// One cursor variable serves every alternative below; it is allocated over s again before
		// each attempt rather than carried forward from the previous one.
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Miberia.AnsiSql.AST.SqlWindowClause wc;
		wc = default(Miberia.AnsiSql.AST.SqlWindowClause);
		global::Miberia.AnsiSql.AST.SqlWindowClause clause_element0;
		clause_element0 = default(Miberia.AnsiSql.AST.SqlWindowClause);
		global::Miberia.AnsiSql.AST.SqlInto ic;
		ic = default(Miberia.AnsiSql.AST.SqlInto);
		global::Miberia.AnsiSql.AST.SqlInto clause_element1;
		clause_element1 = default(Miberia.AnsiSql.AST.SqlInto);
		global::Miberia.AnsiSql.AST.SqlFromClause fc;
		fc = default(Miberia.AnsiSql.AST.SqlFromClause);
		global::Miberia.AnsiSql.AST.SqlFromClause clause_element2;
		clause_element2 = default(Miberia.AnsiSql.AST.SqlFromClause);
		global::Miberia.AnsiSql.AST.SqlWhereClause wc0;
		wc0 = default(Miberia.AnsiSql.AST.SqlWhereClause);
		global::Miberia.AnsiSql.AST.SqlWhereClause clause_element3;
		clause_element3 = default(Miberia.AnsiSql.AST.SqlWhereClause);
		global::Miberia.AnsiSql.AST.SqlGroupBy gc;
		gc = default(Miberia.AnsiSql.AST.SqlGroupBy);
		global::Miberia.AnsiSql.AST.SqlGroupBy clause_element4;
		clause_element4 = default(Miberia.AnsiSql.AST.SqlGroupBy);
		global::Miberia.AnsiSql.AST.SqlQualify cq;
		cq = default(Miberia.AnsiSql.AST.SqlQualify);
		global::Miberia.AnsiSql.AST.SqlQualify clause_element5;
		clause_element5 = default(Miberia.AnsiSql.AST.SqlQualify);
		global::Miberia.AnsiSql.AST.SqlHavingClause hc;
		hc = default(Miberia.AnsiSql.AST.SqlHavingClause);
		global::Miberia.AnsiSql.AST.SqlHavingClause clause_element6;
		clause_element6 = default(Miberia.AnsiSql.AST.SqlHavingClause);
		global::Miberia.AnsiSql.AST.SqlOrderBy oc;
		oc = default(Miberia.AnsiSql.AST.SqlOrderBy);
		global::Miberia.AnsiSql.AST.SqlOrderBy clause_element7;
		clause_element7 = default(Miberia.AnsiSql.AST.SqlOrderBy);
		global::Miberia.AnsiSql.AST.SqlLimitClause lc;
		lc = default(Miberia.AnsiSql.AST.SqlLimitClause);
		global::Miberia.AnsiSql.AST.SqlLimitClause clause_element8;
		clause_element8 = default(Miberia.AnsiSql.AST.SqlLimitClause);
		global::Miberia.AnsiSql.AST.SqlFromClause fc0;
		fc0 = default(Miberia.AnsiSql.AST.SqlFromClause);
		global::Miberia.AnsiSql.AST.SqlFromClause clause_element9;
		clause_element9 = default(Miberia.AnsiSql.AST.SqlFromClause);
		// The root index is recorded so that a failed attempt can be undone with Reset, and the
		// next alternative then starts at the same first token.
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		// This checkpoint is what Rollback returns to when WindowClause fails; on success, Sync
		// takes over the nested rule's progress and Commit drops the checkpoint.
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		wc = p.WindowClause(in f);
		// Failure is tested with MλIsFail instead of a direct null comparison; a failed attempt
		// rolls back and control moves on to the next alternative.
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(wc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element0 = wc;
		goto l0;
		}
		}
		// Reached after a failed attempt or when no cursor could be allocated; restoring the root
		// index lets the INTO attempt see the same tokens.
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return clause_element0;
		l1:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p0;
		p0 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f0;
		f0 = c.c.CreateFragment();
		ic = p0.Into(in f0);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ic))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element1 = ic;
		goto l2;
		}
		}
		c.c.Reset(index);
		goto l3;
		l2:
		c.c.SyncParent();
		return clause_element1;
		l3:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p1;
		p1 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f1;
		f1 = c.c.CreateFragment();
		fc = p1.From(in f1);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element2 = fc;
		goto l4;
		}
		}
		c.c.Reset(index);
		goto l5;
		l4:
		c.c.SyncParent();
		return clause_element2;
		l5:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p2;
		p2 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f2;
		f2 = c.c.CreateFragment();
		wc0 = p2.WhereClause(in f2);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(wc0))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element3 = wc0;
		goto l6;
		}
		}
		c.c.Reset(index);
		goto l7;
		l6:
		c.c.SyncParent();
		return clause_element3;
		l7:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p3;
		p3 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f3;
		f3 = c.c.CreateFragment();
		gc = p3.GroupBy(in f3);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(gc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element4 = gc;
		goto l8;
		}
		}
		c.c.Reset(index);
		goto l9;
		l8:
		c.c.SyncParent();
		return clause_element4;
		l9:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p4;
		p4 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f4;
		f4 = c.c.CreateFragment();
		cq = p4.Qualify(in f4);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cq))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element5 = cq;
		goto l10;
		}
		}
		c.c.Reset(index);
		goto l11;
		l10:
		c.c.SyncParent();
		return clause_element5;
		l11:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p5;
		p5 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f5;
		f5 = c.c.CreateFragment();
		hc = p5.Having(in f5);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element6 = hc;
		goto l12;
		}
		}
		c.c.Reset(index);
		goto l13;
		l12:
		c.c.SyncParent();
		return clause_element6;
		l13:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p6;
		p6 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f6;
		f6 = c.c.CreateFragment();
		oc = p6.OrderBy(in f6);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(oc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element7 = oc;
		goto l14;
		}
		}
		c.c.Reset(index);
		goto l15;
		l14:
		c.c.SyncParent();
		return clause_element7;
		l15:
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p7;
		p7 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f7;
		f7 = c.c.CreateFragment();
		lc = p7.LimitClause(in f7);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lc))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element8 = lc;
		goto l16;
		}
		}
		c.c.Reset(index);
		goto l17;
		l16:
		c.c.SyncParent();
		return clause_element8;
		l17:
		fc0 = this.TryRecover<Miberia.AnsiSql.AST.SqlFromClause>(in s, SelectBodyRecovery, Miberia.AnsiSql.AST.SqlFromClause.Factory);
		if(!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fc0))
		{
		clause_element9 = fc0;
		return clause_element9;
		}
		// Null tells the caller that no select-body clause starts at this position, even after
		// recovery.
		return null;
	}

	/// <summary>
	/// Has a single alternative, a set quantifier parsed from the start of s and returned as the
	/// start option. Unlike SelectBodyOption there is no recovery, so a failed quantifier resets
	/// the cursor and returns null.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.ISqlSelectBodyStartOption SelectBodyStartOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Miberia.AnsiSql.AST.SqlSetQuantifier quantifier;
		quantifier = default(Miberia.AnsiSql.AST.SqlSetQuantifier);
		global::Miberia.AnsiSql.AST.SqlSetQuantifier clause_element1;
		clause_element1 = default(Miberia.AnsiSql.AST.SqlSetQuantifier);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		quantifier = p.SetQuantifier(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(quantifier))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element1 = quantifier;
		goto l0;
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return clause_element1;
		l1:
		return null;
	}

	/// <summary>
	/// Matches the QUALIFY keyword followed by an expression and builds the node with
	/// CreateQualify. A missing keyword is reported through MλFailed. If the keyword matches but
	/// the expression fails, Reset also gives the keyword back, so the result is null with nothing
	/// consumed.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlQualify Qualify(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Zenletia.Parsers.Coco.Token qct;
		qct = default(Zenletia.Parsers.Coco.Token);
		global::Miberia.AnsiSql.AST.SqlExpr e;
		e = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Miberia.AnsiSql.AST.SqlExpr e0;
		e0 = default(Miberia.AnsiSql.AST.SqlExpr);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		// MoveNext steps onto the first token; an empty fragment fails here without any token
		// being reported.
		if(c.c.MoveNext())
		{
		// The null check keeps MλMatch from being called on a missing token value; a null value
		// counts as a mismatch and is still passed to MλFailed.
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._QUALIFY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		qct = c.c.Value;
		// The checkpoint is taken after the keyword, so Rollback on a failed expression only
		// undoes the expression attempt; the keyword itself is undone later by Reset.
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		e = p.Expression(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		e0 = e;
		goto l0;
		}
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		// The node is built from the QUALIFY token as well as the expression, not from the
		// expression alone.
		return CreateQualify(qct, e0);
		l1:
		return null;
	}

	/// <summary>
	/// Parses LIMIT, an optional offset part and a count expression, trying the form with an offset
	/// first and backtracking once to the plain form. Bit 0 of state0 records that the plain form
	/// has been tried, so the retry at l1 happens at most once. If LIMIT is missing or both forms
	/// fail, the cursor is reset and TryRecover with LimitClauseRecovery gets the last chance.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlLimitClause LimitClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		uint state0;
		state0 = 0u;
		int index;
		index = 0;
		global::Zenletia.Parsers.Coco.Token limit_token;
		limit_token = default(Zenletia.Parsers.Coco.Token);
		global::Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause offset_within;
		offset_within = default(Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause);
		global::Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause offset_within_backup;
		offset_within_backup = null;
		global::Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause offset_within_element1;
		offset_within_element1 = null;
		global::Miberia.AnsiSql.AST.SqlExpr e;
		e = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Miberia.AnsiSql.AST.SqlExpr e0;
		e0 = default(Miberia.AnsiSql.AST.SqlExpr);
		// offset_within_backup holds the value (null) that the offset slot must return to when the
		// parser backtracks to the form without an offset.
		offset_within_backup = offset_within_element1;
		// A missing cursor, an empty fragment or a first token other than LIMIT all jump to l2,
		// which resets the cursor and goes to recovery.
		if(!s.MλAlloc(ref c))
		{
		goto l2;
		}
		index = c.c.RootIndex;
		if(!c.c.MoveNext())
		{
		goto l2;
		}
		if(!(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._LIMIT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
		{
		this.MλFailed(c.c.Value);
		goto l2;
		}
		this.MλMatched(c.c.Value);
		limit_token = c.c.Value;
		// This first checkpoint marks the position just after LIMIT; Restore at l1 returns to it
		// for the retry, and the Rollback just before l2 discards it.
		c.c.Save();
		// 4294967294u has every bit set except bit 0, so this clears the retry flag before the
		// first pass.
		state0 &= 4294967294u;
		offset_within_backup = offset_within_element1;
		// This second checkpoint belongs to the OffsetWithin attempt: Rollback undoes it on
		// failure and Commit drops it on success.
		c.c.Save();
		// OffsetWithin takes its fragment by value rather than by in, so the new fragment is
		// passed directly.
		offset_within = this.OffsetWithin(c.c.CreateFragment());
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(offset_within))
		{
		c.c.Rollback();
		// Without an offset prefix, control goes to l1 to retry from just after LIMIT.
		goto l1;
		}
		c.c.Sync();
		c.c.Commit();
		offset_within_element1 = offset_within;
		// Both passes meet here: the first with offset_within_element1 set, the retry with it back
		// at null.
		l0:
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		e = p.Expression(in f);
		// A failed count expression falls through to l1, so even after a successful offset the
		// parser retries without it. For LIMIT 10, 20 the first pass takes 10 and the comma as the
		// offset and 20 as the count. For LIMIT 20, OffsetWithin finds no comma, so the retry
		// parses 20 as the count with no offset.
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		e0 = e;
		goto l3;
		}
		l1:
		if((state0 & 1u)==0)
		{
		state0 |= 1u;
		c.c.Restore();
		// Drops any offset kept from the first pass, so a node built by the plain form carries no
		// offset.
		offset_within_element1 = offset_within_backup;
		goto l0;
		}
		// Discards the checkpoint taken right after LIMIT before the full reset to the root index.
		c.c.Rollback();
		l2:
		c.c.Reset(index);
		goto l4;
		l3:
		c.c.SyncParent();
		// offset_within_element1 is null here when the plain form succeeded.
		return CreateLimitClause(limit_token, offset_within_element1, e0);
		l4:
		global::Miberia.AnsiSql.AST.SqlLimitClause recovery;
		recovery = default(Miberia.AnsiSql.AST.SqlLimitClause);
		global::Miberia.AnsiSql.AST.SqlLimitClause clause_element2;
		clause_element2 = default(Miberia.AnsiSql.AST.SqlLimitClause);
		// Recovery runs whenever normal parsing failed, and its node is built by
		// SqlLimitClause.Factory; null is returned only if recovery fails too.
		recovery = this.TryRecover<Miberia.AnsiSql.AST.SqlLimitClause>(in s, global::Miberia.AnsiSql.Parser.SqlParser.LimitClauseRecovery, Miberia.AnsiSql.AST.SqlLimitClause.Factory);
		if(!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovery))
		{
		clause_element2 = recovery;
		return clause_element2;
		}
		return null;
	}

	/// <summary>
	/// Parses the leading part of LIMIT offset, count: an expression that must be followed directly
	/// by a comma. The node holds that expression and the comma as a Punctuator.Comma atom. Without
	/// the comma the attempt is reset and null is returned, which sends LimitClause to its form
	/// without an offset.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause OffsetWithin(global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Miberia.AnsiSql.AST.SqlExpr first_numeric_expr;
		first_numeric_expr = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Miberia.AnsiSql.AST.SqlExpr second_numeric_expr;
		second_numeric_expr = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Zenletia.Parsers.Coco.Token comma;
		comma = default(Zenletia.Parsers.Coco.Token);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		first_numeric_expr = p.Expression(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first_numeric_expr))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		// The single parsed expression is the one stored in the node.
		second_numeric_expr = first_numeric_expr;
		// The comma is read straight from the cursor after Sync, so it must be the very next token
		// after the expression; running out of tokens here also fails.
		if(c.c.MoveNext())
		{
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		comma = c.c.Value;
		goto l0;
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return new Miberia.AnsiSql.AST.SqlOffsetWithinLimitClause(second_numeric_expr, ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma));
		l1:
		return null;
	}

	/// <summary>
	/// Parses WINDOW followed by a COMMA-separated sequence of window definitions. It builds the
	/// clause from the keyword atom and from the definitions paired with their separating commas by
	/// ToCommaSeq. If the keyword is missing or the sequence fails, the cursor is reset and null is
	/// returned.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlWindowClause WindowClause(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Zenletia.Parsers.Coco.Token WINDOW;
		WINDOW = default(Zenletia.Parsers.Coco.Token);
		global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlWindowDefinition> windowDefs;
		windowDefs = null;
		global::System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas;
		commas = null;
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		if(c.c.MoveNext())
		{
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._WINDOW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		WINDOW = c.c.Value;
		c.c.Save();
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		// Seq calls WindowDefinition for each item with COMMA as the separator and fills
		// windowDefs and commas through ref; both lists are later handed to ToCommaSeq together.
		if(!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.Seq<Miberia.AnsiSql.AST.SqlWindowDefinition, SqlParser>(this, ref f, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlWindowDefinition, SqlParser>((global::Miberia.AnsiSql.Parser.SqlParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.WindowDefinition(in s2)), Tokens._COMMA, ref windowDefs, ref commas, false, 1, 2147483647)))
		{
		c.c.Sync();
		// Success needs both a non-failing Seq result and a non-failing windowDefs list; otherwise
		// the checkpoint after WINDOW is rolled back and Reset gives the keyword back.
		if(!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(windowDefs))
		{
		c.c.Commit();
		goto l0;
		}
		}
		c.c.Rollback();
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return new Miberia.AnsiSql.AST.SqlWindowClause(ToAtom(WINDOW, Miberia.AnsiSql.AST.Keyword.Window), this.ToCommaSeq<Miberia.AnsiSql.AST.SqlWindowDefinition>(windowDefs, commas));
		l1:
		return null;
	}

	/// <summary>
	/// Parses a name, AS and a window specification, in that order and with no optional parts. All
	/// three must succeed; otherwise the cursor is reset to where the definition began and null is
	/// returned. The AS token becomes a Keyword.Aas atom in the node.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlWindowDefinition WindowDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Miberia.AnsiSql.AST.SqlName n;
		n = default(Miberia.AnsiSql.AST.SqlName);
		global::Miberia.AnsiSql.AST.SqlName n0;
		n0 = default(Miberia.AnsiSql.AST.SqlName);
		global::Zenletia.Parsers.Coco.Token AS;
		AS = default(Zenletia.Parsers.Coco.Token);
		global::Miberia.AnsiSql.AST.SqlWindowSpecification specification;
		specification = default(Miberia.AnsiSql.AST.SqlWindowSpecification);
		global::Miberia.AnsiSql.AST.SqlWindowSpecification specification0;
		specification0 = default(Miberia.AnsiSql.AST.SqlWindowSpecification);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		n = p.Name(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		n0 = n;
		if(c.c.MoveNext())
		{
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		AS = c.c.Value;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p0;
		p0 = this;
		// The fragment variable from the name step is reused, but a new fragment is created at the
		// current position, just after AS.
		f = c.c.CreateFragment();
		specification = p0.WindowSpecification(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(specification))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		specification0 = specification;
		goto l0;
		}
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return new Miberia.AnsiSql.AST.SqlWindowDefinition(n0, ToAtom(AS, Miberia.AnsiSql.AST.Keyword.Aas), specification0);
		l1:
		return null;
	}

	/// <summary>
	/// Tries a bare asterisk (the TIMES token) first and then QualifiedAsterisk, returning the
	/// first success or null. Input that starts with a name therefore fails the first branch on its
	/// first token and is handled by the second.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr AsteriskSelector(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> qub2;
		qub2 = null;
		global::Miberia.AnsiSql.AST.SqlQualifiedAsterisk qAsterisk;
		qAsterisk = default(Miberia.AnsiSql.AST.SqlQualifiedAsterisk);
		global::Miberia.AnsiSql.AST.SqlQualifiedAsterisk clause_element1;
		clause_element1 = default(Miberia.AnsiSql.AST.SqlQualifiedAsterisk);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		if(c.c.MoveNext())
		{
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._TIMES, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		// The asterisk token is collected into the qub2 list, which CreateQualifiedNameExpr
		// receives with null as its second argument to build the result.
		Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref qub2, c.c.Value);
		goto l0;
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return CreateQualifiedNameExpr(qub2, null);
		l1:
		qAsterisk = default(Miberia.AnsiSql.AST.SqlQualifiedAsterisk);
		clause_element1 = default(Miberia.AnsiSql.AST.SqlQualifiedAsterisk);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		qAsterisk = p.QualifiedAsterisk(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(qAsterisk))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element1 = qAsterisk;
		goto l2;
		}
		}
		c.c.Reset(index);
		goto l3;
		l2:
		c.c.SyncParent();
		return clause_element1;
		l3:
		return null;
	}

	/// <summary>
	/// Parses one select-list item: an asterisk selector if one matches at the start of s,
	/// otherwise an expression with an optional AS clause. Because AsteriskSelector always succeeds
	/// on a leading TIMES token, input starting with that token never reaches
	/// ExpressionWithOptionalAsClause.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr SelectSublist(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Miberia.AnsiSql.AST.SqlExpr astExpr;
		astExpr = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Miberia.AnsiSql.AST.SqlExpr clause_element1;
		clause_element1 = default(Miberia.AnsiSql.AST.SqlExpr);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		astExpr = p.AsteriskSelector(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(astExpr))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element1 = astExpr;
		goto l0;
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return clause_element1;
		l1:
		global::Miberia.AnsiSql.AST.SqlExpr p0;
		p0 = default(Miberia.AnsiSql.AST.SqlExpr);
		global::Miberia.AnsiSql.AST.SqlExpr clause_element2;
		clause_element2 = default(Miberia.AnsiSql.AST.SqlExpr);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p1;
		p1 = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f0;
		f0 = c.c.CreateFragment();
		p0 = p1.ExpressionWithOptionalAsClause(in f0, true);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p0))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element2 = p0;
		goto l2;
		}
		}
		// Both alternatives failed, so the cursor goes back to the root index and the caller
		// receives null.
		c.c.Reset(index);
		goto l3;
		l2:
		c.c.SyncParent();
		return clause_element2;
		l3:
		return null;
	}

	/// <summary>
	/// Matches a DOT followed by an asterisked identifier and combines the dot token and the
	/// identifier with CreateAsteriskedIdentifier. A missing dot is reported through MλFailed. If
	/// the identifier after the dot fails, Reset gives the dot back as well.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier PeriodAsteriskedIdentifier(in Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
	{
		Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
		c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int index;
		index = 0;
		global::Zenletia.Parsers.Coco.Token dot;
		dot = default(Zenletia.Parsers.Coco.Token);
		global::Miberia.AnsiSql.AST.SqlAsteriskedIdentifier followingIdentifier;
		followingIdentifier = default(Miberia.AnsiSql.AST.SqlAsteriskedIdentifier);
		global::Miberia.AnsiSql.AST.SqlAsteriskedIdentifier clause_element1;
		clause_element1 = default(Miberia.AnsiSql.AST.SqlAsteriskedIdentifier);
		if(s.MλAlloc(ref c))
		{
		index = c.c.RootIndex;
		if(c.c.MoveNext())
		{
		if(c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
		this.MλMatched(c.c.Value);
		dot = c.c.Value;
		// The checkpoint follows the dot, so Rollback only undoes the identifier attempt; the dot
		// is undone later by Reset.
		c.c.Save();
		global::Miberia.AnsiSql.Parser.SqlParser p;
		p = this;
		global::Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
		f = c.c.CreateFragment();
		followingIdentifier = p.AsteriskedIdentifier(in f);
		if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(followingIdentifier))
		{
		c.c.Rollback();
		}
		else
		{
		c.c.Sync();
		c.c.Commit();
		clause_element1 = followingIdentifier;
		goto l0;
		}
		}
		else
		{
		this.MλFailed(c.c.Value);
		}
		}
		}
		c.c.Reset(index);
		goto l1;
		l0:
		c.c.SyncParent();
		return CreateAsteriskedIdentifier(dot, clause_element1);
		l1:
		return null;
	}}
}
