/*
 * Parses the PostgreSQL-specific parts of a routine definition: the body options, the list of
 * routine characteristics, and the SET or RESET clause, either as a characteristic or as a
 * top-level statement. Each method is an ordered choice. It opens a cursor on its fragment and
 * tries its alternatives one after another, returning the first that does not fail. Before the
 * next alternative is tried, the cursor is rewound to the index where the failed one began. A
 * successful sub-parse is synced and committed, and SyncParent runs before the node is returned,
 * while a method returns null when nothing matched. RoutineCharacteristics passes anything its own
 * alternatives reject to the base parser, and RoutineBodyOptions ends with a recovery attempt.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Parser
{
    using parser = PgParser;

    public partial class PgParser
    {

        /// <summary>
        /// Tries, in this fixed order, a body literal, a dollar tag, a dollar-quoted body and
        /// finally recovery that builds a dollar-quoted body node, and returns the first success.
        /// Because the order is fixed, input that both a literal and a later alternative could
        /// accept comes back as the literal. Null means all four attempts failed.
        /// </summary>
        protected override SqlRoutineBodyOptions RoutineBodyOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;
            // Root index of the alternative being tried; every failed alternative resets the
            // cursor to it, so each alternative starts from the same token.
            int matchedAlternativeOffset = 0;
            SqlRoutineBodyLiteral literal = default(SqlRoutineBodyLiteral), literalResult = default(SqlRoutineBodyLiteral);
            // When MλAlloc returns false, the alternative is skipped and control falls to the
            // Reset and the next alternative.
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                // Checkpoint taken before the sub-parse so Rollback can undo whatever a failed
                // attempt consumed.
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                // The sub-parser works on a child fragment of the cursor, not on s itself, so its
                // progress reaches the cursor only through the Sync below.
                literal = self.RoutineBodyLiteral(ref fragment);
                if (literal.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    // Success path: Sync, then Commit, then a jump past the Reset so the consumed
                    // tokens are kept rather than rewound.
                    cursor.Sync();
                    cursor.Commit();
                    literalResult = literal;
                    goto lbl4;
                }
            }
            // Reached when allocation failed or the literal did not match; rewinds to the recorded
            // start and continues with the dollar-tag alternative.
            cursor.Reset(matchedAlternativeOffset);
            goto lbl3;
        lbl4: ;
            // SyncParent runs on every success exit of this method, always after the cursor has
            // been committed.
            cursor.SyncParent();
            return literalResult;
        lbl3: ;

            // Second alternative, reached only after the literal failed; it follows the same save,
            // try, then roll back or commit pattern.
            PgRoutineBodyDollarTag dollarTag = null, dollarTagResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                dollarTag = self.RoutineBodyDollarTag(in fragment);
                if (dollarTag.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    dollarTagResult = dollarTag;
                    goto lbl9;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl8;
        lbl9: ;
            cursor.SyncParent();
            return dollarTagResult;
        lbl8: ;

            // Third alternative: a dollar-quoted body parsed normally, tried only after both forms
            // above failed.
            SqlRoutineBodyDollarQuote dollarQuote = null, dollarQuoteResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                dollarQuote = self.RoutineBodyDollarQuote(ref fragment);
                if (dollarQuote.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    dollarQuoteResult = dollarQuote;
                    goto lbl14;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl13;
        lbl14: ;
            cursor.SyncParent();
            return dollarQuoteResult;
        lbl13: ;

            // Last resort: recovery is given the outer fragment s itself rather than a child
            // fragment, together with RoutineBodyRecovery, the dollar-quote node factory and the
            // flag true.
            SqlRoutineBodyDollarQuote recovered = null, recoveredResult = null;
            if (s.MλAlloc(out cursor))
            {
                // Unlike the three alternatives above, no TrySave is taken here, and a success
                // skips Sync and Commit and goes straight to SyncParent.
                matchedAlternativeOffset = cursor.RootIndex;

                recovered = this.TryRecoverForEndingOptionals<SqlRoutineBodyDollarQuote>(
                    in s,
                    RoutineBodyRecovery,
                    SqlRoutineBodyDollarQuote.Factory,
                    true
                );
                if (!recovered.MλIsFail())
                {
                    recoveredResult = recovered;
                    goto lbl19;//yield matched
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl18;
        lbl19: ;
            cursor.SyncParent();
            return recoveredResult;
        lbl18: ;

            // Reached only when every alternative, including recovery, failed.
            return null;
        }

        /// <summary>
        /// Ordered choice over fifteen clause parsers, from TransformClause to DependsOnExtension,
        /// tried top to bottom; the first non-failing result is returned. Because the first success
        /// wins, moving a block changes which node is produced for input that two parsers both
        /// accept. If all fifteen fail, the base parser handles the same fragment.
        /// </summary>
        protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
        {
            CursorForFragment<Token> cursor;
            // Shared by all fifteen alternatives: each records the root index here and resets to
            // it after failing, so every alternative starts at the same token.
            int matchedAlternativeOffset = 0;
            PgTransformClause transform = default(PgTransformClause), transformResult = default(PgTransformClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                // Tried first; TransformClause only succeeds when the first token matches
                // TRANSFORM.
                transform = self.TransformClause(in fragment);
                if (transform.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    transformResult = transform;
                    goto lbl4;
                }
            }
            // Rewinds to the start so ExternalSecurityClause sees the same first token that
            // TransformClause rejected.
            cursor.Reset(matchedAlternativeOffset);
            goto lbl3;
        lbl4: ;
            cursor.SyncParent();
            return transformResult;
        lbl3: ;

            PgExternalSecurityClause externalSecurity = default(PgExternalSecurityClause), externalSecurityResult = default(PgExternalSecurityClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                // Accepts a security clause with or without a leading EXTERNAL token, so both
                // spellings are handled by this single alternative.
                externalSecurity = self.ExternalSecurityClause(in fragment);
                if (externalSecurity.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    externalSecurityResult = externalSecurity;
                    goto lbl9;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl8;
        lbl9: ;
            cursor.SyncParent();
            return externalSecurityResult;
        lbl8: ;

            PgSetClauseRoutineCharacteristic setClause = default(PgSetClauseRoutineCharacteristic), setClauseResult = default(PgSetClauseRoutineCharacteristic);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                // Tried third; it wraps SetClause in its own characteristic node, not a bare
                // PgSetClause.
                setClause = self.SetClauseRoutineCharacteristic(in fragment);
                if (setClause.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    setClauseResult = setClause;
                    goto lbl14;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl13;
        lbl14: ;
            cursor.SyncParent();
            return setClauseResult;
        lbl13: ;

            // The blocks from here through DependsOnExtension repeat the same pattern with a
            // different sub-parser; each is reached only when every block above it failed and
            // reset the cursor.
            PgWindowRoutineClause windowClause = default(PgWindowRoutineClause), windowClauseResult = default(PgWindowRoutineClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                windowClause = self.WindowRoutineClause(in fragment);
                if (windowClause.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    windowClauseResult = windowClause;
                    goto lbl19;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl18;
        lbl19: ;
            cursor.SyncParent();
            return windowClauseResult;
        lbl18: ;

            PgLeakproofClause leakproof = default(PgLeakproofClause), leakproofResult = default(PgLeakproofClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                leakproof = self.LeakproofClause(in fragment);
                if (leakproof.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    leakproofResult = leakproof;
                    goto lbl24;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl23;
        lbl24: ;
            cursor.SyncParent();
            return leakproofResult;
        lbl23: ;

            PgParallelClause parallel = default(PgParallelClause), parallelResult = default(PgParallelClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                parallel = self.ParallelClause(in fragment);
                if (parallel.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    parallelResult = parallel;
                    goto lbl29;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl28;
        lbl29: ;
            cursor.SyncParent();
            return parallelResult;
        lbl28: ;

            PgCostClause cost = default(PgCostClause), costResult = default(PgCostClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                cost = self.CostClause(in fragment);
                if (cost.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    costResult = cost;
                    goto lbl34;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl33;
        lbl34: ;
            cursor.SyncParent();
            return costResult;
        lbl33: ;

            PgRowsClause rows = default(PgRowsClause), rowsResult = default(PgRowsClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                rows = self.RowsClause(in fragment);
                if (rows.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    rowsResult = rows;
                    goto lbl39;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl38;
        lbl39: ;
            cursor.SyncParent();
            return rowsResult;
        lbl38: ;

            PgSupportFunctionClause supportFunction = default(PgSupportFunctionClause), supportFunctionResult = default(PgSupportFunctionClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                supportFunction = self.SupportFunctionClause(in fragment);
                if (supportFunction.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    supportFunctionResult = supportFunction;
                    goto lbl44;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl43;
        lbl44: ;
            cursor.SyncParent();
            return supportFunctionResult;
        lbl43: ;

            PgReturnBehaviorClause returnBehavior = default(PgReturnBehaviorClause), returnBehaviorResult = default(PgReturnBehaviorClause);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                returnBehavior = self.ReturnBehaviorClauseRoutine(in fragment);
                if (returnBehavior.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    returnBehaviorResult = returnBehavior;
                    goto lbl49;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl48;
        lbl49: ;
            cursor.SyncParent();
            return returnBehaviorResult;
        lbl48: ;

            // RenameToOption, ResetOption, OwnerToOption, SetSchemaOption and DependsOnExtension
            // are tried after every clause above, so they win only when none of the earlier
            // parsers accepted the input.
            PgRenameToOption renameTo = default(PgRenameToOption), renameToResult = default(PgRenameToOption);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                renameTo = self.RenameToOption(in fragment);
                if (renameTo.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    renameToResult = renameTo;
                    goto lbl54;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl53;
        lbl54: ;
            cursor.SyncParent();
            return renameToResult;
        lbl53: ;

            PgResetOption reset = default(PgResetOption), resetResult = default(PgResetOption);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                reset = self.ResetOption(in fragment);
                if (reset.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    resetResult = reset;
                    goto lbl59;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl58;
        lbl59: ;
            cursor.SyncParent();
            return resetResult;
        lbl58: ;

            PgOwnerToOption ownerTo = default(PgOwnerToOption), ownerToResult = default(PgOwnerToOption);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                ownerTo = self.OwnerToOption(in fragment);
                if (ownerTo.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    ownerToResult = ownerTo;
                    goto lbl64;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl63;
        lbl64: ;
            cursor.SyncParent();
            return ownerToResult;
        lbl63: ;

            PgSetSchemaOption setSchema = default(PgSetSchemaOption), setSchemaResult = default(PgSetSchemaOption);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                setSchema = self.SetSchemaOption(in fragment);
                if (setSchema.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    setSchemaResult = setSchema;
                    goto lbl69;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl68;
        lbl69: ;
            cursor.SyncParent();
            return setSchemaResult;
        lbl68: ;

            PgDependsOnExtension dependsOn = default(PgDependsOnExtension), dependsOnResult = default(PgDependsOnExtension);
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();

                parser self = this;
                Fragment<Token> fragment = cursor.CreateFragment();
                dependsOn = self.DependsOnExtension(in fragment);
                if (dependsOn.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    dependsOnResult = dependsOn;
                    goto lbl74;
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl73;
        lbl74: ;
            cursor.SyncParent();
            return dependsOnResult;
        lbl73: ;

            // Reached only when none of the fifteen alternatives matched. The base parser receives
            // the original fragment s, and enableRecovery, which nothing above uses, is passed on
            // to it.
            return base.RoutineCharacteristics(in s, enableRecovery);
        }

        /// <summary>
        /// Matches the TRANSFORM keyword and then a comma-separated list of ForTypeClause items,
        /// and builds the node from the keyword, the items and the separator tokens. Returns null
        /// when the fragment is empty, when the first token is not TRANSFORM or when the list
        /// fails.
        /// </summary>
        protected virtual PgTransformClause TransformClause(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> cursor;
            int matchedAlternativeOffset = 0;
            Token transformToken = null;
            // Filled by Seq through ref; both stay null when the keyword does not match, and the
            // factory is then never called.
            IList<PgForTypeClause> forTypes = null;
            IList<Token> separators = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                // With no first token the clause fails here and the method returns null.
                if (cursor.MoveNext())
                {
                    // Value?. combined with != true treats a null token the same as a non-matching
                    // one.
                    if (cursor.Value?.MλMatch(Tokens._TRANSFORM, this) != true)
                    {
                        MλFailed(cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursor.Value);
                        transformToken = cursor.Value;
                        // Checkpoint after the keyword, so a failed list is rolled back before the
                        // full Reset to the start.
                        cursor.TrySave();
                        // do/while(false) is a single pass that success leaves by goto; failure
                        // just falls out of it.
                        do
                        {
                            Fragment<Token> fragment = cursor.CreateFragment();
                            // Seq gets the parser itself, the child fragment, a lambda that runs
                            // ForTypeClause on each item fragment, the comma token as separator,
                            // false as its flag, and bounds of 1 and int.MaxValue items.
                            if (Seq(this, ref fragment, (parser itemParser, Fragment<Token> itemFragment) =>
                            {
                                return itemParser.ForTypeClause(in itemFragment);
                            },
                              Tokens._COMMA, ref forTypes, ref separators, false, 1, int.MaxValue
                          ).MλIsFail()) { cursor.Rollback(); }
                            else
                            {
                                cursor.Sync();
                                cursor.Commit();
                                goto lbl79;
                            }//yield matched
                        } while (false);
                    }
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl78;
        lbl79: ;
            cursor.SyncParent();
            // On this path transformToken is set, because the keyword matched before the list was
            // parsed.
            return CreateTransformClause(transformToken, forTypes, separators);
        lbl78: ;
            return null;
        }

        /// <summary>
        /// Matches FOR, then TYPE, then a Name, and builds the node from the two keyword tokens and
        /// the name. A mismatch or a missing token at any of the three steps sends control to the
        /// reset and a null return.
        /// </summary>
        protected virtual PgForTypeClause ForTypeClause(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> cursor;
            int matchedAlternativeOffset = 0;
            Token forToken = null;
            Token typeToken = null;
            SqlName name = null;
            SqlName nameResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (cursor.Value?.MλMatch(Tokens._FOR, this) != true)
                    {
                        MλFailed(cursor.Value);
                    }
                    else
                    {
                        MλMatched(cursor.Value);
                        forToken = cursor.Value;
                        // A second MoveNext is needed for TYPE; running out of tokens after FOR
                        // fails the whole clause.
                        if (cursor.MoveNext())
                        {
                            if (cursor.Value?.MλMatch(Tokens._TYPE, this) != true)
                            {
                                MλFailed(cursor.Value);
                            }
                            else
                            {
                                MλMatched(cursor.Value);
                                typeToken = cursor.Value;
                                // Saved after both keywords, so a failed Name parse rolls back
                                // only the name attempt.
                                cursor.TrySave();
                                do
                                {
                                    Fragment<Token> fragment = cursor.CreateFragment();
                                    if ((name = this.Name(ref fragment)).MλIsFail()) { cursor.Rollback(); }
                                    else
                                    {
                                        cursor.Sync();
                                        cursor.Commit();
                                        nameResult = name;
                                        goto lbl84;
                                    }
                                } while (false);
                            }
                        }
                    }
                }
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl83;
        lbl84: ;
            cursor.SyncParent();
            // All three arguments are non-null here, since every step had to succeed to reach
            // lbl84.
            return CreateForTypeClause(forToken, typeToken, nameResult);
        lbl83: ;
            return null;
        }

        /// <summary>
        /// Parses an optional EXTERNAL token followed by a SecurityClause, backtracking so the
        /// clause can still succeed without EXTERNAL. Bit 1 of matchedAlternativeBitmask marks that
        /// the path without EXTERNAL is in use. Once that bit is set, a SecurityClause failure ends
        /// the method with null, so the retry happens at most once.
        /// </summary>
        protected virtual PgExternalSecurityClause ExternalSecurityClause(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> cursor;
            // Bit 1 set means the no-EXTERNAL path is in use or was already tried; bit 1 clear
            // means it is still available as a fallback.
            uint matchedAlternativeBitmask = 0u;
            int matchedAlternativeOffset = 0;
            Token externalToken = null;
            SqlSecurityClause securityClause = null, securityClauseResult = null;
            // The value put back into externalToken when backtracking: the null it held before the
            // EXTERNAL attempt.
            Token savedExternalToken = externalToken;
            if (!s.MλAlloc(out cursor)) { goto lbl80; }
            matchedAlternativeOffset = cursor.RootIndex;
            // Saved before the optional keyword, so the retry without EXTERNAL can start from this
            // point.
            cursor.Save();
            // With no token left, the EXTERNAL path cannot be taken, so bit 1 is set at once and
            // SecurityClause is attempted directly.
            if (!cursor.MoveNext()) { matchedAlternativeBitmask |= 1u; }
            else
            {
                matchedAlternativeBitmask &= unchecked(~1u);
                savedExternalToken = externalToken;
                // A first token that is not EXTERNAL is not final. At lbl80 bit 1 is still clear,
                // so the cursor is restored, the bit is set and SecurityClause is retried starting
                // at that same token.
                if (cursor.Value?.MλMatch(Tokens._EXTERNAL, this) != true)
                {
                    MλFailed(cursor.Value);
                    goto lbl80;
                }
                else
                {
                    MλMatched(cursor.Value);
                    externalToken = cursor.Value;
                }
            }
        // Both paths meet here: right after EXTERNAL matched, or after a restore with EXTERNAL
        // dropped.
        lbl81: ;
            // Checkpoint before SecurityClause, so its failure rolls back only the tokens it
            // consumed.
            cursor.Save();
            {
                Fragment<Token> fragment = cursor.CreateFragment();
                if ((securityClause = this.SecurityClause(ref fragment)).MλIsFail()) { cursor.Rollback(); }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    securityClauseResult = securityClause;
                    goto lbl82;
                }//yield matched
            }
        lbl80: ;
            {
                // First failure with bit 1 clear, either SecurityClause failing after EXTERNAL or
                // a non-EXTERNAL first token: restore, set the bit, clear externalToken and retry.
                // With the bit already set, the cursor rolls back, resets and the method returns
                // null.
                if ((matchedAlternativeBitmask & 1u) == 0u) { cursor.Restore(); matchedAlternativeBitmask |= 1u; externalToken = savedExternalToken; goto lbl81; }
                cursor.Rollback();
                cursor.Reset(matchedAlternativeOffset);
                goto lbl78;
            }
        lbl82: ;
            cursor.SyncParent();
            // externalToken is null when the clause matched without EXTERNAL, either because the
            // first token differed or because the retry dropped it.
            return CreateSecurityClause(externalToken, securityClauseResult);
        lbl78: ;
            return null;
        }

        /// <summary>
        /// SetClause must succeed on a child fragment; its node is then passed to
        /// CreateSetClauseRoutineCharacteristic. Otherwise the cursor is reset to its start and
        /// null is returned.
        /// </summary>
        protected virtual PgSetClauseRoutineCharacteristic SetClauseRoutineCharacteristic(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> cursor;
            int matchedAlternativeOffset = 0;
            PgSetClause setClause = null, setClauseResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();
                do
                {
                    Fragment<Token> fragment = cursor.CreateFragment(); ;
                    if ((setClause = this.SetClause(in fragment)).MλIsFail()) { cursor.Rollback(); }
                    else
                    {
                        cursor.Sync();
                        cursor.Commit();
                        setClauseResult = setClause;
                        goto lbl88;
                    }
                } while (false);
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl87;
        lbl88: ;
            cursor.SyncParent();
            return CreateSetClauseRoutineCharacteristic(setClauseResult);
        lbl87: ;
            return null;
        }

        /// <summary>
        /// Parses a SET or RESET clause as a top-level statement, trying ResetClause before
        /// SetClause. Both return PgSetClause, which is returned without wrapping, so callers get
        /// the same node type for either form. Null means neither matched.
        /// </summary>
        protected virtual ISqlTopLevelStatement SetClauseQuery(
                                    in Fragment<Token> s
                                )
        {
            CursorForFragment<Token> cursor;
            int matchedAlternativeOffset = 0;
            PgSetClause resetClause = null, resetClauseResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();
                do
                {
                    Fragment<Token> fragment = cursor.CreateFragment(); ;
                    if ((resetClause = this.ResetClause(in fragment)).MλIsFail()) { cursor.Rollback(); }
                    else
                    {
                        cursor.Sync();
                        cursor.Commit();
                        resetClauseResult = resetClause;
                        goto lbl93;
                    }
                } while (false);
            }
            // Reached when ResetClause failed or no cursor was allocated; rewinds to the start so
            // SetClause sees the same first token.
            cursor.Reset(matchedAlternativeOffset);
            goto lbl92;
        lbl93: ;
            cursor.SyncParent();
            // Returned as is, unlike SetClauseRoutineCharacteristic, which passes the same node
            // type through a factory.
            return resetClauseResult;
        lbl92: ;

            // Second alternative, reached only after ResetClause failed.
            PgSetClause setClause = null, setClauseResult = null;
            if (s.MλAlloc(out cursor))
            {
                matchedAlternativeOffset = cursor.RootIndex;
                cursor.TrySave();
                do
                {
                    Fragment<Token> fragment = cursor.CreateFragment(); ;
                    if ((setClause = this.SetClause(in fragment)).MλIsFail()) { cursor.Rollback(); }
                    else
                    {
                        cursor.Sync();
                        cursor.Commit();
                        setClauseResult = setClause;
                        goto lbl98;
                    }
                } while (false);
            }
            cursor.Reset(matchedAlternativeOffset);
            goto lbl97;
        lbl98: ;
            cursor.SyncParent();
            return setClauseResult;
        lbl97: ;
            // Neither RESET nor SET matched.
            return null;
        }
    }
}
