/*
 * Recognizes clause shapes over a token fragment and builds AST nodes from the matched tokens and
 * sub-results. The shapes are: MAXVALUELENGTH followed by an integer and an optional trailing
 * sub-parse; COLUMN followed by its options; and index forms built from UNIQUE, INDEX, PRIMARY,
 * AMP and ALL keywords, an optional name and a column list. Every method allocates a cursor from
 * its input fragment, matches tokens in order, and hands child fragments to other parser methods,
 * whose results are checked with MatcherOps.MλIsFail. CollectExpr and CollectIndexDefinition try
 * their alternatives in a fixed order and return the first one that succeeds. The other methods
 * handle optional parts with a bit mask, a backtrack level and a resume point, and return null
 * after Reset(rootIndex) when no match is found.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Tokens=Miberia.T12Data.Sql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches the MAXVALUELENGTH keyword, then an integer constant, then an optional
        /// ForCurrent clause, and builds the node through CreateCollectUsingMaxValueLengthNumber.
        /// Bit 0 of num records that the "skip ForCurrent" alternative has already been taken, so
        /// that alternative runs at most once.
        /// </summary>
        private TdCollectUsingMaxValueLengthOption CollectUsingMaxValueLengthNumber(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            uint num = 0;
            int rootIndex = 0;
            Token _MAXVALUELENGTH_2 = null;
            Token _INTCON_3 = null;
            TdForCurrent forCurrent57_ = null;
            TdForCurrent forCurrent58_ = null;
            // The backup holds the ForCurrent value from before the optional part, so taking the
            // skip branch can put it back (null here).
            TdForCurrent forCurrent58_backup_ = forCurrent58_;
            // Both keywords are mandatory and nothing before them is optional, so a mismatch
            // resets to the root and returns null at once, with no backtracking.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                if (!c.MoveNext())
                {
                    c.Reset(rootIndex);
                    return null;
                }
                bool flag = c.Value != null && c.Value.MλMatch(Tokens._MAXVALUELENGTH, this, default(RObjectType));
                if (!flag)
                {
                    this.MλFailed(c.Value);
                    c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.Value);
                _MAXVALUELENGTH_2 = c.Value;
                if (!c.MoveNext())
                {
                    c.Reset(rootIndex);
                    return null;
                }
                bool flag2 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default(RObjectType));
                if (!flag2)
                {
                    this.MλFailed(c.Value);
                    c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.Value);
                _INTCON_3 = c.Value;
                // This Save marks the point just after the integer, which the skip branch below
                // returns to with Restore; clearing bit 0 makes that skip branch available.
                c.Save();
                num &= 4294967294;
                forCurrent58_backup_ = forCurrent58_;
                // The second Save guards the ForCurrent sub-parse: it is rolled back if the
                // sub-parse fails and committed if it succeeds.
                c.Save();
                Fragment<Token> fragment = c.CreateFragment();
                forCurrent57_ = this.ForCurrent(fragment);
                // A failed ForCurrent is not fatal: after the rollback, control falls through to
                // the skip branch below.
                if (MatcherOps.MλIsFail(forCurrent57_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    forCurrent58_ = forCurrent57_;
                    c.SyncParent();
                    return this.CreateCollectUsingMaxValueLengthNumber(_MAXVALUELENGTH_2, _INTCON_3, forCurrent58_);
                }
            }
            // Skip branch for the optional ForCurrent: for example, the tokens MAXVALUELENGTH 100
            // followed by something ForCurrent rejects restore the cursor to just after 100 and
            // return a node with a null ForCurrent.
            if ((num & 1) == 0)
            {
                num |= 1;
                c.Restore();
                forCurrent58_ = forCurrent58_backup_;
                c.SyncParent();
                return this.CreateCollectUsingMaxValueLengthNumber(_MAXVALUELENGTH_2, _INTCON_3, forCurrent58_);
            }
            c.Rollback();
            c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice of three alternatives: a COLUMN clause, an index definition wrapped by
        /// CreateCollectIndexDefinition, or a short form of optional UNIQUE, then INDEX, then a
        /// name. Before each new alternative the cursor is reset to rootIndex, so every attempt
        /// starts from the beginning of the fragment.
        /// </summary>
        private TdCollectExpr CollectExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            uint num = 0;
            int rootIndex = 0;
            TdCollectColumn collectColumn76_ = null;
            TdCollectColumn collectColumn77_ = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                // Saving before the sub-parse lets a failed CollectColumn be rolled back without
                // consuming tokens; on success Sync/Commit/SyncParent carry the advanced position
                // back to the caller's fragment.
                c.Save();
                fragment = c.CreateFragment();
                collectColumn76_ = this.CollectColumn(fragment);
                if (MatcherOps.MλIsFail(collectColumn76_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    collectColumn77_ = collectColumn76_;
                    c.SyncParent();
                    return collectColumn77_;
                }
            }
            // The first alternative did not match; rewind to the start before trying the
            // index-definition form.
            c.Reset(rootIndex);
            TdIndexDefinition tdIndexDefinition46_ = null;
            TdIndexDefinition tdIndexDefinition48_ = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                c.Save();
                fragment = c.CreateFragment();
                tdIndexDefinition46_ = this.CollectIndexDefinition(fragment);
                if (MatcherOps.MλIsFail(tdIndexDefinition46_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    tdIndexDefinition48_ = tdIndexDefinition46_;
                    c.SyncParent();
                    return this.CreateCollectIndexDefinition(tdIndexDefinition48_);
                }
            }
            // The third alternative matches an optional UNIQUE, then INDEX, then a name. Bit 0 of
            // num means "the no-UNIQUE path has been tried"; backtrack set to 1 means the current
            // path failed and the loop must decide whether a retry is left.
            c.Reset(rootIndex);
            Token _UNIQUE_21 = null;
            Token _INDEX_22 = null;
            SqlName name18_ = null;
            SqlName name19_ = null;
            Token _UNIQUE_21_backup_ = _UNIQUE_21;
            uint backtrack = 0;
            if (!s.MλAlloc(ref c))
            {
                backtrack = 1;
            }
            else
            {
                rootIndex = c.RootIndex;
                c.Save();
                // With no token left, bit 0 is set so that no skip-UNIQUE retry is attempted; the
                // INDEX step below then also fails, and the method returns null.
                if (!c.MoveNext())
                {
                    num |= 1;
                }
                else
                {
                    // The UNIQUE attempt is on: clear the bit and keep the backup so that a later
                    // retry can put _UNIQUE_21 back to null.
                    num &= 4294967294;
                    _UNIQUE_21_backup_ = _UNIQUE_21;
                    bool flag2 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this, default(RObjectType));
                    if (!flag2)
                    {
                        this.MλFailed(c.Value);
                        backtrack = 1;
                    }
                    else
                    {
                        this.MλMatched(c.Value);
                        _UNIQUE_21 = c.Value;
                    }
                }
            }
            // Each pass tries INDEX and Name from the current position. A failure sets backtrack
            // and, if the no-UNIQUE path is untried, rewinds to before UNIQUE for one more pass.
            // Example: for INDEX ix the UNIQUE test fails on INDEX, the retry rewinds, and the
            // second pass matches INDEX and then Name, returning a node with a null UNIQUE.
            while (true)
            {
                if (backtrack == 0)
                {
                    if (c.MoveNext())
                    {
                        bool flag4 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType));
                        if (!flag4)
                        {
                            this.MλFailed(c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.Value);
                            _INDEX_22 = c.Value;
                            c.Save();
                            TdParser tdParser = this;
                            fragment = c.CreateFragment();
                            name18_ = tdParser.Name(ref fragment);
                            if (MatcherOps.MλIsFail(name18_))
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();
                                name19_ = name18_;
                                c.SyncParent();
                                return this.CreateCollectIndex(_UNIQUE_21, _INDEX_22, name19_);
                            }
                        }
                    }
                    // This is reached when INDEX or Name did not match on this pass, so the pass
                    // is marked as failed.
                    backtrack = 1;
                }
                // Retry once without UNIQUE: Restore goes back to the position saved before the
                // UNIQUE test, and setting bit 0 prevents a third pass.
                if ((num & 1) == 0)
                {
                    c.Restore();
                    num |= 1;
                    _UNIQUE_21 = _UNIQUE_21_backup_;
                    backtrack = 0;
                    continue;
                }
                // Both passes have failed: drop the saved position and rewind the cursor so the
                // caller sees no tokens consumed.
                c.Rollback();
                c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Ordered choice of three index forms: CollectIndexAll, then CollectPrimaryIndex, then
        /// CollectPrimaryAMP. The first successful result is returned unchanged. Each attempt
        /// starts from rootIndex, and null is returned when none of them matches.
        /// </summary>
        private TdIndexDefinition CollectIndexDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            TdIndex index21_ = null;
            TdIndex index22_ = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                c.Save();
                fragment = c.CreateFragment();
                index21_ = this.CollectIndexAll(fragment);
                if (MatcherOps.MλIsFail(index21_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    index22_ = index21_;
                    c.SyncParent();
                    return index22_;
                }
            }
            // The plain-index form failed; rewind before trying the PRIMARY INDEX form.
            c.Reset(rootIndex);
            TdPrimaryIndex primaryIndex32_ = null;
            TdPrimaryIndex primaryIndex33_ = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                c.Save();
                fragment = c.CreateFragment();
                primaryIndex32_ = this.CollectPrimaryIndex(fragment);
                if (MatcherOps.MλIsFail(primaryIndex32_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    primaryIndex33_ = primaryIndex32_;
                    c.SyncParent();
                    return primaryIndex33_;
                }
            }
            // The PRIMARY INDEX form failed; rewind before trying the PRIMARY AMP form.
            c.Reset(rootIndex);
            TdPrimaryAMP primaryAMP37_ = null;
            TdPrimaryAMP primaryAMP38_ = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                c.Save();
                fragment = c.CreateFragment();
                primaryAMP37_ = this.CollectPrimaryAMP(fragment);
                if (MatcherOps.MλIsFail(primaryAMP37_))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    primaryAMP38_ = primaryAMP37_;
                    c.SyncParent();
                    return primaryAMP38_;
                }
            }
            // No index form matched; the reset leaves the input fragment unconsumed.
            c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches optional UNIQUE, then INDEX, then an optional name, then optional ALL, then a
        /// required column list, then an optional ordering, and builds the node with
        /// CreateIndexCreateDefinition. The bits of num record which skip paths have been taken: 8
        /// is UNIQUE, 4 is the name, 2 is ALL and 1 is the ordering.
        /// </summary>
        private TdIndex CollectIndexAll(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            uint num = 0;
            int rootIndex = 0;
            Token _UNIQUE_4 = null;
            Token _INDEX_5 = null;
            SqlName name6_ = null;
            SqlName name7_ = null;
            Token _ALL_8 = null;
            TdMultipleColumns multipleColumns9_ = null;
            TdMultipleColumns multipleColumns10_ = null;
            TdOrdering ordering11_ = null;
            TdOrdering ordering12_ = null;
            // Each backup holds the value an optional element had before it was attempted, so the
            // matching skip path can restore it (null here).
            TdOrdering ordering13_ = ordering12_;
            Token _ALL_8_backup_ = _ALL_8;
            SqlName name7_backup_ = name7_;
            Token _UNIQUE_4_backup_ = _UNIQUE_4;
            // The backtrack value names the innermost optional part to reconsider after a failure
            // (1, 2, 4 or 8, matching the bits), and the checks below cascade outward. The resume
            // value chooses where the loop starts again: 0 at INDEX, 1 at ALL, 2 at the column
            // list.
            uint backtrack = 0;
            int resume = 0;
            Fragment<Token> fragment;
            if (!s.MλAlloc(ref c))
            {
                backtrack = 1;
            }
            else
            {
                rootIndex = c.RootIndex;
                c.Save();
                if (!c.MoveNext())
                {
                    // No token at all: bit 8 is set so the skip-UNIQUE retry is not attempted, and
                    // INDEX below then fails.
                    num |= 8;
                }
                else
                {
                    num &= 4294967287;
                    _UNIQUE_4_backup_ = _UNIQUE_4;
                    bool flag2 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this, default(RObjectType));
                    if (!flag2)
                    {
                        this.MλFailed(c.Value);
                        backtrack = 8;
                    }
                    else
                    {
                        this.MλMatched(c.Value);
                        _UNIQUE_4 = c.Value;
                    }
                }
            }
            while (true)
            {
                // The INDEX and optional-name step. It is skipped when resume is 1 or 2, because a
                // retry that skips the name or ALL has already consumed INDEX.
                if (backtrack == 0 && resume <= 0)
                {
                    if (!c.MoveNext())
                    {
                        backtrack = 8;
                    }
                    else
                    {
                        bool flag4 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType));
                        if (!flag4)
                        {
                            this.MλFailed(c.Value);
                            backtrack = 8;
                        }
                        else
                        {
                            this.MλMatched(c.Value);
                            _INDEX_5 = c.Value;
                            // The outer Save is the point that the skip-name path restores to. The
                            // inner Save guards the Name sub-parse itself; clearing bit 4 makes
                            // the skip-name retry available.
                            c.Save();
                            num &= 4294967291;
                            name7_backup_ = name7_;
                            c.Save();
                            TdParser tdParser = this;
                            fragment = c.CreateFragment();
                            name6_ = tdParser.Name(ref fragment);
                            if (MatcherOps.MλIsFail(name6_))
                            {
                                c.Rollback();
                                // Level 4 sends control to the skip-name check below, which
                                // retries from ALL with no name.
                                backtrack = 4;
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();
                                name7_ = name6_;
                            }
                        }
                    }
                }
                // Optional ALL. With no token left, bit 2 is set so no skip-ALL retry is
                // attempted, because the column list cannot follow anyway.
                if (backtrack == 0 && resume <= 1)
                {
                    c.Save();
                    if (!c.MoveNext())
                    {
                        num |= 2;
                    }
                    else
                    {
                        num &= 4294967293;
                        _ALL_8_backup_ = _ALL_8;
                        bool flag6 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));
                        if (!flag6)
                        {
                            this.MλFailed(c.Value);
                            backtrack = 2;
                        }
                        else
                        {
                            this.MλMatched(c.Value);
                            _ALL_8 = c.Value;
                        }
                    }
                }
                // The column list is required. If it fails, backtrack 2 reconsiders ALL first and
                // then cascades outward to the name and to UNIQUE.
                if (backtrack == 0)
                {
                    c.Save();
                    fragment = c.CreateFragment();
                    multipleColumns9_ = this.MultipleColumns(fragment);
                    if (MatcherOps.MλIsFail(multipleColumns9_))
                    {
                        c.Rollback();
                        backtrack = 2;
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        multipleColumns10_ = multipleColumns9_;
                        // The Save after the columns marks the end point returned to when the
                        // optional ordering is skipped; clearing bit 0 makes that one skip
                        // available.
                        c.Save();
                        num &= 4294967294;
                        ordering13_ = ordering12_;
                        c.Save();
                        fragment = c.CreateFragment();
                        ordering11_ = this.Ordering(fragment);
                        if (MatcherOps.MλIsFail(ordering11_))
                        {
                            c.Rollback();
                            backtrack = 1;
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                            ordering12_ = ordering11_;
                            c.SyncParent();
                            return this.CreateIndexCreateDefinition(_UNIQUE_4, _INDEX_5, name7_, _ALL_8, multipleColumns10_, ordering12_, null);
                        }
                    }
                }
                // An ordering failure is not fatal: if the skip has not been used, the method
                // returns the node with a null ordering. Otherwise the saved point is dropped and
                // the check cascades to the ALL level.
                if (backtrack <= 1)
                {
                    if ((num & 1) == 0)
                    {
                        num |= 1;
                        c.Restore();
                        ordering12_ = ordering13_;
                        c.SyncParent();
                        return this.CreateIndexCreateDefinition(_UNIQUE_4, _INDEX_5, name7_, _ALL_8, multipleColumns10_, ordering12_, null);
                    }
                    c.Rollback();
                }
                // Retry without ALL: restore to before ALL, clear _ALL_8 and resume at the column
                // list (resume 2). Example: for INDEX (a) where ALL does not match "(", this path
                // sends the columns parse to "(".
                if (backtrack <= 2)
                {
                    if ((num & 2) == 0)
                    {
                        c.Restore();
                        num |= 2;
                        _ALL_8 = _ALL_8_backup_;
                        backtrack = 0;
                        resume = 2;
                        continue;
                    }
                    c.Rollback();
                }
                // Retry without a name: restore to just after INDEX, clear name7_, and resume at
                // the ALL step (resume 1).
                if (backtrack <= 4)
                {
                    if ((num & 4) == 0)
                    {
                        num |= 4;
                        c.Restore();
                        name7_ = name7_backup_;
                        backtrack = 0;
                        resume = 1;
                        continue;
                    }
                    c.Rollback();
                }
                // Outermost retry without UNIQUE: restore to the start, clear _UNIQUE_4 and rerun
                // from INDEX. Once bit 8 is already set, the method gives up and rewinds to
                // rootIndex.
                if ((num & 8) == 0)
                {
                    c.Restore();
                    num |= 8;
                    _UNIQUE_4 = _UNIQUE_4_backup_;
                    backtrack = 0;
                    resume = 0;
                    continue;
                }
                c.Rollback();
                c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Matches optional UNIQUE, then PRIMARY, then INDEX, then an optional name, then a
        /// required column list, and builds the node with CreatePrimaryIndex, passing null as its
        /// first argument. Bit 2 of num is the skip-UNIQUE path and bit 1 is the skip-name path.
        /// </summary>
        private TdPrimaryIndex CollectPrimaryIndex(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            uint num = 0;
            int rootIndex = 0;
            Token _UNIQUE_26 = null;
            Token _PRIMARY_27 = null;
            Token _INDEX_28 = null;
            SqlName name29_ = null;
            SqlName name30_ = null;
            TdMultipleColumns multipleColumns31_ = null;
            TdMultipleColumns multipleColumns32_ = null;
            SqlName name30_backup_ = name30_;
            Token _UNIQUE_26_backup_ = _UNIQUE_26;
            uint backtrack = 0;
            int resume = 0;
            Fragment<Token> fragment;
            if (!s.MλAlloc(ref c))
            {
                backtrack = 1;
            }
            else
            {
                rootIndex = c.RootIndex;
                c.Save();
                if (!c.MoveNext())
                {
                    // No token is available, so the skip-UNIQUE retry is disabled; the PRIMARY
                    // step below then fails and the method returns null.
                    num |= 2;
                }
                else
                {
                    num &= 4294967293;
                    _UNIQUE_26_backup_ = _UNIQUE_26;
                    bool flag2 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this, default(RObjectType));
                    if (!flag2)
                    {
                        this.MλFailed(c.Value);
                        backtrack = 2;
                    }
                    else
                    {
                        this.MλMatched(c.Value);
                        _UNIQUE_26 = c.Value;
                    }
                }
            }
            while (true)
            {
                // PRIMARY and INDEX must follow in sequence; either mismatch uses level 2, which
                // only reconsiders UNIQUE because nothing optional lies between them.
                if (backtrack == 0 && resume <= 0)
                {
                    if (!c.MoveNext())
                    {
                        backtrack = 2;
                    }
                    else
                    {
                        bool flag4 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(RObjectType));
                        if (!flag4)
                        {
                            this.MλFailed(c.Value);
                            backtrack = 2;
                        }
                        else
                        {
                            this.MλMatched(c.Value);
                            _PRIMARY_27 = c.Value;
                            if (!c.MoveNext())
                            {
                                backtrack = 2;
                            }
                            else
                            {
                                bool flag6 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType));
                                if (!flag6)
                                {
                                    this.MλFailed(c.Value);
                                    backtrack = 2;
                                }
                                else
                                {
                                    this.MλMatched(c.Value);
                                    _INDEX_28 = c.Value;
                                    // The outer Save is the point the skip-name path restores to;
                                    // the inner Save guards the Name sub-parse.
                                    c.Save();
                                    num &= 4294967294;
                                    name30_backup_ = name30_;
                                    c.Save();
                                    TdParser tdParser = this;
                                    fragment = c.CreateFragment();
                                    name29_ = tdParser.Name(ref fragment);
                                    if (MatcherOps.MλIsFail(name29_))
                                    {
                                        c.Rollback();
                                        backtrack = 1;
                                    }
                                    else
                                    {
                                        c.Sync();
                                        c.Commit();
                                        name30_ = name29_;
                                    }
                                }
                            }
                        }
                    }
                }
                // The column list is required. A failure uses level 1, which first retries without
                // the name, starting directly at the column list (resume 1).
                if (backtrack == 0)
                {
                    c.Save();
                    fragment = c.CreateFragment();
                    multipleColumns31_ = this.MultipleColumns(fragment);
                    if (MatcherOps.MλIsFail(multipleColumns31_))
                    {
                        c.Rollback();
                        backtrack = 1;
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        multipleColumns32_ = multipleColumns31_;
                        c.SyncParent();
                        return this.CreatePrimaryIndex(null, _UNIQUE_26, _PRIMARY_27, _INDEX_28, name30_, multipleColumns32_);
                    }
                }
                // Skip-name retry: restore to just after INDEX and clear name30_. When this retry
                // has already been used, the saved point is dropped and control falls to the
                // UNIQUE level.
                if (backtrack <= 1)
                {
                    if ((num & 1) == 0)
                    {
                        num |= 1;
                        c.Restore();
                        name30_ = name30_backup_;
                        backtrack = 0;
                        resume = 1;
                        continue;
                    }
                    c.Rollback();
                }
                // Final retry without UNIQUE from the start. If that has also been tried, rewind
                // to rootIndex and return null.
                if ((num & 2) == 0)
                {
                    c.Restore();
                    num |= 2;
                    _UNIQUE_26 = _UNIQUE_26_backup_;
                    backtrack = 0;
                    resume = 0;
                    continue;
                }
                c.Rollback();
                c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Matches PRIMARY and AMP, then optional INDEX, then an optional name, then a required
        /// column list, and builds the node with CreatePrimaryAMP, passing null as its first
        /// argument. Bit 2 of num is the skip-INDEX path and bit 1 is the skip-name path.
        /// </summary>
        private TdPrimaryAMP CollectPrimaryAMP(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            uint num = 0;
            int rootIndex = 0;
            Token _PRIMARY_39 = null;
            Token _AMP_40 = null;
            Token _INDEX_41 = null;
            SqlName name42_ = null;
            SqlName name43_ = null;
            TdMultipleColumns multipleColumns44_ = null;
            TdMultipleColumns multipleColumns45_ = null;
            SqlName name43_backup_ = name43_;
            Token _INDEX_41_backup_ = _INDEX_41;
            uint backtrack = 0;
            int resume = 0;
            Fragment<Token> fragment;
            if (!s.MλAlloc(ref c))
            {
                backtrack = 1;
            }
            else
            {
                rootIndex = c.RootIndex;
                // PRIMARY and AMP are both mandatory and come first, so a mismatch on either
                // returns null after resetting, without entering the backtracking loop.
                if (!c.MoveNext())
                {
                    c.Reset(rootIndex);
                    return null;
                }
                bool flag = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIMARY, this, default(RObjectType));
                if (!flag)
                {
                    this.MλFailed(c.Value);
                    c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.Value);
                _PRIMARY_39 = c.Value;
                if (!c.MoveNext())
                {
                    c.Reset(rootIndex);
                    return null;
                }
                bool flag4 = c.Value != null && c.Value.MλMatch(Tokens._AMP, this, default(RObjectType));
                if (!flag4)
                {
                    this.MλFailed(c.Value);
                    c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.Value);
                _AMP_40 = c.Value;
                // This Save marks the point after AMP that the skip-INDEX retry restores to. With
                // no token left, bit 2 is set and no skip-INDEX retry is made.
                c.Save();
                if (!c.MoveNext())
                {
                    num |= 2;
                }
                else
                {
                    num &= 4294967293;
                    _INDEX_41_backup_ = _INDEX_41;
                    bool flag6 = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType));
                    if (!flag6)
                    {
                        this.MλFailed(c.Value);
                        backtrack = 2;
                    }
                    else
                    {
                        this.MλMatched(c.Value);
                        _INDEX_41 = c.Value;
                    }
                }
            }
            while (true)
            {
                // Optional name step, skipped on the resume-1 retry, which goes straight to the
                // column list.
                if (backtrack == 0 && resume <= 0)
                {
                    c.Save();
                    num &= 4294967294;
                    name43_backup_ = name43_;
                    c.Save();
                    TdParser tdParser = this;
                    fragment = c.CreateFragment();
                    name42_ = tdParser.Name(ref fragment);
                    if (MatcherOps.MλIsFail(name42_))
                    {
                        c.Rollback();
                        backtrack = 1;
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        name43_ = name42_;
                    }
                }
                // The column list is required. A failure first retries without the name and then
                // without INDEX; for example, PRIMARY AMP followed by a column list that Name does
                // not accept ends up parsed as PRIMARY AMP with both the INDEX and the name null.
                if (backtrack == 0)
                {
                    c.Save();
                    fragment = c.CreateFragment();
                    multipleColumns44_ = this.MultipleColumns(fragment);
                    if (MatcherOps.MλIsFail(multipleColumns44_))
                    {
                        c.Rollback();
                        backtrack = 1;
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        multipleColumns45_ = multipleColumns44_;
                        c.SyncParent();
                        return this.CreatePrimaryAMP(null, _PRIMARY_39, _AMP_40, _INDEX_41, name43_, multipleColumns45_);
                    }
                }
                if (backtrack <= 1)
                {
                    if ((num & 1) == 0)
                    {
                        num |= 1;
                        c.Restore();
                        name43_ = name43_backup_;
                        backtrack = 0;
                        resume = 1;
                        continue;
                    }
                    c.Rollback();
                }
                // Retry without INDEX: restore to just after AMP, clear _INDEX_41 and rerun the
                // name step from the start (resume 0).
                if ((num & 2) == 0)
                {
                    c.Restore();
                    num |= 2;
                    _INDEX_41 = _INDEX_41_backup_;
                    backtrack = 0;
                    resume = 0;
                    continue;
                }
                c.Rollback();
                c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Matches the COLUMN keyword followed by a required CollectColumnOptions sub-parse, and
        /// builds the node with CreateCollectColumn. There is no optional part, so there is no
        /// retry loop.
        /// </summary>
        private TdCollectColumn CollectColumn(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token _COLUMN_58 = null;
            TdCollectColumnOptions options59_ = null;
            TdCollectColumnOptions options60_ = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.RootIndex;
                if (c.MoveNext())
                {
                    bool flag = c.Value != null && c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this, default(RObjectType));
                    if (!flag)
                    {
                        this.MλFailed(c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.Value);
                        _COLUMN_58 = c.Value;
                        // Saving before the options sub-parse lets a failed parse be rolled back
                        // before the final reset.
                        c.Save();
                        {
                            Fragment<Token> fragment = c.CreateFragment();
                            options59_ = this.CollectColumnOptions(fragment);
                            if (MatcherOps.MλIsFail(options59_))
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();
                                options60_ = options59_;
                                c.SyncParent();
                                return this.CreateCollectColumn(_COLUMN_58, options60_);
                            }
                        }
                    }
                }
            }
            // Every failure path ends here: the reset leaves the caller's fragment unconsumed, so
            // CollectExpr can try its next alternative.
            c.Reset(rootIndex);
            return null;
        }
    }
}
