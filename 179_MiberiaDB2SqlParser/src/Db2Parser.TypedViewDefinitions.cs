#pragma warning disable 11001, 30001

namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.Parser;
    using Miberia.DB2.Sql.Ast;

    public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Parses MODE DB2SQL and a required under clause, then optional LPAR, WITH options, RPAR
        /// and EXTEND. Bits of l track the optionals: 8 for LPAR, 4 for WITH options, 2 for RPAR
        /// and 1 for EXTEND.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2SubViewDefinition SubViewDefinition(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s
        )

        {
            CursorForFragment<Token> c = default;
            uint l = default;
            int __1 = default;
            Token __MODE_1 = default;
            Token __DB2SQL_1 = default;
            global::Miberia.DB2.Sql.Ast.Db2UnderClause __underClause_1 = default;
            Token __LPAR_1 = default;
            // __2_1, __3_1, __4_1 and __5_1 hold each optional's value from before it was tried,
            // so a backtrack that skips the element can put the old value back.
            Token __2_1 = __LPAR_1;
            global::Miberia.DB2.Sql.Ast.Db2WithOptions __WithOptions_1 = default;
            global::Miberia.DB2.Sql.Ast.Db2WithOptions __3_1 = __WithOptions_1;
            Token __RPAR_1 = default;
            Token __4_1 = __RPAR_1;
            Token __EXTEND_1 = default;
            Token __5_1 = __EXTEND_1;
            if (!s.MλAlloc(ref c))
            {
                goto __L3;
            }

            // The root index is kept so any failure can reset the cursor to where this rule began.
            __1 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto __L7;
            }

            if (!MλMatch(c.c.Value, Tokens._MODE))
            {
                MλFailed(c.c.Value);
                goto __L7;
            }

            MλMatched(c.c.Value);
            __MODE_1 = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto __L7;
            }

            if (!MλMatch(c.c.Value, Tokens._DB2SQL))
            {
                MλFailed(c.c.Value);
                goto __L7;
            }

            MλMatched(c.c.Value);
            __DB2SQL_1 = c.c.Value;
            // The under clause runs as a nested rule on a child fragment; on success Sync and
            // Commit keep its tokens, and on failure the whole rule fails because the clause is
            // required.
            c.c.Save();
            var c1 = c.c.CreateFragment();
            var r1 = UnderTypedTableOption(in c1);
            if (!r1.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                __underClause_1 = r1;
            }
            else
            {
                c.c.Rollback();
                goto __L7;
            }

            // Restore point for skipping LPAR; if input ends here, bit 8 is set so backtracking
            // never tries to skip it.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                l |= 8;
            }
            else
            {
                // 4294967287 is 0xFFFFFFF7, which clears bit 8 so a later failure may come back
                // through __L6 and retry without LPAR.
                l &= 4294967287;
                __2_1 = __LPAR_1;
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
                {
                    MλFailed(c.c.Value);
                    goto __L6;
                }

                MλMatched(c.c.Value);
                __LPAR_1 = c.c.Value;
            }

        // There are two saves here: the outer one is the point __L5 restores to when WITH options
        // are skipped, and the inner one is consumed by the Commit or Rollback of the nested
        // WithOptions call.
        __L0:
            c.c.Save();
            l &= 4294967291;
            __3_1 = __WithOptions_1;
            c.c.Save();
            var c2 = c.c.CreateFragment();
            var r2 = WithOptions(in c2);
            if (!r2.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                __WithOptions_1 = r2;
            }
            else
            {
                c.c.Rollback();
                goto __L5;
            }

        __L1:
            c.c.Save();
            if (!c.c.MoveNext())
            {
                l |= 2;
            }
            else
            {
                l &= 4294967293;
                __4_1 = __RPAR_1;
                // RPAR is sought only when LPAR was taken; otherwise this jumps to __L4, which
                // skips RPAR.
                if (__LPAR_1 is null)
                {
                    goto __L4;
                }

                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
                {
                    MλFailed(c.c.Value);
                    goto __L4;
                }

                MλMatched(c.c.Value);
                __RPAR_1 = c.c.Value;
            }

        __L2:
            c.c.Save();
            // At end of input EXTEND is simply absent and the rule succeeds.
            if (!c.c.MoveNext())
            {
                l |= 1;
                goto __L8;
            }

            l &= 4294967294;
            __5_1 = __EXTEND_1;
            // A token other than EXTEND falls into __L3, which restores the position before it and
            // still succeeds without EXTEND.
            if (!MλMatch(c.c.Value, Tokens._EXTEND))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                __EXTEND_1 = c.c.Value;
                goto __L8;
            }

        // The labels from __L3 to __L6 form the backtracking chain, running from the latest
        // optional to the earliest. Each label whose bit is still clear sets the bit, restores,
        // resets its value and resumes after that element; once its bit is set it rolls back its
        // save and falls to the earlier one. Example: with ( present but no WITH options,
        // WithOptions fails, __L5 sets bit 4, restores the outer save and continues at __L1 to
        // look for RPAR.
        __L3:
            ;
            if ((l & 1) == 0)
            {
                { c.c.Restore(); l |= 1; }

                __EXTEND_1 = __5_1;
                goto __L8;
            }

            c.c.Rollback();
        __L4:
            ;
            if ((l & 2) == 0)
            {
                { c.c.Restore(); l |= 2; }

                __RPAR_1 = __4_1;
                goto __L2;
            }

            c.c.Rollback();
        __L5:
            ;
            if ((l & 4) == 0)
            {
                { l |= 4; }

                c.c.Restore();
                __WithOptions_1 = __3_1;
                goto __L1;
            }

            c.c.Rollback();
        __L6:
            ;
            if ((l & 8) == 0)
            {
                { c.c.Restore(); l |= 8; }

                __LPAR_1 = __2_1;
                goto __L0;
            }

            c.c.Rollback();
        __L7:
            ;
            // On the failure path the cursor rewinds to the root index recorded at entry and the
            // method returns null.
            c.c.Reset(__1);
            goto __L9;
        __L8:
            ;
            // SyncParent hands the consumed position back to the caller's cursor before the node
            // is built; skipped optionals are passed as null.
            c.c.SyncParent();
            // {alt=s327361250, track=Alloc, one(rule)=True, action='CreateSubViewDefinition({0}, {1}, {2}, {3}, {4}, {5}, {6})'}
            return CreateSubViewDefinition(__MODE_1, __DB2SQL_1, __underClause_1, __LPAR_1, __WithOptions_1, __RPAR_1, __EXTEND_1);
        __L9:
            ;
            return null;
        }

        /// <summary>
        /// Parses MODE DB2SQL ( and an OID column definition, then an optional COMMA (bit 2) and
        /// optional WITH options (bit 1), then a required RPAR; unlike the sub-view rule, the
        /// parentheses are mandatory here.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2RootViewDefinition RootViewDefinition(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s
        )

        {
            CursorForFragment<Token> c = default;
            uint l = default;
            int __1 = default;
            Token __MODE_1 = default;
            Token __DB2SQL_1 = default;
            Token __LPAR_1 = default;
            global::Miberia.DB2.Sql.Ast.Db2OIDColumnDefinition __oidColumnDefinition_1 = default;
            Token __COMMA_1 = default;
            Token __3_1 = __COMMA_1;
            global::Miberia.DB2.Sql.Ast.Db2WithOptions __WithOptions_1 = default;
            global::Miberia.DB2.Sql.Ast.Db2WithOptions __4_1 = __WithOptions_1;
            Token __RPAR_1 = default;
            if (!s.MλAlloc(ref c))
            {
                goto __L2;
            }

            __1 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto __L4;
            }

            if (!MλMatch(c.c.Value, Tokens._MODE))
            {
                MλFailed(c.c.Value);
                goto __L4;
            }

            MλMatched(c.c.Value);
            __MODE_1 = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto __L4;
            }

            if (!MλMatch(c.c.Value, Tokens._DB2SQL))
            {
                MλFailed(c.c.Value);
                goto __L4;
            }

            MλMatched(c.c.Value);
            __DB2SQL_1 = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto __L4;
            }

            if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._LPAR))
            {
                MλFailed(c.c.Value);
                goto __L4;
            }

            MλMatched(c.c.Value);
            __LPAR_1 = c.c.Value;
            // The OID column definition is required, so its failure fails the whole rule.
            c.c.Save();
            var c1 = c.c.CreateFragment();
            var r1 = OIDColumnDefinition(in c1);
            if (!r1.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                __oidColumnDefinition_1 = r1;
            }
            else
            {
                c.c.Rollback();
                goto __L4;
            }

            c.c.Save();
            if (!c.c.MoveNext())
            {
                l |= 2;
            }
            else
            {
                // 4294967293 clears bit 2, which lets __L3 retry without the comma.
                l &= 4294967293;
                __3_1 = __COMMA_1;
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._COMMA))
                {
                    MλFailed(c.c.Value);
                    goto __L3;
                }

                MλMatched(c.c.Value);
                __COMMA_1 = c.c.Value;
            }

        __L0:
            c.c.Save();
            l &= 4294967294;
            __4_1 = __WithOptions_1;
            c.c.Save();
            var c2 = c.c.CreateFragment();
            var r2 = WithOptions(in c2);
            if (!r2.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                __WithOptions_1 = r2;
            }
            else
            {
                c.c.Rollback();
                goto __L2;
            }

        __L1:
            ;
            // RPAR is required: a missing or different token falls into __L2 and backtracking
            // instead of succeeding.
            if (c.c.MoveNext())
            {
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._RPAR))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    __RPAR_1 = c.c.Value;
                    goto __L5;
                }
            }

        // The first retry drops WITH options and tests RPAR again; if bit 1 is already set, the
        // save is rolled back and __L3 drops the comma instead, reparsing WITH options from __L0.
        // Example: after ( and the OID column, a comma is matched, WithOptions fails on ), __L2
        // skips it, and RPAR then matches.
        __L2:
            ;
            if ((l & 1) == 0)
            {
                { l |= 1; }

                c.c.Restore();
                __WithOptions_1 = __4_1;
                goto __L1;
            }

            c.c.Rollback();
        __L3:
            ;
            if ((l & 2) == 0)
            {
                { c.c.Restore(); l |= 2; }

                __COMMA_1 = __3_1;
                goto __L0;
            }

            c.c.Rollback();
        // When both optionals have been skipped and RPAR still fails, the rule resets to its start
        // and returns null.
        __L4:
            ;
            c.c.Reset(__1);
            goto __L6;
        __L5:
            ;
            c.c.SyncParent();
            // {alt=s413260300, track=Alloc, one(rule)=True, action='CreateRootViewDefinition({0}, {1}, {2}, {3}, {4}, {5}, {6})'}
            return CreateRootViewDefinition(__MODE_1, __DB2SQL_1, __LPAR_1, __oidColumnDefinition_1, __COMMA_1, __WithOptions_1, __RPAR_1);
        __L6:
            ;
            return null;
        }

        /// <summary>
        /// Parses WITH, an optional NO, then ROW MOVEMENT; bit 1 of l records whether skipping NO
        /// is still possible.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2WithRowMovement Db2WithRowMovement(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s
        )

        {
            CursorForFragment<Token> c = default;
            uint l = default;
            int __1 = default;
            Token __WITH_1 = default;
            Token __NO_1 = default;
            Token __3_1 = __NO_1;
            Token __ROW_1 = default;
            Token __MOVEMENT_1 = default;
            if (!s.MλAlloc(ref c))
            {
                goto __L1;
            }

            __1 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto __L2;
            }

            if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._WITH))
            {
                MλFailed(c.c.Value);
                goto __L2;
            }

            MλMatched(c.c.Value);
            __WITH_1 = c.c.Value;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                l |= 1;
            }
            else
            {
                l &= 4294967294;
                __3_1 = __NO_1;
                // Any token other than NO goes to __L1, which restores to just after WITH and
                // reads that token again as ROW. Example: WITH ROW MOVEMENT fails NO on ROW,
                // backtracks, then matches ROW and MOVEMENT with __NO_1 left null.
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._NO))
                {
                    MλFailed(c.c.Value);
                    goto __L1;
                }

                MλMatched(c.c.Value);
                __NO_1 = c.c.Value;
            }

        // ROW and MOVEMENT must both follow; a miss or end of input falls into __L1.
        __L0:
            if (c.c.MoveNext())
            {
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._ROW))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    __ROW_1 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!MλMatch(c.c.Value, Tokens._MOVEMENT))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            __MOVEMENT_1 = c.c.Value;
                            goto __L3;
                        }
                    }
                }
            }

        __L1:
            ;
            // If NO was already skipped, or input ended after WITH, nothing is left to try and the
            // rule fails.
            if ((l & 1) == 0)
            {
                { c.c.Restore(); l |= 1; }

                __NO_1 = __3_1;
                goto __L0;
            }

            c.c.Rollback();
        __L2:
            ;
            c.c.Reset(__1);
            goto __L4;
        __L3:
            ;
            c.c.SyncParent();
            // {alt=s480549116, track=Alloc, one(rule)=True, action='CreateDb2WithRowMovement({0}, {1}, {2}, {3})'}
            return CreateDb2WithRowMovement(__WITH_1, __NO_1, __ROW_1, __MOVEMENT_1);
        __L4:
            ;
            return null;
        }

        /// <summary>
        /// Parses one importing option and, if a COMMA follows, lets
        /// CreateImportingOptionWithSeparator combine the two; otherwise the option alone is
        /// returned.
        /// </summary>
        protected virtual global::Miberia.DB2.Sql.Ast.Db2ImportingOption ImportingOptionWithSeparator(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s
        )

        {
            CursorForFragment<Token> c = default;
            uint l = default;
            int __1 = default;
            global::Miberia.DB2.Sql.Ast.Db2ImportingOption __ImportingOption_1 = default;
            Token __3_1 = default;
            _KleeneShell<global::Miberia.DB2.Sql.Ast.Db2ImportingOption, Token> __shell_2 = default;
            if (s.MλAlloc(ref c))
            {
                __1 = c.c.RootIndex;
                c.c.Save();
                {
                    var c1 = c.c.CreateFragment();
                    var r1 = this.ImportingOption(c1);
                    if (!r1.MλIsFail())
                    {
                        c.c.Sync();
                        c.c.Commit();
                        __ImportingOption_1 = r1;
                    }
                    else
                    {
                        c.c.Rollback();
                        goto __L0;
                    }
                }

                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // End of input after the option means success with the option alone.
                    l |= 1;
                    goto __L1;
                }

                l &= 4294967294;
                // The shell keeps the option and separator from before the comma test, so the
                // fallback below can restore them when the comma or the combining call fails.
                __shell_2 = new _KleeneShell<global::Miberia.DB2.Sql.Ast.Db2ImportingOption, Token>(__ImportingOption_1, __3_1);
                if (!MλMatch(c.c.Value, Miberia.AnsiSql.Parser.Tokens._COMMA))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    __3_1 = c.c.Value;
                    var __ImportingOptionWithSeparator_3 = CreateImportingOptionWithSeparator(__ImportingOption_1, __3_1);
                    // A failed combination does not fail the rule; it drops to the restore below
                    // and returns the bare option.
                    if (!__ImportingOptionWithSeparator_3.MλIsFail())
                    {
                        __ImportingOption_1 = __ImportingOptionWithSeparator_3;
                        goto __L1;
                    }
                }
            }

            // The fallback returns to the position before the comma test and keeps the values
            // saved in the shell.
            if ((l & 1) == 0)
            {
                c.c.Restore();
                l |= 1;
                __ImportingOption_1 = __shell_2.item;
                __3_1 = __shell_2.separator;
                goto __L1;
            }

            c.c.Rollback();
        __L0:
            ;
            // A failed ImportingOption ends here, resetting to the root index and returning null.
            c.c.Reset(__1);
            goto __L2;
        __L1:
            ;
            c.c.SyncParent();
            return __ImportingOption_1;
        __L2:
            ;
            return null;
        }
    }
}
