/*
 * Adds PostgreSQL grammar to the base SQL parser: row lock strengths, the UNLOGGED table scope, OF
 * type and PARTITION OF table sources with their FOR VALUES or DEFAULT bound, and extra column
 * definition options. Each rule walks a cursor over the token fragment it receives and tries its
 * alternatives in a fixed order. An alternative records the cursor's root index, then matches
 * tokens directly or calls a sub-rule between Save and Rollback or Commit. On failure it resets to
 * that index before the next alternative runs. Overriding rules fall back to the base rule when
 * nothing here matches, and rules new to this class return null.
 */
using Miberia.AnsiSql.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Recognises the lock strengths NO KEY UPDATE, SHARE and KEY SHARE, in that order, without
        /// consuming a leading FOR. Any other input, for example UPDATE alone, is handed to the
        /// base implementation after the cursor has been reset.
        /// </summary>
        protected override SqlLockStrengthBase LockStrengthOption (in Fragment<Token> s)
        {
            // The cursor is filled in by MλAlloc at the start of each alternative, so every
            // alternative starts from the fragment's own position rather than from where a failed
            // one stopped.
            var c = default(CursorForFragment<Token>);
            // Holds the root index captured by the current alternative; each failure label resets
            // the cursor to it so the next alternative sees the same tokens again.
            var r0 = 0;

            // Despite their names, these three locals receive the NO, KEY and UPDATE tokens in
            // that order and are passed unchanged to CreateLockNoKeyUpdate.
            Token __FOR_UPDATE1 = default(Token); Token __FOR2 = default(Token); Token __UPDATE3 = default(Token);
            //LockNoKeyUpdate5
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    // A null current value is treated as a mismatch, so running out of tokens
                    // fails the alternative instead of throwing.
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._NO, this))) {
                        // The failed token is reported before jumping to the reset, so the parser
                        // records it as a mismatch even when a later alternative or the base rule
                        // succeeds.
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED5;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __FOR_UPDATE1 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._KEY, this))) {
                                this.MλFailed(c.c.Value);
                                goto PEG_FAILED5;
                            }
                            else {
                                this.MλMatched(c.c.Value);
                                __FOR2 = c.c.Value;
                                if (c.c.MoveNext()) {
                                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._UPDATE, this))) {
                                        this.MλFailed(c.c.Value);
                                        goto PEG_FAILED5;
                                    }
                                    else {
                                        this.MλMatched(c.c.Value);
                                        __UPDATE3 = c.c.Value;
                                        // Only reached once all three tokens have matched; for NO
                                        // KEY SHARE the third test fails and control resets to try
                                        // SHARE and KEY SHARE next.
                                        goto LockNoKeyUpdate5;
                                    }
                                }
                                else goto PEG_FAILED5;
                            }
                        }
                        else goto PEG_FAILED5;
                    }
                }
                else goto PEG_FAILED5;
            }
            goto PEG_FAILED5;
            // Success path: the child cursor's progress is handed back to the parent before the
            // node is built, so the caller continues after the consumed tokens.
            LockNoKeyUpdate5:
            c.c.SyncParent();
            return CreateLockNoKeyUpdate(__FOR_UPDATE1, __FOR2, __UPDATE3);
            
            // Reset to the recorded root index undoes any tokens the partial match consumed, for
            // example the NO and KEY of NO KEY SHARE.
            PEG_FAILED5:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE5:;

            // Single-token alternative: a lone SHARE produces CreateLockShare with that token.
            Token __Share6 = default(Token);
            //LockShare7
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._SHARE, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED7;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __Share6 = c.c.Value;
                        goto LockShare7;
                    }
                }
                else goto PEG_FAILED7;
            }
            goto PEG_FAILED7;
            LockShare7:
            c.c.SyncParent();
            return CreateLockShare(__Share6);
            
            PEG_FAILED7:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE7:;

            // KEY SHARE stores KEY in the first local and SHARE in the second. These two tokens
            // are passed to CreateLockKeyShare.
            Token __FOR_KEY9 = default(Token); Token __Share10 = default(Token);
            //LockKeyShare11
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._KEY, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED11;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __FOR_KEY9 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._SHARE, this))) {
                                this.MλFailed(c.c.Value);
                                goto PEG_FAILED11;
                            }
                            else {
                                this.MλMatched(c.c.Value);
                                __Share10 = c.c.Value;
                                goto LockKeyShare11;
                            }
                        }
                        else goto PEG_FAILED11;
                    }
                }
                else goto PEG_FAILED11;
            }
            goto PEG_FAILED11;
            LockKeyShare11:
            c.c.SyncParent();
            return CreateLockKeyShare(__FOR_KEY9, __Share10);
            
            PEG_FAILED11:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE11:;
            // No PostgreSQL-specific strength matched, so the base grammar gets the untouched
            // fragment.
            return base.LockStrengthOption (in s);
        }
        /// <summary>
        /// Accepts UNLOGGED as a table scope and builds it with CreateUnloggedTableScope. Any other
        /// token sequence is delegated to the base rule.
        /// </summary>
        protected override SqlTableScope TableScope (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            Token __Unlogged12 = default(Token);
            //TableScope13
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._UNLOGGED, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED13;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __Unlogged12 = c.c.Value;
                        goto TableScope13;
                    }
                }
                else goto PEG_FAILED13;
            }
            goto PEG_FAILED13;
            TableScope13:
            c.c.SyncParent();
            return CreateUnloggedTableScope(__Unlogged12);
            
            PEG_FAILED13:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE13:;
            // Reached after the UNLOGGED attempt was reset, so the base rule parses from the
            // original position.
            return base.TableScope (in s);
        }
        /// <summary>
        /// Tries an OF type source first, then a PARTITION OF source, and finally the base rule.
        /// The first sub-rule that does not report failure is returned as the contents source
        /// without further wrapping.
        /// </summary>
        protected override ISqlTableContentsSource TableContentsSource (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            PgOfTypeName __OfTypeName15 = default(PgOfTypeName);
            //PtOfTypeName17
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                // Save marks a checkpoint before the sub-rule runs on its own fragment. Rollback
                // returns to it when the sub-rule fails, and Sync followed by Commit keeps the
                // consumed tokens when it succeeds.
                c.c.Save();
                var __fragment2 = c.c.CreateFragment();
                __OfTypeName15 = this.OfTypeName(__fragment2);
                if (__OfTypeName15.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtOfTypeName17;
                }
            }
            // Reached both when the sub-rule failed and when MλAlloc gave no cursor; either way
            // the cursor goes back to the alternative's start before PARTITION OF is tried.
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE17;
            PtOfTypeName17:
            c.c.SyncParent();
            return __OfTypeName15;
            PEG_AFTER_CHOICE17:;

            PgPartitionOf __PartitionOf18 = default(PgPartitionOf);
            //PtPartitionOf20
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment2 = c.c.CreateFragment();
                __PartitionOf18 = this.PartitionOf(__fragment2);
                if (__PartitionOf18.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtPartitionOf20;
                }
            }
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE20;
            PtPartitionOf20:
            c.c.SyncParent();
            return __PartitionOf18;
            PEG_AFTER_CHOICE20:;
            // Neither PostgreSQL source matched, so the base grammar decides; its result may
            // itself be a failure value.
            return base.TableContentsSource (in s);
        }
        /// <summary>
        /// Parses OF followed by a required name and an optional table element list, for example OF
        /// mytype or OF mytype (a WITH OPTIONS NOT NULL). Returns null when OF or the name is
        /// missing.
        /// </summary>
        protected virtual PgOfTypeName OfTypeName (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            Token __OF25 = default(Token); SqlName __Name26 = default(SqlName); SqlTableElementList __TableElementList28 = default(SqlTableElementList);
            // Receives the element list only when it parsed successfully; it is reset to default
            // when the list is absent.
            SqlTableElementList v0 = default(SqlTableElementList);
            // Bit 0 marks that the "list absent" fallback has already been taken, so the optional
            // branch is retried without the list at most once.
            var v1 = (uint)0;
            //OfTypeName22
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._OF, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED22;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __OF25 = c.c.Value;
                        // Failure to parse a name fails the whole rule, because the name is not
                        // optional.
                        c.c.Save();
                        var __fragment23 = c.c.CreateFragment();
                        __Name26 = this.Name(__fragment23);
                        if (__Name26.MλIsFail()) {
                            c.c.Rollback();
                            goto PEG_FAILED22;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        // This outer checkpoint sits just before the optional list; Restore below
                        // rewinds to it when the list is absent.
                        c.c.Save();
                        // Clears bit 0 so the fallback for a missing element list is available for
                        // this attempt.
                        v1 &= unchecked((uint)~1UL);
                        c.c.Save();
                        var __fragment27 = c.c.CreateFragment();
                        __TableElementList28 = this.TableElementList(__fragment27);
                        // A failed list rolls back only its own inner checkpoint and drops out of
                        // the nested blocks to the fallback below, leaving OF and the name
                        // consumed.
                        if (__TableElementList28.MλIsFail()) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            v0 = __TableElementList28;
                            goto OfTypeName22;
                        }
                    }
                }
                else goto PEG_FAILED22;
            }
            // First time here the flag is clear: it is set, the cursor is restored to just after
            // the name, and the rule succeeds with a default list. For OF mytype followed by a
            // non-list token, this yields CreateOfTypeName(OF, mytype, default).
            if ((v1 & 1)==0) {
                v1 |= 1;
                c.c.Restore();
                v0 = default(SqlTableElementList);
                goto OfTypeName22;
            }
            // Only reached when the fallback has already been used, so the outer checkpoint is
            // discarded before the cursor is reset to the rule's start.
            c.c.Rollback();
            PEG_FAILED22:
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE22;
            OfTypeName22:
            c.c.SyncParent();
            return CreateOfTypeName(__OF25, __Name26, v0);
            PEG_AFTER_CHOICE22:;
            // Null signals failure to the caller; TableContentsSource then tries PARTITION OF.
            return null;
        }
        /// <summary>
        /// Parses PARTITION OF name, an optional table element list, and a required FOR VALUES or
        /// DEFAULT bound. If the bound cannot follow the element list, the rule retries the bound
        /// directly after the name, with no element list.
        /// </summary>
        protected virtual PgPartitionOf PartitionOf (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            Token __PARTITION29 = default(Token); Token __OF30 = default(Token); SqlName __Name31 = default(SqlName);
            SqlTableElementList __TableElementList32 = default(SqlTableElementList); Miberia.Pg.Sql.Ast.PgForValuesOrDefault __ForValuesOrDefault33 = default(Miberia.Pg.Sql.Ast.PgForValuesOrDefault);
            // v0 carries the element list, or default when it is absent or was given up. v1
            // carries the bound, which must be set before the success label is reached.
            SqlTableElementList v0 = default(SqlTableElementList); PgForValuesOrDefault v1 = default(PgForValuesOrDefault);
            // Bit 0 records that the retry without an element list has been used, so a second
            // failure of the bound ends the rule.
            var v2 = (uint)0;
            //PartitionOf34
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._PARTITION, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED34;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __PARTITION29 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._OF, this))) {
                                this.MλFailed(c.c.Value);
                                goto PEG_FAILED34;
                            }
                            else {
                                this.MλMatched(c.c.Value);
                                __OF30 = c.c.Value;
                                c.c.Save();
                                var __fragment35 = c.c.CreateFragment();
                                __Name31 = this.Name(__fragment35);
                                if (__Name31.MλIsFail()) {
                                    c.c.Rollback();
                                    goto PEG_FAILED34;
                                }
                                c.c.Sync();
                                c.c.Commit();
                                // The checkpoint taken here lets both an absent list and a list
                                // that a bound cannot follow be undone by Restore.
                                c.c.Save();
                                v2 &= unchecked((uint)~1UL);
                                c.c.Save();
                                var __fragment37 = c.c.CreateFragment();
                                __TableElementList32 = this.TableElementList(__fragment37);
                                if (__TableElementList32.MλIsFail()) {
                                    // No element list: the flow skips straight to the fallback,
                                    // which restores to after the name and then parses the bound.
                                    c.c.Rollback(); goto continue_3;
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    v0 = __TableElementList32;
                                    // The list parsed, so the bound is tried right after it.
                                    goto skip_2;
                                }
                            }
                        }
                        else goto PEG_FAILED34;
                    }
                }
                else goto PEG_FAILED34;
            }
            goto continue_3;
            // Bound parsing is shared by both paths. For PARTITION OF p (a NOT NULL) DEFAULT it
            // runs after the list. For PARTITION OF p FOR VALUES ... it runs after the restore.
            skip_2:
            c.c.Save();
            var __fragment38 = c.c.CreateFragment();
            __ForValuesOrDefault33 = this.ForValuesOrDefault(__fragment38);
            // A failed bound rolls back its own checkpoint and falls into the fallback, which
            // retries it once without the element list.
            if (__ForValuesOrDefault33.MλIsFail()) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                // On success the rule completes; v0 is either the parsed list or default from the
                // fallback.
                v1 = __ForValuesOrDefault33;
                goto PartitionOf34;
            }
            continue_3:;
            // Second chance: set the flag, rewind to just after the name, drop any parsed list and
            // try the bound again. If the flag is already set, the whole rule fails.
            if ((v2 & 1)==0) {
                v2 |= 1;
                c.c.Restore();
                v0 = default(SqlTableElementList);
                goto skip_2;
            }
            c.c.Rollback();
            // Resets to the PARTITION token so the caller sees no tokens consumed. Null is then
            // returned below.
            PEG_FAILED34:
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE34;
            PartitionOf34:
            c.c.SyncParent();
            return CreatePartitionOf(__PARTITION29, __OF30, __Name31, v0, v1);
            PEG_AFTER_CHOICE34:;
            return null;
        }
        /// <summary>
        /// Returns a FOR VALUES bound when one parses, otherwise a DEFAULT node from CreateDefault.
        /// Returns null when neither matches.
        /// </summary>
        protected virtual PgForValuesOrDefault ForValuesOrDefault (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            Miberia.Pg.Sql.Ast.PgForValues __ForValues39 = default(Miberia.Pg.Sql.Ast.PgForValues); Token __DEFAULT40 = default(Token);
            //ForValuesOrDefault41
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                // The ForValues result is returned as is, so the caller receives a PgForValues
                // instance typed as PgForValuesOrDefault.
                c.c.Save();
                var __fragment42 = c.c.CreateFragment();
                __ForValues39 = this.ForValues(__fragment42);
                if (__ForValues39.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto ForValuesOrDefault41;
                }
            }
            // A failed FOR VALUES attempt is undone before the single DEFAULT token is checked.
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE41;
            ForValuesOrDefault41:
            c.c.SyncParent();
            return __ForValues39;
            PEG_AFTER_CHOICE41:;

            //ForValuesOrDefault43
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._DEFAULT, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED43;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __DEFAULT40 = c.c.Value;
                        goto ForValuesOrDefault43;
                    }
                }
                else goto PEG_FAILED43;
            }
            goto PEG_FAILED43;
            ForValuesOrDefault43:
            c.c.SyncParent();
            // DEFAULT needs no further tokens; anything after it is left for the caller.
            return CreateDefault(__DEFAULT40);
            PEG_FAILED43:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE43:;
            // Null tells PartitionOf that the bound is missing, which triggers its retry or its
            // failure.
            return null;
        }
        /// <summary>
        /// Parses FOR VALUES followed by a required bound specification and passes all three parts
        /// to CreateForValues. Returns null if any part is missing.
        /// </summary>
        public virtual PgForValues ForValues (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            Token __FOR45 = default(Token); Token __VALUES46 = default(Token); Miberia.Pg.Sql.Ast.PgPartitionBoundySpec __BoundSpec47 = default(Miberia.Pg.Sql.Ast.PgPartitionBoundySpec);
            //ForValues48
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._FOR, this))) {
                        this.MλFailed(c.c.Value);
                        goto PEG_FAILED48;
                    }
                    else {
                        this.MλMatched(c.c.Value);
                        __FOR45 = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (!(c.c.Value!=null && c.c.Value.MλMatch(Tokens._VALUES, this))) {
                                this.MλFailed(c.c.Value);
                                goto PEG_FAILED48;
                            }
                            else {
                                this.MλMatched(c.c.Value);
                                __VALUES46 = c.c.Value;
                                c.c.Save();
                                var __fragment49 = c.c.CreateFragment();
                                __BoundSpec47 = this.BoundSpec(__fragment49);
                                // A missing or invalid bound rolls back its checkpoint and then
                                // leaves the nested blocks. Control reaches the jump to the
                                // failure label, so FOR VALUES without a bound consumes nothing.
                                if (__BoundSpec47.MλIsFail()) {
                                    c.c.Rollback();
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    goto ForValues48;
                                }
                            }
                        }
                        else goto PEG_FAILED48;
                    }
                }
                else goto PEG_FAILED48;
            }
            goto PEG_FAILED48;
            ForValues48:
            c.c.SyncParent();
            return CreateForValues(__FOR45, __VALUES46, __BoundSpec47);
            // Resetting to the root index here means a failed FOR VALUES leaves the cursor where
            // DEFAULT can be tried.
            PEG_FAILED48:
            c.c.Reset(r0);
            PEG_AFTER_CHOICE48:;
            return null;
        }
        /// <summary>
        /// Tries five PostgreSQL column options in order: WITH OPTIONS, a deferrable constraint, an
        /// initially clause, a storage option and a compression option. The base rule runs last.
        /// The first sub-rule result that is not a failure is returned directly as the column
        /// option.
        /// </summary>
        protected override ISqlColumnDefinitionOption ColumnDefinitionOption (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r0 = 0;

            PgWithOptions __WithOptions51 = default(PgWithOptions);
            //PtColumnConstraintWith53
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment54 = c.c.CreateFragment();
                __WithOptions51 = this.WithOptions(__fragment54);
                if (__WithOptions51.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtColumnConstraintWith53;
                }
            }
            // Each option alternative resets to its own recorded root index on failure, so later
            // options start from the same token as the first.
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE53;
            PtColumnConstraintWith53:
            c.c.SyncParent();
            return __WithOptions51;
            PEG_AFTER_CHOICE53:;

            PgColumnConstraintDeferrable __DeferrableColumnConstraint55 = default(PgColumnConstraintDeferrable);
            //PtColumnConstraintDeferrable57
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment58 = c.c.CreateFragment();
                __DeferrableColumnConstraint55 = this.DeferrableColumnConstraint(__fragment58);
                if (__DeferrableColumnConstraint55.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtColumnConstraintDeferrable57;
                }
            }
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE57;
            PtColumnConstraintDeferrable57:
            c.c.SyncParent();
            return __DeferrableColumnConstraint55;
            PEG_AFTER_CHOICE57:;

            PgColumnConstraintInitially __InitiallyColumnConstraint59 = default(PgColumnConstraintInitially);
            //PtColumnConstraintInitially61
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment62 = c.c.CreateFragment();
                __InitiallyColumnConstraint59 = this.InitiallyColumnConstraint(__fragment62);
                if (__InitiallyColumnConstraint59.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtColumnConstraintInitially61;
                }
            }
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE61;
            PtColumnConstraintInitially61:
            c.c.SyncParent();
            return __InitiallyColumnConstraint59;
            PEG_AFTER_CHOICE61:;

            PgColumnStorage __StorageColumnOption63 = default(PgColumnStorage);
            //PtColumnStorage65
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment66 = c.c.CreateFragment();
                __StorageColumnOption63 = this.StorageColumnOption(__fragment66);
                if (__StorageColumnOption63.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtColumnStorage65;
                }
            }
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE65;
            PtColumnStorage65:
            c.c.SyncParent();
            return __StorageColumnOption63;
            PEG_AFTER_CHOICE65:;

            PgColumnCompression __CompressionOption67 = default(PgColumnCompression);
            //PtColumnCompression69
            if (s.MλAlloc(ref c)) {
                r0 = c.c.RootIndex;
                c.c.Save();
                var __fragment70 = c.c.CreateFragment();
                __CompressionOption67 = this.CompressionOption(__fragment70);
                if (__CompressionOption67.MλIsFail()) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    goto PtColumnCompression69;
                }
            }
            c.c.Reset(r0);
            goto PEG_AFTER_CHOICE69;
            PtColumnCompression69:
            c.c.SyncParent();
            return __CompressionOption67;
            PEG_AFTER_CHOICE69:;
            // None of the PostgreSQL column options matched, so the base grammar parses the option
            // from the original position.
            return base.ColumnDefinitionOption (in s);
        }
}
}
