/*
 * Parses the body of a DB2 SELECT and its DB2 trailing clauses. A body is a run of start options,
 * a required select list, then optional clauses tried in a fixed order. Each rule binds a cursor
 * to its input fragment and saves the position before calling a sub-rule through a child fragment.
 * On success it syncs and commits; on failure it rolls back, so the next alternative starts at the
 * same token. A rule that fails as a whole resets the cursor to its root index and returns the
 * type's default. On success it syncs the parent and passes the matched tokens and nodes to a
 * Create method.
 */
#pragma warning disable CS660
#pragma warning disable CS1955
#pragma warning disable CS0282
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.DB2.Sql.Parser
{
    using Parser = Zenletia.Common.Tools.Parser;
    using Token = Zenletia.Parsers.Coco.Token;
    using BaseParser = Zenletia.Common.Tools.Parser.BaseParser;
    using RObjectTypeAttribute = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using Nullable = Zenletia.Matchine.Runtime.FailTest.Nullable;
    using AnyTypeButStructMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

    using Miberia.AnsiSql.Parser;
    using Miberia.DB2.Sql.Ast;
    using Miberia.AnsiSql.AST;

    public partial class Db2Parser : SqlParser
        {
            protected override SqlSelectBody SelectBody(in Fragment<Token> s)
            {
                var c/* 0 */ = default(CursorForFragment<Token>);
                // Bit flags for the optional-clause steps. Bit 8 belongs to INTO and bit 0 to
                // SelectClauses. A clear bit means that step's fallback has not run yet.
                uint l/* 1 */ = 0;
                // Root index of the cursor, kept so a failed body can reset the cursor to where it
                // began.
                int p/* 2 */ = 0;
                ISqlSelectBodyStartOption r/* 3 */ = default(ISqlSelectBodyStartOption);
                IList<ISqlSelectBodyStartOption> t/* 4 */ = default(IList<ISqlSelectBodyStartOption>);
                IList<SqlExpr> w/* 5 */ = default(IList<SqlExpr>);
                IList<Token> @as/* 6 */ = default(IList<Token>);
                SqlInto by/* 7 */ = default(SqlInto);
                // Clauses in the order they matched. The null checks below treat an unbound list
                // as count 0.
                IList<SqlSelectBodyClause> cd/* 8 */ = default(IList<SqlSelectBodyClause>);
                SqlFromClause ch/* 9 */ = default(SqlFromClause);
                SqlWhereClause @do/* 10 */ = default(SqlWhereClause);
                SqlGroupBy en/* 11 */ = default(SqlGroupBy);
                SqlHavingClause fd/* 12 */ = default(SqlHavingClause);
                SqlWindowClause fl/* 13 */ = default(SqlWindowClause);
                SqlOrderBy fm/* 14 */ = default(SqlOrderBy);
                SqlLimitClause fn/* 15 */ = default(SqlLimitClause);
                SqlSelectBodyClause fo/* 16 */ = default(SqlSelectBodyClause);
                // fp to fx hold the length of cd before each optional step. The fallback uses it
                // to cut off anything a failed attempt added.
                int fp/* 17 */ = 0;
                int fq/* 18 */ = 0;
                int fr/* 19 */ = 0;
                int fs/* 20 */ = 0;
                int ft/* 21 */ = 0;
                int fu/* 22 */ = 0;
                int fv/* 23 */ = 0;
                int fw/* 24 */ = 0;
                int fx/* 25 */ = 0;
                // Number of start options bound so far, used to trim t after the loop.
                int fy/* 26 */ = 0;
                SqlSelectBodyClause fz/* 28 */ = default(SqlSelectBodyClause);
                Fragment<Token> ga/* 29 */ = default(Fragment<Token>);
                if (!s.MλAlloc(ref c)) goto L8;
                p = c.c.RootIndex;
                fy = (t == null ? 0 : t.Count);
                // Matches zero or more start options, one per pass, and stops at the first one
                // that fails.
                Loop4:
                {
                    c.c.Save();
                    Db2Parser gc/* 31 */ = this;
                    ga /* 29 */ = c.c.CreateFragment();
                    r /* 3 */ = gc/* 31 */.SelectBodyStartOptions(ref ga /* 29 */);
                    // Rolling back here leaves the cursor on the first token no option consumed,
                    // so the select list starts there.
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(r /* 3 */)) { c.c.Rollback(); goto Break3; }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref t /* 4 */, r /* 3 */);
                    fy = (t == null ? 0 : t.Count);
                    goto Loop4;
                    Break3:;
                }
                // Keeps t at the count recorded after the last successful option.
                MatcherOps.SetLength(t /* 4 */, fy);
                c.c.Save();
                Db2Parser ge/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                // The select list is required. If it or its item list w fails, L18 rolls back,
                // resets to p and returns default.
                if (Nullable.MatcherOps.MλIsFail(ge/* 31 */.SelectList(ref ga /* 29 */, out w /* 5 */, out @as /* 6 */))) goto L18;
                c.c.Sync();
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(w /* 5 */)) goto L18;
                c.c.Commit();
                c.c.Save();
                // Each optional step follows the same pattern: save, clear its bit, record the cd
                // length, then try the clause in a nested save.
                l &= ~((uint)1 << 8); fx = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gg/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                by /* 7 */ = gg/* 31 */.Into(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(by /* 7 */)) { c.c.Rollback(); goto L16; }
                c.c.Sync();
                c.c.Commit();
                fz /* 28 */ = by /* 7 */;
                // A null INTO result is handled like a failed parse, so no null entry is added to
                // cd.
                if (fz /* 28 */ is null) goto L16;
                MatcherOps.AddBinding(ref cd /* 8 */, fz /* 28 */);
                // Re-entry point used when the INTO step is skipped. The FROM step begins here.
                Start8:
                c.c.Save();
                l &= ~((uint)1 << 7); fw = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gi/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                // FROM, WHERE, GROUP BY, HAVING, WINDOW, ORDER BY and LIMIT are each tried once in
                // this order. Each success is appended to cd, and each failure jumps to its own
                // fallback label.
                ch /* 9 */ = gi/* 31 */.From(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(ch /* 9 */)) { c.c.Rollback(); goto L15; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, ch /* 9 */);
                Start9:
                c.c.Save();
                l &= ~((uint)1 << 6); fv = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gk/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                @do /* 10 */ = gk/* 31 */.WhereClause(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(@do /* 10 */)) { c.c.Rollback(); goto L14; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, @do /* 10 */);
                Start10:
                c.c.Save();
                l &= ~((uint)1 << 5); fu = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gm/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                en /* 11 */ = gm/* 31 */.GroupBy(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(en /* 11 */)) { c.c.Rollback(); goto L13; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, en /* 11 */);
                Start11:
                c.c.Save();
                l &= ~((uint)1 << 4); ft = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser go/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                fd /* 12 */ = go/* 31 */.Having(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fd /* 12 */)) { c.c.Rollback(); goto L12; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, fd /* 12 */);
                Start12:
                c.c.Save();
                l &= ~((uint)1 << 3); fs = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gq/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                fl /* 13 */ = gq/* 31 */.WindowClause(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fl /* 13 */)) { c.c.Rollback(); goto L11; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, fl /* 13 */);
                Start13:
                c.c.Save();
                l &= ~((uint)1 << 2); fr = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gs/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                fm /* 14 */ = gs/* 31 */.OrderBy(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fm /* 14 */)) { c.c.Rollback(); goto L10; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, fm /* 14 */);
                Start14:
                c.c.Save();
                l &= ~((uint)1 << 1); fq = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gu/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                fn /* 15 */ = gu/* 31 */.LimitClause(ref ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fn /* 15 */)) { c.c.Rollback(); goto L9; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, fn /* 15 */);
                Start15:
                c.c.Save();
                l &= ~((uint)1 << 0); fp = (cd == null ? 0 : cd.Count);
                c.c.Save();
                Db2Parser gw/* 31 */ = this;
                ga /* 29 */ = c.c.CreateFragment();
                // SelectClauses is called only once, so a body takes at most one DB2 trailing
                // clause.
                fo /* 16 */ = gw/* 31 */.SelectClauses(in ga /* 29 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fo /* 16 */)) { c.c.Rollback(); goto L8; }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref cd /* 8 */, fo /* 16 */);
                // Reached only when SelectClauses matched. Every other path ends at a fallback
                // label.
                goto L19;
                L8:;
                // Fallback for a failed step. If its bit is clear, the bit is set and the cursor
                // restored to the step's save. cd is cut back to the saved length and parsing
                // continues at the next step. Example: with only FROM and ORDER BY after the list,
                // INTO fails (fx=0) and FROM makes cd length 1. WHERE to WINDOW are skipped, ORDER
                // BY makes length 2, and LIMIT and SelectClauses are skipped with fp=2.
                if ((l & (uint)1 << 0) == 0) { l |= (uint)1 << 0; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fp);
                    goto L19; }
                // When the bit is already set, the step is abandoned and control falls through to
                // the previous step's fallback.
                c.c.Rollback();
                L9:;
                if ((l & (uint)1 << 1) == 0) { l |= (uint)1 << 1; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fq);
                    goto Start15; }
                c.c.Rollback();
                L10:;
                if ((l & (uint)1 << 2) == 0) { l |= (uint)1 << 2; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fr);
                    goto Start14; }
                c.c.Rollback();
                L11:;
                if ((l & (uint)1 << 3) == 0) { l |= (uint)1 << 3; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fs);
                    goto Start13; }
                c.c.Rollback();
                L12:;
                if ((l & (uint)1 << 4) == 0) { l |= (uint)1 << 4; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, ft);
                    goto Start12; }
                c.c.Rollback();
                L13:;
                if ((l & (uint)1 << 5) == 0) { l |= (uint)1 << 5; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fu);
                    goto Start11; }
                c.c.Rollback();
                L14:;
                if ((l & (uint)1 << 6) == 0) { l |= (uint)1 << 6; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fv);
                    goto Start10; }
                c.c.Rollback();
                L15:;
                if ((l & (uint)1 << 7) == 0) { l |= (uint)1 << 7; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fw);
                    goto Start9; }
                c.c.Rollback();
                L16:;
                // A failed or null INTO resumes at Start8, where the FROM step begins.
                if ((l & (uint)1 << 8) == 0) { l |= (uint)1 << 8; c.c.Restore();
                    MatcherOps.SetLength(cd /* 8 */, fx);
                    goto Start8; }
                c.c.Rollback();
                L17:;
                // Puts the cursor back at the body's root index so the caller sees no tokens
                // consumed.
                c.c.Reset(p);
                goto L20;
                L18:;
                // Select-list failure: undo the save made before it, then reset and return
                // default.
                c.c.Rollback();
                goto L17;
                L19:;
                // Syncs the parent fragment with this cursor's position before the node is built.
                c.c.SyncParent();
                return CreateSelectBody(t /* 4 */, w /* 5 */, @as /* 6 */, cd /* 8 */);
                L20:;
                return default(SqlSelectBody);
            }
            /// <summary>
            /// Ordered choice between eight DB2 trailing clauses: read-only, optimize, wait-for
            /// outcome, skip-locked, update, isolation, result offset and fetch-first. The first
            /// that matches is returned. Before each later alternative the cursor is reset to the
            /// root index and rebound from s, so every option starts at the same token. Default is
            /// returned when none matches.
            /// </summary>
            protected virtual SqlSelectBodyClause SelectClauses(in Fragment<Token> s)
            {
                var c/* 0 */ = default(CursorForFragment<Token>);
                int l/* 1 */ = 0;
                Db2ReadOnlyClause p/* 2 */ = default(Db2ReadOnlyClause);
                Db2ReadOnlyClause r/* 3 */ = default(Db2ReadOnlyClause);
                Fragment<Token> t/* 4 */ = default(Fragment<Token>);
                if (!s.MλAlloc(ref c)) goto L0; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fr/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                p /* 2 */ = fr/* 10 */.ReadOnlyClause(in t /* 4 */);
                // On failure this alternative is dropped and control moves to the next one.
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(p /* 2 */)) { c.c.Rollback(); goto L0; }
                c.c.Sync();
                c.c.Commit();
                r /* 3 */ = p /* 2 */;
                c.c.SyncParent();
                return r /* 3 */;
                L0:;
                c.c.Reset(l);
                Db2OptimizeClause w/* 2 */ = default(Db2OptimizeClause);
                Db2OptimizeClause @as/* 3 */ = default(Db2OptimizeClause);
                if (!s.MλAlloc(ref c)) goto L1; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fs/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                w /* 2 */ = fs/* 10 */.OptimizeClause(in t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(w /* 2 */)) { c.c.Rollback(); goto L1; }
                c.c.Sync();
                c.c.Commit();
                @as /* 3 */ = w /* 2 */;
                c.c.SyncParent();
                return @as /* 3 */;
                L1:;
                c.c.Reset(l);
                Db2WaitForOutcome by/* 2 */ = default(Db2WaitForOutcome);
                Db2WaitForOutcome cd/* 3 */ = default(Db2WaitForOutcome);
                if (!s.MλAlloc(ref c)) goto L2; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser ft/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                by /* 2 */ = ft/* 10 */.WaitForOutcome(in t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(by /* 2 */)) { c.c.Rollback(); goto L2; }
                c.c.Sync();
                c.c.Commit();
                cd /* 3 */ = by /* 2 */;
                c.c.SyncParent();
                return cd /* 3 */;
                L2:;
                c.c.Reset(l);
                Db2SkipLocked ch/* 2 */ = default(Db2SkipLocked);
                Db2SkipLocked @do/* 3 */ = default(Db2SkipLocked);
                if (!s.MλAlloc(ref c)) goto L3; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fu/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                ch /* 2 */ = fu/* 10 */.SkipLocked(in t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(ch /* 2 */)) { c.c.Rollback(); goto L3; }
                c.c.Sync();
                c.c.Commit();
                @do /* 3 */ = ch /* 2 */;
                c.c.SyncParent();
                return @do /* 3 */;
                L3:;
                c.c.Reset(l);
                Db2UpdateClause en/* 2 */ = default(Db2UpdateClause);
                Db2UpdateClause fd/* 3 */ = default(Db2UpdateClause);
                if (!s.MλAlloc(ref c)) goto L4; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fv/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                // UpdateClause and ReadOnlyClause both begin with FOR, so FOR READ ONLY is claimed
                // by the earlier ReadOnlyClause alternative.
                en /* 2 */ = fv/* 10 */.UpdateClause(in t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(en /* 2 */)) { c.c.Rollback(); goto L4; }
                c.c.Sync();
                c.c.Commit();
                fd /* 3 */ = en /* 2 */;
                c.c.SyncParent();
                return fd /* 3 */;
                L4:;
                c.c.Reset(l);
                Db2IsolationClause fl/* 2 */ = default(Db2IsolationClause);
                Db2IsolationClause fm/* 3 */ = default(Db2IsolationClause);
                if (!s.MλAlloc(ref c)) goto L5; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fw/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                fl /* 2 */ = fw/* 10 */.IsolationClause(in t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fl /* 2 */)) { c.c.Rollback(); goto L5; }
                c.c.Sync();
                c.c.Commit();
                fm /* 3 */ = fl /* 2 */;
                c.c.SyncParent();
                return fm /* 3 */;
                L5:;
                c.c.Reset(l);
                SqlResultOffsetClause fn/* 2 */ = default(SqlResultOffsetClause);
                SqlResultOffsetClause fo/* 3 */ = default(SqlResultOffsetClause);
                if (!s.MλAlloc(ref c)) goto L6; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fx/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                fn /* 2 */ = fx/* 10 */.ResultOffsetClause(ref t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fn /* 2 */)) { c.c.Rollback(); goto L6; }
                c.c.Sync();
                c.c.Commit();
                fo /* 3 */ = fn /* 2 */;
                c.c.SyncParent();
                return fo /* 3 */;
                L6:;
                c.c.Reset(l);
                SqlFetchFirstClause fp/* 2 */ = default(SqlFetchFirstClause);
                SqlFetchFirstClause fq/* 3 */ = default(SqlFetchFirstClause);
                if (!s.MλAlloc(ref c)) goto L7; 
                l = c.c.RootIndex;
                c.c.Save();
                Db2Parser fy/* 10 */ = this;
                t /* 4 */ = c.c.CreateFragment();
                fp /* 2 */ = fy/* 10 */.FetchFirstClause(ref t /* 4 */);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(fp /* 2 */)) { c.c.Rollback(); goto L7; }
                c.c.Sync();
                c.c.Commit();
                fq /* 3 */ = fp /* 2 */;
                c.c.SyncParent();
                return fq /* 3 */;
                L7:;
                c.c.Reset(l);
                // No alternative matched. Because the cursor was reset, the caller's position is
                // unchanged.
                return default(SqlSelectBodyClause);
            }
            /// <summary>
            /// Matches FOR UPDATE, optionally followed by OF and a select list of columns. A
            /// missing or unusable OF part still yields a clause with null columns.
            /// </summary>
            protected virtual Db2UpdateClause UpdateClause(in Fragment<Token> s)
            {
                var c/* 0 */ = default(CursorForFragment<Token>);
                uint l/* 1 */ = 0;
                int p/* 2 */ = 0;
                Token r/* 3 */ = default(Token);
                Token t/* 4 */ = default(Token);
                Token w/* 5 */ = default(Token);
                IList<SqlExpr> @as/* 6 */ = default(IList<SqlExpr>);
                IList<Token> by/* 7 */ = default(IList<Token>);
                m<IList<Token>, IList<SqlExpr>, Token> cd/* 8 */ = default(m<IList<Token>, IList<SqlExpr>, Token>);
                Fragment<Token> fm/* 19 */ = default(Fragment<Token>);
                if (!s.MλAlloc(ref c)) goto Fail20; 
                p = c.c.RootIndex;
                // FOR and UPDATE are both required. A missing token or mismatch goes to L0, which
                // resets the cursor and returns default.
                if (!c.c.MoveNext()) goto L0; 
                if (c.c.Value is null || c.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); goto L0; } 
                this.MλMatched(c.c.Value); r /* 3 */ = c.c.Value;
                if (!c.c.MoveNext()) goto L0; 
                if (c.c.Value is null || c.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); goto L0; } 
                this.MλMatched(c.c.Value); t /* 4 */ = c.c.Value;
                c.c.Save();
                // With no token after UPDATE, bit 0 is set so the clause completes without an OF
                // list.
                if (!c.c.MoveNext()) { l |= (uint)1 << 0; goto L1; }
                l &= 0XFFFFFFFEu;
                // Snapshot of the OF token, column list and commas before the OF part is tried.
                // The snapshot holds their unset values, so they can be restored if the OF part
                // fails.
                cd /* 8 */ = new m<IList<Token>, IList<SqlExpr>, Token>(by /* 7 */, @as /* 6 */, w /* 5 */);
                // A token other than OF ends the optional part through Fail20 instead of failing
                // the whole clause.
                if(c.c.Value is null || c.c.Value.MλMatch(Tokens._OF, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); goto Fail20; } this.MλMatched(c.c.Value); w /* 5 */ = c.c.Value;
                c.c.Save();
                Db2Parser fv/* 23 */ = this;
                fm /* 19 */ = c.c.CreateFragment();
                // Column list after OF. If it fails, the save made just before it is rolled back
                // before Fail20 runs.
                if (Nullable.MatcherOps.MλIsFail(fv/* 23 */.SelectList(ref fm /* 19 */, out @as /* 6 */, out by /* 7 */))) goto Rollback21; c.c.Sync();
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(@as /* 6 */)) goto Rollback21; c.c.Commit();
                goto L1;
                Rollback21:;c.c.Rollback();
                Fail20:;
                // First failure of the OF part: restore the cursor to the save made after UPDATE.
                // The values are put back from the snapshot, so outputs left by a failed
                // SelectList are not returned.
                if ((l & (uint)1 << 0) == 0)
                {
                    c.c.Restore();
                    l |= (uint)1 << 0;
                    by /* 7 */ = cd /* 8 */.commas;
                    @as /* 6 */ = cd /* 8 */.columns;
                    w /* 5 */ = cd /* 8 */.of;
                    goto L1;
                }
                c.c.Rollback();
                L0:;
                c.c.Reset(p);
                goto L2;
                L1:;
                c.c.SyncParent();
                // The tokens FOR and UPDATE, the optional OF token, the columns and their commas
                // form the clause.
                return CreateUpdateClause(r /* 3 */, t /* 4 */, w /* 5 */, @as /* 6 */, by /* 7 */);
                L2:;
                return default(Db2UpdateClause);
            }
            /// <summary>
            /// Matches FOR READ ONLY or FOR FETCH ONLY. Both spellings are built into the same
            /// node, and t carries the keyword that matched.
            /// </summary>
            protected virtual Db2ReadOnlyClause ReadOnlyClause(in Fragment<Token> s)
            {
                var c/* 0 */ = default(CursorForFragment<Token>);
                uint l/* 1 */ = 0;
                int p/* 2 */ = 0;
                Token r/* 3 */ = default(Token);
                Token t/* 4 */ = default(Token);
                Token w/* 5 */ = default(Token);
                if (!s.MλAlloc(ref c)) goto L1; 
                p = c.c.RootIndex;
                // FOR is required, and a token after it must exist. Otherwise the cursor is reset
                // and default returned.
                if (!c.c.MoveNext()) goto L3; 
                if (c.c.Value is null || c.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); goto L3; } 
                this.MλMatched(c.c.Value); r /* 3 */ = c.c.Value;
                if (!c.c.MoveNext()) goto L3; 
                c.c.Save();
                l &= 0XFFFFFFFEu;
                // Tries READ first. If it is not READ, Fail2 tests the same token against FETCH.
                if(c.c.Value is null || c.c.Value.MλMatch(Tokens._READ, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); goto Fail2; } this.MλMatched(c.c.Value); 
                // Shared tail for both keywords: records the matched keyword, then requires ONLY
                // as the next token.
                Loop7:
                t /* 4 */ = c.c.Value;
                if (c.c.MoveNext())
                {
                    // ONLY found: the clause is complete. Otherwise control falls into L1.
                    if(c.c.Value is null || c.c.Value.MλMatch(Tokens._ONLY, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); } else { this.MλMatched(c.c.Value); w /* 5 */ = c.c.Value; goto L4; }
                }
                L1:;
                // Rewinds to the save made at the token after FOR, so the keyword can be tested
                // against FETCH.
                c.c.Restore();
                Fail2:;
                // Bit 0 allows only one FETCH attempt. If FETCH ONLY also fails, the second pass
                // finds the bit set and gives up.
                if ((l & 1 << 0) == 0)
                {
                    l |= (uint)1 << 0;
                    if(c.c.Value is null || c.c.Value.MλMatch(Tokens._FETCH, this, default(RObjectType))==false) { this.MλFailed(c.c.Value); } 
                    else { this.MλMatched(c.c.Value); goto Loop7; }
                }
                // Neither READ ONLY nor FETCH ONLY matched. The cursor is reset to the root index
                // and default is returned.
                c.c.Rollback();
                L3:;
                c.c.Reset(p);
                goto L5;
                L4:;
                c.c.SyncParent();
                return CreateReadClause(r /* 3 */, t /* 4 */, w /* 5 */);
                L5:;
                return default(Db2ReadOnlyClause);
            }
        }
}
