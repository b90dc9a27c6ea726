/*
 * Parses several SQL table DDL clauses from token fragments: a tablespace-or-LOB-parameters
 * choice, a flashback archive clause, row movement, an enable/disable constraint clause and a
 * usage queue clause. Each parser allocates a cursor over its fragment, records the root index as
 * its start, and walks tokens with MoveNext, reporting every keyword test through MλMatched or
 * MλFailed. Sub-clauses are parsed on nested fragments created at a Save point, then either rolled
 * back or synced and committed into the cursor. A successful parse calls SyncParent before
 * building its node with a Create factory. A failed parse rolls back, resets to the start and
 * returns null or a default Choice, so the caller can try something else.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Tries TablespaceClause first and LobParameters second, each on a fresh fragment taken from
    /// the same start, and returns the first that does not fail, wrapped in the Choice. When both
    /// fail it returns the default Choice, which callers must read as no match.
    /// </summary>
    protected virtual Choice<OraTablespaceClause, OraLobParameters> TableSpaceLobParameters(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // This Save is the checkpoint that Rollback returns to if the nested tablespace parse
            // fails.
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            OraTablespaceClause? tablespace = TablespaceClause(in fragment);
            if (MλIsFail<OraTablespaceClause>(tablespace))
            {
                cursor.c.Rollback();
            }
            else
            {
                // Sync, Commit and SyncParent carry the position reached by the nested parse up to
                // the caller's fragment. Without them the caller would read the tablespace tokens
                // again.
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return (Choice<OraTablespaceClause, OraLobParameters>)tablespace;
            }
        }
        // Rewinds to the start so the LOB attempt reads the same tokens the tablespace attempt
        // read.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            OraLobParameters? lobParameters = LobParameters(in fragment);
            if (MλIsFail<OraLobParameters>(lobParameters))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return (Choice<OraTablespaceClause, OraLobParameters>)lobParameters;
            }
        }
        cursor.c.Reset(start);

        return default;
    }


    /// <summary>
    /// Matches an optional NO, then FLASHBACK ARCHIVE, then an optional name. The loop makes at
    /// most two passes: the first tries to match NO, the second starts again from the saved start
    /// without it.
    /// </summary>
    protected virtual OraFlashbackArchiveClause? FlashbackArchiveClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token? no = null;
        Token? flashback = null;
        Token? archive = null;
        SqlName? name = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateFlashbackArchiveClause(no, flashback, archive, name);
        }

        start = cursor.c.RootIndex;
        cursor.c.Save();
        // Becomes true once the NO alternative has been tried. It is also how the loop knows a
        // second pass has already run.
        bool noTried = false;
        while (true)
        {
            bool noFailed = false;
            if (!noTried)
            {
                if (!cursor.c.MoveNext())
                {
                    // With no token left, NO counts as tried. The FLASHBACK read below then finds
                    // nothing, and the loop ends.
                    noTried = true;
                }
                else if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._NO, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    // A first token other than NO skips the FLASHBACK test on this pass. The
                    // second pass then rereads that token as FLASHBACK. For FLASHBACK ARCHIVE fa,
                    // the first pass fails on NO, Restore rewinds, and the second pass matches
                    // FLASHBACK, ARCHIVE and the name fa, with no left null.
                    noFailed = true;
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    no = cursor.c.Value;
                }
            }

            if (!noFailed && cursor.c.MoveNext())
            {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FLASHBACK, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    flashback = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ARCHIVE, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            archive = cursor.c.Value;

                            // The name is optional. The outer Save and the kept previous value let
                            // a failed name parse leave the cursor just after ARCHIVE and the name
                            // unchanged.
                            cursor.c.Save();
                            SqlName? previousName = name;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            SqlName? parsedName = Name(ref fragment);
                            if (MλIsFail<SqlName>(parsedName))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                name = previousName;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name = parsedName;
                            }

                            cursor.c.SyncParent();
                            // Reaching ARCHIVE is enough to succeed, so NO FLASHBACK ARCHIVE with
                            // nothing after it yields a clause whose name is null.
                            return CreateFlashbackArchiveClause(no, flashback, archive, name);
                        }
                    }
                }
            }

            if (noTried)
            {
                break;
            }
            // Rewinds to the saved start for the second pass. It also clears a NO kept from the
            // first pass, so a failed NO FLASHBACK prefix cannot leak into the result.
            cursor.c.Restore();
            noTried = true;
            no = null;
        }

        // Both passes failed. Nothing is consumed, and null tells the caller the clause is absent.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }


    /// <summary>
    /// Matches ENABLE ROW MOVEMENT or DISABLE ROW MOVEMENT. ENABLE is tried first, and DISABLE is
    /// tested against the same first token only after the ENABLE path fails.
    /// </summary>
    protected virtual OraRowMovementClause? RowMovementClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token? keyword = null;
        Token? row = null;
        Token? movement = null;
        bool keywordMatched = false;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            // An empty fragment fails at once, before any checkpoint is saved.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }

            // Saves the position on the first token, which Restore returns to before the DISABLE
            // test.
            cursor.c.Save();
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ENABLE, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                keywordMatched = true;
            }
        }
        else
        {
            cursor.c.Restore();
        }

        bool disableTried = false;
        while (true)
        {
            if (keywordMatched)
            {
                // The keyword is whichever of ENABLE or DISABLE made keywordMatched true. The
                // current token is still that keyword when this line runs.
                keyword = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ROW, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        row = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._MOVEMENT, this, default(RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                movement = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateRowMovementClause(keyword, row, movement);
                            }
                        }
                    }
                }
                // ENABLE or DISABLE matched but ROW or MOVEMENT did not. Rewinding puts the first
                // token back as the current value for the DISABLE test below.
                cursor.c.Restore();
            }

            if (disableTried)
            {
                break;
            }
            disableTried = true;
            // For DISABLE ROW MOVEMENT, ENABLE fails, so the loop comes straight here. DISABLE
            // matches, and the next pass reads ROW and MOVEMENT and returns.
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._DISABLE, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                break;
            }
            MλMatched(cursor.c.Value);
            keywordMatched = true;
        }

        // Neither keyword led to a full match, so the cursor is rolled back to the start and null
        // is returned.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    protected virtual OraAttributeClusteringClause? AttributeClustering(in Fragment<Token> s)
    {
        return null;
    }

    /// <summary>
    /// Matches ENABLE or DISABLE, an optional VALIDATE or NOVALIDATE, and a constraint from
    /// PrimaryOrDefinitionOrUnique. The constraint may be followed by an optional using-index
    /// clause, an optional exceptions clause and an optional CASCADE. ENABLE is tried before
    /// DISABLE, and for each keyword the validation choices are tried in order: VALIDATE, then
    /// NOVALIDATE, then none.
    /// </summary>
    protected virtual OraEnableDisableClause? EnableDisableClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token? keyword = null;
        Token? validate = null;
        Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> constraint = default;
        OraUsingIndexClause? usingIndex = null;
        OraExceptionsClause? exceptions = null;
        Token? cascade = null;
        // Holds the validate value from before this keyword's attempt, so the no-validation try
        // can undo a VALIDATE or NOVALIDATE match.
        Token? previousValidate = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateEnableDisableClause(keyword, validate, constraint, usingIndex, exceptions, cascade);
        }

        start = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(start);
            return null;
        }

        cursor.c.Save();
        bool keywordMatched = false;
        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ENABLE, this, default(RObjectType)))
        {
            MλFailed(cursor.c.Value);
        }
        else
        {
            MλMatched(cursor.c.Value);
            keywordMatched = true;
        }

        bool disableTried = false;
        while (true)
        {
            if (keywordMatched)
            {
                keyword = cursor.c.Value;
                cursor.c.Save();
                bool noneTried;
                bool novalidateTried = false;
                bool tryConstraint;
                // With no token after the keyword, the validation step counts as already absent,
                // and only the bare constraint is tried.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    noneTried = true;
                    tryConstraint = true;
                }
                else
                {
                    noneTried = false;
                    previousValidate = validate;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._VALIDATE, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        // The token is not VALIDATE, so the constraint is skipped on this round.
                        // The loop below goes straight to testing that token as NOVALIDATE.
                        tryConstraint = false;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        validate = cursor.c.Value;
                        tryConstraint = true;
                    }
                }

                while (true)
                {
                    if (tryConstraint)
                    {
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> parsedConstraint = PrimaryOrDefinitionOrUnique(in fragment);
                        bool constraintParsed;
                        if (MλIsFail<Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList>>(parsedConstraint))
                        {
                            cursor.c.Rollback();
                            constraintParsed = false;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            constraint = parsedConstraint;
                            // A parse that does not fail but fills none of the three alternatives
                            // counts as no constraint. An empty Choice therefore never produces a
                            // clause.
                            constraintParsed = !(constraint.Value1 is null && constraint.Value2 is null && constraint.Value3 is null);
                        }

                        // Once a constraint is found the clause will succeed. The following parts
                        // only add to it, and each restores the cursor and its old value when
                        // absent.
                        if (constraintParsed)
                        {
                            cursor.c.Save();
                            OraUsingIndexClause? previousUsingIndex = usingIndex;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            OraUsingIndexClause? parsedUsingIndex = UsingIndexClause(in fragment);
                            if (MλIsFail<OraUsingIndexClause>(parsedUsingIndex))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                usingIndex = previousUsingIndex;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                usingIndex = parsedUsingIndex;
                            }

                            cursor.c.Save();
                            OraExceptionsClause? previousExceptions = exceptions;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            OraExceptionsClause? parsedExceptions = ExceptionsClause(in fragment);
                            if (MλIsFail<OraExceptionsClause>(parsedExceptions))
                            {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                                exceptions = previousExceptions;
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                exceptions = parsedExceptions;
                            }

                            cursor.c.Save();
                            // CASCADE is optional. A non-matching token is handed back by Restore,
                            // so it stays for the caller to read.
                            if (cursor.c.MoveNext())
                            {
                                Token? previousCascade = cascade;
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._CASCADE, this, default(RObjectType)))
                                {
                                    MλFailed(cursor.c.Value);
                                    cursor.c.Restore();
                                    cascade = previousCascade;
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    cascade = cursor.c.Value;
                                }
                            }

                            cursor.c.SyncParent();
                            return CreateEnableDisableClause(keyword, validate, constraint, usingIndex, exceptions, cascade);
                        }

                        // The no-validation round was the last choice. If the constraint fails
                        // there, this keyword has no parse left.
                        if (noneTried)
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Restore();
                    }

                    if (!novalidateTried)
                    {
                        novalidateTried = true;
                        // NOVALIDATE matched, so the loop continues and tries the constraint after
                        // it.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOVALIDATE, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            validate = cursor.c.Value;
                            tryConstraint = true;
                            continue;
                        }
                        MλFailed(cursor.c.Value);
                    }

                    if (noneTried)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    // Last round for this keyword: rewind, drop any validation keyword matched
                    // earlier, and try the constraint with no validation keyword.
                    noneTried = true;
                    cursor.c.Restore();
                    validate = previousValidate;
                    tryConstraint = true;
                }

                // Every choice under this keyword failed. Rewinding lets the DISABLE test below
                // see the first token again.
                cursor.c.Restore();
            }

            if (disableTried)
            {
                break;
            }
            disableTried = true;
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._DISABLE, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                break;
            }
            MλMatched(cursor.c.Value);
            keywordMatched = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    protected virtual OraForExchangeOrSubquery? ForExchangeOrSubquery(in Fragment<Token> s)
    {
        return null;
    }

    /// <summary>
    /// Matches a required USAGE, an optional QUEUE and an optional name. Once USAGE matches, a
    /// clause is always returned, even if the other parts are null.
    /// </summary>
    protected virtual OraUsageQueue? UsageQueue(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int start = 0;
        Token? usage = null;
        Token? queue = null;
        SqlName? name = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateUsageQueue(usage, queue, name);
        }

        start = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(start);
            return null;
        }

        // Without a leading USAGE nothing is consumed, and null is returned.
        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._USAGE, this, default(RObjectType)))
        {
            MλFailed(cursor.c.Value);
            cursor.c.Reset(start);
            return null;
        }
        MλMatched(cursor.c.Value);
        usage = cursor.c.Value;

        // The Save lets a non-QUEUE token be handed back. For USAGE q1, QUEUE fails on q1, Restore
        // rewinds, and q1 is offered to the name parser.
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            Token? previousQueue = queue;
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(SqlTokens._QUEUE, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Restore();
                queue = previousQueue;
            }
            else
            {
                MλMatched(cursor.c.Value);
                queue = cursor.c.Value;
            }
        }

        cursor.c.Save();
        SqlName? previousName = name;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        // The name is parsed with UsageQueueNamesValidation passed in. A failed parse restores the
        // cursor to just after USAGE or QUEUE and keeps the name null.
        SqlName? parsedName = Name(ref fragment, UsageQueueNamesValidation);
        if (MλIsFail<SqlName>(parsedName))
        {
            cursor.c.Rollback();
            cursor.c.Restore();
            name = previousName;
        }
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            name = parsedName;
        }

        cursor.c.SyncParent();
        return CreateUsageQueue(usage, queue, name);
    }
}
