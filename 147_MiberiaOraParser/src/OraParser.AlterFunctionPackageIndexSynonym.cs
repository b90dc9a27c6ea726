/*
 * Parses the Oracle-specific parts of ALTER statements (TRIGGER, FUNCTION, PACKAGE, INDEX,
 * SYNONYM) and the PL/SQL DETERMINISTIC and PARALLEL_ENABLE clauses. Every rule uses the same
 * backtracking pattern: it allocates a cursor over the incoming token fragment, remembers the root
 * index in mark, matches tokens or sub-rules, and on success calls SyncParent so the caller's
 * fragment advances past what was consumed. Sub-rules get their own fragment between Save and
 * either Rollback (failure) or Sync plus Commit (success). When a rule fails it resets the cursor
 * to mark and returns null, so callers can try the next alternative from the same position.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches the single keyword DETERMINISTIC and wraps that token in a clause node; any
        /// other token, or no token, gives null with the cursor rewound.
        /// </summary>
        protected virtual OraPlDeterministicClause PlDeterministicClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            // The rest of the rule runs only when a cursor over s can be allocated; otherwise
            // control drops to the Reset and null return below.
            if (s.MλAlloc(ref m))
            {
                // mark is the position the cursor is rewound to if the rule fails, so a failed
                // attempt consumes nothing.
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    // A null Value is treated like a token that does not match; MλFailed records
                    // the offending token instead of the rule throwing.
                    if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DETERMINISTIC, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        Token determinist = m.c.Value;

                        // SyncParent makes the caller's fragment see the consumed keyword; without
                        // it the caller would read DETERMINISTIC again.
                        m.c.SyncParent();
                        return CreatePlDeterministicClause(determinist);
                    }
                }
            }

            // Failure path: rewinding to mark leaves the token stream as it was on entry, and null
            // tells the caller this alternative did not apply.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Matches PARALLEL_ENABLE followed by an optional group "( partition-by )". The keyword is
        /// required; if the group is absent or incomplete the clause is still built, with lpar, p
        /// and rpar all null, and the group's tokens are left for the caller.
        /// </summary>
        protected virtual OraPlParallelEnableClause PlParallelEnableClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            // Bit 1 of this mask tracks the optional bracketed group; the later check on it
            // decides whether to fall back to a keyword-only clause.
            uint mλFailMask = 0u;

            CursorForFragment<Token> m = default;
            int mark = 0;
            Token parallate = null;
            Token lpar = null;
            OraPlPartitionArgumentBy p = null;
            Token rpar = null;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    if (m.c.Value is null || !m.c.Value.MλMatch(Tokens._PARALLEL_ENABLE, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        parallate = m.c.Value;

                        // Saves the position right after PARALLEL_ENABLE so a partly matched group
                        // can be undone back to this point.
                        m.c.Save();

                        // No token after the keyword: the clause is returned at once with only the
                        // keyword set, since the group is optional.
                        if (!m.c.MoveNext())
                        {
                            mλFailMask |= 1u;
                            m.c.SyncParent();
                            return CreatePlParallelEnableClause(parallate, lpar, p, rpar);
                        }

                        mλFailMask &= ~1u;
                        // Snapshot of the group's values (all still null here) so they can be put
                        // back if the group fails after some parts were assigned.
                        var mλbwrapper11 = new { rpar = rpar, p = p, lpar = lpar };
                        if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                        {
                            MλFailed(m.c.Value);
                        }
                        else
                        {
                            MλMatched(m.c.Value);

                            lpar = m.c.Value;

                            m.c.Save();
                            {
                                // The partition-by rule gets a child fragment; on failure only its
                                // own save is rolled back, and the outer save taken after
                                // PARALLEL_ENABLE still stands.
                                var t = PlPartitionArgumentBy(m.c.CreateFragment());
                                if (MatcherOps.MλIsFail(t))
                                {
                                    m.c.Rollback();
                                }
                                else
                                {
                                    // Sync moves this cursor to where the partition rule stopped,
                                    // and Commit drops the save, so the following MoveNext reads
                                    // the token after the partition-by text.
                                    m.c.Sync();
                                    m.c.Commit();

                                    p = t;

                                    if (m.c.MoveNext())
                                    {
                                        if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                        {
                                            MλFailed(m.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(m.c.Value);

                                            rpar = m.c.Value;

                                            m.c.SyncParent();
                                            // Full success: all four parts are set and the whole
                                            // group has been consumed.
                                            return CreatePlParallelEnableClause(parallate, lpar, p, rpar);
                                        }
                                    }
                                }
                            }
                        }

                        // Reached when "(" was missing, the partition rule failed, or ")" was
                        // missing. For example "PARALLEL_ENABLE ( x" with no closing bracket: p
                        // may already be assigned, but the cursor is restored to just after
                        // PARALLEL_ENABLE, the fields are reset from the snapshot to null, and a
                        // keyword-only clause is returned.
                        if ((mλFailMask & 1u) == 0u)
                        {
                            m.c.Restore();
                            mλFailMask |= 1u;
                            rpar = mλbwrapper11.rpar;
                            p = mλbwrapper11.p;
                            lpar = mλbwrapper11.lpar;
                            m.c.SyncParent();
                            return CreatePlParallelEnableClause(parallate, lpar, p, rpar);
                        }

                        m.c.Rollback();
                    }
                }
            }

            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Tries the Oracle ALTER forms in fixed order (trigger, function, package, index, synonym)
        /// and returns the first one that parses. The alter token has already been consumed by the
        /// caller and is passed to each one. Because the first success wins, putting a broader rule
        /// earlier would hide the later ones.
        /// </summary>
        protected override SqlAlterStatement AlterStatement(Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                // Each alternative runs in its own saved child fragment, so a failed try is rolled
                // back before the next one starts.
                m.c.Save();
                {
                    var t = AlterTrigger(alter, m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        OraAlterTrigger t1 = t;

                        // SyncParent hands the consumed position back to s before the trigger node
                        // is returned.
                        m.c.SyncParent();
                        return t1;
                    }
                }

            }

            // Rewinds to the root position so the function alternative starts at the same token
            // the trigger attempt did.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t1 = AlterFunction(alter, m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t1))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        OraAlterFunction t2 = t1;

                        m.c.SyncParent();
                        return t2;
                    }
                }

            }

            // Same rewind before the package alternative; each alternative allocates the cursor
            // again and records its own mark.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t2 = AlterPackage(alter, m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t2))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        OraAlterPackage t3 = t2;

                        m.c.SyncParent();
                        return t3;
                    }
                }

            }

            // Rewind before trying ALTER INDEX.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t3 = AlterIndex(alter, m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t3))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        SqlAlterIndex t4 = t3;

                        m.c.SyncParent();
                        return t4;
                    }
                }

            }

            // Rewind before trying ALTER SYNONYM, the last Oracle-specific form.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t4 = AlterSynonym(alter, m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t4))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        SqlAlterSynonym t5 = t4;

                        m.c.SyncParent();
                        return t5;
                    }
                }

            }

            // The cursor is left at the entry position so the base grammar sees the unconsumed
            // tokens.
            m.c.Reset(mark);

            // None of the Oracle forms matched, so the ANSI parser's ALTER handling is tried on
            // the same fragment.
            return base.AlterStatement(alter, in s);

        }

        /// <summary>
        /// Parses FUNCTION name action after ALTER. All three parts are required; any missing part
        /// rewinds to mark and gives null.
        /// </summary>
        protected virtual OraAlterFunction AlterFunction(Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        Token function = m.c.Value;

                        m.c.Save();
                        {
                            var fragment = m.c.CreateFragment();
                            // Name takes its fragment by ref, unlike the other sub-rules, so the
                            // fragment is held in a local first.
                            var t = Name(ref fragment);
                            if (MatcherOps.MλIsFail(t))
                            {
                                m.c.Rollback();
                            }
                            else
                            {
                                m.c.Sync();
                                m.c.Commit();

                                SqlName t1 = t;

                                m.c.Save();
                                {
                                    // The action is parsed after the committed name, so its
                                    // fragment starts at the token right after the function name.
                                    var t2 = AlterFunctionAction(m.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(t2))
                                    {
                                        m.c.Rollback();
                                    }
                                    else
                                    {
                                        m.c.Sync();
                                        m.c.Commit();

                                        ISqlAlterStatementAction t3 = t2;

                                        m.c.SyncParent();
                                        // The node combines the caller's ALTER token with the
                                        // FUNCTION keyword, the name and the action.
                                        return CreateAlterFunction(alter, function, t1, t3);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            // Reached if FUNCTION, the name or the action did not match; the FUNCTION keyword is
            // unread again so the next ALTER alternative can try it.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// The only action accepted after ALTER FUNCTION name is a compile option; anything else
        /// gives null, which makes AlterFunction fail.
        /// </summary>
        protected virtual ISqlAlterStatementAction AlterFunctionAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t = AlterCompileOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t1 = t;

                        m.c.SyncParent();
                        return t1;
                    }
                }

            }

            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Parses PACKAGE name action after ALTER, with the same all-or-nothing sequence as
        /// AlterFunction but with AlterPackageAction for the action.
        /// </summary>
        protected virtual OraAlterPackage AlterPackage(Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    if (m.c.Value is null || !m.c.Value.MλMatch(Tokens._PACKAGE, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        Token package = m.c.Value;

                        m.c.Save();
                        {
                            var fragment = m.c.CreateFragment();
                            // A failed name rolls back to the save just after PACKAGE, then falls
                            // through to the full rewind to mark.
                            var t = Name(ref fragment);
                            if (MatcherOps.MλIsFail(t))
                            {
                                m.c.Rollback();
                            }
                            else
                            {
                                m.c.Sync();
                                m.c.Commit();

                                SqlName t1 = t;

                                m.c.Save();
                                {
                                    var t2 = AlterPackageAction(m.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(t2))
                                    {
                                        m.c.Rollback();
                                    }
                                    else
                                    {
                                        m.c.Sync();
                                        m.c.Commit();

                                        ISqlAlterStatementAction t3 = t2;

                                        m.c.SyncParent();
                                        // Built only when the keyword, the name and the action
                                        // have all been consumed.
                                        return CreateAlterPackage(alter, package, t1, t3);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            // Any failure ends here with nothing consumed from s.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Package actions are tried in order: a compile option first, then an editionable option.
        /// Each try starts from the same root position.
        /// </summary>
        protected virtual ISqlAlterStatementAction AlterPackageAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t = AlterCompileOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t1 = t;

                        m.c.SyncParent();
                        return t1;
                    }
                }

            }

            // Rewinds after a failed compile-option attempt so the editionable option sees the
            // first action token.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t1 = AlterEditionableOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t1))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t2 = t1;

                        m.c.SyncParent();
                        return t2;
                    }
                }

            }

            // Neither action matched; null makes AlterPackage fail.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Parses INDEX name action after ALTER. The result is typed as the shared SqlAlterIndex
        /// node rather than an Oracle-specific one.
        /// </summary>
        protected virtual SqlAlterIndex AlterIndex(Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        Token index = m.c.Value;

                        m.c.Save();
                        {
                            var fragment = m.c.CreateFragment();
                            var t = Name(ref fragment);
                            if (MatcherOps.MλIsFail(t))
                            {
                                m.c.Rollback();
                            }
                            else
                            {
                                m.c.Sync();
                                m.c.Commit();

                                SqlName t1 = t;

                                m.c.Save();
                                {
                                    // The index action starts right after the committed index
                                    // name.
                                    var t2 = AlterIndexAction(m.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(t2))
                                    {
                                        m.c.Rollback();
                                    }
                                    else
                                    {
                                        m.c.Sync();
                                        m.c.Commit();

                                        ISqlAlterStatementAction t3 = t2;

                                        m.c.SyncParent();
                                        // The node gets the ALTER and INDEX tokens, the name and
                                        // the action.
                                        return CreateAlterIndex(alter, index, t1, t3);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            // Rewinds so that INDEX and the name are unread for the remaining ALTER alternatives.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Index actions are tried in order: compile, enable/disable, rename (without a column),
        /// then usable/unusable. The first one that parses wins, so the order matters when two
        /// rules could start on the same token.
        /// </summary>
        protected virtual ISqlAlterStatementAction AlterIndexAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t = AlterCompileOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t1 = t;

                        m.c.SyncParent();
                        return t1;
                    }
                }

            }

            // Rewinds after a failed compile attempt so the enable/disable rule starts at the
            // first action token.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t1 = AlterEnableDisableOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t1))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t2 = t1;

                        m.c.SyncParent();
                        return t2;
                    }
                }

            }

            // Rewinds before the rename option.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t2 = AlterRenameWithoutColumnOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t2))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        ISqlAlterStatementAction t3 = t2;

                        m.c.SyncParent();
                        return t3;
                    }
                }

            }

            // Rewinds before the usable/unusable option, the last one tried.
            m.c.Reset(mark);

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                m.c.Save();
                {
                    var t3 = AlterUsableUnusableOption(m.c.CreateFragment());
                    if (MatcherOps.MλIsFail(t3))
                    {
                        m.c.Rollback();
                    }
                    else
                    {
                        m.c.Sync();
                        m.c.Commit();

                        // The Oracle-specific usable/unusable node is returned through the common
                        // action interface.
                        OraAlterUsableUnusableOption t4 = t3;

                        m.c.SyncParent();
                        return t4;
                    }
                }

            }

            // No index action matched; null makes AlterIndex fail.
            m.c.Reset(mark);

            return null;
        }

        /// <summary>
        /// Parses SYNONYM name action after ALTER with the same keyword, name and action sequence
        /// as the other ALTER forms, and the action comes from AlterSynonymAction.
        /// </summary>
        protected virtual SqlAlterSynonym AlterSynonym(Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> m = default;
            int mark = 0;

            if (s.MλAlloc(ref m))
            {
                mark = m.c.RootIndex;

                if (m.c.MoveNext())
                {
                    if (m.c.Value is null || !m.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYNONYM, this, default(RObjectType)))
                    {
                        MλFailed(m.c.Value);
                    }
                    else
                    {
                        MλMatched(m.c.Value);

                        Token synonym = m.c.Value;

                        m.c.Save();
                        {
                            var fragment = m.c.CreateFragment();
                            var t = Name(ref fragment);
                            if (MatcherOps.MλIsFail(t))
                            {
                                m.c.Rollback();
                            }
                            else
                            {
                                m.c.Sync();
                                m.c.Commit();

                                SqlName t1 = t;

                                m.c.Save();
                                {
                                    // The synonym action is parsed from the token after the
                                    // committed name.
                                    var t2 = AlterSynonymAction(m.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(t2))
                                    {
                                        m.c.Rollback();
                                    }
                                    else
                                    {
                                        m.c.Sync();
                                        m.c.Commit();

                                        ISqlAlterStatementAction t3 = t2;

                                        m.c.SyncParent();
                                        // Built only after SYNONYM, the name and the action have
                                        // all matched.
                                        return CreateAlterSynonym(alter, synonym, t1, t3);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            // Any failure in the sequence rewinds to the entry position, so AlterStatement goes on
            // to the base ALTER handling with the tokens unread.
            m.c.Reset(mark);

            return null;
        }
    }
}
