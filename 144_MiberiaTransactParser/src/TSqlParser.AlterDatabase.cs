/*
 * Parses parts of a T-SQL ALTER DATABASE statement by recursive descent with backtracking over a
 * token cursor. AlterDatabase matches the ALTER and DATABASE tokens, then calls
 * CurrentOrDatabaseName for the target and AlterDatabaseOptions for the rest, and builds the node
 * through CreateAlterDatabase. OptionSpec and CurrentOrDatabaseName are ordered choices: each
 * alternative is tried in turn from the same recorded root position, and the first result that
 * does not fail is returned. Each call into a sub-rule is wrapped the same way on the cursor c.c:
 * Save, parse on a fragment created from the cursor, then Rollback on failure or Sync and Commit
 * on success. Reset(backtrack) runs whenever an alternative or the whole rule gives up.
 */
namespace Miberia.Transact.Parser
{
    using System.Collections.Immutable;
    using global::Zenletia.Matchine.Runtime;
    using global::Zenletia.Matchine.Runtime.Matcher;
    using global::Zenletia.Matchine.Runtime.Collections;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Tools.Parser;
    using global::Zenletia.Parsers.Coco;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.AnsiSql.Parser;
    using global::Zenletia.Matchine.Runtime.FailTest;
    using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using FailOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using SqlTokens = global::Miberia.AnsiSql.Parser.Tokens;

    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Returns the first database option form that parses from s, or null when none does. The
        /// alternatives are tried strictly in the order below. When two of them could accept the
        /// same input, the earlier one wins, so moving a block changes which AST node is produced.
        /// The blocks are independent of each other, and only the sub-rule called and its result
        /// variable differ between them.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.ITSqlOptionSpec OptionSpec(in Fragment<Token> s)
        {
            // Starts as default and is passed by ref to MλAlloc before each alternative, so the
            // same cursor variable serves every block below.
            CursorForFragment<Token> c = default;

            // Local for backtracking.
            var backtrack = 0;

            // An alternative is attempted only when MλAlloc succeeds. If it returns false, the
            // block is skipped and control falls to the Reset below, which uses the backtrack
            // value left from earlier (0 for the first alternative).
            if (s.MλAlloc(ref c))
            {
                // Records the root position before this alternative so that Reset(backtrack) can
                // return to it if the alternative fails.
                backtrack = c.c.RootIndex;
                // Save comes before CreateFragment and the sub-rule call, so both the Rollback on
                // failure and the Commit on success follow it.
                c.c.Save();
                // The sub-rule parses from a new fragment r created off the cursor, not from s
                // directly.
                var r = c.c.CreateFragment();
                var λdbUserAccessOption = DbUserAccessOption(r);

                // Failure is judged by FailOps.MλIsFail on the returned node. On failure the save
                // point is rolled back and the search goes on with the next alternative.
                if (FailOps.MλIsFail(λdbUserAccessOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Every successful return in this file that follows a sub-rule call runs Sync,
                    // Commit and then SyncParent, in that order, before the value is returned.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λdbUserAccessOption;
                }
            }

            // Reset runs after every alternative that did not return, whether it failed or was
            // skipped, so the next alternative starts from the RootIndex recorded for this one.
            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λacceleratedRecovery = AcceleratedRecovery(r);

                if (FailOps.MλIsFail(λacceleratedRecovery))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λacceleratedRecovery;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λautoCreateStatistics = AutoCreateStatistics(r);

                if (FailOps.MλIsFail(λautoCreateStatistics))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λautoCreateStatistics;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λautomaticTuning = AutomaticTuning(r);

                if (FailOps.MλIsFail(λautomaticTuning))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λautomaticTuning;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λchangeTracking = ChangeTracking(r);

                if (FailOps.MλIsFail(λchangeTracking))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λchangeTracking;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λcontainment = Containment(r);

                if (FailOps.MλIsFail(λcontainment))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λcontainment;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λcursorDefault = CursorDefault(r);

                if (FailOps.MλIsFail(λcursorDefault))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λcursorDefault;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λdefaultLanguageOption = DefaultLanguageOption(r);

                if (FailOps.MλIsFail(λdefaultLanguageOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λdefaultLanguageOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λencryptionOption = SetEncryptionOption(r);

                if (FailOps.MλIsFail(λencryptionOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λencryptionOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λdelayedDurability = DelayedDurability(r);

                if (FailOps.MλIsFail(λdelayedDurability))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λdelayedDurability;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λtwoDigitYearCutoff = TwoDigitYear(r);

                if (FailOps.MλIsFail(λtwoDigitYearCutoff))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λtwoDigitYearCutoff;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λparameterizationOption = ParameterizationOption(r);

                if (FailOps.MλIsFail(λparameterizationOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λparameterizationOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λqueryStoreOption = QueryStoreOption(r);

                if (FailOps.MλIsFail(λqueryStoreOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λqueryStoreOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λrecoveryOption = RecoveryOption(r);

                if (FailOps.MλIsFail(λrecoveryOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λrecoveryOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λremoteDataArchiveOption = RemoteDataArchiveOption(r);

                if (FailOps.MλIsFail(λremoteDataArchiveOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λremoteDataArchiveOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λcompatibilityLevelOption = CompatibilityLevelOption(r);

                if (FailOps.MλIsFail(λcompatibilityLevelOption))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λcompatibilityLevelOption;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λsuspendForSnapshot = SuspendForSnapShot(r);

                if (FailOps.MλIsFail(λsuspendForSnapshot))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λsuspendForSnapshot;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λtargetRecoveryTime = TargetRecoveryTime(r);

                if (FailOps.MλIsFail(λtargetRecoveryTime))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λtargetRecoveryTime;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λfileStreamOptions = FileStreamOption(r);

                if (FailOps.MλIsFail(λfileStreamOptions))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λfileStreamOptions;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λtermination = Termination(r);

                if (FailOps.MλIsFail(λtermination))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λtermination;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                // The two SetKeyword alternatives come last, and SetKeywordOnOff is tried before
                // SetKeywordOption. Input that both would accept therefore yields the result of
                // SetKeywordOnOff.
                var λonOff = SetKeywordOnOff(r);

                if (FailOps.MλIsFail(λonOff))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λonOff;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                var λkeyword = SetKeywordOption(r);

                if (FailOps.MλIsFail(λkeyword))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return λkeyword;
                }
            }

            // Reached only when every alternative failed or was skipped. The cursor is reset once
            // more before giving up.
            c.c.Reset(backtrack);

            // Null is the failure result of this rule.
            return null;
        }
        protected virtual Miberia.Transact.Sql.Ast.ITSqlFileGroupOptions FileGroupOptions(in Fragment<Token> s)
        {
            return null;
        }
		
		/// <summary>
		/// Resolves the statement's target to one of two forms. A name is returned in the first
		/// slot of the Choice, and the CURRENT keyword is returned in the second slot as a keyword
		/// atom. Name is tried first, so if Name accepts a given token, the keyword alternative
		/// never sees it. When both alternatives fail, the method returns default.
		/// </summary>
		protected virtual Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlKeyword> CurrentOrDatabaseName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            // Local for backtracking.
            var backtrack = 0;

            // The first alternative uses the same save, parse and commit-or-rollback protocol as
            // the option alternatives.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                // Name takes the fragment by ref, unlike the sub-rules in this file that take it
                // by in, so the call may change r before the result is checked.
                Miberia.AnsiSql.AST.SqlName λname = Name(ref r);

                if (FailOps.MλIsFail(λname))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // The cast places the SqlName in the first slot of the Choice.
                    return (Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlKeyword>)λname;
                }
            }

            c.c.Reset(backtrack);

            // Next choice rule.
            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;

                // This alternative matches a single token directly on the cursor, without Save or
                // CreateFragment. If MoveNext finds no token, nothing is matched and control falls
                // through to the Reset below.
                if (c.c.MoveNext())
                {
                    Token tok = c.c.Value;

                    // A null token counts as a mismatch before MλMatch is called, and both cases
                    // are reported through MλFailed.
                    if (tok == null || !tok.MλMatch(SqlTokens._CURRENT, this, default(RObjectType)))
                    {
                        MλFailed(tok);
                    }
                    else
                    {
                        // No Save was taken in this alternative, so there is no Commit to pair
                        // with it, and only SyncParent runs before returning.
                        MλMatched(tok);
                        c.c.SyncParent();
                        // ToAtom pairs the matched token with Keyword.Current, and the cast places
                        // the atom in the second slot of the Choice.
                        return (Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlKeyword>)this.ToAtom(tok, Miberia.AnsiSql.AST.Keyword.Current);
                    }
                }
            }

            // Reached when the CURRENT token did not match or no token was available. The cursor
            // returns to the recorded root before the default result is returned.
            c.c.Reset(backtrack);

            return default;
        }
        /// <summary>
        /// Parses ALTER, DATABASE, the target and the options in that order. It keeps the ALTER and
        /// DATABASE tokens themselves for CreateAlterDatabase. Any failure falls out of the nested
        /// blocks to a single Reset and a null result, so a partial match never returns a node. For
        /// example, with the tokens ALTER DATABASE Sales followed by options, alter and database
        /// match, and CurrentOrDatabaseName yields the name Sales in slot one. AlterDatabaseOptions
        /// must then succeed on the tokens that remain.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlAlterDatabase AlterDatabase(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            // Local for backtracking.
            var backtrack = 0;

            if (s.MλAlloc(ref c))
            {
                backtrack = c.c.RootIndex;

                // The first token must be ALTER. A missing token (MoveNext returning false) or a
                // different token ends the attempt.
                if (c.c.MoveNext())
                {
                    Token alter = c.c.Value;

                    // A null token is rejected before MλMatch is called, the same way as in
                    // CurrentOrDatabaseName.
                    if (alter == null || !alter.MλMatch(SqlTokens._ALTER, this, default(RObjectType)))
                    {
                        MλFailed(alter);
                    }
                    else
                    {
                        MλMatched(alter);

                        // DATABASE is matched directly after ALTER on the same cursor, with no
                        // save point between the two keywords.
                        if (c.c.MoveNext())
                        {
                            Token database = c.c.Value;

                            if (database == null || !database.MλMatch(SqlTokens._DATABASE, this, default(RObjectType)))
                            {
                                MλFailed(database);
                            }
                            else
                            {
                                MλMatched(database);
                                // The save point is taken only after both keywords have matched.
                                // Any later failure still ends at Reset(backtrack), which returns
                                // to the root recorded above and so undoes the whole attempt.
                                c.c.Save();
                                var r = c.c.CreateFragment();
                                // The target is either a name or the CURRENT keyword, and the
                                // Choice keeps track of which one was found.
                                Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlKeyword> databaseName = CurrentOrDatabaseName(r);

                                if (FailOps.MλIsFail(databaseName))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // After a successful target, only Sync and Commit run here.
                                    // SyncParent is left for the successful return below, once the
                                    // options have also parsed.
                                    c.c.Sync();
                                    c.c.Commit();

                                    // Besides passing the fail test, the Choice must actually
                                    // carry a name or a keyword. A Choice with neither value set
                                    // does not go on to the options.
                                    if (databaseName.HasValue1 || databaseName.HasValue2)
                                    {
                                        // A new save point is taken and r is reassigned to a fresh
                                        // fragment for the options, so the target's fragment is
                                        // not reused.
                                        c.c.Save();
                                        r = c.c.CreateFragment();
                                        Miberia.Transact.Sql.Ast.ITSqlAlterDatabaseOptions alterDatabaseOptions = AlterDatabaseOptions(r);

                                        if (FailOps.MλIsFail(alterDatabaseOptions))
                                        {
                                            // If the options fail, the rollback is followed by the
                                            // fall-through to Reset and null, which discards the
                                            // keywords and target already matched.
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            c.c.SyncParent();
                                            // Both keyword tokens, the Choice target and the
                                            // options node are passed to CreateAlterDatabase to
                                            // build the result.
                                            return CreateAlterDatabase(alter, database, databaseName, alterDatabaseOptions);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This is the single exit for every failure path in this method, including MλAlloc
            // returning false and a missing ALTER or DATABASE token.
            c.c.Reset(backtrack);

            // Null is the failure result of this rule, as in OptionSpec.
            return null;
        }
    }

}
