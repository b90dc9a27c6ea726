/*
 * Overrides and extends parse rules of the base SQL parser for the Vt dialect, matching tokens
 * through a cursor over a token fragment with Save/Commit/Rollback pairs so that a failed attempt
 * can fall back to another choice. MultiplicativeExpression receives an already parsed left
 * operand and tries five operator kinds in turn, folding one kind left to right. If none applies,
 * it hands over to the base rule. NameSeq collects a dotted list of name tokens and the dots
 * between them, skipping tokens whose kind is in a forbidden set. InheritedPrivileges reads
 * include/exclude keywords, an optional SCHEMA and then PRIVILEGES, and builds a
 * VtInheritedPrivileges node.
 */
using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime;

using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.Parser;

using Miberia.Vt.Sql.Ast;

using static Miberia.AnsiSql.Parser.Tokens;

using Fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;

using Cursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;

using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.Vt.Sql.Parser;

public partial class VtParser : SqlParser
{


    /// <summary>
    /// MultiplicativeExpression := UnaryExpression ("%" UnaryExpression)+
    ///                           | UnaryExpression ("^" UnaryExpression)+
    ///                           | UnaryExpression ("//" UnaryExpression)+
    ///                           | UnaryExpression (EQUALVARIANT UnaryExpression)+
    ///                           | UnaryExpression (EXCLUSIVEOR UnaryExpression)+
    ///                           | base MultiplicativeExpression
    /// </summary>
    protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment s)
    {
        // The five alternatives share this cursor and run in a fixed order: %, ^, //,
        // EQUALVARIANT, EXCLUSIVEOR. The first one that folds at least one operator returns. Each
        // alternative handles only its own operator, so for "% b ^ c" after a, the % alternative
        // yields Mod(a, b) and leaves "^ c" unread. When an alternative folds nothing, l is
        // unchanged and the next alternative starts from the same left operand.
        Cursor c = default;
        // Bit 1, 2, 4, 8 or 16 is set once the %, ^, //, EQUALVARIANT or EXCLUSIVEOR alternative
        // has built at least one operator node. That bit alone decides whether the alternative
        // returns.
        uint q = 0u;
        int i0 = 0;
        // Set when MoveNext finds no further token. In that case the saved tuple is not restored,
        // because the iteration that stopped never started a match.
        bool exhausted = false;
        Token oper = null;
        SqlExpr r = null;
        SqlExpr r2 = null;
        SqlExpr r1 = null;
        (SqlExpr l, SqlExpr r, Token oper) saved1 = default;
        Fragment f = default;
        // When no cursor can be allocated for the fragment, this alternative is skipped entirely
        // and the next one is tried.
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // 4294967294u is ~1u, so only bit 1 is cleared before the % loop starts.
            q &= 4294967294u;
            exhausted = false;
            while (true)
            {
                // Each iteration saves before reading the operator token. This Save is either
                // committed after a full fold or undone by the Rollback after the loop.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    exhausted = true;
                    break;
                }
                // Snapshot taken before any matching in this iteration, so the restore after the
                // loop drops partial state from an iteration that broke out and keeps the last
                // completed fold.
                saved1 = (l, r2, oper);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    oper = c.c.Value;
                    // The right operand is parsed on a separate sub-fragment under a nested Save.
                    // A failed UnaryExpression rolls back only that nested step before the loop
                    // ends.
                    c.c.Save();
                    f = c.c.CreateFragment();
                    r = UnaryExpression(ref f);
                    if (FailOps.MλIsFail(r))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r2 = r;
                    // Folding is left-associative. For a % b % c with l = a, the first pass gives
                    // l = Mod(a, b) and the second gives Mod(Mod(a, b), c).
                    r1 = CreateModuloOperator(l, oper, r2);
                    // If node creation fails, the loop ends without committing this iteration, and
                    // l keeps the previous fold.
                    if (FailOps.MλIsFail(r1))
                    {
                        break;
                    }
                    l = r1;
                    q |= 1u;
                    c.c.Commit();
                }
                else
                {
                    MλFailed(c.c.Value);
                    break;
                }
            }
            // Pairs with the Save of the iteration that ended the loop, so a trailing operator
            // without a usable operand, or a non-matching token, is not consumed.
            c.c.Rollback();
            if (!exhausted)
            {
                l = saved1.l;
                r2 = saved1.r;
                oper = saved1.oper;
            }
            // Returns only if at least one % fold was built. Otherwise the cursor is reset and the
            // same l goes on to the ^ alternative.
            if ((q & 1u) != 0u)
            {
                c.c.SyncParent();
                return l;
            }
        }
        // Reset to the root index read at allocation, so the next alternative starts reading at
        // the same token as this one.
        c.c.Reset(i0);

        Token oper2 = null;
        SqlExpr r3 = null;
        SqlExpr r4 = null;
        SqlExpr r22 = null;
        (SqlExpr l, SqlExpr r, Token oper) saved2 = default;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // 4294967293u is ~2u, which clears the ^ bit. The loop below mirrors the % loop but
            // matches CIRCUMFLEX and builds exponentiation nodes.
            q &= 4294967293u;
            exhausted = false;
            while (true)
            {
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    exhausted = true;
                    break;
                }
                saved2 = (l, r4, oper2);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    oper2 = c.c.Value;
                    c.c.Save();
                    f = c.c.CreateFragment();
                    r3 = UnaryExpression(ref f);
                    if (FailOps.MλIsFail(r3))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r4 = r3;
                    // For a ^ b ^ c this builds Exp(Exp(a, b), c), the same left-to-right fold as
                    // the % alternative.
                    r22 = CreateExponentiationOperator(l, oper2, r4);
                    if (FailOps.MλIsFail(r22))
                    {
                        break;
                    }
                    l = r22;
                    q |= 2u;
                    c.c.Commit();
                }
                else
                {
                    MλFailed(c.c.Value);
                    break;
                }
            }
            c.c.Rollback();
            if (!exhausted)
            {
                l = saved2.l;
                r4 = saved2.r;
                oper2 = saved2.oper;
            }
            if ((q & 2u) != 0u)
            {
                c.c.SyncParent();
                return l;
            }
        }
        c.c.Reset(i0);

        Token oper3 = null;
        SqlExpr r5 = null;
        SqlExpr r6 = null;
        SqlExpr r32 = null;
        (SqlExpr l, SqlExpr r, Token oper) saved3 = default;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // 4294967291u is ~4u, which clears the // bit for the division loop.
            q &= 4294967291u;
            exhausted = false;
            while (true)
            {
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    exhausted = true;
                    break;
                }
                saved3 = (l, r6, oper3);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DOUBLESLASH, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    oper3 = c.c.Value;
                    c.c.Save();
                    f = c.c.CreateFragment();
                    r5 = UnaryExpression(ref f);
                    if (FailOps.MλIsFail(r5))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r6 = r5;
                    // The two-character // token is folded through CreateDivisionOperator, left to
                    // right like the other alternatives.
                    r32 = CreateDivisionOperator(l, oper3, r6);
                    if (FailOps.MλIsFail(r32))
                    {
                        break;
                    }
                    l = r32;
                    q |= 4u;
                    c.c.Commit();
                }
                else
                {
                    MλFailed(c.c.Value);
                    break;
                }
            }
            c.c.Rollback();
            if (!exhausted)
            {
                l = saved3.l;
                r6 = saved3.r;
                oper3 = saved3.oper;
            }
            if ((q & 4u) != 0u)
            {
                c.c.SyncParent();
                return l;
            }
        }
        c.c.Reset(i0);

        Token oper4 = null;
        SqlExpr r7 = null;
        SqlExpr r8 = null;
        SqlExpr r12 = null;
        (SqlExpr l, SqlExpr r, Token oper) saved4 = default;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // 4294967287u is ~8u, which clears the EQUALVARIANT bit.
            q &= 4294967287u;
            exhausted = false;
            while (true)
            {
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    exhausted = true;
                    break;
                }
                saved4 = (l, r8, oper4);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._EQUALVARIANT, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    oper4 = c.c.Value;
                    c.c.Save();
                    f = c.c.CreateFragment();
                    r7 = UnaryExpression(ref f);
                    if (FailOps.MλIsFail(r7))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r8 = r7;
                    // Each EQUALVARIANT token with its operand is folded through
                    // CreateEqualVariantOperator, building left-nested nodes.
                    r12 = CreateEqualVariantOperator(l, oper4, r8);
                    if (FailOps.MλIsFail(r12))
                    {
                        break;
                    }
                    l = r12;
                    q |= 8u;
                    c.c.Commit();
                }
                else
                {
                    MλFailed(c.c.Value);
                    break;
                }
            }
            c.c.Rollback();
            if (!exhausted)
            {
                l = saved4.l;
                r8 = saved4.r;
                oper4 = saved4.oper;
            }
            if ((q & 8u) != 0u)
            {
                c.c.SyncParent();
                return l;
            }
        }
        c.c.Reset(i0);

        Token oper5 = null;
        SqlExpr r9 = null;
        SqlExpr r10 = null;
        SqlExpr r13 = null;
        (SqlExpr l, SqlExpr r, Token oper) saved5 = default;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // 4294967279u is ~16u, which clears the EXCLUSIVEOR bit for the last Vt-specific
            // alternative.
            q &= 4294967279u;
            exhausted = false;
            while (true)
            {
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    exhausted = true;
                    break;
                }
                saved5 = (l, r10, oper5);
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._EXCLUSIVEOR, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    oper5 = c.c.Value;
                    c.c.Save();
                    f = c.c.CreateFragment();
                    r9 = UnaryExpression(ref f);
                    if (FailOps.MλIsFail(r9))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r10 = r9;
                    // Each EXCLUSIVEOR token with its operand is folded through
                    // CreateExclusiveOrOperator.
                    r13 = CreateExclusiveOrOperator(l, oper5, r10);
                    if (FailOps.MλIsFail(r13))
                    {
                        break;
                    }
                    l = r13;
                    q |= 16u;
                    c.c.Commit();
                }
                else
                {
                    MλFailed(c.c.Value);
                    break;
                }
            }
            c.c.Rollback();
            if (!exhausted)
            {
                l = saved5.l;
                r10 = saved5.r;
                oper5 = saved5.oper;
            }
            if ((q & 16u) != 0u)
            {
                c.c.SyncParent();
                return l;
            }
        }
        c.c.Reset(i0);

        // Reached only when none of the five operators followed l. The untouched left operand and
        // the original fragment go to the base rule.
        return base.MultiplicativeExpression(l, in s);
    }

    /// <summary>
    /// NameSeq := Name ("." Name)*
    /// Name := IDENT / QUOTEDIDENTIFIER / STRINGCON / QUOTEDMULTILINEIDENTIFIER / NAMEREPLACEMENT / DOLLARIDENT
    /// </summary>
    protected override bool? NameSeq(in Fragment s, out System.Collections.Generic.IList<Token> names, out System.Collections.Generic.IList<Token> dots, System.Collections.Generic.HashSet<int> forbidden)
    {
        // On a null return both lists are still null, because names are bound only on the path
        // that returns true. dots stays null when no complete dot-name pair was added.
        names = null;
        dots = null;
        Cursor c = default;
        // Bits 32 to 512 guard the five non-IDENT choices for the first name. Bits 1 to 16 guard
        // the same choices for each name after a dot, so each choice is tried at most once per
        // position.
        uint q = 0u;
        int i0 = 0;
        Token dot = null;
        (int dots, int names) lengths = default;
        // Holds the previous dot so it can be put back when a dot is not followed by an acceptable
        // name.
        Token back_dot = dot;
        bool matched = false;
        // Starts true and is cleared once a cursor is allocated. It is set again only when a
        // matched first name is rejected as forbidden, so the next choice rereads from the saved
        // position.
        bool restore = true;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // An empty fragment yields null (no match) after resetting the cursor.
            if (!c.c.MoveNext())
            {
                c.c.Reset(i0);
                return default(bool?);
            }
            c.c.Save();
            // The five masks are ~512u, ~256u, ~128u, ~64u and ~32u, clearing every first-name
            // choice bit before IDENT is tried.
            q &= 4294966783u;
            q &= 4294967039u;
            q &= 4294967167u;
            q &= 4294967231u;
            q &= 4294967263u;
            restore = false;
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
            {
                MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
        // Each pass either accepts the currently matched first name or tries the next untried
        // choice on the same token. The loop ends when a choice is accepted or every choice has
        // failed.
        while (true)
        {
            if (matched)
            {
                // A token that matched but whose kind is in forbidden does not count as a name.
                // Control falls through to the remaining choices.
                if (!((forbidden != null) && forbidden.Contains(c.c.Value.kind)))
                {
                    BindingOps.AddBinding<Token, Token>(ref names, c.c.Value);
                    // After the first name, repeatedly reads a "." followed by a name. Each
                    // complete pair is appended, and the loop continues until the dot or the name
                    // is missing.
                    while (true)
                    {
                        c.c.Save();
                        if (c.c.MoveNext())
                        {
                            back_dot = dot;
                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                dot = c.c.Value;
                                // Counts taken before this pair is bound. SetLength below
                                // truncates back to them if the pair is not completed.
                                lengths = (dots != null ? dots.Count : 0, names != null ? names.Count : 0);
                                bool added = false;
                                // When the dot is the last token, nothing is tried, added stays
                                // false and the dot is dropped.
                                if (c.c.MoveNext())
                                {
                                    // The masks are ~16u, ~8u, ~4u, ~2u and ~1u, re-arming all
                                    // five after-dot name choices for this new position.
                                    q &= 4294967279u;
                                    q &= 4294967287u;
                                    q &= 4294967291u;
                                    q &= 4294967293u;
                                    q &= 4294967294u;
                                    bool nameMatched;
                                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
                                    {
                                        MλMatched(c.c.Value);
                                        nameMatched = true;
                                    }
                                    else
                                    {
                                        MλFailed(c.c.Value);
                                        nameMatched = false;
                                    }
                                    while (true)
                                    {
                                        // The name is appended before the dot is checked, which is
                                        // why a failed dot needs the later truncation of names.
                                        if (nameMatched && !((forbidden != null) && forbidden.Contains(c.c.Value.kind)))
                                        {
                                            BindingOps.AddBinding<Token, Token>(ref names, c.c.Value);
                                            if (!FailOps.MλIsFail(dot))
                                            {
                                                BindingOps.AddBinding<Token, Token>(ref dots, dot);
                                                c.c.Save();
                                                c.c.Commit();
                                                // A completed pair is committed. The outer dot loop
                                                // then continues looking for another ".".
                                                added = true;
                                                break;
                                            }
                                        }
                                        nameMatched = false;
                                        // Choices after IDENT are QUOTEDIDENTIFIER, STRINGCON,
                                        // QUOTEDMULTILINEIDENTIFIER, NAMEREPLACEMENT and
                                        // DOLLARIDENT. They are tried in that order on the same
                                        // token.
                                        if ((q & 1u) == 0u)
                                        {
                                            q |= 1u;
                                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                nameMatched = true;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (!nameMatched && (q & 2u) == 0u)
                                        {
                                            q |= 2u;
                                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                nameMatched = true;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (!nameMatched && (q & 4u) == 0u)
                                        {
                                            q |= 4u;
                                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                nameMatched = true;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (!nameMatched && (q & 8u) == 0u)
                                        {
                                            q |= 8u;
                                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NAMEREPLACEMENT, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                nameMatched = true;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (!nameMatched && (q & 16u) == 0u)
                                        {
                                            q |= 16u;
                                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DOLLARIDENT, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                nameMatched = true;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        // No choice is left for the token after the dot, so the
                                        // pair is abandoned.
                                        if (!nameMatched)
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (added)
                                {
                                    continue;
                                }
                                // Drops any name or dot bound during the abandoned pair, keeping
                                // names one longer than dots.
                                BindingOps.SetLength<Token>(dots, lengths.dots);
                                BindingOps.SetLength<Token>(names, lengths.names);
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                            dot = back_dot;
                        }
                        break;
                    }
                    // The sequence is finished. For a.b.c, names holds a, b and c and dots holds
                    // two dots. For a.b. the trailing dot is rolled back and names holds a and b.
                    c.c.Rollback();
                    c.c.SyncParent();
                    // True is returned as soon as one acceptable first name exists, whether or not
                    // any dot follows.
                    return true;
                }
                // Reached only when the first name matched but was forbidden.
                restore = true;
            }
            if (restore)
            {
                c.c.Restore();
            }
            matched = false;
            // Each first-name choice is tried once, in order, guarded by its own bit, after IDENT
            // has failed or been rejected.
            if ((q & 32u) == 0u)
            {
                q |= 32u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (q & 64u) == 0u)
            {
                q |= 64u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (q & 128u) == 0u)
            {
                q |= 128u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (q & 256u) == 0u)
            {
                q |= 256u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NAMEREPLACEMENT, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (q & 512u) == 0u)
            {
                q |= 512u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DOLLARIDENT, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Every choice for the first token failed or was forbidden, so the method gives up.
            if (!matched)
            {
                break;
            }
        }
        // Rolls back the Save made after the first MoveNext and resets to the root index, leaving
        // the fragment unread for the caller.
        c.c.Rollback();
        c.c.Reset(i0);
        return default(bool?);
    }

    /// <summary>
    /// Matches IncludeExcludeKeywords, an optional SCHEMA and then PRIVILEGES. On success it
    /// returns the node from CreateInheritedPrivileges. On any failure it returns null with the
    /// cursor reset to its start.
    /// </summary>
    protected Vt.Sql.Ast.VtInheritedPrivileges InheritedPrivileges(in Fragment s)
    {
        Cursor c = default;
        uint q = 0u;
        int i0 = 0;
        // r holds the keyword parse and r1 keeps the accepted result for
        // CreateInheritedPrivileges.
        SqlIncludeExcludeKeyword r = null;
        SqlIncludeExcludeKeyword r1 = null;
        Token schema = null;
        Token privileges = null;
        // Stays null, so the second pass passes no schema token.
        Token back_schema = schema;
        // True when the next token should be tested as PRIVILEGES.
        bool tryPrivileges = false;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            Fragment f = c.c.CreateFragment();
            // The keywords are parsed on a sub-fragment. Failure there ends the whole rule before
            // any SCHEMA or PRIVILEGES token is read.
            r = this.IncludeExcludeKeywords(ref f);
            if (FailOps.MλIsFail(r))
            {
                c.c.Rollback();
                c.c.Reset(i0);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            r1 = r;
            // Saved so a token read as a possible SCHEMA can be reread as PRIVILEGES when SCHEMA
            // is absent.
            c.c.Save();
            // With no token after the keywords, bit 1 is set up front, so the loop makes one
            // attempt, finds no token and returns null.
            if (!c.c.MoveNext())
            {
                q |= 1u;
                tryPrivileges = true;
            }
            else
            {
                // Clears bit 1 (~1u). While the bit is clear, one retry without SCHEMA is still
                // allowed.
                q &= 4294967294u;
                back_schema = schema;
                // When this token is not SCHEMA, tryPrivileges stays false, so the first loop pass
                // goes straight to the retry.
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    schema = c.c.Value;
                    tryPrivileges = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        // At most two passes are made: one after a matched SCHEMA, then one from the saved
        // position with no schema. Bit 1 records that the second pass has been used.
        while (true)
        {
            if (tryPrivileges && c.c.MoveNext())
            {
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._PRIVILEGES, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    privileges = c.c.Value;
                    c.c.SyncParent();
                    // The schema may be null here when the input had PRIVILEGES directly after the
                    // keywords.
                    return CreateInheritedPrivileges(r1, schema, privileges);
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Once the schema-less pass has also failed, nothing is left to try.
            if ((q & 1u) != 0u)
            {
                break;
            }
            // Returns to the Save before the SCHEMA test. For "INCLUDE PRIVILEGES" the first pass
            // rejects PRIVILEGES as SCHEMA, and this retry then reads the same token as
            // PRIVILEGES.
            c.c.Restore();
            q |= 1u;
            schema = back_schema;
            tryPrivileges = true;
        }
        // Both passes failed, so the cursor is rolled back and reset, and null signals no match.
        c.c.Rollback();
        c.c.Reset(i0);
        return null;
    }

}
