/*
 * Recognises Greenplum partition-maintenance clauses (exchange, split, split default, set
 * subpartition template) and resource group or queue targets of COMMENT ON, by walking token
 * fragments with hand-unrolled backtracking. Every rule obtains a cursor from its fragment,
 * records the root index, matches keywords with MλMatch, and hands sub-rules their own fragments
 * from CreateFragment, committing on success and rolling back on failure. Optional parts are
 * retried through bits in a per-rule retry mask: each bit lets one optional element be dropped
 * once and the parse resumed after it. A failing rule resets to its root index and returns null; a
 * successful one calls SyncParent and builds its node through a Create* factory.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Parser;
namespace Miberia.GP.Sql.Parser;

public partial class GPParser : PgParser
{
    /// <summary>
    /// Parses EXCHANGE [DEFAULT] PARTITION [choice] WITH TABLE name [validation] and returns null
    /// on failure. Retry-mask bit 4 guards DEFAULT, bit 2 the choice value and bit 1 the validation
    /// clause. A failure after an optional element jumps to that element's retry label, which
    /// restores its backup value and resumes just past it. If its bit is already set, the failure
    /// cascades to the next earlier optional element.
    /// </summary>
    protected virtual GPExchangePartition ExchangePartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjectpart_M4 = EXCHANGE  [DEFAULT]  PARTITION_P  [AlterPartitionChoiceValue]  WITH  TABLE  <expName>  [WithWithoutValidation]
        uint __RetryMask_RHobjectpart_M4 = 0u;
        int __RootIndex_RHobjectpart_M4 = 0;
        Token __TEMP_117 = null;
        // Each __BackUp_ variable keeps the value an optional slot had before its attempt, so a
        // retry that drops the element can put the slot back to null.
        Token __TEMP_118 = null, __BackUp_TEMP_118 = null;
        Token __TEMP_119 = null;
        GPAlterPartitionChoiceValue __TEMP_120 = null, __BackUp_TEMP_120 = null;
        Token __TEMP_121 = null;
        Token __TEMP_122 = null;
        SqlName __TEMP_123 = null;
        GPWithWithoutValidation __TEMP_124 = null, __BackUp_TEMP_124 = null;

        if (!alloc)
            goto INFORMULAfail1_RHobjectpart_M4;
        // Recorded first, because every failure path ends in Reset to this index before returning
        // null.
        __RootIndex_RHobjectpart_M4 = c.c.RootIndex;
        if (!c.c.MoveNext())
            goto INFORMULASucessfail_RHobjectpart_M4;

        // EXCHANGE
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._EXCHANGE, this))
        {
            MλMatched(c.c.Value);
            __TEMP_117 = c.c.Value;
        }
        else
        {
            // EXCHANGE is mandatory, so a mismatch skips all retry labels and goes straight to the
            // reset at INFORMULASucessfail.
            MλFailed(c.c.Value);
            goto INFORMULASucessfail_RHobjectpart_M4;
        }
        // This Save after EXCHANGE pairs with the Restore at INFORMULAfail2, which is used when
        // the DEFAULT attempt has to be undone.
        c.c.Save();

        // [DEFAULT]
        if (!c.c.MoveNext())
            __RetryMask_RHobjectpart_M4 |= 4u;
        else
        {
            // 4294967291u is ~4u, so this clears bit 4 and allows one retry without DEFAULT. When
            // no token follows EXCHANGE, the branch above sets bit 4 instead, and no retry is
            // attempted.
            __RetryMask_RHobjectpart_M4 &= 4294967291u;
            // The backup is taken before the match can overwrite the slot.
            __BackUp_TEMP_118 = __TEMP_118;
            if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this))
            {
                MλMatched(c.c.Value);
                __TEMP_118 = c.c.Value;
            }
            else
            {
                MλFailed(c.c.Value);
                goto INFORMULAfail2_RHobjectpart_M4;
            }
        }

    // Retry target for parsing without DEFAULT. For EXCHANGE PARTITION ..., the PARTITION token
    // fails the DEFAULT match, so control goes to INFORMULAfail2. There bit 4 is clear, so it
    // restores, sets the bit and jumps here. MoveNext then reaches PARTITION again.
    regression1_RHobjectpart_M4:
        // PARTITION_P
        if (!c.c.MoveNext())
            goto INFORMULAfail2_RHobjectpart_M4;
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this))
        {
            MλMatched(c.c.Value);
            __TEMP_119 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail2_RHobjectpart_M4;
        }
        c.c.Save();

        // [AlterPartitionChoiceValue]
        __RetryMask_RHobjectpart_M4 &= 4294967293u;
        // Bit 2 was cleared just above (4294967293u is ~2u), so a later failure may retry WITH
        // once without the choice value.
        __BackUp_TEMP_120 = __TEMP_120;
        c.c.Save();
        {
            var __alloc = c.c.CreateFragment();
            // The sub-rule receives the DEFAULT token, which is null when DEFAULT was skipped, so
            // what it accepts can depend on whether DEFAULT was present.
            __TEMP_120 = AlterPartitionChoiceValue(__TEMP_118, __alloc);
            if ((__TEMP_120).MλIsFail())
            {
                c.c.Rollback();
                // A failing choice value jumps to INFORMULAfail, which retries from WITH without
                // it while bit 2 is still clear.
                goto INFORMULAfail_RHobjectpart_M4;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_120 = __TEMP_120;
            }
        }

    // Resume point after dropping the optional choice value; from here WITH, TABLE and the name
    // are all mandatory.
    regression3_RHobjectpart_M4:
        // WITH
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjectpart_M4;
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this))
        {
            MλMatched(c.c.Value);
            __TEMP_121 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjectpart_M4;
        }

        // TABLE
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjectpart_M4;
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this))
        {
            MλMatched(c.c.Value);
            __TEMP_122 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjectpart_M4;
        }
        c.c.Save();

        // <expName>
        {
            var __alloc = c.c.CreateFragment();
            // Name takes its fragment by ref, unlike the other sub-rules here, which take it by
            // value.
            __TEMP_123 = Name(ref __alloc);
            if ((__TEMP_123).MλIsFail())
            {
                c.c.Rollback();
                goto INFORMULAfail_RHobjectpart_M4;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_123 = __TEMP_123;
            }
        }
        c.c.Save();

        // [WithWithoutValidation]
        __RetryMask_RHobjectpart_M4 &= 4294967294u;
        // Bit 1 was cleared just above (4294967294u is ~1u) so that a failed validation clause can
        // be dropped once at INFORMULAfail1.
        __BackUp_TEMP_124 = __TEMP_124;
        c.c.Save();
        {
            var __alloc_b = c.c.CreateFragment();
            GPWithWithoutValidation __TEMP_124_b = WithWithoutValidation(__alloc_b);
            if ((__TEMP_124_b).MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_124 = __TEMP_124_b;
                // This is the only direct jump to success; otherwise success comes through
                // INFORMULAfail1, which accepts the statement without the validation clause.
                goto INFORMULAsuc_RHobjectpart_M4;
            }
        }

    INFORMULAfail1_RHobjectpart_M4:
        if ((__RetryMask_RHobjectpart_M4 & 1u) == 0)
        {
            // On the first failure of the optional validation clause, set the bit, restore,
            // reinstate the slot's backup and accept the parse.
            __RetryMask_RHobjectpart_M4 |= 1u;
            c.c.Restore();
            __TEMP_124 = __BackUp_TEMP_124;
            goto INFORMULAsuc_RHobjectpart_M4;
        }
        c.c.Rollback();
    INFORMULAfail_RHobjectpart_M4:
        if ((__RetryMask_RHobjectpart_M4 & 2u) == 0)
        {
            // Second level of the cascade: restore, drop the choice value and re-parse from WITH.
            // If bit 2 is already set, fall through to the DEFAULT retry.
            __RetryMask_RHobjectpart_M4 |= 2u;
            c.c.Restore();
            __TEMP_120 = __BackUp_TEMP_120;
            goto regression3_RHobjectpart_M4;
        }
        c.c.Rollback();
    INFORMULAfail2_RHobjectpart_M4:
        if ((__RetryMask_RHobjectpart_M4 & 4u) == 0)
        {
            // Last retry: drop DEFAULT and re-parse from PARTITION. If bit 4 is set, the rule
            // fails for good.
            c.c.Restore();
            __RetryMask_RHobjectpart_M4 |= 4u;
            __TEMP_118 = __BackUp_TEMP_118;
            goto regression1_RHobjectpart_M4;
        }
        c.c.Rollback();
    INFORMULASucessfail_RHobjectpart_M4:
        c.c.Reset(__RootIndex_RHobjectpart_M4);
        // After the reset the caller sees null and may try a different rule from the same start.
        return null;

    INFORMULAsuc_RHobjectpart_M4:
        c.c.SyncParent();
        // Optional slots that were dropped reach the factory as null.
        return CreateExchangePartition(__TEMP_117, __TEMP_118, __TEMP_119, __TEMP_120, __TEMP_121, __TEMP_122, __TEMP_123, __TEMP_124);
    }

    /// <summary>
    /// Parses SET SUBPARTITION TEMPLATE followed by subpartition elements, with no optional parts
    /// and so no retry mask. The ifs nest, so a missing token or a mismatch at any step falls out
    /// of the blocks to the shared reset below.
    /// </summary>
    protected virtual GPSetSubpartition SetSubpartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjectpart1 = SET  SUBPARTITION_P  TEMPLATE_P  SubpartitionElements
        int __RootIndex_RHobjectpart1 = 0;

        if (alloc)
        {
            __RootIndex_RHobjectpart1 = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // SET
                Token __TEMP_129 = null;
                if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this))
                {
                    MλMatched(c.c.Value);
                    __TEMP_129 = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto INFORMULAfail_RHobjectpart1;
                }

                // SUBPARTITION
                Token __TEMP_130 = null;
                if (c.c.MoveNext())
                {
                    // Tokens._SUBPARTITION and Tokens._SPLIT resolve through this file's usings
                    // rather than the fully qualified AnsiSql token class used for the other
                    // keywords.
                    if (c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._SUBPARTITION, this))
                    {
                        MλMatched(c.c.Value);
                        __TEMP_130 = c.c.Value;

                        // TEMPLATE
                        Token __TEMP_131 = null;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEMPLATE, this))
                            {
                                MλMatched(c.c.Value);
                                __TEMP_131 = c.c.Value;
                                // SubpartitionElements
                                GPSubpartitionElements __TEMP_132 = null;
                                c.c.Save();
                                {
                                    var __alloc = c.c.CreateFragment();
                                    // The sub-rule's failure rolls back and jumps to the reset; on
                                    // success the node is built immediately, because nothing
                                    // follows.
                                    __TEMP_132 = SubpartitionElements(__alloc);
                                    if ((__TEMP_132).MλIsFail())
                                    {
                                        c.c.Rollback();
                                        goto INFORMULAfail_RHobjectpart1;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        __TEMP_132 = __TEMP_132;
                                    }
                                }

                                {
                                    c.c.SyncParent();
                                    return CreateSetSubpartition(__TEMP_129, __TEMP_130, __TEMP_131, __TEMP_132);
                                }
                            }
                            else
                            {
                                // A TEMPLATE mismatch is reported and then falls through the
                                // enclosing blocks to INFORMULAfail_RHobjectpart1.
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
        }

    INFORMULAfail_RHobjectpart1:
        c.c.Reset(__RootIndex_RHobjectpart1);
        // Every failure, including a cursor that could not be allocated, returns null after
        // resetting to the root index.
        return null;
    }

    /// <summary>
    /// Parses SPLIT PARTITION choice AT value [INTO ...]. Only the trailing INTO part is optional,
    /// so only retry-mask bit 1 is used.
    /// </summary>
    protected virtual GPSplitPartition SplitPartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjectpart2 = SPLIT  PARTITION_P  AlterPartitionChoiceValue  AtValue  [IntoPartition]
        uint __RetryMask_RHobjectpart2 = 0u;
        int __RootIndex_RHobjectpart2 = 0;
        Token __TEMP_133 = null;
        Token __TEMP_134 = null;
        GPAlterPartitionChoiceValue __TEMP_135 = null;
        GPAtValue __TEMP_136 = null;
        GPIntoPartition __TEMP_137 = null, __BackUp_TEMP_137 = null;

        if (alloc)
        {
            __RootIndex_RHobjectpart2 = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto INFORMULAfail_RHobjectpart2;

            // SPLIT
            if (c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._SPLIT, this))
            {
                MλMatched(c.c.Value);
                __TEMP_133 = c.c.Value;
            }
            else
            {
                MλFailed(c.c.Value);
                goto INFORMULAfail_RHobjectpart2;
            }

            // PARTITION_P
            if (!c.c.MoveNext())
                goto INFORMULAfail_RHobjectpart2;
            if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this))
            {
                MλMatched(c.c.Value);
                __TEMP_134 = c.c.Value;
            }
            else
            {
                MλFailed(c.c.Value);
                goto INFORMULAfail_RHobjectpart2;
            }

            // AlterPartitionChoiceValue
            c.c.Save();
            {
                var __alloc = c.c.CreateFragment();
                // Here the one-argument overload is called; no DEFAULT token is passed, unlike in
                // ExchangePartition.
                __TEMP_135 = AlterPartitionChoiceValue(__alloc);
                if ((__TEMP_135).MλIsFail())
                {
                    c.c.Rollback();
                    goto INFORMULAfail_RHobjectpart2;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __TEMP_135 = __TEMP_135;
                }
            }

            // AtValue
            c.c.Save();
            {
                var __alloc = c.c.CreateFragment();
                // AT value is mandatory in this rule; its failure resets the whole rule.
                __TEMP_136 = AtValue(__alloc);
                if ((__TEMP_136).MλIsFail())
                {
                    c.c.Rollback();
                    goto INFORMULAfail_RHobjectpart2;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __TEMP_136 = __TEMP_136;
                }
            }

            c.c.Save();
            // [IntoPartition]
            __RetryMask_RHobjectpart2 &= 4294967294u;
            // The backup lets the INTO slot be restored to null if its attempt fails.
            __BackUp_TEMP_137 = __TEMP_137;
            c.c.Save();
            {
                var __alloc_b = c.c.CreateFragment();
                GPIntoPartition __TEMP_137_b = IntoPartition(__alloc_b);
                if ((__TEMP_137_b).MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __TEMP_137 = __TEMP_137_b;
                    goto INFORMULAsuc_RHobjectpart2;
                }
            }
        }

        // Reached when IntoPartition fails. With bit 1 clear, the rule restores and succeeds with
        // no INTO part, so SPLIT PARTITION p AT (x) alone is accepted.
        if ((__RetryMask_RHobjectpart2 & 1u) == 0)
        {
            __RetryMask_RHobjectpart2 |= 1u;
            c.c.Restore();
            __TEMP_137 = __BackUp_TEMP_137;
            goto INFORMULAsuc_RHobjectpart2;
        }
        c.c.Rollback();
    INFORMULAfail_RHobjectpart2:
        c.c.Reset(__RootIndex_RHobjectpart2);
        return null;

    INFORMULAsuc_RHobjectpart2:
        c.c.SyncParent();
        // The last argument is null when the INTO part was absent.
        return CreateSplitPartition(__TEMP_133, __TEMP_134, __TEMP_135, __TEMP_136, __TEMP_137);
    }

    /// <summary>
    /// Parses AT followed by a parenthesized expression, delegating the expression to the base
    /// parser.
    /// </summary>
    protected virtual GPAtValue AtValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjectpart3 = AT  ParenthesizedValueExpression
        int __RootIndex_RHobjectpart3 = 0;

        if (alloc)
        {
            __RootIndex_RHobjectpart3 = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // AT
                Token __TEMP_138 = null;
                if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AT, this))
                {
                    MλMatched(c.c.Value);
                    __TEMP_138 = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto INFORMULAfail_RHobjectpart3;
                }

                // ParenthesizedValueExpression
                SqlParenthesizedExpr __TEMP_139 = null;
                c.c.Save();
                SqlExpr __TEMP_139_b = null;
                {
                    var __alloc = c.c.CreateFragment();
                    // The base rule returns a general SqlExpr; only a SqlParenthesizedExpr is
                    // accepted below.
                    __TEMP_139_b = base.ParenthesizedValueExpression(ref __alloc);
                    if ((__TEMP_139_b).MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // If the base rule succeeds with some other expression type, control falls
                        // out to the reset and the rule fails, even though the sub-parse was
                        // already committed.
                        if (__TEMP_139_b is SqlParenthesizedExpr __TARGETEXPR_139)
                        {
                            __TEMP_139 = __TARGETEXPR_139;
                            {
                                c.c.SyncParent();
                                return CreateAtValue(__TEMP_138, __TEMP_139);
                            }
                        }
                    }
                }
            }
        }

    INFORMULAfail_RHobjectpart3:
        c.c.Reset(__RootIndex_RHobjectpart3);
        return null;
    }

    /// <summary>
    /// Parses SPLIT DEFAULT PARTITION followed by four optional parts: AT value, two start-or-end
    /// elements and INTO. Bits 8, 4, 2 and 1 of the mask guard them in that order. The failure
    /// labels run from the last optional part back to the first. Each label drops its element once
    /// and resumes at the next element, and a label whose bit is already set cascades to the
    /// previous label.
    /// </summary>
    protected virtual GPSplitDefaultPartition SplitDefaultPartition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjectpart4 = SPLIT  DEFAULT  PARTITION_P  [AtValue]  [StartOrEndElement]  [StartOrEndElement]  [IntoPartition]
        uint __RetryMask_RHobjectpart4 = 0u;
        int __RootIndex_RHobjectpart4 = 0;
        Token __TEMP_140 = null;
        Token __TEMP_141 = null;
        Token __TEMP_142 = null;
        GPAtValue __TEMP_143 = null, __BackUp_TEMP_143 = null;
        GPStartOrEndPartitionElement __TEMP_144 = null, __BackUp_TEMP_144 = null;
        GPStartOrEndPartitionElement __TEMP_145 = null, __BackUp_TEMP_145 = null;
        GPIntoPartition __TEMP_146 = null, __BackUp_TEMP_146 = null;

        if (!alloc)
            goto INFORMULAfail3_RHobjectpart4;
        __RootIndex_RHobjectpart4 = c.c.RootIndex;
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjectpart4;

        // SPLIT
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Tokens._SPLIT, this))
        {
            MλMatched(c.c.Value);
            __TEMP_140 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjectpart4;
        }

        // DEFAULT
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjectpart4;
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this))
        {
            MλMatched(c.c.Value);
            __TEMP_141 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjectpart4;
        }

        // PARTITION_P
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjectpart4;
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this))
        {
            MλMatched(c.c.Value);
            __TEMP_142 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjectpart4;
        }
        c.c.Save();

        // [AtValue]
        __RetryMask_RHobjectpart4 &= 4294967287u;
        // Bit 8 was cleared just above (4294967287u is ~8u) so that a failed AT value can be
        // skipped once.
        __BackUp_TEMP_143 = __TEMP_143;
        c.c.Save();
        {
            var __alloc = c.c.CreateFragment();
            __TEMP_143 = AtValue(__alloc);
            if ((__TEMP_143).MλIsFail())
            {
                c.c.Rollback();
                // A failing AT value goes to INFORMULAfail6, which resumes at the first
                // start-or-end element.
                goto INFORMULAfail6_RHobjectpart4;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_143 = __TEMP_143;
            }
        }

    regression_RHobjectpart4:
        // [StartOrEndElement]
        c.c.Save();
        // Clears bit 4 (~4u) each time this element is reached, so re-entering after an earlier
        // retry re-arms its own retry.
        __RetryMask_RHobjectpart4 &= 4294967291u;
        __BackUp_TEMP_144 = __TEMP_144;
        c.c.Save();
        {
            var __alloc = c.c.CreateFragment();
            __TEMP_144 = StartOrEndElement(__alloc);
            if ((__TEMP_144).MλIsFail())
            {
                c.c.Rollback();
                goto INFORMULAfail5_RHobjectpart4;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_144 = __TEMP_144;
            }
        }

    regression1_RHobjectpart4:
        // [StartOrEndElement]
        c.c.Save();
        // Clears bit 2 (~2u) for the second start-or-end element; it parses into its own slot,
        // __TEMP_145.
        __RetryMask_RHobjectpart4 &= 4294967293u;
        __BackUp_TEMP_145 = __TEMP_145;
        c.c.Save();
        {
            var __alloc_b = c.c.CreateFragment();
            GPStartOrEndPartitionElement __TEMP_145_b = StartOrEndElement(__alloc_b);
            if ((__TEMP_145_b).MλIsFail())
            {
                c.c.Rollback();
                goto INFORMULAfail4_RHobjectpart4;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_145 = __TEMP_145_b;
            }
        }

    regression2_RHobjectpart4:
        // [IntoPartition]
        c.c.Save();
        // Clears bit 1 (~1u) for the trailing INTO part.
        __RetryMask_RHobjectpart4 &= 4294967294u;
        __BackUp_TEMP_146 = __TEMP_146;
        c.c.Save();
        {
            var __alloc_b = c.c.CreateFragment();
            GPIntoPartition __TEMP_146_b = IntoPartition(__alloc_b);
            if ((__TEMP_146_b).MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_146 = __TEMP_146_b;
                goto INFORMULAsuc_RHobjectpart4;
            }
        }

    // Trace for SPLIT DEFAULT PARTITION with none of the optional parts: fail6 resumes at the
    // first element, fail5 at the second, fail4 at INTO, and here bit 1 is clear, so the rule
    // succeeds with all four optional slots null.
    INFORMULAfail3_RHobjectpart4:
        if ((__RetryMask_RHobjectpart4 & 1u) == 0)
        {
            __RetryMask_RHobjectpart4 |= 1u;
            c.c.Restore();
            __TEMP_146 = __BackUp_TEMP_146;
            goto INFORMULAsuc_RHobjectpart4;
        }
        c.c.Rollback();
    INFORMULAfail4_RHobjectpart4:
        if ((__RetryMask_RHobjectpart4 & 2u) == 0)
        {
            // Drops the second start-or-end element and resumes at INTO.
            __RetryMask_RHobjectpart4 |= 2u;
            c.c.Restore();
            __TEMP_145 = __BackUp_TEMP_145;
            goto regression2_RHobjectpart4;
        }
        c.c.Rollback();
    INFORMULAfail5_RHobjectpart4:
        if ((__RetryMask_RHobjectpart4 & 4u) == 0)
        {
            // Drops the first start-or-end element and resumes at the second.
            __RetryMask_RHobjectpart4 |= 4u;
            c.c.Restore();
            __TEMP_144 = __BackUp_TEMP_144;
            goto regression1_RHobjectpart4;
        }
        c.c.Rollback();
    INFORMULAfail6_RHobjectpart4:
        if ((__RetryMask_RHobjectpart4 & 8u) == 0)
        {
            // Drops the AT value and resumes at the first start-or-end element; once bit 8 is set,
            // the rule fails.
            __RetryMask_RHobjectpart4 |= 8u;
            c.c.Restore();
            __TEMP_143 = __BackUp_TEMP_143;
            goto regression_RHobjectpart4;
        }
        c.c.Rollback();
    INFORMULAfail_RHobjectpart4:
        c.c.Reset(__RootIndex_RHobjectpart4);
        return null;

    INFORMULAsuc_RHobjectpart4:
        c.c.SyncParent();
        // Slots of dropped optional parts are passed to the factory as null.
        return CreateSplitDefaultPartition(__TEMP_140, __TEMP_141, __TEMP_142, __TEMP_143, __TEMP_144, __TEMP_145, __TEMP_146);
    }

    /// <summary>
    /// Tries the resource-group/queue comment target first and, only if it fails, resets to the
    /// root index and defers to the inherited rule with the original fragment.
    /// </summary>
    protected override ISqlCommentType CommentObject(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjecttype = CommentOnResource  | <base CommentObject>
        int __RootIndex_RHobjecttype = 0;

        if (alloc)
        {
            __RootIndex_RHobjecttype = c.c.RootIndex;
            // CommentOnResource
            GPCommentOnResource __TEMP_148 = null;
            c.c.Save();
            GPCommentOnResource __TEMP_148_b = null;
            {
                var __alloc = c.c.CreateFragment();
                // On success the node is returned at once and the base rule is not consulted.
                __TEMP_148_b = CommentOnResource(__alloc);
                if ((__TEMP_148_b).MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    __TEMP_148 = __TEMP_148_b;
                    {
                        c.c.SyncParent();
                        return __TEMP_148;
                    }
                }
            }
        }

        c.c.Reset(__RootIndex_RHobjecttype);
        {
            // The base rule receives the unchanged fragment s, so it parses from the same starting
            // point.
            return base.CommentObject(s);
        }
    }

    /// <summary>
    /// Parses RESOURCE followed by GROUP or QUEUE and then a name. Bit 1 of the retry mask makes
    /// sure QUEUE is tried only once, and only after GROUP fails.
    /// </summary>
    protected virtual GPCommentOnResource CommentOnResource(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        bool alloc = s.MλAlloc(ref c);
        // RHobjecttype1 = RESOURCE  ( GROUP_P | QUEUE )  <expName>
        uint __RetryMask_RHobjecttype1 = 0u;
        int __RootIndex_RHobjecttype1 = 0;
        Token __TEMP_149 = null;
        Token __TEMP_150 = null;
        SqlName __TEMP_151 = null;

        if (!alloc)
            goto INFORMULAfail1_RHobjecttype1;
        __RootIndex_RHobjecttype1 = c.c.RootIndex;
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjecttype1;

        // RESOURCE
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RESOURCE, this))
        {
            MλMatched(c.c.Value);
            __TEMP_149 = c.c.Value;
        }
        else
        {
            MλFailed(c.c.Value);
            goto INFORMULAfail_RHobjecttype1;
        }

        // The token after RESOURCE is fetched once; both the GROUP test and the QUEUE test read
        // this same current Value.
        if (!c.c.MoveNext())
            goto INFORMULAfail_RHobjecttype1;
        c.c.Save();
        // Clears bit 1 (~1u) so that the QUEUE alternative is still available.
        __RetryMask_RHobjecttype1 &= 4294967294u;

        // GROUP_P
        if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GROUP, this))
        {
            MλMatched(c.c.Value);
        }
        else
        {
            MλFailed(c.c.Value);
            // When GROUP does not match, the QUEUE branch at INFORMULAfail2 gets its chance.
            goto INFORMULAfail2_RHobjecttype1;
        }

    // Shared continuation for both alternatives: the current token, GROUP or QUEUE, is stored in
    // __TEMP_150, so the factory can tell which one matched.
    regression_RHobjecttype1:
        __TEMP_150 = c.c.Value;
        c.c.Save();
        // <expName>
        {
            var __alloc = c.c.CreateFragment();
            // When the name fails, control falls to INFORMULAfail1; after GROUP, the Restore there
            // and the still-clear bit let QUEUE be tested before the rule gives up.
            __TEMP_151 = Name(ref __alloc);
            if ((__TEMP_151).MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __TEMP_151 = __TEMP_151;
                goto INFORMULAsuc_RHobjecttype1;
            }
        }

    INFORMULAfail1_RHobjecttype1:
        c.c.Restore();
    INFORMULAfail2_RHobjecttype1:
        if ((__RetryMask_RHobjecttype1 & 1u) == 0)
        {
            // Setting the bit first means a QUEUE path whose name then fails does not loop back
            // here, and the rule ends in the rollback below.
            __RetryMask_RHobjecttype1 |= 1u;
            // QUEUE
            if (c.c.Value == null ? false : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUEUE, this))
            {
                MλMatched(c.c.Value);
                goto regression_RHobjecttype1;
            }
            MλFailed(c.c.Value);
        }
        c.c.Rollback();
    INFORMULAfail_RHobjecttype1:
        c.c.Reset(__RootIndex_RHobjecttype1);
        // The reset lets CommentObject fall back to the base rule from the same start.
        return null;

    INFORMULAsuc_RHobjecttype1:
        c.c.SyncParent();
        // RESOURCE, the matched GROUP or QUEUE token and the parsed name are passed to the
        // factory.
        return CreateCommentOnResource(__TEMP_149, __TEMP_150, __TEMP_151);
    }
}
