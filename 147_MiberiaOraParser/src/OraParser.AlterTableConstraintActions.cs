/*
 * Parses the constraint and property actions of an ALTER TABLE statement with a backtracking,
 * ordered-choice parser over a token fragment. Every rule allocates a cursor on its input fragment
 * and tries its alternatives in a fixed order. After a failed alternative the rule resets the
 * cursor to its root index, so the first alternative that succeeds wins. A sub-rule runs on a
 * fragment created between Save and either Rollback on failure or Sync and Commit on success, and
 * SyncParent is called before a successful result is returned. AlterTableAction dispatches to
 * ConstraintClauses, which reaches AddConstraint, AddChoice and ModifyConstraint, and falls back
 * to the base SQL parser.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches, in order, TABLE LOCK, then ALL TRIGGERS, then a single CONTAINER_MAP or
        /// CONTAINERS_DEFAULT token, and returns the matching arm of the Choice, or default when
        /// none matches. A two-token branch builds a node only after both tokens match. For
        /// example, TABLE TRIGGERS fails the first branch at TRIGGERS, fails the second branch at
        /// TABLE, and then fails both container keyword tests.
        /// </summary>
        protected Choice<OraContainerMapDefaultKeyword, OraTableLock, OraAllTriggers> Property(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // rootIndex records where the allocated cursor started, so every failed branch can
            // rewind to it; it stays 0 if allocation never succeeds.
            var rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null current token is treated as a mismatch rather than dereferenced.
                    var isTable = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._TABLE, this, default(RObjectType));
                    if (!isTable)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        // The TABLE token is kept so that CreateTableLock receives both source
                        // tokens, not only LOCK.
                        var table = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            var isLock = c.c.Value is not null
                                && c.c.Value.MλMatch<RObjectType>(Tokens._LOCK, this, default(RObjectType));
                            if (!isLock)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var tableLock = c.c.Value;
                                c.c.SyncParent();
                                return CreateTableLock(table, tableLock);
                            }
                        }
                    }
                }
            }

            // Rewinds after any failure of the TABLE LOCK branch, including TABLE followed by a
            // non-LOCK token, so ALL TRIGGERS is tried from the same start position.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var isAll = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default(RObjectType));
                    if (!isAll)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        var all = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            var isTriggers = c.c.Value is not null
                                && c.c.Value.MλMatch<RObjectType>(Tokens._TRIGGERS, this, default(RObjectType));
                            if (!isTriggers)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var triggers = c.c.Value;
                                c.c.SyncParent();
                                return CreateAllTriggers(all, triggers);
                            }
                        }
                    }
                }
            }

            // Rewinds again so the container keyword branch starts from the rule's start.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // An empty fragment ends the rule here with default, before any Save, so there is
                // nothing to roll back.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return default;
                }

                // This Save is paired with the Rollback on the final failure path below.
                c.c.Save();
                var isContainerMap = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(Tokens._CONTAINER_MAP, this, default(RObjectType));
                if (isContainerMap)
                {
                    this.MλMatched(c.c.Value);
                    var value = c.c.Value;
                    c.c.SyncParent();
                    return ToContainerKeyword(value);
                }

                // On a mismatch the same current token falls through to the CONTAINERS_DEFAULT
                // test below, so the two keywords are alternatives for one token, not a sequence.
                this.MλFailed(c.c.Value);
            }
            else
            {
                // When allocation fails, the cursor is restored and its current token is still
                // tested against CONTAINERS_DEFAULT below.
                c.c.Restore();
            }

            var isContainersDefault = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(Tokens._CONTAINERS_DEFAULT, this, default(RObjectType));
            if (isContainersDefault)
            {
                this.MλMatched(c.c.Value);
                var value = c.c.Value;
                c.c.SyncParent();
                return ToContainerKeyword(value);
            }

            // When neither container keyword matched, the saved state is rolled back and the
            // cursor rewound, and default tells the caller nothing matched.
            this.MλFailed(c.c.Value);
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Tries ConstraintClauses, MoveTablePartitionClause, AlterTableProperties and
        /// ColumnClauses in that order, and only when all four fail delegates to the base parser's
        /// AlterTableAction, so these forms take precedence over the base grammar. A result that
        /// ObjectFail reports as a failure is rolled back. A success is synced, committed and
        /// returned at once, so later alternatives are not tried.
        /// </summary>
        protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Saving before the sub-rule's fragment is created lets Rollback undo whatever the
                // sub-rule consumed if it fails.
                c.c.Save();
                var t = ConstraintClauses(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            // Rewinding between alternatives makes each one start at the same token; without it, a
            // failed alternative's partial progress would shift the next attempt.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = MoveTablePartitionClause(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = AlterTableProperties(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = ColumnClauses(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            // Reached only when none of the four alternatives succeeded; the same fragment s is
            // passed on.
            return base.AlterTableAction(in s);
        }

        /// <summary>
        /// Ordered choice among AddConstraint, ModifyConstraint, RenameConstraint and
        /// DropConstraintClause, returning the first non-failing result or null when all four fail.
        /// </summary>
        protected virtual OraConstraintClauses ConstraintClauses(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;

            // Each alternative follows the same steps as in AlterTableAction: Save, parse a
            // created fragment, then Rollback on failure, or Sync, Commit, SyncParent and return
            // on success.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = AddConstraint(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = ModifyConstraint(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = RenameConstraint(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t = DropConstraintClause(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return t;
                }
            }

            c.c.Reset(rootIndex);

            // null signals that no constraint clause matched.
            return null;
        }

        /// <summary>
        /// Matches the ADD keyword followed by AddChoice and builds the node from both; any
        /// failure, including a failing AddChoice, rewinds to the root index and returns null.
        /// </summary>
        protected virtual OraAddConstraint AddConstraint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var isAdd = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._ADD, this, default(RObjectType));
                    if (!isAdd)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token add = c.c.Value;

                        // Saving before AddChoice lets Rollback discard its partial progress; the
                        // final Reset then also rewinds past the ADD token.
                        c.c.Save();
                        var choice = AddChoice(c.c.CreateFragment());
                        if (ObjectFail.MλIsFail(choice))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // A result with neither arm set is not accepted as an ADD clause, and
                            // the rule falls through to the rewind and the null result.
                            if (choice.Value1 is not null || choice.Value2 is not null)
                            {
                                c.c.SyncParent();
                                return CreateAddConstraint(add, choice);
                            }
                        }
                    }
                }
            }

            // Every failure path of this rule ends here, so a matched ADD with no valid follow-up
            // leaves the cursor at the root index.
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses what follows ADD: first an out-of-line reference constraint, otherwise a
        /// comma-separated list of out-of-line constraints that may be wrapped in parentheses. If
        /// the list fails after an opening parenthesis, it is retried without the parenthesis,
        /// starting at that token. For example, ( c1 , c2 ) yields lpar and rpar set, while c1 , c2
        /// yields both null.
        /// </summary>
        private Choice<OraOutOfLineRefConstraint, OraOutofLineConstraintSequence> AddChoice(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;

            // The reference-constraint form is tried first, so it wins whenever
            // OutOfLineRefConstraint succeeds; the constraint list is attempted only after it
            // fails.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var o = OutOfLineRefConstraint(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(o))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return o;
                }
            }

            c.c.Reset(rootIndex);

            // These parts stay null until matched and are passed to
            // CreateOutofLineConstraintSequence even when some are absent.
            Token lpar = null;
            IList<OraColumnOutOfLineConstraint> l = null;
            IList<Token> k = null;
            Token rpar = null;

            // If allocation fails, a sequence node with every part null is returned rather than a
            // failure value.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateOutofLineConstraintSequence(lpar, l, k, rpar);
            }

            rootIndex = c.c.RootIndex;
            c.c.Save();

            // lparSkipped becomes true once the list is parsed without an opening parenthesis,
            // either because the fragment was empty or because the first token was not LPAR; it
            // decides whether a failed list may be retried.
            var lparSkipped = false;
            if (!c.c.MoveNext())
            {
                lparSkipped = true;
            }
            else
            {
                var isLpar = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
                if (isLpar)
                {
                    this.MλMatched(c.c.Value);
                    lpar = c.c.Value;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    // Restore puts the non-LPAR token back so the list parse starts on it.
                    c.c.Restore();
                    lparSkipped = true;
                }
            }

            // Runs at most twice: once after a matched LPAR and, if that list fails, once more
            // without it; a failure without LPAR returns default.
            while (true)
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // The lambda reads lpar when it is called, so the first attempt tells
                // OutOfLineConstraint it is inside parentheses and the retry, after lpar is
                // cleared, tells it it is not. Seq is given COMMA as the separator and bounds of 1
                // and int.MaxValue, and fills l and k by reference.
                var sequenceFailed = NullableFail.MλIsFail(base.Seq<OraColumnOutOfLineConstraint, OraParser>(
                    this,
                    in fragment,
                    (p, s2) => p.OutOfLineConstraint(in s2, lpar != null),
                    SqlTokens._COMMA,
                    ref l,
                    ref k,
                    false,
                    1,
                    int.MaxValue));
                if (!sequenceFailed)
                {
                    break;
                }

                // Undoes the failed list attempt's Save; when there is no LPAR to drop, the second
                // Rollback also undoes the Save made before the LPAR check, and the cursor is
                // rewound.
                c.c.Rollback();
                if (lparSkipped)
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return default;
                }

                // Restore goes back to the state saved before the LPAR check, so the retry starts
                // at that token; clearing lpar keeps both the node and the lambda consistent with
                // no parenthesis.
                c.c.Restore();
                lparSkipped = true;
                lpar = null;
            }

            // Sync and Commit accept the list that succeeded, whichever of the two attempts
            // produced it.
            c.c.Sync();
            c.c.Commit();

            // The token after the list is read tentatively. It is consumed only as RPAR after a
            // matched LPAR and is restored otherwise, so a missing closing parenthesis does not
            // fail the rule and a list without parentheses never consumes the next token.
            c.c.Save();
            if (c.c.MoveNext())
            {
                var rparMatched = false;
                if (lpar != null)
                {
                    var isRpar = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
                    if (isRpar)
                    {
                        this.MλMatched(c.c.Value);
                        rpar = c.c.Value;
                        rparMatched = true;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }

                if (!rparMatched)
                {
                    c.c.Restore();
                }
            }

            c.c.SyncParent();
            return CreateOutofLineConstraintSequence(lpar, l, k, rpar);
        }

        /// <summary>
        /// Matches MODIFY, then a SqlPrimaryKey, SqlConstraintNameDefinition or
        /// OraUniqueWithNameList from PrimaryOrDefinitionOrUnique, then ConstraintState, then an
        /// optional CASCADE. A missing MODIFY, a failing sub-rule or a choice with no arm set
        /// rewinds to the root index and returns null. For example, MODIFY plus a primary key and a
        /// state but no CASCADE yields a node with cascade null.
        /// </summary>
        protected virtual OraModifyConstraintClause ModifyConstraint(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            // These parts start null so that the allocation-failure path below can still build a
            // node from them.
            Token modify = null;
            var choice = default(Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList>);
            OraConstraintState state = null;
            Token cascade = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // An empty fragment fails the rule immediately.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }

                var isModify = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(SqlTokens._MODIFY, this, default(RObjectType));
                if (!isModify)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }

                this.MλMatched(c.c.Value);
                modify = c.c.Value;

                // Saving before the sub-rule lets Rollback discard its partial progress; the Reset
                // that follows also rewinds past MODIFY.
                c.c.Save();
                var m = PrimaryOrDefinitionOrUnique(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(m))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();

                choice = m;
                // A non-failing result with all three arms null is still rejected here.
                if (choice.Value1 is null
                    && choice.Value2 is null
                    && choice.Value3 is null)
                {
                    c.c.Reset(rootIndex);
                    return null;
                }

                c.c.Save();
                var n = ConstraintState(c.c.CreateFragment());
                if (ObjectFail.MλIsFail(n))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();

                state = n;

                // CASCADE is probed after a Save; a non-matching token is restored so it remains
                // for whatever parses next.
                c.c.Save();
                if (c.c.MoveNext())
                {
                    var isCascade = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._CASCADE, this, default(RObjectType));
                    if (isCascade)
                    {
                        this.MλMatched(c.c.Value);
                        cascade = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                    }
                }
            }
            else
            {
                // When allocation fails, every part is still null, and CreateModifyConstraint is
                // called with them instead of returning null.
                c.c.Restore();
            }

            c.c.SyncParent();
            // Reached after a complete MODIFY clause, with or without CASCADE, or after the
            // allocation-failure path.
            return CreateModifyConstraint(modify, choice, state, cascade);
        }
    }
}
