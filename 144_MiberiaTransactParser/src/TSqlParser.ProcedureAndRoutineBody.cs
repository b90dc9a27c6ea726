/*
 * Parses the head and body of a T-SQL CREATE or ALTER PROCEDURE statement by recursive descent
 * with backtracking over a token cursor. CreateProcedure drives the whole statement. It calls
 * ProcedureStart, Name, an optional ";" integer group number, ParameterList, any routine
 * characteristics and RoutineBody. RoutineBody then calls RoutineBodyContinuation, which tries a
 * BEGIN ATOMIC block (through AtomicBlock), an EXTERNAL NAME clause (through ExternalName) or a
 * run of statements. Each production allocates a cursor from its fragment and records the
 * RootIndex it started at. It brackets each sub-parse with Save and then either Rollback, or Sync
 * plus Commit, and on failure mostly resets to that index and returns null. Small bit masks named
 * tried record which alternatives have been attempted, so each retry runs once.
 */
using System.Collections.Generic;

using token = Zenletia.Parsers.Coco.Token;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        #region override routine related productions

        // ProcedureStart = ("CREATE" | "ALTER") { StartOption } ("PROCEDURE" | "PROC").
        protected override SqlProcedureStart ProcedureStart(in Fragment<token> s)
        {
            // Matches CREATE or ALTER, then zero or more start options, then PROCEDURE or PROC,
            // and returns null when no combination fits. In tried, bit 1 marks that PROC has been
            // tested against the current kind token, and bit 2 marks that ALTER has been tested as
            // the start keyword; each bit stops its branch from running twice.
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            uint tried = 0u;
            int currentParserState = 0;
            token startToken = null;
            SqlStartOption option = null;
            IList<SqlStartOption> options = null;
            token kindToken = null;
            int parsed = 0;
            // afterStart means a start keyword has just matched and options should be read;
            // tryProc means PROCEDURE failed on the current token and PROC should be tested on it;
            // restore means the cursor must go back to the save taken before the start keyword.
            bool afterStart;
            bool tryProc;
            bool restore;

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                // With no token at all there is nothing to match, so the cursor returns to its
                // entry index and the production fails.
                if (!ci.c.MoveNext())
                {
                    ci.c.Reset(currentParserState);
                    return null;
                }
                // This save marks the position before the start keyword; the ALTER test later
                // restores to it so both keywords are compared with the same token.
                ci.c.Save();
                // Clearing bit 2 allows the single ALTER attempt if the CREATE path does not lead
                // to a full match.
                tried &= ~2u;
                afterStart = ci.c.Value is not null
                    && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType));
                if (afterStart)
                {
                    MλMatched(ci.c.Value);
                }
                else
                {
                    MλFailed(ci.c.Value);
                }
                tryProc = false;
                restore = false;
            }
            else
            {
                ci.c.Restore();
                afterStart = false;
                tryProc = true;
                restore = true;
            }

            while (true)
            {
                if (afterStart)
                {
                    // The cursor has not moved since the start keyword matched, so startToken
                    // holds whichever of CREATE or ALTER it was.
                    startToken = ci.c.Value;
                    parsed = options == null ? 0 : options.Count;
                    while (true)
                    {
                        // Each StartOption attempt is bracketed: a failed attempt rolls back to
                        // before it and ends the loop, a successful one is synced and committed so
                        // the next attempt starts after it. Zero options is a valid outcome.
                        ci.c.Save();
                        Fragment<token> o = ci.c.CreateFragment();
                        option = StartOption(ref o);
                        if (FailOps.MλIsFail(option))
                        {
                            ci.c.Rollback();
                            break;
                        }
                        ci.c.Sync();
                        ci.c.Commit();
                        MatcherOps.AddBinding(ref options, option);
                        parsed = options == null ? 0 : options.Count;
                    }
                    MatcherOps.SetLength(options, parsed);

                    // From here any failure must return to before the start keyword, and PROC is
                    // tested only after PROCEDURE has been tried and failed.
                    restore = true;
                    tryProc = false;
                    // If no token follows the options, tryProc stays false and control drops
                    // straight to the restore and the ALTER test.
                    if (ci.c.MoveNext())
                    {
                        ci.c.Save();
                        // Clearing bit 1 lets PROC be tested once against this newly read kind
                        // token, including on the ALTER pass after a failed CREATE pass.
                        tried &= ~1u;
                        if (ci.c.Value is not null
                            && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._PROCEDURE, this, default(RObjectType)))
                        {
                            MλMatched(ci.c.Value);
                            break;
                        }
                        MλFailed(ci.c.Value);
                        tryProc = true;
                    }
                }

                if (tryProc)
                {
                    if ((tried & 1u) == 0u)
                    {
                        tried |= 1u;
                        // PROC is compared with the same token that just failed PROCEDURE; there
                        // is no MoveNext in between.
                        if (ci.c.Value is not null
                            && ci.c.Value.MλMatch<RObjectType>(Tokens._PROC, this, default(RObjectType)))
                        {
                            MλMatched(ci.c.Value);
                            break;
                        }
                        MλFailed(ci.c.Value);
                    }
                    // Drops the save taken before reading the kind token, whether or not PROC was
                    // tested.
                    ci.c.Rollback();
                }

                if (restore)
                {
                    // Returns to the save taken before the start keyword, so ALTER is compared
                    // with the token that CREATE was compared with.
                    ci.c.Restore();
                }

                // ALTER is tried only once; on a match the loop restarts with afterStart set and
                // reads options and the kind token again. Example: for ALTER PROC p, CREATE fails,
                // ALTER matches here, then PROCEDURE fails and PROC matches.
                if ((tried & 2u) == 0u)
                {
                    tried |= 2u;
                    if (ci.c.Value is not null
                        && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default(RObjectType)))
                    {
                        MλMatched(ci.c.Value);
                        afterStart = true;
                        continue;
                    }
                    MλFailed(ci.c.Value);
                }
                // Both start keywords are exhausted: discard the outer save, return the cursor to
                // the entry index and fail.
                ci.c.Rollback();
                ci.c.Reset(currentParserState);
                return null;
            }

            // The loop breaks only right after PROCEDURE or PROC matches, so the current token is
            // the kind keyword.
            kindToken = ci.c.Value;
            // SyncParent is called before every successful return in this file.
            ci.c.SyncParent();

            return CreateProcedureStart(startToken,
            options, kindToken);
        }

        // CreateProcedure
        // =  ProcedureStart
        // Name
        // [";" INT_CONST]
        // ParameterList
        // { RoutineCharacteristics }
        // RoutineBody(isOptional: false).
        protected override SqlCreateProcedure CreateProcedure(in Fragment<token> s, bool isNested)
        {
            // Parses a full procedure definition with two retry levels, one without the parameter
            // list and one without the ";" group number. If the header matched but the strict
            // parse fails, a recovery parse is tried when the statement begins with CREATE. In
            // tried, bit 1 marks that the retry without parameters has been used, and bit 2 marks
            // that the retry without a group number has been used or is not needed.
            bool started = false;
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            uint tried = 0u;
            int currentParserState = 0;
            Fragment<token> o;

            SqlProcedureStart routineStart = null;
            SqlName routineName = null;
            token lookAheadValue = null;
            token groupNumberToken = null;
            SqlExpr groupExpression = null;
            SqlLiteralExpr groupNumber = null;
            SqlParameterList parsedParameters = null;
            SqlParameterList parameters = null;
            ISqlRoutineCharacteristic characteristic = null;
            IList<ISqlRoutineCharacteristic> routineCharacteristics = null;
            SqlRoutineBody parsedBody = null;
            SqlRoutineBody routineBody = null;
            int parsers = 0;
            SqlParameterList oldParameters = parameters;
            (SqlLiteralExpr procNumber, token sc) savedGroup = default;

            // 0: parameters, 1: characteristics and body, 2: retry without parameters,
            // 3: retry without group number, 4: failed
            int step;

            if (!s.MλAlloc(ref ci))
            {
                step = 2;
            }
            else
            {
                currentParserState = ci.c.RootIndex;
                // step defaults to 4 (fail), so any miss in the header skips the step loop and
                // leads to the recovery path or to null.
                step = 4;
                ci.c.Save();
                o = ci.c.CreateFragment();
                SqlProcedureStart start = ProcedureStart(in o);
                if (FailOps.MλIsFail(start))
                {
                    ci.c.Rollback();
                }
                else
                {
                    ci.c.Sync();
                    ci.c.Commit();
                    routineStart = start;
                    // started records that ProcedureStart matched; only then is recovery attempted
                    // after a failed parse.
                    started = true;
                    // SetProcedureReturn is called with true before the name and with false after
                    // the body; a false result from either call abandons the strict parse.
                    if (SetProcedureReturn(true))
                    {
                        ci.c.Save();
                        o = ci.c.CreateFragment();
                        SqlName name = Name(ref o);
                        if (FailOps.MλIsFail(name))
                        {
                            ci.c.Rollback();
                        }
                        else
                        {
                            ci.c.Sync();
                            ci.c.Commit();
                            routineName = name;
                            // Saved before reading a possible ";" so the retry without a group
                            // number can come back here.
                            ci.c.Save();
                            // With no token after the name there is no group number to drop, so
                            // bit 2 is set to block that retry and parsing goes straight to the
                            // parameter list.
                            if (!ci.c.MoveNext())
                            {
                                tried |= 2u;
                                step = 0;
                            }
                            else
                            {
                                tried &= ~2u;
                                // savedGroup keeps the group values from before this attempt (null
                                // on this pass) so the retry can clear a partly parsed group
                                // number.
                                savedGroup = (groupNumber, groupNumberToken);
                                // If ";" plus an integer does not yield a literal, step 3 makes
                                // the loop restore to before the ";" and continue without a group
                                // number.
                                step = 3;
                                if (ci.c.Value is not null
                                    && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._SCOLON, this, default(RObjectType)))
                                {
                                    MλMatched(ci.c.Value);
                                    // GetRelativeItem peeks one token past the ";" without moving
                                    // the cursor; the group number is parsed only when that token
                                    // is an integer constant, so a ";" that just ends the
                                    // statement is not taken as a group number here.
                                    if (MatcherOps.GetRelativeItem(ref ci.c, 1, ref lookAheadValue))
                                    {
                                        if (lookAheadValue is not null
                                            && lookAheadValue.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                        {
                                            MλMatched(lookAheadValue);
                                            // The cursor still stands on the ";", so
                                            // groupNumberToken stores that token; the integer
                                            // itself is parsed by LiteralExpression next.
                                            groupNumberToken = ci.c.Value;
                                            ci.c.Save();
                                            o = ci.c.CreateFragment();
                                            groupExpression = LiteralExpression(ref o);
                                            if (FailOps.MλIsFail(groupExpression))
                                            {
                                                ci.c.Rollback();
                                            }
                                            else
                                            {
                                                ci.c.Sync();
                                                ci.c.Commit();
                                                // Only a SqlLiteralExpr result is accepted; any
                                                // other expression leaves step at 3 and the group
                                                // number is dropped. Example: in CREATE PROC p;2 AS
                                                // ..., groupNumber becomes the literal 2.
                                                if (groupExpression is SqlLiteralExpr literal)
                                                {
                                                    groupNumber = literal;
                                                    step = 0;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MλFailed(lookAheadValue);
                                        }
                                    }
                                }
                                else
                                {
                                    MλFailed(ci.c.Value);
                                }
                            }
                        }
                    }
                }
            }

            while (step != 4)
            {
                if (step == 0)
                {
                    // Two saves are taken: the outer one is the point that step 2 restores to when
                    // retrying without parameters, and the inner one brackets the ParameterList
                    // attempt itself.
                    ci.c.Save();
                    // Clearing bit 1 re-enables the retry without parameters for each group-number
                    // variant.
                    tried &= ~1u;
                    oldParameters = parameters;
                    ci.c.Save();
                    o = ci.c.CreateFragment();
                    parsedParameters = ParameterList(ref o);
                    if (FailOps.MλIsFail(parsedParameters))
                    {
                        ci.c.Rollback();
                        // A failed parameter list goes to step 2, which retries characteristics
                        // and body from before the list.
                        step = 2;
                    }
                    else
                    {
                        ci.c.Sync();
                        ci.c.Commit();
                        parameters = parsedParameters;
                        step = 1;
                    }
                }

                if (step == 1)
                {
                    // Characteristics are optional and repeated; the loop ends at the first one
                    // that fails and leaves the cursor before it.
                    parsers = routineCharacteristics == null ? 0 : routineCharacteristics.Count;
                    while (true)
                    {
                        ci.c.Save();
                        o = ci.c.CreateFragment();
                        characteristic = RoutineCharacteristics(ref o);
                        if (FailOps.MλIsFail(characteristic))
                        {
                            ci.c.Rollback();
                            break;
                        }
                        ci.c.Sync();
                        ci.c.Commit();
                        MatcherOps.AddBinding(ref routineCharacteristics, characteristic);
                        parsers = routineCharacteristics == null ? 0 : routineCharacteristics.Count;
                    }
                    MatcherOps.SetLength(routineCharacteristics, parsers);

                    ci.c.Save();
                    o = ci.c.CreateFragment();
                    // The body is parsed with optionalAS false, so RoutineBody succeeds here only
                    // when AS is present.
                    parsedBody = RoutineBody(in o, false);
                    if (FailOps.MλIsFail(parsedBody))
                    {
                        ci.c.Rollback();
                    }
                    else
                    {
                        ci.c.Sync();
                        ci.c.Commit();
                        routineBody = parsedBody;
                        // The node is built only after the body matches and
                        // SetProcedureReturn(false) agrees; groupNumberToken and groupNumber stay
                        // null when no group number was taken.
                        if (SetProcedureReturn(false))
                        {
                            ci.c.SyncParent();
                            // AST Builder
                            return CreateCreateProcedure(routineStart,
                            routineName, groupNumberToken, groupNumber, parameters,
                            routineCharacteristics, routineBody);
                        }
                    }
                    // Any failure of the body or of the return check falls through to the retry
                    // steps.
                    step = 2;
                }

                if (step == 2)
                {
                    // On the first failure, restore to before the parameter list, put back the
                    // previous parameters value and jump to step 1, treating the list as absent.
                    if ((tried & 1u) == 0u)
                    {
                        tried |= 1u;
                        ci.c.Restore();
                        parameters = oldParameters;
                        step = 1;
                        continue;
                    }
                    // The retry without parameters has also failed, so its save is dropped and the
                    // group-number level is tried.
                    ci.c.Rollback();
                    step = 3;
                }

                if (step == 3)
                {
                    // Restores to before the ";", resets the group fields from savedGroup and
                    // restarts at the parameter list, with bit 2 blocking a second retry. When no
                    // token followed the name, bit 2 is already set and this step falls to
                    // failure.
                    if ((tried & 2u) == 0u)
                    {
                        ci.c.Restore();
                        tried |= 2u;
                        groupNumber = savedGroup.procNumber;
                        groupNumberToken = savedGroup.sc;
                        step = 0;
                        continue;
                    }
                    ci.c.Rollback();
                    step = 4;
                }
            }
            // The strict parse failed, so the cursor returns to the entry index before any
            // recovery.
            ci.c.Reset(currentParserState);

            // Recovery is tried only when the header matched and the first token is CREATE.
            // TryRecover gets that token, CreateProcedureRecovery and SqlCreateProcedure.Factory,
            // and its result is returned when it is not a fail.
            if (started)
            {
                if (s.MλAlloc(ref ci))
                {
                    currentParserState = ci.c.RootIndex;
                    if (ci.c.MoveNext())
                    {
                        if (ci.c.Value is not null
                            && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType)))
                        {
                            MλMatched(ci.c.Value);
                            token createToken = ci.c.Value;
                            ci.c.Save();
                            o = ci.c.CreateFragment();
                            SqlCreateProcedure recovered = base.TryRecover<SqlCreateProcedure>(createToken, ref o,
                                CreateProcedureRecovery, SqlCreateProcedure.Factory);
                            if (FailOps.MλIsFail(recovered))
                            {
                                ci.c.Rollback();
                            }
                            else
                            {
                                ci.c.Sync();
                                ci.c.Commit();
                                ci.c.SyncParent();
                                return recovered;
                            }
                        }
                        else
                        {
                            MλFailed(ci.c.Value);
                        }
                    }
                }
                // Recovery did not apply or failed: reset and fail.
                ci.c.Reset(currentParserState);
            }
            return null;
        }

        // RoutineBody(isOptional:bool)
        // = ["AS"] RoutineBodyContinuation(isOptional, as)
        // .
        protected virtual SqlRoutineBody RoutineBody(in Fragment<token> s, bool optionalAS)
        {
            // Parses an optional AS and hands the rest to RoutineBodyContinuation, first with the
            // AS token. If that fails, it tries once more from before AS with no AS token. The
            // second attempt calls the continuation only when optionalAS is true, so with
            // optionalAS false a body without AS is rejected.
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            uint tried = 0u;
            int bodyStart = 0;
            int currentParserState = 0;
            Slice<token> bodySlice = default(Slice<token>);
            token pAS = null;
            SqlRoutineBody routineBody = null;
            token oldAS = pAS;
            bool atBody = false;

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                // bodyStart is one past the entry root index, the first token this production
                // reads.
                bodyStart = ci.c.RootIndex + 1;
                ci.c.Save();
                // With no tokens left there is no AS to try, so bit 1 is set to skip the retry and
                // the single attempt runs with no AS token.
                if (!ci.c.MoveNext())
                {
                    tried |= 1u;
                    atBody = true;
                }
                else
                {
                    tried &= ~1u;
                    oldAS = pAS;
                    if (ci.c.Value is not null
                        && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        MλMatched(ci.c.Value);
                        pAS = ci.c.Value;
                        atBody = true;
                    }
                    else
                    {
                        MλFailed(ci.c.Value);
                    }
                }
            }

            while (true)
            {
                if (atBody)
                {
                    ci.c.CreateSlice(bodyStart, ref bodySlice);
                    // The continuation is tried only when AS was found or AS is optional.
                    if (optionalAS || pAS is not null)
                    {
                        ci.c.Save();
                        Fragment<token> o = ci.c.CreateFragment();
                        routineBody = RoutineBodyContinuation(in o, optionalAS, pAS);
                        if (FailOps.MλIsFail(routineBody))
                        {
                            ci.c.Rollback();
                        }
                        else
                        {
                            ci.c.Sync();
                            ci.c.Commit();
                            ci.c.SyncParent();
                            return routineBody;
                        }
                    }
                }

                // Retry once from before the AS position, with pAS reset to its initial null.
                if ((tried & 1u) == 0u)
                {
                    ci.c.Restore();
                    tried |= 1u;
                    pAS = oldAS;
                    atBody = true;
                    continue;
                }
                ci.c.Rollback();
                ci.c.Reset(currentParserState);
                return null;
            }
        }

        // RoutineBodyContinuation(isOptional:bool, as)
        // = "BEGIN" AtomicBlock { BodyStatement } "END"
        // | ExternalName
        // | { BodyStatement }            (only after "AS")
        // | { LanguageStatement }
        // .
        protected virtual SqlRoutineBody RoutineBodyContinuation(in Fragment<token> s, bool optionalAS, token aas)
        {
            // Tries four body forms in order and returns the first that succeeds: BEGIN with an
            // atomic block, statements and END; an external name; after AS, a run of body
            // statements; otherwise a run of language statements. Each form starts from the
            // fragment's start with a fresh cursor. optionalAS is only passed on to
            // CreateRoutineBody and does not affect which form is chosen.
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            int currentParserState = 0;
            int parsers = 0;
            Fragment<token> o;

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                if (ci.c.MoveNext())
                {
                    if (ci.c.Value is not null
                        && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._BEGIN, this, default(RObjectType)))
                    {
                        MλMatched(ci.c.Value);
                        token begin = ci.c.Value;
                        ci.c.Save();
                        o = ci.c.CreateFragment();
                        TSqlAtomicBlock block = AtomicBlock(in o);
                        if (FailOps.MλIsFail(block))
                        {
                            ci.c.Rollback();
                        }
                        else
                        {
                            ci.c.Sync();
                            ci.c.Commit();
                            IList<ISqlStatement> bodyStatements = null;
                            parsers = 0;
                            while (true)
                            {
                                ci.c.Save();
                                o = ci.c.CreateFragment();
                                // Statements are read until one fails to parse, with
                                // BodyStatementFollow passed along; zero statements before END is
                                // allowed.
                                ISqlStatement statement = BodyStatement(in o, BodyStatementFollow);
                                if (FailOps.MλIsFail(statement))
                                {
                                    ci.c.Rollback();
                                    break;
                                }
                                ci.c.Sync();
                                ci.c.Commit();
                                MatcherOps.AddBinding(ref bodyStatements, statement);
                                parsers = bodyStatements == null ? 0 : bodyStatements.Count;
                            }
                            MatcherOps.SetLength(bodyStatements, parsers);
                            // EXPECT with EndExpect checks for the closing token; if it is not
                            // found, this form fails and the cursor is reset below.
                            token endOfLanguageStatement = base.EXPECT(ref ci.c, EndExpect);
                            if (!FailOps.MλIsFail(endOfLanguageStatement))
                            {
                                ci.c.SyncParent();
                                return CreateRoutineBody(optionalAS, aas, begin, null,
                                block, bodyStatements, endOfLanguageStatement);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(ci.c.Value);
                    }
                }
            }
            // Each failed form resets to the entry index so the next form starts from the same
            // token.
            ci.c.Reset(currentParserState);

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                ci.c.Save();
                o = ci.c.CreateFragment();
                TSqlExternalNameOption externalClr = ExternalName(in o);
                if (FailOps.MλIsFail(externalClr))
                {
                    ci.c.Rollback();
                }
                else
                {
                    ci.c.Sync();
                    ci.c.Commit();
                    ci.c.SyncParent();
                    return CreateRoutineBody(optionalAS, aas, null, externalClr,
                    null, null, null);
                }
            }
            ci.c.Reset(currentParserState);

            // When AS was given and a cursor is allocated, this form succeeds even with zero
            // statements, so the language-statement form below is reached only without AS.
            if (aas is not null)
            {
                if (s.MλAlloc(ref ci))
                {
                    currentParserState = ci.c.RootIndex;
                    IList<ISqlStatement> bodyStatements = null;
                    parsers = 0;
                    while (true)
                    {
                        ci.c.Save();
                        o = ci.c.CreateFragment();
                        ISqlStatement statement = BodyStatement(in o, BodyStatementFollow);
                        if (FailOps.MλIsFail(statement))
                        {
                            ci.c.Rollback();
                            break;
                        }
                        ci.c.Sync();
                        ci.c.Commit();
                        MatcherOps.AddBinding(ref bodyStatements, statement);
                        parsers = bodyStatements == null ? 0 : bodyStatements.Count;
                    }
                    MatcherOps.SetLength(bodyStatements, parsers);
                    ci.c.SyncParent();
                    return CreateRoutineBody(optionalAS, aas, null, null,
                    null, bodyStatements, null);
                }
                ci.c.Reset(currentParserState);
            }

            if (!s.MλAlloc(ref ci))
            {
                ci.c.Reset(currentParserState);
                return null;
            }
            currentParserState = ci.c.RootIndex;
            int languageStart = ci.c.RootIndex + 1;
            IList<ISqlStatement> languageStatements = null;
            parsers = 0;
            while (true)
            {
                ci.c.Save();
                o = ci.c.CreateFragment();
                // LanguageStatement receives the same BodyStatementFollow set as the body
                // statements above.
                ISqlStatement languageStatement = LanguageStatement(ref o, BodyStatementFollow);
                if (FailOps.MλIsFail(languageStatement))
                {
                    ci.c.Rollback();
                    break;
                }
                ci.c.Sync();
                ci.c.Commit();
                MatcherOps.AddBinding(ref languageStatements, languageStatement);
                parsers = languageStatements == null ? 0 : languageStatements.Count;
            }
            MatcherOps.SetLength(languageStatements, parsers);
            Slice<token> languageSlice = default(Slice<token>);
            ci.c.CreateSlice(languageStart, ref languageSlice);
            // Without AS, at least one language statement is required; an empty run fails.
            if (languageStatements == null)
            {
                return null;
            }
            ci.c.SyncParent();
            return CreateRoutineBody(optionalAS, aas, null, null,
            null, languageStatements, null);
        }

        // ExternalName = "EXTERNAL" "NAME" Name.
        protected virtual TSqlExternalNameOption ExternalName(in Fragment<token> s)
        {
            // Matches EXTERNAL, NAME and a Name in sequence; the node keeps both keyword tokens
            // and the name, and any miss resets the cursor and returns null.
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            int currentParserState = 0;
            token exParseValue = null;
            token nameParseValue = null;

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                if (ci.c.MoveNext())
                {
                    if (ci.c.Value is not null
                        && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._EXTERNAL, this, default(RObjectType)))
                    {
                        MλMatched(ci.c.Value);
                        exParseValue = ci.c.Value;
                        // If the input ends right after EXTERNAL, the production fails.
                        if (ci.c.MoveNext())
                        {
                            if (ci.c.Value is not null
                                && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._NAME, this, default(RObjectType)))
                            {
                                MλMatched(ci.c.Value);
                                nameParseValue = ci.c.Value;
                                ci.c.Save();
                                Fragment<token> o = ci.c.CreateFragment();
                                SqlName names = Name(ref o);
                                if (FailOps.MλIsFail(names))
                                {
                                    ci.c.Rollback();
                                }
                                else
                                {
                                    ci.c.Sync();
                                    ci.c.Commit();
                                    ci.c.SyncParent();
                                    return CreateExternalName(exParseValue,
                                    nameParseValue, names);
                                }
                            }
                            else
                            {
                                MλFailed(ci.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(ci.c.Value);
                    }
                }
            }
            ci.c.Reset(currentParserState);
            return null;
        }

        // AtomicBlock
        // =
        // "ATOMIC" AtomicBlockWith
        // .
        protected virtual TSqlAtomicBlock AtomicBlock(in Fragment<token> s)
        {
            // Matches ATOMIC and then parses AtomicBlockWith; a failed AtomicBlockWith parse fails
            // the whole block, which in turn fails the BEGIN form of RoutineBodyContinuation.
            CursorForFragment<token> ci = default(CursorForFragment<token>);
            int currentParserState = 0;
            token atomicParseValue = null;

            if (s.MλAlloc(ref ci))
            {
                currentParserState = ci.c.RootIndex;
                if (ci.c.MoveNext())
                {
                    if (ci.c.Value is not null
                        && ci.c.Value.MλMatch<RObjectType>(AnsiTokens._ATOMIC, this, default(RObjectType)))
                    {
                        MλMatched(ci.c.Value);
                        atomicParseValue = ci.c.Value;
                        ci.c.Save();
                        Fragment<token> o = ci.c.CreateFragment();
                        TSqlAtomicBlockWith with = AtomicBlockWith(in o);
                        if (FailOps.MλIsFail(with))
                        {
                            ci.c.Rollback();
                        }
                        else
                        {
                            ci.c.Sync();
                            ci.c.Commit();
                            ci.c.SyncParent();
                            return CreateAtomicBlock(atomicParseValue,
                            with);
                        }
                    }
                    else
                    {
                        MλFailed(ci.c.Value);
                    }
                }
            }
            // Reached on any failure: return to the entry index and fail.
            ci.c.Reset(currentParserState);
            return null;
        }

        #endregion
    }
}
