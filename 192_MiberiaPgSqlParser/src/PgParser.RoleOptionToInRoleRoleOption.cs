/*
 * Parses one PostgreSQL role option from a token fragment by trying alternatives in a fixed order
 * and returning the first that does not fail. RoleOption drives the choice. The sub-rules for
 * ADMIN, CONNECTION LIMIT, IN GROUP, and an optional IN followed by ROLE each step a cursor over
 * the fragment and report every token they examine as matched or failed. Nested parts such as
 * NameList, UnlimitedOrExpr and SignedNumericLiteral get a child fragment created right after
 * Save. A failed nested rule is undone with Rollback and a successful one is kept with Sync and
 * Commit. Every success exit calls SyncParent before returning, and a rule that matches nothing
 * resets the cursor to its starting root index and returns default.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools.Parser;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Ordered choice over nine candidates followed by a recovery attempt; the first candidate
    /// whose result passes the fail test is returned and the later ones are never tried. Order
    /// matters: InGroupRoleOption comes before InRoleRoleOption and both can begin with IN. For "IN
    /// ROLE r", the first fails at ROLE and the second then matches. Default is returned only when
    /// all nine candidates and the recovery attempt fail.
    /// </summary>
    protected virtual IPgRoleOption? RoleOption(in Fragment<Token> s, bool enableRecovery)
    {
        // All candidates share c0 and i0. Whenever MλAlloc succeeds, i0 is refreshed from
        // RootIndex, so each Reset(i0) returns to where that candidate started.
        CursorForFragment<Token> c0 = default;
        var i0 = 0;
        Fragment<Token> r0;

        // candidate: AdminRoleOption
        IPgRoleOption? l0 = null;
        IPgRoleOption? p0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l0 = AdminRoleOption(in r0);

            // On a failed result, Rollback discards what the child fragment consumed, and control
            // falls through to Reset and the next candidate.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l0))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                p0 = l0;
                goto IL0;
            }
        }
        // Reached both when allocation fails and when the candidate fails, so the next candidate
        // always starts from i0.
        c0.c.Reset(i0);
        goto IL1;
    // Every success exit in this file calls SyncParent before returning; keep that pairing when
    // adding or reordering candidates.
    IL0:
        c0.c.SyncParent();
        return p0;
    IL1:

        // candidate: ConnectionLimitOption
        IPgRoleOption? l1 = null;
        IPgRoleOption? u0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l1 = ConnectionLimitOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l1))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                u0 = l1;
                goto IL2;
            }
        }
        c0.c.Reset(i0);
        goto IL3;
    IL2:
        c0.c.SyncParent();
        return u0;
    IL3:

        // candidate: InGroupRoleOption
        IPgRoleOption? l2 = null;
        IPgRoleOption? as0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l2 = InGroupRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l2))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                as0 = l2;
                goto IL4;
            }
        }
        c0.c.Reset(i0);
        goto IL5;
    IL4:
        c0.c.SyncParent();
        return as0;
    IL5:

        // candidate: InRoleRoleOption
        IPgRoleOption? l3 = null;
        IPgRoleOption? cc0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l3 = InRoleRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l3))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                cc0 = l3;
                goto IL6;
            }
        }
        c0.c.Reset(i0);
        goto IL7;
    IL6:
        c0.c.SyncParent();
        return cc0;
    IL7:

        // candidate: KeywordRoleOption
        IPgRoleOption? l4 = null;
        IPgRoleOption? cl0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l4 = KeywordRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l4))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                cl0 = l4;
                goto IL8;
            }
        }
        c0.c.Reset(i0);
        goto IL9;
    IL8:
        c0.c.SyncParent();
        return cl0;
    IL9:

        // candidate: PasswordRoleOption
        IPgRoleOption? l5 = null;
        IPgRoleOption? db0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l5 = PasswordRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l5))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                db0 = l5;
                goto IL10;
            }
        }
        c0.c.Reset(i0);
        goto IL11;
    IL10:
        c0.c.SyncParent();
        return db0;
    IL11:

        // candidate: SysidRoleOption
        IPgRoleOption? l6 = null;
        IPgRoleOption? do0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l6 = SysidRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l6))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                do0 = l6;
                goto IL12;
            }
        }
        c0.c.Reset(i0);
        goto IL13;
    IL12:
        c0.c.SyncParent();
        return do0;
    IL13:

        // candidate: UserNameRoleOption
        IPgRoleOption? l7 = null;
        IPgRoleOption? el0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l7 = UserNameRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l7))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                el0 = l7;
                goto IL14;
            }
        }
        c0.c.Reset(i0);
        goto IL15;
    IL14:
        c0.c.SyncParent();
        return el0;
    IL15:

        // candidate: ValidUntilRoleOption
        IPgRoleOption? l8 = null;
        IPgRoleOption? en0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            r0 = c0.c.CreateFragment();
            l8 = ValidUntilRoleOption(in r0);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l8))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                en0 = l8;
                goto IL16;
            }
        }
        c0.c.Reset(i0);
        goto IL17;
    IL16:
        c0.c.SyncParent();
        return en0;
    IL17:

        // candidate: <recovery>
        PgConnectionLimitOption? m0 = null;
        PgConnectionLimitOption? ep0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            // Unlike the other candidates, recovery receives s itself rather than a saved child
            // fragment. It is also the only step given enableRecovery, along with
            // RoleOptionRecovery and PgConnectionLimitOption.Factory. Its result is typed as
            // PgConnectionLimitOption and returned as IPgRoleOption.
            m0 = TryRecoverForEndingOptionals<PgConnectionLimitOption>(in s, RoleOptionRecovery, PgConnectionLimitOption.Factory, enableRecovery);

            // The test is inverted here: a non-failing recovery result jumps straight to the
            // success exit. There is no Rollback on failure because no Save was made.
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m0))
            {
                ep0 = m0;
                goto IL18;
            }
        }
        c0.c.Reset(i0);
        goto IL19;
    IL18:
        c0.c.SyncParent();
        return ep0;
    // Reached only when every candidate, recovery included, failed.
    IL19:

        return default;
    }

    /// <summary>
    /// Matches ADMIN followed by a NameList. The keyword is read directly on c0, and only NameList
    /// gets a saved child fragment. On success, both the ADMIN token and the list are passed to
    /// CreateAdminRoleOption; otherwise the cursor returns to i0.
    /// </summary>
    protected virtual IPgRoleOption? AdminRoleOption(in Fragment<Token> s)
    {
        // candidate: [ts = ADMIN nl = NameList]
        CursorForFragment<Token> c0 = default;
        var i0 = 0;
        Token? ts0 = null;
        SqlNameList? nl0 = null;
        SqlNameList? nl1 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;

            if (c0.c.MoveNext())
            {
                if (c0.c.Value is not null &&
                    c0.c.Value.MλMatch(Tokens._ADMIN,
                    this,
                    (RObjectType)default))
                {
                    MλMatched(c0.c.Value);
                    ts0 = c0.c.Value;
                    c0.c.Save();
                    var r0 = c0.c.CreateFragment();
                    // NameList takes its fragment by ref, unlike the in parameters used by the
                    // other sub-rules here.
                    nl0 = NameList(ref r0);

                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nl0))
                    {
                        c0.c.Rollback();
                    }
                    else
                    {
                        c0.c.Sync();
                        c0.c.Commit();
                        nl1 = nl0;
                        goto IL0;
                    }
                }
                else
                {
                    // Reports the mismatching token. An empty fragment skips both MλMatched and
                    // MλFailed, because MoveNext fails before any token is tested.
                    MλFailed(c0.c.Value);
                }
            }
        }
        c0.c.Reset(i0);
        goto IL1;
    IL0:
        c0.c.SyncParent();
        return CreateAdminRoleOption(ts0, nl1);
    IL1:

        return default;
    }

    /// <summary>
    /// Matches CONNECTION LIMIT followed by UnlimitedOrExpr, as in "CONNECTION LIMIT 10" or
    /// "CONNECTION LIMIT UNLIMITED". Both keyword tokens and the choice go to
    /// CreateConnectionLimitOption.
    /// </summary>
    protected virtual IPgRoleOption? ConnectionLimitOption(in Fragment<Token> s)
    {
        // candidate: [ts0 = CONNECTION ts1 = LIMIT uoe = UnlimitedOrExpr]
        CursorForFragment<Token> c0 = default;
        var i0 = 0;
        Token? ts00 = null;
        Token? ts10 = null;
        Choice<SqlSignedNumericLiteral, PgKeyword> uoe0 = default;
        Choice<SqlSignedNumericLiteral, PgKeyword> uoe1 = default;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;

            if (c0.c.MoveNext())
            {
                if (c0.c.Value is not null &&
                    c0.c.Value.MλMatch(Tokens._CONNECTION,
                    this,
                    (RObjectType)default))
                {
                    MλMatched(c0.c.Value);
                    ts00 = c0.c.Value;

                    if (c0.c.MoveNext())
                    {
                        if (c0.c.Value is not null &&
                        c0.c.Value.MλMatch(Tokens._LIMIT,
                        this,
                        (RObjectType)default))
                        {
                            MλMatched(c0.c.Value);
                            ts10 = c0.c.Value;
                            c0.c.Save();
                            var r0 = c0.c.CreateFragment();
                            uoe0 = UnlimitedOrExpr(in r0);

                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(uoe0))
                            {
                                c0.c.Rollback();
                            }
                            else
                            {
                                c0.c.Sync();
                                c0.c.Commit();
                                uoe1 = uoe0;

                                // Besides passing the fail test, the choice must hold one of its
                                // two alternatives. A Choice with neither value falls through to
                                // Reset, and the whole option fails even though Commit has already
                                // run.
                                if (uoe1.HasValue1 || uoe1.HasValue2)
                                {
                                    goto IL0;
                                }
                            }
                        }
                        else
                        {
                            // LIMIT missing after CONNECTION: the token is reported and the cursor
                            // is reset to i0, so the next candidate sees CONNECTION again.
                            MλFailed(c0.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(c0.c.Value);
                }
            }
        }
        c0.c.Reset(i0);
        goto IL1;
    IL0:
        c0.c.SyncParent();
        return CreateConnectionLimitOption(ts00, ts10, uoe1);
    IL1:

        return default;
    }

    /// <summary>
    /// Yields a two-way choice. UNLIMITED becomes a keyword atom through ToAtom; otherwise
    /// SignedNumericLiteral is tried on a saved child fragment. UNLIMITED is tested first, so that
    /// token never reaches the numeric rule, and if both alternatives fail the default Choice is
    /// returned.
    /// </summary>
    protected virtual Choice<SqlSignedNumericLiteral, PgKeyword> UnlimitedOrExpr(in Fragment<Token> s)
    {
        // candidate: [e = UNLIMITED]
        CursorForFragment<Token> c0 = default;
        var i0 = 0;
        Token? e0 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;

            if (c0.c.MoveNext())
            {
                if (c0.c.Value is not null &&
                    c0.c.Value.MλMatch<RObjectType>(Tokens._UNLIMITED, this, default))
                {
                    MλMatched(c0.c.Value);
                    e0 = c0.c.Value;
                    goto IL0;
                }
                else
                {
                    MλFailed(c0.c.Value);
                }
            }
        }
        // Resetting to i0 lets SignedNumericLiteral start at the same token the UNLIMITED test
        // examined.
        c0.c.Reset(i0);
        goto IL1;
    IL0:
        c0.c.SyncParent();
        return ToAtom(e0, Miberia.Pg.Sql.Ast.Keyword.Unlimited, false);
    IL1:

        // candidate: [sexpr = SignedNumericLiteral]
        SqlSignedNumericLiteral? sexpr0 = null;
        SqlSignedNumericLiteral? sexpr1 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;
            c0.c.Save();
            var r1 = c0.c.CreateFragment();
            // SignedNumericLiteral, like NameList, takes its fragment by ref.
            sexpr0 = SignedNumericLiteral(ref r1);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sexpr0))
            {
                c0.c.Rollback();
            }
            else
            {
                c0.c.Sync();
                c0.c.Commit();
                sexpr1 = sexpr0;
                goto IL2;
            }
        }
        c0.c.Reset(i0);
        goto IL3;
    IL2:
        c0.c.SyncParent();
        return sexpr1;
    IL3:

        return default;
    }

    /// <summary>
    /// Matches IN GROUP followed by NameList, with both keyword tokens required. Input such as "IN
    /// ROLE admins" fails here at the second token and is then picked up by InRoleRoleOption, which
    /// RoleOption tries next.
    /// </summary>
    protected virtual IPgRoleOption? InGroupRoleOption(in Fragment<Token> s)
    {
        // candidate: [ts0 = IN ts1 = GROUP nl = NameList]
        CursorForFragment<Token> c0 = default;
        var i0 = 0;
        Token? ts00 = null;
        Token? ts10 = null;
        SqlNameList? nl0 = null;
        SqlNameList? nl1 = null;

        if (s.MλAlloc(ref c0))
        {
            i0 = c0.c.RootIndex;

            if (c0.c.MoveNext())
            {
                if (c0.c.Value is not null &&
                    c0.c.Value.MλMatch(Tokens._IN,
                    this,
                    (RObjectType)default))
                {
                    MλMatched(c0.c.Value);
                    ts00 = c0.c.Value;

                    if (c0.c.MoveNext())
                    {
                        if (c0.c.Value is not null &&
                        c0.c.Value.MλMatch(Tokens._GROUP,
                        this,
                        (RObjectType)default))
                        {
                            MλMatched(c0.c.Value);
                            ts10 = c0.c.Value;
                            c0.c.Save();
                            var r0 = c0.c.CreateFragment();
                            nl0 = NameList(ref r0);

                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nl0))
                            {
                                c0.c.Rollback();
                            }
                            else
                            {
                                c0.c.Sync();
                                c0.c.Commit();
                                nl1 = nl0;
                                goto IL1;
                            }
                        }
                        else
                        {
                            // IN matched but the next token is not GROUP. The reset to i0 below
                            // puts IN back in front of the next candidate.
                            MλFailed(c0.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(c0.c.Value);
                }
            }
        }
        c0.c.Reset(i0);
        goto IL2;
    IL1:
        c0.c.SyncParent();
        return CreateInGroupRoleOption(ts00, ts10, nl1);
    IL2:

        return default;
    }

    /// <summary>
    /// Matches an optional IN, then ROLE, then NameList. It backtracks over the optional IN using a
    /// single state bit: first it tries with IN, and if that path fails it restores the start and
    /// tries once more with IN absent.
    /// </summary>
    protected virtual IPgRoleOption? InRoleRoleOption(in Fragment<Token> s)
    {
        // candidate: [ts0 = IN? ts1 = ROLE nl = NameList]
        CursorForFragment<Token> c0 = default;
        // Bit 1 of cs0 marks that the IN-less path has been taken; once it is set, a further
        // failure ends the rule instead of retrying.
        var cs0 = 0u;
        var i0 = 0;
        Token? ts0 = null;
        Token? ts10 = null;
        SqlNameList? nl0 = null;
        SqlNameList? nl1 = null;
        // ts00 holds ts0's value from before any IN was captured (null), so the retry can clear an
        // IN token left behind by the first path.
        var ts00 = ts0;

        if (!s.MλAlloc(ref c0))
        {
            goto IL1;
        }

        i0 = c0.c.RootIndex;
        // Saved at the fragment start; Restore in the retry branch comes back here so ROLE can be
        // read as the first token.
        c0.c.Save();

        if (!c0.c.MoveNext())
        {
            // With no token at all, the IN-less path is marked as taken and control goes straight
            // to the ROLE step. That step fails on MoveNext and ends at IL1 with the bit already
            // set.
            cs0 |= 1u;
        }
        else
        {
            cs0 &= ~1u;
            ts00 = ts0;

            if (c0.c.Value is not null &&
                c0.c.Value.MλMatch(Tokens._IN,
                this,
                (RObjectType)default))
            {
                MλMatched(c0.c.Value);
                ts0 = c0.c.Value;
            }
            else
            {
                MλFailed(c0.c.Value);
                // First token is not IN, so control jumps to IL1 with the bit clear, which
                // restores the start and retries. Example: for "ROLE a, b" the IN test fails here;
                // after the restore, ROLE matches at IL0, NameList parses "a, b", and the factory
                // gets ts0 = null.
                goto IL1;
            }
        }
    // Shared by both paths: it follows the IN token on the first path and starts at the fragment
    // beginning on the retry.
    IL0:
        if (c0.c.MoveNext())
        {
            if (c0.c.Value is not null &&
                c0.c.Value.MλMatch(Tokens._ROLE,
                this,
                (RObjectType)default))
            {
                MλMatched(c0.c.Value);
                ts10 = c0.c.Value;
                c0.c.Save();
                var r0 = c0.c.CreateFragment();
                nl0 = NameList(ref r0);

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nl0))
                {
                    // A failed NameList also ends up at IL1. If IN had matched, the retry restores
                    // the start and tests that same IN token against ROLE.
                    c0.c.Rollback();
                }
                else
                {
                    c0.c.Sync();
                    c0.c.Commit();
                    nl1 = nl0;
                    goto IL2;
                }
            }
            else
            {
                MλFailed(c0.c.Value);
            }
        }
    // Retry decision. With the bit clear, the saved start is restored, the bit is set and ts0 is
    // cleared before ROLE is tried again. With the bit set, the saved state is rolled back and the
    // cursor reset to i0.
    IL1:
        if ((cs0 & 1u) == 0u)
        {
            c0.c.Restore();
            cs0 |= 1u;
            ts0 = ts00;
            goto IL0;
        }

        c0.c.Rollback();
        c0.c.Reset(i0);
        goto IL3;
    IL2:
        c0.c.SyncParent();
        // ts0 is the IN token only when the first path succeeded and is null after the retry, so
        // the factory receives IN only when it was present in the input.
        return CreateInRoleRoleOption(ts0, ts10, nl1);
    IL3:

        return default;
    }

}
