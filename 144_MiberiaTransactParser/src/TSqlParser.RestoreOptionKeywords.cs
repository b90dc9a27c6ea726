/*
 * Parses three forms of option and builds a node for each through a Create factory. The first form
 * is one keyword from a fixed list of 33 tokens. The second is a KeywordEqualsExpr. The third is
 * STATS, optionally followed by "=" and an expression. Each form may end with a recovery option
 * read by RestoreRecoveryOption. All three methods move a cursor over the input fragment, bracket
 * each sub-parse with Save, Commit or Rollback, and Restore, and use bits in uint masks to record
 * which alternatives or optional parts were already tried. When the required part fails, a method
 * resets the cursor to the fragment's root index and returns default.
 */
namespace Miberia.Transact.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Zenletia.Parsers.Coco;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Tests the current token against 33 keywords, CHECKSUM first and then the others in the order
    /// written. A recovery option may follow the keyword. The result pairs the keyword token with
    /// that option, or with value2's default when no option follows.
    /// </summary>
    protected virtual TSqlRestoreOptionKeyword RestoreOptionKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        // Bit 0 guards the one-time fallback for the optional recovery option. Bits 1 to 31 each
        // mark one keyword alternative after CHECKSUM as already tried.
        uint e = default;
        // The 33rd keyword, LOADHISTORY, has no free bit left in e, so its tried flag lives in bit
        // 0 of this second mask.
        uint l = default;

        int μ0 = default;
        Token value0 = default;
        // value1 holds the recovery option that goes into the result. value2 is its snapshot from
        // before the attempt, so a failed attempt can put it back.
        TSqlRestoreRecoveryOption value1 = default;

        TSqlRestoreRecoveryOption value2 = value1;

        if (!s.MλAlloc(ref c))
            goto L1;

        // L3 resets the cursor to this index when every keyword fails.
        μ0 = c.RootIndex;

        // With no token at all no keyword can match, so the rule fails at once.
        if (!c.MoveNext()) goto L3;
        c.Save();

        // Clears LOADHISTORY's tried flag so that it can be tested for this token.
        l &= 4294967294U;

        // Each mask clears one bit, from bit 31 (2147483647) down to bit 1 (4294967293). Bit 0 is
        // left alone here, because L0 clears it before the recovery option.
        e &= 2147483647U;
        e &= 3221225471U;
        e &= 3758096383U;
        e &= 4026531839U;
        e &= 4160749567U;
        e &= 4227858431U;
        e &= 4261412863U;
        e &= 4278190079U;
        e &= 4286578687U;
        e &= 4290772991U;
        e &= 4292870143U;
        e &= 4293918719U;
        e &= 4294443007U;
        e &= 4294705151U;
        e &= 4294836223U;
        e &= 4294901759U;
        e &= 4294934527U;
        e &= 4294950911U;
        e &= 4294959103U;
        e &= 4294963199U;
        e &= 4294965247U;
        e &= 4294966271U;
        e &= 4294966783U;
        e &= 4294967039U;
        e &= 4294967167U;
        e &= 4294967231U;
        e &= 4294967263U;
        e &= 4294967279U;
        e &= 4294967287U;
        e &= 4294967291U;
        e &= 4294967293U;

        // CHECKSUM has no flag. On a miss control goes to L2, which tests the same current token
        // against the remaining keywords.
        if (!(c.Value is Token μ1 && (μ1).MλMatch((Tokens._CHECKSUM), this, (default(RObjectType)))))
        {
            MλFailed(c.Value);
            goto L2;
        }

        MλMatched(c.Value);
    // Every keyword alternative jumps here on a match, so the code that follows is shared by all
    // 33.
    L0:

        value0 = c.Value;
        // Keeps the matched keyword token in value0, then sets the save point that L1 restores if
        // the recovery option is absent.
        c.Save();
        // Clearing bit 0 arms the one-time fallback at L1, so a missing recovery option still ends
        // in success.
        e &= 4294967294U;

        // Snapshot taken before the attempt. L1 copies it back into value1 when
        // RestoreRecoveryOption fails.
        value2 = value1;
        // A second save point, this one for the attempt itself. It is rolled back on failure and
        // committed on success.
        c.Save();


        // The sub-rule reads a fragment made at the current cursor position, and Sync is called
        // afterwards only when it succeeds.
        Fragment<Token> fragment = c.CreateFragment();
        var μ2 = RestoreRecoveryOption(in fragment);


        // On failure control falls straight into L1 after the rollback.
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(μ2))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            value1 = μ2;
            goto L4;
        }


    // Fallback for the optional recovery option. The first time through, it sets bit 0, restores
    // the cursor and succeeds with the snapshot value. For example, NOREWIND with nothing after it
    // ends here and yields NOREWIND paired with the default option.
    L1:

        if ((e & 1U) == 0U)
        {
            e |= 1U;
            c.Restore();
            value1 = value2;
            goto L4;
        }

        // Reached only when bit 0 is already set. Both save points are undone and control drops
        // into the keyword chain.
        c.Rollback();
        c.Restore();

    // Each block below checks its flag, then sets it so that the alternative is tried only once.
    // It tests the same current token, and the first match jumps back to L0.
    L2:

        if ((e & 2U) == 0U)
        {
            e |= 2U;

            // COMPRESSION, FORMAT, REPLACE, RESTART and SKIP are taken from the AnsiSql parser's
            // Tokens class by full name. The other keywords use Tokens as it resolves in this
            // file.
            if (!(c.Value is Token μ3 && (μ3).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._COMPRESSION), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 4U) == 0U)
        {
            e |= 4U;

            if (!(c.Value is Token μ4 && (μ4).MλMatch((Tokens._CONTINUE_AFTER_ERROR), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 8U) == 0U)
        {
            e |= 8U;

            if (!(c.Value is Token μ5 && (μ5).MλMatch((Tokens._COPY_ONLY), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 16U) == 0U)
        {
            e |= 16U;

            if (!(c.Value is Token μ6 && (μ6).MλMatch((Tokens._CREDENTIAL), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 32U) == 0U)
        {
            e |= 32U;

            if (!(c.Value is Token μ7 && (μ7).MλMatch((Tokens._ENCRYPTION), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 64U) == 0U)
        {
            e |= 64U;

            if (!(c.Value is Token μ8 && (μ8).MλMatch((Tokens._FILE_SNAPSHOT), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 128U) == 0U)
        {
            e |= 128U;

            if (!(c.Value is Token μ9 && (μ9).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._FORMAT), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 256U) == 0U)
        {
            e |= 256U;

            if (!(c.Value is Token μ10 && (μ10).MλMatch((Tokens._INIT), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 512U) == 0U)
        {
            e |= 512U;

            if (!(c.Value is Token μ11 && (μ11).MλMatch((Tokens._KEEP_CDC), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 1024U) == 0U)
        {
            e |= 1024U;

            if (!(c.Value is Token μ12 && (μ12).MλMatch((Tokens._KEEP_REPLICATION), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 2048U) == 0U)
        {
            e |= 2048U;

            if (!(c.Value is Token μ13 && (μ13).MλMatch((Tokens._NOFORMAT), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 4096U) == 0U)
        {
            e |= 4096U;

            if (!(c.Value is Token μ14 && (μ14).MλMatch((Tokens._NOINIT), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 8192U) == 0U)
        {
            e |= 8192U;

            if (!(c.Value is Token μ15 && (μ15).MλMatch((Tokens._NORECOVERY), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 16384U) == 0U)
        {
            e |= 16384U;

            if (!(c.Value is Token μ16 && (μ16).MλMatch((Tokens._NOREWIND), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 32768U) == 0U)
        {
            e |= 32768U;

            if (!(c.Value is Token μ17 && (μ17).MλMatch((Tokens._NOSKIP), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 65536U) == 0U)
        {
            e |= 65536U;

            if (!(c.Value is Token μ18 && (μ18).MλMatch((Tokens._NOUNLOAD), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 131072U) == 0U)
        {
            e |= 131072U;

            if (!(c.Value is Token μ19 && (μ19).MλMatch((Tokens._READ_WRITE_FILEGROUPS), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 262144U) == 0U)
        {
            e |= 262144U;

            if (!(c.Value is Token μ20 && (μ20).MλMatch((Tokens._NO_CHECKSUM), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 524288U) == 0U)
        {
            e |= 524288U;

            if (!(c.Value is Token μ21 && (μ21).MλMatch((Tokens._NO_COMPRESSION), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 1048576U) == 0U)
        {
            e |= 1048576U;

            if (!(c.Value is Token μ22 && (μ22).MλMatch((Tokens._NO_LOG), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 2097152U) == 0U)
        {
            e |= 2097152U;

            if (!(c.Value is Token μ23 && (μ23).MλMatch((Tokens._PASSWORD), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 4194304U) == 0U)
        {
            e |= 4194304U;

            if (!(c.Value is Token μ24 && (μ24).MλMatch((Tokens._NO_TRUNCATE), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 8388608U) == 0U)
        {
            e |= 8388608U;

            if (!(c.Value is Token μ25 && (μ25).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._REPLACE), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 16777216U) == 0U)
        {
            e |= 16777216U;

            if (!(c.Value is Token μ26 && (μ26).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._RESTART), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 33554432U) == 0U)
        {
            e |= 33554432U;

            if (!(c.Value is Token μ27 && (μ27).MλMatch((Tokens._RESTRICTED_USER), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 67108864U) == 0U)
        {
            e |= 67108864U;

            if (!(c.Value is Token μ28 && (μ28).MλMatch((Tokens._REWIND), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 134217728U) == 0U)
        {
            e |= 134217728U;

            if (!(c.Value is Token μ29 && (μ29).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._SKIP), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 268435456U) == 0U)
        {
            e |= 268435456U;

            if (!(c.Value is Token μ30 && (μ30).MλMatch((Tokens._STATS), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 536870912U) == 0U)
        {
            e |= 536870912U;

            if (!(c.Value is Token μ31 && (μ31).MλMatch((Tokens._STOP_ON_ERROR), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 1073741824U) == 0U)
        {
            e |= 1073741824U;

            if (!(c.Value is Token μ32 && (μ32).MλMatch((Tokens._TRUNCATE_ONLY), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        if ((e & 2147483648U) == 0U)
        {
            e |= 2147483648U;

            if (!(c.Value is Token μ33 && (μ33).MλMatch((Tokens._UNLOAD), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        // The last alternative is guarded by l, because all 32 bits of e are already in use.
        if ((l & 1U) == 0U)
        {
            l |= 1U;

            if (!(c.Value is Token μ34 && (μ34).MλMatch((Tokens._LOADHISTORY), this, (default(RObjectType)))))
                MλFailed(c.Value);
            else
            {
                MλMatched(c.Value);
                goto L0;
            }
        }

        // All 33 keywords missed. The save from before the tests is rolled back, and L3 resets the
        // cursor to the root index.
        c.Rollback();

    L3:

        c.Reset(μ0);

        goto L5;
    // Success exit shared by the matched-option path and the fallback path. SyncParent is called
    // before the node is built from the keyword and the recovery option.
    L4:

        c.SyncParent();
        return (CreateGeneralWithOptionKeyword((value0), value1));

    // Failure exit. The caller receives default, which the methods in this file test with
    // MλIsFail.
    L5:

        return default;
    }

    /// <summary>
    /// Parses a required KeywordEqualsExpr followed by an optional recovery option. It reads no
    /// token itself before the sub-rule, which consumes from its own fragment.
    /// </summary>
    protected virtual TSqlRestoreOptionKeywordEquals RestoreOptionKeywordEquals(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        // Only bit 0 is used, as the one-time guard for the recovery option fallback.
        uint e = default;

        int μ0 = default;
        TSqlKeywordEqualsExpr value0 = default;
        TSqlRestoreRecoveryOption value2 = default;

        // value3 is the snapshot of value2 from before the attempt. L1 puts it back when the
        // recovery option fails.
        TSqlRestoreRecoveryOption value3 = value2;

        if (!s.MλAlloc(ref c))
            goto L1;

        μ0 = c.RootIndex;
        // Save point around the required KeywordEqualsExpr. It is rolled back on failure and
        // committed on success.
        c.Save();

        Fragment<Token> fragment = c.CreateFragment();
        var μ1 = KeywordEqualsExpr(in fragment);


        // Without the required part the whole rule fails: it rolls back, resets to μ0 at L0 and
        // returns default.
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(μ1))
        {
            c.Rollback();
            goto L0;
        }

        c.Sync();
        c.Commit();

        value0 = μ1;
        c.Save();
        // Arms the L1 fallback so that the recovery option can be absent.
        e &= 4294967294U;

        value3 = value2;
        c.Save();


        fragment = c.CreateFragment();
        // Same optional recovery option pattern as in RestoreOptionKeyword, this time on a fresh
        // fragment from the current position.
        var μ2 = RestoreRecoveryOption(in fragment);


        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(μ2))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            value2 = μ2;
            goto L2;
        }


    // With no recovery option, the result pairs the keyword-equals expression with value3's
    // default.
    L1:

        if ((e & 1U) == 0U)
        {
            e |= 1U;
            c.Restore();
            value2 = value3;
            goto L2;
        }

        c.Rollback();

    L0:

        c.Reset(μ0);

        goto L3;
    // Success exit. SyncParent is called, then the expression and the option are combined into the
    // node.
    L2:

        c.SyncParent();
        return (CreateGeneralWithOptionKeywordEquals((value0), value2));

    L3:

        return default;
    }

    /// <summary>
    /// Parses a required STATS keyword, an optional "= expression" group and an optional trailing
    /// recovery option. For example, "STATS = 10" yields STATS, the "=" token and the expression
    /// for 10. Plain STATS yields default for both the equals token and the expression.
    /// </summary>
    protected virtual TSqlRestoreOptionStats RestoreOptionStats(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        // Bit 1 marks the "= expression" group as finished or skipped. Bit 0 guards the recovery
        // option fallback.
        uint e = default;

        int μ0 = default;
        Token value0 = default;
        Token value1 = default;
        SqlExpr value2 = default;
        SqlExpr value3 = default;
        TSqlRestoreRecoveryOption value4 = default;

        TSqlRestoreRecoveryOption value5 = value4;
        // Holds the equals group's values from before it is tried, so that L2 can restore them if
        // "=" or the expression fails.
        bd<SqlExpr, Token> μ1 = default;

        if (!s.MλAlloc(ref c))
            goto L1;

        μ0 = c.RootIndex;

        // STATS is required. With no token, or with a different token, the rule fails at L3.
        if (!c.MoveNext()) goto L3;

        if (!(c.Value is Token μ2 && (μ2).MλMatch((Tokens._STATS), this, (default(RObjectType)))))
        {
            MλFailed(c.Value);
            goto L3;
        }

        MλMatched(c.Value);

        value0 = c.Value;
        // Save point for the optional equals group. L2 restores to it if the group fails partway.
        c.Save();


        Fragment<Token> μ3;


        // Running out of tokens after STATS means the group is absent. Bit 1 is set and control
        // falls into L0 to try the recovery option.
        if (!c.MoveNext()) e |= 2U;
        else
        {
            e &= 4294967293U;

            // Captures value3 and value1 before "=" is read. value1 is still default here, so a
            // failed group leaves the equals token empty.
            μ1 = new  bd<SqlExpr, Token>((value3), (value1));

            // A token other than "=" is not an error for the rule. L2 treats the group as absent.
            if (!(c.Value is Token μ4 && (μ4).MλMatch((global::Miberia.AnsiSql.Parser.Tokens._EQ), this, (default(RObjectType)))))
            {
                MλFailed(c.Value);
                goto L2;
            }

            MλMatched(c.Value);

            value1 = c.Value;
            c.Save();


            μ3 = c.CreateFragment();


            // Expression takes the fragment by ref, unlike the sub-rules that take it with in.
            var μ5 = Expression(ref μ3);


            // An "=" with no parsable expression after it drops the whole group, including the "="
            // already matched, through L2.
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(μ5))
            {
                c.Rollback();
                goto L2;
            }

            c.Sync();
            c.Commit();

            // The expression is stored only on success. Otherwise value2 stays default.
            value2 = μ5;
        }

    // Reached with or without the equals group. From here the method repeats the optional recovery
    // option pattern of the other two methods.
    L0:

        c.Save();
        e &= 4294967294U;

        value5 = value4;
        c.Save();


        μ3 = c.CreateFragment();


        var μ6 = RestoreRecoveryOption(in μ3);


        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(μ6))
            c.Rollback();
        else
        {
            c.Sync();
            c.Commit();
            value4 = μ6;
            goto L4;
        }


    // With no recovery option, value4 falls back to the snapshot in value5, which is its default.
    L1:

        if ((e & 1U) == 0U)
        {
            e |= 1U;
            c.Restore();
            value4 = value5;
            goto L4;
        }

        c.Rollback();

    // The first failure in the equals group restores the cursor to the save made after STATS. It
    // sets bit 1 and copies the snapshot back into value3 and value1, then continues at L0.
    L2:

        if ((e & 2U) == 0U)
        {
            c.Restore();
            e |= 2U;
            value3 = μ1.value;
            value1 = μ1.equalToken;
            goto L0;
        }

        // Reached only if the equals group was already marked done. The remaining save is rolled
        // back, and L3 resets to the root index.
        c.Rollback();

    L3:

        c.Reset(μ0);

        goto L5;
    // Success exit. It builds the node from the STATS token, the equals token, the expression and
    // the recovery option.
    L4:

        c.SyncParent();
        return (CreateGeneralWithOptionStats((value0), (value1), value2, (value4)));

    L5:

        return default;
    }
}
