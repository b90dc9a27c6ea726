/*
 * Extends SqlParser with grammar rules for rollback targets (TO [SAVEPOINT] name, or FORCE
 * followed by a literal), an IS [NOT] EMPTY predicate, XML table column definitions, and name@link
 * references. Every rule follows the same pattern: it allocates a cursor over the incoming
 * fragment and remembers the start index. Before each sub-rule it saves a checkpoint and hands
 * that sub-rule a fragment created at the current cursor. A failed sub-rule is followed by
 * Rollback, and a successful one by Sync and Commit. A rule that succeeds calls SyncParent and
 * builds its node through a Create… factory; one that fails calls Reset(start) and returns null,
 * default, or the base-class rule's result. Optional parts use bit 1U of a local flags word so
 * that a failed later step can restore the checkpoint and retry once without the optional part.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    using System.Collections.Generic;

    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses TO, an optional SAVEPOINT keyword and a savepoint name. savepointToken is null in
        /// the node when SAVEPOINT was not kept. A missing or mismatched TO resets the cursor and
        /// returns null.
        /// </summary>
        protected override SqlSavepointClause SavepointClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            uint flags;

            flags = 0U;
            int start;

            start = 0;
            Token toToken;

            toToken = null;
            Token savepointToken;

            savepointToken = null;
            SqlName name, savepointName;

            name = null;
            savepointName = null;
            Token savedSavepointToken;

            // Holds the SAVEPOINT token as it was before the optional keyword was tried, so the
            // retry path in E1 can put it back.
            savedSavepointToken = savepointToken;
            if (!s.MλAlloc(ref cursor))
                goto E1;
            start = cursor.c.RootIndex;
            {
                if (!cursor.c.MoveNext())
                    goto E2;
                if (cursor.c.Value == null
                 || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto E2;
                }

                this.MλMatched(cursor.c.Value);
                toToken = cursor.c.Value;
                // Checkpoint right after TO. If the optional SAVEPOINT later has to be dropped, E1
                // restores to this point.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // No token follows TO, so there is no SAVEPOINT keyword to undo. Setting the
                    // bit stops E1 from retrying, and the name attempt in E0 then decides the
                    // result.
                    flags |= 1U;
                    goto E0;
                }

                // Clears bit 1U, which leaves one retry without SAVEPOINT available if something
                // later fails.
                flags &= 4294967294U;
                savedSavepointToken = savepointToken;
                if (cursor.c.Value == null
                 || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SAVEPOINT, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    // The token after TO is not SAVEPOINT. E1 restores the checkpoint with the bit
                    // still clear, then parses the name from that same token.
                    goto E1;
                }

                this.MλMatched(cursor.c.Value);
                savepointToken = cursor.c.Value;
            }

        E0:
            {
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    name = _.Name(ref fragment);
                }

                // A failed name here can mean the SAVEPOINT token was the only word left after TO,
                // for example "TO SAVEPOINT" with nothing after it. E1 then retries Name starting
                // at that token.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name))
                {
                    cursor.c.Rollback();
                    goto E1;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                savepointName = name;
                goto E3;
            }

        E1:
            {
                // The bit is clear only while a retry without SAVEPOINT is still available. The
                // code restores the post-TO checkpoint, marks the retry as used, drops
                // savepointToken and tries Name again. A second failure falls through to Rollback
                // and Reset, and the method returns null.
                if ((flags & 1U) == 0U)
                {
                    cursor.c.Restore();
                    flags |= 1U;
                    savepointToken = savedSavepointToken;
                    goto E0;
                }

                cursor.c.Rollback();
            }

        E2:
            {
                // Returns the cursor to the index recorded at allocation, so the caller sees no
                // tokens consumed.
                cursor.c.Reset(start);
                goto E4;
            }

        E3:
            {
                cursor.c.SyncParent();
                // savepointToken is null when the name followed TO directly, and holds the matched
                // keyword when SAVEPOINT was kept.
                return CreateSavepointClause(toToken, savepointToken, savepointName);
            }

        E4:
            return null;
        }

        /// <summary>
        /// Parses FORCE followed by a required literal. A missing FORCE, a missing token or a
        /// failed Literal all reach the Reset below, and the method returns null.
        /// </summary>
        protected virtual OraForceString ForceString(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            Token forceToken;

            forceToken = null;
            SqlLiteral literal, forceLiteral;

            literal = null;
            forceLiteral = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null
                     || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FORCE, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        forceToken = cursor.c.Value;
                        {
                            {
                                cursor.c.Save();
                                {
                                    OraParser _ = this;

                                    Fragment<Token> fragment;

                                    fragment = cursor.c.CreateFragment();
                                    literal = _.Literal(ref fragment);
                                }

                                // If Literal fails after FORCE has matched, the whole rule fails;
                                // no node is built from FORCE alone.
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlLiteral>(literal))
                                {
                                    cursor.c.Rollback();
                                }

                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    forceLiteral = literal;
                                    goto E1;
                                }
                            }
                        }
                    }
                }
            }

            // The shared failure exit for every path above that did not jump to E1.
            cursor.c.Reset(start);
            goto E2;

        E1:
            {
                cursor.c.SyncParent();
                return CreateForceString(forceToken, forceLiteral);
            }

        E2:
            return null;
        }

        /// <summary>
        /// Tries this parser's FORCE-literal form before the inherited rollback options. Only when
        /// ForceString fails does the base rule run.
        /// </summary>
        protected override ISqlRollbackOption RollbackOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            OraForceString forceString, result;

            forceString = null;
            result = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                {
                    cursor.c.Save();
                    {
                        OraParser _ = this;

                        Fragment<Token> fragment;

                        fragment = cursor.c.CreateFragment();
                        forceString = _.ForceString(fragment);
                    }

                    // On failure the checkpoint is rolled back and the cursor is reset to start,
                    // so the base rule sees the fragment untouched.
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraForceString>(forceString))
                    {
                        cursor.c.Rollback();
                    }

                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        result = forceString;
                        goto E1;
                    }
                }
            }

            cursor.c.Reset(start);
            goto E2;

        E1:
            {
                cursor.c.SyncParent();
                return result;
            }

        // Passes the original fragment s, so the base rule parses from the same position this
        // method started at.
        E2:
            return base.RollbackOption(in s);
        }

        /// <summary>
        /// Ordered choice: the TO…savepoint clause is tried first, then FORCE-literal. The result
        /// is a Choice with at most one side set, or default when both fail.
        /// </summary>
        protected virtual Choice<SqlSavepointClause, OraForceString> SavepointOrForceStringChoice(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            SqlSavepointClause savepoint, savepointResult;

            savepoint = null;
            savepointResult = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    savepoint = _.SavepointClause(fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlSavepointClause>(savepoint))
                {
                    cursor.c.Rollback();
                }

                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    savepointResult = savepoint;
                    goto E1;
                }
            }

            cursor.c.Reset(start);
            goto E3;

        E1:
            {
                cursor.c.SyncParent();
                // The savepoint clause is returned as the Choice; the ForceString side stays
                // unset.
                return savepointResult;
            }

        E3:
            {
                OraForceString forceString, forceResult;

                forceString = null;
                forceResult = null;
                // The second alternative allocates the cursor from s again, because the first
                // attempt ended with Reset(start).
                if (s.MλAlloc(ref cursor))
                {
                    start = cursor.c.RootIndex;
                    cursor.c.Save();
                    {
                        OraParser _ = this;

                        Fragment<Token> fragment;

                        fragment = cursor.c.CreateFragment();
                        forceString = _.ForceString(fragment);
                    }

                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraForceString>(forceString))
                    {
                        cursor.c.Rollback();
                    }

                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        forceResult = forceString;
                        goto E5;
                    }
                }

                cursor.c.Reset(start);
                goto E2;

            E5:
                {
                    cursor.c.SyncParent();
                    return forceResult;
                }

            // Neither alternative matched, so the result is the default Choice.
            E2:
                return default;
            }
        }

        /// <summary>
        /// Wraps the choice between a savepoint clause and FORCE-literal in one node. It returns
        /// null when neither alternative matched.
        /// </summary>
        protected virtual OraSavepointClauseOrForceString SavepointOrForceString(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            Choice<SqlSavepointClause, OraForceString> result, choice;

            choice = default;
            result = default;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    choice = _.SavepointOrForceStringChoice(fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Choice<SqlSavepointClause, OraForceString>>(choice))
                {
                    cursor.c.Rollback();
                }

                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = choice;
                    // The choice method returns a default Choice rather than failing when both
                    // alternatives miss. This check sends that case to the Reset and null path
                    // even when MλIsFail accepted the value.
                    if (result.Value1 != null || result.Value2 != null)
                        goto E1;
                }
            }

            cursor.c.Reset(start);
            goto E2;

        E1:
            {
                cursor.c.SyncParent();
                return CreateSavepointOrForceString(result);
            }

        E2:
            return null;
        }

        /// <summary>
        /// Tries IS [NOT] EMPTY on the already-parsed left operand l first. Only if that fails is
        /// the inherited right-hand predicate parsing used, from the original fragment.
        /// </summary>
        protected override SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            OraIsEmptyPredicate predicate, result;

            predicate = null;
            result = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    OraParser _ = this;

                    SqlExpr left;

                    left = l;
                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    // l is passed through unchanged, so the resulting predicate node carries the
                    // same left-operand object.
                    predicate = _.IsEmptyPredicate(left, fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraIsEmptyPredicate>(predicate))
                {
                    cursor.c.Rollback();
                }

                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = predicate;
                    goto E1;
                }
            }

            cursor.c.Reset(start);
            goto E2;

        E1:
            {
                cursor.c.SyncParent();
                return result;
            }

        E2:
            return base.PredicateRightValues(l, in s);
        }

        /// <summary>
        /// Parses IS, an optional NOT, and EMPTY after the left operand l. "IS NOT EMPTY" fills all
        /// three tokens. For "IS EMPTY", the NOT test fails on EMPTY, so the cursor is restored
        /// after IS and EMPTY matches there, leaving notToken null. For "IS NULL", NOT fails, the
        /// retry fails on NULL, and the method resets and returns null.
        /// </summary>
        protected virtual OraIsEmptyPredicate IsEmptyPredicate(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            uint flags;

            flags = 0U;
            int start;

            start = 0;
            Token isToken;

            isToken = null;
            Token notToken;

            notToken = null;
            Token emptyToken;

            emptyToken = null;
            Token savedNotToken;

            savedNotToken = notToken;
            if (!s.MλAlloc(ref cursor))
                goto E0;
            start = cursor.c.RootIndex;
            {
                if (!cursor.c.MoveNext())
                    goto E1;
                if (cursor.c.Value == null
                 || !cursor.c.Value.MλMatch<RObjectType>(Tokens._IS, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto E1;
                }

                this.MλMatched(cursor.c.Value);
                isToken = cursor.c.Value;
                // Checkpoint after IS. E0 restores to it when the optional NOT has to be skipped.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // Nothing follows IS. The bit is set so no retry happens; the EMPTY read in E2
                    // then fails and the rule returns null.
                    flags |= 1U;
                    goto E2;
                }

                // Clears bit 1U so that one retry without NOT is still available.
                flags &= 4294967294U;
                savedNotToken = notToken;
                if (cursor.c.Value == null
                 || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto E0;
                }

                this.MλMatched(cursor.c.Value);
                notToken = cursor.c.Value;
            }

        E2:
            {
                // EMPTY is required. When it is missing or does not match, control falls into E0,
                // which either retries without NOT or gives up.
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null
                     || !cursor.c.Value.MλMatch<RObjectType>(Tokens._EMPTY, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        emptyToken = cursor.c.Value;
                        goto E3;
                    }
                }
            }

        E0:
            {
                // First failure with the bit clear: the code restores to just after IS, forgets
                // NOT and reads EMPTY at that token. A second failure rolls back and resets, and
                // the method returns null.
                if ((flags & 1U) == 0U)
                {
                    cursor.c.Restore();
                    flags |= 1U;
                    notToken = savedNotToken;
                    goto E2;
                }

                cursor.c.Rollback();
            }

        E1:
            {
                cursor.c.Reset(start);
                goto E5;
            }

        E3:
            {
                cursor.c.SyncParent();
                // notToken is null when NOT was absent or was dropped during the retry.
                return CreateIsEmptyPredicate(l, isToken, notToken, emptyToken);
            }

        E5:
            return null;
        }

        /// <summary>
        /// Parses a required XML table column definition, an optional returning-sequence-by-ref
        /// part, and zero or more column options. Only a failed column definition makes the method
        /// return null.
        /// </summary>
        protected override SqlXmlRegularColumnDefinition XmlRegularColumnDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            uint flags;

            flags = 0U;
            int start;

            start = 0;
            SqlColumnDefinition column, columnDefinition;

            column = null;
            columnDefinition = null;
            OraReturningSequenceByRef returning, returningSequence;

            returning = null;
            returningSequence = null;
            SqlXmlRegularColumnDefinitionOption option;

            option = null;
            IList<SqlXmlRegularColumnDefinitionOption> options;

            options = null;
            int optionCount;

            optionCount = 0;
            OraReturningSequenceByRef savedReturningSequence;

            savedReturningSequence = returningSequence;
            if (!s.MλAlloc(ref cursor))
                goto E0;
            start = cursor.c.RootIndex;
            cursor.c.Save();
            {
                OraParser _ = this;

                Fragment<Token> fragment;

                fragment = cursor.c.CreateFragment();
                column = _.XmlTableColumnDefinition(fragment);
            }

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlColumnDefinition>(column))
            {
                cursor.c.Rollback();
                goto E1;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            columnDefinition = column;
            // Two checkpoints are saved. The inner one is rolled back when ReturningSequenceByRef
            // fails, and E0 then restores to the outer one before the options are parsed.
            cursor.c.Save();
            flags &= 4294967294U;
            savedReturningSequence = returningSequence;
            cursor.c.Save();
            {
                OraParser _ = this;

                Fragment<Token> fragment;

                fragment = cursor.c.CreateFragment();
                returning = _.ReturningSequenceByRef(fragment);
            }

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraReturningSequenceByRef>(returning))
            {
                cursor.c.Rollback();
                // E0 sees the bit clear, sets it, restores, resets returningSequence to its saved
                // null and continues with the options. A missing returning part therefore never
                // fails the rule.
                goto E0;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            returningSequence = returning;
        E4:
            {
                // Records how many options are bound before the loop starts, which is zero on
                // first entry because options is still null.
                optionCount = options == null ? 0 : options.Count;
            }

        // Repeats until XmlRegularColumnDefinitionOption fails. Each success appends through
        // AddBinding and updates optionCount, so "a b c" with three options leaves options.Count
        // at 3 and optionCount at 3.
        E5:
            {
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    option = _.XmlRegularColumnDefinitionOption(ref fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlXmlRegularColumnDefinitionOption>(option))
                {
                    cursor.c.Rollback();
                    goto E6;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                // options is passed by ref, so AddBinding may create the list on the first added
                // option.
                MatcherOps.AddBinding<SqlXmlRegularColumnDefinitionOption, SqlXmlRegularColumnDefinitionOption>(ref options, option);
                optionCount = options == null ? 0 : options.Count;
                goto E5;

            // Cuts options back to the count recorded after the last successful option before the
            // node is built.
            E6:
                MatcherOps.SetLength<SqlXmlRegularColumnDefinitionOption>(options, optionCount);
                goto E7;
            }

        E0:
            {
                if ((flags & 1U) == 0U)
                {
                    flags |= 1U;
                    cursor.c.Restore();
                    returningSequence = savedReturningSequence;
                    goto E4;
                }

                cursor.c.Rollback();
                goto E1;
            }

        E7:
            {
                cursor.c.SyncParent();
                // options can be null when no option was parsed, and returningSequence is null
                // when that part was skipped.
                return CreateXmlRegularColumnDefinition(columnDefinition, returningSequence, options);
            }

        E8:
            goto E9;
        E1:
            {
                cursor.c.Reset(start);
                goto E8;
            }

        E9:
            return null;
        }

        /// <summary>
        /// Parses a column name, an optional data type, and then requires PATH as the next token;
        /// no MoveNext consumes PATH here. If the name fails, or PATH does not follow even after
        /// the type is dropped, the cursor is reset and ColumnDefinition(in s, false) parses from
        /// the original fragment instead.
        /// </summary>
        protected virtual SqlColumnDefinition XmlTableColumnDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            uint flags;

            flags = 0U;
            int sliceStart;

            sliceStart = 0;
            int start;

            start = 0;
            SqlName name, columnName;

            name = null;
            columnName = null;
            Slice<Token> slice;

            slice = default;
            SqlDataType type, dataType;

            type = null;
            dataType = null;
            Token next;

            next = null;
            SqlDataType savedDataType;

            savedDataType = dataType;
            if (!s.MλAlloc(ref cursor))
                goto E0;
            start = cursor.c.RootIndex;
            cursor.c.Save();
            {
                OraParser _ = this;

                Fragment<Token> fragment;

                fragment = cursor.c.CreateFragment();
                name = _.Name(ref fragment);
            }

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name))
            {
                cursor.c.Rollback();
                goto E1;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            columnName = name;
            // The slice starts one past the root index reached after the name, which is the first
            // token after the name.
            sliceStart = cursor.c.RootIndex + 1;
            cursor.c.Save();
            flags &= 4294967294U;
            savedDataType = dataType;
            // The outer checkpoint lets E0 return to just after the name if the type is parsed but
            // PATH does not follow it.
            cursor.c.Save();
            {
                OraParser _ = this;

                Fragment<Token> fragment;

                fragment = cursor.c.CreateFragment();
                type = _.Type(ref fragment);
            }

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(type))
            {
                cursor.c.Rollback();
                goto E0;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            dataType = type;
        E4:
            {
                cursor.c.CreateSlice(sliceStart, ref slice);
            }

            // Looks at the token one position after the cursor. Only PATH leads to E2; any other
            // token, or no token, falls through to E0.
            if (MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref next))
            {
                if (next == null
                 || !next.MλMatch<RObjectType>(Tokens._PATH, this, default(RObjectType)))
                {
                    this.MλFailed(next);
                }

                else
                {
                    this.MλMatched(next);
                    goto E2;
                }
            }

        E0:
            {
                // If the bit is clear, a type was tried, so the code restores to just after the
                // name, drops dataType and checks for PATH again. For "col PATH …" where Type
                // fails, PATH is found on this second check with a null type.
                if ((flags & 1U) == 0U)
                {
                    flags |= 1U;
                    cursor.c.Restore();
                    dataType = savedDataType;
                    goto E4;
                }

                cursor.c.Rollback();
                goto E1;
            }

        E2:
            {
                cursor.c.SyncParent();
                // The third argument is always null on this path.
                return CreateColumnDefinition(columnName, dataType, null);
            }

        E3:
            goto E5;
        E1:
            {
                cursor.c.Reset(start);
                goto E3;
            }

        // The fallback gets the untouched fragment s, because the cursor was reset to start before
        // reaching here.
        E5:
            return ColumnDefinition(in s, false);
        }

        /// <summary>
        /// Parses a dotted-at chain of names. The first alternative, name '@' AtDbLinkName,
        /// recurses on the rest; when it fails, the second alternative, name '@' name, is tried
        /// from the start. For "a@b@c" the innermost call on "c" fails both ways, "b@c" matches the
        /// second form, and the outer result is a node of a, @ and the node for b@c. A single name
        /// with no '@' returns null.
        /// </summary>
        protected OraAtDbLinkName AtDbLinkName(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            SqlName name, linkName;

            name = null;
            linkName = null;
            Token atToken;

            atToken = null;
            OraAtDbLinkName link, linkTarget;

            link = null;
            linkTarget = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    // Both alternatives pass ReservedFunctionNames to Name when reading the name
                    // part.
                    name = _.Name(ref fragment, ReservedFunctionNames);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name))
                {
                    cursor.c.Rollback();
                    goto E0;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                linkName = name;
                if (!cursor.c.MoveNext())
                    goto E0;
                if (cursor.c.Value == null
                 || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ARROBA, this, default(RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    goto E0;
                }

                this.MλMatched(cursor.c.Value);
                atToken = cursor.c.Value;
                cursor.c.Save();
                {
                    OraParser _ = this;

                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    // The recursion only happens after a name and '@' have been matched, so each
                    // nested call starts further along the tokens.
                    link = _.AtDbLinkName(fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraAtDbLinkName>(link))
                {
                    cursor.c.Rollback();
                    goto E0;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                linkTarget = link;
                goto E1;
            }

        E0:
            {
                cursor.c.Reset(start);
                goto E2;
            }

        E1:
            {
                cursor.c.SyncParent();
                return CreateAtDbLinkName(linkName, atToken, linkTarget);
            }

        // Reached after the first alternative was reset. The cursor is allocated from s again and
        // tries name '@' name with no further nesting.
        E2:
            {
                SqlName ownerName, owner;

                ownerName = null;
                owner = null;
                Token atSign;

                atSign = null;
                SqlName dbLinkName, dbLink;

                dbLinkName = null;
                dbLink = null;
                if (s.MλAlloc(ref cursor))
                {
                    start = cursor.c.RootIndex;
                    cursor.c.Save();
                    {
                        OraParser _ = this;

                        Fragment<Token> fragment;

                        fragment = cursor.c.CreateFragment();
                        ownerName = _.Name(ref fragment, ReservedFunctionNames);
                    }

                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(ownerName))
                    {
                        cursor.c.Rollback();
                        goto E3;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    owner = ownerName;
                    if (!cursor.c.MoveNext())
                        goto E3;
                    if (cursor.c.Value == null
                     || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ARROBA, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        goto E3;
                    }

                    this.MλMatched(cursor.c.Value);
                    atSign = cursor.c.Value;
                    cursor.c.Save();
                    {
                        OraParser _ = this;

                        Fragment<Token> fragment;

                        fragment = cursor.c.CreateFragment();
                        dbLinkName = _.Name(ref fragment, ReservedFunctionNames);
                    }

                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(dbLinkName))
                    {
                        cursor.c.Rollback();
                        goto E3;
                    }

                    cursor.c.Sync();
                    cursor.c.Commit();
                    dbLink = dbLinkName;
                    goto E4;
                }

            E3:
                {
                    cursor.c.Reset(start);
                    goto E5;
                }

            E4:
                {
                    cursor.c.SyncParent();
                    // This overload receives a plain name as its link part, while the first
                    // alternative passes a nested OraAtDbLinkName.
                    return CreateAtDbLinkName(owner, atSign, dbLink);
                }

            E5:
                return null;
            }
        }

        /// <summary>
        /// Wraps a successful AtDbLinkName result in an expression node. It returns null when no
        /// name@link form matches.
        /// </summary>
        protected OraAtDbLinkNameExpr AtDbLinkNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;

            cursor = default(CursorForFragment<Token>);
            int start;

            start = 0;
            OraAtDbLinkName link, result;

            link = null;
            result = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    Fragment<Token> fragment;

                    fragment = cursor.c.CreateFragment();
                    link = this.AtDbLinkName(in fragment);
                }

                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraAtDbLinkName>(link))
                {
                    cursor.c.Rollback();
                    goto E0;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                result = link;
                goto E1;
            }

        E0:
            {
                cursor.c.Reset(start);
                goto E2;
            }

        E1:
            {
                cursor.c.SyncParent();
                // result is the node that AtDbLinkName built, passed on unchanged.
                return CreateAtDbLinkNameExpr(result);
            }

        E2:
            return null;
        }
    }
}
