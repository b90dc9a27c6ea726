using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    #region CurrentMember
    /// <summary>
    /// Matches the two-token sequence CURRENT MEMBER and builds a node from both tokens with
    /// CreateCurrentMember; a missing or different token at either position falls through to the
    /// reset at the end, so no partial match is kept.
    /// </summary>
    protected virtual OraCurrentMember CurrentMember(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int i = 0;
        Token t1 = null;
        Token t2 = null;
        if (s.MλAlloc(ref c))
        {
            // RootIndex is captured before any token is consumed so that every failure path can
            // Reset the cursor back to it.
            i = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // A null token counts as a mismatch; every token test in this file uses the same
                // guard before calling MλMatch.
                if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._CURRENT, this, default)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    t1 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._MEMBER, this, default)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            t2 = c.c.Value;
                            c.c.SyncParent();
                            return CreateCurrentMember(t1, t2);
                        }
                    }
                }
            }
        }
        // Reached from every failing branch, including a fragment that ends right after CURRENT,
        // so a lone CURRENT token yields null.
        c.c.Reset(i);
        return null;
    }
    #endregion
    #region FollowingBoundary
    /// <summary>
    /// Parses an optional CurrentMember, an optional WindowFrameFollowing, a required AND, an
    /// optional second WindowFrameFollowing and an optional UnboundedFollowing. AND is only
    /// attempted when something matched before it, and the rule succeeds only if the second
    /// following part or the unbounded part matched. Steps 0 to 3 try the elements in order, and
    /// steps 4 to 7 undo the most recent optional choice, so combinations are visited with optional
    /// parts present before absent.
    /// </summary>
    protected virtual OraFollowingBoundary FollowingBoundary(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        // od holds one bit per optional element: 8 for currentMember, 4 for firstFollowing, 2 for
        // secondFollowing and 1 for unbounded. A set bit means that element has already been
        // retried as absent since its step last cleared the bit.
        uint od = 0u;
        int i = 0;
        int i1 = 0;
        int i2 = 0;
        OraCurrentMember currentMemberResult = null;
        OraCurrentMember currentMember = null;
        var s1 = default(Slice<Token>);
        SqlWindowFrameFollowing firstFollowingResult = null;
        SqlWindowFrameFollowing firstFollowing = null;
        Token andToken = null;
        SqlWindowFrameFollowing secondFollowingResult = null;
        SqlWindowFrameFollowing secondFollowing = null;
        var s2 = default(Slice<Token>);
        SqlUnboundedFollowing unboundedResult = null;
        SqlUnboundedFollowing unbounded = null;
        // Each backup holds the variable's value from before its element was tried, and a
        // backtrack step writes it back; the backups are refreshed every time the element's step
        // runs.
        SqlUnboundedFollowing unboundedBackup = unbounded;
        SqlWindowFrameFollowing secondFollowingBackup = secondFollowing;
        SqlWindowFrameFollowing firstFollowingBackup = firstFollowing;
        OraCurrentMember currentMemberBackup = currentMember;
        Fragment<Token> fragment;
        int step;
        // Without a cursor no element is tried, and control enters the backtrack chain at step 4.
        if (!s.MλAlloc(ref c))
        {
            step = 4;
        }
        else
        {
            i2 = c.c.RootIndex;
            // The first Save marks the point that step 7 returns to with Restore when CURRENT
            // MEMBER is retried as absent. The second Save surrounds the CurrentMember call and is
            // closed by Rollback on failure, or by Sync and Commit on success.
            c.c.Save();
            od &= 0xfffffff7;
            currentMemberBackup = currentMember;
            c.c.Save();
            currentMemberResult = CurrentMember(c.c.CreateFragment());
            // A failed CurrentMember goes straight to step 7, which marks it absent and starts
            // step 0 from the same position.
            if (MatcherOps.MλIsFail(currentMemberResult))
            {
                c.c.Rollback();
                step = 7;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                currentMember = currentMemberResult;
                step = 0;
            }
        }
        while (true)
        {
            // Each case either moves on to the next element or jumps to the backtrack case of the
            // latest optional element; the loop only ends through a return.
            switch (step)
            {
                case 0:
                    i1 = c.c.RootIndex + 1;
                    c.c.Save();
                    // Clearing bit 4 re-arms the present-then-absent choice for the first
                    // following part each time step 0 runs, for example after step 7 has dropped
                    // CURRENT MEMBER.
                    od &= 0xfffffffb;
                    firstFollowingBackup = firstFollowing;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    firstFollowingResult = WindowFrameFollowing(ref fragment);
                    if (MatcherOps.MλIsFail(firstFollowingResult))
                    {
                        c.c.Rollback();
                        step = 6;
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    firstFollowing = firstFollowingResult;
                    step = 1;
                    break;
                case 1:
                    c.c.CreateSlice(i1, ref s1);
                    // AND needs something before it. If CURRENT MEMBER and the first following
                    // part are both absent, or no token is left, control backtracks through step
                    // 6.
                    if ((currentMember is null && firstFollowing is null) || !c.c.MoveNext())
                    {
                        step = 6;
                        break;
                    }
                    // A token other than AND also backtracks through step 6, which drops the first
                    // following part and restores the cursor, so AND is then tested against the
                    // token that part had consumed.
                    if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._AND, this, default)))
                    {
                        MλFailed(c.c.Value);
                        step = 6;
                        break;
                    }
                    MλMatched(c.c.Value);
                    andToken = c.c.Value;
                    c.c.Save();
                    od &= 0xfffffffd;
                    secondFollowingBackup = secondFollowing;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The second following part is parsed from the token after AND; if it fails,
                    // step 5 resumes at step 2 with it absent.
                    secondFollowingResult = WindowFrameFollowing(ref fragment);
                    if (MatcherOps.MλIsFail(secondFollowingResult))
                    {
                        c.c.Rollback();
                        step = 5;
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    secondFollowing = secondFollowingResult;
                    step = 2;
                    break;
                case 2:
                    i = c.c.RootIndex + 1;
                    c.c.Save();
                    od &= 0xfffffffe;
                    unboundedBackup = unbounded;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // UnboundedFollowing is tried right after the second following part or, when
                    // that part was dropped, right after AND.
                    unboundedResult = UnboundedFollowing(ref fragment);
                    if (MatcherOps.MλIsFail(unboundedResult))
                    {
                        c.c.Rollback();
                        step = 4;
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    unbounded = unboundedResult;
                    step = 3;
                    break;
                case 3:
                    c.c.CreateSlice(i, ref s2);
                    // At least one element after AND is required. Example: CurrentMember succeeds,
                    // the first WindowFrameFollowing fails so step 6 resumes step 1 with it null,
                    // AND matches, the second WindowFrameFollowing fails so step 5 resumes step 2,
                    // UnboundedFollowing succeeds, and this check returns a node holding
                    // currentMember, andToken and unbounded.
                    if (secondFollowing is not null || unbounded is not null)
                    {
                        c.c.SyncParent();
                        // Any element dropped during backtracking reaches CreateFolowingBoundary
                        // as null.
                        return CreateFolowingBoundary(currentMember, firstFollowing, andToken, secondFollowing, unbounded);
                    }
                    // With neither part after AND, step 4 retries without the unbounded part. That
                    // only succeeds if secondFollowing is set; otherwise the chain keeps moving
                    // backwards.
                    step = 4;
                    break;
                // Backtrack cases 4 to 7 share one shape. On the first visit the case sets the
                // element's bit, restores the cursor to before that element, writes back its
                // backup and resumes at the step after it. On the second visit it rolls back and
                // passes control to the previous element's case.
                case 4:
                    if ((od & 1) == 0)
                    {
                        od |= 1;
                        c.c.Restore();
                        unbounded = unboundedBackup;
                        step = 3;
                        break;
                    }
                    c.c.Rollback();
                    step = 5;
                    break;
                case 5:
                    if ((od & 2) == 0)
                    {
                        od |= 2;
                        c.c.Restore();
                        secondFollowing = secondFollowingBackup;
                        step = 2;
                        break;
                    }
                    c.c.Rollback();
                    step = 6;
                    break;
                case 6:
                    if ((od & 4) == 0)
                    {
                        od |= 4;
                        c.c.Restore();
                        firstFollowing = firstFollowingBackup;
                        step = 1;
                        break;
                    }
                    c.c.Rollback();
                    step = 7;
                    break;
                case 7:
                    if ((od & 8) == 0)
                    {
                        od |= 8;
                        c.c.Restore();
                        currentMember = currentMemberBackup;
                        step = 0;
                        break;
                    }
                    // Both choices for CURRENT MEMBER are used up, so every combination has
                    // failed; the cursor returns to its start index.
                    c.c.Rollback();
                    c.c.Reset(i2);
                    return null;
            }
        }
    }
    #endregion
    #region PrecedingBoundaryEnd
    /// <summary>
    /// Ordered choice among CURRENT MEMBER, WindowFramePreceding, WindowFrameFollowing and
    /// UnboundedFollowing, tried in that order. The first one that succeeds is wrapped by its own
    /// Create* factory and the rest are skipped, so input that two alternatives could match becomes
    /// the earlier one.
    /// </summary>
    protected virtual OraPrecedingBoundaryEnd PrecedingBoundaryEnd(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int i = 0;
        OraCurrentMember currentMemberResult = null;
        OraCurrentMember currentMember = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            i = c.c.RootIndex;
            c.c.Save();
            currentMemberResult = CurrentMember(c.c.CreateFragment());
            if (MatcherOps.MλIsFail(currentMemberResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                currentMember = currentMemberResult;
                c.c.SyncParent();
                return CreateBoundaryCurrentMember(currentMember);
            }
        }
        // A failed alternative resets the cursor to its start index, and MλAlloc is called again
        // on the same fragment, so the next alternative reads from the same first token.
        c.c.Reset(i);
        SqlWindowFramePreceding precedingResult = null;
        SqlWindowFramePreceding preceding = null;
        if (s.MλAlloc(ref c))
        {
            i = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            precedingResult = WindowFramePreceding(ref fragment);
            if (MatcherOps.MλIsFail(precedingResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                preceding = precedingResult;
                c.c.SyncParent();
                return CreateBoundaryExprPreceding(preceding);
            }
        }
        c.c.Reset(i);
        SqlWindowFrameFollowing followingResult = null;
        SqlWindowFrameFollowing following = null;
        if (s.MλAlloc(ref c))
        {
            i = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            followingResult = WindowFrameFollowing(ref fragment);
            if (MatcherOps.MλIsFail(followingResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                following = followingResult;
                c.c.SyncParent();
                return CreateBoundaryExprFollowing(following);
            }
        }
        c.c.Reset(i);
        SqlUnboundedFollowing unboundedResult = null;
        SqlUnboundedFollowing unbounded = null;
        if (s.MλAlloc(ref c))
        {
            i = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            unboundedResult = UnboundedFollowing(ref fragment);
            if (MatcherOps.MλIsFail(unboundedResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                unbounded = unboundedResult;
                c.c.SyncParent();
                return CreateBoundaryUnboundedFollowing(unbounded);
            }
        }
        // All four alternatives failed.
        c.c.Reset(i);
        return null;
    }
    #endregion
    #region PrecedingBoundary
    /// <summary>
    /// Parses an optional UnboundedPreceding, an optional WindowFramePreceding, a required AND and
    /// a required PrecedingBoundaryEnd, with at least one of the two optional parts before AND. The
    /// part after AND has no backtracking of its own.
    /// </summary>
    protected virtual OraPrecedingBoundary PrecedingBoundary(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        // Bit 2 of oe1 tracks the unbounded part and bit 1 the preceding part; a set bit means
        // that part has already been retried as absent.
        uint oe1 = 0u;
        int i = 0;
        int i1 = 0;
        SqlUnboundedPreceding unboundedResult = null;
        SqlUnboundedPreceding unbounded = null;
        var s1 = default(Slice<Token>);
        SqlWindowFramePreceding precedingResult = null;
        SqlWindowFramePreceding preceding = null;
        Token andToken = null;
        OraPrecedingBoundaryEnd boundaryEndResult = null;
        OraPrecedingBoundaryEnd boundaryEnd = null;
        SqlWindowFramePreceding precedingBackup = preceding;
        SqlUnboundedPreceding unboundedBackup = unbounded;
        Fragment<Token> fragment;
        int step;
        // Without a cursor nothing is tried, and control enters the backtrack chain at step 2.
        if (!s.MλAlloc(ref c))
        {
            step = 2;
        }
        else
        {
            i1 = c.c.RootIndex;
            c.c.Save();
            oe1 &= 0xfffffffd;
            unboundedBackup = unbounded;
            c.c.Save();
            fragment = c.c.CreateFragment();
            unboundedResult = UnboundedPreceding(ref fragment);
            if (MatcherOps.MλIsFail(unboundedResult))
            {
                c.c.Rollback();
                step = 3;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                unbounded = unboundedResult;
                step = 0;
            }
        }
        while (true)
        {
            switch (step)
            {
                case 0:
                    i = c.c.RootIndex + 1;
                    c.c.Save();
                    oe1 &= 0xfffffffe;
                    precedingBackup = preceding;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    precedingResult = WindowFramePreceding(ref fragment);
                    if (MatcherOps.MλIsFail(precedingResult))
                    {
                        c.c.Rollback();
                        step = 2;
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    preceding = precedingResult;
                    step = 1;
                    break;
                case 1:
                    c.c.CreateSlice(i, ref s1);
                    // If both optional parts are absent, or no token is left, this step falls to
                    // step 2 instead of looking for AND.
                    if ((unbounded is not null || preceding is not null) && c.c.MoveNext())
                    {
                        if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._AND, this, default)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            andToken = c.c.Value;
                            c.c.Save();
                            // PrecedingBoundaryEnd reads the tokens after AND. If it fails,
                            // control falls to step 2, which drops the preceding part and looks
                            // for AND one element earlier.
                            boundaryEndResult = PrecedingBoundaryEnd(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(boundaryEndResult))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                boundaryEnd = boundaryEndResult;
                                c.c.SyncParent();
                                // Example: UnboundedPreceding succeeds, WindowFramePreceding fails
                                // so step 2 sets bit 1 and resumes step 1 with preceding null,
                                // then AND and PrecedingBoundaryEnd match, giving a node with
                                // unbounded, a null preceding, andToken and boundaryEnd.
                                return CreatePrecedingBoundary(unbounded, preceding, andToken, boundaryEnd);
                            }
                        }
                    }
                    step = 2;
                    break;
                // On the first visit step 2 restores the cursor to before the preceding part and
                // retries AND without it; on the second visit it passes control to step 3.
                case 2:
                    if ((oe1 & 1) == 0)
                    {
                        oe1 |= 1;
                        c.c.Restore();
                        preceding = precedingBackup;
                        step = 1;
                        break;
                    }
                    c.c.Rollback();
                    step = 3;
                    break;
                // Dropping the unbounded part re-enters step 0, which clears bit 1 so the
                // preceding part again gets both its present and absent tries.
                case 3:
                    if ((oe1 & 2) == 0)
                    {
                        oe1 |= 2;
                        c.c.Restore();
                        unbounded = unboundedBackup;
                        step = 0;
                        break;
                    }
                    // Every combination failed, so the cursor returns to the start index saved in
                    // i1.
                    c.c.Rollback();
                    c.c.Reset(i1);
                    return null;
            }
        }
    }
    #endregion
    #region LevelParentKeyword
    /// <summary>
    /// Matches one token that is either LEVEL from AnsiTokens or PARENT from Tokens. Both go to
    /// CreateLevelParentKeyword with the matched token.
    /// </summary>
    protected virtual OraLevelParentKeyword LevelParentKeyword(in Fragment<Token> s)
    {
        Token levelToken = null;
        var c = default(CursorForFragment<Token>);
        int i = 0;
        uint oe1 = 0u;
        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
        }
        else
        {
            i = c.c.RootIndex;
            // An empty fragment fails at once, before either keyword is tested.
            if (!c.c.MoveNext())
            {
                c.c.Reset(i);
                return null;
            }
            c.c.Save();
            oe1 &= 0xfffffffe;
            if ((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._LEVEL, this, default))
            {
                MλMatched(c.c.Value);
                levelToken = c.c.Value;
                c.c.SyncParent();
                return CreateLevelParentKeyword(levelToken);
            }
            MλFailed(c.c.Value);
        }
        // PARENT is tested against the same token that failed LEVEL, because the cursor is not
        // advanced again between the two tests.
        if ((oe1 & 1) == 0)
        {
            oe1 |= 1;
            if ((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(Tokens._PARENT, this, default))
            {
                MλMatched(c.c.Value);
                levelToken = c.c.Value;
                c.c.SyncParent();
                return CreateLevelParentKeyword(levelToken);
            }
            MλFailed(c.c.Value);
        }
        // Neither keyword matched, so the cursor goes back to the start index.
        c.c.Rollback();
        c.c.Reset(i);
        return null;
    }
    #endregion
    #region AncestorAtLevel
    /// <summary>
    /// Matches ANCESTOR AT LEVEL followed by a Name, in that fixed order with no optional parts. A
    /// mismatch at any point resets to the start index and returns null, so a partial ANCESTOR AT
    /// prefix is not kept.
    /// </summary>
    protected virtual OraAncestorAtLevel AncestorAtLevel(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int i = 0;
        Token ancestor = null;
        Token at = null;
        Token level = null;
        SqlName nameResult = null;
        SqlName name = null;
        if (s.MλAlloc(ref c))
        {
            i = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // ANCESTOR is taken from Tokens, while AT and LEVEL come from AnsiTokens.
                if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(Tokens._ANCESTOR, this, default)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    ancestor = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._AT, this, default)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            at = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._LEVEL, this, default)))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    level = c.c.Value;
                                    c.c.Save();
                                    Fragment<Token> fragment = c.c.CreateFragment();
                                    // The Name rule reads the tokens after LEVEL; if it fails, the
                                    // three matched keywords are discarded along with the rest.
                                    nameResult = Name(ref fragment);
                                    if (MatcherOps.MλIsFail(nameResult))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        name = nameResult;
                                        c.c.SyncParent();
                                        return CreateAncestorAtLevel(ancestor, at, level, name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached from every failing branch, including a fragment that ends early.
        c.c.Reset(i);
        return null;
    }
    #endregion
    #region WithInLevelParentAncestor
    /// <summary>
    /// Parses a required WITHIN followed by an optional LevelParentKeyword and an optional
    /// AncestorAtLevel, at least one of which must be present. WITHIN is matched before the state
    /// machine starts; a missing or different first token goes straight to step 4 and fails.
    /// </summary>
    protected virtual OraWithInLevelParentAncestor WithInLevelParentAncestor(in Fragment<Token> s)
    {
        Token withinToken = null;
        var c = default(CursorForFragment<Token>);
        // Bit 2 of om tracks levelParent and bit 1 tracks ancestor; a set bit means that part has
        // already been retried as absent.
        uint om = 0u;
        int i = 0;
        int i1 = 0;
        OraLevelParentKeyword levelParentResult = null;
        OraLevelParentKeyword levelParent = null;
        var s1 = default(Slice<Token>);
        OraAncestorAtLevel ancestorResult = null;
        OraAncestorAtLevel ancestor = null;
        OraAncestorAtLevel ancestorBackup = ancestor;
        OraLevelParentKeyword levelParentBackup = levelParent;
        int step;
        if (!s.MλAlloc(ref c))
        {
            // Without a cursor no keyword is tested, and control enters the backtrack chain at
            // step 2.
            step = 2;
        }
        else
        {
            i1 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                step = 4;
            }
            else if (!((c.c.Value is null) ? false : c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITHIN, this, default)))
            {
                MλFailed(c.c.Value);
                step = 4;
            }
            else
            {
                MλMatched(c.c.Value);
                withinToken = c.c.Value;
                c.c.Save();
                om &= 0xfffffffd;
                levelParentBackup = levelParent;
                c.c.Save();
                // Example: for WITHIN ANCESTOR AT LEVEL followed by a name, LevelParentKeyword
                // fails on ANCESTOR, step 3 sets bit 2 and resumes step 0 with levelParent null,
                // AncestorAtLevel succeeds, and step 1 returns a node holding only withinToken and
                // ancestor.
                levelParentResult = LevelParentKeyword(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(levelParentResult))
                {
                    c.c.Rollback();
                    step = 3;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    levelParent = levelParentResult;
                    step = 0;
                }
            }
        }
        while (true)
        {
            switch (step)
            {
                case 0:
                    i = c.c.RootIndex + 1;
                    c.c.Save();
                    om &= 0xfffffffe;
                    ancestorBackup = ancestor;
                    c.c.Save();
                    ancestorResult = AncestorAtLevel(c.c.CreateFragment());
                    if (MatcherOps.MλIsFail(ancestorResult))
                    {
                        c.c.Rollback();
                        step = 2;
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    ancestor = ancestorResult;
                    step = 1;
                    break;
                case 1:
                    c.c.CreateSlice(i, ref s1);
                    // For WITHIN PARENT with no ancestor clause, AncestorAtLevel fails, step 2
                    // sets bit 1 and returns here with ancestor null, and the node holds
                    // levelParent alone. A bare WITHIN fails both parts in both ways and ends in
                    // step 4.
                    if (levelParent is not null || ancestor is not null)
                    {
                        c.c.SyncParent();
                        return CreateWithInLevelParentAncestor(withinToken, levelParent, ancestor);
                    }
                    step = 2;
                    break;
                case 2:
                    if ((om & 1) == 0)
                    {
                        om |= 1;
                        c.c.Restore();
                        ancestor = ancestorBackup;
                        step = 1;
                        break;
                    }
                    c.c.Rollback();
                    step = 3;
                    break;
                case 3:
                    if ((om & 2) == 0)
                    {
                        om |= 2;
                        c.c.Restore();
                        levelParent = levelParentBackup;
                        step = 0;
                        break;
                    }
                    c.c.Rollback();
                    step = 4;
                    break;
                // Reached after a failed WITHIN, or once both optional parts have been tried
                // present and absent; the cursor returns to the start index.
                case 4:
                    c.c.Reset(i1);
                    return null;
            }
        }
    }
    #endregion
}
