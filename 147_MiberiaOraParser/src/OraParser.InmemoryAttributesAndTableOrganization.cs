/*
 * Parses in-memory attribute clauses, ILM clauses and heap or index-organized table clauses as
 * further methods of OraParser; each takes a token fragment and returns an AST node or null. Each
 * method allocates a cursor from its fragment with MλAlloc, then either matches tokens, reporting
 * each through MλMatched or MλFailed, or calls a sub-rule on a fragment created from the cursor,
 * committing on success and rolling back on failure. A bit in the local status word records that
 * an optional element's absent alternative has been taken, so backtracking tries it once. On
 * success the cursor is synced to its parent and a Create factory builds the node; on failure the
 * cursor is reset to the start index and null is returned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
    {
        /// <summary>
        /// Matches the INMEMORY keyword followed by optional attribute options. A missing or wrong
        /// first token gives null. When the options rule fails, the node is still built, with null
        /// options.
        /// </summary>
        protected virtual OraInmemoryAttributes InmemoryAttributes(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int start = 0;
            Token _255_INMEMORY = null;
            OraInmemoryAttributesOptions options = null;
            // options_D holds the value that is passed to the factory, while options holds the raw
            // result of the latest attempt; t2 keeps the value to restore when the absent
            // alternative is taken.
            OraInmemoryAttributesOptions? options_D = null;
            OraInmemoryAttributesOptions? t2 = options_D;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L0;
                }
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._INMEMORY, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }
                MλMatched(c.c.Value);
                _255_INMEMORY = c.c.Value; 
                c.c.Save();
                // Clears bit 1 so the absent alternative for the options is still available when
                // this point is reached.
                status &= 4294967294U;
                t2 = options_D;
                c.c.Save();
                var _257_split_temp_0 = c.c.CreateFragment();
                options = this.InmemoryAttributesOptions(in _257_split_temp_0);
                // On failure the inner checkpoint is rolled back and control drops to the status
                // check below, which retries the options as absent.
                if (AnyTypeFail.MλIsFail(options)) 
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    options_D = options;
                    goto L1;
                }
            }
            // First time here: set bit 1, restore the saved position and continue with the
            // previous options value, so INMEMORY on its own is accepted.
            if ((status & 1) == 0) 
            {
                status |= 1;
                c.c.Restore();
                options_D = t2;
                goto L1;
            }
            // Reached only if the absent alternative was already used; the cursor goes back to the
            // start and null is returned.
            c.c.Rollback();
            L0:
            c.c.Reset(start);
            goto L2;
            L1:
            c.c.SyncParent();
            return CreateInmemoryAttributes(_255_INMEMORY, options_D);
            L2:;
            return null;
        }
        /// <summary>
        /// Matches the optional sequence priority, memcompress, distribute, duplicate in that order
        /// and requires at least one of them. Each element has a fallback label (L7, L6, L5, L4)
        /// that sets its own status bit (8, 4, 2, 1), restores the position, puts back the saved
        /// value and resumes after that element.
        /// </summary>
        protected virtual OraInmemoryAttributesOptions InmemoryAttributesOptions(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int L0_start = 0;
            int start = 0;
            OraInmemoryPriority priority = null;
            OraInmemoryPriority? priority_D = null;
            OraInmemoryMemcompress memcompress = null;
            OraInmemoryMemcompress? memcompress_D = null;
            OraInmemoryDistribute distribute = null;
            OraInmemoryDistribute? distribute_D = null;
            // Filled by CreateSlice with the tokens from L0_start to the cursor once all four
            // elements have been tried.
            Slice<Token> _289_split_temp_1 = new Slice<Token>();
            OraInmemoryDuplicate duplicate = null;
            OraInmemoryDuplicate? duplicate_D = null;
            OraInmemoryDuplicate? t5 = duplicate_D;
            OraInmemoryDistribute? t6 = distribute_D;
            OraInmemoryMemcompress? t7 = memcompress_D;
            OraInmemoryPriority? t8 = priority_D;
            if (!s.MλAlloc(ref c))
            {
                goto L4;
            }
            start = c.c.RootIndex;
            c.c.Save();
            // The mask clears the bit with value 8, which marks priority's absent alternative as
            // untried; the masks that follow clear 4, 2 and 1 for the later elements in the same
            // way.
            status &= 4294967287U;
            t8 = priority_D;
            c.c.Save();
            var _276_split_temp_0 = c.c.CreateFragment();
            // Example: for input holding only memcompress and duplicate, priority fails, L7 sets
            // bit 8 and jumps to L0; memcompress matches; distribute fails, L5 sets bit 2 and
            // jumps to L2; duplicate matches, and the node is built with null priority and
            // distribute.
            priority = this.InmemoryPriority(in _276_split_temp_0);
            if (AnyTypeFail.MλIsFail(priority)) 
            {
                c.c.Rollback();
                goto L7;
            }
            c.c.Sync();
            c.c.Commit();
            priority_D = priority;
            
            L0:
            c.c.Save();
            status &= 4294967291U;
            t7 = memcompress_D;
            c.c.Save();
            var _277_split_temp_0 = c.c.CreateFragment();
            memcompress = this.InmemoryMemcompress(in _277_split_temp_0);
            if (AnyTypeFail.MλIsFail(memcompress)) 
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            memcompress_D = memcompress;
            
            L1:
            c.c.Save();
            status &= 4294967293U;
            t6 = distribute_D;
            c.c.Save();
            var _278_split_temp_0 = c.c.CreateFragment();
            distribute = this.InmemoryDistribute(in _278_split_temp_0);
            if (AnyTypeFail.MλIsFail(distribute)) 
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            distribute_D = distribute;
            
            L2:
            L0_start = c.c.RootIndex + 1;
            c.c.Save();
            status &= 4294967294U;
            t5 = duplicate_D;
            c.c.Save();
            var _279_split_temp_0 = c.c.CreateFragment();
            duplicate = this.InmemoryDuplicate(in _279_split_temp_0);
            if (AnyTypeFail.MλIsFail(duplicate)) 
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            duplicate_D = duplicate;
            
            L3:
            c.c.CreateSlice(L0_start, ref _289_split_temp_1);
            // Rejects the empty match: if all four are null, control falls into the fallback
            // chain, where every bit is already set, so each label rolls back and the method
            // returns null.
            if (priority_D != null || memcompress_D != null || distribute_D != null || duplicate_D != null) 
            {
                goto L8;
            }

            // Each fallback label either takes the element's absent alternative once or, with its
            // bit already set, rolls back its checkpoint and passes to the label of the element
            // before it.
            L4:
            if ((status & 1) == 0) 
            {
                status |= 1;
                c.c.Restore();
                duplicate_D = t5;
                goto L3;
            }
            c.c.Rollback();
            L5:
            if ((status & 2) == 0) 
            {
                status |= 2;
                c.c.Restore();
                distribute_D = t6;
                goto L2;
            }
            c.c.Rollback();
            L6:
            if ((status & 4) == 0) 
            {
                status |= 4;
                c.c.Restore();
                memcompress_D = t7;
                goto L1;
            }
            c.c.Rollback();
            L7:
            if ((status & 8) == 0) 
            {
                status |= 8;
                c.c.Restore();
                priority_D = t8;
                goto L0;
            }
            c.c.Rollback();
            // All alternatives are used up, so the cursor returns to where the rule began.
            c.c.Reset(start);
            goto L9;
            L8:
            c.c.SyncParent();
            return CreateInmemoryAttributesOptions(priority_D, memcompress_D, distribute_D, duplicate_D);
            L9:;
            return null;
        }
        /// <summary>
        /// Matches the two required tokens NO and INMEMORY; NO is taken from the AnsiSql token set
        /// and INMEMORY from Tokens. If either is missing or wrong, the cursor is reset and null is
        /// returned.
        /// </summary>
        protected virtual OraNoInmemory NoInmemory(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int start = 0;
            Token _306_NO = null;
            Token _307_INMEMORY = null;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L1;
                }
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }
                MλMatched(c.c.Value);
                _306_NO = c.c.Value;
                if (!c.c.MoveNext())
                {
                    goto L1;
                }
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._INMEMORY, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }
                MλMatched(c.c.Value);
                _307_INMEMORY = c.c.Value; 
                goto L0;
            }
            L1:
            c.c.Reset(start);
            goto L2;
            L0:
            c.c.SyncParent();
            return CreateNoInmemory(_306_NO, _307_INMEMORY);
            L2:;
            return null;
        }
        /// <summary>
        /// Matches a required in-memory or no-in-memory option followed by an optional
        /// parenthesized column list. A failed option gives null at once, but a failed column list
        /// still yields an item whose columns are null.
        /// </summary>
        protected virtual OraInmemoryColumItem InmemoryColumnItem(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int start = 0;
            OraInmemoryOrNoInmemory option = null;
            OraInmemoryOrNoInmemory? option_D = null;
            OraInmemoryColumns columns = null;
            OraInmemoryColumns? columns_D = null;
            OraInmemoryColumns? t9 = columns_D;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var _321_split_temp_0 = c.c.CreateFragment();
                option = this.InmemoryOrNoInmemory(in _321_split_temp_0);
                if (AnyTypeFail.MλIsFail(option)) 
                {
                    c.c.Rollback();
                    goto L1;
                }
                c.c.Sync();
                c.c.Commit();
                option_D = option;
                c.c.Save();
                // Clears bit 1 so the column list can still be retried as absent.
                status &= 4294967294U;
                t9 = columns_D;
                c.c.Save();
                var _322_split_temp_0 = c.c.CreateFragment();
                columns = this.InmemoryColumns(in _322_split_temp_0);
                if (AnyTypeFail.MλIsFail(columns)) 
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    columns_D = columns;
                    goto L0;
                }
            }
            // First failure of the column list: restore the saved position, keep the earlier
            // columns value and build the item from the option alone.
            if ((status & 1) == 0) 
            {
                status |= 1;
                c.c.Restore();
                columns_D = t9;
                goto L0;
            }
            c.c.Rollback();
            L1:
            c.c.Reset(start);
            goto L2;
            L0:
            c.c.SyncParent();
            return CreateInmemoryColumnItem(option_D, columns_D);
            L2:;
            return null;
        }
        /// <summary>
        /// Matches a left parenthesis, one or more names separated by commas, and a right
        /// parenthesis. Both the names and the separator tokens are collected, so the node keeps
        /// the commas alongside the names.
        /// </summary>
        protected virtual OraInmemoryColumns InmemoryColumns(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int start = 0;
            Token _339_LPAR = null;
            System.Collections.Generic.IList<SqlName> names = null;
            System.Collections.Generic.IList<Token> __name__names__comma = null;
            Token _340_RPAR = null;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L1;
                }
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }
                MλMatched(c.c.Value);
                _339_LPAR = c.c.Value;
                c.c.Save();
                var _343_seq_fragment_0 = c.c.CreateFragment();
                // Seq fills names and __name__names__comma through ref, using Name for each item
                // and COMMA as separator; the bounds 1 and int.MaxValue require at least one name.
                var seq___55__ = this.Seq<SqlName, OraParser>(this, ref _343_seq_fragment_0, (OraParser p, Fragment<Token> s2) => p.Name(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref __name__names__comma, false, 1, int.MaxValue); 
                // A failed list goes to L0, which rolls back the checkpoint saved above before
                // resetting to the start.
                if (NullableFail.MλIsFail(seq___55__)) 
                {
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                // The closing parenthesis has to follow the list directly, and without it the
                // whole rule fails.
                if (!c.c.MoveNext())
                {
                    goto L1;
                }
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }
                MλMatched(c.c.Value);
                _340_RPAR = c.c.Value;
                goto L2;
            }
            L1:
            c.c.Reset(start);
            goto L3;
            L0:
            c.c.Rollback();
            goto L1;
            L2:
            c.c.SyncParent();
            return CreateInmemoryColumns(_339_LPAR, names, __name__names__comma, _340_RPAR);
            L3:;
            return null;
        }
        /// <summary>
        /// Matches ILM and a left parenthesis, then an optional add-policy clause, an optional
        /// delete, enable or disable policy clause and an optional keyword from DELETE_ALL,
        /// DISABLE_ALL and ENABLE_ALL, then a right parenthesis. At least one of the three inner
        /// parts must be present.
        /// </summary>
        protected virtual OraIlmClause IlmClause(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int L0_start = 0;
            int start = 0;
            Token _349_ILM = null;
            Token _350_LPAR = null;
            OraAddPolicyClause add = null;
            OraAddPolicyClause? add_D = null;
            OraDeleteOrEnableOrDisablePolicy deleteEnableDisable = null;
            OraDeleteOrEnableOrDisablePolicy? deleteEnableDisable_D = null;
            Slice<Token> _351_split_temp_1 = new Slice<Token>();
            Token _352_RPAR = null;
            // Holds whichever of the three keywords matched, in spite of its name; t18 keeps the
            // value to restore when the keyword is taken as absent.
            Token? _DELETE_ALL__D = null;
            Token? t18 = _DELETE_ALL__D;
            OraDeleteOrEnableOrDisablePolicy? t21 = deleteEnableDisable_D;
            OraAddPolicyClause? t22 = add_D;
            if (!s.MλAlloc(ref c))
            {
                goto L4;
            }
            start = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L8;
            }
            if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._ILM, this, new RObjectType()))) 
            {
                MλFailed(c.c.Value);
                goto L8;
            }
            MλMatched(c.c.Value);
            _349_ILM = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto L8;
            }
            if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, new RObjectType()))) 
            {
                MλFailed(c.c.Value);
                goto L8;
            }
            MλMatched(c.c.Value);
            _350_LPAR = c.c.Value;
            c.c.Save();
            // The mask clears bit 16, which marks the add-policy clause's absent alternative as
            // untried; bit 8 is used the same way for the policy clause that follows.
            status &= 4294967279U;
            t22 = add_D;
            c.c.Save();
            var _353_split_temp_0 = c.c.CreateFragment();
            add = this.AddPolicyClause(in _353_split_temp_0);
            if (AnyTypeFail.MλIsFail(add)) 
            {
                c.c.Rollback();
                goto L7;
            }
            c.c.Sync();
            c.c.Commit();
            add_D = add;
            
            L0:
            c.c.Save();
            status &= 4294967287U;
            t21 = deleteEnableDisable_D;
            c.c.Save();
            var _354_split_temp_0 = c.c.CreateFragment();
            deleteEnableDisable = this.DeleteEnableDisablePolicy(in _354_split_temp_0);
            if (AnyTypeFail.MλIsFail(deleteEnableDisable)) 
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            deleteEnableDisable_D = deleteEnableDisable;
            
            L1:
            L0_start = c.c.RootIndex + 1;
            c.c.Save();
            // No token left for the keyword: restore, set bit 4 so the keyword counts as absent,
            // and go on to the closing-parenthesis check.
            if (!c.c.MoveNext()) 
            {
                c.c.Restore();
                status |= 4;
                goto L3;
            }
            // Clears bits 4, 2 and 1, which track, for this keyword position, the absent
            // alternative, ENABLE_ALL and DISABLE_ALL.
            status &= 4294967291U;
            t18 = _DELETE_ALL__D;
            status &= 4294967293U;
            status &= 4294967294U;
            if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._DELETE_ALL, this, new RObjectType()))) 
            {
                MλFailed(c.c.Value);
                // DELETE_ALL did not match, so L5 tries the remaining keywords against the same
                // token.
                goto L5;
            }
            MλMatched(c.c.Value);
            
            L2:
            _DELETE_ALL__D = c.c.Value;
            
            L3:
            c.c.CreateSlice(L0_start, ref _351_split_temp_1);
            // Rejects ILM with empty parentheses; the right parenthesis is tried only when at
            // least one inner part is present.
            if (add_D != null || deleteEnableDisable_D != null || _DELETE_ALL__D != null) 
            {
                if (c.c.MoveNext()) 
                {
                    if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, new RObjectType()))) 
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        _352_RPAR = c.c.Value; 
                        goto L9;
                    }
                }
            }

            // If the keyword has already been taken as absent, this level is done and backtracking
            // moves to the policy clause at L6; otherwise the position is restored so that the
            // remaining keyword alternatives can be tried.
            L4:
            if ((status & 4) != 0)
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Restore();
            
            L5:
            if ((status & 1) == 0) 
            {
                status |= 1;
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._DISABLE_ALL, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    goto L2;
                }
            }

            if ((status & 2) == 0) 
            {
                status |= 2;
                if (!(!(c.c.Value is null)&&c.c.Value.MλMatch(Tokens._ENABLE_ALL, this, new RObjectType()))) 
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    goto L2;
                }
            }

            // With no keyword matched, the keyword is taken as absent, its earlier value is put
            // back and the closing-parenthesis check runs again.
            if ((status & 4) == 0) 
            {
                status |= 4;
                c.c.Restore();
                _DELETE_ALL__D = t18;
                goto L3;
            }
            c.c.Rollback();
            L6:
            if ((status & 8) == 0) 
            {
                status |= 8;
                c.c.Restore();
                deleteEnableDisable_D = t21;
                goto L1;
            }
            c.c.Rollback();
            L7:
            if ((status & 16) == 0) 
            {
                status |= 16;
                c.c.Restore();
                add_D = t22;
                goto L0;
            }
            c.c.Rollback();
            L8:
            c.c.Reset(start);
            goto L10;
            L9:
            c.c.SyncParent();
            return CreateIlmClause(_349_ILM, _350_LPAR, add_D, deleteEnableDisable_D, _DELETE_ALL__D, _352_RPAR);
            L10:;
            return null;
        }
        /// <summary>
        /// Matches one or more physical-properties additional clauses and collects them into a
        /// list. The loop stops at the first failed attempt, whose checkpoint is rolled back; bit 1
        /// is set on each success, so zero matches gives null.
        /// </summary>
        protected virtual OraHeapOrgTableClause HeapOrgTableClause(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int start = 0;
            SqlClause oc = null;
            System.Collections.Generic.IList<SqlClause> oc_D = null;
            int oc_DLength = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                status &= 4294967294U;
                // oc_DLength follows the list's count after each successful addition and is handed
                // to SetLength once the loop has ended.
                oc_DLength = oc_D == null ? 0 : oc_D.Count;
                while (true)
                {
                c.c.Save();
                var _370_split_temp_0 = c.c.CreateFragment();
                    oc = this.PhysicalPropertiesAdditionalClauses(in _370_split_temp_0);
                if (AnyTypeFail.MλIsFail(oc)) 
                {
                    c.c.Rollback();
                    break;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // AddBinding takes the list by ref, so oc_D can start out null.
                    MatcherOps.AddBinding(ref oc_D, oc);
                    status |= 1;
                    oc_DLength = oc_D == null ? 0 : oc_D.Count;
                }
                };
                if ((status & 1) != 0)
                {
                    MatcherOps.SetLength(oc_D, oc_DLength);
                    goto L0;
                }
            }
            c.c.Reset(start);
            goto L1;
            L0:
            c.c.SyncParent();
            return CreateHeapOrgTableClause(oc_D);
            L1:;
            return null;
        }
        /// <summary>
        /// Matches zero or more mapping or pctthreshold or prefix items followed by an optional
        /// overflow clause, and requires at least one of the two parts.
        /// </summary>
        protected virtual OraIndexOrgTableClause IndexOrgTableClause(in Fragment<Token> s) {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            uint status = 0;
            int L0_start = 0;
            int start = 0;
            OraMappingPctthresholdPrefix opm = null;
            System.Collections.Generic.IList<OraMappingPctthresholdPrefix> opm_D = null;
            Slice<Token> _388_split_temp_1 = new Slice<Token>();
            OraIndexOrgOverflowClause ooc = null;
            OraIndexOrgOverflowClause? ooc_D = null;
            OraIndexOrgOverflowClause? t28 = ooc_D;
            int opm_DLength = 0;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            start = c.c.RootIndex;
            opm_DLength = opm_D == null ? 0 : opm_D.Count;
            // The loop ends at the first failed item, whose checkpoint is rolled back; items
            // matched before it stay committed.
            while (true)
            {
            c.c.Save();
            var _385_split_temp_0 = c.c.CreateFragment();
                opm = this.MappingPctthresholdPrefix(in _385_split_temp_0);
            if (AnyTypeFail.MλIsFail(opm)) 
            {
                c.c.Rollback();
                break;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref opm_D, opm);
                opm_DLength = opm_D == null ? 0 : opm_D.Count;
            }
            };
            // Called even when no item matched, with the length recorded after the last successful
            // addition.
            MatcherOps.SetLength(opm_D, opm_DLength);
            L0_start = c.c.RootIndex + 1;
            c.c.Save();
            status &= 4294967294U;
            t28 = ooc_D;
            c.c.Save();
            var _386_split_temp_0 = c.c.CreateFragment();
            ooc = this.IndexOrgOverflowClause(in _386_split_temp_0);
            if (AnyTypeFail.MλIsFail(ooc)) 
            {
                // A failed overflow clause goes to L1, which retries it once as absent, keeping
                // its previous value, before the rule gives up.
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            ooc_D = ooc;
            
            L0:
            c.c.CreateSlice(L0_start, ref _388_split_temp_1);
            // opm_D is assigned only through AddBinding after a successful item, and ooc_D only
            // after a successful overflow clause, so this check needs at least one part to have
            // matched.
            if (opm_D != null || ooc_D != null) 
            {
                goto L2;
            }

            L1:
            if ((status & 1) == 0) 
            {
                status |= 1;
                c.c.Restore();
                ooc_D = t28;
                goto L0;
            }
            c.c.Rollback();
            c.c.Reset(start);
            goto L3;
            L2:
            c.c.SyncParent();
            return CreateIndexOrgTableClause(opm_D, ooc_D);
            L3:;
            return null;
        }
    }
}
