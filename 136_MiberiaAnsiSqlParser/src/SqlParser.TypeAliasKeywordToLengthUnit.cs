/*
 * Parses three pieces of SQL column-type syntax from a token fragment: a single type keyword, a
 * parenthesised size such as (10, 2) or (20 OCTETS), and a length-unit keyword. Each method
 * allocates a matching context from its fragment and records the cursor's root index. A finally
 * block frees that context with the same index on every exit. Success calls SyncParent and hands
 * the consumed tokens to a factory (ToSqlTypeAlias, CreateDataTypeSize or CreateLengthUnit).
 * Failure resets the cursor to the root index and returns null. DataTypeSize calls
 * DataTypeSizeArgument and LengthUnit on child fragments and backtracks through Save, Restore,
 * Rollback and Commit, so optional parts can be dropped and the closing parenthesis retried.
 */
namespace Miberia.AnsiSql.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;

    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Reads one token and accepts it if it is any of 32 type keywords, from BIGINT through
        /// BYTEINT; the accepted token is what ToSqlTypeAlias receives. Only the current token is
        /// examined, so a multi-word type is not consumed here. Returns null when the fragment is
        /// empty or no keyword matches.
        /// </summary>
        protected virtual SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
        {
            // The context m owns the cursor m.c and is released by MλFree in the finally block
            // below, whichever path leaves the method.
            var m = s.MλAlloc();
            uint callMask = 0u;
            int j = 0;
            Token r = null;
            try
            {
                // j keeps the starting root index, so failure can Reset the cursor to it and the
                // finally block can free the context at the same index.
                j = m.c.RootIndex;
                // An empty fragment jumps straight to F, so it skips both the Save below and the
                // Rollback that pairs with it.
                if (!m.c.MoveNext()) goto F;
                // α is the one token every alternative below tests; none of them advances the
                // cursor again.
                var α = m.c.I;
                // This Save is discarded by the Rollback after the last alternative when nothing
                // matches.
                m.c.Save();
                // Bits 0 to 30 each guard one alternative after BIGINT, and all of them start
                // clear here.
                callMask &= ~(1u << 30);
                callMask &= ~(1u << 29);
                callMask &= ~(1u << 28);
                callMask &= ~(1u << 27);
                callMask &= ~(1u << 26);
                callMask &= ~(1u << 25);
                callMask &= ~(1u << 24);
                callMask &= ~(1u << 23);
                callMask &= ~(1u << 22);
                callMask &= ~(1u << 21);
                callMask &= ~(1u << 20);
                callMask &= ~(1u << 19);
                callMask &= ~(1u << 18);
                callMask &= ~(1u << 17);
                callMask &= ~(1u << 16);
                callMask &= ~(1u << 15);
                callMask &= ~(1u << 14);
                callMask &= ~(1u << 13);
                callMask &= ~(1u << 12);
                callMask &= ~(1u << 11);
                callMask &= ~(1u << 10);
                callMask &= ~(1u << 9);
                callMask &= ~(1u << 8);
                callMask &= ~(1u << 7);
                callMask &= ~(1u << 6);
                callMask &= ~(1u << 5);
                callMask &= ~(1u << 4);
                callMask &= ~(1u << 3);
                callMask &= ~(1u << 2);
                callMask &= ~(1u << 1);
                callMask &= ~(1u << 0);
                // BIGINT is tried first without a guard bit; on a miss, control drops into the
                // chain at L1.
                if (!α.MλMatch<RObjectType>(Tokens._BIGINT, this))
                {
                    this.MλFailed(α);
                    goto  L1;
                }
                this.MλMatched(α);
                // Every successful alternative jumps back here, so all 32 keywords share one exit:
                // r takes the matched token and control goes to E1.
                L0:;
                r = α;
                goto  E1;
                L1:;
                // Each block tests its bit, sets it, tries its keyword and on success jumps back
                // to L0. For example, a DECIMAL token misses BIGINT and the blocks for bits 0 to
                // 9, then matches at bit 10. Setting the bit before the match means no alternative
                // is tried twice.
                if ((callMask & (1u << 0)) == 0u)
                {
                    callMask |= (1u << 0);
                    if (α.MλMatch<RObjectType>(Tokens._BINARY, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 1)) == 0u)
                {
                    callMask |= (1u << 1);
                    if (α.MλMatch<RObjectType>(Tokens._BIT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 2)) == 0u)
                {
                    callMask |= (1u << 2);
                    if (α.MλMatch<RObjectType>(Tokens._BLOB, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 3)) == 0u)
                {
                    callMask |= (1u << 3);
                    if (α.MλMatch<RObjectType>(Tokens._BOOL, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 4)) == 0u)
                {
                    callMask |= (1u << 4);
                    if (α.MλMatch<RObjectType>(Tokens._BOOLEAN, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 5)) == 0u)
                {
                    callMask |= (1u << 5);
                    if (α.MλMatch<RObjectType>(Tokens._CHAR, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 6)) == 0u)
                {
                    callMask |= (1u << 6);
                    if (α.MλMatch<RObjectType>(Tokens._CHARACTER, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 7)) == 0u)
                {
                    callMask |= (1u << 7);
                    if (α.MλMatch<RObjectType>(Tokens._CLOB, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 8)) == 0u)
                {
                    callMask |= (1u << 8);
                    if (α.MλMatch<RObjectType>(Tokens._DEC, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 9)) == 0u)
                {
                    callMask |= (1u << 9);
                    if (α.MλMatch<RObjectType>(Tokens._DECFLOAT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 10)) == 0u)
                {
                    callMask |= (1u << 10);
                    if (α.MλMatch<RObjectType>(Tokens._DECIMAL, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 11)) == 0u)
                {
                    callMask |= (1u << 11);
                    if (α.MλMatch<RObjectType>(Tokens._FLOAT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 12)) == 0u)
                {
                    callMask |= (1u << 12);
                    if (α.MλMatch<RObjectType>(Tokens._FLOAT4, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 13)) == 0u)
                {
                    callMask |= (1u << 13);
                    if (α.MλMatch<RObjectType>(Tokens._FLOAT8, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 14)) == 0u)
                {
                    callMask |= (1u << 14);
                    if (α.MλMatch<RObjectType>(Tokens._GEOGRAPHY, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 15)) == 0u)
                {
                    callMask |= (1u << 15);
                    if (α.MλMatch<RObjectType>(Tokens._INT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 16)) == 0u)
                {
                    callMask |= (1u << 16);
                    if (α.MλMatch<RObjectType>(Tokens._INT8, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 17)) == 0u)
                {
                    callMask |= (1u << 17);
                    if (α.MλMatch<RObjectType>(Tokens._INTEGER, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 18)) == 0u)
                {
                    callMask |= (1u << 18);
                    if (α.MλMatch<RObjectType>(Tokens._NCHAR, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 19)) == 0u)
                {
                    callMask |= (1u << 19);
                    if (α.MλMatch<RObjectType>(Tokens._NCLOB, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 20)) == 0u)
                {
                    callMask |= (1u << 20);
                    if (α.MλMatch<RObjectType>(Tokens._NUMERIC, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 21)) == 0u)
                {
                    callMask |= (1u << 21);
                    if (α.MλMatch<RObjectType>(Tokens._NVARCHAR, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 22)) == 0u)
                {
                    callMask |= (1u << 22);
                    if (α.MλMatch<RObjectType>(Tokens._REAL, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 23)) == 0u)
                {
                    callMask |= (1u << 23);
                    if (α.MλMatch<RObjectType>(Tokens._SMALLINT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 24)) == 0u)
                {
                    callMask |= (1u << 24);
                    if (α.MλMatch<RObjectType>(Tokens._TINYINT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 25)) == 0u)
                {
                    callMask |= (1u << 25);
                    if (α.MλMatch<RObjectType>(Tokens._VARBINARY, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 26)) == 0u)
                {
                    callMask |= (1u << 26);
                    if (α.MλMatch<RObjectType>(Tokens._VARBYTE, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 27)) == 0u)
                {
                    callMask |= (1u << 27);
                    if (α.MλMatch<RObjectType>(Tokens._VARCHAR, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 28)) == 0u)
                {
                    callMask |= (1u << 28);
                    if (α.MλMatch<RObjectType>(Tokens._GEOMETRY, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                if ((callMask & (1u << 29)) == 0u)
                {
                    callMask |= (1u << 29);
                    if (α.MλMatch<RObjectType>(Tokens._DOUBLE, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                // BYTEINT under bit 30 is the last alternative; bit 31 is never used.
                if ((callMask & (1u << 30)) == 0u)
                {
                    callMask |= (1u << 30);
                    if (α.MλMatch<RObjectType>(Tokens._BYTEINT, this))
                    {
                        this.MλMatched(α);
                        goto  L0;
                    }
                    else
                    {
                        this.MλFailed(α);
                    }
                }
                // Reached only when all 32 keywords miss: Rollback drops the Save taken after
                // reading α, and control falls into F.
                m.c.Rollback();
                F:;
                // Reset returns the cursor to the root index recorded on entry, so the caller sees
                // no token consumed.
                m.c.Reset(j);
                goto C;
                E1:;
                // SyncParent passes the position after the matched keyword back to the calling
                // fragment before the alias is built.
                m.c.SyncParent();
                return ToSqlTypeAlias(r);
                C:;
                return null;
            }
            finally
            {
                // Runs on every exit, including the null return, freeing the context at the root
                // index taken on entry.
                m.MλFree(j);
            }
        }

        /// <summary>
        /// Parses "(", a first argument, an optional comma and second argument, an optional length
        /// unit, and a ")" expected through RParExpect. If the unit is missing, ")" is retried
        /// without it. If that also fails, the comma part is dropped and the unit and ")" are tried
        /// again. For "(10, 2)" the unit fails on ")", then F restores and EXPECT takes ")". For
        /// "(10 CHARACTERS)" the comma test fails, L1 drops the comma branch and LengthUnit takes
        /// CHARACTERS. Returns null when every path fails.
        /// </summary>
        protected virtual SqlDataTypeSize DataTypeSize(in Fragment<Token> s)
        {
            var m = s.MλAlloc();
            {
                // Bit 0 records that the retry without a length unit has been used. Bit 1 records
                // that the comma branch is out of play, either because L1 dropped it or because no
                // token followed the first argument.
                uint callMask = 0u;
                int j = 0;
                Token r = null;
                SqlDataTypeSizeArgument y = null;
                SqlDataTypeSizeArgument α = null;
                Token ζ = null;
                SqlDataTypeSizeArgument ι = null;
                SqlDataTypeSizeArgument π = null;
                SqlLengthUnitBase ε = null;
                SqlLengthUnitBase φ = null;
                Token μ = null;
                Token η = null;
                // φπ snapshots φ on each entry to L0, so a failed length unit can be undone before
                // ")" is retried.
                SqlLengthUnitBase φπ = φ;
                // ψ is built from π and ζ while neither has been assigned yet. L1 reads its scale
                // and comma members back into π and ζ to undo a partly matched comma branch.
                var ψ = new k<SqlDataTypeSizeArgument, Token>(π, ζ);
                try
                {
                    j = m.c.RootIndex;
                    // Failure before "(" goes straight to R, which resets the cursor and returns
                    // null; no Save has been taken yet, so there is nothing to roll back.
                    if (!m.c.MoveNext()) goto R;
                    var υ = m.c.I;
                    // Only "(" starts a size, and r keeps that token for CreateDataTypeSize.
                    if (!υ.MλMatch<RObjectType>(Tokens._LPAR, this))
                    {
                        this.MλFailed(υ);
                        goto  R;
                    }
                    this.MλMatched(υ);
                    r = υ;
                    // The first argument is parsed on a child fragment. On failure, Rollback
                    // discards this Save; on success, Sync and Commit keep the cursor after the
                    // argument.
                    m.c.Save();
                    y = this.DataTypeSizeArgument(m.c.CreateFragment());
                    if (MλIsFail(y))
                    {
                        m.c.Rollback();
                        goto  R;
                    }
                    m.c.Sync();
                    m.c.Commit();
                    α = y;
                    // This Save marks the position right after the first argument; L1 Restores to
                    // it when the comma branch is dropped.
                    m.c.Save();
                    // With no token left after the first argument, bit 1 is set so L1 will not
                    // retry without the comma branch, and control falls through to L0 directly.
                    if (!m.c.MoveNext())
                    {
                        callMask |= (1u << 1);
                    }
                    else
                    {
                        callMask &= ~(1u << 1);
                        // A non-comma token, such as CHARACTERS in "(10 CHARACTERS)", sends
                        // control to L1 to retry without the comma branch.
                        if (!m.c.I.MλMatch<RObjectType>(Tokens._COMMA, this))
                        {
                            this.MλFailed(m.c.I);
                            goto  L1;
                        }
                        this.MλMatched(m.c.I);
                        ζ = m.c.I;
                        m.c.Save();
                        // The second argument becomes π. If it fails, Rollback discards the Save
                        // taken for it and L1 retries without the comma branch, as it does for a
                        // missing comma.
                        ι = this.DataTypeSizeArgument(m.c.CreateFragment());
                        if (MλIsFail(ι))
                        {
                            m.c.Rollback();
                            goto  L1;
                        }
                        m.c.Sync();
                        m.c.Commit();
                        π = ι;
                    }
                    L0:;
                    // This Save marks where the optional length unit starts; F Restores to it when
                    // the unit is skipped.
                    m.c.Save();
                    // Clearing bit 0 on each entry to L0 lets the skip-unit retry run again after
                    // L1 has dropped the comma branch.
                    callMask &= ~(1u << 0);
                    φπ = φ;
                    m.c.Save();
                    // LengthUnit accepts only CHARACTERS_ or OCTETS; a failure goes to F.
                    ε = this.LengthUnit(m.c.CreateFragment());
                    if (MλIsFail(ε))
                    {
                        m.c.Rollback();
                        goto  F;
                    }
                    m.c.Sync();
                    m.c.Commit();
                    φ = ε;
                    L2:;
                    // EXPECT receives the cursor by reference and looks for ")" through
                    // RParExpect; a match becomes η and ends the parse at E1.
                    if (!MλIsFail(μ = this.EXPECT(ref m.c, RParExpect)))
                    {
                        η = μ;
                        goto  E1;
                    }
                    F:;
                    // On the first visit to F, Restore returns to the position saved on entering
                    // L0, φ goes back to its value before the unit attempt, and ")" is tried
                    // there. For "(10, 2)" the unit attempt fails on ")", and this retry then
                    // matches it.
                    if ((callMask & (1u << 0)) == 0u)
                    {
                        callMask |= (1u << 0);
                        m.c.Restore();
                        φ = φπ;
                        goto  L2;
                    }
                    else
                    {
                        // On the second visit the unit has already been skipped, so Rollback drops
                        // the L0 save point and control falls to L1.
                        m.c.Rollback();
                    }
                    L1:;
                    // If the comma branch is still in play, Restore returns to just after the
                    // first argument, bit 1 is set, π and ζ are read back from ψ, and L0 runs
                    // again. Because bit 1 is now set, a second failure goes to R instead of
                    // looping.
                    if ((callMask & (1u << 1)) == 0u)
                    {
                        m.c.Restore();
                        callMask |= (1u << 1);
                        π = ψ.scale;
                        ζ = ψ.comma;
                        goto  L0;
                    }
                    else
                    {
                        m.c.Rollback();
                    }
                    R:;
                    // Any path that reaches R resets the cursor to the root index, then leaves
                    // through C after the finally block frees the context.
                    m.c.Reset(j);
                    goto  C;
                    E1:;
                    m.c.SyncParent();
                    // π and ζ carry parsed values only when the comma branch survived; otherwise
                    // they hold what L1 read back from ψ. φ holds a unit only when one was
                    // accepted. For "(10)" the comma test and the unit both fail, so ")" is taken
                    // on the skip-unit retry after L1.
                    return CreateDataTypeSize(r, α, ζ, π, φ, η);
                }
                finally
                {
                    // Frees the context on every exit, including the null path that leaves the try
                    // block to reach C.
                    m.MλFree(j);
                }
                // Reached from R after the finally block has run.
                C:;
                return null;
            }
        }

        /// <summary>
        /// Accepts one token, trying CHARACTERS_ first and then OCTETS, and passes it to
        /// CreateLengthUnit. An empty fragment or any other token yields null with the cursor reset
        /// to its root index.
        /// </summary>
        protected virtual SqlLengthUnitBase LengthUnit(in Fragment<Token> s)
        {
            var m = s.MλAlloc();
            {
                uint callMask = 0u;
                int j = 0;
                Token r = null;
                try
                {
                    j = m.c.RootIndex;
                    if (!m.c.MoveNext()) goto F;
                    var α = m.c.I;
                    m.c.Save();
                    // Bit 0 guards the OCTETS alternative, so it is tried at most once after
                    // CHARACTERS_ misses.
                    callMask &= ~(1u << 0);
                    if (!α.MλMatch<RObjectType>(Tokens._CHARACTERS_, this))
                    {
                        this.MλFailed(α);
                        goto  L1;
                    }
                    this.MλMatched(α);
                    // Both keywords share this exit, where r takes the matched token.
                    L0:;
                    r = α;
                    goto  E1;
                    L1:;
                    if ((callMask & (1u << 0)) == 0u)
                    {
                        callMask |= (1u << 0);
                        if (α.MλMatch<RObjectType>(Tokens._OCTETS, this))
                        {
                            this.MλMatched(α);
                            goto  L0;
                        }
                        else
                        {
                            this.MλFailed(α);
                        }
                    }
                    // Drops the Save taken after reading α when neither keyword matches; the
                    // empty-fragment path jumps past it to F.
                    m.c.Rollback();
                    F:;
                    m.c.Reset(j);
                    goto C;
                    E1:;
                    // SyncParent passes the advanced position to the calling fragment, which in
                    // DataTypeSize is the child fragment created just before the call.
                    m.c.SyncParent();
                    return CreateLengthUnit(r);
                    C:;
                    return null;
                }
                finally
                {
                    // Runs on every exit, including both null returns, freeing the context at the
                    // root index captured on entry.
                    m.MλFree(j);
                }
            }
        }
    }
}
