/*
 * Parses a FROM backup-device clause and a WITH list of restore options, using backtracking
 * recursive-descent rules over token fragments. Each rule allocates a cursor over its input
 * fragment, tests keyword tokens and calls sub-rules on child fragments created after a Save. A
 * sub-rule's success is folded back with Sync, Commit and SyncParent, while a failure is undone
 * with Rollback, Restore or Reset to the root index, and the rule returns null. WithRestoreOption
 * runs a comma-separated list through RestoreOption, an ordered choice over eight option forms.
 * RestoreRecoveryOption calls itself to build chains of RECOVERY, NORECOVERY and STANDBY items,
 * and FilePasswordRestoreOption hangs such a chain after its value.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        #region BACKUP
        protected virtual TSqlFromBackupDevice FromBackupDevice(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token fromToken = null;
            Zenletia.Parsers.Coco.Token deviceToken = null;
            Zenletia.Parsers.Coco.Token equalsToken = null;
            // These flags drive the loop below. deviceMatched means the current token is a device
            // keyword, parseValue asks for an expression, and restoreFirst asks for a return to
            // the saved position after a failed attempt. The three Tried flags make sure each
            // alternative is attempted at most once, so the loop always ends.
            bool deviceMatched = false;
            bool parseValue = false;
            bool restoreFirst = false;
            bool tapeTried = false;
            bool urlTried = false;
            bool noDeviceTried = false;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }

                // FROM is required, so a missing or different first token rejects the whole rule
                // and rewinds the cursor to where it started.
                if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._FROM_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }

                this.MλMatched(c.c.Value);
                fromToken = c.c.Value;
                // Marks the position just after FROM. Later alternatives Restore to it, so each
                // device form starts from the same token.
                c.c.Save();

                // FROM at the very end of the fragment skips the keyword alternatives entirely and
                // goes straight to the no-device attempt.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    noDeviceTried = true;
                    parseValue = true;
                }
                else if ((c.c.Value == null || !c.c.Value.MλMatch(Tokens._DISK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    // A failed DISK match leaves the cursor on the same token, so the TAPE and URL
                    // tests inside the loop look at that token.
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    deviceMatched = true;
                }
            }
            else
            {
                // Without a cursor, the loop starts in the restore state and goes on to the
                // remaining alternatives.
                restoreFirst = true;
            }

            while (true)
            {
                // Shared tail for DISK, TAPE and URL: keep the keyword token, then require =
                // before asking for the value.
                if (deviceMatched)
                {
                    deviceToken = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            equalsToken = c.c.Value;
                            parseValue = true;
                        }
                    }
                }

                // The value is parsed in a child fragment behind a Save. If it fails, Rollback
                // discards its partial progress before the next alternative is tried.
                if (parseValue)
                {
                    c.c.Save();
                    Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                    Miberia.AnsiSql.AST.SqlExpr value = this.Expression(ref fragment);

                    // On success, the child's position is synced back and committed, and the
                    // parent fragment is advanced past the whole clause.
                    if (!FailOps.MλIsFail(value))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateFromBackupDevice(fromToken, deviceToken, equalsToken, value);
                    }

                    c.c.Rollback();
                    restoreFirst = true;
                }

                // Once the no-device form has also failed, every alternative is spent. The cursor
                // is rolled back and the rule gives up. Otherwise it returns to the position after
                // FROM for the next keyword.
                if (restoreFirst)
                {
                    if (noDeviceTried)
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Restore();
                }

                // The flags are cleared each pass, so an alternative only runs when one of the
                // checks below sets it again.
                deviceMatched = false;
                parseValue = false;
                restoreFirst = false;

                if (!tapeTried)
                {
                    tapeTried = true;

                    // A TAPE match jumps back to the loop top, where the shared keyword tail
                    // handles = and the value.
                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._TAPE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) { this.MλMatched(c.c.Value); deviceMatched = true; continue; }

                    this.MλFailed(c.c.Value);
                }

                if (!urlTried)
                {
                    urlTried = true;

                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._URL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) { this.MλMatched(c.c.Value); deviceMatched = true; continue; }

                    this.MλFailed(c.c.Value);
                }

                // Last alternative: rewind to just after FROM and parse an expression directly,
                // with the device and equals tokens cleared so a half-matched earlier form leaves
                // nothing behind.
                if (!noDeviceTried)
                {
                    noDeviceTried = true;
                    c.c.Restore();
                    equalsToken = null;
                    deviceToken = null;
                    parseValue = true;
                    continue;
                }

                c.c.Rollback();
                break;
            }

            // Every failing path ends here, so the caller's fragment is left at its starting
            // index.
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches WITH followed by one or more restore options separated by commas. It returns a
        /// node that carries the WITH token, the parsed options and the comma tokens between them.
        /// </summary>
        protected virtual TSqlWithRestoreOption WithRestoreOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = 0;
            IList<TSqlRestoreOption> options = null;
            IList<Zenletia.Parsers.Coco.Token> separators = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token withToken = c.c.Value;

                        c.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();

                        // Seq calls RestoreOption for each element and consumes COMMA between
                        // elements, filling options and separators. The bounds 1 and int.MaxValue
                        // require at least one option, so a bare WITH fails.
                        if (!NullableFailOps.MλIsFail(base.Seq<TSqlRestoreOption, TSqlParser>(this, ref fragment,
                            new SequenceElementParser<TSqlRestoreOption, TSqlParser>((p, s2) => p.RestoreOption(in s2)),
                            AnsiTokens._COMMA, ref options, ref separators, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateWithRestoreOption(withToken, options, separators);
                        }

                        // A failed option list undoes the child fragment. The rule then resets to
                        // its root and returns null, even though WITH itself had matched.
                        c.c.Rollback();
                    }
                }
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice over eight option forms, where the first form to succeed wins. Each
        /// attempt allocates a fresh cursor from the same input, saves, parses in a child fragment
        /// and either commits or rolls back. The Reset between attempts puts every form back at the
        /// same starting token.
        /// </summary>
        protected virtual TSqlRestoreOption RestoreOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                // File and password options are tried before the generic keyword forms, so FILE or
                // PASSWORD followed by = and a value is claimed by this dedicated rule first.
                TSqlFilePasswordRestoreOption filePassword = this.FilePasswordRestoreOption(c.c.CreateFragment());

                if (FailOps.MλIsFail(filePassword))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return filePassword;
                }
            }

            // Rewinds the cursor before the next alternative, so a failed form's partial
            // consumption does not affect the next one.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                TSqlMoveToSequence moveTo = this.MoveToSequence(c.c.CreateFragment());

                if (FailOps.MλIsFail(moveTo))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return moveTo;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                TSqlRestoreOptionStats stats = this.RestoreOptionStats(c.c.CreateFragment());

                if (FailOps.MλIsFail(stats))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return stats;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                TSqlFilestreamWithOption filestream = this.FilestreamWithOption(c.c.CreateFragment());

                if (FailOps.MλIsFail(filestream))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return filestream;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                // A recovery chain is not returned directly. It is wrapped by
                // CreateRecoveryWithOption so that it fits the general option type.
                TSqlRestoreRecoveryOption recovery = this.RestoreRecoveryOption(c.c.CreateFragment());

                if (FailOps.MλIsFail(recovery))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateRecoveryWithOption(recovery);
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                TSqlPointInTimeWithOption pointInTime = this.PointInTimeWithOption(c.c.CreateFragment());

                if (FailOps.MλIsFail(pointInTime))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return pointInTime;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                // The keyword = value form is tried before the bare keyword form. If that rule
                // accepts an option that has a value, the value is kept instead of being left for
                // the bare keyword form.
                TSqlRestoreOptionKeywordEquals keywordEquals = this.RestoreOptionKeywordEquals(c.c.CreateFragment());

                if (FailOps.MλIsFail(keywordEquals))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return keywordEquals;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();

                TSqlRestoreOptionKeyword keyword = this.RestoreOptionKeyword(c.c.CreateFragment());

                if (FailOps.MλIsFail(keyword))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return keyword;
                }
            }

            // No form matched. The cursor is left at the root index and null signals failure to
            // Seq in WithRestoreOption.
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Parses FILE = expr or PASSWORD = expr, optionally followed by a chain of recovery
        /// options. For example, "FILE = 2 NORECOVERY" yields the FILE token, the = token, the
        /// expression 2 and a recovery node for NORECOVERY.
        /// </summary>
        protected virtual TSqlFilePasswordRestoreOption FilePasswordRestoreOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token keywordToken = null;
            Zenletia.Parsers.Coco.Token equalsToken = null;
            Miberia.AnsiSql.AST.SqlExpr value = null;
            TSqlRestoreRecoveryOption recovery = null;

            // When no cursor can be allocated, this returns a node built from all-null parts
            // instead of null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateFilePasswordRestoreOption(keywordToken, equalsToken, value, recovery);
            }

            rootIndex = c.c.RootIndex;

            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }

            // Saves the position of the keyword token so a failed FILE attempt can return there
            // and test PASSWORD on the same token.
            c.c.Save();

            bool keywordMatched;
            if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._FILE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
            {
                this.MλFailed(c.c.Value);
                keywordMatched = false;
            }
            else
            {
                this.MλMatched(c.c.Value);
                keywordMatched = true;
            }

            bool passwordTried = false;

            // The loop runs at most twice: once for FILE if it matched, once for PASSWORD.
            // passwordTried stops a third pass.
            while (true)
            {
                if (keywordMatched)
                {
                    keywordToken = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            equalsToken = c.c.Value;

                            // The value goes through the general Expression rule in a child
                            // fragment. It is committed only if the rule succeeds.
                            c.c.Save();
                            Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                            Miberia.AnsiSql.AST.SqlExpr expression = this.Expression(ref fragment);

                            if (!FailOps.MλIsFail(expression))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                value = expression;

                                // Two saves bracket the optional trailing recovery chain. On
                                // failure, Rollback drops the inner save and Restore returns to
                                // just after the value, so the option is still returned, with a
                                // null recovery.
                                c.c.Save();
                                c.c.Save();
                                TSqlRestoreRecoveryOption option = this.RestoreRecoveryOption(c.c.CreateFragment());

                                if (FailOps.MλIsFail(option))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    recovery = option;
                                }

                                c.c.SyncParent();
                                return CreateFilePasswordRestoreOption(keywordToken, equalsToken, value, recovery);
                            }

                            c.c.Rollback();
                        }
                    }

                    // After FILE fails at = or at the value, the cursor returns to the keyword
                    // token for the PASSWORD test.
                    c.c.Restore();
                }

                if (!passwordTried)
                {
                    passwordTried = true;

                    if ((c.c.Value != null && c.c.Value.MλMatch(Tokens._PASSWORD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) { this.MλMatched(c.c.Value); keywordMatched = true; continue; }

                    this.MλFailed(c.c.Value);
                }

                // Neither keyword led to a full match, so the cursor is rolled back and then reset
                // to its root.
                c.c.Rollback();
                break;
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Two alternatives, tried in order. The first is RECOVERY or NORECOVERY, and the second is
        /// STANDBY = expr. Each may be followed by another recovery option through a recursive
        /// call, which forms a linked chain. For example, "NORECOVERY STANDBY = 'f'" gives a
        /// keyword node whose next option is a STANDBY node with value 'f'.
        /// </summary>
        protected virtual TSqlRestoreRecoveryOption RestoreRecoveryOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token keywordToken = null;
            TSqlRestoreRecoveryOption nextOption = null;

            // With no cursor, a keyword node with a null token and no next option is returned
            // instead of null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateRecoveryOptionKeyword(keywordToken, nextOption);
            }

            rootIndex = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                c.c.Save();

                // RECOVERY and NORECOVERY share one path. The second is tested on the same token
                // only if the first does not match.
                bool keywordMatched = (c.c.Value != null && c.c.Value.MλMatch(Tokens._RECOVERY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));

                if (keywordMatched)
                {
                    this.MλMatched(c.c.Value);
                }
                else
                {
                    this.MλFailed(c.c.Value);

                    keywordMatched = (c.c.Value != null && c.c.Value.MλMatch(Tokens._NORECOVERY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)));

                    if (keywordMatched)
                    {
                        this.MλMatched(c.c.Value);
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }

                if (keywordMatched)
                {
                    keywordToken = c.c.Value;

                    // The trailing option is optional. A failed recursive parse is rolled back and
                    // restored, leaving nextOption null while the keyword node is still returned.
                    c.c.Save();
                    c.c.Save();
                    TSqlRestoreRecoveryOption option = this.RestoreRecoveryOption(c.c.CreateFragment());

                    if (FailOps.MλIsFail(option))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        nextOption = option;
                    }

                    c.c.SyncParent();
                    return CreateRecoveryOptionKeyword(keywordToken, nextOption);
                }

                // Neither keyword matched, so the first alternative's progress is undone before
                // the STANDBY form is tried from the root.
                c.c.Rollback();
            }

            // Rewinds to the root so that STANDBY is tested against the same first token that the
            // keyword attempt saw.
            c.c.Reset(rootIndex);

            Zenletia.Parsers.Coco.Token standByToken = null;
            Zenletia.Parsers.Coco.Token equalsToken = null;
            Miberia.AnsiSql.AST.SqlExpr value = null;
            TSqlRestoreRecoveryOption followingOption = null;

            // STANDBY needs a cursor, a STANDBY token, an = token and an expression. A miss at any
            // step falls through to the reset and null below.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if ((c.c.Value == null || !c.c.Value.MλMatch(Tokens._STANDBY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        standByToken = c.c.Value;

                        if (c.c.MoveNext())
                        {
                            if ((c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                equalsToken = c.c.Value;

                                // The standby value is parsed as a general expression in a child
                                // fragment. It is committed only on success, and a failure rolls
                                // it back.
                                c.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                                Miberia.AnsiSql.AST.SqlExpr expression = this.Expression(ref fragment);

                                if (FailOps.MλIsFail(expression))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    value = expression;

                                    // Same optional-chain handling as in the keyword branch: a
                                    // failed recursive parse restores to just after the value and
                                    // leaves followingOption null.
                                    c.c.Save();
                                    c.c.Save();
                                    TSqlRestoreRecoveryOption option = this.RestoreRecoveryOption(c.c.CreateFragment());

                                    if (FailOps.MλIsFail(option))
                                    {
                                        c.c.Rollback();
                                        c.c.Restore();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        followingOption = option;
                                    }

                                    c.c.SyncParent();
                                    return CreateStandByClause(standByToken, equalsToken, value, followingOption);
                                }
                            }
                        }
                    }
                }

                // A partial STANDBY match, such as STANDBY without = or a value, rewinds to the
                // root and reports failure with null.
                c.c.Reset(rootIndex);
                return null;
            }

            // If the second cursor cannot be allocated, a STANDBY clause with all-null parts is
            // returned instead of null.
            c.c.Restore();
            c.c.SyncParent();
            return CreateStandByClause(standByToken, equalsToken, value, followingOption);
        }
        #endregion
    }
}
